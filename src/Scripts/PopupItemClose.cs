/*
 * Destroys the scene object named PopupItem(Clone) when hit.
 */
using UnityEngine;

public class PopupItemClose : MonoBehaviour {
	
	void HitRoutine () {
		Destroy(GameObject.Find("PopupItem(Clone)"));
	}
}
