using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Saves and loads data as JSON, one file per name in Application.persistentDataPath. Public
/// fields are included, since the data classes keep their data in fields.
/// </summary>
public static class ExtensionMethods
{
	public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { IncludeFields = true };

	/// <summary>
	/// Returns null (the default) when nothing is saved under that name.
	/// </summary>
	public static T DeserializeFromPersistentDataPath<T>(string name)
	{
		string path = ExtensionMethods.GetPath(name);
		if (!File.Exists(path))
		{
			return default(T);
		}
		return JsonSerializer.Deserialize<T>(File.ReadAllText(path), ExtensionMethods.JsonOptions);
	}

	public static void SaveToPersistentDataPath<T>(this T data, string name)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(ExtensionMethods.GetPath(name), JsonSerializer.Serialize<T>(data, ExtensionMethods.JsonOptions));
	}

	private static string GetPath(string name)
	{
		return Path.Combine(Application.persistentDataPath, name + ".json");
	}
}
