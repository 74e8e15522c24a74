using UnityEngine;

public class ButtonLoadGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Taps are ignored while the ad-showing flag is set.
	/// </summary>
	public void HitRoutine () {
		if (G.isAdmobShowing) {
			return;
		}

		G.isDestroyTitle = true;
		Application.LoadLevel ("Select");
	}
}
