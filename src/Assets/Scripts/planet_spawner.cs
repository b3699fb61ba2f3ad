/*
 * Every 4 s, starting 4 s in, spawns a planet just above the top center of the view if its
 * Minigame is active.
 */
using UnityEngine;
using System;

[System.Serializable]
public class planet_spawner : MonoBehaviour {
	private float spawnTime;
	public GameObject planet_prefab;

	public planet_spawner()
	{
		spawnTime = 4;
	}

	public void Start () {
		InvokeRepeating ("spawn", spawnTime, spawnTime);
	}

	public void spawn () {
		if (!GetComponent<Minigame>().getActive ())
			return;
		GameObject newPlanet = Instantiate (planet_prefab);
		newPlanet.transform.position = GetComponent<gui> ().getWorldPos (0.5f, 1.1f);
	}
}
