/// <summary>
/// The steering value that the car's input reads: -200 is full left, 200 full right.
/// </summary>
public class Steering {

	public static float ClampedValue;
}
