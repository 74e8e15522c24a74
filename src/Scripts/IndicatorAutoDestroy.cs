/*
 * Destroys itself after 5 seconds and moves to the main camera's z plus 0.5.
 */
using UnityEngine;

public class IndicatorAutoDestroy : MonoBehaviour {

	void Start () {
		Destroy(gameObject,5);

		Vector3 p = transform.position;
		p.z = Camera.main.transform.position.z + 0.5f;
		transform.position = p;
	}
}
