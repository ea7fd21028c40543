/*
 * Plays the ending scene, using the shared input mask both to block clicks and as a full-screen
 * colour overlay. Picking up the bear puts a "Bear" item in the bag. Clicking the girl with the
 * bear selected uses it up, shows the success images, hides the crying girl, fades a white mask
 * out and spins the second photo into place, then fades to black and opens the result window.
 * Clicking the man runs the same photo reveal and opens the girl-sleep window. Clicking the tank
 * grows the explosion transforms and opens the same window.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Mission20 : MissionBase
{
    // 世界变成黑白图，结局成功的图片
    public Image[] m_SuccessImages;

    public Image m_GirlSad; // 女生在桌上哭
    public Image m_TeddyBear; // 小熊
    public Image m_Photo; // 照片
    public Image m_Photo2; // 照片2

    public RectTransform[] m_BoomTrans; // 爆炸
    public Sprite m_TeddySprite;

    // 点击小熊
    public void Btn_GetBear()
    {
        m_TeddyBear.HideImage();
        // The "Bear" id is the one Btn_GirlClick checks with IsSelect, so the two must match.
        m_Bag.GetItem(new ItemInfo("Bear", m_TeddySprite, ItemType.Normal));
    }
    // 点击女生
    public void Btn_GirlClick()
    {
        // 使用小熊给女生
        if (m_Bag.IsSelect("Bear"))
        {
            // Input stays blocked for the whole chain below and is only released at the very end,
            // after the fade to black.
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            m_Bag.UseItem();
            for (int i = 0; i < m_SuccessImages.Length; i++)
            {
                m_SuccessImages[i].ShowImage();
            }
            // 女生不哭
            m_GirlSad.HideImage().OnComplete(() =>
            {
                // The mask is made opaque white and its alpha then fades to 0 over 1 s, so the
                // screen flashes white before the photo appears.
                UIRoot.Instance.m_InputMask.color = Color.white;
                // 图片出来 遮罩消失 照片出来 出来缩小到角落 旋转摆动 
                UIRoot.Instance.m_InputMask.DOFade(0f, 1f).OnComplete(() =>
                {
                    m_Photo2.Visiable();
                    m_Photo2.rectTransform.DOAnchorPos(Vector2.zero, 0.5f);
                    m_Photo2.rectTransform.DOScale(Vector3.one, 0.5f);
                    // FastBeyond360 makes the photo turn the full -350 degrees clockwise; the
                    // shortest-path mode would turn it only 10 degrees the other way.
                    m_Photo2.rectTransform.DORotate(new Vector3(0, 0, -350), 0.5f, RotateMode.FastBeyond360).
                    OnComplete(() =>
                    {
                        CoroutineManager.Instance.DelayStart(1f, () =>
                        {
                            UIRoot.Instance.m_InputMask.DOColor(Color.black, 1f).OnComplete(() =>
                            {
                                UIRoot.Instance.m_InputMask.raycastTarget = false;
                                // After the fade to black, alpha returns to 0 and raycasts are
                                // off, so the mask neither shows nor blocks clicks over the result
                                // window.
                                UIRoot.Instance.m_InputMask.color = new Color(0, 0, 0, 0); // 为了方便微调遮罩，设置颜色
                                WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Open(true);
                            });
                        });
                    });
                });
            });
        }
    }
    // 点击男生
    public void Btn_ManClick()
    {
        // This path never turns the mask's raycast back off, so input stays blocked once the
        // girl-sleep window opens.
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        UIRoot.Instance.m_InputMask.color = Color.white;
        UIRoot.Instance.m_InputMask.DOFade(0f, 1f).OnComplete(() =>
        {
            m_Photo.Visiable();
            m_Photo.rectTransform.DOAnchorPos(Vector2.zero, 0.5f);
            m_Photo.rectTransform.DOScale(Vector3.one, 0.5f);
            m_Photo.rectTransform.DORotate(new Vector3(0, 0, -350), 0.5f, RotateMode.FastBeyond360).OnComplete(() =>
            {
                CoroutineManager.Instance.DelayStart(1f, () =>
                {
                    WindowManager.Instance.OpenWindow<Window_GirlSleep>(WindowName.Window_GirlSleep);
                });
            });
        });
    }
    // 点击坦克
    public void Btn_TankClick()
    {
        UIRoot.Instance.m_InputMask.raycastTarget = true;
        // Index 0 is skipped here because its own tween alone schedules the window. The others
        // start 0.1–0.5 s late and each takes 0.2 s, so the latest finishes at 0.7 s, before the
        // window opens at 0.2 + 1 = 1.2 s. The array needs at least one element.
        for (int i = 1; i < m_BoomTrans.Length; i++)
        {
            m_BoomTrans[i].DOScale(Vector3.one, 0.2f).SetDelay(Random.Range(0.1f, 0.5f));
        }
        m_BoomTrans[0].DOScale(Vector3.one, 0.2f).OnComplete(() =>
        {
            CoroutineManager.Instance.DelayStart(1f, () =>
            {
                WindowManager.Instance.OpenWindow<Window_GirlSleep>(WindowName.Window_GirlSleep);
            });
        });
    }
}
