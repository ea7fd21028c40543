/*
 * Drives the in-mission overlay. On Open it shows a loading card for the current mission, which
 * hides itself after a short tween and then brings up the banner ad. Once per frame it checks for
 * a click on empty space and plays a spinning click effect there. It pages through the mission's
 * panel strip in steps of 640 units and keeps the previous and next arrows in line with the page
 * index. It also runs a slide-out "other" menu whose buttons restart, go home, open links or grant
 * mission-specific items. Every action that leaves the menu rewinds the menu tween and disables
 * the full-screen close image.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 通用UI脚本
/// </summary>
public class Window_Common : WindowBase
{
    public Image m_PanelNext;
    public Image m_PanelPre;
    public Image m_ExchangeImage;
    public Image m_SpringImage;
    public Image m_OtherCloseImage;
    public Image m_RemoveAdImage;
    public Image m_LoadingImage;
    public Image m_LoadingBg;
    public Text m_LoadingText;
    public RectTransform m_TweenTrans;

    public RectTransform m_ClickEffectTrans;

    private Sequence m_ClickTweener;
    private Sequence m_LoadingTweener;

    private int m_PanelIndex;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        // The remove-ad button is hidden once ad removal has been bought; this is checked only at
        // Init.
        m_RemoveAdImage.enabled = !GameDataManager.IsBuyAd;
        m_OtherCloseImage.rectTransform.sizeDelta = UIRoot.Instance.m_FullScreenSize;
        m_TweenTrans.DOAnchorPosY(0, 0.25f, false).SetAutoKill(false).Pause();

        // The effect spins a full turn in 0.5 s. From 0.1 s it also shrinks to zero and fades out,
        // so it is gone when the spin ends.
        m_ClickTweener = DOTween.Sequence()
            .Append(m_ClickEffectTrans.DORotate(new Vector3(0, 0, -360), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.Linear))
            .Insert(0.1f, m_ClickEffectTrans.DOScale(Vector3.zero, 0.4f))
            .Insert(0.1f, m_ClickEffectTrans.GetComponent<Image>().DOFade(0, 0.4f))
            .SetAutoKill(false);
        // Jumping to the end right away leaves the effect invisible (scale zero, alpha zero) until
        // the first click restarts it.
        m_ClickTweener.Complete();

        // The sequence lasts 1.5 s in total: the text slides for 0.5 s, then a 1 s wait, then
        // OnComplete hides the card.
        m_LoadingTweener = DOTween.Sequence()
            .Append(m_LoadingText.rectTransform.DOAnchorPosX(0, 0.5f, false))
            .AppendInterval(1)
            .OnComplete(() =>
            {
                m_LoadingImage.enabled = m_LoadingText.enabled = m_LoadingBg.enabled = false;
                if (!UIRoot.Instance.m_isRemoveAllAd)
                    AdManager.Instance.ShowBannerAd(true);
            }).SetAutoKill(false).Pause();
    }

    public override void Open()
    {
        base.Open();
        m_LoadingImage.enabled = m_LoadingText.enabled = m_LoadingBg.enabled = true;
        // The enum's integer value selects both the sprite and the text key. For example, value 3
        // loads sprite "Loading3" and text key "3".
        var misIndex = ((int)MissionManager.Instance.m_MissionNow.m_MissionName).ToString();
        m_LoadingImage.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "Loading" + misIndex);
        m_LoadingText.text = LanguageManager.Instance.GetText(misIndex);
        m_LoadingImage.SetNativeSize();
        m_LoadingTweener.Restart(true);

        m_PanelIndex = 0;
        m_PanelPre.enabled = false;

        // The next arrow is shown only if the mission has at least one further panel. The page
        // index always starts at 0.
        if (MissionManager.Instance.m_MissionNow.m_PanelNums > 0)
            m_PanelNext.enabled = true;
        else
            m_PanelNext.enabled = false;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
            ShowClickEffect();
    }

    /// <summary>
    /// 显示点击效果
    /// </summary>
    public void ShowClickEffect()
    {
        var pe = new PointerEventData(EventSystem.current);
        pe.position = Input.mousePosition;
        var hits = new List<RaycastResult>();
        // If the click lands on any UI graphic that the root raycaster reports, no effect is
        // shown.
        UIRoot.Instance.m_GraphicRaycast.Raycast(pe, hits);
        if (hits.Count > 0)
            return;

        // The effect is placed at the click point in world space, taken from the main camera, and
        // the sequence restarts from its first frame.
        m_ClickEffectTrans.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        m_ClickTweener.Restart(true);
    }

    /// <summary>
    /// 切换面板
    /// </summary>
    public void Btn_PanelMove(int value)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // Each step moves the panel strip 640 units: value 1 shifts it left by 640, value -1
        // shifts it right by 640. The target comes from the panel index, so a click during a
        // running tween still ends on the panel's place.
        m_PanelIndex += value;
        MissionManager.Instance.m_MissionNow.m_PanelsTrans.DOAnchorPosX(-m_PanelIndex * 640, 0.5f, false);
        // Together these checks keep the reachable index within 0 to m_PanelNums. For example,
        // with m_PanelNums 2 the strip stops at 0, -640 or -1280.
        if (m_PanelIndex <= 0)
            m_PanelPre.enabled = false;
        else
            m_PanelPre.enabled = true;

        if (m_PanelIndex >= MissionManager.Instance.m_MissionNow.m_PanelNums)
            m_PanelNext.enabled = false;
        else
            m_PanelNext.enabled = true;
    }
    /// <summary>
    /// 广告移除
    /// </summary>
    public void Btn_RemoveAd()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        WindowManager.Instance.OpenWindow<Window_AdRemove>(WindowName.Window_AdRemove);
        // DORewind sends the menu back to its hidden start pose, the same close that
        // Btn_OtherClose performs.
        m_TweenTrans.DORewind(true);
        m_OtherCloseImage.enabled = false;
    }

    /// <summary>
    /// 其他按钮打开
    /// </summary>
    public void Btn_OtherOpen()
    {
        m_TweenTrans.DORestart(true);
        // The full-screen image is enabled only while the menu is open.
        m_OtherCloseImage.enabled = true;
        m_ExchangeImage.SetActive(false);
        // Both special buttons are hidden first, so they show only in the two missions checked
        // below.
        m_SpringImage.SetActive(false);
        if (MissionManager.Instance.m_MissionNow.m_MissionName == MissionName.Mission15)
        {
            var mission15 = (Mission15)MissionManager.Instance.m_MissionNow;
            // The exchange button shows only while neither m_Exchange nor m_Change is set on
            // Mission15.
            if (!mission15.m_Exchange && !mission15.m_Change)
                m_ExchangeImage.SetActive(true);
            else
                m_ExchangeImage.SetActive(false);
        }
        else if (MissionManager.Instance.m_MissionNow.m_MissionName == MissionName.Mission37)
        {
            var mission37 = (Mission37)MissionManager.Instance.m_MissionNow;
            if (mission37.m_GetSpring)
                m_SpringImage.SetActive(false);
            else
                m_SpringImage.SetActive(true);
        }
    }
    /// <summary>
    /// 其他按钮关闭
    /// </summary>
    public void Btn_OtherClose()
    {
        m_TweenTrans.DORewind(true);
        m_OtherCloseImage.enabled = false;
    }
    /// <summary>
    /// 兑换宇航帽
    /// </summary>
    public void Btn_Exchange()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        ((Mission15)MissionManager.Instance.m_MissionNow).Btn_Exchange();
        m_ExchangeImage.SetActive(false);
    }
    /// <summary>
    /// 领取弹簧
    /// </summary>
    public void Btn_Spring()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        ((Mission37)MissionManager.Instance.m_MissionNow).GetSpring();
        m_SpringImage.SetActive(false);
    }
    /// <summary>
    /// 帮助按钮
    /// </summary>
    public void Btn_Help()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        WindowManager.Instance.OpenWindow<Window_ShowTip>(WindowName.Window_ShowTip);
    }
    /// <summary>
    /// 回到开始
    /// </summary>
    public void Btn_BackToStart()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        GameManager.Instance.BackToStart();
        m_TweenTrans.DORewind(true);
        m_OtherCloseImage.enabled = false;
    }
    /// <summary>
    /// 其他游戏
    /// </summary>
    public void Btn_MoreGame()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL(AppConst.MoreGameUrl);
        m_TweenTrans.DORewind(true);
        m_OtherCloseImage.enabled = false;
    }
    /// <summary>
    /// 重玩
    /// </summary>
    public void Btn_Restart()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // Replays the current mission by going to it again by name.
        GameManager.Instance.GoTo(MissionManager.Instance.m_MissionNow.m_MissionName);
        m_TweenTrans.DORewind(true);
        m_OtherCloseImage.enabled = false;
    }
}
