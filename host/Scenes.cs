// The host's scene table: for each scene name the game loads, the objects that scene holds, as
// the Unity editor would have laid them out (scenes are not written as files). Each object is
// built inactive, its inspector fields set, then activated, so Awake sees the fields as in Unity.
using System;
using UnityEngine;

public static class Scenes
{
	public static void Build(string name)
	{
		switch (name)
		{
		case "Scene_Logo":
			Images();
			Make<ManagerLogo>("ManagerLogo", null);
			break;
		case "Scene_MainMenu":
			Images();
			Make<ManagerMenu>("ManagerMenu", null);
			Make<UIManager>("UI Root", null);
			break;
		case "Scene_Lobby":
			Images();
			Make<ManagerLobby>("ManagerLobby", null);
			Make<UIManager>("UI Root", null);
			Make<LuckySpin>("LuckySpin", null);
			break;
		case "Scene_Stage":
			Stage();
			break;
		case "Scene_Update":
			break;
		default:
			Debug.LogError("Scene " + name + " is not in the build");
			break;
		}
	}

	static void Images()
	{
		GameObject gui = new GameObject("GUI");
		Make<ImageLoad>("ImageLoad", c =>
		{
			c.GUIObj = gui;
			c.GUIMgrObj = (GameObject)Resources.Load("Prefab/GUIMgr", typeof(GameObject));
			c.SpriteObj = (GameObject)Resources.Load("Prefab/Sprite", typeof(GameObject));
		});
	}

	static void Stage()
	{
		Images();
		GameObject camera = Object<FollowTransform>("MainCamera");
		camera.AddComponent(typeof(Camera));
		camera.SetActive(true);
		GameObject effect = new GameObject("CameraEffect");
		CameraShock shock = (CameraShock)Object<CameraShock>("CameraShock").GetComponent(typeof(CameraShock));
		shock.gameObject.SetActive(true);
		Make<ManagerStage>("ManagerStage", c =>
		{
			c.MainCamera = camera;
			c.CameraEffect = effect;
			c.camerashock = shock;
			c.RareBoxPanel = new GameObject("RareBoxPanel");
			c.HeroChipWindow = new GameObject("HeroChipWindow");
			c.SuperHeroChipWindow = new GameObject("SuperHeroChipWindow");
			c.RareBoxPanel.SetActive(false);
			c.HeroChipWindow.SetActive(false);
			c.SuperHeroChipWindow.SetActive(false);
		});
		Make<NPCDropManager>("ZScript", null);
		// Two level groups, each a trigger area with its collider, closed until OpenLevel.
		LevelAI[] groups = new LevelAI[2];
		for (int i = 0; i < groups.Length; i++)
		{
			GameObject g = Object<LevelAI>("LevelAI" + (i + 1));
			g.AddComponent(typeof(Collider));
			groups[i] = (LevelAI)g.GetComponent(typeof(LevelAI));
			groups[i].level = i + 1;
		}
		Make<ManagerLevel>("ManagerLevel", c => c.level_ai = groups);
		Make<ManagerEnemyWave>("ManagerEnemyWave", c => c.enabled = false);
		Make<ManagerItemPop>("ManagerItemPop", null);
		Make<UIManager>("UI Root", null);
		Make<LuckySpin>("LuckySpin", null);
	}

	static GameObject Object<T>(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.AddComponent(typeof(T));
		return go;
	}

	static T Make<T>(string name, Action<T> fields) where T : Component
	{
		GameObject go = Object<T>(name);
		T c = (T)go.GetComponent(typeof(T));
		if (fields != null) fields(c);
		go.SetActive(true);
		return c;
	}
}
