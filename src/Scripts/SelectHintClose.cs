/*
 * Clears G.isBackPause and destroys the parent panel when hit.
 */
using UnityEngine;

public class SelectHintClose : MonoBehaviour {

	void HitRoutine () {
		G.isBackPause = false;
		Destroy(transform.parent.gameObject);
	}
}
