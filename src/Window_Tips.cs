using UnityEngine.UI;

/// <summary>
/// Shows the answer of the level now played.
/// </summary>
public class Window_Tips : WindowBase
{
    public Text m_ContentText;

    public override void Open()
    {
        base.Open();
        // The answer is the second of the level's two tips (see Window_ShowTip for the first).
        m_ContentText.text = LanguageManager.tipData.GetTipInfoByID((int)MissionManager.Instance.m_MissionNow.m_MissionName * 2 + 1001).TextCN;
    }
}
