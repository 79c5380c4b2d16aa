/*
 * Runs the grid emitters that release tiles and bombs onto the board. Emitters live in a shared
 * static pool: Create takes one from the pool and places it on a 32-pixel cell, Update counts each
 * one down and drops a tile into its cell when the next cell along is empty, and Draw renders the
 * emitted tile type, a glow and the remaining stock. Init empties the pool and must run before a
 * level builds its emitters. The countdown and the release are held while the level start message
 * or the guide panel is open, so emitters stay idle until play begins.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using FTD.Utility;

namespace FTD.Core
{
    public sealed class TileEmitter
    {
        #region Fields
        //- Pool collection -//
        static readonly Pool<TileEmitter> _emitters = new Pool<TileEmitter>(10,
           delegate(TileEmitter t) { return t.Valid; })
        {
            Initialize = delegate(TileEmitter t)
            {
                t.Valid = true;
            },
            Deinitialize = delegate(TileEmitter t)
            {
            }
        };

        //- Pool Item fields -//
        public bool Valid;
        /// <summary>
        /// Number of tiles still to release; emission stops when it reaches zero.
        /// </summary>
        public int Stock;
        public Vector2 Position;
        public Vector2 Center, CentreGlow;
        public int CellX, CellY;
        /// <summary>
        /// The neighbouring cell in the direction of travel, which must be empty before a tile is
        /// released. For example, cell (4,7) facing Up gives (4,6).
        /// </summary>
        public int CellClearingX, CellClearingY;
        public int Delay;
        /// <summary>
        /// Updates left before the next release; Delay is the value it is reset to.
        /// </summary>
        public int Countdown;
        /// <summary>
        /// Updates left until the next direction-hint particle.
        /// </summary>
        public int DirectionDelay;
        public Tile.TileDirection Direction;
        public Tile.TileTypes TileTypeToEmit;
        public float Rotation;
        public static Texture2D[] MasterTextures = new Texture2D[] { null };
        #endregion
        #region Methods

        public static void Init()
        {
            _emitters.RemoveAll();
        }

        /// <summary>
        /// Every field is set here because a pooled emitter can keep values from its last use.
        /// Pixel position is cell times 32, so cell (3,2) sits at (96,64). Center (16,16) is the
        /// draw origin, which centres the 32-pixel sprite on Position.
        /// </summary>
        public static TileEmitter Create(int cellX, int cellY, Tile.TileDirection direction, int delay,
           int stock, Tile.TileTypes tileType)
        {
            TileEmitter b = _emitters.New();
            b.CellX = cellX;
            b.CellY = cellY;
            b.CellClearingX = cellX;
            b.CellClearingY = cellY;
            b.Countdown = delay;
            b.Delay = delay;
            b.Stock = stock;
            b.TileTypeToEmit = tileType;
            b.DirectionDelay = 0;
            b.Direction = direction;
            b.Position = Vector2.Zero;
            b.Center = new Vector2(16, 16);
            b.CentreGlow = new Vector2(24, 24);
            b.Rotation = 0;
            b.Position.X = cellX * Tile.TileWidth;
            b.Position.Y = cellY * Tile.TileHeight;

            // Steps the clearing cell one cell in the emit direction; any other direction leaves
            // it on the emitter's own cell.
            switch (b.Direction)
            {
                case Tile.TileDirection.Up:
                    b.CellClearingY--;
                    break;
                case Tile.TileDirection.Down:
                    b.CellClearingY++;
                    break;
                case Tile.TileDirection.Left:
                    b.CellClearingX--;
                    break;
                case Tile.TileDirection.Right:
                    b.CellClearingX++;
                    break;
            }

            return b;
        }

        /// <summary>
        /// One pass over the pool per update.
        /// </summary>
        public static void Update(float dt)
        {
            //- Update -//
            for (int i = 0; i < _emitters.ValidCount; i++)
            {
                TileEmitter b = _emitters[i];
                if (!b.Valid)
                    continue;

                //- Rotate background -//
                b.Rotation = MathHelper.WrapAngle(b.Rotation + 1);

                // The check uses the value before the decrement, so a new emitter (DirectionDelay
                // 0) fires at once, and after each reset to 30 it fires again 31 updates later.
                if (b.DirectionDelay-- == 0)
                {
                    b.DirectionDelay = 30;

                    Vector2 pos = new Vector2(0, 0);
                    Vector2 drift = new Vector2(0, 0);
                    float rotation = 0;
                    // Both the particle's offset and its drift point the way tiles travel: 5
                    // pixels out and 0.5 per update along that axis.
                    switch (b.Direction)
                    {
                        case Tile.TileDirection.Up:
                            rotation = -90;
                            pos.Y -= 5f;
                            drift.Y -= 0.5f;
                            break;
                        case Tile.TileDirection.Down:
                            rotation = 90;
                            pos.Y += 5f;
                            drift.Y += 0.5f;
                            break;
                        case Tile.TileDirection.Left:
                            rotation = -180;
                            pos.X -= 5f;
                            drift.X -= 0.5f;
                            break;
                        case Tile.TileDirection.Right:
                            pos.X += 5f;
                            drift.X += 0.5f;
                            break;
                    }

                    Particle.Create(Director.MasterTextures[0], ParticleLayerType.Background,
                       b.Position + pos, drift, rotation, 0, 150, -1.5f);
                 }

                // The countdown and the release only run while stock remains, the next cell is
                // clear and neither the level start message nor the guide panel is open. While
                // held the countdown is neither lowered nor reset, so it resumes where it stopped.
                if (b.Stock > 0 && !Board.TileInCell(b.CellClearingX, b.CellClearingY)
                    && !SystemState.LevelStartMessageActive && !Overlay.GuideDetailsOpen)
                {
                    // Because Countdown starts at Delay, a delay of 3 releases on the fourth
                    // eligible update (3, 2, 1, 0). A delay of 0 releases on every update in which
                    // the next cell is empty.
                    if (b.Countdown == 0)
                    {
                        b.Countdown = b.Delay;
                        b.Stock--;
                        Board.CreateTileInCell(b.CellX, b.CellY, b.Direction, b.TileTypeToEmit);

                        //- Play sound -//
                        Audio.PlaySound(Audio.SoundNames.TileRelease);

                        // A burst of 30 particles that spread sideways and move mostly in the emit
                        // direction.
                        for (int ii = 0; ii < 30; ii++)
                        {
                            Vector2 velocity = new Vector2();
                            switch (b.Direction)
                            {
                                case Tile.TileDirection.Up:
                                    velocity = new Vector2(Rand.Range(-0.5f, 0.5f), Rand.Range(-0.3f, -0.8f));
                                    break;
                                case Tile.TileDirection.Down:
                                    velocity = new Vector2(Rand.Range(-0.5f, 0.5f), Rand.Range(0.3f, 0.8f));
                                    break;
                                case Tile.TileDirection.Left:
                                    velocity = new Vector2(Rand.Range(-0.3f, -0.8f), Rand.Range(-0.5f, 0.5f));
                                    break;
                                case Tile.TileDirection.Right:
                                    velocity = new Vector2(Rand.Range(0.3f, 0.8f), Rand.Range(-0.5f, 0.5f));
                                    break;
                            }

                            Particle.Create(Background.ShapeTextures[0],
                               ParticleLayerType.Tiles, b.Position, velocity, 0, 4, 600, 200, -2,
                               Rand.Range(0.01f, 0.05f), 0, 0);
                        }
                    }
                    else
                    {
                        b.Countdown--;
                    }
                }
            }

            // The pool's tidy-up runs once, after the whole pass.
            _emitters.CleanUp();
        }

        /// <summary>
        /// True while any emitter in the pool is set to emit bombs and still has stock.
        /// Level.Update uses it to decide when the level has failed for lack of bombs.
        /// </summary>
        public static bool AnyBombsLeft
        {
            get
            {
                for (int i = 0; i < _emitters.ValidCount; i++)
                    if (_emitters[i].TileTypeToEmit == Tile.TileTypes.Bomb && _emitters[i].Stock > 0)
                        return true;

                return false;
            }
        }

        /// <summary>
        /// Drawn in three passes: the tile icons with additive blending, the glows with alpha
        /// blending at alpha 155, and then the two-digit stock counters.
        /// </summary>
        public static void Draw(SpriteBatch batch)
        {
            //= Draw Tiles =//
            batch.Begin(SpriteBlendMode.Additive);
            for (int i = 0; i < _emitters.ValidCount; i++)
            {
                TileEmitter b = _emitters[i];
                if (!b.Valid)
                    continue;

                batch.Draw(Tile.MasterTextures[(int)Tile.TextureFromTileType(b.TileTypeToEmit)],
                   b.Position + Board.GridOffset, null, new Color(255, 255, 255, 255), 0, b.Center, 1, SpriteEffects.None, 0);
            }
            batch.End();

            //= Draw Emitter Glows =//
            batch.Begin(SpriteBlendMode.AlphaBlend);
            for (int i = 0; i < _emitters.ValidCount; i++)
            {
                TileEmitter b = _emitters[i];
                if (!b.Valid)
                    continue;

                batch.Draw(TileEmitter.MasterTextures[0],
                   b.Position + Board.GridOffset, null, new Color(255, 255, 255, 155), 0, b.CentreGlow, 1, SpriteEffects.None, 0);
            }
            batch.End();

            //= Draw Stock Counter =/
            for (int i = 0; i < _emitters.ValidCount; i++)
            {
                TileEmitter b = _emitters[i];
                if (!b.Valid)
                    continue;

                // The format pads to at least two digits: 7 shows as "07", and 123 shows as "123".
                string str = String.Format("{0:00}", b.Stock);
                int x = (int)(b.Position.X + Board.GridOffset.X);
                int y = (int)(b.Position.Y + Board.GridOffset.Y);
                // Centres the text in a 32-pixel box whose left edge is 16 pixels left of the
                // emitter position. For a 14-pixel-wide string, x moves by 9 - 16 = -7.
                x = (32 - Overlay.MainFont.MeasureString(str, "")) / 2 + x - 16;
                y -= 9;

                // The green channel changes on every draw, so the digits flicker.
                byte green = (byte)(210 + Rand.Range(0, 45));
                Overlay.MainFont.DrawString(x, y, new Color(0, green, 0, 250), str, "");
            }
        }
        #endregion
    }
}
