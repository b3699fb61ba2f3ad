/*
 * Refills the brick field: whenever no object tagged brick is left, it moves the ball back near
 * the top and spawns rows of nine bricks, three rows first and one more on each refill.
 */
using UnityEngine;

[System.Serializable]
public class generate_bricks : MonoBehaviour {
	public GameObject brick_prefab;
	public GameObject ball;
	private int lines;

	public generate_bricks () {
		this.lines = 3;
	}

	public void spawn_brick_line (int line)
	{
		Vector3 left_bottom = GetComponent<gui> ().getWorldPos(0, 0);
		Vector3 right_bottom = GetComponent<gui> ().getWorldPos(1, 0);
		Vector3 left_top = GetComponent<gui> ().getWorldPos(0, 1);
		float width = right_bottom.x - left_bottom.x;
		// height is bottom minus top and so is negative, which makes starty rise from the bottom
		// edge by a tenth of the view height per row.
		float height = right_bottom.y - left_top.y;
		width *= 0.9f;
		float starty = right_bottom.y - (height / 10) * (line + 1);
		float startx = left_bottom.x + (width / 22);
		// For a view 10 units wide the usable width is 9, the first brick sits about 1.46 from the
		// left, and bricks are 0.9 apart.
		startx += (width / 10 - width / 12) + width / 10;
		for (int i = 1; i < 10; i ++)
		{
			var brick = Instantiate(brick_prefab);
			brick.transform.localScale = GetComponent<gui> ().getScale (brick, width / 12, height / 20);
			brick.transform.position = new Vector3 (startx, starty, 10);
			startx += width / 10;
			brick.tag = "brick";
		}
	}

	public void spawn_bricks (int how_many_lines)
	{
		ball.transform.position = GetComponent<gui> ().getWorldPos (0.5f, 0.9f);
		for (int i = 0; i < how_many_lines; i ++)
			this.spawn_brick_line (i);
	}

	public void Update () {
		if (GameObject.FindGameObjectsWithTag ("brick").Length == 0) {
			this.spawn_bricks (this.lines++);
		}
	}
}
