// A small replacement of the Easy Save 2 library (not Easy Save), saving for real: an identifier
// "file?tag=name" names a plain text file (relative files lie in persistentDataPath) holding one
// "tag<TAB>json value" line per tag; an identifier without a tag stands for the whole file.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class ES2Settings
{
	public bool encrypt;
	public string pcDataPath;
}

public static class ES2
{
	static void Parse(string identifier, out string file, out string tag)
	{
		int at = identifier.IndexOf("?tag=");
		file = at < 0 ? identifier : identifier.Substring(0, at);
		tag = at < 0 ? "" : identifier.Substring(at + 5);
		if (!Path.IsPathRooted(file))
			file = Path.Combine(Application.persistentDataPath, file);
	}

	static Dictionary<string, string> Read(string file)
	{
		Dictionary<string, string> tags = new Dictionary<string, string>();
		if (File.Exists(file))
			foreach (string line in File.ReadAllLines(file)) {
				int tab = line.IndexOf('\t');
				if (tab >= 0)
					tags[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		return tags;
	}

	public static void Save<T>(T value, string identifier)
	{
		string file, tag;
		Parse(identifier, out file, out tag);
		Dictionary<string, string> tags = Read(file);
		tags[tag] = JsonSerializer.Serialize(value);
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, string> entry in tags)
			lines.Add(entry.Key + "\t" + entry.Value);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllLines(file, lines);
	}

	public static T Load<T>(string identifier)
	{
		string file, tag;
		Parse(identifier, out file, out tag);
		string json;
		if (!Read(file).TryGetValue(tag, out json))
			throw new KeyNotFoundException("ES2: no tag '" + tag + "' in " + file);
		return JsonSerializer.Deserialize<T>(json);
	}

	public static List<T> LoadList<T>(string identifier) { return Load<List<T>>(identifier); }

	public static bool Exists(string identifier)
	{
		string file, tag;
		Parse(identifier, out file, out tag);
		return tag == "" ? File.Exists(file) : Read(file).ContainsKey(tag);
	}

	public static void SaveRaw(byte[] bytes, string identifier)
	{
		string file, tag;
		Parse(identifier, out file, out tag);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllBytes(file, bytes);
	}
}
