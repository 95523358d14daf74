// Stand-in for NGUI's Localization: looks keys up in the CSV table Resources/Localization.txt (KEY,English).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Only the second column is read, so every key gives its English text, unlike NGUI, which reads
/// the selected language's column.
/// </summary>
public static class Localization
{
	static Dictionary<string, string> mTable;

	public static string Get(string key)
	{
		if (mTable == null) Load();
		string val;
		return key != null && mTable.TryGetValue(key, out val) ? val : key;
	}

	static void Load()
	{
		mTable = new Dictionary<string, string>();
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null)
		{
			Debug.LogWarning("Localization: Resources/Localization.txt not found");
			return;
		}
		List<List<string>> rows = ReadCsv(asset.text);
		for (int i = 1; i < rows.Count; i++)
			if (rows[i].Count > 1 && rows[i][0].Length > 0) mTable[rows[i][0]] = rows[i][1];
	}

	static List<List<string>> ReadCsv(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"') cell.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') cell.Append(text[++i]);
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',')
			{
				row.Add(cell.ToString());
				cell.Length = 0;
			}
			else if (c == '\n')
			{
				row.Add(cell.ToString());
				cell.Length = 0;
				rows.Add(row);
				row = new List<string>();
			}
			else if (c != '\r') cell.Append(c);
		}
		row.Add(cell.ToString());
		rows.Add(row);
		return rows;
	}
}
