/*
 * Maps between screen, viewport and world space for one camera and reads input only inside that
 * camera's rectangle; the other scripts place, size and steer objects through it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class gui : MonoBehaviour {
	public Camera cam;

	/* Use this for initialization */
	public void Start () {
		if (this.cam == null)
			this.cam = this.transform.Find ("camera").GetComponent<Camera> ();
	}

	/* Gets world position given a position from 0 to 1 relative to the screen */
	public Vector3 getWorldPos (float percx, float percy) {
		// Start is re-run so that cam is found even when another script calls in before this
		// Start; a z of 10 puts the point 10 units in front of the camera.
		this.Start ();
		return cam.ViewportToWorldPoint (new Vector3 (percx, percy, 10));
	}
	
	/*I'm calling world position what it really is inspector position */
	public Vector3 screenToWorld(Vector2 pos)
	{
		this.Start ();
		return cam.ScreenToWorldPoint(new Vector3 (pos.x, pos.y, 0));
	}
	
	public Vector3 getScale(GameObject obj, float target_size_x, float target_size_y) {
		this.Start ();
		Vector3 bounds = obj.GetComponent<Renderer>().bounds.size;
		// A zero target keeps that axis unchanged; otherwise the scale is multiplied by target
		// over current size, so scale 1, width 2 and target 6 give 3.
		float mulx = target_size_x == 0 ? obj.transform.localScale.x : obj.transform.localScale.x * target_size_x / bounds.x;
		float muly = target_size_y == 0 ? obj.transform.localScale.y : obj.transform.localScale.y * target_size_y / bounds.y;
		return new Vector3(mulx, muly, 1);
	}

	public Vector2 getTouch () {
		for (int i = 0; i < Input.touchCount; i ++)
		{ 
			var screen_pos = Input.GetTouch(i).position;
			if (cam.pixelRect.Contains(screen_pos))
			{
				return this.screenToWorld(screen_pos);
			}
		}
		if (Input.GetMouseButton(0))
		{
			var screen_pos = Input.mousePosition;
			if (cam.pixelRect.Contains(screen_pos))
			{
				return this.screenToWorld(screen_pos);
			}
		}
		// The zero vector means no input inside this camera, and callers compare against it.
		return new Vector2 (0, 0);
	}
}
