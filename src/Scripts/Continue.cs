using UnityEngine;

public class Continue : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void HitRoutine () {
		// The stage drops by one before Loading runs, e.g. stage 5 becomes 4.
		G.stage--;
		Application.LoadLevel("Loading");
	}
}
