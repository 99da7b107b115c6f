using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes with its own commands and returns what the game printed.
/// </summary>
public static class Play
{
    /// <summary>
    /// A fresh install: nothing saved, offline, an unpaid store; then the scene loads.
    /// </summary>
    public static string Fresh(string scene, bool online = false)
    {
        PlayerPrefs.DeleteAll();
        return Saved(scene, online);
    }

    /// <summary>
    /// Starts the game with what is saved now, then loads the scene.
    /// </summary>
    public static string Saved(string scene, bool online = false)
    {
        Input.held.Clear();
        UnityPurchasing.pays = false;
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        return Run(() =>
        {
            Program.Start();
            if (scene != "Main Menu")
            {
                Program.Execute("load " + scene);
            }
        });
    }

    public static string Run(params string[] commands)
    {
        return Run(() =>
        {
            foreach (string command in commands)
            {
                Program.Execute(command);
            }
        });
    }

    public static string Run(System.Action action)
    {
        TextWriter console = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return output.ToString();
    }

    public static GameObject Find(string path)
    {
        return Program.Find(path);
    }

    public static T Get<T>(string path)
    {
        return Program.Find(path).GetComponent<T>();
    }

    public static int Count(string text, string part)
    {
        return text.Split(part).Length - 1;
    }
}
