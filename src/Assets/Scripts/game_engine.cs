/*
 * Drives the session. The first Minigame starts active, later ones unlock on a growing timer, and
 * game over saves the high score and shows the again object after 0.4 s. game_is_over is a static
 * flag read across the scripts and is reset in Start, because statics survive a scene reload.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class game_engine : MonoBehaviour {
	public Minigame[] minigame;
	public GameObject again;
	private int time_between_levels;
	private int current_minigame;
	private float time_since_last_minigame;
	[NonSerialized]
	public static bool game_is_over;

	public game_engine () {
		this.time_between_levels = 12;
	}


	public void Start () {
		game_is_over = false;
		this.minigame[0].setActive (true);
	}

	public void unlock_games()
	{
		this.time_since_last_minigame = 0;
		current_minigame++;
		
		this.minigame[current_minigame].setActive(true);
		this.minigame[0].deploy(current_minigame);
		this.minigame[1].deploy(current_minigame);
		this.minigame[2].deploy(current_minigame);
		this.minigame[3].deploy(current_minigame);
	}

	public void Update () {
		// Each gap grows by a quarter: unlocks come at 12 s, then 15 s later, then 18 s later, and
		// stop after three, so minigame needs four entries.
		if ((time_since_last_minigame > time_between_levels + time_between_levels * (current_minigame / 4.0f)) && current_minigame < 3)
			unlock_games ();

		time_since_last_minigame += Time.deltaTime;

		if (game_is_over && !again.activeSelf)
		{
				StartCoroutine(gameOver());
		}
		if (!game_is_over && again.activeSelf)
			again.SetActive (false);
	}

	public IEnumerator gameOver() {
		game_is_over = true;
		top_score.save_high_score((int) score.Points);
		yield return new WaitForSeconds(0.4f);
		again.SetActive(true);
	}

	public void play_again()
	{
		score.Points = 0;
		again.SetActive(false);
		Application.LoadLevel (0);
	}
}
