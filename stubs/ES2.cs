// Replacement for Easy Save 2's file calls: "FILE?tag=TAG" is the text file TAG inside the folder
// FILE under Application.persistentDataPath, its text converted to the type asked for.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2
{
    static string PathOf(string identifier)
    {
        var parts = identifier.Split(new[] { "?tag=" }, StringSplitOptions.None);
        return Path.Combine(Application.persistentDataPath, parts[0], parts[1]);
    }

    public static bool Exists(string identifier)
    {
        return File.Exists(PathOf(identifier));
    }

    public static T Load<T>(string identifier)
    {
        var text = File.ReadAllText(PathOf(identifier));
        return (T)Convert.ChangeType(typeof(T) == typeof(string) ? text : text.Trim(), typeof(T), CultureInfo.InvariantCulture);
    }
}
