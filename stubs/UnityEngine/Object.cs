// A stand-in of the Unity engine (Unity 4 API): objects, components and the transform hierarchy, with only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return a ? (object)a == b : !b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            Component part = original as Component;
            GameObject copy = Copy(part ? part.gameObject : (GameObject)original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return part ? copy.components[part.gameObject.components.IndexOf(part)] : copy;
        }

        static GameObject Copy(GameObject source, Transform parent) {
            // The copy keeps the source's name; Unity names a clone with "(Clone)" added.
            GameObject copy = new GameObject(source.name);
            copy.activeSelf = source.activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            foreach (Component c in source.components.Skip(1)) {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.stage = 0;
                copy.components.Add(clone);
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        public static void Destroy(Object o) {
            if (!o) return;
            // Destruction takes effect at once here; Unity destroys the object after the current
            // Update loop, at the end of the frame.
            o.destroyed = true;
            if (o is GameObject go) {
                Engine.objects.Remove(go);
                foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
                if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
                foreach (Component c in go.components) c.destroyed = true;
            }
            else ((Component)o).gameObject.components.Remove((Component)o);
        }

        public static Object[] FindObjectsOfType(Type type) {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) {
            activeSelf = value;
            Engine.routines.RemoveAll(r => !r.Key.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// Matches the whole name only; Unity also takes a path such as "Parent/Child".
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }

        public T AddComponent<T>() where T : Component {
            // No Awake runs here; Unity calls Awake during AddComponent when the object is active.
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component {
        public bool enabled = true;
        internal int stage;

        public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
    }

    // Translation only: a child's world position is its parent's plus its localPosition; the rotation is kept as Euler angles.
    public class Transform : Component {
        public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;

        public Vector3 position {
            get { return up ? up.position + localPosition : localPosition; }
            set { localPosition = up ? value - up.position : value; }
        }

        public Transform parent {
            get { return up; }
            set {
                Vector3 world = position;
                if (up) up.children.Remove(this);
                up = value;
                if (value) value.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Searches direct children by exact name; Unity also takes a path of names.
        /// </summary>
        public Transform FindChild(string name) { return children.Find(c => c.gameObject.name == name); }

        public void Rotate(Vector3 axis, float angle) { rotation.eulerAngles += axis * angle; }
    }
}
