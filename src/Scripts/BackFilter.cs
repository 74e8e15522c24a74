/*
 * Has an empty hit handler, so hits on this backdrop do nothing.
 */
using UnityEngine;

public class BackFilter : MonoBehaviour {

	void HitRoutine () {
	}
}
