/// <summary>
/// What PlayFrameBySprites does with its object once the frames end.
/// </summary>
public enum PlayFrameEndType
{
    Disable,
    Destroy,
    Null,
}
