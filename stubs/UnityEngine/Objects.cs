// Stand-in for the Unity engine, not the engine itself: objects, transforms and scripts, with only
// the members that the game's scripts, the host and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        string _name;
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }
        internal virtual bool Gone => destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.Gone, bn = b is null || b.Gone;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object o) { if (!(o is null)) Engine.destroyQueue.Add(o); }

        /// <summary>Copies the object with its components and children; references inside the copied
        /// tree point at the copies.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
                        else if (v is Object[] a)
                        {
                            var b = (Object[])a.Clone();
                            for (int i = 0; i < b.Length; i++) if (!(b[i] is null) && map.TryGetValue(b[i], out Object n)) b[i] = n;
                            f.SetValue(c, b);
                        }
                    }
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name) { tag = g.tag, layer = g.layer, active = g.active };
            map[g] = c;
            map[g.transform] = c.transform;
            c.transform.SetParent(parent);
            c.transform.localPosition = g.transform.localPosition;
            c.transform.localRotation = g.transform.localRotation;
            foreach (Component k in g.components.Where(k => !(k is Transform)))
            {
                var n = (Component)k.MemberwiseClone();
                n.gameObject = c;
                if (n is MonoBehaviour m) m.started = false;
                c.components.Add(n);
                map[k] = n;
            }
            foreach (Transform child in g.transform.children) Copy(child.gameObject, c.transform, map);
            return c;
        }
    }
#pragma warning restore 660, 661

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !Gone && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // SetActive here also passes a show or hide line to Engine.Log, which Unity's
            // SetActive does not do.
            Engine.Log((value ? "show " : "hide ") + name);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>The first active object of the loaded scene with that name.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Gone => destroyed || gameObject.Gone;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so changing it calls no OnEnable or OnDisable, unlike Unity, where
        /// enabled is a property that does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        /// <summary>
        /// A name that matches no method throws here, since GetMethod then gives null, while Unity
        /// logs an error instead of throwing.
        /// </summary>
        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => _parent;
            set { Vector3 p = position; Quaternion r = rotation; SetParent(value); position = p; rotation = r; }
        }

        internal void SetParent(Transform value)
        {
            _parent?.children.Remove(this);
            _parent = value;
            value?.children.Add(this);
        }

        public Vector3 position
        {
            // Position here ignores scale, unlike Unity, where a parent's scale also multiplies
            // the local position.
            get => _parent is null ? localPosition : _parent.position + _parent.rotation * localPosition;
            set => localPosition = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent is null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Transform GetChild(int index) => children[index];
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { }
}
