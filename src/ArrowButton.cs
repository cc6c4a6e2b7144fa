using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Holding the button steers; letting go leaves the "2" flag set, so ArrowControl centres the wheel.
/// </summary>
public class ArrowButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public bool isLeft;

	public void OnPointerDown (PointerEventData eventData) {
		if (isLeft) {
			ArrowControl.left = true;
			ArrowControl.left2 = true;
		} else {
			ArrowControl.right = true;
			ArrowControl.right2 = true;
		}
	}

	public void OnPointerUp (PointerEventData eventData) {
		if (isLeft) {
			ArrowControl.left = false;
		} else {
			ArrowControl.right = false;
		}
	}
}
