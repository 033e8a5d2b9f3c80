// The scene, built in code as the editor would have saved it: each part of the game in its own Build* method, wired while the root is inactive.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// Maps each name to the GameObject that Make last created with it, so a second Make with the
	/// same name replaces the earlier entry.
	/// </summary>
	public static readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();
	public static readonly List<GameObject> Roots = new List<GameObject>();

	/// <summary>
	/// Uses the map first; a missing name, or an entry whose object was destroyed (Unity's bool
	/// check is false for it), falls back to GameObject.Find, which only finds active objects.
	/// </summary>
	public static GameObject Find(string name)
	{
		GameObject go;
		return Objects.TryGetValue(name, out go) && go ? go : GameObject.Find(name);
	}

	public static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		// With worldPositionStays false, the child keeps its local position, rotation and scale
		// under the parent. Objects without a parent are listed in Roots.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		else Roots.Add(go);
		Objects[name] = go;
		return go;
	}

	// Adds a component as the editor does, which calls its Reset.
	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		// GetMethod with NonPublic only finds private methods declared on T itself, so a private
		// Reset in a base class is not called. Only a parameterless Reset matches.
		MethodInfo reset = typeof(T).GetMethod("Reset", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (reset != null) reset.Invoke(c, null);
		return c;
	}

	public static T Make<T>(string name, GameObject parent) where T : Component
	{
		return Add<T>(Make(name, parent));
	}

	public static void Build()
	{
		Engine.Reset();
		// Clears both registries so that a second Build starts empty.
		Objects.Clear();
		Roots.Clear();
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		// A non-empty GAME_SERVER_URL overrides the server prefix. Trailing slashes are trimmed
		// because paths such as "/init/config.php" are appended to it.
		if (!string.IsNullOrEmpty(url)) CSystemConstant.WEB_SERVER_URL_PREFIX = url.TrimEnd('/');
		GameObject root = Make("Scene", null);
		// Components added under an inactive root do not run Awake until it is activated below, so
		// every reference the Build* methods set is in place first.
		root.SetActive(false);
		BuildSystem(root);
		BuildCharacter(root);
		BuildCloud(root);
		BuildMenus(root);
		BuildShop(root);
		BuildDeath(root);
		BuildEquipment(root);
		BuildHud(root);
		BuildLevel(root);
		BuildArea(root);
		BuildControls(root);
		BuildDevMenu(root);
		root.SetActive(true);
		Commands.Wait(1);
	}

	/// <summary>
	/// The language drops a partial method that has no implementing declaration, together with its
	/// calls, so Build works with any subset of these implemented.
	/// </summary>
	static partial void BuildSystem(GameObject root);
	static partial void BuildCharacter(GameObject root);
	static partial void BuildCloud(GameObject root);
	static partial void BuildMenus(GameObject root);
	static partial void BuildShop(GameObject root);
	static partial void BuildDeath(GameObject root);
	static partial void BuildEquipment(GameObject root);
	static partial void BuildHud(GameObject root);
	static partial void BuildLevel(GameObject root);
	static partial void BuildArea(GameObject root);
	static partial void BuildControls(GameObject root);
	static partial void BuildDevMenu(GameObject root);
}
