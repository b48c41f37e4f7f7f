// The host's part of a level: objects made as a scene file would hold them. The start and the
// tests build their levels and prefabs with these.
using UnityEngine;

public static class Build
{
	/// <summary>A new object, placed at the origin of its parent.</summary>
	public static GameObject Go(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Go(name, parent).AddComponent<T>();
	}

	public static GameObject At(this GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Inactive(this GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>The main camera that the scripts find through Camera.main.</summary>
	public static Camera MainCamera(string name = "Main Camera")
	{
		GameObject go = Go(name);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}
}
