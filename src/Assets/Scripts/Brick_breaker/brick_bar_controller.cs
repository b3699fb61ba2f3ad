/*
 * Places a bar at the top center. While there is input inside this gui's camera, it slides the bar
 * to the touch x and moves the linked canon there too.
 */
using UnityEngine;

[System.Serializable]
public class brick_bar_controller : MonoBehaviour {
	public canon_controller canon_controller;
	public brick_bar_controller () {
	}
	
	public void Start () {
		this.transform.position = GetComponent<gui>().getWorldPos (0.5f, 1);
	}

	public void move (float x) {
		Vector3 position = this.transform.position;
		position.x = x;
		this.transform.position = position;
	}

	public void Update () {
		Vector2 touch = GetComponent<gui>().getTouch();
		if (touch != new Vector2(0,0))
		{
			Vector3 position = this.transform.position;
			position.x = touch.x;
			this.transform.position = position;
			this.canon_controller.move(touch.x);
		}
	}
}
