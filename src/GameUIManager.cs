using UnityEngine;
using UnityEngine.UI;

public class GameUIManager : MonoBehaviour {

	public static GameUIManager instance;
	public GameObject mirrorButton;
	public GameObject mirrorUI;
	public GameObject crashUI;
	public GameObject timerUI;
	public GameObject[] crashX;
	public Image timerImg;
	public GameObject[] gameEndPanels;	// 1 game over, 2 level complete
	public Text[] scoreTexts;

	void Awake () {
		instance = this;
	}

	public void ShowGameEndMenu (int panel) {
		gameEndPanels [panel - 1].SetActive (true);
	}

	public void ShowGameEndMenuResume () {
		gameEndPanels [0].SetActive (false);
	}

	public void ResetCarInput () {
		ArrowControl.left = false;
		ArrowControl.left2 = false;
		ArrowControl.right = false;
		ArrowControl.right2 = false;
		Steering.ClampedValue = 0f;
	}

	public void SetScores (string firstLabel, string secondLabel, int firstScore, int secondScore) {
		scoreTexts [0].text = firstLabel + firstScore;
		scoreTexts [1].text = secondLabel + secondScore;
	}
}
