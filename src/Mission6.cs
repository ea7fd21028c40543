/*
 * Runs a card trick. Btn_Start flips the cards face up, shuffles them and then enables a tilt
 * check. The scene ends either when a card is tapped in Btn_PokerClick or when the device's y
 * acceleration drops sharply in FixedUpdate. m_open gates that check and is false only between the
 * end of the shuffle and the first card tap or tilt. The loops index m_Pokers, m_DownPokers and
 * m_GirlImages with one count, so the arrays must have the same length.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

#region 游戏

public class Mission6 : MissionBase
{

    public Image[] m_Pokers;

    public Image[] m_DownPokers;

    public Image[] m_GirlImages;

    public Image m_Trigger;

    public Sprite m_GrandMonSprite;

    private float m_lastY;

    private bool m_open = true;

    public void Btn_Start()
    {
        DOTween.Sequence().
         AppendCallback(() =>
         {
             UIRoot.Instance.m_InputMask.raycastTarget = true;
             m_Trigger.raycastTarget = false;
             for (int i = 0; i < m_DownPokers.Length; i++)
             {
                 m_DownPokers[i].DOFade(0, 0.1f);
                 m_Pokers[i].DOFade(1, 0.1f);
             }
         })
        .AppendInterval(1f)
        .AppendCallback
            (
          () =>
          {
              m_GirlImages[1].InVisiable();
              // Cards 1 and 2 take 0.5 s and card 0 takes 1 s, all after the same delay. So the
              // completion on card 0 runs after the other two have moved.
              m_Pokers[1].rectTransform.DOAnchorPosX(-200, 0.5f).SetDelay(0.25f);
              m_Pokers[2].rectTransform.DOAnchorPosX(0, 0.5f).SetDelay(0.25f);
              m_Pokers[0].rectTransform.DOAnchorPosX(200, 1f).SetDelay(0.25f).OnComplete
            (
           () =>
           {
               for (int i = 0; i < m_GirlImages.Length; i++)
               {
                   m_GirlImages[i].Visiable();
               }
               UIRoot.Instance.m_InputMask.raycastTarget = false;
               m_open = false;
           }
            );
          }
            );

    }

    public void Btn_PokerClick(int index)
    {
        // Setting m_open stops the tilt check once a card is picked, and turning off every card's
        // raycasts stops further picks.
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_open = true;
        m_Pokers[index].InVisiable();
        m_DownPokers[index].Visiable();
        for (int i = 0; i < m_Pokers.Length; i++)
        {
            m_Pokers[i].raycastTarget = false;
        }
        OpenWakeWindow(false, false);
    }

    private void FixedUpdate()
    {
        if (!m_open)
        {
            // A drop of at least 0.5 between fixed steps triggers the ending; for example, going
            // from 0.2 to -0.4 gives 0.6. m_lastY starts at 0 and updates only on steps that do
            // not trigger.
            if (m_lastY - Input.acceleration.y >= 0.5f)
            {
                m_open = true;
                UIRoot.Instance.m_InputMask.raycastTarget = true;
                CoroutineManager.Instance.DelayStart(1f, () =>
                {
                    for (int i = 0; i < m_Pokers.Length; i++)
                    {
                        m_GirlImages[i].sprite = m_GrandMonSprite;
                        m_GirlImages[i].SetNativeSize();
                        m_Pokers[i].InVisiable(false);
                        m_DownPokers[i].Visiable();
                        OpenWakeWindow(true, true);
                    }
                });
            }
            else
            {
                m_lastY = Input.acceleration.y;
            }
        }
    }

}
#endregion
