using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A new install of the game, played as the console host plays it, and small layouts built as a
/// level prefab would hold them.
/// </summary>
static class Play
{
    public static void Fresh()
    {
        Engine.Reset();
        CanonScript.isLoaded = CanonScript.rockLoaded = false;
        MenuManager.showPanel = false;
        Finish.hasEnded = RotatingRockTrigger.rot = TriggerScript.isTriggered = Level45.isTriggered = false;
        Array.Clear(Level49.pushedButtons);
        typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    public static void Menu()
    {
        Fresh();
        Host.Start();
    }

    public static void Level(int number)
    {
        Menu();
        PlayerPrefs.SetInt("progress", number - 1);
        Do("tap Start", "tap Level" + number);
    }

    /// <summary>Runs the host's commands; gives back all that they printed.</summary>
    public static string Do(params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (var command in commands) output.WriteLine(Host.Do(command));
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static bool Active(string name) => Engine.Named(name).activeInHierarchy;

    public static int Count(string name) => Engine.All<Transform>().Count(t => t.gameObject.name == name);

    public static GameObject Obj(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

    public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

    public static T Add<T>(string name = null) where T : Component, new() => Obj(name ?? typeof(T).Name).AddComponent<T>();

    public static Animator Anim(Component on) => on.gameObject.AddComponent<Animator>();

    /// <summary>A collider tagged tag enters the script's trigger.</summary>
    public static void Enter(Component script, string tag) => Engine.Send(script, "OnTriggerEnter2D", Obj(tag, tag).AddComponent<Collider2D>());
}
