// Stand-in for the Unity engine (namespace UnityEngine), which can't be had here. It holds only the
// members that WelreRo and the game's stand-in call, written from those callers: objects and
// components, activation and Awake/OnDestroy, Instantiate, materials and shaders, logging and a
// plain-text asset bundle. Nothing is rendered.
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
        private string m_name = "";
        internal bool destroyed;

        public virtual string name { get => m_name; set => m_name = value; }

        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;

        /// <summary>
        /// Does nothing here; in Unity it keeps the object alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>
        /// Makes a new object tree with new component instances (their field initialisers run
        /// again) and copies of the public fields; a list or an array gets one of its own.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            GameObject copy = Copy(original, parent);
            copy.name = original.name + "(Clone)";
            copy.WakeTree();
            return copy;
        }

        private static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { active = original.active };
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            foreach (Component source in original.components.Skip(1))
            {
                Component component = copy.Attach(source.GetType());
                // Only public fields are copied. A field that points into the original's own tree
                // still points there afterwards, while Unity also copies private [SerializeField]
                // fields and redirects such references to the clone.
                foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(source);
                    if (value is Array array)
                    {
                        value = array.Clone();
                    }
                    else if (value is IList list)
                    {
                        value = Activator.CreateInstance(field.FieldType, list);
                    }
                    field.SetValue(component, value);
                }
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Runs OnDestroy on what was awake and takes the object out of the world.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Destruction happens at once, while Unity waits until the end of the frame. Child
            // objects lose their components but are not marked destroyed themselves, so they still
            // test true.
            if (obj is GameObject gameObject)
            {
                foreach (Component component in gameObject.GetComponentsInChildren<Component>().Where(c => !(c is Transform)))
                {
                    Destroy(component);
                }
                gameObject.transform.parent = null;
            }
            else if (obj is Component component && !component.destroyed)
            {
                component.gameObject.components.Remove(component);
                if (component.awoken)
                {
                    component.Call("OnDestroy");
                }
            }
            obj.destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Attach(typeof(Transform));
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            WakeTree();
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Attach(typeof(T));
            WakeTree();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are included too, whereas Unity's call without arguments skips them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            new[] { transform }.Concat(transform.Descendants()).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        internal Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Awake runs once per component, as soon as its object is active in the hierarchy.
        /// </summary>
        internal void WakeTree()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component component in components.ToList().Where(c => !c.awoken))
            {
                component.awoken = true;
                component.Call("Awake");
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.WakeTree();
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal void Call(string method)
        {
            for (Type type = GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (info != null)
                {
                    info.Invoke(this, null);
                    return;
                }
            }
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        private Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }

        public Transform parent
        {
            get => m_parent;
            set
            {
                m_parent?.children.Remove(this);
                m_parent = value;
                m_parent?.children.Add(this);
                gameObject.WakeTree();
            }
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Follows a path of child names such as "new/cloth"; null when a step is missing.
        /// </summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string step in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(c => c.name == step);
            }
            return found;
        }

        internal IEnumerable<Transform> Descendants() => children.SelectMany(c => new[] { c }.Concat(c.Descendants()));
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

        public static float Distance(Vector3 a, Vector3 b) =>
            (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Awake is not run on the new instance, unlike Unity's CreateInstance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }

    public class Shader : Object
    {
        /// <summary>
        /// The shaders the game has loaded; the game's stand-in names them.
        /// </summary>
        private static readonly Dictionary<string, Shader> loaded = GameWorld.loadedShaders.ToDictionary(n => n, n => new Shader(n));

        public Shader(string name)
        {
            this.name = name;
        }

        public static Shader Find(string name) => loaded.TryGetValue(name, out Shader shader) ? shader : null;
    }

    public class Material : Object
    {
        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
        }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// The array itself is handed out. Unity's sharedMaterials returns a copy, so in Unity
        /// changing one element does nothing until the array is assigned back.
        /// </summary>
        public Material[] sharedMaterials = new Material[1];

        public Material sharedMaterial { get => sharedMaterials[0]; set => sharedMaterials[0] = value; }
        /// <summary>
        /// Returns the shared material itself, whereas reading material in Unity first gives the
        /// renderer its own copy.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public class MeshRenderer : Renderer { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[Info   ] " + message);
        public static void LogWarning(object message) => Console.WriteLine("[Warning] " + message);
        public static void LogError(object message) => Console.WriteLine("[Error  ] " + message);
    }

    /// <summary>
    /// Reads a bundle in plain text, one asset a line: a material as "path shader", a prefab as
    /// "path" followed by its components, each "[child/path/]Type[.field.path=value]". An asset is
    /// named after its file.
    /// </summary>
    public class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static AssetBundle LoadFromStream(Stream stream)
        {
            AssetBundle bundle = new AssetBundle();
            using StreamReader reader = new StreamReader(stream);
            for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                string[] tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length == 0)
                {
                    continue;
                }
                string assetName = Path.GetFileNameWithoutExtension(tokens[0]);
                bundle.assets[tokens[0]] = tokens[0].EndsWith(".mat")
                    ? new Material(new Shader(tokens[1])) { name = assetName }
                    : BuildPrefab(assetName, tokens.Skip(1));
            }
            return bundle;
        }

        /// <summary>
        /// Assets are keyed by the full path as written in the bundle, so only that exact text
        /// finds one; Unity also finds an asset by its short name.
        /// </summary>
        public T LoadAsset<T>(string name) where T : Object => assets.TryGetValue(name, out Object asset) ? asset as T : null;

        private static GameObject BuildPrefab(string name, IEnumerable<string> components)
        {
            GameObject prefab = new GameObject(name);
            foreach (string token in components)
            {
                string[] sides = token.Split('=', 2);
                int slash = sides[0].LastIndexOf('/');
                Transform node = prefab.transform;
                foreach (string step in sides[0].Substring(0, slash + 1).Split('/', StringSplitOptions.RemoveEmptyEntries))
                {
                    node = node.Find(step) ?? new GameObject(step) { transform = { parent = node } }.transform;
                }
                string[] path = sides[0].Substring(slash + 1).Split('.');
                Type type = typeof(AssetBundle).Assembly.GetType(path[0]) ?? typeof(AssetBundle).Assembly.GetType("UnityEngine." + path[0]);
                object target = node.gameObject.components.FirstOrDefault(c => c.GetType() == type) ?? node.gameObject.Attach(type);
                for (int i = 1; i < path.Length; i++)
                {
                    FieldInfo field = target.GetType().GetField(path[i]);
                    if (i < path.Length - 1)
                    {
                        target = field.GetValue(target);
                        continue;
                    }
                    field.SetValue(target, Convert.ChangeType(sides[1], field.FieldType));
                }
            }
            prefab.WakeTree();
            return prefab;
        }
    }
}
