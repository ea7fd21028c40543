/*
 * Runs a three-lane platform puzzle in which a figure moves between lanes, jumps to hit bricks,
 * and climbs a movable stair. On the ground, jumps in lane 0 knock out gold and jumps in lane 2
 * raise a mushroom. Climbing the stair in lane 2 after the mushroom is out makes the figure grow;
 * the grown figure then hits brick 3 from on top of the stair in lane 1. m_IsPlaying blocks
 * overlapping input while a tween runs, and m_Up records whether the figure stands on the stair.
 * Five gold hits open the window with one set of arguments, and three grown hits open it with
 * another.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission11 : MissionBase {
    public Image m_ManImage;
    public Image[] m_StairImages;
    public Image m_MushroomImage;

    public Sprite[] m_ManSprites;
    public Sprite m_StairSprite;

    /// <summary>
    /// X anchor positions for lanes 0, 1 and 2, indexed by m_NowIndex.
    /// </summary>
    int[] m_ManPos = new int[] { -200, 0, 200 };
    int m_NowIndex;

    RectTransform m_ManTrans;

    public RectTransform m_GoldTrans;
    public RectTransform[] m_BrikeTrans;

    /// <summary>
    /// Hit counters: five lane-0 ground jumps end the scene with a coin shower, and three grown
    /// hits from the stair in lane 1 end it with the win pose.
    /// </summary>
    int m_GoldTime = 0, m_SuccesTime;

    /// <summary>
    /// Lane holding the stair, starting in lane 1; -1 means the stair has been picked up into the
    /// bag.
    /// </summary>
    int m_StairIndex = 1;
    bool m_Up;
    bool m_IsPlaying;
    bool m_ShowMushroom;
    bool m_GrowUp;

    // Use this for initialization
    void Start () {
        m_ManTrans = m_ManImage.rectTransform;
    }
	
    public void Btn_GetSetStairs(int index)
    {
        // Clicking the lane that holds the stair picks it up; clicking another lane places it
        // there only if the stair item is selected in the bag.
        if(m_StairIndex == index)
        {
            m_Bag.GetItem(new ItemInfo("Stairs", m_StairSprite), true);
            m_StairIndex = -1;
            m_StairImages[index].InVisiable();
        }
        else if(m_Bag.IsSelect("Stairs"))
        {
            m_Bag.UseItem(true);
            m_StairIndex = index;
            m_StairImages[index].Visiable();
        }
    }

    public void Btn_Move(int dir)
    {
        // Keeps the lane in 0..2. For example, dir -1 from lane 0 is rejected. Moving is also
        // refused while a tween plays or while the figure is up on the stair.
        if (m_NowIndex + dir > 2 || m_NowIndex + dir < 0)
            return;
        if (m_IsPlaying)
            return;
        if (m_Up)
            return;

        // The sign of dir sets the sign of X scale, so the figure faces its moving direction.
        m_ManTrans.localScale = new Vector3(dir * Mathf.Abs(m_ManTrans.localScale.x), 1 * m_ManTrans.localScale.y, 1 * m_ManTrans.localScale.y);

        m_NowIndex += dir;
        // Finishing the previous slide first keeps the Y read on the next line from being
        // mid-tween.
        m_ManTrans.DOComplete();
        m_ManTrans.DOAnchorPos(new Vector2(m_ManPos[m_NowIndex], m_ManTrans.anchoredPosition.y), 0.1f);
    }

    public void Btn_Jump()
    {
        if (m_IsPlaying)
            return;
        m_IsPlaying = true;
        m_BrikeTrans[m_NowIndex].DOComplete();
        // Jumping on the stair lane from the ground climbs to Y 165 instead of doing a normal
        // jump; Btn_Down returns to Y -200.
        if (m_NowIndex == m_StairIndex && !m_Up)
        {
            m_Up = true;
            // Climbing in lane 2 after the mushroom has risen consumes it and grows the figure to
            // 1.25 scale, which is the condition for the lane 1 hits below.
            if (m_NowIndex == 2 && m_ShowMushroom)
            {
                m_GrowUp = true;
                m_ManTrans.DOAnchorPosY(165, 0.5f).OnComplete(() =>
                {
                    m_MushroomImage.InVisiable();
                    m_ManTrans.DOScale(new Vector3(1.25f, 1.25f, 1.25f), 1).SetEase(Ease.OutElastic).OnComplete(() =>
                    {
                        m_IsPlaying = false;

                    });
                });
            }
            else
            {
                m_ManTrans.DOAnchorPosY(165, 0.5f).OnComplete(() =>
                {
                    m_IsPlaying = false;
                });

            }
        }
        else
        {
            // Sprite 1 is the jump pose; the completion callbacks below restore sprite 0.
            m_ManImage.sprite = m_ManSprites[1];
            m_ManImage.SetNativeSize();
            if (m_Up)
            {
                // A jump in place that returns to the same anchored position, lower (60) than a
                // ground jump because the figure is already up.
                Sequence seq = m_ManTrans.DOJumpAnchorPos(m_ManTrans.anchoredPosition, 60, 1, 0.5f).OnComplete(() =>
                {
                    m_IsPlaying = false;
                    m_ManImage.sprite = m_ManSprites[0];
                    m_ManImage.SetNativeSize();
                });

                // Only a grown figure standing on the stair in lane 1 scores, and it bumps brick 3
                // rather than the lane's own brick.
                if (m_NowIndex == 1&& m_GrowUp)
                {
                    m_BrikeTrans[m_NowIndex].DOComplete();
                    m_BrikeTrans[3].DOJumpAnchorPos(m_BrikeTrans[3].anchoredPosition, 30, 1, 0.2f).SetDelay(0.25f);
                    m_SuccesTime++;
                    if(m_SuccesTime>=3)
                    {
                        UIRoot.Instance.m_InputMask.raycastTarget = true;
                        // Setting OnComplete again replaces the sprite-reset callback, so on the
                        // third hit the figure keeps sprite 2, set a quarter second in, and is
                        // shifted by (-50, -25) before the window opens.
                        seq.OnComplete(() =>
                        {
                            m_ManImage.rectTransform.anchoredPosition = new Vector2(m_ManImage.rectTransform.anchoredPosition.x-50, m_ManImage.rectTransform.anchoredPosition.y-25);
                            m_IsPlaying = false;
                            OpenWakeWindow(true,true,1f);
                            
                        })
                        .InsertCallback(0.25f, () =>
                        {
                            m_ManImage.sprite = m_ManSprites[2];
                            m_ManImage.SetNativeSize();
                        });
                    }
                }

            }
            else
            {
                // A ground jump rises 120 and lands back at its start.
                Sequence seq = m_ManTrans.DOJumpAnchorPos(m_ManTrans.anchoredPosition, 120, 1, 0.5f).OnComplete(() =>
                {
                    m_IsPlaying = false;
                    m_ManImage.sprite = m_ManSprites[0];
                    m_ManImage.SetNativeSize();
                });
                m_BrikeTrans[m_NowIndex].DOComplete();
                m_BrikeTrans[m_NowIndex].DOJumpAnchorPos(m_BrikeTrans[m_NowIndex].anchoredPosition, 30, 1, 0.2f).SetDelay(0.25f);
                // Lane 0 knocks the gold up and counts hits; the fifth hit swaps the landing
                // callback for the coin shower.
                if (m_NowIndex == 0)
                {
                    m_GoldTrans.DOJumpAnchorPos(m_GoldTrans.anchoredPosition, 120, 1, 0.5f).SetDelay(0.25f);

                    m_BrikeTrans[m_NowIndex].DOComplete();
                    m_BrikeTrans[m_NowIndex].DOJumpAnchorPos(m_BrikeTrans[m_NowIndex].anchoredPosition, 30, 1, 0.2f).SetDelay(0.25f); ;

                    m_GoldTime++;
                    if(m_GoldTime>=5)
                    {
                        UIRoot.Instance.m_InputMask.raycastTarget = true;
                        seq.OnComplete(() =>
                        {
                            m_IsPlaying = false;
                            m_ManImage.sprite = m_ManSprites[0];
                            m_ManImage.SetNativeSize();

                            GameObject obj = m_GoldTrans.gameObject;
                            Transform initPanel = m_GoldTrans.parent;

                            // Spawns 50 copies of the gold under the same parent and drops each
                            // from Y 590.
                            for (int i = 0; i < 50; i++)
                            {

                                Transform coin = Instantiate(obj).transform;
                                coin.SetParent(initPanel, false);
                                RectTransform trans = coin as RectTransform;

                                // Each copy gets an integer X from -280 to 279, lands at a Y
                                // between -165 and -65, and falls over a duration from 0.1 to 1
                                // second.
                                trans.anchoredPosition = new Vector2(Random.Range(-280, 280), 590);
                                trans.DOAnchorPosY(Random.Range(-165, -65),Random.Range(0.1f,1f));
                            }
                        });
                        // Called right away, not from the landing callback, so it runs while the
                        // jump and the coin shower are still to come.
                        OpenWakeWindow(false,false,1f);
                    }
                }
                else if (m_NowIndex == 2)
                {
                    // Lane 2 raises the mushroom to Y 213 and marks it as shown, which allows the
                    // growth the next time the figure climbs the stair in lane 2.
                    m_BrikeTrans[m_NowIndex].DOComplete();
                    m_BrikeTrans[m_NowIndex].DOJumpAnchorPos(m_BrikeTrans[m_NowIndex].anchoredPosition, 30, 1, 0.2f).SetDelay(0.25f); ;

                    m_MushroomImage.rectTransform.DOAnchorPosY(213, 0.5f).SetDelay(0.25f);
                    m_ShowMushroom = true;
                }
            }
        }
    }

    public void Btn_Down()
    {
        if (m_IsPlaying)
            return;
        // Climbing down works only from the stair lane. Because Btn_Move refuses moves while the
        // figure is up, this check holds unless the stair was picked up and moved in the meantime.
        if (m_Up && m_NowIndex == m_StairIndex)
        {
            m_IsPlaying = true;
            m_Up = false;
            m_ManTrans.DOAnchorPosY(-200, 0.5f).OnComplete(() =>
            {
                m_IsPlaying = false;
            });

        }
    }
}
