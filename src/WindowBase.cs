using UnityEngine;

/// <summary>
/// A window: made once from its prefab by WindowManager, which calls Init, then shown and hidden
/// by Open and Close.
/// </summary>
public class WindowBase : MonoBehaviour
{
    public WindowName m_WindowName;

    public virtual void Init(WindowName Name)
    {
        m_WindowName = Name;
    }

    /// <summary>
    /// Shows the window above every other window.
    /// </summary>
    public virtual void Open()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }
}
