using UnityEngine;

public class exp2 : MonoBehaviour {
	public Sprite[] sprite = new Sprite[2]; 

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().sprite = sprite[G.isJapanese?0:1];
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void HitRoutine () {
		// Destroy is deferred, so the flag on the next line is still set.
		Destroy(gameObject);
		G.isExplained = true;

	}
}
