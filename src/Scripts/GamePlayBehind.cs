/*
 * Hides every child tagged StageButton at start and reactivates them on each frame once
 * G.isGameStart is set.
 */
using UnityEngine;

public class GamePlayBehind : MonoBehaviour {

	// Use this for initialization
	void Start () {
		foreach (Transform c in transform) {
			if (c.tag == "StageButton") {
				c.gameObject.SetActive(false);
			}
		}
	}

	void Update (){
		if (G.isGameStart) {
			foreach (Transform c in transform) {
				if (c.tag == "StageButton") {
					c.gameObject.SetActive(true);
				}
			}
		}
	}

}
