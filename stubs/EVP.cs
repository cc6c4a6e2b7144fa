// Stand-in for Edy's Vehicle Physics (EVP): what GameCam reads.
using UnityEngine;

namespace EVP {

	public class VehicleViewConfig : MonoBehaviour {
		public Transform lookAtPoint;
	}

	public class VehicleVisualEffects : MonoBehaviour {
		public static VehicleVisualEffects instance;
		public GameObject interior;

		void Awake () {
			instance = this;
		}
	}
}
