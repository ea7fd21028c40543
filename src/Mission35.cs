/*
 * Offers four train-track choices, each of which sets the input mask's raycastTarget and ends with
 * OpenWakeWindow. The traffic light, the switch and using M35Hummer on the man lead to
 * OpenWakeWindow(false, false). Using M35Hummer on the hole drops m_ManTrans to y = -950 and leads
 * to OpenWakeWindow(true, true).
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Mission35 : MissionBase {
    public Image m_RedLight;
    public Image m_SpiderMan;
    public Image m_HummerImage;
    public Image m_HoleImage;
    public RectTransform m_ManTrans;
    public RectTransform m_TrainTrans;
    public RectTransform m_TrainTran2;

    public Sprite m_TrainBreak;
    public void Btn_TrafficLightClick() {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_SpiderMan.enabled = m_RedLight.enabled = true;
        m_TrainTrans.DOAnchorPosX(120, 1).SetEase(Ease.OutExpo).OnComplete(()=> {
            OpenWakeWindow(false,false);
        });
    }
    public void Btn_SwitchCLick()
    {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        // Moves the second train to (185.3, 31.4) over one second.
        m_TrainTran2.DOAnchorPos(new Vector2(185.3f, 65.3f - 33.9f), 1);
        OpenWakeWindow(false,false ,1f);
    }
    public void Btn_ManClick()
    {
        if (m_Bag.IsSelect("M35Hummer"))
        {
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_Bag.UseItem();
            m_TrainTrans.DOAnchorPosX(120, 0.5f);
            m_ManTrans.DOAnchorPosX(-140, 0.5f).SetEase(Ease.Linear).OnComplete(()=> {
                m_HummerImage.enabled = true;
                // Swaps the train's sprite to m_TrainBreak once the man reaches x = -140.
                m_TrainTrans.GetComponent<Image>().sprite = m_TrainBreak;
                OpenWakeWindow(false,false);
            });
        }
    }
    public void Btn_Hole()
    {
        if (m_Bag.IsSelect("M35Hummer"))
        {
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_Bag.UseItem();
            m_HoleImage.enabled = true;
            m_ManTrans.DOAnchorPosY(-950, 1f);
            OpenWakeWindow(true,true, 1.5f);
        }
    }
}
