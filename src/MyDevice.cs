// The running device: an 800x480 Android screen, data under "Android480x800/".
public static class MyDevice
{
	public static DEVICETYPE Type = DEVICETYPE.Android480x800;
	public static string DevicePath = "Android480x800/";
	// Screen px to GM2 units (1 on this device).
	public static float Gui_Rate = 1f;
}
