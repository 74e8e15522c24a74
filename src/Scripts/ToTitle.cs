using UnityEngine;

public class ToTitle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void Update () {
		
	}

	void HitRoutine () {
		// Loads Title without resetting any flags.
		Application.LoadLevel("Title");
	}
}
