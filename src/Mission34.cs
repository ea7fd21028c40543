/*
 * Handles a scene where the M34Hummer item decides the outcome. Using it on the glass breaks the
 * glass, drains m_WaterImage and runs the curtain close-and-open animation before the door ending.
 * Using it on the assistant only records m_HitAssistant. Btn_CurtainClick then runs the same
 * curtain animation, ending with m_ManDie and OpenWakeWindow(true, true) if the assistant was hit,
 * or with the door ending otherwise.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Mission34 : MissionBase {
    public Image m_ManWater;
    public Image m_ManDie;
    public Image m_ManDoorStand;
    public Image m_CurtainImage;
    public Image m_DoorOpenImage;
    public Image m_GlassBreakImage;
    public Image m_WaterImage;
    public Image m_AssistantStand;
    public Image m_AssistantHit;
    bool m_HitAssistant;
    public void Btn_GlassClick() {
        if (m_Bag.IsSelect("M34Hummer"))
        {
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_Bag.UseItem();
            m_GlassBreakImage.enabled = true;
            m_WaterImage.DOFillAmount(0, 2);
            // Two Yoyo loops fill the curtain to 1 and back again. OnStepComplete runs after each
            // loop, so the man is hidden while the curtain is closed. OnComplete fires after both
            // loops, about 2.25 seconds in.
            m_CurtainImage.DOFillAmount(1, 1).SetDelay(0.25f).SetLoops(2, LoopType.Yoyo).OnStepComplete(()=> {
                m_ManWater.enabled = false;
            }).OnComplete(() => {
                CoroutineManager.Instance.DelayStart(0.5f,()=> {
                    m_ManDoorStand.enabled = true;
                    m_DoorOpenImage.color = Color.white;
                    OpenWakeWindow(false,false);
                });
            });
        }
    }
    public void Btn_AssistantClick() {
        if (m_Bag.IsSelect("M34Hummer"))
        {
            m_Bag.UseItem();
            m_AssistantStand.enabled = false;
            m_AssistantHit.enabled = m_HitAssistant = true;
        }
    }
    public void Btn_CurtainClick() {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        if (m_HitAssistant)
        {
            m_CurtainImage.DOFillAmount(1, 1).SetDelay(0.25f).SetLoops(2, LoopType.Yoyo).OnStepComplete(() => {
                m_ManWater.enabled = false;
                m_ManDie.enabled = true;
            }).OnComplete(()=> {
                OpenWakeWindow(true,true);
            });
        }
        else
        {
            m_CurtainImage.DOFillAmount(1, 1).SetDelay(0.25f).SetLoops(2, LoopType.Yoyo).OnStepComplete(() => {
                m_ManWater.enabled = false;
            }).OnComplete(() => {
                // The door ending waits a further 0.5 seconds after the curtain reopens.
                CoroutineManager.Instance.DelayStart(0.5f, () => {
                    m_ManDoorStand.enabled = true;
                    m_DoorOpenImage.color = Color.white;
                    OpenWakeWindow(false,false);
                });
            });
        }
    }
    public void Btn_DoorClick() {

    }
}
