// Stand-in for the Unity engine: objects, components and the scene's object tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // == treats a destroyed object as null; Equals stays by reference
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        public override string ToString() => $"{name} ({GetType().FullName})";

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>The object goes at the end of the frame. The scripts destroy whole objects only.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Engine.destroyQueue.Add(go);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Here the root of a child's hierarchy is kept, while Unity applies DontDestroyOnLoad
            // only to root objects and warns for others.
            var t = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode)
        {
            return Engine.Live().OfType<T>().ToArray();
        }

        public static T FindAnyObjectByType<T>() => FindObjectsByType<T>(FindObjectsSortMode.None).FirstOrDefault();
    }
#pragma warning restore CS0660, CS0661

    public enum FindObjectsSortMode { None }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = "" };
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);

        internal virtual Component CopyTo(GameObject owner)
        {
            // A shallow copy: lists and references to objects in the original stay shared, while
            // Unity copies serialized data and remaps references inside the cloned hierarchy to
            // the clones.
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            if (co.Advance()) Engine.routines.Add(co);
            return co;
        }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        // Positions are world positions: a child does not follow its parent, and Translate moves
        // along the world axes (the scripts translate only objects with no rotation).
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent => parentTransform;

        public void SetParent(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }

        public void Translate(Vector3 translation) => position += translation;
        public void Translate(Vector3 translation, Space relativeTo) => position += translation;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.scene.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Here only the flag changes, while Unity's SetActive also runs OnEnable or OnDisable on
        /// the object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            // As after Unity's deserialization: serialized lists and serializable classes are non-null.
            for (var t = typeof(T); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var ft = f.FieldType;
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
                    bool list = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
                    bool plain = ft.IsClass && (ft.Attributes & TypeAttributes.Serializable) != 0 && !ft.IsGenericType && !ft.IsArray && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft);
                    if (serialized && (list || plain) && f.GetValue(c) == null) f.SetValue(c, Activator.CreateInstance(ft));
                }
            }
            components.Add(c);
            return c;
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.SetParent(parent);
            foreach (var c in components.Skip(1)) copy.components.Add(c.CopyTo(copy));
            foreach (var child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }

        internal static IEnumerable<GameObject> Active => Engine.scene.Where(go => go.activeInHierarchy);
        /// <summary>
        /// Matches the whole name only, while Unity's Find also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Active.FirstOrDefault(go => go.name == name);
        /// <summary>
        /// A tag that is not defined gives null here, while Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Active.FirstOrDefault(go => go.tag == tag);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Active.Where(go => go.tag == tag).ToArray();
    }
}
