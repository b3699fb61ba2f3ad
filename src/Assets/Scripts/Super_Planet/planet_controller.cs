/*
 * Gives each planet a random red or blue type and ends the game when it enters a trigger on the
 * wrong side of the sorter. Red planets must pass to the right of the sorter and blue planets to
 * the left.
 */
using UnityEngine;
using System;

[System.Serializable]
public class planet_controller : MonoBehaviour {
	public bool dead;
	private Color color_true;
	private Color color_false;
	private bool type; // RED: TRUE // BLUE: false

	private game_engine engine;
	private GameObject bar;

	public planet_controller ()
	{
		this.color_true = Color.red;
		this.color_false = Color.blue;

	}

	public bool getType ()
	{
		return type;
	}

	public void setColor ()
	{
		if (type) {
			this.GetComponent<SpriteRenderer>().color = color_true;
		}
		else {
			this.GetComponent<SpriteRenderer>().color = color_false;
			this.transform.localRotation = Quaternion.Euler(0, 0, 180);
		}
	}
	
	// Update is called once per frame
	public void Update () {
		if (game_engine.game_is_over)
			this.GetComponent<Rigidbody2D>().isKinematic = true;
	}


	public void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name == "sorter")
			return;

		bool left_of_bar = this.transform.position.x < bar.transform.position.x;
		// left_of_bar equal to type means red on the left or blue on the right, which are the
		// losing cases.
		if (left_of_bar == type)
		{
			GetComponent<Flasher>().flashing = true;
			StartCoroutine(engine.gameOver());
			dead = true;
		}
	}

	public void Start () {
		this.type = UnityEngine.Random.Range(0, 2) == 0 ? false : true;
		setColor ();
		dead = false;
		engine = GameObject.Find("game_engine").GetComponent<game_engine>();
		bar = GameObject.Find("sorter");
	}
}
