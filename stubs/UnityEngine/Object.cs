// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components,
// behaviours and transforms, with the members the scripts and the start call. Not an engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Gone(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which gives the clone that
        /// rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Clone(original, null, original.name + "(Clone)");
            clone.transform.position = position;
            Engine.AwakeAll(clone);
            return clone;
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject clone = Clone(original, parent, original.name + "(Clone)");
            Engine.AwakeAll(clone);
            return clone;
        }

        public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (GameObject go in Engine.objects)
            {
                T found = go.GetComponent<T>();
                if (found != null && go.activeInHierarchy) return found;
            }
            return null;
        }

        static GameObject Clone(GameObject original, Transform parent, string name)
        {
            GameObject copy = new GameObject(name);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                // A shallow field copy: a field that points into the original hierarchy still
                // points there in the clone, whereas Unity redirects such references to the
                // matching copies in the clone.
                Component d = (Component)c.MemberwiseClone();
                d.gameObject = copy;
                if (d is MonoBehaviour b) b.awake = b.started = false;
                copy.components.Add(d);
            }
            foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform, child.gameObject.name);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>Creates the object in the loaded scene (the start builds scenes this way).</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>A Transform subclass (RectTransform) replaces the object's transform.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            if (c is Transform t)
            {
                Transform old = transform;
                components.Remove(old);
                transform = t;
                if (old != null)
                {
                    t.parent = old.parent;
                    t.localPosition = old.localPosition;
                    old.parent = null;
                }
            }
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return null;
        }

        public void SetActive(bool value) { active = value; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Setting the parent keeps the local position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            // Unity's parent setter keeps the world position instead; here the local position
            // stays, so the world position shifts by the difference between the old and new
            // parents' positions.
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        /// <summary>
        /// Sums the ancestors' local positions only; rotation and scale play no part, unlike Unity.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform GetChild(int index) { return children[index]; }
        public int childCount { get { return children.Count; } }
        public void Translate(Vector3 translation) { position = position + translation; }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Rect rect;

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) rect.width = size;
            else rect.height = size;
        }
    }
}
