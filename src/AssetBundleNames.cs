/// <summary>
/// The asset bundles under StreamingAssets; each name is the bundle's folder name.
/// </summary>
public enum AssetBundleNames
{
    data,
    prefabs,
    sounds,
    textures,
}
