/*
 * Keeps a paddle at the bottom center swinging between -45 and 45 degrees, flipping on each new
 * tap, above a trigger-only wall that spans the bottom edge.
 */
using System;
using UnityEngine;

[System.Serializable]
public class bar_controller : MonoBehaviour {
	public GameObject wall_prefab;

	private bool state = false;
	private float lerpFactor = 6; 
	private float timeLast;
	private bool its_ok_to_change_state;
	
	public bar_controller () {
		this.its_ok_to_change_state = true;
	}
	
	public void Start () {
		transform.position = GetComponent <gui>().getWorldPos (0.5f, 0);
		Vector3 left_bottom = GetComponent<gui> ().getWorldPos(0, 0);
		Vector3 right_bottom = GetComponent<gui> ().getWorldPos(1, 0);
		var wall = Instantiate (this.wall_prefab);
		float width = right_bottom.x - left_bottom.x;
		wall.transform.position = transform.position;
		wall.transform.localScale = GetComponent<gui>().getScale(wall, width, 0);
		wall.GetComponent<BoxCollider2D> ().isTrigger = true;
	}
	
	public float getOriginAngle () {
		return state ? 45f : -45f;
	}
	
	public float getTargetAngle () {
		return -getOriginAngle ();
	}
	
	public void Update () {
		Vector2 touch = GetComponent<gui>().getTouch();
		// A flip needs a fresh press, because the flag rearms only on a frame without input, and a
		// finished swing: lerpFactor * timeLast > 1 means more than 1/6 s since the last flip.
		if (touch != new Vector2(0, 0) && lerpFactor * timeLast > 1 && this.its_ok_to_change_state)
		{
			timeLast = 0;
			state = !state;
			its_ok_to_change_state = false;
		}
		else if (touch == new Vector2(0, 0))
			its_ok_to_change_state = true;
		
		timeLast += Time.deltaTime;
		// With state false it swings from -45 to 45; a tap makes state true and it swings back
		// from 45, so the angle never jumps.
		transform.localRotation = Quaternion.Euler(0, 0, Mathf.LerpAngle (getOriginAngle (), getTargetAngle (), lerpFactor * timeLast));
	}
}
