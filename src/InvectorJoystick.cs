/// <summary>
/// Whether the on-screen joystick moves the player.
/// </summary>
public class InvectorJoystick
{
	public static bool AllowJoyStickInput = true;
}
