/// <summary>
/// A BagPop item opens the level's BagPopBase of the same name when it is selected in the bag.
/// </summary>
public enum ItemType
{
    Normal,
    BagPop,
}
