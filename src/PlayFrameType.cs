/// <summary>
/// Two ways to play frames: once with no repeat, or back and forth.
/// </summary>
public enum PlayFrameType
{
    NoRepeat,
    PingPong,
}
