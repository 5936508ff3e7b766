/*
 * Finish popup variant that links a star board and passes the success flag to the base setup.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PopupPanel))]
[ExecuteInEditMode]
public class StarFinishPopup : FinishPopup {

	[Header("StarBoard")]
	public StarBoard starBoard;
	
	public void Configure(bool success, int stars)
	{
		Configure (success);

	}
}
