// Stand-in for the Unity engine, which can't run here: only the members that the scripts, the example
// and the tests call, with the engine behaviour that the scripts rely on (messages, activation,
// Instantiate, Destroy, material copies). Engine is the host's side: it runs the frames and quits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal bool destroyed;
        public string name;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => Alive(o);

        public static T FindObjectOfType<T>() where T : Object =>
            scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Copies a GameObject with its components and children; references inside the copy point at the copy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            // Only a GameObject can be passed here; a component or material throws
            // InvalidCastException, whereas Unity clones those as well.
            GameObject copy = ((GameObject)original).Copy(null, copies);
            copy.name = original.name + "(Clone)";
            foreach (Component component in copies.Values.OfType<Component>())
            {
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object value = field.GetValue(component);
                    if (value is Object o && copies.TryGetValue(o, out Object copied))
                    {
                        field.SetValue(component, copied);
                    }
                    else if (value is Object[] array)
                    {
                        var remapped = (Object[])array.Clone();
                        for (int i = 0; i < remapped.Length; i++)
                        {
                            if (remapped[i] is Object item && copies.TryGetValue(item, out copied)) remapped[i] = copied;
                        }
                        field.SetValue(component, remapped);
                    }
                }
            }
            copy.transform.localPosition = position;
            copy.Activate(false);
            return copy;
        }

        /// <summary>
        /// Runs OnDisable and OnDestroy; afterwards the object and its children equal null.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            // The object goes at once, not at the end of the frame as in Unity. A component passed
            // here throws InvalidCastException, whereas Unity would remove just that component.
            var go = (GameObject)obj;
            go.Activate(go.activeInHierarchy, false);
            go.Remove();
        }

        public static void DestroyImmediate(Object obj) => Destroy(obj);
    }

    public class Component : Object
    {
        internal bool awake, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Enable()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
            }
            Send("OnEnable");
        }

        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

        internal Component Copy(GameObject owner)
        {
            // MemberwiseClone copies every field, private and unserialized ones included, and
            // shares any list or non-Object array with the original. Unity copies only serialized
            // fields and gives the copy its own arrays and lists.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awake = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Nothing in the project starts a timed invoke, so there is nothing to cancel.
        /// </summary>
        public void CancelInvoke(string methodName) { }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            scene.Add(this);
        }

        public Transform transform { get; }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only a whole-name match is found; unlike Unity, a path with '/' is not followed.
        /// </summary>
        public static GameObject Find(string name) => scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy) component.Enable();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            Activate(was);
        }

        /// <summary>
        /// Calls the method on each component of this object, private ones too.
        /// </summary>
        public void SendMessage(string methodName)
        {
            // A component without the method is skipped silently, where Unity's default
            // SendMessage logs an error when no receiver exists.
            foreach (Component component in components.ToArray()) component.Send(methodName);
        }

        /// <summary>
        /// Sends OnEnable (Awake first, the first time) or OnDisable down the active hierarchy when it changes.
        /// </summary>
        internal void Activate(bool was) => Activate(was, activeInHierarchy);

        internal void Activate(bool was, bool now)
        {
            if (was == now) return;
            foreach (Component component in components.ToArray())
            {
                if (now) component.Enable();
                else component.Send("OnDisable");
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.active) child.gameObject.Activate(was, now);
            }
        }

        internal void Remove()
        {
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Remove();
            foreach (Component component in components.Where(c => c.awake)) component.Send("OnDestroy");
            foreach (Component component in components) component.destroyed = true;
            destroyed = transform.destroyed = true;
            scene.Remove(this);
            transform.parent?.children.Remove(transform);
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { active = active };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.parent = parent;
            parent?.children.Add(copy.transform);
            copy.transform.localPosition = transform.localPosition;
            foreach (Component component in components)
            {
                Component copied = component.Copy(copy);
                copies[component] = copied;
                copy.components.Add(copied);
            }
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform, copies);
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;

        public Transform parent { get; internal set; }

        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            gameObject.Activate(was);
        }

        /// <summary>
        /// Goes over a copy of the children, so a child may be destroyed inside the loop.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        Material instance;

        /// <summary>
        /// Read, it gives this renderer its own copy of the material, so the shared one stays unchanged.
        /// </summary>
        public Material material
        {
            get
            {
                if (instance == null) instance = sharedMaterial = new Material(sharedMaterial);
                return instance;
            }
            set
            {
                sharedMaterial = value;
                instance = null;
            }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name) { this.name = name; }

        public Material(Material source) : this(source.name + " (Instance)")
        {
            colors = new Dictionary<string, Color>(source.colors);
        }

        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;

        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color color) ? color : default;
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

        public static Color magenta => new Color(1f, 0f, 1f);

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public struct Vector3
    {
        /// <summary>
        /// Vector3 has no coordinates here, so every position is the same value.
        /// </summary>
        public static Vector3 zero => new Vector3();
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class HideInInspector : Attribute { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// max is exclusive.
        /// </summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>
    /// The host's side: Unity runs the frames and quits the player; here the example and the tests do.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Start once for each enabled component before its first frame, then Update.
        /// </summary>
        public static void Frame()
        {
            List<Component> live = Object.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components).ToList();
            foreach (Component component in live.Where(c => !c.started))
            {
                if (!component || !component.gameObject.activeInHierarchy) continue;
                component.started = true;
                component.Send("Start");
            }
            foreach (Component component in live.Where(c => c && c.gameObject.activeInHierarchy)) component.Send("Update");
        }

        /// <summary>
        /// OnApplicationPause to the active objects, then every root object destroyed.
        /// </summary>
        public static void Quit()
        {
            // The message goes out with no argument, so only a parameterless OnApplicationPause is
            // reached. Unity passes a bool to OnApplicationPause and sends OnApplicationQuit when
            // quitting.
            foreach (GameObject go in Object.scene.Where(go => go.activeInHierarchy).ToArray()) go.SendMessage("OnApplicationPause");
            foreach (GameObject go in Object.scene.Where(go => go.transform.parent == null).ToArray()) Object.Destroy(go);
        }
    }
}
