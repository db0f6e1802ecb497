// Stand-in for the Unity engine: objects, components, messages and the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

[assembly: InternalsVisibleTo("Example")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal object Copy() => MemberwiseClone();

        /// <summary>
        /// Destroys at once and sends only OnDisable, unlike Unity, which waits for the end of the
        /// frame and also sends OnDestroy; passing a component fails the cast, where Unity removes
        /// just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            var go = (GameObject)obj;
            if (t > 0)
            {
                Engine.timers.Add((Time.time + t, null, () => Destroy(go)));
            }
            else if (!go.destroyed)
            {
                go.transform.children.ToList().ForEach(c => Destroy(c.gameObject));
                Engine.Tell(go, "OnDisable");
                go.transform.parent = null;
                go.destroyed = true;
                Engine.all.Remove(go);
            }
        }

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, Quaternion.identity);

        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which applies it to the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            var copy = Engine.Clone(original, null, map);
            copy.name += "(Clone)";
            copy.transform.position = position;
            foreach (var c in map.Values.OfType<Component>())
            {
                for (var t = c.GetType(); t != null; t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var v = f.GetValue(c);
                        f.SetValue(c, v is UnityEventBase e ? e.Copy() : v != null && map.ContainsKey(v) ? map[v] : v);
                    }
                }
            }
            map.Values.OfType<MonoBehaviour>().ToList().ForEach(Engine.Wake);
            return copy;
        }

        public static T[] FindObjectsOfType<T>() => Engine.Each<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new();
        internal bool active = true, destroyed, prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.all.Add(this);
        }

        public bool activeInHierarchy => active && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public bool CompareTag(string value) => tag == value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b && !Engine.building)
            {
                Engine.Wake(b);
            }
            return c;
        }

        public static GameObject FindWithTag(string tag) => Engine.all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        public static GameObject Find(string name) => Engine.all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.activeInHierarchy && GetComponent<T>() != null ? GetComponent<T>() : transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public T GetComponentInParent<T>() => transform.parent == null || GetComponent<T>() != null ? GetComponent<T>() : transform.parent.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Send(string message, params object[] args)
        {
            var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : args);
        }

        public void Invoke(string methodName, float time) => Engine.timers.Add((Time.time + time, this, () => Send(methodName)));
    }

    public class Transform : Component
    {
        public Vector3 localPosition, eulerAngles, localScale = Vector3.one;
        internal List<Transform> children = new();
        Transform up;

        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
            }
        }

        /// <summary>
        /// Adds the parent's position only and ignores its rotation and scale, which Unity applies;
        /// eulerAngles likewise is never combined with the parent's.
        /// </summary>
        public Vector3 position
        {
            get => up == null ? localPosition : up.position + localPosition;
            set => localPosition = up == null ? value : value - up.position;
        }

        public Vector3 forward
        {
            get => ToWorld(new Vector3(0, 0, 1));
            set => eulerAngles = new Vector3(-Mathf.Atan2(value.y, new Vector3(value.x, 0, value.z).magnitude) * Mathf.Rad2Deg, Mathf.Atan2(value.x, value.z) * Mathf.Rad2Deg, 0);
        }

        /// <summary>
        /// Matches direct children by name only, unlike Unity, which also accepts a path with
        /// slashes.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        public Vector3 InverseTransformPoint(Vector3 p) => Turn(Turn(Turn(p - position, -eulerAngles.y, 1), -eulerAngles.x, 0), -eulerAngles.z, 2);

        internal Vector3 ToWorld(Vector3 v) => Turn(Turn(Turn(v, eulerAngles.z, 2), eulerAngles.x, 0), eulerAngles.y, 1);

        static Vector3 Turn(Vector3 v, float degrees, int axis)
        {
            float r = degrees / Mathf.Rad2Deg, c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return axis == 0 ? new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c) : axis == 1 ? new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s) : new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public class RectTransform : Transform
    {
    }

    internal static class Engine
    {
        internal static List<GameObject> all = new();
        internal static List<(float due, Component owner, Action act)> timers = new();
        internal static bool building;
        static HashSet<(Collider, Collider)> touching = new();

        internal static bool Live(Behaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        internal static List<T> Each<T>() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        internal static GameObject Clone(GameObject o, Transform parent, Dictionary<object, object> map)
        {
            var c = (GameObject)o.Copy();
            c.prefab = false;
            c.components = new();
            map[o] = c;
            all.Add(c);
            foreach (var k in o.components)
            {
                var n = (Component)k.Copy();
                n.gameObject = c;
                c.components.Add(n);
                map[k] = n;
            }
            c.transform = (Transform)map[o.transform];
            c.transform.children = new();
            c.transform.parent = parent;
            foreach (var child in o.transform.children)
            {
                Clone(child.gameObject, c.transform, map);
            }
            return c;
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken && Live(b))
            {
                b.awoken = true;
                b.Send("Awake");
                b.Send("OnEnable");
            }
        }

        internal static void Tell(GameObject go, string message, object arg = null)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList().Where(b => b.awoken && Live(b)))
            {
                b.Send(message, arg);
            }
        }

        internal static void Frame()
        {
            if (SceneManager.pending >= 0)
            {
                all.ToList().ForEach(g => Object.Destroy(g));
                timers.Clear();
                building = true;
                SceneManager.scenes[SceneManager.pending]();
                SceneManager.pending = -1;
                building = false;
                Each<MonoBehaviour>().ForEach(Wake);
            }
            foreach (var b in Each<MonoBehaviour>().Where(b => !b.started && Live(b)))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (var b in Each<MonoBehaviour>().Where(b => b.started && Live(b)))
            {
                b.Send("Update");
            }
            var colliders = Each<Collider>();
            // Only OnTriggerEnter is sent, for pairs newly within the sum of their radii with at
            // least one trigger; Unity also needs a Rigidbody and sends stay and exit messages.
            var now = colliders.SelectMany((a, i) => colliders.Skip(i + 1).Select(b => (a, b)))
                .Where(p => (p.a.isTrigger || p.b.isTrigger) && Vector3.Distance(p.a.transform.position, p.b.transform.position) < p.a.radius + p.b.radius).ToHashSet();
            foreach (var (a, b) in now.Except(touching))
            {
                Tell(a.gameObject, "OnTriggerEnter", b);
                Tell(b.gameObject, "OnTriggerEnter", a);
            }
            touching = now;
            foreach (var ps in Each<ParticleSystem>().Where(p => p.isPlaying))
            {
                Vector3 from = ps.transform.position, dir = ps.transform.forward;
                // Tells only the system's own object about each collider on a 5-unit ray along its
                // forward axis, unlike Unity, which also tells the object that was hit.
                foreach (var c in colliders.Where(c => c.gameObject.activeInHierarchy && c.Reached(from, dir, ParticleSystem.reach)))
                {
                    Tell(ps.gameObject, "OnParticleCollision", c.gameObject);
                }
            }
            var cam = Camera.main;
            foreach (var r in all.SelectMany(g => g.components.OfType<Renderer>()).ToList())
            {
                // Visibility here is the distance from Camera.main within its far clip, not
                // Unity's test against every camera's view.
                var seen = r.gameObject.activeInHierarchy && Vector3.Distance(cam.transform.position, r.transform.position) <= cam.farClipPlane;
                if (seen != r.seen)
                {
                    r.seen = seen;
                    Tell(r.gameObject, seen ? "OnBecameVisible" : "OnBecameInvisible");
                }
            }
            foreach (var timer in timers.Where(t => t.due <= Time.time).ToList())
            {
                timers.Remove(timer);
                if (timer.owner?.gameObject.destroyed != true)
                {
                    timer.act();
                }
            }
            Time.time += Time.deltaTime;
            Input.touches = new Touch[0];
        }
    }
}
