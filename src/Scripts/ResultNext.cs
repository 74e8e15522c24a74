/*
 * Unless an ad is showing, a hit sets G.isResult and loads the Loading scene.
 */
using UnityEngine;

public class ResultNext : MonoBehaviour {

	void Start () {

	}

	void Update () {
		
	}

	void HitRoutine () {
		if (G.isAdmobShowing) {
			return;
		}
		G.isResult = true;
		Application.LoadLevel("Loading");
	}
}
