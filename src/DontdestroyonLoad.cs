/*
 * Keeps one object alive across scene loads; any later duplicate destroys itself in Awake before
 * it can be marked persistent.
 */
using UnityEngine;

public class DontdestroyonLoad : MonoBehaviour {

	private static DontdestroyonLoad instance = null;
	public static DontdestroyonLoad Instance {
		get { return instance; }
	}
	void Awake() {
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad(this.gameObject);
	}
}
