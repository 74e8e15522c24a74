/*
 * Loads the sprite named common plus popItem[G.itemSelect], so item 2 gives common561, then resets
 * the selection to 0.
 */
using UnityEngine;

public class PopupItemShow : MonoBehaviour {
	public int[] popItem = new int[] {0,608,561,631,630,624}; 

	void Start () {
		GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("common" + popItem [G.itemSelect]);
		G.itemSelect = 0;
	}
}
