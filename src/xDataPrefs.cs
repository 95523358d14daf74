/*
 * Section loads a file the first time its index is used and keeps the dictionary, so later Gets
 * and Sets work in memory. Get converts whatever was stored to the asked type through ConvertTo,
 * and falls back to the default on a missing key or a failed conversion. Write keeps each value's
 * short type name next to its text, and Read passes that name to Parse to rebuild the value, so a
 * float saved as Single comes back as a float.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Typed values by section ("index") and key. Each section is one JSON file under
/// Application.persistentDataPath, "xDataPrefs_" + index + ".json", holding
/// key: [type name, invariant text]. Keys given without a section go to DEFAULT_INDEX.
/// Set only changes memory; Save, Save(index) and SaveAll write the files.
/// </summary>
public static class xDataPrefs
{
	public const string DEFAULT_INDEX = "Default";
	public const string FILE_PREFIX = "xDataPrefs_";

	/// <summary>
	/// Keyed by full file path, not by index; SaveAll relies on this when it passes the key
	/// straight to Write.
	/// </summary>
	static Dictionary<string, Dictionary<string, object>> sections = new Dictionary<string, Dictionary<string, object>>();

	public static T Get<T>(string key)
	{
		return Get(DEFAULT_INDEX, key, default(T));
	}

	public static T Get<T>(string key, T defaultValue)
	{
		return Get(DEFAULT_INDEX, key, defaultValue);
	}

	public static T Get<T>(string index, string key)
	{
		return Get(index, key, default(T));
	}

	public static T Get<T>(string index, string key, T defaultValue)
	{
		object value;
		if (!Section(index).TryGetValue(key, out value))
		{
			return defaultValue;
		}
		return ConvertTo(value, defaultValue);
	}

	public static void Set<T>(string key, T value)
	{
		Set(DEFAULT_INDEX, key, value);
	}

	public static void Set<T>(string index, string key, T value)
	{
		Section(index)[key] = value;
	}

	public static void Save()
	{
		Save(DEFAULT_INDEX);
	}

	public static void Save(string index)
	{
		Write(FilePath(FILE_PREFIX, index), Section(index));
	}

	public static void SaveAll()
	{
		foreach (KeyValuePair<string, Dictionary<string, object>> section in sections)
		{
			Write(section.Key, section.Value);
		}
	}

	static Dictionary<string, object> Section(string index)
	{
		// Keyed by file path, so a changed data folder starts from what is on disk there.
		string path = FilePath(FILE_PREFIX, index);
		Dictionary<string, object> section;
		if (!sections.TryGetValue(path, out section))
		{
			section = Read(path);
			sections.Add(path, section);
		}
		return section;
	}

	internal static string FilePath(string prefix, string index)
	{
		return Path.Combine(Application.persistentDataPath, prefix + index + ".json");
	}

	internal static T ConvertTo<T>(object value, T defaultValue)
	{
		if (value is T)
		{
			return (T)value;
		}
		// An int? asks for Int32, so a stored 5 still converts.
		Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
		try
		{
			if (type.IsEnum)
			{
				// Enums are saved as numbers, so a stored Int32 1 read as GameScene gives
				// EmptyScene.
				return (T)Enum.ToObject(type, value);
			}
			// A String "3" read as int gives 3. Any failure, such as non-numeric text or an Int64
			// too big for Int32, returns the default instead.
			return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			return defaultValue;
		}
	}

	internal static Dictionary<string, object> Read(string path)
	{
		Dictionary<string, object> section = new Dictionary<string, object>();
		if (!File.Exists(path))
		{
			return section;
		}
		Dictionary<string, string[]> entries = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path));
		foreach (KeyValuePair<string, string[]> entry in entries)
		{
			section[entry.Key] = Parse(entry.Value[0], entry.Value[1]);
		}
		return section;
	}

	internal static void Write(string path, Dictionary<string, object> section)
	{
		Dictionary<string, string[]> entries = new Dictionary<string, string[]>();
		foreach (KeyValuePair<string, object> kv in section)
		{
			object value = kv.Value is Enum ? Convert.ChangeType(kv.Value, Enum.GetUnderlyingType(kv.Value.GetType())) : kv.Value;
			// A null value is left out, so after a reload the key is missing and Get gives the
			// default.
			if (value == null)
			{
				continue;
			}
			// Invariant text keeps 1.5 as "1.5" in every locale. DateTime uses the round-trip
			// form, so Parse restores its Kind.
			string text = value is DateTime ? ((DateTime)value).ToString("o", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
			// Short type names such as Single or Boolean; Parse prefixes System. to find the type
			// again.
			entries[kv.Key] = new string[] { value.GetType().Name, text };
		}
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
		// The whole section is rewritten each time, so values Set but never saved are lost on
		// restart.
		File.WriteAllText(path, JsonSerializer.Serialize(entries, new JsonSerializerOptions { WriteIndented = true }));
	}

	static object Parse(string typeName, string text)
	{
		switch (typeName)
		{
		case "DateTime":
			return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		case "String":
			return text;
		default:
			// Int32, Int64, UInt32, UInt64, Single, Double, Boolean and the other System primitives.
			return Convert.ChangeType(text, Type.GetType("System." + typeName), CultureInfo.InvariantCulture);
		}
	}
}
