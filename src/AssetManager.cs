using System;
using UnityEngine;

/// <summary>
/// Loads assets from Resources and calls back at once; the callback gets null when the asset is
/// missing.
/// </summary>
public static class AssetManager
{
    public static void LoadTextAsset(string path, Action<TextAsset> callback)
    {
        callback(Resources.Load<TextAsset>(path));
    }

    public static void LoadPrefab(string path, Action<GameObject, string> callback)
    {
        callback(Resources.Load<GameObject>(path), path);
    }
}
