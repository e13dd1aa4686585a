// Does Unity's part for the scripts of src/: builds the game's first scene, runs its frames and passes on
// what a player and the game do, read as lines from standard input (the commands are in README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // A single object holds all six scripts, so every part shares one activeSelf flag and one
        // component list.
        var scene = new GameObject();
        // Starting inactive keeps AddComponent from waking the scripts, so the set lines read next
        // land before any Awake runs.
        scene.SetActive(false);
        Component[] parts =
        {
            scene.AddComponent<gameConfigs>(), scene.AddComponent<ImageLoader>(), scene.AddComponent<ImageLoader_exit>(),
            scene.AddComponent<WebViewBehavior>(), scene.AddComponent<WebViewBehavior2>(), scene.AddComponent<WebViewTest>(),
        };
        // Every public GUIStyle field of each script gets a style whose normal.background is a
        // texture, so none of these fields is left null when the scene wakes.
        foreach (var part in parts)
            foreach (var style in part.GetType().GetFields().Where(f => f.FieldType == typeof(GUIStyle)))
                style.SetValue(part, new GUIStyle { normal = { background = new Texture2D() } });

        string line;
        // Reading stops at the end of input, or once Application.Quit has run, even if lines
        // remain.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // A failing command is logged and the loop goes on to the next line; an exception
            // thrown inside a method reached by Invoke is logged as its inner exception.
            try
            {
                if (words[0] == "set")
                {
                    // "set gameConfigs.caption Play it" splits into script gameConfigs and field
                    // caption, and the words after the second are joined back with single spaces,
                    // giving "Play it"; ChangeType turns "true" into a bool for a bool field.
                    var name = words[1].Split('.');
                    // An unknown script name makes First throw, which is caught and logged below.
                    var part = parts.First(p => p.GetType().Name == name[0]);
                    var field = part.GetType().GetField(name[1]);
                    field.SetValue(part, Convert.ChangeType(string.Join(" ", words.Skip(2)), field.FieldType, CultureInfo.InvariantCulture));
                    continue;
                }
                // The Inspector values are in: the scene wakes, as when the engine loads it.
                scene.SetActive(true);
                switch (words[0])
                {
                    case "wait": Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                    case "tap": Engine.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                    case "key": Engine.Key(Enum.Parse<KeyCode>(words[1])); break;
                    // The URL goes only to the first web view that is shown; if none is shown,
                    // nothing happens.
                    case "link": parts.OfType<WebViewStandIn>().FirstOrDefault(p => p.isVisible)?.LoadURL(words[1]); break;
                    case "call":
                        var method = typeof(gameConfigs).GetMethod(words[1]);
                        // Instance methods run on gameConfigs.mee, static ones on no object; every
                        // argument is passed as a string, so "call usePromoCode Save CODE1" passes
                        // "Save" and "CODE1".
                        var result = method.Invoke(method.IsStatic ? null : gameConfigs.mee, words.Skip(2).ToArray<object>());
                        if (method.ReturnType != typeof(void)) Debug.Log(words[1] + " returned " + result);
                        break;
                    default: Debug.LogError("Unknown command: " + line); break;
                }
            }
            catch (Exception e) { Debug.LogError(e.InnerException ?? e); }
        }
    }
}
