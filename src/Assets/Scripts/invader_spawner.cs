/*
 * While its Minigame is active, drops invaders at a random x just above the view, one every 1.25
 * to 5 s.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class invader_spawner : MonoBehaviour {
	public GameObject invader_prefab;
	
	private float max_spawn_rate;
	private float min_spawn_rate;

	public invader_spawner () {
		this.max_spawn_rate = 0.8f;
		this.min_spawn_rate = 0.2f;
	}

	public void Start () {
		StartCoroutine(spawn());
	}

	public void spawnInvader (float x) {
		var invader = Instantiate (invader_prefab);
		invader.transform.position = GetComponent<gui>().getWorldPos(x, 1.5f);
		Vector3 position = invader.transform.position;
		position.z = -1;
		invader.transform.position = position;
	}

	public IEnumerator spawn () {
		while(true){
			if (GetComponent<Minigame> ().getActive ())
				spawnInvader(UnityEngine.Random.Range(0f, 1f));
			// The wait is the reciprocal of a spawn rate between 0.2 and 0.8 per second; the loop
			// keeps running while inactive and only skips the spawn.
			var wait_time = UnityEngine.Random.Range(1/this.min_spawn_rate, 1/this.max_spawn_rate);
			yield return new WaitForSeconds(wait_time);
		}
	}
}
