/*
 * Draws text from a glyph sheet described by an XML font descriptor: each glyph gives its
 * character code, its origin and size in the sheet, its advance width (aw) and left side bearing
 * (lsb), and kern pairs adjust the gap between two characters. Reset binds the sheet texture.
 * DrawString uses its own SpriteBatch, so callers draw text outside their own Begin and End. A
 * character with no glyph in the descriptor is skipped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FTD.Utility
{
    public class BitmapFont
    {
        private struct Glyph
        {
            public Rectangle Source;
            public int AdvanceWidth;
            public int LeftSideBearing;
        }

        private readonly Dictionary<char, Glyph> _glyphs = new Dictionary<char, Glyph>();
        /// <summary>
        /// Kern adjustments keyed by the left character in the high 16 bits and the right in the low.
        /// </summary>
        private readonly Dictionary<int, int> _kerning = new Dictionary<int, int>();
        private Texture2D _sheet;
        private SpriteBatch _batch;

        /// <summary>
        /// The height of one line of text in pixels, from the descriptor.
        /// </summary>
        public int LineHeight;

        public BitmapFont(string descriptor)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(descriptor.Trim());
            LineHeight = int.Parse(xml.DocumentElement.GetAttribute("height"));

            foreach (XmlElement node in xml.GetElementsByTagName("glyph"))
            {
                string[] origin = node.GetAttribute("origin").Split(',');
                string[] size = node.GetAttribute("size").Split('x');
                Glyph glyph = new Glyph();
                glyph.Source = new Rectangle(int.Parse(origin[0]), int.Parse(origin[1]), int.Parse(size[0]), int.Parse(size[1]));
                glyph.AdvanceWidth = int.Parse(node.GetAttribute("aw"));
                glyph.LeftSideBearing = int.Parse(node.GetAttribute("lsb"));
                _glyphs[(char)int.Parse(node.GetAttribute("code"), NumberStyles.HexNumber)] = glyph;
            }

            foreach (XmlElement node in xml.GetElementsByTagName("kernpair"))
            {
                _kerning[node.GetAttribute("left")[0] << 16 | node.GetAttribute("right")[0]] = int.Parse(node.GetAttribute("adjust"));
            }
        }

        public void Reset(GraphicsDevice device, Texture2D sheet)
        {
            _sheet = sheet;
            _batch = new SpriteBatch(device);
        }

        public void DrawString(int x, int y, Color colour, string format, params object[] args)
        {
            string text = string.Format(format, args);
            _batch.Begin(SpriteBlendMode.AlphaBlend);
            for (int i = 0; i < text.Length; i++)
            {
                Glyph glyph;
                if (!_glyphs.TryGetValue(text[i], out glyph))
                    continue;
                if (glyph.Source.Width > 0)
                {
                    _batch.Draw(_sheet, new Vector2(x + glyph.LeftSideBearing, y), glyph.Source, colour, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                }
                x += glyph.AdvanceWidth + Kerning(text, i);
            }
            _batch.End();
        }

        /// <summary>
        /// The width of the formatted text in pixels.
        /// </summary>
        public int MeasureString(string format, params object[] args)
        {
            string text = string.Format(format, args);
            int width = 0;
            for (int i = 0; i < text.Length; i++)
            {
                Glyph glyph;
                if (_glyphs.TryGetValue(text[i], out glyph))
                    width += glyph.AdvanceWidth + Kerning(text, i);
            }
            return width;
        }

        private int Kerning(string text, int i)
        {
            int adjust = 0;
            if (i + 1 < text.Length)
                _kerning.TryGetValue(text[i] << 16 | text[i + 1], out adjust);
            return adjust;
        }
    }
}
