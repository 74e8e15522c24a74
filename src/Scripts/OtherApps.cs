/*
 * Ignores hits while G.isBackPause, G.isResult or G.isContinue is set. Otherwise it flashes sp[1]
 * for 0.2 seconds before restoring sp[0], and opens a fixed app list URL in the browser.
 */
using UnityEngine;
using System.Collections;

public class OtherApps : MonoBehaviour {
	SpriteRenderer sr;
	public Sprite[] sp = new Sprite[2];
	
	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void HitRoutine () {
		if (G.isBackPause || G.isResult || G.isContinue) {
			return;
		}
		
		StartCoroutine (wait ());
		Application.OpenURL("http://apps.example/app_link/app_list1.php");
	}
	
	IEnumerator wait () {
		sr.sprite = sp [1];
		yield return new WaitForSeconds (0.2f);
		sr.sprite = sp [0];
	}
}
