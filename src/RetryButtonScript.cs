/*
 * Reloads the first scene (index 0) on Return or a click, tinting the button while the pointer
 * hovers over it.
 */
using UnityEngine;

public class RetryButtonScript : MonoBehaviour {
	
	Color normalColor;

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Return))
		{
		   Application.LoadLevel(0);
		}
	}
	void Awake ()
	{
		normalColor = renderer.material.color;
	}
	
	void OnMouseEnter ()
	{
		renderer.material.color = new Color32(87, 73, 255,255);
	}
	
	void OnMouseExit ()
	{
		renderer.material.color = normalColor;
	}
	
	void OnMouseDown ()
	{
		Application.LoadLevel(0);
	}
}
