using UnityEngine;

public class GoodApps : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Opens the app list in the external browser.
	/// </summary>
	void HitRoutine () {
		if (G.isTestMode) {
			Application.OpenURL("http://apps.example/app_link/app_list1.php");
		} else {
			Application.OpenURL("http://apps.example/app_link/app_list1.php");
		}
	}
}
