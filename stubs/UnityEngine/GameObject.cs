// Stand-in for Unity's engine: GameObject, Component, Behaviour and Transform (the object tree, active flags, component lookup).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool keep;      // DontDestroyOnLoad
        internal bool isPrefab;  // template tree: never active, receives no messages
        readonly Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            tr = new Transform { gameObjectField = this };
            components.Add(tr);
            if (register) Host.objects.Add(this);
        }

        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag is set that is not defined
        /// in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = tr; !(t is null); t = t.parentField)
                    if (!t.gameObjectField.activeSelfField || t.gameObjectField.isPrefab || t.gameObjectField.destroyed) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            bool now = activeInHierarchy;
            if (was != now) Host.Activate(this, now);
        }

        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return tr;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObjectField = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Host.behaviours.Add(mb);
                if (activeInHierarchy) Host.Wake(mb);
            }
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in components) if (c.GetType().Name == type) return c;
            return null;
        }
        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(tr, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (var c in t.gameObject.components) if (c is T x) list.Add(x);
            foreach (var ch in t.children.ToArray()) Collect(ch, includeInactive, list);
        }

        public void SendMessage(string methodName) => Host.SendMessage(this, methodName, false, null);
        public void SendMessage(string methodName, object value) => Host.SendMessage(this, methodName, true, value);

        /// <summary>Active object by name, or by path "a/b" (a leading '/' anchors at a root object).</summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            string[] parts = name.Trim('/').Split('/');
            bool anchored = name.StartsWith("/");
            foreach (var go in Host.objects)
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform; bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parentField; ok = !(t is null) && t.name == parts[i]; }
                if (ok && (!anchored || t.parentField is null)) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectField;
        public GameObject gameObject => gameObjectField;
        public Transform transform => gameObjectField?.transform;
        public override string name { get => gameObjectField?.name; set { if (gameObjectField != null) gameObjectField.name = value; } }
        public string tag { get => gameObjectField?.tag; set => gameObjectField.tag = value; }

        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public Component GetComponent(Type type) => gameObjectField?.GetComponent(type);
        public Component GetComponent(string type) => gameObjectField?.GetComponent(type);
        public T GetComponent<T>() => gameObjectField == null ? default : gameObjectField.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObjectField.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => gameObjectField.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObjectField.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (this is MonoBehaviour mb && mb.awoken && !destroyed && gameObjectField.activeInHierarchy)
                    Host.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    /// <summary>World position = parent's world position + localPosition (parents' scale and rotation do not move children); rotations compose.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos = Vector3.zero, scale = Vector3.one;
        Quaternion localRot = Quaternion.identity;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 position
        {
            // Unlike Unity, the parent's rotation and scale are not applied. A child at
            // localPosition (1,0,0) under a parent at (5,0,0) that is rotated 90° about y and
            // scaled by 2 is at (6,0,0) here, while Unity gives (5,0,-2).
            get => parentField is null ? localPos : parentField.position + localPos;
            set => localPos = parentField is null ? value : value - parentField.position;
        }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Quaternion rotation
        {
            get => parentField is null ? localRot : parentField.rotation * localRot;
            set => localRot = parentField is null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }
        public Vector3 localScale { get => scale; set => scale = value; }
        public Vector3 forward => rotation * Vector3.forward;

        public Transform parent
        {
            get => parentField;
            set
            {
                if (ReferenceEquals(value, parentField)) return;
                for (Transform t = value; !(t is null); t = t.parentField) if (ReferenceEquals(t, this)) return;
                var go = gameObjectField;
                bool was = go.activeInHierarchy;
                Vector3 wp = position; Quaternion wr = rotation;
                parentField?.children.Remove(this);
                parentField = value;
                value?.children.Add(this);
                position = wp; rotation = wr;
                bool now = go.activeInHierarchy;
                if (was != now) Host.Activate(go, now);
            }
        }
        public Transform root { get { var t = this; while (!(t.parentField is null)) t = t.parentField; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        /// <summary>Child by name (inactive ones too), or a path "a/b" below this transform.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (var part in name.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (!c.destroyed && c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) => Find(name);

        public void DetachChildren() { foreach (var c in children.ToArray()) c.parent = null; }
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
        }
        /// <summary>
        /// Only this transform's own scale and rotation are applied, not its parents'. Take a
        /// parent scaled by 2, with this transform at the parent's origin at scale 1:
        /// TransformPoint((1,0,0)) gives position plus (1,0,0) here, while Unity's full hierarchy
        /// gives position plus (2,0,0).
        /// </summary>
        public Vector3 TransformPoint(Vector3 position) => this.position + rotation * Vector3.Scale(scale, position);
    }
}
