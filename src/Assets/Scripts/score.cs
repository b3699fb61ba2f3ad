/*
 * Adds 4 points per second until game over and shows the truncated value; Points is static so that
 * play_again can reset it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class score : MonoBehaviour {

	[NonSerialized]
	public static float Points;
	
	// Update is called once per frame
	public void Update () {
		if (!game_engine.game_is_over) {
			Points += Time.deltaTime * 4;
			GetComponent<Text> ().text = "" + (int)Points;
		}
	}
}
