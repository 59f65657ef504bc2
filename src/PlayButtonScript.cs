/*
 * Starts the game from the menu on Return or a click by enabling player, manager and score and
 * hiding the menu; hovering tints the button.
 */
using UnityEngine;

public class PlayButtonScript : MonoBehaviour {
	
	Color normalColor;
	
	public GameObject manager;
	public GameObject player;
	public GameObject menu;
	public GameObject score;

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Return))
		{
			player.SetActive (true);
			manager.SetActive (true);
			score.SetActive(true);
			menu.SetActive (false);
		}
	}
	void Awake ()
	{
		// Saved once so OnMouseExit can restore the original color.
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
		player.SetActive (true);
		manager.SetActive (true);
		score.SetActive(true);
		menu.SetActive (false);
	}
}
