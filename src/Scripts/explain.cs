using UnityEngine;

public class explain : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void HitRoutine () {
		// Clears the pause lock and removes this page.
		G.isBackPause = false;
		Destroy (gameObject);
	}	
}
