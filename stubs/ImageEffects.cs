// Stand-in for Unity's standard image effects: the blur is a renderer effect, so being enabled is all there is.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {

	public class BlurOptimized : MonoBehaviour { }
}
