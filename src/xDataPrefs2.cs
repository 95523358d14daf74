using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads the version 1 save data: the same JSON format as xDataPrefs, one file per section named
/// "xDataPrefs1_" + index + ".json" in the same folder. Read only; Delete removes every such file.
/// </summary>
public static class xDataPrefs2
{
	public const string FILE_PREFIX = "xDataPrefs1_";

	public static bool IsExists
	{
		get { return Files().Length > 0; }
	}

	public static T Get<T>(string key, T defaultValue)
	{
		return Get(xDataPrefs.DEFAULT_INDEX, key, defaultValue);
	}

	public static T Get<T>(string index, string key, T defaultValue)
	{
		object value;
		if (!GetKeyValues(index).TryGetValue(key, out value))
		{
			return defaultValue;
		}
		return xDataPrefs.ConvertTo(value, defaultValue);
	}

	public static Dictionary<string, object> GetKeyValues(string index)
	{
		return xDataPrefs.Read(xDataPrefs.FilePath(FILE_PREFIX, index));
	}

	public static void Delete()
	{
		foreach (string file in Files())
		{
			File.Delete(file);
		}
	}

	static string[] Files()
	{
		string dir = Application.persistentDataPath;
		return Directory.Exists(dir) ? Directory.GetFiles(dir, FILE_PREFIX + "*.json") : new string[0];
	}
}
