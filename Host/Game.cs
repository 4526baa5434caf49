// The host's part of Unity: where the data is, what each scene holds, and the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    // Scene name -> its root objects and the game components on each (type names, found in Assembly-CSharp).
    static readonly (string scene, (string root, string[] components)[] roots)[] Scenes =
    {
        ("init", new[] { ("VersionManager", new[] { "VersionManager", "TimerRunner" }), ("UISplash", new[] { "UISplash" }),
            ("InitSceneCanvas", new[] { "InitSceneCanvas" }) }),
    };

    static readonly HashSet<string> reported = new HashSet<string>();
    static bool started;

    public static string RepoRoot()
    {
        foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "Assembly-CSharp.csproj"))) return dir.FullName;
        throw new DirectoryNotFoundException("repository root (Assembly-CSharp.csproj) not found");
    }

    // Sets the data folder, registers the scenes, loads "init" and runs its first frame.
    public static void Start()
    {
        if (started) return;
        started = true;
        PlayerLoop.DataFolder = Path.Combine(RepoRoot(), "src", "Resources");
        var game = Assembly.Load("Assembly-CSharp");
        foreach (var (scene, roots) in Scenes)
            PlayerLoop.AddScene(scene, () =>
            {
                foreach (var (root, components) in roots)
                {
                    var go = PlayerLoop.Placeholder(root);
                    foreach (var name in components)
                    {
                        var type = game.GetType(name) ?? game.GetTypes().FirstOrDefault(t => t.Name == name);
                        if (type != null) go.AddComponent(type);
                        else if (reported.Add(name)) Console.Error.WriteLine("missing game class: " + name);
                    }
                }
            });
        SceneManager.LoadSceneAsync("init");
        PlayerLoop.Frame();
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) PlayerLoop.Frame();
    }

    public static GameObject[] Roots() => PlayerLoop.Roots();

    // A hierarchy path such as "MailCanvas/btnDelete": a root object's name, then child names.
    public static GameObject Find(string path)
    {
        var parts = path.Split('/');
        foreach (var root in Roots().Where(r => r.name == parts[0]).OrderByDescending(r => r.activeInHierarchy))
        {
            Transform t = root.transform;
            for (int i = 1; t != null && i < parts.Length; i++)
                t = t.Cast<Transform>().Where(c => c.name == parts[i]).OrderByDescending(c => c.gameObject.activeInHierarchy).FirstOrDefault();
            if (t != null) return t.gameObject;
        }
        return null;
    }
}
