/*
 * Hidden until the game starts. The first hit selects item 5, and a hit while item 5 is already
 * selected opens its popup at z -11.
 */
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
		if (G.itemSelect == 5) {
			Instantiate (pop, new Vector3 (0, 0, -11), Quaternion.identity);
		} else {
			G.itemSelect = 5;
		}
	}
}
