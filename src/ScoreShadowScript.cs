using UnityEngine;

public class ScoreShadowScript : MonoBehaviour {

	
	public GUIText scoreText;
	// Update is called once per frame
	void Update () {
		// Copies the main score text each frame so the shadow stays in step.
		guiText.text = scoreText.text;
	}
}
