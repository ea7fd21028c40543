/*
 * Drives a television puzzle whose outcome depends on the bag item selected when the man or the
 * screen is clicked. Clicking the man with M27Switch selected ends the mission with true
 * arguments; otherwise the third plain click on him hands out M27Switch. Clicking the screen with
 * M27Saw or M27Boom uses up the item, plays a break-then-repair animation through nested
 * CoroutineManager delays and opens the wake window. Plain screen clicks change the channel, and
 * the third one triggers an explosion followed by a magic-wand repair.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission27 : MissionBase
{
    public Image m_ManNormal;//人物正常
    public Image m_ManControl;//人物控制
    public Image m_ManFix;//人物修理
    public Image m_ManHited;//人物被打
    public Image m_HandControl;//人物手控制
    public Image m_HandMagic;//魔法棒
    public Image m_TVNormal;//正常电视
    public Image m_TVScreen1;//电视屏幕1
    public Image m_TVScreen2;//电视屏幕2
    public Image m_TVScreenBreak;//电视屏幕破了 还没被修复的状态
    public Image m_TVBreak;//电视被拆
    public Image m_CloseTV;//电视关掉
    public Image m_MagicFix;//魔法棒修理
    public Image m_FixEffect;//修理效果
    public Image m_Bandage1;//绷带1
    public Image m_Bandage2;//绷带2
    public RectTransform m_BoomTrans;//爆炸

    /// <summary>
    /// Counts plain screen clicks and is never reset, so the third click and every later one take
    /// the explosion branch.
    /// </summary>
    int m_SwitchScreen = 0;//切换屏幕次数
    /// <summary>
    /// Counts clicks on the man without M27Switch selected; the check is equality, so only the
    /// third click grants the item.
    /// </summary>
    int m_ManClickTime = 0;
    /// <summary>
    /// 人物点击了
    /// </summary>
    public void Btn_ManClick()
    {
        if (m_Bag.IsSelect("M27Switch"))//切换机
        {
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_Bag.UseItem(true);
            m_ManNormal.enabled = false;
            m_ManHited.enabled = true;
            OpenWakeWindow(true, true);
        }
        else
        {
            m_ManClickTime++;
            if (m_ManClickTime == 3)
                m_Bag.GetItem(GameDataManager.GetItemInfo("M27Switch"), true);
        }
    }
    /// <summary>
    /// 屏幕点击
    /// </summary>
    public void Btn_ScreenClick()
    {
        if (m_Bag.IsSelect("M27Saw"))//锯
        {
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_Bag.UseItem(true);
            m_TVScreen2.enabled = m_TVScreen1.enabled = false;
            m_TVScreenBreak.enabled = true;
            // Nested delays: at 0.5 s the man switches to the fixing pose, and at 1.0 s in total
            // the screen returns with both bandages shown.
            CoroutineManager.Instance.DelayStart(0.5f, () => {
                m_ManNormal.enabled = false;
                m_ManFix.enabled =m_FixEffect.enabled= true;
                CoroutineManager.Instance.DelayStart(0.5f, () => {
                    m_ManFix.enabled = m_TVScreenBreak.enabled = m_FixEffect.enabled = false;
                    m_TVScreen1.enabled = m_ManNormal.enabled = m_Bandage2.enabled = m_Bandage1.enabled = true;
                    OpenWakeWindow();
                });
            });
        }
        else if (m_Bag.IsSelect("M27Boom"))//地雷
        {
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_Bag.UseItem(true);
            m_TVScreen2.enabled = m_TVScreen1.enabled = false;
            m_TVBreak.enabled = true;
            // The blast grows to full size over 0.25 s, then snaps back to zero scale so it stays
            // invisible until the next explosion.
            m_BoomTrans.DOScale(Vector3.one, 0.25f).OnComplete(() => {
                m_BoomTrans.localScale = Vector3.zero;
            });
            // The 0.75 s wait covers the 0.25 s blast plus a pause before the repair pose; the
            // repair ends 0.5 s later and, unlike the saw branch, shows no bandages.
            CoroutineManager.Instance.DelayStart(0.75f, () => {
                m_ManNormal.enabled = false;
                m_ManFix.enabled = m_FixEffect.enabled = true;
                CoroutineManager.Instance.DelayStart(0.5f, () => {
                    m_ManFix.enabled = m_TVBreak.enabled = m_FixEffect.enabled = false;
                    m_ManNormal.enabled =  m_TVScreen1.enabled = true;
                    OpenWakeWindow();
                });
            });
        }
        else
        {
            m_SwitchScreen++;
            if (m_SwitchScreen >= 3)
            {
                UIRoot.Instance.m_InputMask.raycastTarget = true;
                m_TVScreen1.enabled = m_TVScreen2.enabled = m_TVNormal.enabled = false;
                m_TVBreak.enabled = true;
                m_BoomTrans.DOScale(Vector3.one, 0.25f).OnComplete(() => {
                    m_BoomTrans.localScale = Vector3.zero;
                });
                // At 0.75 s the magic-wand pose restores the TV and screen 1, and 0.25 s later the
                // man returns to normal and the wake window opens.
                CoroutineManager.Instance.DelayStart(0.75f, () => {
                    m_TVBreak.enabled = m_ManNormal.enabled = false;
                    m_ManControl.enabled =m_HandMagic.enabled=m_TVScreen1.enabled= m_MagicFix.enabled = m_TVNormal.enabled = true;
                    CoroutineManager.Instance.DelayStart(0.25f, () => {
                        m_ManNormal.enabled = true;
                        m_ManControl.enabled = m_HandMagic.enabled = m_MagicFix.enabled = false;
                        OpenWakeWindow();
                    });
                });
            }
            else
            {
                // Clicks on the TV and the close button are blocked while the channel-change
                // animation runs; both are turned back on after 0.75 s in total.
                m_CloseTV.raycastTarget = m_TVNormal.raycastTarget=false;
                m_TVScreen2.enabled = true;
                CoroutineManager.Instance.DelayStart(0.5f, () => {
                    m_TVScreen2.enabled = m_ManNormal.enabled = false;
                    m_ManControl.enabled = m_HandControl.enabled = true;
                    CoroutineManager.Instance.DelayStart(0.25f, () => {
                        m_ManNormal.enabled = m_TVNormal.raycastTarget = m_CloseTV.raycastTarget =true;                        
                        m_ManControl.enabled =m_HandControl.enabled = false;
                    });
                });
            }
        }        
    }
    /// <summary>
    /// 关掉电视机事件
    /// </summary>
    public void Btn_CloseTV()
    {
        m_TVScreen2.enabled=m_TVScreen1.enabled = false;
        m_CloseTV.raycastTarget = m_TVNormal.raycastTarget = false;
        // Uses the same 0.25 s plus 0.25 s remote-control pose as a channel change; screen 1 is
        // turned on during it and stays on afterwards.
        CoroutineManager.Instance.DelayStart(0.25f, () => {
            m_ManNormal.enabled = false;
            m_ManControl.enabled = m_HandControl.enabled =m_TVScreen1.enabled= true;
            CoroutineManager.Instance.DelayStart(0.25f, () => {
                m_ManControl.enabled = m_HandControl.enabled = false;
                m_ManNormal.enabled = m_TVNormal.raycastTarget = m_CloseTV.raycastTarget = true;             
            });
        });
    }
}
