// Stand-in for the Unity engine: a scene object with its components and its place in the
// hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool active = true;
        internal readonly bool inScene;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = new Transform();
            Attach(transform);
            if (inScene)
            {
                Engine.Roots.Add(this);
            }
        }

        public Transform transform { get; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            return component;
        }

        /// <summary>
        /// Awake runs as soon as a MonoBehaviour is attached to a scene object, even an inactive
        /// one, unlike Unity, which waits until the object becomes active.
        /// </summary>
        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && inScene)
            {
                Engine.Register(behaviour);
            }
        }

        internal GameObject CloneTree(Transform parent)
        {
            var copy = new GameObject(name);
            copy.transform.parent = parent;
            copy.active = active;
            copy.transform.localPosition = transform.localPosition;
            foreach (var component in components)
            {
                if (!(component is Transform))
                {
                    copy.Attach(component.Copy());
                }
            }
            foreach (var child in transform)
            {
                child.gameObject.CloneTree(copy.transform);
            }
            return copy;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (var child in transform)
            {
                child.gameObject.MarkDestroyed();
            }
        }
    }
}
