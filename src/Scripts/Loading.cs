/*
 * Advances G.stage, then loads that stage's data file lines and GamePlay, or StageComplete once
 * past MAXSTAGE.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	void Start () {
		G.stage++;
		if (G.stage > G.MAXSTAGE) {
			Application.LoadLevel ("StageComplete");
			return;
		}
		G.wwwText = Resources.Load<TextAsset> ("data/stage" + G.stage).text.Replace ("\r", "").Split ('\n');
		Application.LoadLevel ("GamePlay");
	}
}
