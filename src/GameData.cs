// The saved progress: GameManager.Save writes it, PersistentData reads it back.
[System.Serializable]
public class GameData {

	public byte ownedCarIndex;
	public int playerMoney;
	public byte unlockedStarter;
	public byte unlockedCrash;
	public byte unlockedTime;
	public byte unlockedMulti;
}
