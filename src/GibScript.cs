/*
 * Flings each debris piece on creation with a random push up to 300 per axis and a random spin.
 */
using UnityEngine;

public class GibScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Vector2 force = new Vector2(Random.Range(-300f,300f), Random.Range(-300f,300f));
		float torque = Random.Range(-50f,50f);
		rigidbody2D.AddForce(force);
		rigidbody2D.AddTorque(torque);
	}
}
