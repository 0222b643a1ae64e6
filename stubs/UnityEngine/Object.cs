// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour and its coroutines), written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = source.CopyTree(map);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values) Repoint(o, map);
            return (T)map[original];
        }

        // Fields of a copy that pointed inside the original hierarchy point at the matching copies.
        static void Repoint(Object target, Dictionary<Object, Object> map)
        {
            for (Type t = target.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(target);
                    if (value is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(target, copy);
                    else if (value is Array array)
                    {
                        array = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (array.GetValue(i) is Object e && map.TryGetValue(e, out Object ec)) array.SetValue(ec, i);
                        f.SetValue(target, array);
                    }
                }
        }

        internal Object Copy() => (Object)MemberwiseClone();

        public static void Destroy(Object o) => Engine.doomed.Add(o);

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, prefab;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        /// <summary>(host) Keeps this object and its children out of the scene, as a prefab.</summary>
        public GameObject MakePrefab()
        {
            prefab = true;
            return this;
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => transform.parent == null ? !prefab : transform.parent.gameObject.inScene;

        /// <summary>
        /// Only sets the flag here; Unity's SetActive also runs OnEnable or OnDisable on the
        /// object's scripts when the active state changes.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t)
            {
                Transform old = transform;
                t.parent = old.parent;
                t.localPosition = old.localPosition;
                t.localRotation = old.localRotation;
                t.localScale = old.localScale;
                foreach (Transform child in old.Children()) child.parent = t;
                components[0] = t;
            }
            else components.Add(c);
            return c;
        }

        /// <summary>
        /// Compares whole names only, where Unity's GameObject.Find also reads a name containing
        /// '/' as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            map[this] = copy;
            copy.components.Clear();
            foreach (Component c in components)
            {
                var cc = (Component)c.Copy();
                cc.gameObject = copy;
                cc.awoken = cc.started = false;
                copy.components.Add(cc);
                map[c] = cc;
            }
            copy.transform.parent = null;
            foreach (Transform child in transform.Children()) child.gameObject.CopyTree(map).transform.parent = copy.transform;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken, started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so setting it runs no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing here, where Unity's string overload returns the Coroutine it starts.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Engine.Resume(new Engine.Routine { owner = this, body = (IEnumerator)m.Invoke(this, null) });
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
