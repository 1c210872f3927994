// A stand-in for the Unity engine, not the engine: the components, maths and colours that the
// scripts in src/ use, with only the members they use.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1); // the stand-in's own: the box centred on its object

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position;
            return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y
                && Math.Abs(d.z) * 2 < size.z + other.size.z;
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string state; // the stand-in's own: the state that Play started last

        public void Play(string stateName) => state = stateName;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This ignores the Camera's enabled flag, unlike Unity, where Camera.main is the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer { }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green => new Color(0, 1, 0, 1);
    }

    public enum PrimitiveType { Cube }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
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

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    // Keeps the Euler angles it was made from; the stand-in composes no rotations.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));

        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
