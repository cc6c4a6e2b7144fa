using System;

// The start: builds the scene for MODE LEVEL, then runs one command a line from standard input.
ParkingScene scene = ParkingScene.Build (Enum.Parse<GameMode.GameType> (args [0]), int.Parse (args [1]));
Console.WriteLine (scene.Status ());
string line;
while ((line = Console.ReadLine ()) != null) {
	Console.WriteLine (scene.Run (line));
}
