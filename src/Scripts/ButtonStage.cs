/*
 * Hides stage buttons beyond clearStage + 1; HitRoutine stores stage - 1 because Loading
 * increments before loading.
 */
using UnityEngine;

public class ButtonStage : MonoBehaviour {
	public int stage;

	void Start () {
		if (stage > G.clearStage + 1) {
			gameObject.SetActive (false);
		}
	}

	void HitRoutine () {
		G.stage = stage - 1;
		Application.LoadLevel ("Loading");
	}
}
