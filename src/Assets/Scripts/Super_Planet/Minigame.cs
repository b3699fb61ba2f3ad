/*
 * Holds one minigame's active flag and animates its camera viewport. deploy picks a step, and
 * while the minigame is active the rect slides from viewports[step-1] to viewports[step]; the
 * instructions panel hides after four seconds of active time.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Minigame : MonoBehaviour {
	public Rect[] viewports;
	
	private bool active;
	private float speed;
	private int current_minigame;
	private float lerptime;
	private int time_show_instruction;
	
	public Minigame () {
		this.speed = 1;
		this.time_show_instruction = 4;
	}

	public bool getActive () {
		return active;
	}

	public void Start () {
		active = false;
	}
	

	
	public void Update () {
		if (game_engine.game_is_over)
			active = false;
		var instructions = this.transform.Find ("Canvas").Find ("instructions").gameObject;
		if (active)
			this.lerptime += Time.deltaTime;
		if (instructions.activeSelf && this.lerptime > time_show_instruction)
			instructions.SetActive(false);
		// Only steps 1 to 3 animate, so viewports needs at least four entries; Mathf.Lerp clamps,
		// so after one second of active time the rect rests on the target.
		if (this.current_minigame <= 0 || this.current_minigame > 3 || game_engine.game_is_over)
			return;
		Camera cam = this.transform.Find ("camera").GetComponent<Camera>();
		cam.rect = new Rect(Mathf.Lerp(viewports[current_minigame - 1].x, viewports[this.current_minigame].x, this.lerptime),
		Mathf.Lerp(viewports[current_minigame - 1].y, viewports[this.current_minigame].y, this.lerptime),
		Mathf.Lerp (viewports[current_minigame - 1].width, viewports[this.current_minigame].width, this.lerptime),
		Mathf.Lerp (viewports[current_minigame - 1].height, viewports[this.current_minigame].height, this.lerptime));
	}

	public void deploy (int minigame) {
		this.current_minigame = minigame;
		this.lerptime = 0;
	}

	public void setActive (bool mode) {
		this.active = mode;
	}

}
