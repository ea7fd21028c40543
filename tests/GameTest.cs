using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as a player does, through the player program (GameManager booting the start
/// screen, then a level chosen there), and reads what the player would see.
/// </summary>
public abstract class GameTest
{
    private readonly StringWriter m_Output = new StringWriter();
    private readonly Player m_Player;

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        m_Player = new Player(m_Output);
    }

    /// <summary>
    /// Everything the player program printed: echoed commands, log lines, windows opened and closed.
    /// </summary>
    protected string Output => m_Output.ToString();

    /// <summary>
    /// Boots with the levels up to `unlocked` open, as saved by a player who won the ones before.
    /// </summary>
    protected void Boot(MissionName unlocked = MissionName.Mission2)
    {
        PlayerPrefs.SetInt("UnLockMission", (int)unlocked);
        m_Player.Boot();
    }

    /// <summary>
    /// Boots, pages the start screen to the level, taps it and waits for the loading card to go.
    /// </summary>
    protected T Start<T>() where T : MissionBase
    {
        var name = Enum.Parse<MissionName>(typeof(T).Name);
        Boot(name);
        var index = Array.IndexOf(Enum.GetValues<MissionName>(), name);
        var slots = Window<Window_Start>().m_MissionImages.Length;
        for (int i = 0; i < index / slots; i++)
            Play("tap Window_Start.Btn_NextPrePage 1");
        Play("tap Window_Start.Btn_MissionClick " + index % slots, "wait 2");
        return Level<T>();
    }

    protected void Play(params string[] lines)
    {
        foreach (var line in lines)
            m_Player.Run(line);
    }

    protected static T Level<T>() where T : MissionBase
    {
        return (T)MissionManager.Instance.m_MissionNow;
    }

    protected static T Window<T>() where T : WindowBase
    {
        return WindowManager.Instance.GetWindow<T>(Enum.Parse<WindowName>(typeof(T).Name));
    }

    protected static bool IsOpen<T>() where T : WindowBase
    {
        return Window<T>().gameObject.activeSelf;
    }

    /// <summary>
    /// Success: Window_Cry is open, and its tap opens Window_Result with the success panel.
    /// </summary>
    protected void AssertSuccess()
    {
        AssertResult<Window_Cry, Window_Dance>(result => result.m_SuccessGo);
    }

    /// <summary>
    /// Failure: Window_Dance is open, and its tap opens Window_Result with the failure panel.
    /// </summary>
    protected void AssertFailure()
    {
        AssertResult<Window_Dance, Window_Cry>(result => result.m_FailedGo);
    }

    // The wake window is open and the other is not; its tap opens the result with that panel.
    private void AssertResult<TWake, TOther>(Func<Window_Result, GameObject> panel) where TWake : WindowBase where TOther : WindowBase
    {
        Assert.True(IsOpen<TWake>());
        Assert.False(IsOpen<TOther>());
        Play("tap " + typeof(TWake).Name + ".Btn_BgClick");
        Assert.True(IsOpen<Window_Result>());
        Assert.True(panel(Window<Window_Result>()).activeSelf);
    }

    /// <summary>
    /// The result's restart: the same level, loaded afresh.
    /// </summary>
    protected T Restart<T>() where T : MissionBase
    {
        Play("tap Window_Result.Btn_Restart", "wait 2");
        return Level<T>();
    }
}
