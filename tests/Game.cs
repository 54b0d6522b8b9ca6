using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene in a new data folder, as the host does.
/// </summary>
public static class Game
{
    public static string NewFolder()
    {
        return Path.Combine(Path.GetTempPath(), "merge-shop-tests", Guid.NewGuid().ToString("N"));
    }

    public static string Start(string folder = null)
    {
        folder = folder ?? NewFolder();
        Host.Build(folder);
        Host.Wait(0.3f);
        return folder;
    }

    public static T Module<T>() where T : global::Module
    {
        return ModuleManager.Instance.GetModule<T>();
    }

    public static T Find<T>(string path) where T : Component
    {
        return Host.Find(path).GetComponent<T>();
    }

    public static string Text(string path)
    {
        return Find<UnityEngine.UI.Text>(path).text;
    }

    /// <summary>
    /// Clicks and runs a frame, as the host does after each command.
    /// </summary>
    public static void Click(string path)
    {
        Host.Click(path);
        Host.Wait(0.1f);
    }
}
