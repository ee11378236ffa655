// Stand-in for the Unity engine's Quaternion, Rect and Mathf (the engine can't be had here): only
// what the game calls.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        // Degrees about z, then x, then y, as the engine applies them.
        public static Quaternion Euler(Vector3 euler)
        {
            double half = Math.PI / 360.0;
            double cx = Math.Cos(euler.x * half), sx = Math.Sin(euler.x * half);
            double cy = Math.Cos(euler.y * half), sy = Math.Sin(euler.y * half);
            double cz = Math.Cos(euler.z * half), sz = Math.Sin(euler.z * half);
            return new Quaternion
            {
                x = (float)(cy * sx * cz + sy * cx * sz),
                y = (float)(sy * cx * cz - cy * sx * sz),
                z = (float)(cy * cx * sz - sy * sx * cz),
                w = (float)(cy * cx * cz + sy * sx * sz)
            };
        }
    }

    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float xMin { get { return x; } }
        public float yMin { get { return y; } }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }
}
