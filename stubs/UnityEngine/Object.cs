// Stand-in for Unity's engine: UnityEngine.Object (names, "destroyed equals null", Destroy, Instantiate, DontDestroyOnLoad, FindObjectOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public Object() { }
        public virtual string name { get => _name; set => _name = value ?? ""; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (a is null || b is null) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : (o is null && destroyed);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";
        internal virtual void OnCloned() { }

        // ---- destruction ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            if (t > 0) Host.timedDestroys.Add((Host.time + t, obj));
            else if (!Host.pendingDestroys.Contains(obj)) Host.pendingDestroys.Add(obj);
        }

        /// <summary>Keeps the root of the object (GameObject or Component) across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is null) return;
            go.transform.root.gameObject.keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Host.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        // ---- instantiation ----
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

        static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                var copy = (Object)original.MemberwiseClone();
                copy.destroyed = false;
                copy.name = original.name + "(Clone)";
                copy.OnCloned();
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(src, null, map);
            var fieldCopies = new List<(Component from, Component to)>();
            foreach (var kv in map) if (kv.Key is Component c && !(c is Transform)) fieldCopies.Add((c, (Component)kv.Value));
            foreach (var (from, to) in fieldCopies) { CopyFields(from, to, map); to.OnCloned(); }
            root.name = src.name + "(Clone)";
            root.transform.localPosition = pos ?? src.transform.position;
            root.transform.localRotation = rot ?? src.transform.rotation;
            if (Host.IsPrefabTree(src)) root.activeSelfField = true;
            foreach (var kv in map) if (kv.Value is GameObject g) Host.objects.Add(g);
            foreach (var kv in map) if (kv.Value is Component c && c is MonoBehaviour mb) Host.behaviours.Add(mb);
            if (root.activeInHierarchy) Host.Activate(root, true);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false);
            go.tag = src.tag; go.layer = src.layer; go.activeSelfField = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (parent != null) { go.transform.parentField = parent; parent.children.Add(go.transform); }
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObjectField = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] CopyableFields(Type t)
        {
            if (fieldCache.TryGetValue(t, out var fs)) return fs;
            var list = new List<FieldInfo>();
            // In this stub a script's private fields marked [SerializeField] are not copied,
            // unlike Unity, which serializes them. Public fields that Unity does not serialize,
            // such as readonly fields or dictionaries, are copied here anyway, and a dictionary
            // ends up shared by reference.
            for (Type x = t; x != null && x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component) && x != typeof(Object); x = x.BaseType)
                foreach (var f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || !typeof(MonoBehaviour).IsAssignableFrom(t)) list.Add(f);   // a script's private fields are not serialized: the copy keeps its own initial values
            return fieldCache[t] = list.ToArray();
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
            foreach (var f in CopyableFields(from.GetType()))
                f.SetValue(to, Remap(f.GetValue(from), map));
        }

        // Re-points references into the copied tree; arrays and lists are copied one level.
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array arr && arr.Rank == 1)
            {
                var copy = (Array)arr.Clone();
                if (typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(Remap(e, map));
                return copy;
            }
            // Any other reference, such as an instance of a plain [Serializable] class, is shared
            // between original and copy in this stub, whereas Unity gives the copy its own
            // deserialized instance.
            return v;
        }
    }
}
