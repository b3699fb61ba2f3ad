/*
 * Places a cannon at the bottom center that follows the touch x and drags the brick bar along with
 * it. It fires a bullet upward on every move, limited by a fire delay.
 */
using UnityEngine;

[System.Serializable]
public class canon_controller : MonoBehaviour {
	public GameObject bullet_prefab;
	public brick_bar_controller brick_bar;

	private float time_last_bullet;
	private float bullet_speed;
	private float fire_delay;

	public canon_controller () {
		this.bullet_speed = 100;
		this.fire_delay = 0.5f;
	}

	public void Start () {
		this.transform.position = GetComponent<gui>().getWorldPos (0.5f, 0);
	}

	public void fire ()
	{
		// Shots must be more than 0.5 s apart; because time_last_bullet starts at 0, nothing fires
		// in the first half second.
		if (Time.time - this.time_last_bullet <= this.fire_delay)
			return;
		this.time_last_bullet = Time.time;
		var bullet = Instantiate (bullet_prefab);
		bullet.transform.position = this.transform.position;
		bullet.GetComponent<Rigidbody2D>().AddForce(this.transform.up * bullet_speed);
		// Each bullet is destroyed 20 s after firing at the latest.
		Destroy (bullet, 20.0f);
	}

	public void move (float x) {
		Vector3 position = this.transform.position;
		position.x = x;
		this.transform.position = position;
		this.fire ();
	}

	public void Update () {
		Vector2 touch = GetComponent<gui>().getTouch();
		if (touch != new Vector2(0,0))
		{
			this.move (touch.x);
			this.brick_bar.move (touch.x);
		}
	}
}
