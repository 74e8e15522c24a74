/*
 * Each frame dims this button to 30% alpha while Japanese is selected; a hit selects English.
 */
using UnityEngine;

public class ButtonEnglish : MonoBehaviour {

	void Update () {
		if (G.isJapanese) {
			GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.3f);
		} else {
			GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		
	}

	void HitRoutine () {
		G.isJapanese = false;
	}
}
