/*
 * One shared AssetBundleManager is made on first use of Instance. On the first request for an
 * AssetBundleNames value, LoadAsset opens the StreamingAssets file of that value's name and caches
 * it in m_Bundles, then loads the named asset from it as T.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads assets from the bundles under StreamingAssets; each bundle is opened once and kept.
/// </summary>
public class AssetBundleManager
{
    private static AssetBundleManager m_Instance;

    public static AssetBundleManager Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new AssetBundleManager();
            return m_Instance;
        }
    }

    private Dictionary<AssetBundleNames, AssetBundle> m_Bundles = new Dictionary<AssetBundleNames, AssetBundle>();

    public T LoadAsset<T>(AssetBundleNames bundleName, string assetName) where T : Object
    {
        AssetBundle bundle;
        if (!m_Bundles.TryGetValue(bundleName, out bundle))
        {
            bundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, bundleName.ToString()));
            m_Bundles.Add(bundleName, bundle);
        }
        return bundle.LoadAsset<T>(assetName);
    }
}
