using UnityEngine;

public class HintText : MonoBehaviour {
	public GUISkin skin;

	// Use this for initialization
	void Start () {
		// Hidden until the game starts. A tap clears the hint and pause locks and removes it.
		G.isShowHint = true;
		renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (G.isGameStart) {
			renderer.enabled = true;
		}
	}

	void HitRoutine () {
		G.isShowHint = false;
		G.isBackPause = false;
		G.isPushHintAnswer = false;
		Destroy (gameObject);

	}

}
