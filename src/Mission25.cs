/*
 * Plays a sleeping-scene puzzle by switching which character, quilt and dream images are enabled.
 * Btn_DreamClick hides every dream bubble and shows the result for the chosen bubble: 0 shows the
 * money, 1 shows the judging pose, and any other value shows the flower. It then slides the quilt
 * to y -770 over 0.5 s and opens the wake window when the tween ends. Btn_FaceClick either wakes
 * the character, or, for any non-zero index, shows the angry pose and opens the wake window at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission25 : MissionBase
{
    public Image m_ManBody;//人物身体
    public Image m_ManSleep;//人物睡觉
    public Image m_ManWake;//人物醒来状态
    public Image m_ManLeftHit;//左手受伤效果
    public Image m_ManRightHit;//右手受伤效果
    public Image m_ManAngry;//人物生气状态
    public Image m_ManJudge;//人物分清状态
    public Image m_Money;//被子上的钱
    public Image m_Flower;//被子上的花
    public RectTransform m_QuiltTrans;//被子

    public GameObject[] m_DreamGos;//人物睡眠时会延申出的三个泡泡

    internal int m_FacePos = 0;
    internal int m_Count = 0;
    public void Btn_DreamClick(int index)
    {
        UIRoot.Instance.m_InputMask.raycastTarget = false;
        for (int i = 0; i < m_DreamGos.Length; i++)
        {
            m_DreamGos[i].SetActive(false);
        }
        if(index== 0)
        {
            m_Money.enabled = true;
            m_QuiltTrans.DOAnchorPosY(-770, 0.5f).OnComplete(() => {
                OpenWakeWindow();
            });
        }
        else if (index == 1)
        {
            // Both the body and the sleeping image are hidden, so only the judging pose stays
            // visible.
            m_ManBody.enabled = m_ManSleep.enabled = false;
            m_ManJudge.enabled = true;
            m_QuiltTrans.DOAnchorPosY(-770, 0.5f).OnComplete(() => {
                OpenWakeWindow();
            });
        }
        else
        {
            m_Flower.enabled = true;
            m_QuiltTrans.DOAnchorPosY(-770, 0.5f).OnComplete(() => {
                OpenWakeWindow();
            });
        }
    }
    /// <summary>
    /// 人物点击 index==0表示是身体部位 index只有一是头部
    /// </summary>
    /// <param name="index"></param>
    public void Btn_FaceClick(int index)
    {
        if (index == 0)
        {
            for (int i = 0; i < m_DreamGos.Length; i++)
            {
                m_DreamGos[i].SetActive(false);
            }
            m_ManSleep.enabled=false;
            m_ManWake.enabled = true;
        }
        else
        {
            // The non-zero branch turns the input mask's raycast target on, while Btn_DreamClick
            // turns it off.
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            // The quilt's Image is hidden here, but the quilt is not moved as it is in
            // Btn_DreamClick.
            m_ManWake.enabled = m_QuiltTrans.GetComponent<Image>().enabled = false;
            m_ManAngry.enabled = true;
            OpenWakeWindow();
        }
    }
}
