using UnityEngine;

public class ButtonNewGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Ignored while the ad flag is set; otherwise the game restarts from stage 0.
	/// </summary>
	public void HitRoutine () {
		if (G.isAdmobShowing) {
			return;
		}
		G.stage = 0;
		G.isDestroyTitle = true;
		Application.LoadLevel ("Loading");
	}
}
