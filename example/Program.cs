// Does Unity's part for the game: lays out the scene in code, plays it in frames,
// feeds touches, tilt and the again button from typed commands, and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static game_engine engine;
	public static GameObject sorter, ball, paddle, canon, tilt;

	/// <summary>
	/// Scale doubles as size: the stub's Transform.bounds, which every contact test uses, is built
	/// from localScale, so width and height here are the box the physics sees.
	/// </summary>
	static GameObject make (string name, float x, float y, float width, float height) {
		var o = new GameObject (name);
		o.transform.position = new Vector3 (x, y, 0);
		o.transform.localScale = new Vector3 (width, height, 1);
		return o;
	}

	/// <summary>
	/// The template is tagged with its own name so that FindGameObjectsWithTag counts its clones,
	/// which Instantiate gives the same tag. It is left inactive so that Find, tag searches and
	/// Frame skip the template, while each clone starts active.
	/// </summary>
	static GameObject prefab (string name, float width, float height) {
		var o = make (name, 0, 0, width, height);
		o.tag = name;
		o.AddComponent<SpriteRenderer> ();
		o.AddComponent<BoxCollider2D> ();
		o.SetActive (false);
		return o;
	}

	/// <summary>
	/// A gravity of 0 keeps the body from falling in Frame; any other value scales the 9.81 pull.
	/// </summary>
	static Rigidbody2D body (GameObject o, float gravity) {
		var body = o.AddComponent<Rigidbody2D> ();
		body.gravityScale = gravity;
		return body;
	}

	/// <summary>
	/// The camera must already be a child of the minigame, as Load's first loop makes it, because
	/// Transform.Find only looks at direct children.
	/// </summary>
	static void view (GameObject o, Minigame minigame) {
		o.AddComponent<gui> ().cam = minigame.transform.Find ("camera").GetComponent<Camera> ();
	}

	// Level 0: each minigame's world sits 100 units above the last, planets lowest, none showing (0, 0).
	public static void Load () {
		var minigame = new Minigame[4];
		for (int i = 0; i < 4; i++) {
			var world = new GameObject ("minigame " + i);
			var camera = make ("camera", 20, 100 * i, 1, 1).AddComponent<Camera> ();
			var canvas = new GameObject ("Canvas").transform;
			camera.transform.SetParent (world.transform);
			canvas.SetParent (world.transform);
			new GameObject ("instructions").transform.SetParent (canvas);
			world.AddComponent<gui> ();
			minigame[i] = world.AddComponent<Minigame> ();
			minigame[i].viewports = new Rect[4];
			// Viewport n is this game's slot when n + 1 games share the screen, stacked from the
			// bottom: with three shown (n = 2), game 1 gets y = 1/3 and height 1/3. Slots with n
			// below i stay all zero.
			for (int n = i; n < 4; n++)
				minigame[i].viewports[n] = new Rect (0, (float) i / (n + 1), 1, 1f / (n + 1));
			// Game 0 starts full screen, and the others start with their all-zero rect.
			camera.rect = minigame[i].viewports[0];
		}
		var wall = prefab ("wall", 0.2f, 0.2f);
		var planet = prefab ("planet", 1, 1);
		planet.AddComponent<planet_controller> ();
		body (planet, 1);
		planet.AddComponent<Flasher> ();
		var brick = prefab ("brick", 1, 1);
		brick.AddComponent<brick_code> ();
		var bullet = prefab ("bullet", 0.2f, 0.4f);
		body (bullet, 0);
		var invader = prefab ("invader", 1, 1);
		invader.AddComponent<invader_controller> ().dead_sprite = new Sprite ();
		invader.AddComponent<Animator> ();
		// While a trigger collider is in a pair, the stub sends OnTriggerEnter2D and skips the
		// bounce.
		invader.GetComponent<Collider2D> ().isTrigger = true;
		invader.AddComponent<Flasher> ();

		minigame[0].gameObject.AddComponent<planet_spawner> ().planet_prefab = planet;
		// The sorter has a collider but no Rigidbody2D, so Frame only tests it against objects
		// that have one, such as the planets.
		sorter = make ("sorter", 0, 0, 4, 0.2f);
		view (sorter, minigame[0]);
		sorter.AddComponent<bar_controller> ().wall_prefab = wall;
		sorter.AddComponent<BoxCollider2D> ();

		ball = make ("ball", 0, 0, 0.5f, 0.5f);
		view (ball, minigame[1]);
		ball.AddComponent<ball_controller_casse_brick> ().deploy = minigame[1];
		ball.AddComponent<Flasher> ();
		// Bounciness 1 makes Bounce reverse the whole speed along the contact normal: a ball
		// moving (0, -3) into a flat floor leaves with (0, 3).
		body (ball, 0).bounciness = 1;
		ball.AddComponent<BoxCollider2D> ();
		minigame[1].gameObject.AddComponent<add_walls> ().wall_prefab = wall;
		var bricks = minigame[1].gameObject.AddComponent<generate_bricks> ();
		bricks.brick_prefab = brick;
		bricks.ball = ball;
		paddle = make ("paddle", 0, 0, 2, 0.5f);
		view (paddle, minigame[1]);
		paddle.AddComponent<BoxCollider2D> ();
		canon = make ("canon", 0, 0, 1, 1);
		view (canon, minigame[2]);
		// The paddle's controller and the canon's controller hold each other, so both links must
		// be set before the first Frame sends Start.
		var brick_bar = paddle.AddComponent<brick_bar_controller> ();
		brick_bar.canon_controller = canon.AddComponent<canon_controller> ();
		brick_bar.canon_controller.bullet_prefab = bullet;
		brick_bar.canon_controller.brick_bar = brick_bar;
		minigame[2].gameObject.AddComponent<invader_spawner> ().invader_prefab = invader;

		// (20, 300) is where game 3's camera sits, so the tilt ball starts in the middle of its
		// view.
		tilt = make ("tilt", 20, 300, 0.5f, 0.5f);
		view (tilt, minigame[3]);
		tilt.AddComponent<ball_controller> ();
		tilt.AddComponent<SpriteRenderer> ();
		tilt.AddComponent<Flasher> ();
		body (tilt, 0);

		// text() and the wait report look these objects up by name, so the names must stay as they
		// are.
		new GameObject ("score").AddComponent<Text> ().gameObject.AddComponent<score> ();
		new GameObject ("best").AddComponent<Text> ().gameObject.AddComponent<top_score> ();
		new GameObject ("highscore").AddComponent<Text> ().gameObject.AddComponent<magnify_on_loose> ();
		// The engine is built last, after the minigames it is given, and it gets a fresh again
		// object, which is active when created.
		engine = new GameObject ("game_engine").AddComponent<game_engine> ();
		engine.minigame = minigame;
		engine.again = new GameObject ("again");
	}

	/// <summary>
	/// The frame count is rounded: 1.1 s gives 55 frames of 0.02 s, and any time under 0.01 s, or a
	/// negative one, plays no frame.
	/// </summary>
	public static void play (float seconds) {
		for (int i = (int) Math.Round (seconds / Time.deltaTime); i > 0; i--)
			Application.Frame ();
	}

	/// <summary>
	/// The touch stays held across frames until a release command empties the list; coordinates are
	/// screen pixels on the stub's 480 × 800 screen.
	/// </summary>
	public static void touch (float x, float y) {
		Input.touches = new[] { new Touch { position = new Vector2 (x, y) } };
	}

	/// <summary>
	/// Only active objects are found; if none has this name, GetComponent is called on null and
	/// throws.
	/// </summary>
	public static string text (string name) {
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	static int count (string tag) {
		return GameObject.FindGameObjectsWithTag (tag).Length;
	}

	/// <summary>
	/// Objects come in the order they were created.
	/// </summary>
	static string each (string tag, Func<GameObject, string> show) {
		return string.Join (" ", GameObject.FindGameObjectsWithTag (tag).Select (show));
	}

	static string place (GameObject o) {
		return string.Format ("({0:0.0}, {1:0.0})", o.transform.position.x, o.transform.position.y);
	}

	public static void Main () {
		// When a script loads a level, the stub clears every object at the end of a Frame and
		// calls this, so Load builds level 0 anew, whatever number was asked for, and rebinds the
		// static fields.
		Application.loader = level => Load ();
		Load ();
		for (string line; (line = Console.ReadLine ()) != null;) {
			var word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			// Numbers after the command are parsed in the current culture and padded with two
			// zeros, so "touch 100" means (100, 0) and a bare "wait" plays nothing; a word that is
			// not a number throws.
			var value = word.Skip (1).Select (float.Parse).Concat (new float[2]).ToArray ();
			// A blank line gives null, and it matches no case, as an unknown command doesn't
			// either; both are ignored.
			switch (word.FirstOrDefault ()) {
			case "wait":
				play (value[0]);
				Console.WriteLine ("{0:0.00}s score {1} | {2} | \"{3}\" size {4} | again {5} over {6} | games {7} | planets [{8}] bricks {9} invaders [{10}] bullets {11} | sorter {12:0} | ball {13} paddle {14:0.0} canon {15:0.0} | tilt {16}",
					Time.time, text ("score"), text ("best"), text ("highscore"), GameObject.Find ("highscore").GetComponent<Text> ().fontSize,
					engine.again.activeSelf, game_engine.game_is_over, string.Concat (engine.minigame.Select (m => m.getActive () ? 1 : 0)),
					each ("planet", p => p.GetComponent<planet_controller> ().getType () ? "red" : "blue"), count ("brick"), each ("invader", place), count ("bullet"),
					sorter.transform.localRotation.eulerAngles.z, place (ball), paddle.transform.position.x, canon.transform.position.x, place (tilt));
				break;
			case "touch":
				touch (value[0], value[1]);
				break;
			case "release":
				Input.touches = new Touch[0];
				break;
			case "tilt":
				Input.acceleration = new Vector3 (value[0], value[1], 0);
				break;
			case "again":
				// Pressing again while the again object is hidden does nothing.
				if (engine.again.activeSelf)
					engine.play_again ();
				break;
			}
		}
	}
}
