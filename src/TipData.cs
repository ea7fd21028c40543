using System.Collections.Generic;

/// <summary>
/// The tip table: two tips a level, id = MissionName value * 2 + 1000 for the hint and + 1001 for the answer.
/// </summary>
public class TipData
{
    private Dictionary<int, TipInfo> m_Tips = new Dictionary<int, TipInfo>();

    public TipData(string text)
    {
        foreach (var pair in LanguageManager.ReadTable(text))
        {
            var id = int.Parse(pair.Key);
            m_Tips.Add(id, new TipInfo(id, pair.Value));
        }
    }

    public TipInfo GetTipInfoByID(int id)
    {
        return m_Tips[id];
    }
}
