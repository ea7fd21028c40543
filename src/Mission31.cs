/*
 * Drives a three-step door puzzle in which m_Step counts passes through door 0. Each door-0 click
 * before step 2 zooms m_Trans to the right while the input mask fades in. It then advances the
 * door text and resets the view, and on reaching step 2 it disables door 0 and shows the arrow and
 * block. Using M31Arrow on the block re-enables door 0, and clicking that door at step 2 calls
 * OpenWakeWindow(true, true); any other door calls OpenWakeWindow(false, false).
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Mission31 : MissionBase {
    public Image[] m_DoorOpens;
    public Image m_ArrowImage;
    public Image m_BlockImage;
    public Image m_BlockOpen;

    public Image m_Man;

    public Image[] m_DoorTexts;

    public RectTransform m_Trans;
    public RectTransform m_ArrowTrans;
    int m_Step = 0;
    public void Btn_BlockClick()
    {
        if (m_Bag.IsSelect("M31Arrow"))
        {
            m_Bag.UseItem();
            m_ArrowTrans.DOAnchorPosY(-168, 0.5f).OnComplete(()=> {
                var arrowImage = m_ArrowTrans.GetComponent<Image>();
                m_BlockImage.enabled = arrowImage.enabled = false;
                // Restores door 0 as a click target; Btn_DoorClick turned it off at step 2.
                m_BlockOpen.enabled = m_DoorOpens[0].raycastTarget = true;
            });
        }
    }
    public void Btn_DoorClick(int index)
    {
        m_DoorOpens[index].color = Color.white;
        if (index == 0) {
            if (m_Step == 2) {
                m_Man.enabled = true;
                UIRoot.Instance.m_InputMask.raycastTarget = true;
                OpenWakeWindow(true,true);
                return;
            }
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_Trans.DOScale(new Vector3(2,2,2), 1);
            UIRoot.Instance.m_InputMask.DOFade(1, 1);
            m_Trans.DOAnchorPosX(315, 1).OnComplete(() => {

                // m_DoorTexts must hold at least three entries, because m_Step reaches 2 here.
                m_DoorTexts[m_Step].enabled = false;
                m_Step++;
                m_DoorTexts[m_Step].enabled = true;

                m_DoorOpens[index].color = Color.clear;
                UIRoot.Instance.m_InputMask.raycastTarget = false;
                UIRoot.Instance.m_InputMask.color = Color.clear;
                m_Trans.anchoredPosition = Vector2.zero;
                m_Trans.localScale = Vector3.one;
                if (m_Step == 2)
                {
                    m_DoorOpens[0].raycastTarget = false;
                    m_ArrowImage.enabled = m_BlockImage.enabled = true;
                }
            });
        }
        else
        {
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_Trans.DOScale(new Vector3(2, 2, 2), 1.1f);
            UIRoot.Instance.m_InputMask.DOFade(1, 1.1f);
            m_Trans.DOAnchorPosX(-315, 1.1f).OnComplete(() => {
                UIRoot.Instance.m_InputMask.color = Color.clear;
            });
            OpenWakeWindow(false,false);
        }
    }
}
