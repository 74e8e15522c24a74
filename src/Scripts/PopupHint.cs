/*
 * Hidden until the game starts. A hit, unless pause, result or continue is active, shows a select
 * dialog and waits for its callback. When the callback reports false, it records the chip count,
 * logs in again and reports the absolute change as the number of souls that helped.
 */
using UnityEngine;
using System.Collections;

public class PopupHint : MonoBehaviour {
	// Use this for initialization
	void Start () {
		renderer.enabled = false;
	}

	// Update is called once per frame
	void Update () {
		if (G.isGameStart) {
			renderer.enabled = true;
		}
	}

	void HitRoutine () {
		if (G.isBackPause || G.isResult || G.isContinue) {
			return;
		}
		StartCoroutine (Wait ());
	}

	IEnumerator Wait () {
		// 0 means no answer yet, 1 a true result and 2 a false one; the callback writes this value
		// and the loop below polls it once per frame.
		int selected = 0;
		DialogManager.Instance.SetLabel ("no", "yes", "close");		
		DialogManager.Instance.ShowSelectDialog(
			"Call Souls by chant?\n迷えるSoulを呼び寄せる",
			delegate(bool isRes) {
				if(isRes){
					selected = 1;
				} else {
					selected = 2;
				}			
			}
		);
		while (selected == 0) {
			yield return null;
		}
		if (selected == 2) {
			int old = TestServer.ins.Chip;
			yield return new WaitForSeconds(0.5f);
			yield return StartCoroutine (TestServer.ins.Login ());
			// Waits until the login reports it has finished loading, so Chip holds the refreshed
			// balance.
			while(TestServer.ins.Loading){
				yield return null;
			}
			int current = TestServer.ins.Chip;
			Debug.Log ("currenct and old : " + current + "," + old);
			if (current == old) {
				DialogManager.Instance.ShowSubmitDialog(
					"Any soul doesn't help you\n力になってくれるSoulはいないようだ",
					delegate(bool isRes){
					}
				);
			} else {
				// Uses the absolute difference, so a drop from 12 to 9 also reports 3 souls.
				int souls = Mathf.Abs(current-old);
				DialogManager.Instance.ShowSubmitDialog(
					souls + " souls bring you help\n" + souls + " soulが力を貸してくれた",
					delegate(bool isRes){
					}
				);
			}
		}
	}
}
