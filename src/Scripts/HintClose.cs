/*
 * Sets G.isShowHint on start; a hit clears it along with the pause and press locks and closes the
 * parent panel.
 */
using UnityEngine;

public class HintClose : MonoBehaviour {
	
	void Start () {
		G.isShowHint = true;
	}

	void Update () {
		
	}

	void HitRoutine () {
		G.isShowHint = false;
		G.isBackPause = false;
		G.isPushHintAnswer = false;
		Destroy(transform.parent.gameObject);
	}
}
