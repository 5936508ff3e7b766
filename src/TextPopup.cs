/*
 * Shows text in the label of this object's popup panel. Each open event copies the inspector text
 * into the label, and ShowMessage writes a given message before asking the panel to open.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PopupPanel))]
[ExecuteInEditMode]
public class TextPopup : MonoBehaviour
{
    public Text textLabel;
    [Multiline(5)]
    public string text;
    [HideInInspector]
    public PopupPanel panel;

    void Awake()
    {
        panel = GetComponent<PopupPanel>();
        panel.onOpenPanel.AddListener( () => SetText() );
    }

    public void SetText()
    {
        textLabel.text = text;
    }

    public void SetText(string message)
    {
        textLabel.text = message;
    }

    public void ShowMessage(string message)
    {
        // Заполняем панель
        SetText(message);
        // Показываем
        panel.OpenPanel(false);
    }
}
