/*
 * Clears the hint press lock, waits for the server login coroutine, spawns the hint selection
 * panel, then destroys this button's parent panel.
 */
using UnityEngine;
using System.Collections;

public class AdClose : MonoBehaviour {

	void HitRoutine () {
		G.isPushHintAnswer = false;
		StartCoroutine(wait());
	}


	IEnumerator wait () {
		// check chip
		yield return StartCoroutine (TestServer.ins.Login ());


		GameObject clone = Instantiate(Resources.Load ("Prefabs/SelectHint")) as GameObject;
		clone.transform.position = new Vector3( 0, 0, -11 );

		Destroy(transform.parent.gameObject);
	}
}
