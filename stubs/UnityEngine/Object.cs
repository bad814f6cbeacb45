// A stand-in for the Unity engine, not Unity's code: the object model that the game's scripts call
// (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform), written from their use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored and nothing adds the required component here, while Unity adds it
        /// when the component is added.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class CreateAssetMenu : Attribute
    {
        public string menuName, fileName;
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Gone => destroyed;

        static bool IsNull(Object o) => o is null || o.Gone;

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || IsNull(a) && IsNull(b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        internal Object Clone() => (Object)MemberwiseClone();

        /// <summary>
        /// Only a GameObject can be passed here, and a Component fails the cast; Unity's Destroy
        /// also removes single components.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroying.Add((GameObject)obj);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = original.Copy(map);
            foreach (var c in map.Values.OfType<Component>())
            {
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object v && map.TryGetValue(v, out var n)) f.SetValue(c, n);
                    }
                }
            }
            // The rotation argument is ignored here, while Unity applies it to the copy.
            copy.transform.position = position;
            foreach (var b in map.Values.OfType<MonoBehaviour>()) Engine.Wake(b);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        /// <summary>
        /// This is always true here, whereas Unity reports false when the object or one of its
        /// parents is inactive.
        /// </summary>
        public bool activeInHierarchy => true;

        /// <summary> A RectTransform among the types gives the object a RectTransform, as in Unity. </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Of the listed types, only RectTransform has any effect here; Unity also adds every
            // other listed component.
            transform = Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Attach(new T());
            if (Engine.awake && c is MonoBehaviour b) Engine.Wake(b);
            return c;
        }

        T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var g = (GameObject)Clone();
            map[this] = g;
            g.components = components.Select(c => (Component)(map[c] = c.Clone())).ToList();
            g.transform = (Transform)map[transform];
            g.transform.parentTransform = null;
            g.transform.children = new List<Transform>();
            Engine.objects.Add(g);
            foreach (var child in transform.children) child.gameObject.Copy(map).transform.parent = g.transform;
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal override bool Gone => gameObject is null || gameObject.destroyed;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool started;

        internal void Send(string message, params object[] args)
        {
            var key = (GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                messages[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(this, args);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => Engine.coroutines.Remove(routine);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wakeTime;
        internal int frame;

        internal void Step()
        {
            frame = Engine.frame;
            if (!routine.MoveNext()) Engine.coroutines.Remove(this);
            else wakeTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        Vector3 worldPosition;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return worldPosition; }
            set { Move(value - worldPosition); }
        }

        void Move(Vector3 delta)
        {
            worldPosition += delta;
            foreach (var child in children) child.Move(delta);
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public bool IsChildOf(Transform parent) => this == parent || parentTransform != null && parentTransform.IsChildOf(parent);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta, anchoredPosition;
    }
}
