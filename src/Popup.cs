using UnityEngine;

/// <summary>
/// Base of the popups: hidden on Awake; a shown popup is listed in PopupManager.Popups.
/// </summary>
public class Popup : MonoBehaviour
{
    public bool IsVisible;

    public virtual void Awake()
    {
        gameObject.SetActive(false);
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        IsVisible = true;
        if (!PopupManager.Instance.Popups.Contains(this))
        {
            PopupManager.Instance.Popups.Add(this);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        IsVisible = false;
        PopupManager.Instance.Popups.Remove(this);
    }
}
