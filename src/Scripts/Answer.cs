/*
 * G.isPushHintAnswer blocks re-entry while a request runs. A hit requests a 10-chip deduction and
 * polls until TestServer.ins.Res is non-zero; a result of 1 opens SelectFree, any other opens
 * ShowAnswer, then the parent panel is destroyed.
 */
using UnityEngine;
using System.Collections;

public class Answer : MonoBehaviour {
	string[] list  = { "ShowAnswer", "SelectFree", "SelectPurchase" };

	void HitRoutine () {
		if (G.isPushHintAnswer) {
			return;
		}
		G.isPushHintAnswer = true;
		StartCoroutine(wait());
	}

	IEnumerator wait () {
		yield return StartCoroutine (TestServer.ins.SubChip(10));
		while (TestServer.ins.Res == 0){
			yield return null;
		}
		int page = 0;
		if (TestServer.ins.Res == 1){
			page = 1;
		}
		GameObject clone = Instantiate(Resources.Load ("Prefabs/" + list[page])) as GameObject;
		clone.transform.position = new Vector3( 0, 0, -40 );
		
		Destroy(transform.parent.gameObject);
	}
}
