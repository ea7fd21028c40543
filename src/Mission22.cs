/*
 * Runs a hide-from-the-police scene. Each of the five hide buttons blocks input, shows its hiding
 * spot, hides the man and starts a police patrol. The patrol walks left to -390, turns around,
 * walks to 1027 and then opens the failing wake window. The hole button counts clicks: the first
 * closes the cover and every hide trigger, raises the man and starts the patrol. Any later click
 * cancels the patrol and walks the police to the man for the winning wake window.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// 抗议：向前进
public class Mission22 : MissionBase
{
    public Image m_WallImage; // 墙壁
    public Image m_PhoneImage; // 手机
    public Image m_GarbageTrigger; // 垃圾
    public Image m_GarbageImage; // 有垃圾的地板
    public Image m_PoleManImage; // 绑住男生的电线杆
    public Image m_TVImage; // 电视

    public Image m_CoverImage;
    public Image m_PoleTrigger;
    public Image m_ManImage;
    // 向前进后的男生
    public Image m_ManUp;

    public RectTransform m_PoliceTrans; // 警察
    
    private int m_Step;

    private void PoliceMove()
    {
        // Both legs tween the same transform, so a DOKill on m_PoliceTrans stops whichever leg is
        // running along with its callback.
        m_PoliceTrans.DOAnchorPosX(-390f, 2f).OnComplete(() =>
        {
            // The negative X scale mirrors the police so they face the way they now walk.
            m_PoliceTrans.localScale = new Vector3(-1, 1, 1);
            m_PoliceTrans.DOAnchorPosX(1027, 2f).OnComplete(() =>
            {
                OpenWakeWindow(false, false, 1f);
            });
        });
    }
    // 点击墙壁
    public void Btn_HideWall()
    {
        // Because each hide button turns on the mask, only one hiding spot can ever be chosen, and
        // every hide path ends in the patrol's failing window.
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_WallImage.color = Color.white;
        m_ManImage.enabled = false;
        PoliceMove();
    }
    // 点击手机
    public void Btn_HidePhone()
    {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_PhoneImage.color = Color.white;
        m_ManImage.enabled = false;
        PoliceMove();
    }
    // 点击垃圾
    public void Btn_HideGarbage()
    {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_GarbageImage.color = Color.white;
        m_ManImage.enabled = false;
        PoliceMove();
    }
    // 点击电线杆
    public void Btn_HidePole()
    {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        // The pole works differently from the other spots: it turns on a separate image of the man
        // tied to the pole instead of tinting an image.
        m_PoleManImage.enabled = true;
        m_ManImage.enabled = false;
        PoliceMove();
    }
    // 点击电视机
    public void Btn_HideTV()
    {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_TVImage.color = Color.white;
        m_ManImage.enabled = false;
        PoliceMove();
    }
    // 点击洞口 男生跳起来
    public void Btn_HoleClick()
    {
        m_Step++;
        if (m_Step == 1) // 下一步
        {
            // The chained assignment sets the cover's enabled flag and all five hide triggers'
            // raycasts to false in one statement.
            m_CoverImage.enabled = m_TVImage.raycastTarget =  m_GarbageTrigger.raycastTarget = m_PhoneImage.raycastTarget =  m_WallImage.raycastTarget = m_PoleTrigger.raycastTarget =  false;
            m_ManImage.rectTransform.DOAnchorPosY(-310f, 0.5f);
            PoliceMove();
        }
        else
        {
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            // DOComplete jumps the man's rising tween straight to Y -310 if it is still running.
            m_ManImage.rectTransform.DOComplete();
            m_ManUp.enabled = true;
            // Killing the patrol here also drops its pending failing window, so only the success
            // window below opens.
            m_PoliceTrans.DOKill();
            // The police go to whichever side they are nearer: at X 200 they go to 170 with normal
            // scale, and at X -300 they go to -190 mirrored.
            if (m_PoliceTrans.anchoredPosition.x > -17f)
            {
                m_PoliceTrans.DOAnchorPos(new Vector2(170, -304f), 0.5f).OnComplete(() =>
                {
                    OpenWakeWindow(true, true, 1f);
                });
                m_PoliceTrans.localScale = Vector3.one;
            }
            else
            {
                m_PoliceTrans.DOAnchorPos(new Vector2(-190, -304f), 0.5f).OnComplete(() =>
                {
                    OpenWakeWindow(true, true, 1f);
                });
                m_PoliceTrans.localScale = new Vector3(-1, 1, 1);
            }
        }
    }
}
