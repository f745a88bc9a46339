// Stand-in for Unity's Object, GameObject, Component, Behaviour, MonoBehaviour and Transform, written for this
// project (not Unity's code): plain objects in the scene that Player.cs keeps and steps.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool dead;

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => a is null || a.dead ? b is null || b.dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// This stub casts the original to GameObject, so passing a Component throws. Unity also
        /// accepts a Component, copies its whole GameObject and returns the copied Component.
        /// </summary>
        public static Object Instantiate(Object original) => Player.instantiate((GameObject)original, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Player.instantiate((GameObject)original, t =>
        {
            t.position = position;
            t.rotation = rotation;
        });
        public static void Destroy(Object o)
        {
            if (o != null) Player.doomed.Add(o);
        }
        public static void DestroyObject(Object o) => Destroy(o);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (!Player.prefabs) Player.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (Player.scene.Contains(this)) Player.awake(c);
            return c;
        }
        public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T);
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        public void SendMessage(string methodName) => Player.send(this, methodName, null);

        /// <summary>
        /// Only a whole name matches here; Unity's Find also takes a slash-separated path.
        /// </summary>
        public static GameObject Find(string name) => Player.scene.FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Player.scene.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component clone(GameObject to)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = to;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void Invoke(string methodName, float time) => Player.invokes.Add((this, methodName, Time.time + time));
    }

    public enum Space { World, Self }

    public sealed class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        // Setting the parent keeps the world position and rotation, as Unity's parent setter does.
        public Transform parent
        {
            get => up;
            set
            {
                var (p, r) = (position, rotation);
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
                position = p;
                rotation = r;
            }
        }
        public Vector3 position
        {
            // The world position here ignores the parents' localScale, which Unity's includes.
            get => up is null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up is null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }
        public Quaternion rotation
        {
            get => up is null ? localRotation : up.rotation * localRotation;
            set => localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
        public void LookAt(Vector3 worldPosition)
        {
            var f = worldPosition - position;
            if (f.magnitude > 0) rotation = Quaternion.LookRotation(f);
        }
        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.World ? translation : rotation * translation;
    }
}
