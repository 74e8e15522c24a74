/*
 * Ignores hits while G.isBackPause is set. Otherwise it sets that flag, so later hits are ignored
 * until another panel clears it, and opens the hint selection panel. Only type 0 fetches its
 * renderer in Start, and only type 0 flashes sp[1] for half a second.
 */
using UnityEngine;
using System.Collections;

public class Hint : MonoBehaviour {
	public int type;
	SpriteRenderer sr;
	public Sprite[] sp = new Sprite[2];

	// Use this for initialization
	void Start () {
		if (type == 0) {
			sr = GetComponent<SpriteRenderer>();
			sr.sprite = sp[0];
		}
	}
	
	void Update () {
	}

	void HitRoutine () {
		if (G.isBackPause) {
			return;
		}
		G.isBackPause = true;
		G.isPushHintAnswer = false;

		Instantiate (Resources.Load ("Prefabs/SelectHint"), new Vector3( 0, 0, -11), Quaternion.identity );

		if (type == 0) {
			StartCoroutine (wait ());
		}
	}

	IEnumerator wait () {
		sr.sprite = sp[1];
		yield return new WaitForSeconds(0.5f);
		sr.sprite = sp[0];
	}
}
