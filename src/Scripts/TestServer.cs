using UnityEngine;
using System.Collections;

// the player's chip account; the balance lasts in PlayerPrefs in place of the game's chip server
public class TestServer : MonoBehaviour {
	public static TestServer ins;
	public int Chip;
	public bool Loading;	//true while Login runs
	public int Res;			//0 while SubChip runs, 1 too few chips, 2 spent

	void Awake () {
		ins = this;
		DontDestroyOnLoad (gameObject);
		G.initFinishedPrefab++;
	}

	public IEnumerator Login () {
		Loading = true;
		yield return null;
		Chip = PlayerPrefs.GetInt ("chip");
		Loading = false;
	}

	public IEnumerator SubChip (int n) {
		Res = 0;
		yield return null;
		Chip = PlayerPrefs.GetInt ("chip");
		if (Chip < n) {
			Res = 1;
		} else {
			Chip -= n;
			PlayerPrefs.SetInt ("chip", Chip);
			Res = 2;
		}
	}
}
