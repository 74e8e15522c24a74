/*
 * A hit shows the indicator for 2 seconds and shares a message with share_url_android through
 * Intent.Share. The message is the game-over text when G.isContinue is set and the completed text
 * otherwise, with %stage replaced by the stage number.
 */
using UnityEngine;

public class ResultShare : MonoBehaviour {
	public GameObject indicator;
	private GameObject clone;

	public string share_message_continue = "[ yokaicatch spot the difference game ] GameOver… Stage %stage";
	public string share_message_clear = "[ yokaicatch spot the difference game ] Stage %stage Completed!!";
	// Android share URL
	public string share_url_android = "https://itunes.apple.com/jp/app/tuo-chugemu-numbers-nanbazu/id900855631?mt=8";

	// iPhone share URL
	public string share_url_iphone = "https://itunes.apple.com/jp/app/tuo-chugemu-numbers-nanbazu/id900855631?mt=8";

	void HitRoutine () {
		clone = Instantiate (indicator) as GameObject;
		Destroy(clone, 2);

		int tmpStage = G.stage;
		// Caps the displayed stage at G.MAXSTAGE, so stage 31 with a maximum of 30 is shared as
		// 30.
		if (tmpStage > G.MAXSTAGE) {tmpStage = G.MAXSTAGE;}

		share_message_continue = share_message_continue.Replace ("%stage", "" + tmpStage);
		share_message_clear = share_message_clear.Replace ("%stage", "" + tmpStage);

		if (G.isContinue) {
			Intent.Share (share_message_continue, share_url_android);
		} else {
			Intent.Share (share_message_clear, share_url_android);
		}
	}
}
