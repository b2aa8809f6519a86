// The host's part of the engine: starts the game at MenuScene on an Android phone and turns the
// player's commands into touches, tilt, keys, button presses and frames of game time, or prints
// what is on screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    public static void Start(int width, int height)
    {
        Screen.width = width;
        Screen.height = height;
        Application.platform = RuntimePlatform.Android;
        Engine.Layers.AddRange(new[] { "PlayerCar", "RedCar", "SkyBlueCar", "WhiteCar", "LeftBoundry", "RightBoundry" });
        Engine.Levels["MenuScene"] = Scenes.Menu;
        Engine.Levels["ThemeSelectionScene"] = Scenes.ThemeSelection;
        Engine.Levels["GamePlay"] = Scenes.GamePlay;
        Application.LoadLevel("MenuScene");
        Engine.Frame();
        ShowLevelChange();
    }

    static string shownLevel;

    static void ShowLevelChange()
    {
        if (Application.loadedLevelName != shownLevel)
            Console.WriteLine("level " + (shownLevel = Application.loadedLevelName));
    }

    public static void Run(string command)
    {
        string[] words = command.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                Wait(argument);
                break;
            case "hold":
                Input.touching = true;
                Wait(argument);
                Input.touching = false;
                break;
            case "tilt":
                Input.acceleration = new Vector3(float.Parse(argument, CultureInfo.InvariantCulture), 0, 0);
                break;
            case "key":
                Input.keyPressed = Enum.Parse<KeyCode>(argument);
                Engine.Frame();
                Input.keyPressed = KeyCode.None;
                break;
            case "tap":
                Tap(argument);
                break;
            case "click":
                Click(argument);
                break;
            case "show":
                Show();
                break;
            case "list":
                foreach (GameObject g in GameObject.FindGameObjectsWithTag(argument))
                    Console.WriteLine(g.name + " " + g.transform.position);
                break;
            case "quit":
                Engine.quit = true;
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
        ShowLevelChange();
    }

    static void Wait(string seconds)
    {
        for (int frames = (int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture) * 50); frames > 0 && !Engine.quit; frames--)
            Engine.Frame();
    }

    // A touch for one frame on the screen point of the named object, then its release. A frame
    // runs first, so that a scene just loaded has started and sized its camera.
    static void Tap(string name)
    {
        Engine.Frame();
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        Vector3 point = Camera.main.WorldToViewportPoint(target.transform.position);
        Input.mousePosition = new Vector3(point.x * Screen.width, point.y * Screen.height, 0);
        Input.touching = true;
        Engine.Frame();
        Input.touching = false;
        Engine.Frame();
    }

    // As a tk2d button sends it: the method on the active behaviour that has it, then a frame.
    static void Click(string method)
    {
        MonoBehaviour button = Engine.Live<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(method) != null);
        if (button == null)
        {
            Console.WriteLine("no button for " + method);
            return;
        }
        button.GetType().GetMethod(method).Invoke(button, BindingFlags.DoNotWrapExceptions, null, null, null);
        Engine.Frame();
    }

    static void Show()
    {
        Console.WriteLine("level " + Application.loadedLevelName);
        Console.WriteLine("speed " + GameManager.Instance.CarSpeed.ToString("0.0", CultureInfo.InvariantCulture) + " lives " + GameManager.Instance.Life);
        foreach (tk2dTextMesh text in Engine.Live<tk2dTextMesh>())
            Console.WriteLine("text " + text.name + " = " + text.text);
        foreach (SpriteRenderer picture in Engine.Live<SpriteRenderer>())
            if (picture.enabled && picture.sprite)
                Console.WriteLine("sprite " + picture.name + " = " + picture.sprite.name);
        foreach (var pref in PlayerPrefs.values)
            Console.WriteLine("pref " + pref.Key + " = " + pref.Value);
    }
}
