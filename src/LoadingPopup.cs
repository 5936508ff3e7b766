/*
 * Pushes a progress value to an optional slider and text label, and caches the required PopupPanel
 * when the component wakes.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(PopupPanel))]
public class LoadingPopup : MonoBehaviour {
    public Slider progressBar;
    public Text progressLabel;
    [HideInInspector]
    public PopupPanel panel;

    public string loadingText = "Loading";
    private void Awake() {
        panel = GetComponent<PopupPanel>();
    }
    public void SetProgress(float progress) {
        if (progressBar) {
            progressBar.value = progress;
        }
        if (progressLabel) {
            // The int cast truncates, so 0.456 shows as "Loading 45%".
            progressLabel.text = loadingText + " " + ((int)(progress*100)).ToString()+"%";
        }
    }
}
