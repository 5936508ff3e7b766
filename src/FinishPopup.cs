using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end-of-game popup: Configure gives it the success or failure look.
/// </summary>
[RequireComponent(typeof(PopupPanel))]
public class FinishPopup : MonoBehaviour
{
    public Text titleLabel;
    public string successText = "You win!";
    public string failText = "Game over";
    [HideInInspector]
    public PopupPanel panel;

    void Awake()
    {
        panel = GetComponent<PopupPanel>();
    }

    public void Configure(bool success)
    {
        titleLabel.text = success ? successText : failText;
    }
}
