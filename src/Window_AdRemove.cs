using UnityEngine.UI;

/// <summary>
/// Offers the purchase that removes the ads.
/// </summary>
public class Window_AdRemove : WindowBase
{
    public Text m_TitleText;
    public Text m_ContentText;

    // Placeholder id of the store product.
    private const string ProductId = "remove_ads";

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_TitleText.SetText(TextID.AdRemoveTitle);
        m_ContentText.SetText(TextID.AdRemoveContent);
    }

    public void Btn_Buy()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        UIRoot.Instance.OpenLoading();
        IAPManager.Instance.BuyProduct(ProductId, (isPaid) =>
        {
            if (isPaid)
            {
                UIRoot.Instance.CloseLoading(true);
                GameDataManager.IsBuyAd = UIRoot.Instance.m_isRemoveAllAd = true;
                AdManager.Instance.HideBannerAd();
                Close();
            }
            else
            {
                // The dialog closes the loading cover itself.
                WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowConnectionFailed();
            }
        });
    }
}
