using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using UnityEngine;

// Plays the example's host for a test. The engine, the game and the host keep their state in
// statics, so each test runs again in a fresh load of them.
public static class Game
{
    // True in the test's first run, which has then nothing more to do.
    public static bool Isolate(object test, [CallerMemberName] string method = null)
    {
        if (AssemblyLoadContext.GetLoadContext(typeof(Game).Assembly) != AssemblyLoadContext.Default)
            return false;
        RunFresh(test, method);
        return true;
    }

    // Runs the test's method with these arguments in a fresh load.
    public static void RunFresh(object test, string method, params object[] arguments)
    {
        Type type = new FreshLoad().LoadFromAssemblyPath(test.GetType().Assembly.Location).GetType(test.GetType().FullName);
        type.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(Activator.CreateInstance(type), BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    class FreshLoad : AssemblyLoadContext
    {
        public FreshLoad() : base(true) { }

        protected override Assembly Load(AssemblyName name) => name.Name is "Stubs" or "TrafficRacer" or "Example"
            ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
    }

    public static StringWriter Start(int width = 640, int height = 960)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        UnityEngine.Random.seed = 7;
        Host.Start(width, height);
        return output;
    }

    public static void Play(params string[] commands)
    {
        foreach (string command in commands)
            Host.Run(command);
    }

    // What Go does in the theme scene.
    public static void Race()
    {
        Application.LoadLevel("GamePlay");
        Engine.Frame();
        Engine.Frame();
    }

    public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
