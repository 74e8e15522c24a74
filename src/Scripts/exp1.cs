using UnityEngine;

public class exp1 : MonoBehaviour {
	public GameObject exp;
	public Sprite[] sprite = new Sprite[2];

	// Use this for initialization
	void Start () {
		// Index 0 is the Japanese sprite and 1 the English one.
		GetComponent<SpriteRenderer>().sprite = sprite[G.isJapanese?0:1];
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void HitRoutine () {
		// The next explanation page is placed at z -9.5.
		Instantiate (exp, new Vector3(0,0,-9.5f), Quaternion.identity);
		Destroy (gameObject);
	}

}
