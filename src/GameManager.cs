/*
 * Runs one parking level as a singleton: Start picks the game mode and builds a multicast delegate
 * of finish check, timer and game-over test, which Update invokes each frame while updateControl
 * is true. A finish needs the car touching a parking trigger, nearly stopped, and
 * InstantiateManager.CheckFinish true; it then pays bonuses into PersistentData, raises the mode's
 * unlock counter and saves. A crash or time-up opens the fail menu, and GoOnFunction resumes play.
 */
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class GameManager : MonoBehaviour {

	public static GameManager instance;
	public BlurOptimized blur;
	[HideInInspector] public bool isCarCrashed = false;
	[HideInInspector] public int carHitCount = 0;
	bool isTimeUp = false;
	private GameData gameData;
	Rigidbody carRigidbody;
	int levelBonus = 0;
	int nonCrashBonus = 0;
	int timeBonus = 0;
	int multiBonus = 0;
	float elapsedTime = 0f;
	/// <summary>
	/// Gates advancing to the next multi-area spot; it is cleared on each advance, and this class
	/// sets it true only in Start.
	/// </summary>
	[HideInInspector] public bool multiGoNext = true;
	int lastFinishIndex = 0;
	int currentFinishIndex = 0;
	float timer = 0f;
	private Image timerImg;
	delegate void LevelTypeDelegate();
	LevelTypeDelegate levelTypeDelegate;
	/// <summary>
	/// False stops the per-frame delegate; set false on finish, fail or time-up, and true again in
	/// Start and GoOnFunction.
	/// </summary>
	bool updateControl = true;

	/// <summary>
	/// The first instance wins; any later copy destroys its whole GameObject.
	/// </summary>
	void Awake(){
		if (instance == null) {
			instance = this;
		} else {
			Destroy(this.gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		updateControl = true;
		isCarCrashed = false;
		isTimeUp = false;
		multiGoNext = true;
		carHitCount = 0;
		nonCrashBonus = 0;
		timeBonus = 0;
		multiBonus = 0;
		elapsedTime = 0;
		carRigidbody = InstantiateManager.instance.carRigidbody;
		levelBonus = InstantiateManager.instance.levelBonus;
		// The trigger flags are static and outlive a scene, so they are cleared to avoid a stale
		// collision counting as parked.
		TriggerBack.isColliding = false;
		TriggerFront.isColliding = false;
		// Handlers run in the order added each frame: finish check, then StartTime in Time mode,
		// then GameOver.
		switch (GameMode.gameType) {
		case GameMode.GameType.Starter:
			InitStarterMode ();
			levelTypeDelegate += CheckFinishStarter;
			levelTypeDelegate += GameOver;
			break;
		case GameMode.GameType.Crash:
			InitCrashMode ();
			levelTypeDelegate += CheckFinishCrash;
			levelTypeDelegate += GameOver;
			break;
		case GameMode.GameType.Time:
			InitTimeMode ();
			levelTypeDelegate += CheckFinishTime;
			levelTypeDelegate += StartTime;
			levelTypeDelegate += GameOver;
			break;
		case GameMode.GameType.MultiArea:
			InitMultiMode ();
			levelTypeDelegate += CheckFinishMulti;
			levelTypeDelegate += GameOver;
			break;
		}
	}

	/// <summary>
	/// Removing a handler that was never added leaves the delegate unchanged, so all six removals
	/// are harmless for any mode.
	/// </summary>
	void OnDisable(){
		if (levelTypeDelegate != null) {
			levelTypeDelegate -= StartTime;
			levelTypeDelegate -= GameOver;
			levelTypeDelegate -= CheckFinishStarter;
			levelTypeDelegate -= CheckFinishCrash;
			levelTypeDelegate -= CheckFinishTime;
			levelTypeDelegate -= CheckFinishMulti;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (updateControl && levelTypeDelegate != null) {
			levelTypeDelegate ();
		}
	}

	public void GoOnFunction(){
		FadeOut ();
		updateControl = true;
		switch (GameMode.gameType) {
		case GameMode.GameType.Starter:
			isCarCrashed = false;
			carHitCount = 0;
			GameUIManager.instance.ShowGameEndMenuResume ();
			GameUIManager.instance.crashX [0].SetActive (false);
			GameUIManager.instance.crashX [1].SetActive (false);
			GameUIManager.instance.crashX [2].SetActive (false);
			break;
		case GameMode.GameType.Crash:
			isCarCrashed = false;
			carHitCount = 0;
			GameUIManager.instance.ShowGameEndMenuResume ();
			GameUIManager.instance.crashX [0].SetActive (false);
			GameUIManager.instance.crashX [1].SetActive (false);
			GameUIManager.instance.crashX [2].SetActive (false);
			break;
		case GameMode.GameType.Time:
			// Time-up sets timer to 0, so this grants 40 seconds; the bar then drains from 0.5 at
			// 1/40 per second, giving 20 seconds.
			if (timer < 1f) {
				timer = 40f;
			}
			elapsedTime = 0f;
			timerImg.fillAmount = 0.5f;
			isCarCrashed = false;
			carHitCount = 0;
			isTimeUp = false;
			GameUIManager.instance.ShowGameEndMenuResume ();
			break;
		case GameMode.GameType.MultiArea:
			isCarCrashed = false;
			carHitCount = 0;
			GameUIManager.instance.ShowGameEndMenuResume ();
			break;
		}
	}

	/// <summary>
	/// Passes 1 to ShowGameEndMenu for failure, where the finish checks pass 2.
	/// </summary>
	private void GameOver(){
		if (isCarCrashed || isTimeUp) {
			FadeIn ();
			GameUIManager.instance.ShowGameEndMenu (1);
			GameUIManager.instance.ResetCarInput ();
			updateControl = false;
		}
	}

	private void CheckFinishStarter(){
		// if car is colliding with parking area
		if (TriggerFront.isColliding || TriggerBack.isColliding) {
			
			// Below 0.01 the car counts as stopped; this and CheckFinish must both hold in the
			// same frame.
			if (carRigidbody.velocity.magnitude < 0.01f && InstantiateManager.instance.CheckFinish ()) {
				InstantiateManager.instance.SetMaterialColor (0, 255, 0);
				// succesful
				FadeIn ();
				// Only a run with no hits earns the no-crash bonus, 100 per level number, so level
				// 4 gives 400; otherwise it stays 0 from Start.
				if (carHitCount < 1) {
					nonCrashBonus = 100 * PersistentData.instance.selectedLevel;
				}
				GameUIManager.instance.ShowGameEndMenu (2);
				GameUIManager.instance.ResetCarInput ();
				GameUIManager.instance.SetScores ("NO CRASH ", "LEVEL BONUS ", nonCrashBonus, levelBonus);
				PersistentData.instance.playerMoney += nonCrashBonus + levelBonus;
				// Level 10 sets the counter straight to 11; other levels raise it only when the
				// highest unlocked level is beaten, so replays never raise it.
				if (PersistentData.instance.selectedLevel == 10) {
					PersistentData.instance.unlockedStarter = PersistentData.instance.selectedLevel + 1;
				} else if (PersistentData.instance.selectedLevel == PersistentData.instance.unlockedStarter) {
					PersistentData.instance.unlockedStarter++;
				} 
				Save ();
				updateControl = false;
			}
		}
	}

	/// <summary>
	/// Same flow as the starter check, but a clean run pays 120 per level and level 25 sets the
	/// counter directly.
	/// </summary>
	private void CheckFinishCrash(){
		// if car is colliding with parking area
		if (TriggerFront.isColliding || TriggerBack.isColliding) {

			if (carRigidbody.velocity.magnitude < 0.01f && InstantiateManager.instance.CheckFinish ()) {
				InstantiateManager.instance.SetMaterialColor (0, 255, 0);
				// succesful
				FadeIn ();
				if (carHitCount < 1) {
					nonCrashBonus = 120 * PersistentData.instance.selectedLevel;
				}
				GameUIManager.instance.ShowGameEndMenu (2);
				GameUIManager.instance.ResetCarInput ();
				GameUIManager.instance.SetScores ("NO CRASH ", "LEVEL BONUS ", nonCrashBonus, levelBonus);
				PersistentData.instance.playerMoney += nonCrashBonus + levelBonus;
				if (PersistentData.instance.selectedLevel == 25) {
					PersistentData.instance.unlockedCrash = PersistentData.instance.selectedLevel + 1;
				} else if (PersistentData.instance.selectedLevel == PersistentData.instance.unlockedCrash) {
					PersistentData.instance.unlockedCrash++;
				} 
				Save ();
				updateControl = false;
			}
		}
	}

	private void CheckFinishTime(){
		// if car is colliding with parking area
		if (TriggerFront.isColliding || TriggerBack.isColliding) {

			if (carRigidbody.velocity.magnitude < 0.01f && InstantiateManager.instance.CheckFinish ()) {
				InstantiateManager.instance.SetMaterialColor (0, 255, 0);
				// succesful
				FadeIn ();
				// The cast truncates before multiplying: timer 60 and elapsed 22.7 give 37 × 12 =
				// 444.
				timeBonus = (int)(timer - elapsedTime) * 12;
				GameUIManager.instance.ShowGameEndMenu (2);
				GameUIManager.instance.ResetCarInput ();
				GameUIManager.instance.SetScores ("TIME BONUS ", "LEVEL BONUS ", timeBonus, levelBonus);
				PersistentData.instance.playerMoney += timeBonus + levelBonus;
				if (PersistentData.instance.selectedLevel == 25) {
					PersistentData.instance.unlockedTime = PersistentData.instance.selectedLevel + 1;
				} else if (PersistentData.instance.selectedLevel == PersistentData.instance.unlockedTime) {
					PersistentData.instance.unlockedTime++;
				} 
				Save ();
				updateControl = false;
			}
		}
	}

	private void CheckFinishMulti(){
		// if car is colliding with parking area
		if (TriggerFront.isColliding || TriggerBack.isColliding) {
			if (carRigidbody.velocity.magnitude < 0.01f && InstantiateManager.instance.CheckFinish ()) {
				// Indices run from 0 to lastFinishIndex; each intermediate stop advances the index
				// and has InstantiateManager move to the next spot.
				if (currentFinishIndex < lastFinishIndex && multiGoNext) {
					InstantiateManager.instance.SetMaterialColor (0, 255, 0);
					// colliding with finish area, not last finish area
					multiGoNext = false;
					currentFinishIndex++;
					Debug.Log ("not last, go on parking, finish index: " + currentFinishIndex+ "finish count: "+lastFinishIndex);
					InstantiateManager.instance.GoNextFinish (currentFinishIndex);
				} else {
					// succesful
					FadeIn ();
					// lastFinishIndex is the spot count minus one, so three spots give 3 × 240 = 720.
					multiBonus =  (lastFinishIndex + 1) * 240;
					GameUIManager.instance.ShowGameEndMenu (2);
					GameUIManager.instance.ResetCarInput ();
					GameUIManager.instance.SetScores ("MULTI BONUS ", "LEVEL BONUS ", multiBonus, levelBonus);
					PersistentData.instance.playerMoney += multiBonus + levelBonus;
					if (PersistentData.instance.selectedLevel == 25) {
						PersistentData.instance.unlockedMulti = PersistentData.instance.selectedLevel + 1;
					} else if (PersistentData.instance.selectedLevel == PersistentData.instance.unlockedMulti) {
						PersistentData.instance.unlockedMulti++;
					} 
					Save ();
					updateControl = false;
				}
			}
		}
	}

	/// <summary>
	/// The bar drains by 1/timer per second, so a full bar of 1 empties in timer seconds, e.g. 60
	/// for timer 60, while elapsedTime tracks the same span.
	/// </summary>
	private void StartTime(){

		if (timer > 0f && timerImg) {
			timerImg.fillAmount -= (1.0f / timer) * Time.deltaTime;
			elapsedTime += Time.deltaTime;
		}
		if  (timerImg.fillAmount <= 0f) {
			timer = 0f;
			isTimeUp = true;
			updateControl = false;
		}
	}

	/// <summary>
	/// Replaying a level below the unlock counter earns no level bonus.
	/// </summary>
	private void InitStarterMode(){
		GameUIManager.instance.crashUI.SetActive (true);
		if (PersistentData.instance.selectedLevel < PersistentData.instance.unlockedStarter) {
			levelBonus = 0;
		}
	}

	private void InitCrashMode(){
		GameUIManager.instance.crashUI.SetActive (true);
		if (PersistentData.instance.selectedLevel < PersistentData.instance.unlockedCrash) {
			levelBonus = 0;
		}
	}

	private void InitTimeMode(){
		timer = InstantiateManager.instance.levelTime;
		GameUIManager.instance.timerUI.SetActive (true);
		GameUIManager.instance.crashUI.SetActive (false);
		timerImg = GameUIManager.instance.timerImg;
		if (PersistentData.instance.selectedLevel < PersistentData.instance.unlockedTime) {
			levelBonus = 0;
		}
	}

	private void InitMultiMode(){
		// MultiFinishCount of 3 gives lastFinishIndex 2, so spots 0 and 1 are intermediate.
		lastFinishIndex = InstantiateManager.instance.MultiFinishCount ()-1;
		currentFinishIndex = 0;
		if (PersistentData.instance.selectedLevel < PersistentData.instance.unlockedMulti) {
			levelBonus = 0;
		}
	}

	public void FadeIn(){
		blur.enabled = true;
	}

	public void FadeOut(){
		blur.enabled = false;
	}

	/// <summary>
	/// Writes an encoded snapshot of PersistentData; the car index and unlock counters are cast to
	/// byte, so values above 255 wrap.
	/// </summary>
	public void Save(){
		SaveGame.Encode = true;
		SaveGame.EncodePassword = Constants.encodePassword;
		gameData = new GameData ();
		gameData.ownedCarIndex = (byte)PersistentData.instance.ownedCarIndex;
		gameData.playerMoney = PersistentData.instance.playerMoney;
		gameData.unlockedStarter = (byte)PersistentData.instance.unlockedStarter;
		gameData.unlockedCrash = (byte)PersistentData.instance.unlockedCrash;
		gameData.unlockedTime = (byte)PersistentData.instance.unlockedTime;
		gameData.unlockedMulti = (byte)PersistentData.instance.unlockedMulti;
		SaveGame.Save<GameData>  (Constants.gameDataFile, gameData);
	}
}
