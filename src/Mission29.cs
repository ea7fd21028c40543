/*
 * Plays an archery scene with two outcomes. Btn_TargerClick fires the arrow at one of three
 * targets and rotates it for targets 1 and 2. After 0.2 s it swaps the target for its hurt image,
 * drops that image to y -340, attaches it to the man and opens the wake window. Btn_ManClick
 * shoots the second arrow straight up and back down, then shows the hurt man and opens the window
 * with true arguments.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Mission29 : MissionBase
{
    public Image m_ManHurt;//人物受伤
    public Image m_ManStand;//人物投射
    public Image m_ManUp;//人物往上
    public Image m_ManGet;//人物拿到宝石
    public Image m_BowImage;//弓
    public Image m_ArrowImage;//箭头
    public Image m_FlyArrow1;//飞行的箭头
    public Image m_FlyArrow2;//飞行的箭头2
    public Image[] m_Targets;//目标
    public Image[] m_TargetsHurts;//受伤的目标
   public void Btn_TargerClick(int index)
    {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_ArrowImage.enabled = false;
        m_FlyArrow1.enabled = true;
        if(index==0)
        {
            m_FlyArrow1.rectTransform.DOAnchorPos(new Vector2(192f, 104.5f), 0.1f);
        }
        else if(index==1)
        {
            m_FlyArrow1.rectTransform.rotation = Quaternion.Euler(0,0,-30);
            m_FlyArrow1.rectTransform.DOAnchorPos(new Vector2(26f, 132f), 0.1f);
        }
        else if (index == 2)
        {
            m_FlyArrow1.rectTransform.rotation =Quaternion.Euler(0, 0, -45);
            m_FlyArrow1.rectTransform.DOAnchorPos(new Vector2(117.5F, 300f), 0.1f);
        }
        // The 0.2 s delay outlasts the 0.1 s flight, so the hit appears after the arrow arrives.
        CoroutineManager.Instance.DelayStart(0.2f, delegate
        {
            m_Targets[index].enabled = m_FlyArrow1.enabled = false;
            m_TargetsHurts[index].enabled = true;
            m_TargetsHurts[index].rectTransform.DOAnchorPosY(-340f, 1f).OnComplete(() =>
            {
                m_ManGet.enabled = true;
                m_BowImage.enabled = m_ManStand.enabled = false;
                // Reparenting with a fixed anchored position (-8, 212) places the hurt target in
                // the man's hand.
                m_TargetsHurts[index].rectTransform.SetParent(m_ManGet.rectTransform);
                m_TargetsHurts[index].rectTransform.anchoredPosition = new Vector2(-8, 212);
                OpenWakeWindow();
            });
        });
    }
    public void Btn_ManClick()
    {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_ArrowImage.enabled = m_ManStand.enabled= m_BowImage.enabled = false;
        m_ManUp.enabled = m_FlyArrow2.enabled = true;
        // Two yoyo loops send the arrow up to y 350 and back; the end of the first loop flips it
        // vertically so it points down as it falls.
        m_FlyArrow2.rectTransform.DOAnchorPosY(350f, 0.5f).SetLoops(2, LoopType.Yoyo).OnStepComplete(() => {
            m_FlyArrow2.rectTransform.localScale = new Vector3(1, -1, 1);
        }).OnComplete(() =>
        {
            m_ManUp.enabled = m_FlyArrow2.enabled = false;
            m_ManHurt.enabled = true;
            OpenWakeWindow(true, true);
        });
    }
}
