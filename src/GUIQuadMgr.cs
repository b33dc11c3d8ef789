using System;
using UnityEngine;

// One sprite manager (the GUIMgr prefab): the atlas material and the layer; sprites are its children.
[Serializable]
public class GUIQuadMgr : MonoBehaviour
{
	public Material material;
	public GUIManager.Layers LayerNumber;

	// Called once the sprite list is built; nothing to batch without a renderer.
	public virtual void InitQuadMgr()
	{
	}
}
