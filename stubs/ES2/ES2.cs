// Stand-in for Easy Save 2 (ES2): a real key-value store in files under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

/// <summary>
/// Keys use ES2's "file?tag=name" form. Each file name is one JSON file under
/// Application.persistentDataPath (named exactly like the ES2 file, no extension added) holding a JSON
/// object: tag → value. Enums are stored as numbers, so a value saved as int loads as an enum and back.
/// A key without "?tag=" names the file itself (its value is kept under the empty tag).
/// Load of a missing file or tag throws, as Easy Save does; callers check Exists first.
/// </summary>
public static class ES2
{
    const string TagMarker = "?tag=";

    static readonly JsonSerializerOptions WriteOptions = new JsonSerializerOptions { WriteIndented = true };

    public static bool Exists(string identifier)
    {
        string file;
        string tag;
        bool hasTag = Split(identifier, out file, out tag);
        string path = PathOf(file);
        if (!File.Exists(path))
        {
            return false;
        }
        return !hasTag || ReadFile(path).ContainsKey(tag);
    }

    public static void Save<T>(T data, string identifier)
    {
        string file;
        string tag;
        Split(identifier, out file, out tag);
        string path = PathOf(file);
        Dictionary<string, JsonElement> values = File.Exists(path) ? ReadFile(path) : new Dictionary<string, JsonElement>();
        values[tag] = JsonSerializer.SerializeToElement(data);
        string folder = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(folder))
        {
            Directory.CreateDirectory(folder);
        }
        File.WriteAllText(path, JsonSerializer.Serialize(values, WriteOptions));
    }

    public static T Load<T>(string identifier)
    {
        string file;
        string tag;
        Split(identifier, out file, out tag);
        string path = PathOf(file);
        if (!File.Exists(path))
        {
            throw new FileNotFoundException("ES2: no save file \"" + file + "\" for \"" + identifier + "\".", path);
        }
        JsonElement value;
        if (!ReadFile(path).TryGetValue(tag, out value))
        {
            throw new KeyNotFoundException("ES2: no tag \"" + tag + "\" in save file \"" + file + "\".");
        }
        Type type = typeof(T);
        if (type.IsEnum)
        {
            if (value.ValueKind == JsonValueKind.String)
            {
                return (T)Enum.Parse(type, value.GetString());
            }
            return (T)Enum.ToObject(type, value.GetInt64());
        }
        return value.Deserialize<T>();
    }

    static bool Split(string identifier, out string file, out string tag)
    {
        if (identifier == null)
        {
            throw new ArgumentNullException(nameof(identifier));
        }
        int at = identifier.IndexOf(TagMarker, StringComparison.Ordinal);
        if (at < 0)
        {
            file = identifier;
            tag = string.Empty;
            return false;
        }
        file = identifier.Substring(0, at);
        tag = identifier.Substring(at + TagMarker.Length);
        return true;
    }

    static string PathOf(string file)
    {
        return Path.Combine(UnityEngine.Application.persistentDataPath, file);
    }

    static Dictionary<string, JsonElement> ReadFile(string path)
    {
        string text = File.ReadAllText(path);
        if (string.IsNullOrWhiteSpace(text))
        {
            return new Dictionary<string, JsonElement>();
        }
        return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(text) ?? new Dictionary<string, JsonElement>();
    }
}
