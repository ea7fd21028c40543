using System;
using UnityEngine;

/// <summary>
/// Holds the level now played: loads it from its prefab under UIRoot, just below the input mask,
/// so the mask and the windows stay above it.
/// </summary>
public class MissionManager : MonoBehaviour
{
    public static MissionManager Instance;

    public MissionBase m_MissionNow;

    private void Awake()
    {
        Instance = this;
    }

    public void LoadMission(MissionName name)
    {
        CloseMission();
        var go = Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, name.ToString()));
        go.name = name.ToString();
        go.transform.SetParent(UIRoot.Instance.transform, false);
        go.transform.SetSiblingIndex(UIRoot.Instance.m_InputMask.transform.GetSiblingIndex());
        m_MissionNow = go.GetComponent<MissionBase>();
        m_MissionNow.m_MissionName = name;
    }

    public void CloseMission()
    {
        if (m_MissionNow != null)
            Destroy(m_MissionNow.gameObject);
        m_MissionNow = null;
    }

    /// <summary>
    /// Closes the bag popups open in the level.
    /// </summary>
    public void CloseAllPop()
    {
        foreach (var pop in m_MissionNow.GetComponentsInChildren<BagPopBase>(true))
        {
            if (pop.gameObject.activeSelf)
                pop.Close();
        }
    }

    /// <summary>
    /// The level after this one in MissionName, or null after the last.
    /// </summary>
    public static MissionName? GetNextMission(MissionName name)
    {
        var names = (MissionName[])Enum.GetValues(typeof(MissionName));
        var index = Array.IndexOf(names, name) + 1;
        if (index < names.Length)
            return names[index];
        return null;
    }
}
