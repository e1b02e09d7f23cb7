// Stand-in for the Unity engine (not Unity's code): values, maths, attributes and the components the scripts use.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * System.Math.Clamp(t, 0f, 1f);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    }

    public static class Mathf
    {
        public static float Acos(float f) => (float)System.Math.Acos(f);

        public static float Sin(float f) => (float)System.Math.Sin(f);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    public class SerializeField : System.Attribute
    {
    }

    public class RangeAttribute : System.Attribute
    {
        /// <summary>
        /// The limits are dropped here, whereas Unity's RangeAttribute keeps them as its min and
        /// max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class Camera : Component
    {
        /// <summary>
        /// This is the first camera in the scene, unlike Unity, which returns the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.s_scene.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, float> m_stateLengths = new Dictionary<string, float>();
        private string m_state;

        // The scene gives each state its length, as the controller asset would.
        public void AddState(string stateName, float length) => m_stateLengths[stateName] = length;

        public void Play(string stateName) => m_state = stateName;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = m_stateLengths[m_state] };
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Text : Component
    {
        public string text;
    }
}
