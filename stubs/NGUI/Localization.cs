// Stand-in for NGUI's Localization: English text by key from Resources/Localization.txt.
using System;
using System.Collections.Generic;
using System.IO;

public static class Localization
{
	static Dictionary<string, string> texts;

	/// <summary>
	/// The text for key; an unknown key comes back as itself. The file is read on the first call,
	/// one KEY,Text a line, split at the first comma.
	/// </summary>
	public static string Get(string key)
	{
		if (key == null)
			return null;
		if (texts == null)
			texts = Load();
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}

	static Dictionary<string, string> Load()
	{
		Dictionary<string, string> result = new Dictionary<string, string>();
		string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt");
		if (!File.Exists(path))
			return result;
		foreach (string line in File.ReadAllLines(path))
		{
			int comma = line.IndexOf(',');
			if (comma <= 0)
				continue;
			result[line.Substring(0, comma).Trim()] = line.Substring(comma + 1).Trim();
		}
		return result;
	}
}
