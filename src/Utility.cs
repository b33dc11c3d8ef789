using UnityEngine;

// Sprite quad builders. Each returns a new GameObject under the sprite manager; the caller adds
// GM2GUITouchAI and calls Init() right away, which takes the quad's data from the New* fields.
public static class Utility
{
	// Quad data handed to the next GM2GUITouchAI.Init(): centre and size (GM2 px), atlas frame, shown.
	public static Rect NewRect;
	public static Rect NewFrame;
	public static bool NewVisible;

	// Atlas entry `index`: centre from tex, size from its frame in plist (k is unused).
	public static GameObject CreateSprite(GameObject parent, GameObject SpriteObj, UnityScript.Lang.Array plist, UnityScript.Lang.Array tex, int index, bool visible, int k)
	{
		return AtlasQuad(parent, plist, tex[index] as TEXFILESTRUCT, visible);
	}

	// A whole texture: rect.x,y = centre, w,h = size.
	public static GameObject CreateSprite(GameObject parent, GameObject SpriteObj, Rect rect, bool visible, int k)
	{
		return NewQuad(parent, "0", rect, new Rect(0, 0, rect.width, rect.height), visible);
	}

	// An extra copy of an atlas entry at runtime, shown as its line says.
	public static GameObject CreateSpriteDynamic(GameObject parent, GameObject SpriteObj, UnityScript.Lang.Array plist, TEXFILESTRUCT tex, int k)
	{
		return AtlasQuad(parent, plist, tex, tex.bShowBegin);
	}

	private static GameObject AtlasQuad(GameObject parent, UnityScript.Lang.Array plist, TEXFILESTRUCT tex, bool visible)
	{
		Rect frame = tex.index < plist.length ? (Rect)plist[tex.index] : new Rect(0, 0, 0, 0);
		return NewQuad(parent, "" + tex.index, new Rect(tex.x, tex.y, frame.width, frame.height), frame, visible);
	}

	private static GameObject NewQuad(GameObject parent, string name, Rect rect, Rect frame, bool visible)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent.transform;
		NewRect = rect;
		NewFrame = frame;
		NewVisible = visible;
		return obj;
	}

	// Cooldown bars: width or height = original frame size x scale.
	public static void ResetGM2SpriteWidth(GM2GUITouchAI gui, Rect org, float scale)
	{
		gui.size.x = org.width * scale;
	}

	public static void ResetGM2SpriteHeight(GM2GUITouchAI gui, Rect org, float scale)
	{
		gui.size.y = org.height * scale;
	}
}
