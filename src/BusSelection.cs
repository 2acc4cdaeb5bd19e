/// <summary>
/// The vehicle chosen before the level, 1-based.
/// </summary>
public class BusSelection
{
	public static int vehcileNumber = 1;
}
