using UnityEngine;

public class ButtonItem5 : MonoBehaviour {

	public GameObject pop;

	// Use this for initialization
	void Start () {
		renderer.enabled = false;
	}
	
	void Update () {
		if (G.isGameStart) {
			renderer.enabled = true;
		}
	}
	
	void HitRoutine () {

	}
}
