/*
 * Each frame shows full opacity while Japanese is selected and 30% alpha otherwise; a hit selects
 * Japanese.
 */
using UnityEngine;

public class ButtonJapanese : MonoBehaviour {
	void Update () {
		if (G.isJapanese) {
			GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		} else {
			GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.3f);
		}
		
	}
	
	void HitRoutine () {
		G.isJapanese = true;
	}
}
