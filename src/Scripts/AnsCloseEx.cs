using UnityEngine;

public class AnsCloseEx : MonoBehaviour {
	public GameObject exp;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void HitRoutine () {
		G.isBackPause = false;
		G.isExplain = false;
		// Stage 1 chains into a second explanation page; other stages mark the explanation as
		// done.
		if (G.stage == 1) {
			Instantiate (exp, new Vector3 (0, 0, -9.5f), Quaternion.identity);
		} else {
			G.isExplained = true;
		}
		Destroy (GameObject.Find ("ExPage(Clone)"));
	}
}
