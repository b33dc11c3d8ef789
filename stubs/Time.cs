// Stand-ins for UnityEngine.Time, Screen, Application and RenderSettings. EngineHost drives the clock.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 480;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static bool isPlaying => true;
		// Obsolete in Unity.
		public static string loadedLevelName { get; internal set; } = "";

		// Takes effect at the end of the frame; the last request wins.
		// Obsolete in Unity.
		public static void LoadLevel(string name) => EngineHost.pendingLevel = name;

		public static void OpenURL(string url) => Debug.Log("[url] " + url);

		public static void Quit() => EngineHost.QuitRequested = true;
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f);
	}
}
