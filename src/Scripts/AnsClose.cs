/*
 * Flags the answer and hint as shown on start; a hit clears the pause, answer and press flags and
 * closes the parent panel.
 */
using UnityEngine;

public class AnsClose : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		G.isShowAnswer = true;
		G.isHint = true;
	}

	void HitRoutine () {
		G.isBackPause = false;
		G.isShowAnswer = false;
		G.isPushHintAnswer = false;
		Destroy(transform.parent.gameObject);
	}
}
