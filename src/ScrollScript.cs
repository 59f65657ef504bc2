/*
 * Scrolls the texture sideways over time, with % 1 keeping the offset between 0 and 1.
 */
using UnityEngine;

public class ScrollScript : MonoBehaviour {

	public float speed;
	
	void Update () {
		renderer.material.mainTextureOffset = new Vector2(Time.time * speed % 1, 0f);
	}
}
