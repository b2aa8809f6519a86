// Stand-in for Unity's runtime services: Time, Screen, Input, PlayerPrefs, Application,
// QualitySettings, Debug, LayerMask, WaitForSeconds, Coroutine and SerializeField. The host sets
// the screen size, the platform and the player's input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => 0.02f * timeScale;
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Screen
    {
        public static int width = 640, height = 960;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode { None, Return, Escape, Space }

    public static class Input
    {
        // Set by the host: the touch (mouse button 0) held down, its position, the tilt, and a
        // key pressed for one frame.
        public static bool touching;
        public static Vector3 mousePosition, acceleration;
        public static KeyCode keyPressed;
        static bool wasTouching, touchBegan;

        internal static void NextFrame()
        {
            touchBegan = touching && !wasTouching;
            wasTouching = touching;
        }

        public static bool GetMouseButton(int button) => button == 0 && touching;
        public static bool GetMouseButtonDown(int button) => button == 0 && touchBegan;
        public static bool GetKeyDown(KeyCode key) => key == keyPressed;

        // This host has no keyboard axes.
        public static float GetAxis(string axisName) => 0;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        public static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void Save() { }
    }

    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static int targetFrameRate;
        public static string loadedLevelName { get; internal set; }

        public static RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        // Loaded at the end of the frame.
        public static void LoadLevel(string name) => Engine.pendingLevel = name;

        public static void OpenURL(string url) => Console.WriteLine("url " + url);

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) => Engine.Layers.IndexOf(layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < Engine.Layers.Count ? Engine.Layers[layer] : "";
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
