// Stand-in for NGUI's NGUITools: sound volume and UI sounds, activation, parent lookup, child listing.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sound volume is kept in PlayerPrefs under "Sound" with a default of 1, and PlaySound does
/// nothing without an AudioListener.
/// </summary>
public static class NGUITools
{
	public static float soundVolume
	{
		get { return PlayerPrefs.GetFloat("Sound", 1f); }
		set { PlayerPrefs.SetFloat("Sound", value); }
	}

	public static void PlaySound(AudioClip clip)
	{
		if (clip == null || soundVolume < 0.01f) return;
		AudioListener listener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;
		if (listener == null) return;
		AudioSource source = listener.GetComponent<AudioSource>();
		if (source == null) source = listener.gameObject.AddComponent<AudioSource>();
		source.PlayOneShot(clip, soundVolume);
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go != null ? FindInParents<T>(go.transform) : null;
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (; trans != null; trans = trans.parent)
		{
			T comp = trans.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static List<Transform> GetChildren(Transform parent, bool activeOnly, bool sortByName)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform t = parent.GetChild(i);
			if (!activeOnly || t.gameObject.activeSelf) list.Add(t);
		}
		if (sortByName) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}
}
