/*
 * A hit replaces the parent panel with the SelectFree prefab at z -11; the button removes itself
 * in test mode.
 */
using UnityEngine;

public class NextFree : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (G.isTestMode) {
			Destroy(gameObject);
		}
	}
	
	void HitRoutine () {	
		GameObject clone = Instantiate(Resources.Load ("Prefabs/SelectFree")) as GameObject;
		clone.transform.position = new Vector3( 0, 0, -11 );

		Destroy(transform.parent.gameObject);
	}
}
