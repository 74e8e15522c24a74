/*
 * Opens the reward offer wall through CAReward and shows a 3-second indicator. G.isTapjoyShowing
 * blocks repeat hits for those 3 seconds, and test mode removes the button.
 */
using UnityEngine;
using System.Collections;

public class AdWall : MonoBehaviour {
	public GameObject indicator;
	private GameObject clone;

	// Use this for initialization
	void Start () {
		if (G.isTestMode) {
			Destroy(gameObject);
		}
	}
	
	void HitRoutine () {
		if (G.isTapjoyShowing) {
			return;
		}
		if (G.isTestMode) {return;}
		StartCoroutine (wait ());
	}

	IEnumerator wait () {
		G.isTapjoyShowing = true;
		clone = Instantiate (indicator, new Vector3 (0, 0, -10), Quaternion.identity) as GameObject;
		Destroy (clone, 3);
		CAReward.OpenWall ();
		yield return new WaitForSeconds (3f);
		G.isTapjoyShowing = false;
	}
}
