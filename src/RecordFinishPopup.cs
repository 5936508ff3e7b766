/*
 * Finish popup variant that, after the base success setup, shows the current and high scores as
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PopupPanel))]
[ExecuteInEditMode]
public class RecordFinishPopup : FinishPopup {

	[Header("Scores")]
	public Text currentScoreText;
	public Text highScoreText;
	
	public void Configure(bool success, int curScore, int highScore)
	{
		Configure (success);

		// Scores are shown as plain integers, without formatting.
		currentScoreText.text = curScore.ToString ();
		highScoreText.text = highScore.ToString ();

	}
}
