/*
 * Runs a claw-style grab puzzle in which a line slides to one of four x positions, lowers and
 * rises again. For indexes 0 to 2 the line hooks the chosen item at its lowest point, then drops
 * it through two mask parents onto the man and opens the wake window. Index 3 instead runs a
 * shorter stored sequence that hooks nothing and makes the items clickable again at the end. Back
 * then hauls item 3 up, drops it on the man, plays an explosion and opens the wake window with
 * true arguments.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Mission28 : MissionBase
{
    public Image m_ManImage;//人物
    public Image m_ManHited;//人物被击
    public Image m_Line;//绳子
    public RectTransform[] m_ItemTrans;//掉落物体
    public RectTransform[] m_MaskTrans;//遮罩
    public RectTransform m_BoomEffect;//爆炸效果
    internal Sequence m_Sequence;
    /// <summary>
    /// Target anchored x of the line for each item index 0 to 3.
    /// </summary>
    float[] m_Pos = new float[] { -37.5f, 30f, 87.5f, 140f };
    /// <summary>
    /// 物体点击
    /// </summary>
    /// <param name="index"></param>
    public void BtnItemClick(int index)
    {
        if (index < 3)
        {

            UIRoot.Instance.m_InputMask.raycastTarget = true;
            // Two yoyo loops: the first pass moves to the item's x over 1 s, then fills the line
            // and lowers it to y 87 over the next second; the second pass plays backwards and
            // lifts it.
            Sequence itemSeq = DOTween.Sequence().Append(m_Line.rectTransform.DOAnchorPosX(m_Pos[index], 1f).SetEase(Ease.Linear)).Insert(1, m_Line.DOFillAmount(1f, 1f).SetEase(Ease.Linear)).Insert(1, m_Line.rectTransform.DOAnchorPosY(87f, 1f).SetEase(Ease.Linear)).SetLoops(2, LoopType.Yoyo);
            // This fires at the end of the first loop, when the line is lowest; clearing the
            // callback stops it from reparenting again at the end of the second loop.
            itemSeq.OnStepComplete(() => {
                m_ItemTrans[index].SetParent(m_Line.rectTransform);
                itemSeq.onStepComplete = null;
            });
            itemSeq.OnComplete(() => {
                m_ItemTrans[index].SetParent(m_MaskTrans[0]);
                // The item falls in two steps, first under mask 0 to y -165 in 0.25 s, then under
                // mask 1 to y -12.5 in 0.4 s, before resting on the man at (-12, 210).
                m_ItemTrans[index].DOAnchorPosY(-165f, 0.25f).SetEase(Ease.Linear).OnComplete(() => {
                    m_ItemTrans[index].SetParent(m_MaskTrans[1]);
                    m_ItemTrans[index].DOAnchorPosY(-12.5f, 0.4f).SetEase(Ease.Linear).OnComplete(() => {
                        CoroutineManager.Instance.DelayStart(0.5f, () => {
                            m_ItemTrans[index].SetParent(m_ManImage.rectTransform);
                            m_ItemTrans[index].anchoredPosition = new Vector2(-12, 210);
                            m_ManImage.enabled = true;
                            OpenWakeWindow();
                        });
                    });
                });
            });
        }             
        else
        {
            for (int i = 0; i < m_ItemTrans.Length; i++)
                m_ItemTrans[i].GetComponent<Image>().raycastTarget = false;
            // This run only fills to 0.75 and lowers to y 167.5, so nothing is hooked. All items
            // stop taking clicks until the sequence completes.
            m_Sequence = DOTween.Sequence().Append(m_Line.rectTransform.DOAnchorPosX(m_Pos[index], 1f).SetEase(Ease.Linear)).AppendCallback(()=> { m_Line.raycastTarget = false; }).Insert(1, m_Line.DOFillAmount(0.75f, 1f).SetEase(Ease.Linear)).Insert(1, m_Line.rectTransform.DOAnchorPosY(167.5f, 1f).SetEase(Ease.Linear)).SetLoops(2, LoopType.Yoyo);
            m_Sequence.OnComplete(() => {
                for (int i = 0; i < m_ItemTrans.Length; i++)
                    m_ItemTrans[i].GetComponent<Image>().raycastTarget = true;
                m_Line.raycastTarget = false;
            });
            // At 1.1 s, just after the 1 s sideways move, the line becomes clickable; the
            // completion callback turns it off again when the 4 s sequence ends.
            CoroutineManager.Instance.DelayStart(1.1f, () => {
                m_Line.raycastTarget = true ;
            });
        }
    }
    /// <summary>
    /// 回退动作
    /// </summary>
    public void Back()
    {
        // Item 3 is attached first, so it rides along as the line rises to y 331 with 0.25 fill
        // and then moves to x -140.
        m_ItemTrans[3].SetParent(m_Line.rectTransform);
        DOTween.Sequence().Insert(0,m_Line.DOFillAmount(0.25f, 1f).SetEase(Ease.Linear)).Insert(0, m_Line.rectTransform.DOAnchorPosY(331f, 1f).SetEase(Ease.Linear)).
            Append(m_Line.rectTransform.DOAnchorPosX(-140f, 1f)).OnComplete(()=> {
            m_ItemTrans[3].SetParent(m_MaskTrans[0]);
            m_ItemTrans[3].DOAnchorPosY(-165f, 0.25f).SetEase(Ease.Linear).OnComplete(() => {
                m_ItemTrans[3].SetParent(m_MaskTrans[1]);
                m_ItemTrans[3].DOAnchorPosY(-12.5f, 0.4f).SetEase(Ease.Linear).OnComplete(() => {
                    CoroutineManager.Instance.DelayStart(0.5f,()=> {
                        m_ItemTrans[3].SetParent(m_ManImage.rectTransform);
                        m_ItemTrans[3].anchoredPosition = new Vector2(-12, 210);
                        m_ManImage.enabled = true;
                        // The blast starts 0.25 s after the item lands and hides the item when it
                        // ends; the hit pose follows at 0.75 s.
                        m_BoomEffect.DOScale(Vector3.one, 0.25f).SetDelay(0.25f).OnComplete(()=> {
                            m_BoomEffect.localScale = Vector3.zero;
                            m_ItemTrans[3].GetComponent<Image>().enabled = false;
                        });
                        CoroutineManager.Instance.DelayStart(0.75f,()=> {
                            m_ManImage.enabled = false;
                            m_ManHited.enabled = true;
                            OpenWakeWindow(true, true);
                        });
                    });
                });
            });
        });
    }
}
