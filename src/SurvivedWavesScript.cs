/*
 * Shows how many pipes the player passed, reading score from the PlayerMovementScript on scoreObj
 * each frame and using singular wording when it is exactly one.
 */
using UnityEngine;

public class SurvivedWavesScript : MonoBehaviour {
	public GameObject scoreObj;
	private PlayerMovementScript playerMovementScript;
    void Awake()
    {
        playerMovementScript = scoreObj.GetComponent<PlayerMovementScript>();
    }


	void Update () {
        if (playerMovementScript.score == 1 )
        {
		    GetComponent<TextMesh>().text = "You survived " + playerMovementScript.score + " pipe!";
        }
        else
        {
            GetComponent<TextMesh>().text = "You survived " + playerMovementScript.score + " pipes!";
        }

	}
}
