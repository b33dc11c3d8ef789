// Stand-in for UnityEngine.Resources: assets are files under Root, the path without extension:
// .png Texture2D (size from the PNG header), .mat Material, .txt TextAsset, .json a ScriptableObject
// subclass (its fields), .prefab a GameObject prefab (one component type name a line), .wav AudioClip.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		static readonly (string ext, Type type)[] kinds =
		{
			(".prefab", typeof(GameObject)), (".png", typeof(Texture2D)), (".mat", typeof(Material)),
			(".txt", typeof(TextAsset)), (".wav", typeof(AudioClip)), (".json", typeof(ScriptableObject)),
		};

		public static Object Load(string path) => Load(path, typeof(Object));

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		// Null when no file of a kind the type accepts exists.
		public static Object Load(string path, Type systemTypeInstance)
		{
			foreach (var (ext, type) in kinds)
			{
				bool json = type == typeof(ScriptableObject);
				if (json ? !typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) || systemTypeInstance.IsAbstract : !systemTypeInstance.IsAssignableFrom(type))
					continue;
				string file = Path.Combine(Root, path + ext);
				if (!File.Exists(file))
					continue;
				Object o = json ? Json(file, systemTypeInstance) : Read(file, ext);
				o.name = path.Substring(path.LastIndexOf('/') + 1);
				return o;
			}
			return null;
		}

		static Object Json(string file, Type type)
		{
			var options = new JsonSerializerOptions { IncludeFields = true };
			return (Object)JsonSerializer.Deserialize(File.ReadAllText(file), type, options);
		}

		static Object Read(string file, string ext)
		{
			switch (ext)
			{
				case ".png":
					byte[] b = File.ReadAllBytes(file);
					return new Texture2D(BigEndian(b, 16), BigEndian(b, 20));
				case ".mat":
					return new Material();
				case ".txt":
					return new TextAsset(File.ReadAllText(file));
				case ".wav":
					return new AudioClip();
			}
			var go = new GameObject(Path.GetFileNameWithoutExtension(file), false);
			foreach (string line in File.ReadAllLines(file))
				if (line.Trim().Length > 0 && !line.StartsWith("#"))
					go.AddComponent(line.Trim());
			return go;
		}

		static int BigEndian(byte[] b, int at) => b.Length < at + 4 ? 0 : b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];

		public static AsyncOperation UnloadUnusedAssets() => null;
	}

	public class AsyncOperation
	{
	}
}
