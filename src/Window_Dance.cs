/*
 * On opening, turns off the input mask's raycasts and hides the banner ad; a background click
 * closes the window and opens the result window with false.
 */
using UnityEngine;

public class Window_Dance : WindowBase {

    public override void Open () {
        base.Open();
        UIRoot.Instance.m_InputMask.raycastTarget = false;
        AdManager.Instance.HideBannerAd();
    }


    public void Btn_BgClick () {
        Close();
        WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Open(false);
    }
}
