using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the game's texts from the data bundle: Language.txt (level titles keyed by the
/// MissionName value, dialog texts keyed by TextID values) and Tip.txt (the tips). Both are read
/// once, at first use. A line is "key&lt;TAB&gt;text"; empty lines and lines starting with # are skipped.
/// </summary>
public class LanguageManager
{
    private static LanguageManager m_Instance;
    private static TipData m_TipData;

    public static LanguageManager Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new LanguageManager();
            return m_Instance;
        }
    }

    public static TipData tipData
    {
        get
        {
            if (m_TipData == null)
                m_TipData = new TipData(AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.data, "Tip").text);
            return m_TipData;
        }
    }

    private Dictionary<string, string> m_Texts;

    private LanguageManager()
    {
        m_Texts = ReadTable(AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.data, "Language").text);
    }

    public string GetText(string key)
    {
        return m_Texts[key];
    }

    internal static Dictionary<string, string> ReadTable(string text)
    {
        var table = new Dictionary<string, string>();
        foreach (var rawLine in text.Split('\n'))
        {
            var line = rawLine.TrimEnd('\r');
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            var tab = line.IndexOf('\t');
            table[line.Substring(0, tab)] = line.Substring(tab + 1);
        }
        return table;
    }
}
