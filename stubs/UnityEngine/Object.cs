// Stand-in for the Unity engine: objects, the object tree and behaviours, as far as src/ and example/ use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        internal virtual bool IsDestroyed => false;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.IsDestroyed;

        // A destroyed object compares equal to null and tests false, as in the engine.
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be passed; a component makes the cast throw, whereas Unity clones
        /// the component's object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) => ((GameObject)original).Clone();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroyQueue.Add((obj as Component)?.gameObject ?? (GameObject)obj);

        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).keep = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        internal bool keep;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        internal override bool IsDestroyed => destroyed;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Awake runs at once, as when a component is added in the engine.</summary>
        public Component AddComponent(Type type)
        {
            Component component = Attach((Component)Activator.CreateInstance(type, true));
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Matches the exact name only; Unity also accepts a path such as "Parent/Child" and skips
        /// inactive objects.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => !o.destroyed && o.tag == tag);

        /// <summary>Copies this object, its components' field values and its children; cloned behaviours get Awake.</summary>
        internal GameObject Clone()
        {
            GameObject copy = CloneTree();
            copy.name = name + "(Clone)";
            foreach (MonoBehaviour behaviour in copy.Tree().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                behaviour.Send("Awake");
            return copy;
        }

        GameObject CloneTree()
        {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer };
            copy.transform.localPosition = transform.localPosition;
            foreach (Component component in components.Where(c => !(c is Transform)))
                copy.Attach(component.Copy());
            foreach (Transform child in transform)
                child.gameObject.CloneTree().transform.SetParent(copy.transform, false);
            return copy;
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal override bool IsDestroyed => gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy()
        {
            Component copy = (Component)MemberwiseClone();
            if (copy is MonoBehaviour behaviour)
                behaviour.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Call(this, methodName, Engine.time + time, 0));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Call(this, methodName, Engine.time + time, repeatRate));

        public void CancelInvoke() => Engine.invokes.RemoveAll(c => ReferenceEquals(c.target, this));

        /// <summary>Calls the named method without arguments, private ones and ones of a base class too.</summary>
        internal void Send(string message)
        {
            Type type = GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, message)] = method;
            }
            try
            {
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    /// <summary>Position only: no rotation or scale.</summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        internal void SetParent(Transform value, bool keepWorld)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            if (keepWorld)
                position = world;
        }

        public void Translate(Vector3 translation) => localPosition = localPosition + translation;

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required types are ignored, so AddComponent adds nothing extra, unlike Unity, which
        /// adds required components that are missing.
        /// </summary>
        public RequireComponent(Type type, Type type2 = null) { }
    }
}
