/// <summary>
/// The level whose menu offers the exchange for the helmet; the helmet used on the man solves it.
/// </summary>
public class Mission15 : MissionBase
{
    internal bool m_Exchange = false;
    internal bool m_Change = false;

    /// <summary>
    /// Called by Window_Common's exchange button.
    /// </summary>
    public void Btn_Exchange()
    {
        m_Exchange = true;
        m_Bag.GetItem(GameDataManager.GetItemInfo("M15Helmet"), true);
    }

    public void Btn_ManClick()
    {
        if (m_Bag.IsSelect("M15Helmet"))
        {
            m_Bag.UseItem(true);
            m_Change = true;
            UIRoot.Instance.m_InputMask.raycastTarget = true;
            OpenWakeWindow(true, true, 1f);
        }
    }
}
