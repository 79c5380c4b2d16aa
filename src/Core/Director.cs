/*
 * Keeps a pool of board markers, each tied to a grid cell, with a direction or stopper type, a
 * tint and a pulsing animation. Create takes an instance from the shared pool and places it on its
 * cell, Update advances every live marker's animation, and Draw renders them all in one sprite
 * batch. Init empties the pool, and Update and Draw skip entries whose Valid flag is false.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using FTD.Utility;
#endregion

namespace FTD.Core
{
    public sealed class Director
    {
        #region Properties and Variables
        /// <summary>
        /// The Initialize callback sets Valid, the flag that Update and Draw check before touching
        /// an entry.
        /// </summary>
        private static readonly Pool<Director> _directors = new Pool<Director>(10, (t) => t.Valid == true)
        {
            Initialize = (t) => { t.Valid = true; },
            Deinitialize = (t) => { }
        };

        public bool Valid;
        public Vector2 Position;
        public DirectorTypes Direction;
        public Color Colour;
        public int CellX;
        public int CellY;
        public Animation Anim;
        public enum DirectorTypes
        {
            None = 0,
            Up = 1,
            Down = 2,
            Left = 3,
            Right = 4,
            Stopper = 5,
        }

        /// <summary>
        /// Draw uses index 0 for every direction and index 1 for Stopper, so both entries must be
        /// assigned before the first Draw.
        /// </summary>
        public static Texture2D[] MasterTextures = new Texture2D[2];
        #endregion

        #region Methods
        public static void Init()
        {
            _directors.RemoveAll();
        }

        public static Director Create(int cellX, int cellY, DirectorTypes direction, Color colour)
        {
            var d = _directors.New();
            d.Direction = direction;
            d.Position = Vector2.Zero;
            d.Colour = colour;
            // Pixel position is the cell index times the tile size, e.g. cell (3, 2) maps to (3 *
            // TileWidth, 2 * TileHeight).
            d.Position.X = cellX * Tile.TileWidth;
            d.Position.Y = cellY * Tile.TileHeight;
            d.CellX = cellX;
            d.CellY = cellY;
            d.Anim = new Animation(55, 255, 255, 1, 8, Animation.AnimationStyle.FlipFlop);
            return d;
        }

        public static void Update(float dt)
        {
            // Loops to ValidCount rather than over all pooled slots, and still checks Valid on
            // each entry.
            for (var i = 0; i < _directors.ValidCount; i++)
            {
                var dir = _directors[i];
                if(dir.Valid)
                {
                    dir.Anim.Update();
                }
            }
        }

        public static void Draw(SpriteBatch batch)
        {

            batch.Begin(SpriteBlendMode.AlphaBlend);
            for (var i = 0; i < _directors.ValidCount; i++)
            {
                var dir = _directors[i];
                if (dir.Valid)
                {
                    // Right and None keep these defaults: arrow texture, no rotation.
                    int texInd = 0;
                    float angle = 0;
                    switch (dir.Direction)
                    {
                        case DirectorTypes.Up:
                            angle = MathHelper.ToRadians(-90);
                            break;
                        case DirectorTypes.Down:
                            angle = MathHelper.ToRadians(90);
                            break;
                        case DirectorTypes.Left:
                            // A half turn, so the arrow points the other way.
                            angle = MathHelper.ToRadians(-180);
                            break;
                        case DirectorTypes.Stopper:
                            texInd = 1;
                            break;
                    }
                    // The animation's current frame becomes the alpha, which makes the marker
                    // pulse; the cast keeps only the low byte.
                    var col = new Color(dir.Colour.R, dir.Colour.G, dir.Colour.B, (byte)dir.Anim.CurrentFrame);
                    if (Board.TileInCell(dir.CellX, dir.CellY))
                    {
                        // Glow alpha trails the marker's alpha by 40, clamped at zero: frame 100
                        // gives 60 and frame 30 gives 0.
                        Color glowCol = new Color(0, 0, 0, (byte)Math.Max(0, dir.Anim.CurrentFrame - 40));
                        for (var x = -1; x < 2; x++)
                        {
                            for (var y = -1; y < 2; y++)
                            {
                                if (y != 0 || x != 0)
                                {
                                    // Drawn in black at the eight one-pixel offsets around the
                                    // centre, giving an outline beneath the main sprite drawn
                                    // after the loop.
                                    batch.Draw(MasterTextures[texInd], dir.Position + new Vector2(y, x) + Board.GridOffset, null, glowCol, angle, Tile.TileCentre, 1, SpriteEffects.None, 0);
                                }
                            }
                        }
                    }
                    batch.Draw(MasterTextures[texInd], dir.Position + Board.GridOffset, null, col, angle, Tile.TileCentre, 1, SpriteEffects.None, 0);
                }
            }
            batch.End();
        }
        #endregion
    }
}
