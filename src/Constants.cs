public class Constants {

	public const string encodePassword = "parking-progress";
	public const string gameDataFile = "gameData";
}
