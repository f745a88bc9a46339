// Stand-in for Unity's Time, Debug, Input, Animator, WaitForFixedUpdate, Resources and SceneManager, written for
// this project (not Unity's code). The host sets the mouse through Input and registers prefabs and scenes in Player.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool held; // button 0, as the host holds it
        internal static bool down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public sealed class Animator : Behaviour
    {
        Dictionary<string, bool> bools;
        public void SetBool(string name, bool value) => (bools ??= new Dictionary<string, bool>())[name] = value;
        public bool GetBool(string name) => bools != null && bools.GetValueOrDefault(name);
    }

    public sealed class WaitForFixedUpdate
    {
    }

    public static class Resources
    {
        public static Object Load(string path) => Player.resources.GetValueOrDefault(path);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Player.load(sceneName);
    }
}

namespace UnityEngine.UI
{
    // qizisj imports this namespace and uses nothing from it; a namespace needs a type to exist.
    internal static class none
    {
    }
}
