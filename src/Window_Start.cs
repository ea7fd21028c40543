using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start screen: the levels in MissionName order, a page at a time (one slot a level, as many
/// slots as the prefab has). A level is open up to the saved progress; the first always is.
/// </summary>
public class Window_Start : WindowBase
{
    public Image[] m_MissionImages;
    public Image[] m_LockImages;
    public Text[] m_MissionTexts;
    public Text m_PageText;

    // The MissionName value of the last unlocked level.
    private const string UnLockKey = "UnLockMission";

    private MissionName[] m_Missions;
    private int m_Page;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_Missions = (MissionName[])Enum.GetValues(typeof(MissionName));
    }

    public override void Open()
    {
        base.Open();
        UpdatePage();
    }

    public void Btn_MissionClick(int index)
    {
        var missionIndex = m_Page * m_MissionImages.Length + index;
        if (missionIndex >= m_Missions.Length || IsLock(m_Missions[missionIndex]))
            return;
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        GameManager.Instance.GoTo(m_Missions[missionIndex]);
    }

    public void Btn_NextPrePage(int value)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        m_Page = Mathf.Clamp(m_Page + value, 0, PageCount() - 1);
        UpdatePage();
    }

    /// <summary>
    /// Unlocks the level after the one now played; a level unlocked before stays so.
    /// </summary>
    public void UnLockMission()
    {
        var next = MissionManager.GetNextMission(MissionManager.Instance.m_MissionNow.m_MissionName);
        if (next.HasValue && IsLock(next.Value))
        {
            PlayerPrefs.SetInt(UnLockKey, (int)next.Value);
            PlayerPrefs.Save();
        }
    }

    private bool IsLock(MissionName name)
    {
        return (int)name > PlayerPrefs.GetInt(UnLockKey, (int)m_Missions[0]);
    }

    private int PageCount()
    {
        return (m_Missions.Length + m_MissionImages.Length - 1) / m_MissionImages.Length;
    }

    private void UpdatePage()
    {
        for (int i = 0; i < m_MissionImages.Length; i++)
        {
            var missionIndex = m_Page * m_MissionImages.Length + i;
            var show = missionIndex < m_Missions.Length;
            m_MissionImages[i].SetActive(show);
            m_MissionTexts[i].SetActive(show);
            m_LockImages[i].SetActive(show && IsLock(m_Missions[missionIndex]));
            if (show)
                m_MissionTexts[i].text = (missionIndex + 1).ToString();
        }
        m_PageText.text = (m_Page + 1) + "/" + PageCount();
    }
}
