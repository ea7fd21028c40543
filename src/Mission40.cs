/*
 * Runs a puzzle with two ways to end. One is two touches on opposite sides of x = 0 in
 * m_PartentTrans's local space. The other is tapping the stump, table and chair until all three
 * images are disabled. Each of those taps hides its own image and tweens another object, and the
 * check after it ends the scene when the other two are already hidden. m_Finish, set on either
 * ending, stops the two-touch check from firing again. The left and right buttons step the table
 * through three angles tracked in m_RotateIndex.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

#region 游戏

public class Mission40 : MissionBase
{

    public Image m_ManHitted;

    public RectTransform m_PartentTrans;

    public RectTransform m_StumpTrans;

    public RectTransform m_TableTrans;

    public RectTransform m_ChairTrans;

    public RectTransform m_ManTrans;

    /// <summary>
    /// Holds -1, 0 or 1 and starts at 0. These map to table angles of -50, -60 and -70 degrees on
    /// z.
    /// </summary>
    private int m_RotateIndex;

    private bool m_Finish = false;

    private void Update()
    {
        if (Input.touches.Length == 2 && !m_Finish)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_PartentTrans, Input.touches[0].position, Camera.main, out Vector2 v1);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_PartentTrans, Input.touches[1].position, Camera.main, out Vector2 v2);
            // The two points must lie on opposite sides of x = 0 in the parent's local space. A
            // point exactly on 0 does not count.
            if (v1.x < 0 && v2.x > 0 || v1.x > 0 && v2.x < 0)
            {
                UIRoot.Instance.m_InputMask.raycastTarget = m_Finish = true;
                m_StumpTrans.GetComponent<Image>().enabled = false;
                m_TableTrans.GetComponent<Image>().enabled = false;
                m_ChairTrans.GetComponent<Image>().enabled = false;
                m_ManTrans.DOAnchorPos(new Vector2(-160, -280), 0.2f).OnComplete(() =>
                 {
                     m_ManTrans.GetComponent<Image>().enabled = false;
                     m_ManHitted.enabled = true;
                     OpenWakeWindow(true, true);
                 });
            }
        }
    }

    public void Btn_LeftClick()
    {
        // Steps one notch toward -1: from 1 to 0 (-60 degrees), from 0 to -1 (-50 degrees), and at
        // -1 it does nothing. Btn_RightClick mirrors this toward 1 (-70 degrees).
        if (m_RotateIndex == -1) return;
        if (m_RotateIndex == 1)
        {
            m_TableTrans.DORotate(new Vector3(0, 0, -60), 1f);
            m_RotateIndex = 0;
        }
        else
        {
            m_TableTrans.DORotate(new Vector3(0, 0, -50), 1f);
            m_RotateIndex = -1;
        }
    }

    public void Btn_RightClick()
    {
        if (m_RotateIndex == 1) return;
        if (m_RotateIndex == -1)
        {
            m_TableTrans.DORotate(new Vector3(0, 0, -60), 1f);
            m_RotateIndex = 0;
        }
        else
        {
            m_TableTrans.DORotate(new Vector3(0, 0, -70), 1f);
            m_RotateIndex = 1;
        }
    }

    public void Btn_StumpClick()
    {
        m_StumpTrans.GetComponent<Image>().enabled = false;
        m_TableTrans.DOAnchorPosY(-50, 0.25f);
        // For example, tapping the stump, then the table, then the chair ends on the chair tap,
        // because only then are the other two images already disabled.
        if (!m_TableTrans.GetComponent<Image>().enabled && !m_ChairTrans.GetComponent<Image>().enabled)
        {
            UIRoot.Instance.m_InputMask.raycastTarget = m_Finish = true;
            OpenWakeWindow(false);
        }
    }
    public void Btn_TableClick()
    {
        m_TableTrans.GetComponent<Image>().enabled = false;
        m_ChairTrans.DOAnchorPos(new Vector2(72.5f, -70f), 0.25f);
        if (!m_StumpTrans.GetComponent<Image>().enabled && !m_ChairTrans.GetComponent<Image>().enabled)
        {
            UIRoot.Instance.m_InputMask.raycastTarget = m_Finish = true;
            OpenWakeWindow(false);
        }
    }

    public void Btn_ChairClick()
    {
        m_ChairTrans.GetComponent<Image>().enabled = false;
        m_ManTrans.DOAnchorPos(new Vector2(-24, -65), 0.25f);
        if (!m_StumpTrans.GetComponent<Image>().enabled && !m_TableTrans.GetComponent<Image>().enabled)
        {
            UIRoot.Instance.m_InputMask.raycastTarget = m_Finish = true;
            OpenWakeWindow(false);
        }
    }

}
#endregion
