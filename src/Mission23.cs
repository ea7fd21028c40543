/*
 * Runs a whack-a-mole game on a 3×3 grid of holes, where slot pos = m_PosY * 3 + m_PosX, starting
 * from the middle (1,1). Start makes the first move and prepares a paused pop tween. Each click
 * replays that pop. A hit tweens the hammer onto the man and opens the winning window. A miss
 * swings the hammer at the clicked hole and moves the man one step in a random direction. Start
 * counts as try 1, so a 5th miss raises the count to 6 and opens the failing window.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Mission23 : MissionBase
{
    public Image m_HitedMan; // 被锤子砸伤

    public RectTransform[] m_ParentTrans; // 父物体
    public RectTransform m_HummerTrans; // 锤子
    public RectTransform m_HitEffectTrans; // 锤击后出现
    public RectTransform m_ManTrans; // 在洞口的男生

    // 随机后的所在位置
    private int m_PosX = 1;
    private int m_PosY = 1;
    // 超过五次当作失败
    private int m_TryTimes;

    private void Start()
    {
        RandomNextPos();
        // With AutoKill off and the tween paused, it stays alive but idle, so each click can
        // replay the 0.2 s dip to Y -122 and back with DORestart.
        m_ManTrans.DOAnchorPosY(-122f, 0.2f).SetLoops(2, LoopType.Yoyo).SetAutoKill(false).Pause();
    }
    // 随机到下一个位置
    private void RandomNextPos()
    {
        m_TryTimes++;
        if (m_TryTimes > 5)
        {
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            OpenWakeWindow(false, false, 1f);
            return;
        }
        // A direction that would leave the grid is simply rolled again. Every cell has at least
        // two valid directions, so the loop always ends.
        while (true)
        {
            int state = Random.Range(0, 4);
            if (state == 0)
            {
                if (m_PosX > 0)
                {
                    m_PosX--;
                    break;
                }
            }
            else if (state == 1)
            {
                if (m_PosX < 2)
                {
                    m_PosX++;
                    break;
                }
            }
            else if (state == 2)
            {
                if (m_PosY > 0)
                {
                    m_PosY--;
                    break;
                }
            }
            else
            {
                if (m_PosY < 2)
                {
                    m_PosY++;
                    break;
                }
            }
        }
        // Input is opened again only after a successful move; on the failure branch it stays
        // blocked.
        UIRoot.Instance.m_InputMask.raycastTarget = false;
    }
    // 点击位置
    public void Btn_HoleClick(int index)
    {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        // For example, m_PosX 2 and m_PosY 1 give slot 5, which is compared against the clicked
        // hole index.
        int pos = m_PosY * 3 + m_PosX;
        // 砸锤子
        m_ManTrans.DORestart(true);
        if (pos == index)
        {
            CoroutineManager.Instance.DelayStart(0.2f, () =>
            {
                // With worldPositionStays false the man keeps his local offsets inside the slot's
                // frame, so DOMove below aims at where he now is in the world.
                m_ManTrans.SetParent(m_ParentTrans[pos], false);
                m_HummerTrans.DOMove(m_ManTrans.position, 0.2f).OnComplete(() =>
                {
                    m_HitEffectTrans.DOScale(Vector3.one, 0.2f);
                    OpenWakeWindow(true, true, 1f);
                });
            });
        }
        else
        {
            // 砸空了
            m_HitedMan.enabled = true;
            // The hammer goes to the clicked hole and back over 0.4 s, and only then does the man
            // move.
            m_HummerTrans.DOMove(m_ParentTrans[index].position, 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(() => { RandomNextPos(); });
            // He is parented to the current slot before RandomNextPos changes m_PosX and m_PosY.
            m_ManTrans.SetParent(m_ParentTrans[pos], false);
        }
    }
}
