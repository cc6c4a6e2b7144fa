/// <summary>
/// The mode chosen in the menu; the level scene plays it.
/// </summary>
public class GameMode {

	public enum GameType { Starter, Crash, Time, MultiArea }

	public static GameType gameType;
}
