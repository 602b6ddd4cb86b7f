/*
 * Destroys the whole GameObject as soon as it is disabled or deactivated.
 */
using UnityEngine;

public class OnDisableDestroy : MonoBehaviour {

	void OnDisable () {
		Destroy(gameObject);
	}
}
