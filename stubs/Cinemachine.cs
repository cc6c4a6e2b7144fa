// Stand-in for Cinemachine: what GameCam calls; nothing is rendered, and the body sits on the camera's object.
using UnityEngine;

namespace Cinemachine {

	public struct AxisState {
		public float m_InputAxisValue;
	}

	public class CinemachineOrbitalTransposer : MonoBehaviour {
		public AxisState m_XAxis;
	}

	public class CinemachineVirtualCamera : MonoBehaviour {

		public T GetCinemachineComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}
}
