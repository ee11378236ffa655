// Stand-in for the Unity engine's GameObject (the engine can't be had here): the components of one
// object of the scene, the messages sent to them, and its active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        private bool m_active = true;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.s_objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool wasActive = activeInHierarchy;
            m_active = value;
            if (wasActive != activeInHierarchy) ActiveChanged(!wasActive);
        }

        private void ActiveChanged(bool active)
        {
            foreach (Component component in m_components.ToArray())
            {
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null && behaviour.enabled) Engine.Send(behaviour, active ? "OnEnable" : "OnDisable", null);
            }
            foreach (Transform child in transform.m_children.ToArray())
            {
                if (child.gameObject.m_active) child.gameObject.ActiveChanged(active);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.Required) == null) AddComponent(require.Required);
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            m_components.Add(component);
            // Awake is sent at once here even when the object is inactive, unlike Unity, which
            // waits until the object first becomes active.
            Engine.Send(component, "Awake", null);
            Behaviour behaviour = component as Behaviour;
            if (behaviour != null && behaviour.enabled && activeInHierarchy) Engine.Send(component, "OnEnable", null);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return m_components.Find(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : Component
        {
            return GetComponent(typeof(T)) as T;
        }

        // This object first, then its children.
        public T GetComponentInChildren<T>() where T : Component
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            CollectComponents(found);
            return found.ToArray();
        }

        /// <summary>
        /// Walks every child, active or not, unlike Unity, whose GetComponentsInChildren and
        /// GetComponentInChildren skip inactive objects when called without an includeInactive
        /// argument.
        /// </summary>
        private void CollectComponents<T>(List<T> found) where T : Component
        {
            foreach (Component component in m_components)
            {
                if (component is T) found.Add((T)component);
            }
            foreach (Transform child in transform.m_children)
            {
                child.gameObject.CollectComponents(found);
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        // Every component that has the method gets it, enabled or not, as in the engine.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component component in m_components.ToArray())
            {
                received |= Engine.Send(component, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        internal override void OnDestroyed()
        {
            transform.parent = null;
            foreach (Transform child in transform.m_children.ToArray())
            {
                DestroyImmediate(child.gameObject);
            }
            foreach (Component component in m_components.ToArray())
            {
                DestroyImmediate(component);
            }
            Engine.s_objects.Remove(this);
            base.OnDestroyed();
        }
    }
}
