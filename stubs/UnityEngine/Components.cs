// Stand-in for the Unity engine's Component, Behaviour, MonoBehaviour, Collider and Transform (the
// engine can't be had here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        /// <summary>
        /// Settable from within the assembly here, unlike Unity, where a component's gameObject is
        /// read-only.
        /// </summary>
        public GameObject gameObject { get; internal set; }

        public Collider collider { get { return GetComponent<Collider>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            gameObject.SendMessage(methodName, options);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }

        internal override void OnDestroyed()
        {
            Behaviour behaviour = this as Behaviour;
            if (behaviour != null && behaviour.enabled && gameObject.activeInHierarchy) Engine.Send(this, "OnDisable", null);
            Engine.Send(this, "OnDestroy", null);
            gameObject.m_components.Remove(this);
            base.OnDestroyed();
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;

        /// <summary>
        /// Returns nothing in this stub, unlike Unity, whose StartCoroutine returns a Coroutine
        /// that can be yielded on or passed to StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (m_parent != null) m_parent.m_children.Remove(this);
                m_parent = value;
                if (value != null) value.m_children.Add(this);
            }
        }
    }
}
