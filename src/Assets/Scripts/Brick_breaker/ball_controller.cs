/*
 * Pushes the ball with the device tilt each frame and ends the game as soon as its sprite crosses
 * any screen edge, making it blink through Flasher.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ball_controller : MonoBehaviour {
	private float speed;
	private Vector3 left_top;
	private Vector3 right_bottom;

	public ball_controller () {
		this.speed = 500;
	}
	
	public void Start () {
	}

	/// <summary>
	/// Radius is half the sprite width, and the edges are re-read from the camera on every call;
	/// each later test runs only if the earlier ones passed.
	/// </summary>
	public bool is_inbounds()
	{
		float radius = this.GetComponent<SpriteRenderer>().bounds.size.x / 2;
		left_top = GetComponent<gui>().getWorldPos(0, 1);
		right_bottom = GetComponent<gui>().getWorldPos(1, 0);
		bool inbounds = transform.position.x + radius <= right_bottom.x;
		
		if (inbounds)
			inbounds = transform.position.y + radius <= left_top.y;
		
		if (inbounds)
			inbounds = transform.position.x - radius >= left_top.x;
		
		if (inbounds)
			inbounds = transform.position.y - radius >= right_bottom.y;
		return (inbounds);
	}

	public void Update () {
		if (game_engine.game_is_over)
			return;
		Vector3 dir = new Vector3(Input.acceleration.x, Input.acceleration.y, 0);
		
		GetComponent<Rigidbody2D>().AddForce(dir * speed * Time.deltaTime);
		
		if (!is_inbounds())
		{
			GetComponent<Flasher>().flashing = true;
			// Only the flag is set here; game_engine.Update sees it and starts gameOver.
			game_engine.game_is_over = true;
		}
	}

}
