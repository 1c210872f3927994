// A stand-in for the Unity engine, not the engine: its frame loop, input, resources and scene
// loading. Engine is the stand-in's own: the few calls a host needs to register scenes and a
// resource, hold and press keys, and run frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        const int rate = 60; // frames per second of game time
        static int frame;
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> objects = new List<GameObject>(); // the running scene's
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static KeyCode? pressed;
        internal static string nextScene;
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static List<Object> destroys = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int resumeFrame;
        }

        public static float time => frame / (float)rate;

        // A prefab for Resources.Load, in no scene.
        public static void AddAsset(string path, GameObject prefab)
        {
            assets[path] = prefab;
            Unlist(prefab, false);
        }

        public static void Press(KeyCode key)
        {
            pressed = key;
            Frame();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * rate); i++)
                Frame();
        }

        public static List<T> Running<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject o in objects)
                if (o.activeInHierarchy)
                    found.AddRange(o.components.FindAll(c => c is T).ConvertAll(c => (T)c));
            return found;
        }

        public static void Frame()
        {
            frame++;
            List<MonoBehaviour> scripts = Running<MonoBehaviour>();
            foreach (MonoBehaviour m in scripts.FindAll(m => !m.started && m.enabled))
            {
                m.started = true;
                m.Send("Start");
            }
            Physics();
            foreach (MonoBehaviour m in scripts)
                if (m.started && m.enabled && m.gameObject.activeInHierarchy)
                    m.Send("Update");
            // A coroutine is dropped only once its owner is destroyed. Unity also stops it when
            // the owner's GameObject is deactivated; here it keeps running on an inactive object.
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.owner || (frame >= c.resumeFrame && !Advance(c)))
                    coroutines.Remove(c);
            EndFrame();
        }

        // Runs c up to its next yield: null or a number waits a frame, WaitForSeconds its seconds.
        internal static bool Advance(Coroutine c)
        {
            if (!c.routine.MoveNext())
                return false;
            float seconds = c.routine.Current is WaitForSeconds w ? w.seconds : 0;
            c.resumeFrame = frame + Math.Max(1, (int)Math.Ceiling(seconds * rate - 0.001));
            return true;
        }

        static void Physics()
        {
            // Only velocity moves a body here. Unlike Unity, there is no gravity, mass or
            // collision response.
            foreach (Rigidbody rb in Running<Rigidbody>())
                rb.transform.position += rb.velocity * (1f / rate);
            List<Collider> colliders = Running<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Triggers(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach ((Collider a, Collider b) in now)
                if (!touching.Contains((a, b)))
                    Message("OnTriggerEnter", a, b);
            // A pair whose object is destroyed or made inactive is dropped without a message.
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && a && b && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    Message("OnTriggerExit", a, b);
            touching = now;
        }

        static bool Triggers(Collider a, Collider b) =>
            a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
            && (a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>()) && a.Overlaps(b);

        static void Message(string message, Collider a, Collider b)
        {
            foreach (Component c in a.gameObject.components.ToArray())
                (c as MonoBehaviour)?.Send(message, b);
            foreach (Component c in b.gameObject.components.ToArray())
                (c as MonoBehaviour)?.Send(message, a);
        }

        static void EndFrame()
        {
            foreach (Object o in destroys)
            {
                o.destroyed = true;
                if (o is Component c)
                    c.gameObject.components.Remove(c);
                if (o is GameObject go)
                {
                    go.transform.parent?.children.Remove(go.transform);
                    Unlist(go, true);
                }
            }
            destroys.Clear();
            if (nextScene != null)
            {
                foreach (GameObject o in objects.ToArray())
                    Unlist(o, true);
                coroutines.Clear();
                touching.Clear();
                string name = nextScene;
                nextScene = null;
                scenes[name]();
            }
            pressed = null;
        }

        // Takes go and its children out of the running scene.
        static void Unlist(GameObject go, bool destroyed)
        {
            objects.Remove(go);
            go.destroyed = destroyed;
            go.components.ForEach(c => c.destroyed = destroyed);
            go.transform.children.ForEach(child => Unlist(child.gameObject, destroyed));
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode { Z, LeftArrow, RightArrow, UpArrow, DownArrow }

    public static class Input
    {
        // -1, 0 or 1 from the arrow keys held.
        public static float GetAxisRaw(string axis) =>
            axis == "Horizontal" ? Axis(KeyCode.RightArrow, KeyCode.LeftArrow) : Axis(KeyCode.UpArrow, KeyCode.DownArrow);

        /// <summary>
        /// GetAxisRaw treats every axis name but "Horizontal" as the up and down arrows, whereas
        /// Unity throws for an axis its Input Manager does not define.
        /// </summary>
        static float Axis(KeyCode plus, KeyCode minus) => (Engine.held.Contains(plus) ? 1 : 0) - (Engine.held.Contains(minus) ? 1 : 0);

        // True on the one frame in which the key went down.
        public static bool GetKeyDown(KeyCode key) => Engine.pressed == key;
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.assets.GetValueOrDefault(path);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame, by the host's builder for that name.
        public static void LoadScene(string sceneName)
        {
            if (Engine.scenes.ContainsKey(sceneName))
                Engine.nextScene = sceneName;
            else
                Console.Error.WriteLine("Scene '" + sceneName + "' has no builder here; nothing is loaded.");
        }
    }
}
