/*
 * Shows the end-of-mission screen for success or failure. Opening it first closes the tip,
 * ad-removal and "other" overlays, then reports the result with a 1-based level number. It plays
 * either the success tweens or the failure sequence, all built paused in Init, and Close rewinds
 * them so the next showing starts from its first frame. The buttons either go to another mission
 * or home and then close this window, or open the tip window on top of it.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_Result : WindowBase
{
    public Image m_OverImage;
    public GameObject m_SuccessGo;
    public GameObject m_FailedGo;
    public RectTransform m_BgTrans;
    public RectTransform m_FailedTextTrans;
    public RectTransform m_SuccessTextTrans;
    public RectTransform m_SuccessTrans;
    public RectTransform m_FailedTrans;

    private Sequence m_FailedTweener;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_SuccessTextTrans.DOAnchorPosY(300, 0.5f, false).SetEase(Ease.OutBack).SetAutoKill(false).Pause();
        // The rays turn endlessly, one full turn every 3 s, until Close rewinds them.
        m_SuccessTrans.DORotate(new Vector3(0, 0, -360), 3f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).SetAutoKill(false).Pause();
        // The failure text and the failure panel start together at time 0. The panel takes 1 s and
        // the text 0.5 s.
        m_FailedTweener = DOTween.Sequence()
            .Append(m_FailedTextTrans.DOAnchorPosY(300, 0.5f, false).SetEase(Ease.OutBack))
            .Insert(0, m_FailedTrans.DOAnchorPosY(0, 1, false))
            .SetAutoKill(false).Pause();
    }

    public void Open(bool isSuccess)
    {
        WindowManager.Instance.CloseWindow(WindowName.Window_Tips);
        WindowManager.Instance.CloseWindow(WindowName.Window_AdRemove);
        // Closing the "other" menu here clears it even if it was open when the mission ended.
        WindowManager.Instance.GetWindow<Window_Common>(WindowName.Window_Common).Btn_OtherClose();
        if (!UIRoot.Instance.m_isRemoveAllAd)
            AdManager.Instance.ShowClueAd(true);

        m_SuccessTextTrans.gameObject.SetActive(false);
        m_FailedTextTrans.gameObject.SetActive(false);
        if (isSuccess)
        {
            // Levels are reported as the enum value plus 1, so a mission with value 4 is reported
            // as "5".
            ASCSDKInterface.Instance.FinishLevel(((int)MissionManager.Instance.m_MissionNow.m_MissionName + 1).ToString());
            TDGAMission.OnCompleted(((int)MissionManager.Instance.m_MissionNow.m_MissionName + 1).ToString());

            m_SuccessTextTrans.gameObject.SetActive(true);

            // Winning unlocks a mission through the start window before any of the visuals below
            // change.
            WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start).UnLockMission();

            m_SuccessGo.SetActive(true);
            m_FailedGo.SetActive(false);
            m_SuccessTextTrans.DORestart(true);
            m_SuccessTrans.DORestart(true);

            var mName = (MissionName)((int)MissionManager.Instance.m_MissionNow.m_MissionName + 1);
            // For an undefined value, ToString gives digits that match no name, so the image is
            // active only when the value after the current mission is a defined MissionName.
            if (Enum.IsDefined(typeof(MissionName), mName.ToString()))
                m_OverImage.SetActive(true);
            else
                m_OverImage.SetActive(false);

        }
        else
        {
            ASCSDKInterface.Instance.FailLevel(((int)MissionManager.Instance.m_MissionNow.m_MissionName + 1).ToString());
            TDGAMission.OnFailed(((int)MissionManager.Instance.m_MissionNow.m_MissionName + 1).ToString(), "Failed");
            m_FailedTextTrans.gameObject.SetActive(true);
            m_FailedGo.SetActive(true);
            m_SuccessGo.SetActive(false);
            m_FailedTweener.Restart(true);
        }
    }

    public override void Close()
    {
        AdManager.Instance.HideClueAd();
        // The tweens are rewound before base.Close, so each new Open starts from the start state.
        m_SuccessTextTrans.DORewind(true);
        m_SuccessTrans.DORewind(true);
        m_FailedTweener.Rewind(true);
        base.Close();
    }

    public void Btn_Home()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        GameManager.Instance.BackToStart();
        Close();
    }

    public void Btn_Restart()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        GameManager.Instance.GoTo(MissionManager.Instance.m_MissionNow.m_MissionName);
        Close();
    }

    public void Btn_Next()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        GameManager.Instance.GoNext();
        Close();
    }

    public void Btn_Over()
    {
        GameManager.Instance.BackToStart();
        Close();
        // After returning home, the start window moves forward one page and the ad-removal window
        // opens on top.
        WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start).Btn_NextPrePage(1);
        WindowManager.Instance.OpenWindow<Window_AdRemove>(WindowName.Window_AdRemove);
    }

    public void Btn_GetHint()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // The clue ad is hidden while the tip window opens; this result window stays open beneath
        // it.
        AdManager.Instance.HideClueAd();
        WindowManager.Instance.OpenWindow<Window_ShowTip>(WindowName.Window_ShowTip);
    }
}
