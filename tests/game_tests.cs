/*
 * Each test rebuilds level 0 in its constructor: LoadLevel followed by one Frame clears the scene
 * and runs Program.Load. The constructor then wipes the saved prefs and the static point count and
 * notes the start time. Tests drive the scene through Program's objects, the stub's Input and
 * direct calls on the game classes, and advance time with at or play. They then assert on texts,
 * tag counts, positions and the game-over flag.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test plays a fresh level 0, as the again button loads it, from its first frame.
public class game_tests {
	float start;

	public game_tests () {
		Input.touches = new Touch[0];
		Input.acceleration = new Vector3 ();
		Application.loader = level => Program.Load ();
		Application.LoadLevel (0);
		Application.Frame ();
		// This runs after the load Frame, yet in time, because the new scripts only get Start on
		// the next Frame.
		File.Delete ("PlayerPrefs.txt");
		// A static value lives on across reloads, so each test clears it here.
		score.Points = 0;
		// Time.time is not reset by a reload, so at() measures from this moment.
		start = Time.time;
	}

	/// <summary>
	/// This plays up to an absolute time after the load. If that time has already passed, the count
	/// is negative and no frame runs.
	/// </summary>
	void at (float seconds) {
		Program.play (start + seconds - Time.time);
	}

	static int count (string tag) {
		return GameObject.FindGameObjectsWithTag (tag).Length;
	}

	static Minigame[] minigame {
		get { return Program.engine.minigame; }
	}

	static Rect view (int i) {
		return minigame[i].transform.Find ("camera").GetComponent<Camera> ().rect;
	}

	/// <summary>
	/// At least one frame is played, and the flag is checked after each one.
	/// </summary>
	static void until_over () {
		do
			Program.play (Time.deltaTime);
		while (!game_engine.game_is_over);
	}

	[Fact]
	public void score_counts_four_a_second_until_game_over () {
		at (1.1f);
		Assert.Equal ("4", Program.text ("score"));
		// A tilt of (1, 0) pushes the tilt ball sideways until the game ends.
		Input.acceleration = new Vector3 (1, 0, 0);
		until_over ();
		var points = Program.text ("score");
		at (3);
		Assert.Equal (points, Program.text ("score"));
	}

	[Fact]
	public void games_unlock_at_12_27_and_45_seconds_and_the_views_make_room () {
		// Instantiate copies the template's Rigidbody2D, so the planet clones get gravity 0 and
		// stay put. A kinematic ball is skipped by Frame and doesn't move.
		minigame[0].GetComponent<planet_spawner> ().planet_prefab.GetComponent<Rigidbody2D> ().gravityScale = 0;
		Program.ball.GetComponent<Rigidbody2D> ().isKinematic = true;
		at (0.1f);
		Program.canon.transform.position = new Vector3 (); // out of the invaders' reach
		float[] unlock = { 0, 12, 27, 45 };
		for (int i = 1; i < 4; i++) {
			at (unlock[i] - 0.1f);
			Assert.False (minigame[i].getActive ());
			at (unlock[i] + 0.1f);
			Assert.True (minigame[i].getActive ());
			Assert.True (minigame[i].transform.Find ("Canvas").Find ("instructions").gameObject.activeSelf);
			at (unlock[i] + 4.2f);
			Assert.False (minigame[i].transform.Find ("Canvas").Find ("instructions").gameObject.activeSelf);
			for (int j = 0; j <= i; j++)
				Assert.Equal (new Rect (0, (float) j / (i + 1), 1, 1f / (i + 1)), view (j));
		}
		Assert.False (game_engine.game_is_over);
	}

	[Fact]
	public void planets_fall_every_4_seconds_and_one_on_its_wrong_side_ends_the_game () {
		Random.InitState (2); // the first two planets are blue
		at (3.9f);
		Assert.Equal (0, count ("planet"));
		at (4.1f);
		Assert.Equal (1, count ("planet"));
		at (8.1f);
		// The index follows creation order, so [1] is the second planet.
		var planet = GameObject.FindGameObjectsWithTag ("planet")[1];
		Assert.False (game_engine.game_is_over);
		Assert.Equal (45, Program.sorter.transform.localRotation.eulerAngles.z);
		// (240, 400) is the centre of the stub's 480 × 800 screen.
		Program.touch (240, 400);
		at (8.4f);
		Input.touches = new Touch[0];
		Assert.Equal (-45, Program.sorter.transform.localRotation.eulerAngles.z);
		at (10);
		Assert.True (game_engine.game_is_over);
		Assert.True (planet.transform.position.x > Program.sorter.transform.position.x);
		Assert.True (planet.GetComponent<Flasher> ().flashing);
	}

	[Fact]
	public void bricks_come_in_three_lines_and_one_more_once_the_ball_broke_them_all () {
		at (0.1f);
		Assert.Equal (27, count ("brick"));
		minigame[1].setActive (true);
		at (3.5f);
		Assert.Equal (26, count ("brick"));
		Assert.False (game_engine.game_is_over);
		foreach (var brick in GameObject.FindGameObjectsWithTag ("brick"))
			Object.Destroy (brick);
		at (3.6f);
		Assert.Equal (36, count ("brick"));
	}

	[Fact]
	public void the_ball_reaching_the_top_wall_ends_the_game () {
		at (0.1f);
		// This spot is 4 units left of and 4 above game 1's camera at (20, 100).
		Program.ball.transform.position = new Vector3 (16, 104, 0);
		Program.ball.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 2);
		at (1);
		Assert.True (game_engine.game_is_over);
		Assert.True (Program.ball.GetComponent<Flasher> ().flashing);
	}

	[Fact]
	public void a_touch_moves_the_paddle_and_the_canon_which_fires_twice_a_second () {
		at (0.1f);
		Program.engine.unlock_games ();
		Program.engine.unlock_games ();
		at (1.2f);
		Program.touch (120, 400);
		at (2.3f);
		// 17.5 is what the stub camera gives for screen x 120: 20 + (120 / 480 − 0.5) × 2 × 5.
		Assert.Equal (17.5f, Program.paddle.transform.position.x);
		Assert.Equal (17.5f, Program.canon.transform.position.x);
		Assert.Equal (3, count ("bullet"));
	}

	[Fact]
	public void a_bullet_kills_an_invader () {
		at (0.1f);
		minigame[0].setActive (false);
		minigame[2].setActive (true);
		GameObject invader;
		// Steps of 0.1 s are played until the first clone appears; Instantiate names clones with
		// "(Clone)".
		while ((invader = GameObject.Find ("invader(Clone)")) == null)
			Program.play (0.1f);
		Program.canon.GetComponent<canon_controller> ().move (invader.transform.position.x);
		Program.play (6);
		Assert.DoesNotContain (invader, GameObject.FindGameObjectsWithTag ("invader"));
		Assert.Equal (0, count ("bullet"));
		Assert.False (game_engine.game_is_over);
	}

	[Fact]
	public void an_invader_reaching_the_canon_ends_the_game () {
		at (0.1f);
		minigame[2].GetComponent<invader_spawner> ().spawnInvader (0.5f);
		var invader = GameObject.Find ("invader(Clone)");
		// The invader is placed 1.5 units above the canon.
		invader.transform.position = Program.canon.transform.position + new Vector3 (0, 1.5f, 0);
		at (0.5f);
		Assert.False (game_engine.game_is_over);
		at (1.2f);
		Assert.True (game_engine.game_is_over);
		Assert.True (invader.GetComponent<Flasher> ().flashing);
	}

	[Fact]
	public void tilting_the_ball_out_of_its_view_ends_the_game () {
		Input.acceleration = new Vector3 (0, -1, 0);
		at (0.5f);
		Assert.False (game_engine.game_is_over);
		at (1.5f);
		Assert.True (game_engine.game_is_over);
		Assert.True (Program.tilt.GetComponent<Flasher> ().flashing);
	}

	[Fact]
	public void game_over_saves_the_best_score_grows_the_text_blinks_and_shows_again () {
		Input.acceleration = new Vector3 (1, 0, 0);
		until_over ();
		Assert.Equal ("Top: " + (int) score.Points, Program.text ("best"));
		Assert.Equal ("", Program.text ("highscore"));
		bool shown = Program.tilt.activeSelf;
		// These 19 frames keep again hidden; the 20th frame, 0.4 s after the end, shows it.
		Program.play (0.38f);
		Assert.False (Program.engine.again.activeSelf);
		Program.play (0.02f);
		Assert.True (Program.engine.again.activeSelf);
		Assert.NotEqual (shown, Program.tilt.activeSelf);
		Assert.Equal (190, GameObject.Find ("highscore").GetComponent<Text> ().fontSize);
	}

	[Fact]
	public void again_starts_a_fresh_game_and_keeps_the_best_score () {
		// A stored best of 1 lets the 3 points scored by 1.5 s beat it.
		PlayerPrefs.SetInt ("highScore", 1);
		Input.acceleration = new Vector3 (1, 0, 0);
		at (1.5f);
		Assert.Equal ("New high score, you're very talented !", Program.text ("highscore"));
		Assert.Equal ("Top: 3", Program.text ("best"));
		Input.acceleration = new Vector3 ();
		// The start time is not updated, so the next at(1.6f) plays only a few frames of the new
		// game.
		Program.engine.play_again ();
		at (1.6f);
		Assert.Equal ("0", Program.text ("score"));
		Assert.Equal ("Top: 3", Program.text ("best"));
		Assert.Equal ("", Program.text ("highscore"));
		Assert.False (game_engine.game_is_over);
	}
}
