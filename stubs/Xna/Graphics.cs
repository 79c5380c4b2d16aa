/*
 * Stand-in for the XNA Framework 3.1 host, not the real framework: graphics without rendering.
 * Textures keep their pixels in memory, and SpriteBatch records each draw of the frame so that the
 * pad script's snap can print them. SpriteBatch throws where XNA's does: Begin twice, Draw outside
 * Begin and End without Begin.
 */
using System;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode
    {
        AlphaBlend,
        Additive
    }

    public enum SpriteEffects
    {
        None
    }

    public enum SetDataOptions
    {
        None
    }

    public struct Viewport
    {
        public int Width;
        public int Height;
    }

    public class GraphicsDevice
    {
        internal GraphicsDevice(int width, int height)
        {
            Viewport = new Viewport { Width = width, Height = height };
        }

        public Viewport Viewport { get; private set; }

        /// <summary>
        /// Does nothing here, unlike XNA, which fills the render target with the colour.
        /// </summary>
        public void Clear(Color color)
        {
        }
    }

    public class Texture2D
    {
        readonly Color[] _pixels;

        /// <summary>
        /// The asset name of a loaded texture, or its size for one the game made.
        /// </summary>
        internal readonly string Name;

        public Texture2D(GraphicsDevice graphicsDevice, int width, int height)
            : this(width, height, width + "x" + height)
        {
        }

        internal Texture2D(int width, int height, string name)
        {
            Width = width;
            Height = height;
            Name = name;
            _pixels = new Color[width * height];
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public void GetData<T>(T[] data, int startIndex, int elementCount) where T : struct
        {
            Array.Copy(_pixels, 0, data, startIndex, elementCount);
        }

        public void SetData<T>(T[] data, int startIndex, int elementCount, SetDataOptions options) where T : struct
        {
            Array.Copy(data, startIndex, _pixels, 0, elementCount);
        }
    }

    public class SpriteBatch
    {
        bool _begun;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
        }

        /// <summary>
        /// The blend mode is ignored and not recorded here, unlike XNA, where it sets how each
        /// sprite is blended.
        /// </summary>
        public void Begin(SpriteBlendMode blendMode)
        {
            if (_begun)
                throw new InvalidOperationException("Begin cannot be called again until End has been successfully called.");
            _begun = true;
        }

        public void End()
        {
            if (!_begun)
                throw new InvalidOperationException("Begin must be called successfully before End can be called.");
            _begun = false;
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            Record(texture, Vector2.Zero, destinationRectangle, null, color, 0, 1);
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Record(texture, position, null, null, color, 0, 1);
        }

        /// <summary>
        /// Origin, effects and layer depth are dropped here, while XNA uses them to place, flip and
        /// sort the sprite.
        /// </summary>
        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Record(texture, position, null, sourceRectangle, color, rotation, scale);
        }

        /// <summary>
        /// Origin, effects and layer depth are dropped here as well.
        /// </summary>
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, SpriteEffects effects, float layerDepth)
        {
            Record(texture, Vector2.Zero, destinationRectangle, sourceRectangle, color, rotation, 1);
        }

        void Record(Texture2D texture, Vector2 position, Rectangle? destination, Rectangle? source, Color color, float rotation, float scale)
        {
            if (texture == null)
                throw new ArgumentNullException("texture");
            if (!_begun)
                throw new InvalidOperationException("Begin must be called successfully before a Draw can be called.");
            Host.Draws.Add(new Host.DrawCall
            {
                Texture = texture,
                Position = position,
                Destination = destination,
                Source = source,
                Colour = color,
                Rotation = rotation,
                Scale = scale
            });
        }
    }
}
