using UnityEngine;

/// <summary>
/// The player's saved state in PlayerPrefs: the ad removal and the rating are saved once for the
/// game, the two hints once for each level (the level now loaded).
/// </summary>
public static class GameDataManager
{
    public static bool IsBuyAd
    {
        get { return GetBool("IsBuyAd"); }
        set { SetBool("IsBuyAd", value); }
    }

    public static bool IsApprise
    {
        get { return GetBool("IsApprise"); }
        set { SetBool("IsApprise", value); }
    }

    public static bool IsGetTip
    {
        get { return GetBool("IsGetTip" + MissionKey()); }
        set { SetBool("IsGetTip" + MissionKey(), value); }
    }

    public static bool IsGetTipFull
    {
        get { return GetBool("IsGetTipFull" + MissionKey()); }
        set { SetBool("IsGetTipFull" + MissionKey(), value); }
    }

    /// <summary>
    /// The item of that name, with the sprite of the same name from the textures bundle.
    /// </summary>
    public static ItemInfo GetItemInfo(string name)
    {
        return new ItemInfo(name, AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, name));
    }

    private static string MissionKey()
    {
        return ((int)MissionManager.Instance.m_MissionNow.m_MissionName).ToString();
    }

    private static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    private static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        PlayerPrefs.Save();
    }
}
