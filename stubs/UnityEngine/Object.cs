// Stand-in for the Unity engine's Object (the engine can't be had here): a name, hide flags, and
// destruction.
namespace UnityEngine
{
    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        private bool m_destroyed;

        // False for null and for a destroyed object, as the engine tests its objects.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.m_destroyed;
        }

        // The engine defers Destroy to the end of the frame; here both act at once.
        public static void Destroy(Object obj)
        {
            DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj) obj.OnDestroyed();
        }

        internal virtual void OnDestroyed()
        {
            m_destroyed = true;
        }
    }
}
