/*
 * Keeps the ball moving once its Minigame is active, and ends the game when the ball hits a
 * spawned wall lying at or above the top edge.
 */
using UnityEngine;

[System.Serializable]
public class ball_controller_casse_brick : MonoBehaviour {
	public Minigame deploy; 
	private game_engine engine;
	private float topy;

	public void Start () {
		this.transform.position = GetComponent<gui>().getWorldPos (0.5f, 0.9f); 
		topy = GetComponent<gui>().getWorldPos (0, 1).y;
		engine = GameObject.Find("game_engine").GetComponent<game_engine>();
	}

	public void Update()
	{
		if (game_engine.game_is_over)
			GetComponent<Rigidbody2D>().isKinematic = true;

		if (!this.deploy.getActive ())
			return;
	
		// A resting ball gets a down-right push, which is what launches it the first time its
		// minigame turns active.
		if ((this.GetComponent<Rigidbody2D> ().velocity.magnitude <= 0.01f))
		{
			this.GetComponent<Rigidbody2D> ().AddForce (new Vector3 (100, -100, 0));
		}
	}

	public void OnCollisionEnter2D (Collision2D other) {
		if (other.gameObject.name == "wall(Clone)")
			if (other.gameObject.transform.position.y >= topy)
			{
				GetComponent<Flasher>().flashing = true;
				StartCoroutine(engine.gameOver());
			}
	}
}
