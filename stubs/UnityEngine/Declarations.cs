// Stand-in for the Unity engine's enums and attributes that the game's scripts name (the engine
// can't be had here).
using System;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1 }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum TextureFormat { RGB24 = 3 }

    public enum KeyCode { None = 0, Space = 32 }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    // AddComponent adds the named component first when the object has none.
    public class RequireComponent : Attribute
    {
        public readonly Type Required;

        public RequireComponent(Type requiredComponent)
        {
            Required = requiredComponent;
        }
    }

    public class ExecuteInEditMode : Attribute { }

    public class HideInInspector : Attribute { }
}
