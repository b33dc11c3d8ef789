// The host: the example that plays the Unity player's part for this game and no more. It builds
// the scene each LoadLevel names (Scenes), runs the frame loop of the engine stand-in and reads
// commands one a line from standard input or from the file named on the command line. Nothing is
// drawn: `screen` prints what the renderer would show.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	// Frames each input command runs, enough for a touch, a scene load and the new scene's Start.
	const int STEP = 3;

	public static TextWriter Out = Console.Out;

	public static int Main(string[] args)
	{
		string prefs = "game.prefs";
		string script = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else script = args[i];
		}
		TextReader input = script != null ? File.OpenText(script) : Console.In;
		Start(prefs);
		string line;
		while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
			Run(line);
		return 0;
	}

	// The Unity player's start: the first scene of the build is the logo scene.
	public static void Start(string prefs)
	{
		PlayerPrefs.FilePath = prefs;
		EngineHost.SceneBuilder = Scenes.Build;
		EngineHost.LoadScene("Scene_Logo");
	}

	public static void Run(string line)
	{
		string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		Out.WriteLine("> " + line.Trim());
		switch (w[0])
		{
		case "frames": EngineHost.Frames(int.Parse(w[1])); break;
		case "wait": EngineHost.Frames((int)(float.Parse(w[1], CultureInfo.InvariantCulture) * 60)); break;
		case "touch": Finger(Point(w), TouchPhase.Began); break;
		case "move": Finger(Point(w), TouchPhase.Moved); break;
		case "up": Finger(last, TouchPhase.Ended); break;
		case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); EngineHost.Frames(STEP); break;
		case "pause": EngineHost.Pause(true); EngineHost.Frames(STEP); break;
		case "resume": EngineHost.Pause(false); EngineHost.Frames(STEP); break;
		case "alert": AlertViewPlugin.Answer(int.Parse(w[1]), w.Length > 2 ? w[2] : ""); EngineHost.Frames(STEP); break;
		case "send": Send(w); EngineHost.Frames(STEP); break;
		case "call": Call(w[1], w.Length > 2 ? w[2] : null); EngineHost.Frames(STEP); break;
		case "screen": Screen(); break;
		case "quit": Application.Quit(); break;
		default: Out.WriteLine("unknown command " + w[0]); break;
		}
	}

	static Vector2 last;

	static Vector2 Point(string[] w)
	{
		string[] xy = (w[1] + " " + (w.Length > 2 ? w[2] : "")).Split(' ', StringSplitOptions.RemoveEmptyEntries);
		return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
	}

	static void Finger(Vector2 pos, TouchPhase phase)
	{
		last = pos;
		EngineHost.Touch(0, pos, phase);
		EngineHost.Frames(STEP);
	}

	static void Send(string[] w)
	{
		string[] rest = w.Length > 2 ? w[2].Split(' ', 2) : new string[0];
		GameObject go = GameObject.Find(w[1]);
		if (go == null) { Out.WriteLine("no object " + w[1]); return; }
		if (rest.Length > 1) go.SendMessage(rest[0], Arg(rest[1]));
		else go.SendMessage(rest[0]);
	}

	static object Arg(string s)
	{
		int i;
		if (int.TryParse(s, out i)) return i;
		return s;
	}

	// `call TYPE.METHOD [ARGS]`: a static method, or the method of the type's static `self`, as a
	// UI button or the missing gameplay would call it. Arguments are split by spaces; a method
	// taking strings is preferred, as a UI button sends text.
	public static void Call(string target, string args)
	{
		int dot = target.LastIndexOf('.');
		Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(target.Substring(0, dot))).FirstOrDefault(t => t != null);
		if (type == null) { Out.WriteLine("no type " + target); return; }
		string[] a = args == null ? new string[0] : args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
			.Where(x => x.Name == target.Substring(dot + 1) && x.GetParameters().Length == a.Length)
			.OrderBy(x => x.GetParameters().All(p => p.ParameterType == typeof(string)) ? 0 : 1).FirstOrDefault();
		if (m == null) { Out.WriteLine("no method " + target); return; }
		object self = null;
		if (!m.IsStatic)
		{
			MemberInfo s = type.GetMember("self", BindingFlags.Public | BindingFlags.Static).Concat(type.GetMember("Self", BindingFlags.Public | BindingFlags.Static)).FirstOrDefault();
			self = s is FieldInfo f ? f.GetValue(null) : (s as PropertyInfo)?.GetValue(null);
			if (self == null || (self is UnityEngine.Object o && o == null)) { Out.WriteLine("no " + type.Name + ".self"); return; }
		}
		ParameterInfo[] ps = m.GetParameters();
		object[] values = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
			values[i] = ps[i].ParameterType.IsEnum ? Enum.Parse(ps[i].ParameterType, a[i]) : Convert.ChangeType(a[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
		try { m.Invoke(self, values); }
		catch (TargetInvocationException e) { throw e.InnerException; }
	}

	// The renderer's stand-in: the scene, every visible sprite and text slot, the open dialog and
	// what the UI root holds.
	public static void Screen()
	{
		Out.WriteLine("scene " + Application.loadedLevelName);
		if (ImageLoad.self != null)
			foreach (GUIMgrInfo info in ImageLoad.self.list_guimgrinfo)
				for (int i = 0; i < info.list_sprite.Count; i++)
				{
					GM2GUITouchAI s = info.list_sprite[i];
					if (s == null || !s.IsVisible()) continue;
					Vector2 c = iPhoneConver.ConverScreenPos(s.GetPos());
					Vector2 k = s.GetScale();
					Color col = s.GetColor();
					float w = s.GetWidth() * k.x, h = s.GetHeight() * k.y;
					// Off the screen, as the carousel's far icons are: nothing is shown.
					if (c.x + w / 2 < 0 || c.x - w / 2 > UnityEngine.Screen.width || c.y + h / 2 < 0 || c.y - h / 2 > UnityEngine.Screen.height) continue;
					Out.WriteLine("sprite " + info.name + " " + i + " at " + N(c.x) + "," + N(c.y) + " size " + N(w) + "x" + N(h)
						+ (k.x != 1 || k.y != 1 ? " scale " + N(k.x) : "") + (col != Color.white ? " color " + N(col.r) + "," + N(col.g) + "," + N(col.b) + "," + N(col.a) : ""));
				}
		if (ManagerText.self != null)
			for (int i = 0; i < ManagerText.self.list_text.Count; i++)
			{
				GUITextObj t = ManagerText.self.list_text[i];
				if (t != null && t.IsVisible()) Out.WriteLine("text " + i + " \"" + t.text + "\"");
			}
		if (AlertViewPlugin.Current != null) Out.WriteLine("dialog " + AlertViewPlugin.Current);
		GameObject root = GameObject.Find("UI Root");
		UIManager ui = root == null ? null : root.GetComponent<UIManager>();
		if (ui != null)
			Out.WriteLine("ui " + string.Join(" ", typeof(UIManager).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
				.Select(f => f.Name + "=" + Show(f.GetValue(ui)))));
	}

	static string N(float f)
	{
		return f.ToString("0.##", CultureInfo.InvariantCulture);
	}

	static string Show(object v)
	{
		if (v is string || !(v is IEnumerable e)) return Convert.ToString(v, CultureInfo.InvariantCulture);
		return "[" + string.Join(",", e.Cast<object>()) + "]";
	}
}
