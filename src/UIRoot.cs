using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The root of the UI, made from its prefab. Its children are, from bottom to top: the level, the
/// input mask (raised by the levels to take no more taps) and the windows; the loading cover goes
/// above everything while a purchase is under way.
/// </summary>
public class UIRoot : MonoBehaviour
{
    public static UIRoot Instance;

    public Canvas m_Canvas;
    public GraphicRaycaster m_GraphicRaycast;
    public Image m_InputMask;
    public Image m_LoadingImage;

    // 640 wide, as the UI is laid out, and as tall as the screen's aspect makes it.
    public Vector2 m_FullScreenSize;
    public bool m_isRemoveAllAd;

    private void Awake()
    {
        Instance = this;
        m_FullScreenSize = new Vector2(640f, 640f * Screen.height / Screen.width);
        m_isRemoveAllAd = GameDataManager.IsBuyAd;

        m_InputMask.rectTransform.sizeDelta = m_FullScreenSize;
        m_InputMask.color = Color.clear;
        m_InputMask.raycastTarget = false;

        m_LoadingImage.rectTransform.sizeDelta = m_FullScreenSize;
        m_LoadingImage.SetActive(false);
    }

    public void OpenLoading()
    {
        m_LoadingImage.SetActive(true);
        m_LoadingImage.transform.SetAsLastSibling();
    }

    /// <summary>
    /// The flag tells whether the purchase went through; the cover goes either way.
    /// </summary>
    public void CloseLoading(bool isSuccess)
    {
        m_LoadingImage.SetActive(false);
    }
}
