/*
 * Drives a slingshot puzzle. Objects are picked up into m_Bag, one selected object is loaded into
 * the slingshot, and tapping a target fires it. Five flags record which object is loaded and map
 * to m_SetImages by index: 0 Bird, 1 AirPlane, 2 GameConsolo, 3 Ball, 4 Man. Btn_ManClick fires
 * the first four at the man, and Btn_BallPlayerClick fires the man at the ball player. Each shot
 * clears its flag before its tweens start and ends with OpenWakeWindow.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

#region 游戏

public class Mission5 : MissionBase
{

    public Image m_ManImage;

    public Image m_BirdImage;

    public Image m_AirPlaneImage;

    public Image m_GameConsoloImage;

    public Image[] m_TableImages;

    public Image m_BallImage;

    public Image m_XImage;

    public Image m_BallPlayerImage;

    public Image m_BallPlayerHitImage;

    public Image m_ManGetImage;

    public Image[] m_GetImages;

    public Image[] m_SetImages;

    public Image m_ShotTrigger;

    public Image m_StraightImage;

    public Image m_BendImage;

    public Image m_ManOutImage;

    public Sprite m_GameConsoloSprite;

    public Sprite m_AirPlaneSprite;

    public Sprite m_BirdSprite;

    public Sprite m_ManSprite;

    public Sprite m_BallSprite;

    /// <summary>
    /// Marks that the first empty-handed tap on the man has sent the ball bouncing left. After
    /// that, empty-handed taps put the man into the bag.
    /// </summary>
    private bool m_LeftBall;

    /// <summary>
    /// At most one of these five flags is true, because Btn_SetSlingShot sets one only while all
    /// are false.
    /// </summary>
    private bool m_SetBird;
    private bool m_SetAirPlane;
    private bool m_SetGameConsolo;
    private bool m_SetBall;
    private bool m_SetMan;

    public void Btn_XClick()
    {
        // Tilts the X image 45 degrees on its x axis while lowering it. The ball player appears
        // only after the 0.5 s drop finishes.
        m_XImage.rectTransform.DORotate(new Vector3(45, 0, 0), 0.5f);
        m_XImage.rectTransform.DOAnchorPosY(-61, 0.5f).OnComplete(() =>
         {
             m_BallPlayerImage.ShowImage(true);
         });
    }

    public void Btn_BallPlayerClick()
    {
        // Only a loaded man fires. m_SetMan is cleared before the tweens, so a repeat tap finds it
        // false and does nothing.
        if (m_SetMan)
        {
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_SetMan = false;
            m_ShotTrigger.raycastTarget = false;
            // The man flies to (91, 576) in 0.2 s, and the hit image replaces the ball player. The
            // man then leaves to x = -400 before OpenWakeWindow(true, true) is called.
            m_SetImages[4].rectTransform.DOAnchorPos(new Vector2(91f, 576f), 0.2f).OnComplete(() =>
            {
                m_BallPlayerHitImage.Visiable();
               m_BallPlayerImage.InVisiable();
                m_SetImages[4].rectTransform.DOAnchorPosX(-400f, 0.2f).OnComplete
                (
               () =>
               {
                   OpenWakeWindow(true, true);
               }
                );
            });
        }
    }

    public void Btn_ManClick()
    {
        if (m_SetBird)
        {
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_SetBird = false;
            // The bird, airplane and console shots share one pattern. The object moves to (-5,
            // 583) while its scale halves over 0.1 s. Then the matching m_GetImages entry and the
            // man-holding image replace it.
            m_SetImages[0].rectTransform.DOAnchorPos(new Vector2(-5f, 583f), 0.1f);
            m_SetImages[0].rectTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.1f).OnComplete
            (
           () =>
           {
               m_SetImages[0].InVisiable();
               m_GetImages[0].Visiable();

               m_ManImage.InVisiable(false);
               m_ManGetImage.Visiable();
               OpenWakeWindow(false, false);
           }
            );
        }
        else if (m_SetAirPlane)
        {
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_SetAirPlane = false;
            m_SetImages[1].rectTransform.DOAnchorPos(new Vector2(-5f, 583f), 0.1f);
            m_SetImages[1].rectTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.1f).OnComplete
            (
           () =>
           {
               m_SetImages[1].InVisiable();
               m_GetImages[1].Visiable();

               m_ManImage.InVisiable(false);
               m_ManGetImage.Visiable();
               OpenWakeWindow(false, false);
           }
            );
        }
        else if (m_SetGameConsolo)
        {
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_SetGameConsolo = false;
            m_SetImages[2].rectTransform.DOAnchorPos(new Vector2(-5f, 583f), 0.1f);
            m_SetImages[2].rectTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.1f).OnComplete
            (
           () =>
           {
               m_SetImages[2].InVisiable();
               m_GetImages[2].Visiable();
               m_ManImage.InVisiable(false);
               m_ManGetImage.Visiable();
               OpenWakeWindow(false, false);
           }
            );
        }
        else if (m_SetBall)
        {
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_SetBall = false;
            // The ball follows a longer path. It reaches the man, drops to y = 264 with a bounce
            // over 1 s and shakes for 3 s. Only then does the man-out image appear.
            m_SetImages[3].rectTransform.DOAnchorPos(new Vector2(-5f, 583f), 0.1f).OnComplete
            (
           () =>
           {
               m_ManImage.InVisiable(false);
               m_SetImages[3].rectTransform.DOAnchorPosY(264f, 1f).SetEase(Ease.OutBounce).OnComplete
               (
              () =>
              {
                  m_SetImages[3].rectTransform.DOShakeRotation(3f, new Vector3(0, 0, 90f), 5, 45, true).OnComplete
                  (
                 () =>
                {
                    m_SetImages[3].InVisiable();
                    m_ManOutImage.Visiable();
                    OpenWakeWindow(false, false);
                }
                  );
              }
               );
           }
            );
        }
        else
        {
            // With nothing loaded, the first tap bounces the ball down and left, and the second
            // takes the man into the bag. The return skips turning off the shot trigger, which
            // happens only after a real shot.
            if (m_LeftBall)
            {
                m_ManImage.HideImage(false);
                m_Bag.GetItem(new ItemInfo("Man", m_ManSprite, ItemType.Normal));
            }
            else
            {
                m_BallImage.rectTransform.DOAnchorPosY(25, 1f).SetEase(Ease.OutBounce);
                m_BallImage.rectTransform.DOAnchorPosX(-216.5f, 1);
                m_LeftBall = true;
            }
            return;
        }
        m_ShotTrigger.raycastTarget = false;
    }

    public void Btn_GetBall()
    {
        m_BallImage.HideImage(false);
        m_Bag.GetItem(new ItemInfo("Ball", m_BallSprite, ItemType.Normal));
    }

    public void Btn_GetGameConsolo()
    {
        m_Bag.GetItem(new ItemInfo("GameConsolo", m_GameConsoloSprite, ItemType.Normal));
        m_GameConsoloImage.HideImage(false);
    }

    public void Btn_GetAirPlane()
    {
        m_Bag.GetItem(new ItemInfo("AirPlane", m_AirPlaneSprite, ItemType.Normal));
        m_AirPlaneImage.HideImage(false);
    }

    public void Btn_GetBird()
    {
        m_Bag.GetItem(new ItemInfo("Bird", m_BirdSprite, ItemType.Normal));
        m_BirdImage.HideImage(false);
    }

    public void Btn_OpenLeftTable()
    {
        m_TableImages[0].Visiable(false);
    }

    public void Btn_OpenRightTable()
    {
        // Opening the right table also reveals the console that Btn_GetGameConsolo collects.
        m_TableImages[1].Visiable(false);
        m_GameConsoloImage.Visiable(true);
    }

    public void Btn_SetSlingShot()
    {
        // If something is loaded, this tap unloads it. Its set image is hidden, the item goes back
        // into the bag and its flag clears. Then the straight image replaces the bent one at the
        // end of the method.
        if (m_SetBird)
        {
            m_SetImages[0].InVisiable();
            m_Bag.GetItem(new ItemInfo("Bird", m_BirdSprite, ItemType.Normal));
            m_SetBird = false;
        }
        else if (m_SetAirPlane)
        {
            m_SetImages[1].InVisiable();
            m_Bag.GetItem(new ItemInfo("AirPlane", m_AirPlaneSprite, ItemType.Normal));
            m_SetAirPlane = false;
        }
        else if (m_SetGameConsolo)
        {
            m_SetImages[2].InVisiable();
            m_Bag.GetItem(new ItemInfo("GameConsolo", m_GameConsoloSprite, ItemType.Normal));
            m_SetGameConsolo = false;
        }
        else if (m_SetBall)
        {
            m_SetImages[3].InVisiable();
            m_Bag.GetItem(new ItemInfo("Ball", m_BallSprite, ItemType.Normal));
            m_SetBall = false;
        }
        else if (m_SetMan)
        {
            m_SetImages[4].InVisiable();
            m_Bag.GetItem(new ItemInfo("Man", m_ManSprite, ItemType.Normal));
            m_SetMan = false;
        }
        else
        {
            // Nothing is loaded, so the first match in the order Bird, AirPlane, GameConsolo,
            // Ball, Man is loaded and consumed with UseItem. With no match the method returns and
            // leaves the slingshot images unchanged.
            if (m_Bag.IsSelect("Bird"))
            {
                m_SetBird = true;
                m_SetImages[0].Visiable();
            }
            else if (m_Bag.IsSelect("AirPlane"))
            {
                m_SetAirPlane = true;
                m_SetImages[1].Visiable();
            }
            else if (m_Bag.IsSelect("GameConsolo"))
            {
                m_SetGameConsolo = true;
                m_SetImages[2].Visiable();
            }
            else if (m_Bag.IsSelect("Ball"))
            {
                m_SetBall = true;
                m_SetImages[3].Visiable();
            }
            else if (m_Bag.IsSelect("Man"))
            {
                m_SetMan = true;
                m_SetImages[4].Visiable();
            }
            else
            {
                return;
            }
            m_StraightImage.InVisiable();
            m_BendImage.Visiable();
            m_Bag.UseItem();
            return;
        }
        m_StraightImage.Visiable();
        m_BendImage.InVisiable();
    }

}
#endregion
