/*
 * Runs a modal dialog that is either an OK-only layout or a Yes/Cancel layout. Each public Show
 * method sets the title and body text and picks a layout through OpenCWOk or OpenCWYesNo. Both of
 * those clear the stored callbacks, so a Show method sets its callbacks after that call. The
 * button handlers play a click sound, close the window, and then run the matching callback if one
 * is set. Opening replays a slide-in tween that Init builds once.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_CW : WindowBase
{
    public Text m_CWTitleText;
    public Text m_CWContent;
    public Text m_CWOKText;
    public Text m_CWYesText;
    public Text m_CWNoText;
    public GameObject m_CWYNGo;
    public GameObject m_CWOkGo;
    public RectTransform m_MaskTrans;
    public RectTransform m_TweenTrans;

    private Action m_YesCallback;
    private Action m_CancelCallback;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
        // The tween is built paused with auto-kill off, so every Open can replay it with DORestart
        // instead of building a new one.
        m_TweenTrans.DOAnchorPosY(0, 0.25f, false).SetAutoKill(false).Pause();
    }

    public override void Open()
    {
        base.Open();
        m_TweenTrans.DORestart(true);
    }

    public void Btn_CWYes()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // Close runs before the callback, so a callback that opens another window does so with
        // this dialog already closed.
        Close();
        if (m_YesCallback != null)
            m_YesCallback();
    }

    public void Btn_CWCancel()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Close();
        if (m_CancelCallback != null)
            m_CancelCallback();
    }

    private void OpenCWOk()
    {
        m_CWOKText.SetText(TextID.BtnYes);
        m_CWOkGo.SetActive(true);
        m_CWYNGo.SetActive(false);
        // Every Show method calls this or OpenCWYesNo, so any callbacks left from an earlier
        // showing are dropped.
        m_YesCallback = m_CancelCallback = null;
    }
    private void OpenCWYesNo()
    {
        m_CWYesText.SetText(TextID.BtnYes);
        m_CWNoText.SetText(TextID.BtnCancel);
        m_CWOkGo.SetActive(false);
        m_CWYNGo.SetActive(true);
        m_YesCallback = m_CancelCallback = null;
    }

    public void ShowConnectionFailed()
    {
        m_CWTitleText.SetText(TextID.ConnectionFailedTitle);
        m_CWContent.SetText(TextID.ConnectionFailedContent);
        UIRoot.Instance.CloseLoading(false);
        // No callback is set, so the OK button only closes the dialog.
        OpenCWOk();
    }

    public void ShowCongratulation(Action SelectFinishCallBack)
    {
        m_CWTitleText.SetText(TextID.CongratulationTitle);
        m_CWContent.SetText(TextID.CongratulationContent);
        OpenCWYesNo();
        // This runs after OpenCWYesNo on purpose, replacing the Yes label that OpenCWYesNo just
        // set.
        m_CWYesText.SetText(TextID.BtnTip);
        m_YesCallback = () =>
        {
            GameManager.Instance.BackToStart();
        };
        m_CancelCallback = () =>
        {
            GameManager.Instance.BackToStart();
        };
        // Both buttons run BackToStart first and then the caller's delegate, because += adds it
        // after the lambda.
        m_CancelCallback += SelectFinishCallBack;
        m_YesCallback += SelectFinishCallBack;
    }

    public void ShowADConfirm(Action CancelCallBack = null)
    {
        m_CWTitleText.SetText(TextID.TrapedTitle);
        m_CWContent.SetText(TextID.AdRewardGold);
        OpenCWYesNo();
        m_YesCallback = () =>
        {
            AdManager.Instance.ShowRewardAd((isSuccess) =>
            {
                if (isSuccess)
                {
                    GameDataManager.IsGetTip = true;
                    WindowManager.Instance.GetWindow<Window_ShowTip>(WindowName.Window_ShowTip).UpdateHint();
                }
            }, true);
        };

        // This may be null; Btn_CWCancel checks for null before calling it.
        m_CancelCallback = CancelCallBack;
    }

    public void ShowAppraiseConfirm(Action CancelFinishCallBack = null)
    {
        m_CWTitleText.SetText(TextID.TrapedTitle);
        m_CWContent.SetText(TextID.ApriseContent);
        OpenCWYesNo();
        m_YesCallback = () =>
        {
            // Opening the rating page grants the first hint at once; nothing checks that a rating
            // was given.
            Application.OpenURL(AppConst.AppraiseUrl);
            GameDataManager.IsApprise = GameDataManager.IsGetTip = true;
            WindowManager.Instance.GetWindow<Window_ShowTip>(WindowName.Window_ShowTip).UpdateHint();
        };

        m_CancelCallback = CancelFinishCallBack;
    }

    public void ShowAdNotReady(Action YesCallBack)
    {

        m_CWTitleText.text = string.Empty;
        // The body is a fixed literal rather than a TextID, and the title is blanked.
        m_CWContent.text = "广告尚未就绪，请稍后再试！";
        OpenCWOk();
        m_YesCallback = YesCallBack;
    }
}
