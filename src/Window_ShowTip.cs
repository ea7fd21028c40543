/*
 * Shows the hint window for the current mission. It has a first hint, unlocked by a reward ad, by
 * rating (from Mission6 onward), or for free when all ads are removed. It also has a full answer,
 * unlocked only by a reward ad. Progress lives in GameDataManager flags, and UpdateHint turns
 * those flags into what is visible and clickable. Window_CW also calls UpdateHint after it grants
 * a hint through its own dialogs. Each ad result is logged as an analytics event.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_ShowTip : WindowBase
{
    public RectTransform m_MaskTrans;
    public RectTransform m_TweenTrans;

    public Button m_hintBtn;
    public Button m_fullHintBtn;

    public Image m_titleBg;
    public Text m_title;
    public Image m_fullIcon;
    public Text m_fullHintText;
    public Text m_haveFullHintText;

    public Text m_contentText;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
        m_TweenTrans.DOAnchorPosY(0, 0.25f, false).SetAutoKill(false).Pause();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Open()
    {
        base.Open();
        m_TweenTrans.DORestart(true);
        // Each mission has a tip ID of its enum value times 2 plus 1000. For example, value 5
        // gives 1010.
        var tip = LanguageManager.tipData.GetTipInfoByID((int)MissionManager.Instance.m_MissionNow.m_MissionName * 2 + 1000);
        m_title.text = tip.TextCN;
        UpdateHint();
    }

    public void UpdateHint()
    {
        // The content text shows only before the first hint is obtained. The full-answer button
        // can be pressed only after it.
        m_contentText.SetActive(!GameDataManager.IsGetTip);

        m_fullHintBtn.interactable = GameDataManager.IsGetTip;
        m_titleBg.gameObject.SetActive(GameDataManager.IsGetTip);
        // The full-answer icon and price text show until the answer is bought; after that, the
        // owned text replaces them.
        m_fullIcon.SetActive(!GameDataManager.IsGetTipFull);
        m_fullHintText.SetActive(!GameDataManager.IsGetTipFull);
        m_haveFullHintText.SetActive(GameDataManager.IsGetTipFull);
    }
    /// <summary>
    /// 提示按钮
    /// </summary>
    public void OnClickHint()
    {
        // From Mission6 onward, the first hint also requires IsApprise; until it is set, the rating
        // dialog opens instead of an ad.
        if (MissionManager.Instance.m_MissionNow.m_MissionName >= MissionName.Mission6)
        {
            if (GameDataManager.IsApprise)
            {
                if (!UIRoot.Instance.m_isRemoveAllAd)
                {
                    if (GameDataManager.IsGetTip)
                    {
                        UpdateHint();
                        return;
                    }

                    AdManager.Instance.ShowRewardAd((isSuccess) =>
                    {
                        if (isSuccess)
                        {
                            ShowHint("提示");
                            ASCSDKInterface.Instance.UserUseBoosterInfo("Tip1", 1, 100);
                            TDGAItem.OnUse("提示" + MissionManager.Instance.m_MissionNow.m_MissionName.ToString(), 1);
                            GameDataManager.IsGetTip = true;
                            UpdateHint();
                        }
                        else
                        {
                            // Passing null gives an OK-only dialog whose button only closes it.
                            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowAdNotReady(null);
                            ShowAdsFail();
                        }
                    }, true);
                    return;
                }
                // When all ads are removed, the first hint is granted with no ad.
                GameDataManager.IsGetTip = true;
                UpdateHint();
                return;
            }

            // The rating dialog's Yes sets both IsApprise and IsGetTip, so a later click goes
            // straight to UpdateHint.
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowAppraiseConfirm();
            return;
        }

        // Missions before Mission6 follow the same ad rule, without the rating requirement.
        if (!UIRoot.Instance.m_isRemoveAllAd)
        {
            if (GameDataManager.IsGetTip)
            {
                UpdateHint();
                return;
            }
            else
            {
                AdManager.Instance.ShowRewardAd((isSuccess) =>
                {
                    if (isSuccess)
                    {
                        ShowHint("提示");
                        ASCSDKInterface.Instance.UserUseBoosterInfo("Tip1", 1, 100);
                        TDGAItem.OnUse("提示" + MissionManager.Instance.m_MissionNow.m_MissionName.ToString(), 1);
                        GameDataManager.IsGetTip = true;
                        UpdateHint();
                    }
                    else
                    {
                        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowAdNotReady(null);

                        ShowAdsFail();
                    }
                }, true);
            }
            return;
        }
        GameDataManager.IsGetTip = true;
        UpdateHint();
    }
    /// <summary>
    /// 提示按钮
    /// </summary>
    public void OnClickFullHint()
    {
        // Once the answer is owned, further clicks open the answer window with no new ad.
        if (GameDataManager.IsGetTipFull)
        {
            WindowManager.Instance.OpenWindow<Window_Tips>(WindowName.Window_Tips);
            Close();
            return;
        }

        // Unlike the first hint, the full answer is gated by an ad even when all ads are removed.
        AdManager.Instance.ShowRewardAd((isSuccess) =>
        {
            if (isSuccess)
            {
                ShowHint("答案");
                ASCSDKInterface.Instance.UserUseBoosterInfo("Tip2", 1, 100);
                TDGAItem.OnUse("答案" + MissionManager.Instance.m_MissionNow.m_MissionName.ToString(), 1);
                GameDataManager.IsGetTipFull = true;
                WindowManager.Instance.OpenWindow<Window_Tips>(WindowName.Window_Tips);
                Close();
            }
            else
            {
                WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowAdNotReady(null);
                ShowAdsFail();
            }
        }, true);
    }

    private void ShowHint(string tipName)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Both logging helpers send one key-value pair under the same event name and differ only
        // in the key and value.
        dic.Add("看广告", tipName);
        TalkingDataGA.OnEvent("reg", dic);
    }

    private void ShowAdsFail()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("看广告失败", "广告为准备好");
        TalkingDataGA.OnEvent("reg", dic);
    }
}
