// Stand-in for AlertViewPlugin, the phone's native alert and text-entry dialog. It holds the open
// dialog, prints it, and calls the caller's callback when the host answers it (Answer).
using System;
using UnityEngine;

public static class AlertViewPlugin
{
	public delegate void EventType_IntString(int buttonIndex, string text);

	// "TITLE | MSG | [b0, b1]" of the open dialog, or null.
	public static string Current;
	static Action<int> alertCallback;
	static EventType_IntString editCallback;
	static string editDefault;

	public static void showAlertView(string title, string msg, string[] buttons, Action<int> cb)
	{
		Open(title, msg, buttons, "");
		alertCallback = cb;
	}

	public static void showEditView(string title, string msg, string defaultText, string[] buttons, EventType_IntString cb)
	{
		Open(title, msg, buttons, " | text: " + defaultText);
		editCallback = cb;
		editDefault = defaultText;
	}

	static void Open(string title, string msg, string[] buttons, string field)
	{
		Close();
		Current = title + " | " + msg + " | [" + string.Join(", ", buttons ?? new string[0]) + "]" + field;
		Debug.Log("[alert] " + Current);
	}

	internal static void Close()
	{
		Current = null;
		alertCallback = null;
		editCallback = null;
	}

	// The user presses button index (after typing text into the edit dialog).
	public static void Answer(int index, string text)
	{
		if (Current == null)
		{
			Debug.Log("[alert] no dialog open");
			return;
		}
		Action<int> a = alertCallback;
		EventType_IntString e = editCallback;
		string t = text ?? editDefault;
		Close();
		a?.Invoke(index);
		e?.Invoke(index, t);
	}
}
