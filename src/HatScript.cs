/*
 * F1 flips the flag, and every frame the top hat is shown or hidden to match it; with no hat
 * assigned nothing happens.
 */
using UnityEngine;

public class HatScript : MonoBehaviour {

	public bool topHatOnOff;
	public GameObject topHat;

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.F1) == true)
		{
			topHatOnOff = !topHatOnOff;
		}
		if(topHatOnOff == true)
		{
			// Activate Top Hat
			if(topHat ==null)
			{
				return;
			}
			topHat.SetActive(true);
		}
		
		else if(topHatOnOff == false)
		{
			// Deactivate Top Hat
			if(topHat == null)
			{
				return;
			}
			topHat.SetActive(false);
		}
	}
}
