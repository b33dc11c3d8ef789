// Stand-ins for Unity's asset types: ScriptableObject, Material, Texture, Texture2D, TextAsset, AudioClip.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);

		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
	}

	public class Material : Object
	{
		public Texture mainTexture;

		internal Material()
		{
		}

		/// <summary>
		/// Copies the name and texture only; Unity copies the shader and all properties.
		/// </summary>
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
		}
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; }
	}

	public class AudioClip : Object
	{
		internal AudioClip()
		{
		}
	}
}
