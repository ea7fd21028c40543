/// <summary>
/// The windows; each name is also the name of the window's prefab and of its script.
/// </summary>
public enum WindowName
{
    Window_Start,
    Window_Common,
    Window_Bag,
    Window_CW,
    Window_Cry,
    Window_Dance,
    Window_GirlSleep,
    Window_Pause,
    Window_Result,
    Window_ShowTip,
    Window_Tips,
    Window_AdRemove,
}
