// Stand-in for the Unity player's own work, written for this project (not Unity's code): the loaded scene, the
// prefabs and scenes that the host registers, Awake and Instantiate, messages found by name, and the frame that
// the host steps. An exception in a script's message is written to standard error and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        public static bool prefabs; // while true, new GameObjects are prefabs: outside the scene, no Awake

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<(MonoBehaviour b, string name, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(MonoBehaviour b, IEnumerator e)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static List<Component> waking;
        static bool held;

        internal static void load(string name)
        {
            // The scene changes at once, during the call, while Unity's LoadScene switches in the
            // next frame; pending Invoke calls and coroutines are dropped here.
            foreach (var g in scene.ToArray()) kill(g);
            doomed.Clear();
            invokes.Clear();
            routines.Clear();
            touching.Clear();
            build(scenes[name]);
        }

        // Awake comes once the whole scene or copy is made, as Unity does after loading.
        static void build(Action make)
        {
            var outer = waking;
            waking = new List<Component>();
            make();
            var made = waking;
            waking = outer;
            foreach (var c in made) send(c, "Awake", null);
        }

        internal static void awake(Component c)
        {
            if (waking != null) waking.Add(c);
            else send(c, "Awake", null);
        }

        internal static GameObject instantiate(GameObject original, Action<Transform> place)
        {
            GameObject made = null;
            build(() =>
            {
                made = copy(original, null);
                made.name += "(Clone)";
                place?.Invoke(made.transform);
            });
            return made;
        }

        static GameObject copy(GameObject original, Transform parent)
        {
            var g = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            var t = g.transform;
            t.parent = parent;
            t.localPosition = original.transform.localPosition;
            t.localRotation = original.transform.localRotation;
            t.localScale = original.transform.localScale;
            foreach (var c in original.components)
            {
                var k = c.clone(g);
                g.components.Add(k);
                awake(k);
            }
            foreach (var child in original.transform.children) copy(child.gameObject, t);
            return g;
        }

        static void kill(Object o)
        {
            if (o.dead) return;
            o.dead = true;
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)o;
            scene.Remove(g);
            g.transform.dead = true;
            foreach (var k in g.components) k.dead = true;
            foreach (var child in g.transform.children.ToArray()) kill(child.gameObject);
            g.transform.up?.children.Remove(g.transform);
        }

        internal static void send(GameObject g, string name, object arg)
        {
            foreach (var c in g.components.ToArray()) send(c, name, arg);
        }

        static void send(Component c, string name, object arg)
        {
            var m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || c.dead) return;
            try
            {
                if (m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }) is IEnumerator e) resume((MonoBehaviour)c, e);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.InnerException ?? e);
            }
        }

        // A coroutine runs to its next yield; it is kept while it has more to run.
        static void resume(MonoBehaviour b, IEnumerator e)
        {
            routines.Remove((b, e));
            try
            {
                // What the coroutine yields is never read, so WaitForFixedUpdate, WaitForSeconds
                // or null all resume it on the next frame, while Unity waits as each one says.
                if (!b.dead && e.MoveNext()) routines.Add((b, e));
            }
            catch (Exception x)
            {
                Console.Error.WriteLine(x);
            }
        }

        internal static List<Collider> colliders() => scene.SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();
        static List<MonoBehaviour> behaviours() => scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        public static void Step(int frames = 1)
        {
            for (var i = 0; i < frames; i++) frame();
        }

        static void frame()
        {
            Input.down = Input.held && !held;
            held = Input.held;
            // Start is sent to disabled behaviours too, while Unity holds it back until a script
            // is first enabled.
            foreach (var b in behaviours().Where(b => !b.started))
            {
                b.started = true;
                send(b, "Start", null);
            }
            var cs = colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < cs.Count; i++)
                for (var j = i + 1; j < cs.Count; j++)
                    if (cs[i].gameObject != cs[j].gameObject && Physics.overlap(cs[i], cs[j])) now.Add((cs[i], cs[j]));
            foreach (var p in now) trigger(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in touching.Where(p => !now.Contains(p) && !p.Item1.dead && !p.Item2.dead)) trigger(p, "OnTriggerExit");
            touching = now;
            if (Input.down && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit))
                send(hit.collider.gameObject, "OnMouseDown", null);
            // No FixedUpdate or LateUpdate is sent in any frame.
            foreach (var b in behaviours().Where(b => b.enabled)) send(b, "Update", null);
            foreach (var (b, e) in routines.ToArray()) resume(b, e);
            foreach (var v in invokes.Where(v => v.time <= Time.time).ToArray())
            {
                invokes.Remove(v);
                send(v.b, v.name, null);
            }
            foreach (var o in doomed.ToArray()) kill(o);
            doomed.Clear();
            Time.time += Time.deltaTime;
        }

        static void trigger((Collider a, Collider b) p, string name)
        {
            send(p.a.gameObject, name, p.b);
            send(p.b.gameObject, name, p.a);
        }
    }
}
