/*
 * Surrounds the view with four copies of the wall prefab, one centered on each screen edge. It
 * sizes them through gui so that the side walls span the full view height and the top and bottom
 * walls span the full width.
 */
using System;
using UnityEngine;

[System.Serializable]
public class add_walls : MonoBehaviour {
	public GameObject wall_prefab;

	public void Start () {
		Vector3 left_middle = GetComponent<gui> ().getWorldPos(0, 0.5f);
		Vector3 right_middle = GetComponent<gui> ().getWorldPos(1, 0.5f);
		Vector3 bottom_middle = GetComponent<gui> ().getWorldPos(0.5f, 0);
		Vector3 top_middle = GetComponent<gui> ().getWorldPos(0.5f, 1);
		// The left-middle point sits halfway up, so top minus it is half the view height; a top at
		// y 5 and a middle at y 0 give a height of 10.
		float height = (top_middle.y - left_middle.y) * 2;
		float width = right_middle.x - left_middle.x;
		var left_wall = Instantiate (wall_prefab);
		left_wall.transform.position = left_middle;
		left_wall.transform.localScale = GetComponent<gui>().getScale(left_wall, 0, height);
		var right_wall = Instantiate (wall_prefab);
		right_wall.transform.position = right_middle;
		right_wall.transform.localScale = GetComponent<gui>().getScale(right_wall, 0, height);
		var bottom_wall = Instantiate (wall_prefab);
		bottom_wall.transform.position = bottom_middle;
		bottom_wall.transform.localScale = GetComponent<gui>().getScale(bottom_wall, width, 0);
		var top_wall = Instantiate (wall_prefab);
		top_wall.transform.position = top_middle;
		top_wall.transform.localScale = GetComponent<gui>().getScale(top_wall, width, 0);
	}
}
