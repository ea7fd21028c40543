/*
 * A full-screen background fades to black after a one-second delay, then closes the window and
 * opens the result window with false. The tween is built once in Init, paused and kept alive, so
 * each Open can restart it from the start. Clicking the background completes the tween at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Window_GirlSleep : WindowBase {

    public Image m_Bg;

    public override void Init (WindowName Name) {
        base.Init(Name);
        m_Bg.rectTransform.sizeDelta = UIRoot.Instance.m_FullScreenSize;
        m_Bg.DOColor(Color.black, 1f).SetDelay(1f).SetAutoKill(false).Pause().OnComplete(() => {
            Close();
            WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Open(false);
        });

    }

    public override void Open () {
        base.Open();
        // DORestart replays the stored paused tween from its start, including its one-second
        // delay, each time the window opens.
        m_Bg.DORestart();
        UIRoot.Instance.m_InputMask.raycastTarget = false;
        AdManager.Instance.HideBannerAd();
    }



    public void Btn_BgClick () {
        m_Bg.DOComplete();
    }

}
