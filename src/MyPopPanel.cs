/// <summary>
/// A popup: handed to the phone's native alert, which calls back with the 0-based button index.
/// </summary>
public class MyPopPanel
{
	public static void CreatePanel(string title, string msg, string[] buttons, System.Action<int> cb)
	{
		AlertViewPlugin.showAlertView(title, msg, buttons, cb);
	}
}
