/*
 * Recolours each bonus image to the current player's colour. InitBonuses reads the colour from the
 * player's name on the MainCanvas GameLogic, and SetImage loads the sprite variant for that colour
 * from Resources.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class BonusList : MonoBehaviour {

	public GameObject[] bonuses;			//список бонусов

	private GameLogic gameLogic;
	private string[] winner;
	private string[] bonus;
	private static Dictionary<string, int> dt;

	public void InitBonuses(){
		gameLogic = GameObject.Find ("MainCanvas").GetComponent<GameLogic> ();
		// The colour is the part of the name before the first underscore, e.g. "red_1" gives
		// "red".
		winner = gameLogic.currentPlayer.name.Split (new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
		foreach (GameObject bonus in bonuses) {
			SetImage (winner [0], bonus);
			Debug.Log ("!!!!!!!!!");
		}
	}

	//устанавливает цвет бонуса исходя из выигрышного цвета
	private void SetImage(string winnerColor, GameObject obj)
	{
		bonus = obj.name.Split (new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
		
		int n = 0;
		// Unknown colours keep n at 0. Example: object "star_a" with colour "red" loads
		// "Art/pats/objects/star_2".
		switch (winnerColor) {
		case "blue":
			n = 1;
			break;
		case "red":
			n = 2;
			break;
		case "green":
			n = 4;
			break;
		case "yellow":
			n = 3;
			break;
		}
		Debug.Log (bonus[0] + "_" + n);
		obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Art/pats/objects/"+ bonus [0] +"_"+ n);
		Debug.Log ("&&&&&&&");
	}
}
