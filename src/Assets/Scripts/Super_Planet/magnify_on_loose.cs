/*
 * Makes a text's font grow faster and faster once the game is over.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class magnify_on_loose : MonoBehaviour {
	
	private float time;

	public magnify_on_loose () {
		time = 0.001f;
	}

	public void Start()
	{
	}

	public void Update()
	{
		if (game_engine.game_is_over)
		{
			// time compounds by a factor of 1 + 30·dt per frame; the size reaches 190 at time 0.5
			// and is 127 at time 0.25.
			time += Time.deltaTime * (time * 30);
			GetComponent<Text>().fontSize = (int) (Mathf.Lerp(64, 190, time * 2));
		}
	}
}
