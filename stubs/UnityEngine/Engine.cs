// Stand-in for the Unity engine: its own loop, which the host program drives. Not an engine API.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<(float time, MonoBehaviour script, string method)> invokes = new List<(float, MonoBehaviour, string)>();

        /// <summary>An empty scene, as at a scene load.</summary>
        public static void NewScene()
        {
            Transform.roots.Clear();
            invokes.Clear();
        }

        /// <summary>One frame: Start on the enabled scripts that have not started, Update on all of
        /// them, then the invoked methods that are due.</summary>
        public static void Frame(float deltaTime)
        {
            Time.time += deltaTime;
            List<MonoBehaviour> scripts = GameObject.Active(Transform.roots)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started).ToList())
            {
                script.started = true;
                script.Call("Start");
            }
            scripts.ForEach(s => s.Call("Update"));
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                due.script.Call(due.method);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }
}
