// A stand-in for the Unity engine, not the engine: objects, components and the scene's hierarchy,
// only as far as the scripts in src/ use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        // Takes effect at the end of the frame.
        public static void Destroy(Object o) => Engine.destroys.Add(o);

        /// <summary>
        /// The copy keeps the original's name, where Unity appends "(Clone)". Only a GameObject can
        /// be passed here, while Unity copies any Object.
        /// </summary>
        public static Object Instantiate(Object original) => ((GameObject)original).Copy(null);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        // The stand-in's own: active, and so are all its parents.
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This only sets the flag. Unlike Unity, no OnEnable or OnDisable is sent.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            // As Unity's serializer does: public strings start as "" and public lists as empty lists.
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                bool list = f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>);
                if (f.GetValue(component) == null && (list || f.FieldType == typeof(string)))
                    f.SetValue(component, list ? Activator.CreateInstance(f.FieldType) : "");
            }
            // No Awake or OnEnable is sent, where Unity calls them inside AddComponent. A script's
            // first message here is Start, in the next frame the engine runs.
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

        // Itself first, then its children, depth first.
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                found = found ?? child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshRenderer>();
            go.AddComponent<Collider>();
            return go;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject go = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            go.transform.parent = parent;
            go.transform.local = transform.local;
            go.transform.rotation = transform.rotation;
            foreach (Component c in components)
                go.components.Add(c.CopyTo(go));
            foreach (Transform child in transform.children)
                child.gameObject.Copy(go.transform);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();

        // Field values copied.
        internal Component CopyTo(GameObject go)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = go;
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

        public static void print(object message) => Console.WriteLine(message);

        // Runs at once up to the first yield.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Coroutine c = new Engine.Coroutine { owner = this, routine = routine };
            if (Engine.Advance(c))
                Engine.coroutines.Add(c);
        }

        // Unity's messages: the script's method of that name, private or public, if it has one.
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Transform : Component
    {
        public Quaternion rotation;
        internal Vector3 local; // the offset to the parent; the world position where there is none
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position
        {
            // Parent rotation and scale are ignored: the world position is the parent's plus the
            // offset, where Unity rotates and scales that offset.
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        // Setting it keeps the world position.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }
    }
}
