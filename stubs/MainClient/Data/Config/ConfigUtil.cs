// Stand-in for the main client's config loader: reads a named config file from the folder the
// host sets, and the reflection helpers the table code uses.
using System;
using System.IO;

public static class ConfigUtil
{
    /// <summary>Folder the host sets; LoadRes reads its files from here.</summary>
    public static string Folder = ".";

    /// <summary>
    /// Calls back at once with the file's bytes and 200, or with null and 404 when the file is
    /// absent.
    /// </summary>
    public static void LoadRes(string file, Action<string, byte[], long> onLoad)
    {
        string path = Path.Combine(Folder, file);
        if (File.Exists(path))
            onLoad(file, File.ReadAllBytes(path), 200L);
        else
            onLoad(file, null, 404L);
    }

    /// <summary>Releases a loaded file; files are read anew each time, so nothing is held.</summary>
    public static void RemoveAsset(string file)
    {
    }

    public static void LogWarning(string text)
    {
        Console.Error.WriteLine("[config] warning: " + text);
    }

    public static void LogError(string text)
    {
        Console.Error.WriteLine("[config] error: " + text);
    }

    /// <summary>The value of a public field named fieldName of obj, as T.</summary>
    public static T GetFieldValue<T>(object obj, string fieldName)
    {
        return (T)obj.GetType().GetField(fieldName).GetValue(obj);
    }
}
