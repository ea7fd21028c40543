// Stand-in for the ad service (banner, clue and reward ads). No ad is shown; what would be shown is
// kept and logged. A reward ad answers "not watched" unless a test sets m_RewardWatched.
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager Instance;

    internal bool m_RewardWatched;
    internal bool m_BannerShown;
    internal bool m_ClueShown;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowBannerAd(bool show)
    {
        m_BannerShown = show;
        Debug.Log("Ad: banner " + (show ? "shown" : "hidden"));
    }

    public void HideBannerAd()
    {
        ShowBannerAd(false);
    }

    public void ShowClueAd(bool show)
    {
        m_ClueShown = show;
        Debug.Log("Ad: clue " + (show ? "shown" : "hidden"));
    }

    public void HideClueAd()
    {
        ShowClueAd(false);
    }

    public void ShowRewardAd(Action<bool> callback, bool isTip)
    {
        Debug.Log("Ad: reward " + (m_RewardWatched ? "watched" : "not watched"));
        callback(m_RewardWatched);
    }
}
