/*
 * A hit asks the plugin object found by name to show offers; the button removes itself in test
 * mode.
 */
using UnityEngine;

public class AdMovie : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (G.isTestMode) {
			Destroy(gameObject);
		}
	}
	
	void HitRoutine () {
		GameObject.Find ("TapjoyPlugin").SendMessage ("GetShowOffers");
	}
}
