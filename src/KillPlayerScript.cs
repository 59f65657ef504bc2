/*
 * When the player's trigger enters, runs its death sequence and plays both impact clips on this
 * object's audio source.
 */
using UnityEngine;

public class KillPlayerScript : MonoBehaviour {

	public AudioClip splat;
	public AudioClip smack;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player") {
			other.GetComponent<PlayerMovementScript>().Death();
			audio.PlayOneShot(splat);
			audio.PlayOneShot(smack);
		}
	}
}
