/*
 * Turns each explosion to a random angle and plays one clip picked at random from the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplosionScript : MonoBehaviour {

	public List<AudioClip> explosions;
	// Use this for initialization
	void Start () {
		transform.Rotate(0, 0, Random.Range(0f,360f));
		AudioClip soundClip = explosions[Random.Range(0, explosions.Count)];
		audio.PlayOneShot(soundClip);
	}
}
