/*
 * Every 0.4 s, once flashing is set, toggles its object between active and inactive so that it
 * blinks.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Flasher : MonoBehaviour {
	public bool flashing;

	public Flasher () {
	}

	public void Start () {
		InvokeRepeating ("flash", 0.4f, 0.4f);
	}
	public void flash () {
		if (flashing)
			gameObject.SetActive(!gameObject.activeSelf);
	}
}
