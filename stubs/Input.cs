// Stand-ins for UnityEngine.Input, Touch, TouchPhase and KeyCode. EngineHost sets touches and keys.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static readonly List<Touch> list = new List<Touch>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static int touchCount => list.Count;
		public static Touch[] touches => list.ToArray();
		public static Touch GetTouch(int index) => list[index];

		// A key is down for the one frame it was pressed in.
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began, Moved, Stationary, Ended, Canceled
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319
	}
}
