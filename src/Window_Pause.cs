/*
 * Pauses the game while the window is open: it freezes the game time scale and swaps the banner ad
 * for the clue ad, unless all ads are removed. Close undoes this and restores the time scale to 1.
 */
using UnityEngine;

public class Window_Pause : WindowBase
{
    public RectTransform m_BgTrans;
    private bool m_PreShowBanner;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_BgTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
    }

    public override void Open()
    {
        base.Open();
        AdManager.Instance.HideBannerAd();
        if (!UIRoot.Instance.m_isRemoveAllAd)
            AdManager.Instance.ShowClueAd(true);

        GameManager.Instance.GameTimeScale(0);
    }

    public override void Close()
    {
        base.Close();
        AdManager.Instance.HideClueAd();
        if (!UIRoot.Instance.m_isRemoveAllAd)
            AdManager.Instance.ShowBannerAd(true);
        m_PreShowBanner = false;
        GameManager.Instance.GameTimeScale(1);
    }
}
