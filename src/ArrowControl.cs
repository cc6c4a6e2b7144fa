/*
 * Moves the shared Steering.ClampedValue from static left/right flags: while one is set the value
 * moves 600 units per second toward -200 or 200, and left2/right2 let it ease back to zero after
 * release.
 */
using UnityEngine;

public class ArrowControl : MonoBehaviour {

	public static bool right;
	public static bool right2;	// used for turning effect
	public static bool left;
	public static bool left2;	// used for turning effect

	void Start () {
		right = false;
		left = false;
	}

	void Update(){

		// left
		if (left) {
			Steering.ClampedValue -= Time.deltaTime * 600;
			if (Steering.ClampedValue < -200f) {
				Steering.ClampedValue = -200f;
			}
		} else if (!left && left2) {
			Steering.ClampedValue += Time.deltaTime * 600;
			if (Steering.ClampedValue > 0f) {
				Steering.ClampedValue = 0f;
				left2 = false;
			}
		}

		// right
		if (right) {
			Steering.ClampedValue += Time.deltaTime * 600;
			if (Steering.ClampedValue > 200f) {
				Steering.ClampedValue = 200f;
			}
		} else if (!right && right2) {
			Steering.ClampedValue -= Time.deltaTime * 600;
			if (Steering.ClampedValue < 0f) {
				Steering.ClampedValue = 0f;
				right2 = false;
			}
		}
	}
}
