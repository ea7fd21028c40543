/*
 * Runs a short cage-and-exam scene. Opening the crow cage flies the crow left while it bobs, types
 * dots into the text and then opens the wake window with both flags false. Opening the dove cage
 * flies the dove out and back, fills the rainbow, swaps the dove to its head sprite, and shows the
 * paper with its trigger clickable. Taking the paper hides it and the dove, and handing the exam
 * to mom spins her head images and opens the wake window with both flags true.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// 3.心像世界：看停
public class Mission2 : MissionBase
{
    // 鸽子和笼子
    public Image[] m_CrowImages;
    public Image[] m_DoveImages;
    public Image[] m_CageImages;
    public Image m_PaperImage;

    public Image m_RainbowImage; // 彩虹
    public Image m_PaperTrigger; // 纸条

    public Image m_MomImage;
    public Image[] m_MomHeadImages; // 妈妈头的数组

    public Text m_Text;
    public Sprite m_DoveSprite; // 鸽子头照片

    // 点击乌鸦笼子
    public void Btn_OpenCrowCage()
    {
        // The mask starts catching clicks before the crow sequence plays, and nothing in this
        // class turns it off again.
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        m_CageImages[1].Visiable();
        m_CrowImages[0].InVisiable();
        m_CrowImages[1].Visiable();
        // The 1 s move along X and the bob along Y run at the same time, but the bob loops forever
        // (-1), so only the X move's completion can start the next step.
        m_CrowImages[1].rectTransform.DOAnchorPosX(-200f, 1f).SetEase
            (Ease.Linear).OnComplete(() =>
            {
                // DOText types the dots over 1.5 s, and only then does the failing wake window
                // open.
                m_Text.DOText(". . . . .", 1.5f).OnComplete(() => OpenWakeWindow(false, false, 1f));
            });
        m_CrowImages[1].rectTransform.DOAnchorPosY(15f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }

    // 点击开鸽子笼子
    public void Btn_OpenDoveCage()
    {
        // Turning off raycasts on both the closed dove and the crow stops either cage from being
        // clicked again while the dove flies.
        m_DoveImages[0].raycastTarget = false;
        m_CrowImages[0].raycastTarget = false;
        m_CageImages[0].Visiable();
        m_DoveImages[0].InVisiable();
        m_DoveImages[1].Visiable();
        m_DoveImages[1].rectTransform.DOAnchorPosY(15f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        m_DoveImages[1].rectTransform.DOAnchorPosX(270f, 2f).SetEase(Ease.Linear).OnComplete
            (() =>
            {
                m_RainbowImage.DOFillAmount(1f, 1f);
                // The dove flies out to X 270 over 2 s, then back to X 70 over 1 s with its scale
                // forced to 1, while the rainbow fills at the same time.
                m_DoveImages[1].rectTransform.localScale = new Vector3(1f, 1f, 1f);
                m_DoveImages[1].rectTransform.DOAnchorPosX(70f, 1f).OnComplete(() =>
                {
                    m_DoveImages[1].sprite = m_DoveSprite;
                    // SetNativeSize resizes the rect to the new sprite's pixel size, so the head
                    // picture is not stretched to the old rect.
                    m_DoveImages[1].SetNativeSize();
                    m_PaperImage.Visiable();
                    // The paper trigger starts taking clicks only after the dove has landed.
                    m_PaperTrigger.raycastTarget = true;
                });
            });
    }

    // 获取试卷
    public void Btn_GetExam()
    {
        m_PaperImage.InVisiable();
        m_DoveImages[1].InVisiable();
    }

    // 试卷交给妈妈
    public void Btn_ExamClick()
    {
        // InputMask
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        MissionManager.Instance.CloseAllPop();
        // 妈妈出现
        m_MomImage.ShowImage();
        CoroutineManager.Instance.DelayStart(1f, () =>
        {
            for (int i = 0; i < m_MomHeadImages.Length; i++)
            {
                m_MomHeadImages[i].Visiable();
                // LocalAxisAdd adds -360 degrees to the current Z every second, and Restart loops
                // it forever, so each head keeps turning clockwise.
                m_MomHeadImages[i].rectTransform.DORotate(new Vector3(0, 0, -360), 1f, RotateMode.LocalAxisAdd).
                    SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
            }
            OpenWakeWindow(true, true, 3f);
        });
    }

}
