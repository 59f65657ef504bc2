/*
 * Removes its own object when a trigger collider tagged "Destroy" enters.
 */
using UnityEngine;

public class DestroyObjectOnTouchScript : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Destroy") {
	    	Destroy(gameObject);
		}
	}
}
