using UnityEngine;

/// <summary>
/// The running game: ends it by opening the finish popup.
/// </summary>
public class Game : MonoBehaviour
{
    public static Game instance;

    public FinishPopup finishPopup;
    private bool success;

    void Awake()
    {
        instance = this;
    }

    public void InvokeFinish(float delay, bool success)
    {
        this.success = success;
        Invoke("Finish", delay);
    }

    void Finish()
    {
        finishPopup.Configure(success);
        finishPopup.panel.OpenPanel(true);
    }
}
