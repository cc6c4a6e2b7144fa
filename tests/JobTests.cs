using System;
using System.IO;
using UnityEngine;
using Xunit;
using static GameMode.GameType;

// The game's state is static: the tests stay in this one class, which xunit runs one test at a time.
public class JobTests : IDisposable {

	static readonly string[] park = { "enter", "stop", "wait 0.1" };
	readonly string saves = Directory.CreateTempSubdirectory ().FullName;
	ParkingScene scene;

	public JobTests () {
		Application.persistentDataPath = saves;
	}

	public void Dispose () {
		Engine.ClearScene ();
		Directory.Delete (saves, true);
	}

	string Play (GameMode.GameType mode, int level, params string[] commands) {
		scene = ParkingScene.Build (mode, level);
		return Run (commands);
	}

	string Run (params string[] commands) {
		string status = scene.Status ();
		foreach (string command in commands) {
			status = scene.Run (command);
		}
		return status;
	}

	[Fact]
	public void ArrowsSteerAndTheWheelComesBack () {
		Assert.StartsWith ("steer -200 |", Play (Starter, 1, "left", "wait 0.5"));
		Assert.StartsWith ("steer 0 |", Run ("release", "wait 0.5"));
		Assert.StartsWith ("steer 200 |", Run ("right", "wait 0.5"));
		Assert.StartsWith ("steer 0 |", Run ("release", "wait 0.5"));
	}

	[Fact]
	public void CameraButtonSwitchesInsideAndBack () {
		Assert.Contains ("cam inside | orbit 0 | look (0 0 0 1) | interior on mirrorButton on mirrorUI on mirrorCam on", Play (Starter, 1, "cam", "mirror"));
		Assert.Contains ("cam outside | orbit 0 | look (0 0 0 1) | interior off mirrorButton off mirrorUI off mirrorCam off", Run ("cam"));
	}

	[Fact]
	public void DragOrbitsTheCameraUntilTheDragEnds () {
		// an x of 0 turns left
		Assert.Contains ("orbit 0.25 |", Play (Starter, 1, "drag 5", "drag 5", "drag 0"));
		Assert.Contains ("orbit 0 |", Run ("dragend"));
	}

	[Fact]
	public void LookButtonsTurnTheYawAndKeepThePitch () {
		Assert.Contains ("look (0.259 -0.042 0.011 0.965)", Play (Starter, 1, "lookleft", "lookleft"));
		Assert.Contains ("look (0.259 0.021 -0.006 0.966)", Run ("lookright", "lookright", "lookright"));
	}

	[Fact]
	public void StarterLevelCompletes () {
		Assert.Contains ("spot 0 (0 255 0) | blur on | menu complete | NO CRASH 100 / LEVEL BONUS 100 | money 200 | unlocked 2", Play (Starter, 1, park));
	}

	[Fact]
	public void CrashLevelCompletes () {
		Assert.Contains ("menu complete | NO CRASH 120 / LEVEL BONUS 100 | money 220 | unlocked 2", Play (Crash, 1, park));
	}

	[Fact]
	public void TimeLevelPaysTheTimeLeft () {
		Assert.Contains ("timer 0.666 |", Play (GameMode.GameType.Time, 1, "wait 10"));
		Assert.Contains ("menu complete | TIME BONUS 228 / LEVEL BONUS 100 | money 328 | unlocked 2", Run (park));
	}

	[Fact]
	public void MultiAreaLevelGoesThroughEverySpot () {
		Assert.Contains ("spot 1 (255 255 255) | blur off", Play (MultiArea, 1, park));
		Assert.Equal (new Color (0f, 1f, 0f), InstantiateManager.instance.finishMaterials [0].color);
		Assert.Contains ("spot 2 (255 255 255) | blur off", Run (park));
		Assert.Contains ("blur on | menu complete | MULTI BONUS 720 / LEVEL BONUS 100 | money 820 | unlocked 2", Run (park));
	}

	[Fact]
	public void ThirdHitCrashesTheCar () {
		Assert.Contains ("hits 2 X 2 crashed off", Play (Starter, 1, "left", "wait 0.1", "hit", "hit", "wait 0.1"));
		string crashed = Run ("hit", "wait 0.1");
		Assert.StartsWith ("steer 0 |", crashed);
		Assert.Contains ("hits 3 X 3 crashed on | spot 0 (255 255 255) | blur on | menu game over", crashed);
		// a crashed car counts no more hits
		Assert.Contains ("hits 3 X 3", Run ("hit"));
	}

	[Fact]
	public void ContinueAfterACrashClearsTheHits () {
		Assert.Contains ("hits 0 X 0 crashed off | spot 0 (255 255 255) | blur off | menu none", Play (Crash, 1, "hit", "hit", "hit", "wait 0.1", "continue", "wait 0.1"));
	}

	[Fact]
	public void ProgressIsSavedEncodedAndReadBackAtTheNextStart () {
		Play (Starter, 1, park);
		Assert.DoesNotContain ("playerMoney", File.ReadAllText (Path.Combine (saves, Constants.gameDataFile)));
		Engine.ClearScene ();
		Assert.Contains ("money 200 | unlocked 2", Play (Starter, 1));
		// a replayed level pays no level bonus and unlocks nothing
		Assert.Contains ("LEVEL BONUS 0 | money 300 | unlocked 2", Run (park));
	}

	[Fact]
	public void TimeRunsOutAndContinueGivesTwentySeconds () {
		Assert.Contains ("blur on | menu game over", Play (GameMode.GameType.Time, 1, "wait 30.1"));
		Assert.Contains ("timer 0.5 |", Run ("continue"));
		Assert.Contains ("blur off | menu none", Run ("wait 19.9"));
		Assert.Contains ("menu game over", Run ("wait 0.2"));
	}

	[Fact]
	public void OnlyACarAtRestWithBothEndsInTheSpotFinishes () {
		Assert.Contains ("menu none", Play (Starter, 1, "hit", "enter", "wait 0.1"));
		scene.back.SendMessage ("OnTriggerExit", scene.ActiveSpot ());
		Assert.Contains ("menu none", Run ("stop", "wait 0.1"));
		// and a hit costs the no-crash bonus
		Assert.Contains ("menu complete | NO CRASH 0 / LEVEL BONUS 100", Run (park));
	}

	[Theory]
	[InlineData (Starter, 10, 11)]
	[InlineData (Crash, 25, 26)]
	[InlineData (GameMode.GameType.Time, 25, 26)]
	[InlineData (MultiArea, 25, 26)]
	public void TheLastLevelOfAModeUnlocksTheNext (GameMode.GameType mode, int level, int unlocked) {
		string status = Play (mode, level, [.. park, .. park, .. park]);
		Assert.Contains ("menu complete", status);
		Assert.EndsWith ("unlocked " + unlocked, status);
	}

	[Fact]
	public void OnlyTheFirstGameManagerSurvives () {
		Play (Starter, 1);
		Assert.True (new GameObject ().AddComponent<GameManager> () == null);
		Assert.Contains ("money 200", Run (park));
	}
}
