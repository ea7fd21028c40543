using DG.Tweening;
using UnityEngine;

/// <summary>
/// The game's start, on the first object of the scene: makes what the game runs on and opens the
/// start screen; moves between the start screen and the levels.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    private void Awake()
    {
        Instance = this;
        // First, so the console hears every line; it stays hidden until an error.
        gameObject.AddComponent<LogToScreen>().m_DrawWindow = false;
        gameObject.AddComponent<CoroutineManager>();
        gameObject.AddComponent<SoundManager>();
        gameObject.AddComponent<WindowManager>();
        gameObject.AddComponent<MissionManager>();
        gameObject.AddComponent<AdManager>();
        gameObject.AddComponent<ASCSDKInterface>();
        Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "UIRoot")).name = "UIRoot";
    }

    private void Start()
    {
        WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
    }

    public void BackToStart()
    {
        CoroutineManager.Instance.StopAllCoroutines();
        WindowManager.Instance.CloseAllWindow();
        MissionManager.Instance.CloseMission();
        ClearInputMask();
        WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
    }

    /// <summary>
    /// Loads the level afresh: what the last one left pending is stopped and its windows closed.
    /// </summary>
    public void GoTo(MissionName name)
    {
        CoroutineManager.Instance.StopAllCoroutines();
        WindowManager.Instance.CloseAllWindow();
        MissionManager.Instance.LoadMission(name);
        ClearInputMask();
        GameTimeScale(1);
        WindowManager.Instance.OpenWindow<Window_Common>(WindowName.Window_Common).Btn_OtherClose();
        WindowManager.Instance.OpenWindow<Window_Bag>(WindowName.Window_Bag);
    }

    public void GoNext()
    {
        var next = MissionManager.GetNextMission(MissionManager.Instance.m_MissionNow.m_MissionName);
        if (next.HasValue)
            GoTo(next.Value);
        else
            BackToStart();
    }

    public void GameTimeScale(float value)
    {
        Time.timeScale = value;
    }

    public void OnApplicationPause(bool pause)
    {
        if (pause && MissionManager.Instance.m_MissionNow != null)
            WindowManager.Instance.OpenWindow<Window_Pause>(WindowName.Window_Pause);
    }

    // Levels raise, colour and fade the mask; a new screen starts with it lowered and clear.
    private void ClearInputMask()
    {
        UIRoot.Instance.m_InputMask.DOKill();
        UIRoot.Instance.m_InputMask.raycastTarget = false;
        UIRoot.Instance.m_InputMask.color = Color.clear;
    }
}
