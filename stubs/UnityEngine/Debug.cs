// Stand-in for the Unity engine's Debug, Gizmos and LayerMask (the engine can't be had here): the
// console and the scene view are this program's console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { Debug.Log("Gizmos line " + from + " to " + to); }
    }

    public struct LayerMask
    {
        // Only the built-in "Default" layer exists here.
        public static int NameToLayer(string layerName) { return layerName == "Default" ? 0 : -1; }
    }
}
