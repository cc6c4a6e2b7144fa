/*
 * Camera controls: SwitchCam toggles between two Cinemachine virtual cameras, MoveSpeed and
 * MoveEnd drive and stop orbit input on the first, and Left and Right turn the vehicle view's
 * look-at point in 2.5-degree steps.
 */
using UnityEngine;
using Cinemachine;
using EVP;

public class GameCam : MonoBehaviour {

	public VehicleViewConfig vehicleView;
	public CinemachineVirtualCamera[] vCam;
	public Camera mirrorCam;
	float yRot = 0f;
	float xRot = 30f;

	/// <summary>
	/// The current view is read from whether camera 0 is active; going to camera 1 shows the
	/// interior, mirror button and mirror camera, and going back also hides the mirror UI.
	/// </summary>
	public void SwitchCam(){
		if (vCam [0].gameObject.activeSelf) {
			vCam [0].gameObject.SetActive (false);
			vCam [1].gameObject.SetActive (true);
			VehicleVisualEffects.instance.interior.SetActive (true);
			GameUIManager.instance.mirrorButton.SetActive (true);
			mirrorCam.gameObject.SetActive (true);
		} else {
			vCam [1].gameObject.SetActive (false);
			vCam [0].gameObject.SetActive (true);
			VehicleVisualEffects.instance.interior.SetActive (false);
			GameUIManager.instance.mirrorButton.SetActive (false);
			GameUIManager.instance.mirrorUI.SetActive (false);
			mirrorCam.gameObject.SetActive (false);
		}
	}

	public void MoveSpeed(Vector2 vect){
		if (vect.x > 0f) {
			// Each call adds or subtracts 0.25, so repeated calls accumulate input until MoveEnd
			// zeroes it.
			vCam [0].GetCinemachineComponent<CinemachineOrbitalTransposer> ().m_XAxis.m_InputAxisValue += 0.25f;
		} else {
			vCam [0].GetCinemachineComponent<CinemachineOrbitalTransposer> ().m_XAxis.m_InputAxisValue -= 0.25f;
		}
	}

	public void MoveEnd(){
		vCam [0].GetCinemachineComponent<CinemachineOrbitalTransposer> ().m_XAxis.m_InputAxisValue = 0f;
	}

	public void Left(){
		// yRot accumulates without bound while the pitch stays fixed at xRot, 30 degrees.
		yRot -= 2.5f;
		vehicleView.lookAtPoint.transform.localRotation = Quaternion.Euler (xRot, yRot, 0f);
	}
	public void Right(){
		yRot += 2.5f;
		vehicleView.lookAtPoint.transform.localRotation = Quaternion.Euler (xRot, yRot, 0f);
	}
}
