/*
 * Unless G.isAdmobShowing is set, a hit opens the store review URL held in reviewAndroidURL.
 */
using UnityEngine;

public class ResultReview : MonoBehaviour {
	public string reviewAndroidURL = "https://itunes.apple.com/jp/app/tuo-chugemu-numbers-nanbazu/id900855631?mt=8";
	public string reviewiPhoneURL = "https://itunes.apple.com/jp/app/tuo-chugemu-numbers-nanbazu/id900855631?mt=8";

	void HitRoutine () {
		if (G.isAdmobShowing) {
			return;
		}
		Application.OpenURL(reviewAndroidURL);
	}
}
