using UnityEngine;

public class AnsPage : MonoBehaviour {
	public GameObject ans;

	// Use this for initialization
	void Start () {
		G.isShowAnswer = true;
		G.isHint = true;
		// The sprite name comes from the stage, e.g. stage 3 loads "stage3".
		ans.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("stage"+G.stage);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void HitRoutine () {
		
	}
}
