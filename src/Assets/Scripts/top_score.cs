/*
 * Keeps the best score in PlayerPrefs under highScore and shows it on its Text as "Top: n".
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class top_score : MonoBehaviour {
	public Text new_high_score;

	public static void save_high_score(int score)
	{
		int highScore = PlayerPrefs.GetInt("highScore");
		if (score > highScore)
		{
			GameObject high_score = GameObject.Find ("highscore");
			// GetInt gives 0 when nothing is saved, so the very first score stored shows no
			// congratulation.
			if(highScore != 0)
				high_score.GetComponent<Text>().text = "New high score, you're very talented !";
			PlayerPrefs.SetInt("highScore", score);
			// update high score score gui
			GameObject.Find("best").GetComponent<top_score>().read_high_score();
		}
	}

	public void read_high_score()
	{
		int highScore = PlayerPrefs.GetInt("highScore");
		this.GetComponent<Text>().text = "Top: " + highScore;
	}

	public void Start()
	{
		read_high_score();
	}
}
