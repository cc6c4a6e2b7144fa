using UnityEngine;

/// <summary>
/// On the car: each hit shows the next X mark, and the third crashes the car, which counts no more.
/// </summary>
public class CarHit : MonoBehaviour {

	void OnCollisionEnter () {
		GameManager manager = GameManager.instance;
		if (manager.isCarCrashed) {
			return;
		}
		manager.carHitCount++;
		GameUIManager.instance.crashX [manager.carHitCount - 1].SetActive (true);
		if (manager.carHitCount == 3) {
			manager.isCarCrashed = true;
		}
	}
}
