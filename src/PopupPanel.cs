using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A popup's panel: opening shows its object and, when asked, raises onOpenPanel so the popup can
/// fill itself.
/// </summary>
public class PopupPanel : MonoBehaviour
{
    public UnityEvent onOpenPanel = new UnityEvent();

    public void OpenPanel(bool invokeEvent)
    {
        gameObject.SetActive(true);
        if (invokeEvent)
        {
            onOpenPanel.Invoke();
        }
    }
}
