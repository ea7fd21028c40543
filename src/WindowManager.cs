using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes each window once from its prefab, under UIRoot above the level and the input mask, and
/// keeps it for the rest of the game.
/// </summary>
public class WindowManager : MonoBehaviour
{
    public static WindowManager Instance;

    private Dictionary<WindowName, WindowBase> m_Windows = new Dictionary<WindowName, WindowBase>();

    private void Awake()
    {
        Instance = this;
    }

    public T OpenWindow<T>(WindowName name) where T : WindowBase
    {
        var window = GetWindow<T>(name);
        window.Open();
        return window;
    }

    /// <summary>
    /// The window, made and Init-ed at the first call; a window made here stays closed.
    /// </summary>
    public T GetWindow<T>(WindowName name) where T : WindowBase
    {
        WindowBase window;
        if (!m_Windows.TryGetValue(name, out window))
        {
            var go = Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, name.ToString()));
            go.name = name.ToString();
            go.transform.SetParent(UIRoot.Instance.transform, false);
            go.SetActive(false);
            window = go.GetComponent<T>();
            m_Windows.Add(name, window);
            window.Init(name);
        }
        return (T)window;
    }

    public void CloseWindow(WindowName name)
    {
        WindowBase window;
        if (m_Windows.TryGetValue(name, out window) && window.gameObject.activeSelf)
            window.Close();
    }

    public void CloseAllWindow()
    {
        foreach (var name in new List<WindowName>(m_Windows.Keys))
            CloseWindow(name);
    }
}
