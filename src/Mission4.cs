/*
 * Handles the taps of one puzzle scene. Items go into m_Bag through GetItem, and the other taps
 * act only when m_Bag.IsSelect matches the item that action needs, followed by UseItem. The brick
 * comes from a chain: Btn_BreakWall with "M4Hummer" selected reveals m_BrikeImage, and
 * Btn_GetBrike then puts "Brike" into the bag for use on the broken poster. Each path that ends
 * the scene turns on raycasts for the shared input mask before calling OpenWakeWindow.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

#region 游戏

public class Mission4 : MissionBase
{

    public Image m_BibleImage;

    public Image m_PosterBreak;

    public Image m_HolderImage;

    public Image m_WallBreak;

    public Image m_BreakWallTrigger;

    public Image m_BreakWall2Image;

    public Image m_BrikeImage;

    public Image m_TollietWaterImage;

    public Image m_TollietMusicImage;

    public Sprite m_BibleSprite;

    public Sprite m_BrikeSprite;

    public Text m_EraserText;

    public RectTransform m_ZousTrans;

    private bool m_BreakPoster;

    private bool m_BigHole;

    public RectTransform[] m_ZTrans;

    public Image m_chaiImage;

    private void Start()
    {
        for (int i = 0; i < m_ZTrans.Length; i++)
        {
            // Each transform loops its rotation, position and scale toward fixed targets over 2 s,
            // restarting from its starting values every cycle. The delay of i * 0.5 staggers the
            // starts, so index 2 begins 1 s after index 0.
            m_ZTrans[i].DORotate(new Vector3(0, 0, 30f), 2f).SetAutoKill(false).SetLoops(-1, LoopType.Restart).SetDelay(i * 0.5f).SetEase(Ease.Linear);
            m_ZTrans[i].DOAnchorPos(new Vector2(190, 43), 2f).SetAutoKill(false).SetLoops(-1, LoopType.Restart).SetDelay(i * 0.5f).SetEase(Ease.Linear);
            m_ZTrans[i].DOScale(Vector3.one, 2f).SetAutoKill(false).SetLoops(-1, LoopType.Restart).SetDelay(i * 0.5f).SetEase(Ease.Linear);
        }
    }

    public void Btn_GetBible()
    {
        m_Bag.GetItem(new ItemInfo("M4Bible", m_BibleSprite, ItemType.BagPop));
        m_BibleImage.HideImage(false);
    }

    public void Btn_BreakPoster()
    {
        // The first tap only sets m_BreakPoster and shows the broken poster. Later taps need
        // "M4Hummer" to make the big hole or "Brike" to finish. Once m_BigHole is set, any tap
        // ends the scene through OpenWakeWindow(false). With no matching item selected, a later
        // tap does nothing.
        if (m_BreakPoster)
        {
            if (m_BigHole)
            {
                UIRoot.Instance.m_InputMask.raycastTarget = true;
                OpenWakeWindow(false);
            }
            else if (m_Bag.IsSelect("M4Hummer"))
            {
                m_Bag.UseItem();
                m_BigHole = true;
                m_WallBreak.Visiable();
            }
            else if (m_Bag.IsSelect("Brike"))
            {
                UIRoot.Instance.m_InputMask.raycastTarget = true;
                m_Bag.UseItem();
                m_HolderImage.Visiable();
                OpenWakeWindow(true, true);
            }
        }
        else
        {
            m_BreakPoster = true;
            m_PosterBreak.Visiable();
        }
    }

    public void Btn_BreakWall()
    {
        if (m_Bag.IsSelect("M4Hummer"))
        {
            m_Bag.UseItem();
            // Turning off the trigger's raycasts stops the wall trigger from taking further taps
            // after the hammer is used.
            m_BreakWallTrigger.raycastTarget = false;
            m_BreakWall2Image.Visiable(true);
            m_BrikeImage.Visiable();
            m_chaiImage.InVisiable();
        }
    }

    public void Btn_GetBrike()
    {
        m_Bag.GetItem(new ItemInfo("Brike", m_BrikeSprite));
        m_BreakWall2Image.raycastTarget = false;
        m_BrikeImage.HideImage();
    }

    public void Btn_WindowClick()
    {
        if (m_Bag.IsSelect("M4Hummer"))
        {
            m_Bag.UseItem();
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_ZousTrans.DOAnchorPosX(-160f, 2f);
            // The 2 s passed here matches the length of the slide started on the line above.
            OpenWakeWindow(false, false, 2f);
        }
    }

    public void Btn_EraserText()
    {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_EraserText.text = "hope is a good thing";
        // Two Yoyo loops play the water tween forward and then back. The ending waits only on the
        // music image's tween.
        m_TollietWaterImage.ShowImage().SetLoops(2, LoopType.Yoyo);
        m_TollietMusicImage.ShowImage().
            OnComplete
            (
           () =>
           {
               OpenWakeWindow(false, false);
           }
            );
    }
}
#endregion
