// Stand-ins for the maker's ad SDK (GBNHZshow, GBNHZinit), analytics SDK (LANRIDORFlurry) and cloud
// sheet SDK (LANRIDORCloud), which can't be had here. No ad network: placements are printed and ads
// never load. Events are printed. Sheets come from files: a book is a folder sheets/<bookId>/ in the
// working directory, a sheet is <sheet>.csv there with a header row of field names.
// Listeners are answered at the next frame, as an SDK answers after the scene has started.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public class GBNHZshow
{
	public static readonly GBNHZshow Instance = new GBNHZshow();

	public void Show(string placement)
	{
		Debug.Log("ad placement: " + placement + " (no ad network here)");
	}
}

public static class GBNHZinit
{
	static readonly List<Action<bool>> listeners = new List<Action<bool>>();

	public static void AddOnLoadListener(Action<bool> listener)
	{
		listeners.Add(listener);
		Engine.later.Add(() => { if (listeners.Contains(listener)) listener(false); });
	}

	public static void RemoveOnLoadListener(Action<bool> listener)
	{
		listeners.Remove(listener);
	}
}

public class LANRIDORFlurry
{
	public static readonly LANRIDORFlurry Instance = new LANRIDORFlurry();

	public void pSetEventKeyVal(string key, string value)
	{
		Debug.Log("event " + key + ": " + value);
	}
}

public static class LANRIDORCloud
{
	static readonly List<Action<string, bool>> listeners = new List<Action<string, bool>>();

	/// <summary>Reports each book found in sheets/ with success false: loaded from file, not the cloud.</summary>
	public static void AddOnLoadListener(Action<string, bool> listener)
	{
		listeners.Add(listener);
		if (Directory.Exists("sheets"))
			foreach (string book in Directory.GetDirectories("sheets").OrderBy(d => d))
				Engine.later.Add(() => { if (listeners.Contains(listener)) listener(Path.GetFileName(book), false); });
	}

	public static void RemoveOnLoadListener(Action<string, bool> listener)
	{
		listeners.Remove(listener);
	}

	/// <summary>The sheet's rows, public fields filled by header name; null when there is no such file.</summary>
	public static T[] ReadSheet<T>(string bookId, string sheet) where T : new()
	{
		string file = Path.Combine("sheets", bookId, sheet + ".csv");
		if (!File.Exists(file))
			return null;
		List<List<string>> rows = File.ReadAllLines(file).Where(l => l.Trim() != "").Select(Cells).ToList();
		if (rows.Count == 0)
			return new T[0];
		FieldInfo[] fields = rows[0].Select(h => typeof(T).GetField(h.Trim())).ToArray();
		return rows.Skip(1).Select(cells =>
		{
			T row = new T();
			for (int i = 0; i < fields.Length && i < cells.Count; i++)
				if (fields[i] != null)
					fields[i].SetValue(row, Convert.ChangeType(cells[i].Trim(), fields[i].FieldType, CultureInfo.InvariantCulture));
			return row;
		}).ToArray();
	}

	static List<string> Cells(string line)
	{
		List<string> cells = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			if (line[i] == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
				cell.Append(line[++i]);
			else if (line[i] == '"')
				quoted = !quoted;
			else if (line[i] == ',' && !quoted)
			{
				cells.Add(cell.ToString());
				cell.Clear();
			}
			else
				cell.Append(line[i]);
		}
		cells.Add(cell.ToString());
		return cells;
	}
}
