using UnityEngine;

/// <summary>
/// A popup of the level that shows a BagPop item of the same name while it is selected in the bag.
/// m_IsDelete is set once the popup is spent, and then selecting the item no longer opens it.
/// </summary>
public class BagPopBase : MonoBehaviour
{
    public string m_ItemName;
    public bool m_IsDelete;

    public virtual void Open()
    {
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }
}
