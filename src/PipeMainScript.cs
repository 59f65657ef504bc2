/*
 * Moves the object left at speed units per second, independent of frame rate.
 */
using UnityEngine;

public class PipeMainScript : MonoBehaviour {

	public float speed;

	void Update ()
	{
		transform.Translate(-Vector2.right * speed * Time.deltaTime);
	}
}
