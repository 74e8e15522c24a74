/*
 * Removes itself when G.isAndroidAd is set. Otherwise, after a server login refreshes the chip
 * count, a balance of 10 or more opens the hint selection panel and closes the parent panel. A
 * lower balance shows the indicator for 3 seconds and then starts a purchase of item.
 */
using UnityEngine;
using System.Collections;

public class AdItem : MonoBehaviour {
	public GameObject indicator;
	private GameObject clone;
	public GameObject hint;
	public int item;

	// Use this for initialization
	void Start () {
		if (G.isAndroidAd) {
			Destroy (gameObject);
		}

		GetComponent<BoxCollider2D> ().enabled = true;
	}
	
	void HitRoutine () {
		// The collider is disabled while the check runs, so repeated hits cannot start overlapping
		// checks; it is re-enabled only on the low-balance path.
		GetComponent<BoxCollider2D> ().enabled = false;
		StartCoroutine (Wait ());
	}

	IEnumerator Wait () {
		// check chip
		yield return StartCoroutine (TestServer.ins.Login ());
		yield return new WaitForSeconds (0.5f);
		if (TestServer.ins.Chip >= 10) {
			G.isPushHintAnswer = false;
			GameObject clone2 = Instantiate (Resources.Load ("Prefabs/SelectHint")) as GameObject;
			clone2.transform.position = new Vector3 (0, 0, -11);
			Destroy (transform.parent.gameObject);
		} else {
			GetComponent<BoxCollider2D> ().enabled = true;
			clone = Instantiate (indicator, new Vector3 (0, 0, -10), Quaternion.identity) as GameObject;
			Destroy (clone, 3);
			yield return new WaitForSeconds (1);
			AppC.ins.Purchase (item);
		}
	}

}
