/*
 * Runs an item puzzle against a standing man. Clicking the soccer ball normally puts it in the
 * bag, but with the brick selected it reveals the rope and broken-ball shadows instead. Clicking
 * the man with an item selected uses it up. The brick wins only after the rope has tied him; the
 * brick on its own, the ball and the flower each rise from below, change the man's picture and
 * open the failing window. The rope only sets m_ManRoped and swaps in the tied-up picture, with no
 * window.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Mission24 : MissionBase
{
    public Image m_ManImage; // 站着的男生
    public Image m_ManDownImage; // 倒着的男生
    public Image m_ManRopedImage; // 被绳子捆住
    public Image m_ManFlowerImage; // 花
    public Image m_ManHitedImage; // 被砖砸

    public Image m_SoccerImage; // 足球;
    public Image m_RopeImage; // 绳子阴影
    public Image m_SoccerBreakImage; // 足球阴影
    public Image m_FlowerImage; // 花阴影;
    public Image m_BrickImage; // 砖阴影

    public Sprite m_SoccerSprite;

    // 是否被绳子绊住
    private bool m_ManRoped;

    // 获得足球
    public void Btn_GetSoccer()
    {
        // 在不知道砖头阴影的时候 叫察觉
        if (m_Bag.IsSelect("M24Brick"))
        {
            // On this branch nothing is picked up or used.
            m_SoccerImage.enabled = false;
            m_RopeImage.enabled = m_SoccerBreakImage.enabled = true;
        }
        else
        {
            m_SoccerImage.HideImage();
            // The "M24Soccer" id is the one Btn_ManClick checks, so the two must match.
            m_Bag.GetItem(new ItemInfo("M24Soccer", m_SoccerSprite, ItemType.Normal));
        }
    }

    // 点击男生
    public void Btn_ManClick()
    {
        // 点击道具1
        if (m_Bag.IsSelect("M24Brick"))
        {
            m_Bag.UseItem();
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            // 如果被绳子绊住
            if (m_ManRoped)
            {
                // Each thrown item is placed at (0, -850), made fully white and raised to Y 312
                // over 0.5 s.
                m_BrickImage.rectTransform.anchoredPosition = new Vector2(0f, -850f);
                m_BrickImage.color = Color.white;
                m_BrickImage.rectTransform.DOAnchorPosY(312f, 0.5f).OnComplete(() =>
                {
                    m_BrickImage.enabled = m_ManRopedImage.enabled = false;
                    m_ManHitedImage.enabled = true;
                    // 成功
                    OpenWakeWindow(true, true, 1f);
                });
                // The return keeps the failing brick branch below from running as well.
                return;
            }
            m_BrickImage.rectTransform.anchoredPosition = new Vector2(0f, -850f);
            m_BrickImage.color = Color.white;
            m_BrickImage.rectTransform.DOAnchorPosY(312f, 0.5f).OnComplete(() =>
            {
                m_ManImage.enabled = false;
                m_ManDownImage.enabled = true;
                m_BrickImage.rectTransform.DOScale(Vector3.zero, 0.5f);
                // 失败
                OpenWakeWindow(false, false, 1f);
            });
        }
        else if (m_Bag.IsSelect("M24Soccer"))
        {
            m_Bag.UseItem();
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            // The same soccer image that was picked up is reused as the thrown object.
            m_SoccerImage.rectTransform.anchoredPosition = new Vector2(0f, -850f);
            m_SoccerImage.color = Color.white;
            m_SoccerImage.rectTransform.DOAnchorPosY(312f, 0.5f).OnComplete(() =>
            {
                m_ManImage.enabled = false;
                m_ManDownImage.enabled = true;
                m_SoccerImage.rectTransform.DOScale(Vector3.zero, 0.5f);
                // 失败
                OpenWakeWindow(false, false, 1f);
            });
        }
        else if (m_Bag.IsSelect("M24Flower"))
        {
            m_Bag.UseItem();
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_FlowerImage.rectTransform.anchoredPosition = new Vector2(0f, -850f);
            m_FlowerImage.color = Color.white;
            m_FlowerImage.rectTransform.DOAnchorPosY(312f, 0.5f).OnComplete(() =>
            {
                // The flower clears both the standing and the tied-up images, so it fails whether
                // or not the rope was used first.
                m_ManRopedImage.enabled = m_ManImage.enabled = false;
                m_ManFlowerImage.enabled = true;
                m_FlowerImage.enabled = false;
                // 失败
                OpenWakeWindow(false, false, 1f);
            });
        }
        else if (m_Bag.IsSelect("M24Rope"))
        {
            m_Bag.UseItem();
            // Nothing is blocked and no window opens; only the later brick click decides the
            // result.
            m_ManRoped = true;
            m_ManFlowerImage.enabled = m_ManImage.enabled = false;
            m_ManRopedImage.enabled = true;
        }
    }
}
