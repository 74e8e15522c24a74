/*
 * In test mode a hit opens a fixed app list URL; otherwise it shows the promotion wall through
 * APUnityPlugin in portrait.
 */
using UnityEngine;

public class InDooors : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void Update () {
		
	}

	void HitRoutine () {
		if (G.isTestMode) {
			Application.OpenURL("http://apps.example/app_link/app_list1.php");
		} else {
			APUnityPlugin.ShowAppliPromotionWall("UIInterfaceOrientationPortrait", false, true);
		}
	}
}
