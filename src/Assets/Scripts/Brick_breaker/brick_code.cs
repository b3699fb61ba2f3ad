/*
 * Removes the brick on its first collision with anything.
 */
using System;
using UnityEngine;

[System.Serializable]
public class brick_code : MonoBehaviour {
    public brick_code () {
    }
    
    public void OnCollisionEnter2D (Collision2D collider) {
        Destroy (this.gameObject);
    }
}
