/*
 * Picks the panel background by mode: window[0] in test mode, window[1] otherwise.
 */
using UnityEngine;

public class BGAdPage : MonoBehaviour {
	public Sprite[] window = new Sprite[2];

	// Use this for initialization
	void Start () {
		if (G.isTestMode) {
			GetComponent<SpriteRenderer>().sprite = window[0];		
		} else {
			GetComponent<SpriteRenderer>().sprite = window[1];		
		}
	}
		
}
