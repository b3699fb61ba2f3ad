using System;
using UnityEngine;

[System.Serializable]
public class add_walls : MonoBehaviour {
	public GameObject wall_prefab;

	public void Start () {
		Vector3 left_top = GetComponent<gui> ().getWorldPos(0, 0.5f);
		Vector3 right_top = GetComponent<gui> ().getWorldPos(1, 0.5f);
		Vector3 left_right_bottom = GetComponent<gui> ().getWorldPos(0.5f, 0);
		Vector3 top_bottom_right = GetComponent<gui> ().getWorldPos(0.5f, 1);
		float heigth = (top_bottom_right.y - left_top.y) * 2;
		float width = right_top.x - left_top.x;
		var left_wall = Instantiate (wall_prefab);
		left_wall.transform.position = left_top;
		left_wall.transform.localScale = GetComponent<gui>().getScale(left_wall, 0, heigth);
		var right_wall = Instantiate (wall_prefab);
		right_wall.transform.position = right_top;
		right_wall.transform.localScale = GetComponent<gui>().getScale(right_wall, 0, heigth);
		var top_wall = Instantiate (wall_prefab);
		top_wall.transform.position = left_right_bottom;
		top_wall.transform.localScale = GetComponent<gui>().getScale(top_wall, width, 0);
		var bottom_wall = Instantiate (wall_prefab);
		bottom_wall.transform.position = top_bottom_right;
		bottom_wall.transform.localScale = GetComponent<gui>().getScale(bottom_wall, width, 0);
	}
}
