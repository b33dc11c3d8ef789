using UnityEngine;

public class RoleCreate
{
	/// <summary>Instantiates the Resources prefab path+name, or returns null when it is missing.</summary>
	public static GameObject Model(string path, string name, Transform parent)
	{
		GameObject prefab = Resources.Load(path + name, typeof(GameObject)) as GameObject;
		if (prefab == null)
			return null;
		GameObject obj = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		if (parent != null)
			obj.transform.parent = parent;
		return obj;
	}

	/// <summary>PlayerAI.self is set by the component's Awake, before this returns.</summary>
	public static PlayerAI Player(int roleId)
	{
		GameObject obj = new GameObject("Player");
		PlayerAI player = (PlayerAI)obj.AddComponent(typeof(PlayerAI));
		player.role = roleId;
		return player;
	}
}
