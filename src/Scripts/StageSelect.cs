/*
 * Resets the sprite to sp[0] on every frame. A hit, unless pause, result or continue is active,
 * starts the pressed flash and loads the Select scene.
 */
using UnityEngine;
using System.Collections;

public class StageSelect : MonoBehaviour {
	SpriteRenderer sr;
	public Sprite[] sp = new Sprite[2];

	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer> ();
	}

	// Update is called once per frame
	void Update () {	
		sr.sprite = sp [0];
	}

	void HitRoutine () {
		if (G.isBackPause || G.isResult || G.isContinue) {
			return;
		}

		StartCoroutine (wait ());
		Application.LoadLevel ("Select");
	}

	IEnumerator wait () {
		sr.sprite = sp [1];
		yield return new WaitForSeconds (0.2f);
		sr.sprite = sp [0];
	}
}
