/*
 * Stand-in for the XNA Framework 3.1 host, not the real framework: content loading. A texture
 * asset such as "Tiles\\Bomb" is read from Content/Tiles/Bomb.png under the program's folder; its
 * width and height come from the PNG header and its pixels are blank.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message)
        {
        }
    }

    public class ContentManager
    {
        internal ContentManager()
        {
        }

        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            string path = Path.Combine(AppContext.BaseDirectory, RootDirectory, assetName.Replace('\\', '/') + ".png");
            if (!File.Exists(path))
                throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");
            byte[] header = new byte[24];
            using (FileStream file = File.OpenRead(path))
                file.ReadExactly(header, 0, header.Length);
            int width = header[16] << 24 | header[17] << 16 | header[18] << 8 | header[19];
            int height = header[20] << 24 | header[21] << 16 | header[22] << 8 | header[23];
            return (T)(object)new Texture2D(width, height, assetName);
        }
    }
}
