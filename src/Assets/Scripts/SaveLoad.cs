using UnityEngine;
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

// Reads and writes SaveFile objects as JSON files (every public field; enums by name, DateTime and
// TimeSpan as text) in Application.persistentDataPath.
public static class SaveLoad
{
	static readonly JsonSerializerOptions options = CreateOptions();
	
	static JsonSerializerOptions CreateOptions()
	{
		JsonSerializerOptions result = new JsonSerializerOptions();
		result.IncludeFields = true;
		result.WriteIndented = true;
		result.NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals;
		result.Converters.Add(new JsonStringEnumConverter());
		return result;
	}
	
	static string GetPath(string iFileName)
	{
		return Path.Combine(Application.persistentDataPath, iFileName);
	}
	
	// The save file of that name, or null when there is none or it can't be read.
	public static SaveFile ReadSaveFile(string iFileName)
	{
		string path = GetPath(iFileName);
		if(!File.Exists(path))
		{
			return null;
		}
		try
		{
			return JsonSerializer.Deserialize<SaveFile>(File.ReadAllText(path), options);
		}
		catch(Exception e)
		{
			Debug.LogWarning("can't read save file " + iFileName + ": " + e.Message);
			return null;
		}
	}
	
	public static void WriteSaveFile(string iFileName, SaveFile iSaveFile)
	{
		string path = GetPath(iFileName);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, JsonSerializer.Serialize(iSaveFile, options));
	}
}
