using UnityEngine;

/// <summary>
/// A trigger on the car, inside a finish spot while isColliding; each subclass T has its own isColliding.
/// </summary>
public class FinishTrigger<T> : MonoBehaviour {

	public static bool isColliding;

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Finish") {
			isColliding = true;
			// a new spot entered: the next stop may advance a multi-area level
			GameManager.instance.multiGoNext = true;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.tag == "Finish") {
			isColliding = false;
		}
	}
}
