/*
 * Picks a random index from 0 to 3 that selects both the sound effect played and the background
 * sprite.
 */
using UnityEngine;

public class ContinueRandom : MonoBehaviour {
	public Sprite[] bg;

	// Use this for initialization
	void Start () {
		int r = Random.Range(0,4);
		SoundManager.Instance.StopSE();
		int[] bm = {34,38,22,36};
		SoundManager.Instance.PlaySE(bm[r]);
		GetComponent<SpriteRenderer>().sprite = bg[r];
	}
}
