/*
 * A hit loads the Title scene, which replaces the current scene.
 */
using UnityEngine;

public class StageCompleteClose : MonoBehaviour {

	void HitRoutine () {
		Application.LoadLevel("Title");
	}
}
