// Stand-in for the Unity engine (not Unity's code): objects, the hierarchy and components.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool m_destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.m_destroyed;
            bool bNull = b is null || b.m_destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original, Transform parent) => original.Copy(parent);

        /// <summary>
        /// Destruction is immediate here, and only GameObjects can be passed because the cast
        /// throws for anything else. Unity destroys after the current Update loop and can also
        /// remove a single component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var gameObject = (GameObject)obj;
            gameObject.transform.SetParent(null);
            gameObject.Remove();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> s_scene = new List<GameObject>();
        internal readonly List<Component> m_components = new List<Component>();
        private bool m_activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            s_scene.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => m_activeSelf;

        public bool active
        {
            get => activeSelf;
            set => SetActive(value);
        }

        internal bool activeInHierarchy => m_activeSelf && (transform.m_parent == null || transform.m_parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => m_activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            m_components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => m_components.OfType<T>().FirstOrDefault();

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { m_activeSelf = m_activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in m_components.Where(c => !(c is Transform)))
            {
                copy.m_components.Add(component.CopyTo(copy));
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        internal void Remove()
        {
            m_destroyed = true;
            m_components.ForEach(c => c.m_destroyed = true);
            s_scene.Remove(this);
            foreach (Transform child in transform)
            {
                child.gameObject.Remove();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            // Fields are copied shallowly here, so references to objects inside the copied
            // hierarchy still point at the originals. Unity's Instantiate remaps such references
            // to the copies.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        private readonly List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            // World position only adds the parents' positions here, unlike Unity, which also
            // applies their rotation and scale.
            get => m_parent == null ? localPosition : m_parent.position + localPosition;
            set => localPosition = m_parent == null ? value : value - m_parent.position;
        }

        // The world position stays, as Unity's SetParent(parent) keeps it.
        public void SetParent(Transform parent)
        {
            Vector3 world = position;
            m_parent?.m_children.Remove(this);
            m_parent = parent;
            parent?.m_children.Add(this);
            position = world;
        }

        public IEnumerator GetEnumerator() => m_children.ToList().GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal bool m_awoken;
        internal bool m_started;

        public void StartCoroutine(IEnumerator routine) => EngineLoop.Step(this, routine);

        internal override Component CopyTo(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CopyTo(owner);
            copy.m_awoken = copy.m_started = false;
            return copy;
        }
    }
}
