/*
 * Draws simple shapes with a sprite batch that the caller has begun. A line is a one-pixel white
 * texture stretched from its start to its end, Thickness pixels thick and tinted with Colour.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FTD.Utility
{
    public class BasicPrimitives
    {
        private readonly Texture2D _pixel;
        private Vector2 _lineStart;
        private Vector2 _lineEnd;

        public float Thickness = 1;
        public Color Colour = Color.White;

        public BasicPrimitives(GraphicsDevice device)
        {
            _pixel = GraphicsHelper.CreateSolidColourTexture(device, Color.White, 1, 1);
        }

        public void CreateLine(Vector2 from, Vector2 to)
        {
            _lineStart = from;
            _lineEnd = to;
        }

        public void RenderLinePrimitive(SpriteBatch batch)
        {
            Vector2 delta = _lineEnd - _lineStart;
            int length = (int)Math.Round(Math.Sqrt(delta.X * delta.X + delta.Y * delta.Y));
            float angle = (float)Math.Atan2(delta.Y, delta.X);
            batch.Draw(_pixel, new Rectangle((int)_lineStart.X, (int)_lineStart.Y, length, (int)Thickness), null, Colour, angle, Vector2.Zero, SpriteEffects.None, 0);
        }
    }
}
