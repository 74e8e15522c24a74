using UnityEngine;

public class OpenIndooors : MonoBehaviour {
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		// Hides once the flag is false; nothing here shows it again.
		if (!G.isIndooorsShow) {
		renderer.enabled = false;}
	}
}
