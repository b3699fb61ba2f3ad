/*
 * Moves an invader down one unit per second until it is hit or the game ends, and ends the game
 * once its bottom edge reaches the canon's center height. Any trigger contact destroys the other
 * object and shows the dead sprite for 0.3 s.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[System.Serializable]
public class invader_controller : MonoBehaviour {
	public  Sprite dead_sprite;

	private float speed;
	private float death_time;
	private bool dead;
	private float bottomy;
	private GameObject canon;
	private game_engine engine;

	public invader_controller() {
		this.speed = 1f;
		this.death_time = 0.3f;
	}
	
	public void Start() {
		canon = GameObject.Find ("canon");
		engine = GameObject.Find("game_engine").GetComponent<game_engine>();
		// An invader is removed 30 s after it starts at the latest.
		Destroy (this.gameObject, 30);
	}
	
	public void Update()
	{
		if (!this.dead && !game_engine.game_is_over) {
			Vector3 position = this.transform.position;
			position.y -= speed * Time.deltaTime;
			this.transform.position = position;
		}
		
		bool above_canon = this.transform.position.y > canon.transform.position.y + GetComponent<SpriteRenderer> ().bounds.size.y / 2;
		if (!above_canon)
		{
			GetComponent<Flasher>().flashing = true;
			StartCoroutine(engine.gameOver());
		}
	}

	public void OnTriggerEnter2D( Collider2D col )
	{
		Destroy (col.gameObject);
		GetComponent<Animator> ().enabled = false;
		GetComponent<SpriteRenderer> ().sprite = dead_sprite;
		Destroy (this.gameObject, death_time);
		this.dead = true;
	}
}
