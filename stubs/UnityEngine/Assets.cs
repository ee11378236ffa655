// Stand-in for the Unity engine's assets (the engine can't be had here): ScriptableObject,
// TextAsset, Material, Texture2D, WWWForm and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = Activator.CreateInstance<T>();
            // Only OnEnable is sent in this stub; Unity's CreateInstance also calls Awake before
            // OnEnable.
            Engine.Send(instance, "OnEnable", null);
            return instance;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public class Material : Object { }

    // Stands in for the renderer: there is no screen content, so the pixels are black.
    public class Texture2D : Object
    {
        private readonly int m_width;
        private readonly int m_height;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_width = width;
            m_height = height;
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, where ReadPixels copies screen pixels into the
        /// texture; Apply, which in Unity uploads changes, does nothing here either.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        // A PNG file of the texture's size: 8-bit RGB rows, each with filter byte 0.
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            MemoryStream header = new MemoryStream();
            WriteBigEndian(header, (uint)m_width);
            WriteBigEndian(header, (uint)m_height);
            header.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
            WriteChunk(png, "IHDR", header.ToArray());
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + m_width * 3];
                for (int y = 0; y < m_height; y++) zlib.Write(row, 0, row.Length);
            }
            WriteChunk(png, "IDAT", pixels.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream png, string type, byte[] data)
        {
            byte[] typed = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(typed, 0);
            data.CopyTo(typed, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            WriteBigEndian(png, (uint)data.Length);
            png.Write(typed, 0, typed.Length);
            WriteBigEndian(png, ~crc);
        }

        private static void WriteBigEndian(Stream stream, uint value)
        {
            stream.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
        }
    }

    // Keeps its fields, so what was posted can be read back.
    public class WWWForm
    {
        public readonly Dictionary<string, object> Fields = new Dictionary<string, object>();

        public void AddField(string fieldName, string value)
        {
            Fields[fieldName] = value;
        }

        /// <summary>
        /// fileName is ignored in this stub; Unity's WWWForm sends it with the data as the uploaded
        /// file's name.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            Fields[fieldName] = contents;
        }
    }

    public static class Resources
    {
        // Reads Resources/<path>.xml or .txt beside the running program.
        public static Object Load(string path)
        {
            foreach (string extension in new[] { ".xml", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }
}
