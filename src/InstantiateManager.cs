using UnityEngine;

/// <summary>
/// The level as the scene sets it; of its finish spots only the active one is shown.
/// </summary>
public class InstantiateManager : MonoBehaviour {

	public static InstantiateManager instance;
	public Rigidbody carRigidbody;
	public int levelBonus;
	public float levelTime;
	public GameObject[] finishAreas;
	public Material[] finishMaterials;
	int finishIndex;

	void Awake () {
		instance = this;
	}

	public bool CheckFinish () {
		return TriggerFront.isColliding && TriggerBack.isColliding;
	}

	public void SetMaterialColor (int r, int g, int b) {
		finishMaterials [finishIndex].color = new Color (r / 255f, g / 255f, b / 255f);
	}

	public int MultiFinishCount () {
		return finishAreas.Length;
	}

	public void GoNextFinish (int index) {
		finishAreas [index - 1].SetActive (false);
		finishAreas [index].SetActive (true);
		finishIndex = index;
		// a hidden collider sends no exit
		TriggerFront.isColliding = false;
		TriggerBack.isColliding = false;
	}
}
