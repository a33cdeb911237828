// Stand-in for Unity's Sprite, AudioClip, TextAsset, Texture2D and WWW (UnityEngine); not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // Placeholders with a name, made by the player.
    public sealed class Sprite : Object { }
    public sealed class AudioClip : Object { }

    public sealed class TextAsset : Object
    {
        readonly string content;
        internal TextAsset(string name, string text) { this.name = name; content = text; }
        public string text { get { return content; } }
    }

    public sealed class Texture2D : Object
    {
        // The bytes of a blank 1×1 white image.
        public byte[] EncodeToPNG()
        {
            return new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48,
                0x44, 0x52, 0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x00, 0x00, 0x00, 0x00, 0x3A, 0x7E,
                0x9B, 0x55, 0x00, 0x00, 0x00, 0x0A, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0xF8, 0x0F, 0x00, 0x01,
                0x01, 0x01, 0x00, 0xB1, 0x38, 0xF6, 0x14, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44, 0xAE, 0x42,
                0x60, 0x82 };
        }

        // Baseline JPEG, one grey component, quantisation all ones, one Huffman code per table:
        // the DC value 1016 (white) and end of block.
        public byte[] EncodeToJPG()
        {
            var j = new List<byte> { 0xFF, 0xD8, 0xFF, 0xDB, 0x00, 0x43, 0x00 };
            for (int i = 0; i < 64; i++) j.Add(1);
            j.AddRange(new byte[] { 0xFF, 0xC0, 0x00, 0x0B, 0x08, 0x00, 0x01, 0x00, 0x01, 0x01, 0x01, 0x11, 0x00 });
            j.AddRange(new byte[] { 0xFF, 0xC4, 0x00, 0x14, 0x00, 0x01 }); j.AddRange(new byte[15]); j.Add(0x0A);
            j.AddRange(new byte[] { 0xFF, 0xC4, 0x00, 0x14, 0x10, 0x01 }); j.AddRange(new byte[15]); j.Add(0x00);
            j.AddRange(new byte[] { 0xFF, 0xDA, 0x00, 0x08, 0x01, 0x01, 0x00, 0x00, 0x3F, 0x00, 0x7F, 0x8F, 0xFF, 0xD9 });
            return j.ToArray();
        }
    }

    // Reads the file (a file:// prefix stripped) at once; yielding it waits one frame.
    public sealed class WWW : IDisposable
    {
        public string text { get; } = "";
        public string error { get; }

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (File.Exists(path)) text = File.ReadAllText(path);
            else error = "Couldn't open file " + path;
        }

        public void Dispose() { }
    }
}
