/*
 * Drives a one-tap puzzle scene where clicking the jumping figure plays one of five jump
 * animations, chosen by two pieces of state. If m_BlueCircle2 is not a raycast target, the figure
 * jumps sideways while the panels slide left. Otherwise, the clock position picked by
 * Btn_ClockClick decides between a fall onto the car, a rescue by the flying figure, a dive into
 * water for gold, or a dive for the diamond. Start only sets up looping decorative tweens on the
 * m_ZTrans elements.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission10 : MissionBase
{
    public Image m_JumpManImage;
    public Image m_DownManImage;
    public Image m_GetManImage;
    public Image m_GoldImage;
    public Image m_DiamondImage;

    public Image m_CarImage;
    public Image m_WaterImage;
    public Image m_DiamondBg;

    public Image m_WaterWin;

    public Image m_BlueCircle;
    public Image m_BlueCircle2;

    public RectTransform m_SuperManTrans;

    public RectTransform m_ClockTagTrans;
    /// <summary>
    /// Clock position, kept in 0..3 by Btn_ClockClick and read by Btn_JumpManClick to pick which
    /// landing scene plays.
    /// </summary>
    int m_ClockSelect;

    public RectTransform[] m_ZTrans;

    // Use this for initialization
    void Start()
    {
        // Each element loops a 2-second rotate, move and scale forever, with its start delayed by
        // half a second per index so they are staggered: index 0 starts at 0 s and index 2 at 1 s.
        for (int i = 0; i < m_ZTrans.Length; i++)
        {
            m_ZTrans[i].DORotate(new Vector3(0, 0, 30), 2).SetAutoKill(false).SetLoops(-1).SetDelay(i * 0.5f).SetEase(Ease.Linear);
            m_ZTrans[i].DOAnchorPos(new Vector2(190, 43), 2).SetAutoKill(false).SetLoops(-1).SetDelay(i * 0.5f).SetEase(Ease.Linear);
            m_ZTrans[i].DOScale(Vector3.one, 2).SetAutoKill(false).SetLoops(-1).SetDelay(i * 0.5f).SetEase(Ease.Linear);
        }
    }

    public void Btn_JumpManClick()
    {
        // Input is locked at the start of every jump; only the clock position 1 branch hands it
        // back, and every other branch ends in OpenWakeWindow instead.
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_JumpManImage.raycastTarget = false;
        // The raycast state of the second blue circle is used as a switch: when it is off, the
        // sideways exit plays and the clock setting is ignored.
        if (!m_BlueCircle2.raycastTarget)
        {
            m_JumpManImage.rectTransform.DORotate(new Vector3(0,0,-90),0.5f);
            m_PanelsTrans.DOAnchorPosX(-640, 0.5f);
            m_JumpManImage.rectTransform.DOJumpAnchorPos(new Vector2(780, -115), 50f, 1, 1f).OnComplete(() =>
            {
                OpenWakeWindow(true,true, 1f);
            });

            m_JumpManImage.DOFade(0, 0.75f).SetDelay(0.25f);

        }
        else
        {
            // Positions 0, 2 and 3 first set which background is showing and where the catching
            // figure sits, then drop the jumper far below while the panels scroll up.
            if(m_ClockSelect==0)
            {
                m_DiamondBg.InVisiable();
                m_CarImage.Visiable();
                m_WaterImage.InVisiable();

                // Only the Y is changed so the catching figure keeps its horizontal place; the car
                // and water scenes use 60 and the diamond scene uses 160.
                m_GetManImage.rectTransform.anchoredPosition = new Vector2(m_GetManImage.rectTransform.anchoredPosition.x, 60);
                m_JumpManImage.rectTransform.DORotate(new Vector3(0, 0, -120), 0.5f);
                m_PanelsTrans.DOAnchorPosY(950, 0.5f).SetDelay(0.25f);
                m_JumpManImage.rectTransform.DOJumpAnchorPos(new Vector2(-21, -1230), 500f, 1, 1f).OnComplete(() =>
                {
                    m_JumpManImage.InVisiable();
                    m_DownManImage.Visiable();
                    OpenWakeWindow(false,false,1f);
                });
            }
            else if(m_ClockSelect == 1)
            {
                m_JumpManImage.rectTransform.DORotate(new Vector3(0, 0, -120), 0.5f);
                m_SuperManTrans.DOAnchorPos(new Vector2(257, -44), 0.5f);
                // The flying figure and the jumper both head for (257, -44) in 0.5 s so they meet
                // there, and the rest of the rescue starts from the jumper's landing callback.
                m_JumpManImage.rectTransform.DOJumpAnchorPos(new Vector2(257, -44), 200f, 1, 0.5f).OnComplete(() =>
                {
                    m_SuperManTrans.DOAnchorPos(new Vector2(-504, 749), 0.5f).OnComplete(() =>
                    {
                        // After flying off to (-504, 749), the flying figure is snapped to (504,
                        // -613) so it is in place for the next rescue.
                        m_SuperManTrans.anchoredPosition = new Vector2(504, -613);
                    });

                    m_JumpManImage.rectTransform.DOAnchorPos(new Vector2(105, 100), 0.5f);
                    m_JumpManImage.rectTransform.DORotate(Vector3.zero, 0.5f).OnComplete(() =>
                    {
                        // This is the only ending that re-enables clicking, so the player can keep
                        // changing the clock and jumping again.
                        m_JumpManImage.raycastTarget = true;
                        UIRoot.Instance.m_InputMask.raycastTarget = false;
                    });
                });
            }
            else if (m_ClockSelect == 2) //水里面
            {
                m_DiamondBg.InVisiable();
                m_CarImage.InVisiable();
                m_WaterImage.Visiable();
                m_GetManImage.rectTransform.anchoredPosition = new Vector2(m_GetManImage.rectTransform.anchoredPosition.x, 60);
                m_JumpManImage.rectTransform.DORotate(new Vector3(0, 0, -120), 0.5f);
                m_PanelsTrans.DOAnchorPosY(950, 0.5f).SetDelay(0.25f);
                m_JumpManImage.rectTransform.DOJumpAnchorPos(new Vector2(250, -1335), 800f, 1, 1f).OnComplete(() =>
                {
                    m_JumpManImage.InVisiable();
                    m_GetManImage.Visiable();
                    m_GoldImage.Visiable();
                    m_WaterWin.Visiable();
                    OpenWakeWindow(false,false,1f);
                });
            }
            else
            {
                // Reached only for clock position 3, since Btn_ClockClick wraps the value modulo
                // 4.
                m_DiamondBg.Visiable();
                m_CarImage.InVisiable();
                m_WaterImage.InVisiable();
                m_GetManImage.rectTransform.anchoredPosition = new Vector2(m_GetManImage.rectTransform.anchoredPosition.x, 160);
                m_JumpManImage.rectTransform.DORotate(new Vector3(0, 0, -120), 0.5f);
                m_PanelsTrans.DOAnchorPosY(950 ,0.5f).SetDelay(0.25f);
                m_JumpManImage.rectTransform.DOJumpAnchorPos(new Vector2(250, -1335), 800f, 1, 1f).OnComplete(() =>
                {
                    m_JumpManImage.InVisiable();
                    m_GetManImage.Visiable();
                    m_DiamondImage.Visiable();
                    OpenWakeWindow(false,false,1f);
                });
            }
        }
    }

    public void Btn_ClockClick()
    {
        // Increments, then wraps: 3 becomes 4, and 4 % 4 gives 0.
        m_ClockSelect = (m_ClockSelect += 1) % 4;
        // Finishing any unfinished quarter turn first means fast clicks still add exactly -90
        // degrees each, so four clicks always bring the tag back to a full turn.
        m_ClockTagTrans.DOComplete();
        m_ClockTagTrans.DORotate(new Vector3(0,0,-90),0.1f, RotateMode.LocalAxisAdd);
    }
}
