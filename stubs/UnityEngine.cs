// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), not rebuilt: objects, components
// and their messages; MonoBehaviour.RunFrame plays one frame of the engine's loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// A destroyed object equals null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Unlike Unity, the copy keeps the original's name with no "(Clone)" suffix, and cloned
        /// fields still point at the original's objects instead of being remapped to the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject(original.name);

            foreach (Component component in original.components.Where(c => !(c is Transform)))
                copy.Add((Component)component.MemberwiseClone());

            foreach (Transform child in original.transform)
                Instantiate(child.gameObject).transform.parent = copy.transform;

            return copy;
        }

        /// <summary>
        /// Unlike Unity, which destroys at the end of the frame and sends OnDestroy, this stub
        /// destroys at once and sends no message.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform)
                    Destroy(child.gameObject);

                gameObject.components.ForEach(c => c.destroyed = true);
                GameObject.all.Remove(gameObject);
            }
            else if (obj is Component component)
                component.gameObject.components.Remove(component);

            obj.destroyed = true;
        }

        /// <summary>
        /// Unlike Unity, which by default skips inactive objects, this stub also returns components
        /// of inactive objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = Add(new Transform());
            all.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public T AddComponent<T>() where T : Component, new() => Add(new T());

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// A path with no slash matches only root objects here, while Unity's Find searches every
        /// level and returns only active objects.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            Transform found = all.Select(o => o.transform).FirstOrDefault(t => t.parent == null && t.name == names[0]);

            foreach (string name in names.Skip(1))
                found = found?.children.FirstOrDefault(t => t.name == name);

            return found?.gameObject;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name => gameObject.name;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Vector3 forward;

        /// <summary>
        /// Position here is a world value that does not follow when a parent moves, unlike Unity,
        /// where children move with their parent.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void LookAt(Transform target)
        {
            float x = target.position.x - position.x, y = target.position.y - position.y, z = target.position.z - position.z;
            float length = (float)Math.Sqrt(x * x + y * y + z * z);
            forward = new Vector3(x / length, y / length, z / length);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private bool started;

        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        /// <summary>
        /// Start once before a behaviour's first update, then each update on enabled behaviours
        /// of active objects.
        /// </summary>
        public static void RunFrame()
        {
            // Unlike Unity, this checks only the object's own activeSelf and not its parents', and
            // it runs FixedUpdate exactly once per frame.
            foreach (string message in new[] { "FixedUpdate", "Update", "LateUpdate" })
                foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
                    if (behaviour != null && behaviour.enabled && behaviour.gameObject.activeSelf)
                    {
                        if (!behaviour.started)
                        {
                            behaviour.started = true;
                            behaviour.Send("Start");
                        }

                        behaviour.Send(message);
                    }
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Texture mainTexture;

        public Color GetColor(string name) => colors[name];

        public void SetColor(string name, Color colour) => colors[name] = colour;
    }

    /// <summary>
    /// Reads a plain bundle: a line an object, its path of names and its component types.
    /// </summary>
    public class AssetBundle
    {
        private List<GameObject> objects = new List<GameObject>();

        public static AssetBundle LoadFromStream(Stream stream)
        {
            AssetBundle bundle = new AssetBundle();

            foreach (string line in new StreamReader(stream).ReadToEnd().Trim().Split('\n'))
            {
                string[] words = line.Split(' ');
                string[] path = words[0].Split('/');
                GameObject gameObject = new GameObject(path.Last());
                GameObject.all.Remove(gameObject);

                if (path.Length > 1)
                    gameObject.transform.parent = bundle.objects.Last(o => o.name == path[path.Length - 2]).transform;

                foreach (string type in words.Skip(1))
                    gameObject.Add((Component)Activator.CreateInstance(Type.GetType(type)));

                bundle.objects.Add(gameObject);
            }

            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object => objects.OfType<T>().FirstOrDefault(o => o.name == name);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Color color;
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
        public Color color;
    }
}
