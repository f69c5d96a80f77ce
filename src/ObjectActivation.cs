/*
 * Shows, hides or flips the active state of a target GameObject, falling back to its own
 * GameObject when no target is assigned.
 */
using UnityEngine;

public class ObjectActivation : MonoBehaviour {
	[SerializeField]	GameObject	target;

	void Awake() {
		if (target == null) {
			target = gameObject;
		}
	}

	public void activate(bool _true) {
		if (target != null) {
			target.SetActive(_true);
		}
	}
	
	public void activateTrue() {
		activate(true);
	}
	
	public void activateFalse() {
		activate(false);
	}
	
	public void toggleActivation() {
		if (target != null) {
			// Flips activeSelf, the object's own flag, regardless of whether a parent keeps it
			// hidden.
			target.SetActive(!target.activeSelf);
		}
	}
}
