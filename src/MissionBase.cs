using UnityEngine;

/// <summary>
/// The base of every level: its name, its panels and the bag it puts items in.
/// </summary>
public class MissionBase : MonoBehaviour
{
    // Set by MissionManager when the level is loaded.
    public MissionName m_MissionName;
    // How many panels follow the first one (Window_Common's next and back buttons).
    public int m_PanelNums;
    public RectTransform m_PanelsTrans;

    protected Window_Bag m_Bag;

    protected virtual void Awake()
    {
        m_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
    }

    /// <summary>
    /// Ends the level: after delay seconds opens Window_Cry on success, else Window_Dance; both
    /// lead to the result. Every caller passes isCry alike with isSuccess. The delay runs on
    /// CoroutineManager, as several levels stop their own coroutines.
    /// </summary>
    public void OpenWakeWindow(bool isSuccess = false, bool isCry = false, float delay = 0f)
    {
        CoroutineManager.Instance.DelayStart(delay, () =>
        {
            if (isSuccess)
                WindowManager.Instance.OpenWindow<Window_Cry>(WindowName.Window_Cry);
            else
                WindowManager.Instance.OpenWindow<Window_Dance>(WindowName.Window_Dance);
        });
    }
}
