using UnityEngine;

/// <summary>
/// The one object of T: the one in the scene if there is one, else a new GameObject with T, kept
/// across scenes.
/// </summary>
public class Singleton<T> where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				// T's own Awake may ask for Instance while AddComponent runs; the find then
				// returns the component being added.
				instance = Object.FindObjectOfType(typeof(T)) as T;
				if (instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					Object.DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
