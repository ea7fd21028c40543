/*
 * Runs a traffic-light race whose result depends on a one-time phone tilt. Update polls the
 * accelerometer while input is open and the panels have scrolled far enough left; tilting past
 * -0.5 on X swings the line to 25 degrees and latches m_RotateLine. Clicking the car with the rope
 * or hammer selected shows the matching image and uses the item, once. Clicking the light turns it
 * green, scrolls the panels and moves both cars; the latched flag picks the winning or failing
 * result.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// 幸运星（旋转动画+Input摇动  开局摄像机上去效果）
public class Mission21 : MissionBase
{
    public Image m_ManWin; //男人获胜
    public Image m_LigtRed; // 红灯
    public Image m_LightGreen; // 绿灯
    public Image m_RopeCar; // 绳子拉车
    public Image m_BreakCar; // 锤子砸车

    public RectTransform m_LineTrans; // 线
    public RectTransform m_EnemyCar; // 敌方车
    public RectTransform m_MyCar; // 玩家车

    private bool m_RotateLine; // 是否开始旋转线条（最开始是没装的）
    private float m_lastX; // 手机加速

    private void Update()
    {
        // Once the line has rotated, or while the mask is catching clicks, tilt is no longer read.
        if (m_RotateLine || UIRoot.Instance.m_InputMask.raycastTarget)
        {
            return;
        }
        // Tilt counts only once the panels' anchored X is at or below -600.
        if (m_PanelsTrans.anchoredPosition.x > -600f)
        {
            return;
        }
        if (Input.acceleration.x < -0.5f)
        {
            m_LineTrans.DORotate(new Vector3(0, 0, 25), 0.5f);
            m_RotateLine = true;
        }
        m_lastX = Input.acceleration.x;
    }

    // 点击车子
    public void Btn_CarClcik()
    {
        // If either car image is already showing, an item has been used, and later clicks do
        // nothing and use nothing up.
        if (m_RopeCar.enabled || m_BreakCar.enabled) { return; }
        if (m_Bag.IsSelect("M21Rope"))
        {
            m_RopeCar.enabled = true;
        }
        else if (m_Bag.IsSelect("M21Hummer"))
        {
            m_BreakCar.enabled = true;
        }
        else { return; }

        m_Bag.UseItem();
    }
    // 点击绿灯
    public void Btn_LightClick()
    {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_LigtRed.enabled = false;
        m_LightGreen.enabled = true;
        m_PanelsTrans.DOAnchorPosX(-640f, 1f);
        // 如果转动了
        if (m_RotateLine)
        {
            // With the line rotated, the cars stop at 600 and 650 and the wake window opens with
            // success flags. Otherwise they run on to 680 and 730, and the man-win image appears
            // when the player's car arrives.
            m_EnemyCar.DOAnchorPosX(600f, 1f);
            m_MyCar.DOAnchorPosX(650f, 1f);
            OpenWakeWindow(true, true, 2f);
        }
        else
        {
            m_EnemyCar.DOAnchorPosX(680f, 1f);
            m_MyCar.DOAnchorPosX(730f, 1f).OnComplete(() =>
            {
                m_ManWin.enabled = true;
            });
            OpenWakeWindow(false, false, 2f);
        }
    }
}
