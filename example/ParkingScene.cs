using System;
using System.Globalization;
using Cinemachine;
using EVP;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

// The engine's part: the parking scene as the scene file would hold it, and the player's commands delivered
// as the engine would deliver them.
public class ParkingScene {

	public Rigidbody car;
	public GameObject back;
	public GameManager gameManager;
	public GameCam gameCam;
	GameObject front;
	BlurOptimized blur;
	ArrowButton leftButton, rightButton, pressed;

	static GameObject Make (bool active) {
		GameObject gameObject = new GameObject ();
		gameObject.SetActive (active);
		return gameObject;
	}

	public static ParkingScene Build (GameMode.GameType mode, int selectedLevel) {
		ParkingScene scene = new ParkingScene ();
		GameMode.gameType = mode;
		new GameObject ().AddComponent<PersistentData> ().selectedLevel = selectedLevel;

		GameObject car = new GameObject ();
		scene.car = car.AddComponent<Rigidbody> ();
		car.AddComponent<CarHit> ();
		car.AddComponent<VehicleVisualEffects> ().interior = Make (false);
		VehicleViewConfig view = car.AddComponent<VehicleViewConfig> ();
		view.lookAtPoint = new GameObject ().AddComponent<Transform> ();
		scene.front = new GameObject ().AddComponent<TriggerFront> ().gameObject;
		scene.back = new GameObject ().AddComponent<TriggerBack> ().gameObject;

		GameUIManager ui = new GameObject ().AddComponent<GameUIManager> ();
		ui.mirrorButton = Make (false);
		ui.mirrorUI = Make (false);
		ui.crashUI = Make (false);
		ui.timerUI = Make (false);
		ui.crashX = new [] { Make (false), Make (false), Make (false) };
		ui.timerImg = new GameObject ().AddComponent<Image> ();
		ui.gameEndPanels = new [] { Make (false), Make (false) };
		ui.scoreTexts = new [] { new GameObject ().AddComponent<Text> (), new GameObject ().AddComponent<Text> () };

		GameObject controls = new GameObject ();
		controls.AddComponent<ArrowControl> ();
		scene.leftButton = new GameObject ().AddComponent<ArrowButton> ();
		scene.leftButton.isLeft = true;
		scene.rightButton = new GameObject ().AddComponent<ArrowButton> ();
		scene.gameCam = controls.AddComponent<GameCam> ();
		scene.gameCam.vehicleView = view;
		scene.gameCam.vCam = new [] { new GameObject ().AddComponent<CinemachineVirtualCamera> (), Make (false).AddComponent<CinemachineVirtualCamera> () };
		scene.gameCam.vCam [0].gameObject.AddComponent<CinemachineOrbitalTransposer> ();
		scene.gameCam.mirrorCam = Make (false).AddComponent<Camera> ();

		InstantiateManager level = new GameObject ().AddComponent<InstantiateManager> ();
		level.carRigidbody = scene.car;
		level.levelBonus = 100;
		level.levelTime = 30f;
		int spotCount = mode == GameMode.GameType.MultiArea ? 3 : 1;
		level.finishAreas = new GameObject [spotCount];
		level.finishMaterials = new Material [spotCount];
		for (int i = 0; i < spotCount; i++) {
			level.finishAreas [i] = Make (i == 0);
			level.finishAreas [i].tag = "Finish";
			level.finishAreas [i].AddComponent<Collider> ();
			level.finishMaterials [i] = new Material ();
		}

		scene.blur = new GameObject ().AddComponent<BlurOptimized> ();
		scene.blur.enabled = false;
		scene.gameManager = new GameObject ().AddComponent<GameManager> ();
		scene.gameManager.blur = scene.blur;
		Engine.RunFrame ();
		return scene;
	}

	// Runs one command and returns the status line, or a line saying the command is unknown.
	public string Run (string line) {
		string[] words = line.Trim ().Split (' ');
		float value = 0f;
		if (words.Length > 2 || words.Length == 2 && !float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out value)) {
			return "unknown command: " + line;
		}
		GameUIManager ui = GameUIManager.instance;
		switch (words [0]) {
		case "left":
		case "right":
			pressed = words [0] == "left" ? leftButton : rightButton;
			pressed.OnPointerDown (new PointerEventData ());
			break;
		case "release":
			pressed?.OnPointerUp (new PointerEventData ());
			break;
		case "wait":
			for (int frame = (int)MathF.Round (value * 60f); frame > 0; frame--) {
				Engine.RunFrame ();
			}
			break;
		case "cam":
			gameCam.SwitchCam ();
			break;
		case "mirror":
			// a hidden button can't be pressed
			if (ui.mirrorButton.activeSelf) {
				ui.mirrorUI.SetActive (true);
			}
			break;
		case "drag":
			gameCam.MoveSpeed (new Vector2 { x = value });
			break;
		case "dragend":
			gameCam.MoveEnd ();
			break;
		case "lookleft":
			gameCam.Left ();
			break;
		case "lookright":
			gameCam.Right ();
			break;
		case "enter":
			car.velocity = new Vector3 { z = 1f };
			Trigger ("OnTriggerEnter");
			break;
		case "stop":
			car.velocity = new Vector3 ();
			break;
		case "leave":
			Trigger ("OnTriggerExit");
			break;
		case "hit":
			car.gameObject.SendMessage ("OnCollisionEnter");
			break;
		case "continue":
			if (ui.gameEndPanels [0].activeSelf) {
				gameManager.GoOnFunction ();
			}
			break;
		default:
			return "unknown command: " + line;
		}
		return Status ();
	}

	public Collider ActiveSpot () {
		return Array.Find (InstantiateManager.instance.finishAreas, area => area.activeSelf).GetComponent<Collider> ();
	}

	void Trigger (string message) {
		front.SendMessage (message, ActiveSpot ());
		back.SendMessage (message, ActiveSpot ());
	}

	static string On (GameObject shown) {
		return shown.activeSelf ? "on" : "off";
	}

	public string Status () {
		GameUIManager ui = GameUIManager.instance;
		PersistentData data = PersistentData.instance;
		Quaternion look = gameCam.vehicleView.lookAtPoint.localRotation;
		int spot = Array.IndexOf (InstantiateManager.instance.finishAreas, ActiveSpot ().gameObject);
		Color color = InstantiateManager.instance.finishMaterials [spot].color;
		int marks = ui.crashUI.activeSelf ? Array.FindAll (ui.crashX, mark => mark.activeSelf).Length : 0;
		string menu = ui.gameEndPanels [0].activeSelf ? "game over" : ui.gameEndPanels [1].activeSelf ? "complete" : "none";
		int[] unlocked = { data.unlockedStarter, data.unlockedCrash, data.unlockedTime, data.unlockedMulti };
		return FormattableString.Invariant ($"steer {Steering.ClampedValue:0.#} | cam {(gameCam.vCam [0].gameObject.activeSelf ? "outside" : "inside")} | orbit {gameCam.vCam [0].GetCinemachineComponent<CinemachineOrbitalTransposer> ().m_XAxis.m_InputAxisValue:0.##} | look ({look.x:0.###} {look.y:0.###} {look.z:0.###} {look.w:0.###}) | interior {On (VehicleVisualEffects.instance.interior)} mirrorButton {On (ui.mirrorButton)} mirrorUI {On (ui.mirrorUI)} mirrorCam {On (gameCam.mirrorCam.gameObject)} | timer {ui.timerImg.fillAmount:0.###} | hits {gameManager.carHitCount} X {marks} crashed {(gameManager.isCarCrashed ? "on" : "off")} | spot {spot} ({color.r * 255f:0} {color.g * 255f:0} {color.b * 255f:0}) | blur {(blur.enabled ? "on" : "off")} | menu {menu} | {ui.scoreTexts [0].text} / {ui.scoreTexts [1].text} | money {data.playerMoney} | unlocked {unlocked [(int)GameMode.gameType]}");
	}
}
