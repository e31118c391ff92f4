using UnityEngine;

public class UIUtils
{
	/// <summary>
	/// Loads the prefab at path from Resources, instantiates it and hands back its component; the
	/// copy is kept across scene loads and set active as the two flags say.
	/// </summary>
	public static void LoadPrefab<T> (ref T instance, string path, bool dontDestroyOnLoad, bool active) where T : Component
	{
		GameObject go = (GameObject)Object.Instantiate (Resources.Load (path), Vector3.zero, Quaternion.identity);
		if (dontDestroyOnLoad) {
			Object.DontDestroyOnLoad (go);
		}
		go.SetActive (active);
		instance = go.GetComponent<T> ();
	}
}
