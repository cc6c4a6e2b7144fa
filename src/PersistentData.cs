using BayatGames.SaveGameFree;
using UnityEngine;

/// <summary>
/// The player's progress, read back in Awake from the save that GameManager.Save writes.
/// </summary>
public class PersistentData : MonoBehaviour {

	public static PersistentData instance;
	public int selectedLevel = 1;
	public int playerMoney;
	public int ownedCarIndex;
	public int unlockedStarter = 1;
	public int unlockedCrash = 1;
	public int unlockedTime = 1;
	public int unlockedMulti = 1;

	void Awake () {
		instance = this;
		SaveGame.Encode = true;
		SaveGame.EncodePassword = Constants.encodePassword;
		if (SaveGame.Exists (Constants.gameDataFile)) {
			GameData gameData = SaveGame.Load<GameData> (Constants.gameDataFile);
			ownedCarIndex = gameData.ownedCarIndex;
			playerMoney = gameData.playerMoney;
			unlockedStarter = gameData.unlockedStarter;
			unlockedCrash = gameData.unlockedCrash;
			unlockedTime = gameData.unlockedTime;
			unlockedMulti = gameData.unlockedMulti;
		}
	}
}
