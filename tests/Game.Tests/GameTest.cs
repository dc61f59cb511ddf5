using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a clean game: new stored preferences, no instances left from another test, no
/// config server, and the engine's log collected. A test fails if the game threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> log = new List<string>();
    protected readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        File.Delete(prefs);
        Environment.SetEnvironmentVariable("CONFIG_SERVER", "127.0.0.1:1");
        Application.platform = RuntimePlatform.Android;
        UnityEngine.Random.InitState(1);
        Restart();
        Debug.output = log.Add;
    }

    /// <summary>Forgets every instance, as a new run of the program on the same stored preferences.</summary>
    protected void Restart()
    {
        PlayerPrefs.UseFile(prefs);
        foreach (Type t in typeof(GameDateMgr).Assembly.GetTypes().Where(t => t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>)))
            t.BaseType.GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>Starts the game as the host does, then runs the commands.</summary>
    protected void Boot(params string[] commands)
    {
        Engine.Start("Start");
        Host.Wait(Host.FrameTime);
        Do(commands);
    }

    protected void Do(params string[] commands)
    {
        foreach (string c in commands) Host.Execute(c);
    }

    /// <summary>Starts the game seen today with its guide seen, then runs the commands.</summary>
    protected void BootSeenToday(params string[] commands)
    {
        PlayerPrefs.SetInt("day", DateTime.Now.Day);
        PlayerPrefs.SetInt("firstTime", 1);
        Boot(commands);
    }

    protected static T Get<T>(string path) { return Host.Find(path).GetComponent<T>(); }
    protected static string Text(string path) { return Get<UILabel>(path).text; }
    protected static string Sprite(string path) { return Get<UISprite>(path).spriteName; }
    protected static bool Shown(string path) { GameObject go = Host.Find(path); return go != null && go.activeInHierarchy; }
    protected static GameDateMgr Data { get { return Singleton<GameDateMgr>.GetInstance(); } }

    public virtual void Dispose()
    {
        Debug.output = Console.WriteLine;
        File.Delete(prefs);
        Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
    }
}
