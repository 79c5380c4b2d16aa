/*
 * Runs every tile on the board through one static pool: each tile is updated once per frame by a
 * small state machine and drawn with its own opacity and an optional spinning bolt overlay. A new
 * tile starts in Created, and its first update calls SetDestination. That method picks a direction
 * (directors for ordinary tiles, attractors or randomness for Dronx) and either starts a one-cell
 * move or records that the tile is blocked. Each arrival calls SetDestination again, so tiles
 * travel cell by cell. A bomb that stays blocked explodes its neighbours and, if any went off,
 * itself. Exploding tiles leave the board, throw fragment particles and, unless bomb or Dronx, set
 * off matching neighbours.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FTD.Utility;

namespace FTD.Core
{
    #region Tile Class
    public class Tile
    {
        /// <summary>
        /// None must stay first. SetDestination reads None as "keep the current direction", and
        /// Rand.rndGen.Next(1, 5) depends on Up through Right being the values 1 to 4.
        /// </summary>
        public enum TileDirection { None, Up, Down, Left, Right }
        public enum TileTypes
        {
            Blue,
            Orange,
            Glass,
            Bomb,
            DronxRandom,
            DronxLinear,
            Attractor,
            Magma
        }
        public enum TileState
        {
            Created,
            Moving,
            Exploding
        }
        /// <summary>
        /// Values index MasterTextures and MasterExplodedSets, which both have 9 slots, one per
        /// value. Bomb and BombLit are 2 and 3, the frame range the bomb Animation cycles through.
        /// </summary>
        public enum TextureTypes
        {
            Blue,
            Orange,
            Bomb,
            BombLit,
            MagmaRock,
            DronxRandom,
            DronxLinear,
            Glass,
            Attractor
        }

        #region Static Fields
        public const int TileWidth = 32;
        public const int TileHeight = 32;
        /// <summary>
        /// Draw origin for 32x32 tiles, so Position marks where the tile's centre lands and
        /// rotation pivots there.
        /// </summary>
        public static Vector2 TileCentre = new Vector2(16, 16);
        public static Vector2 TileCentre16x16 = new Vector2(8, 8);
        #endregion
        #region Static References....
        /// <summary>
        /// The pool's validity test reads Valid. Tiles leave the active set by clearing Valid, and
        /// Update calls CleanUp after each pass.
        /// </summary>
        static readonly Pool<Tile> _tiles = new Pool<Tile>(20, t => t.Valid)
          { Initialize = t => t.Valid = true, Deinitialize = t => { } };
        public static Texture2D[] MasterTextures = new Texture2D[9];
        public static Texture2D BoltTexture;
        public static ExplodedSet[] MasterExplodedSets = new ExplodedSet[9];
        #endregion
        #region Public Fields
        /// <summary>
        /// Create adds one for each bomb. A bomb subtracts one when its fade-out reaches zero
        /// opacity or when it finishes exploding.
        /// </summary>
        public static int ActiveBombs = 0;
        #endregion
        #region Public Properties
        /// <summary>
        /// Set to DateTime.Now once for each exploding tile at the moment it is removed.
        /// </summary>
        public static DateTime TimeOfLastExplosion;
        #endregion
        #region Globals
        public TileTypes TileType;
        public TextureTypes TextureType;
        #endregion
        #region Tile Management Fields
        /// <summary>
        /// Update and Draw skip tiles whose Valid is false.
        /// </summary>
        public bool Valid;
        public TileState State;
        public TileDirection Direction;
        /// <summary>
        /// Direction passed to the fragment particles. It stays None unless a stuck bomb copies its
        /// travel direction here before exploding.
        /// </summary>
        public TileDirection ExplosionDirection;
        public Vector2 Destination;
        /// <summary>
        /// Set by SetDestination to the cell the tile is leaving. CurrCellX and CurrCellY are
        /// recomputed only just before explosion checks.
        /// </summary>
        public int OldCellX, OldCellY;
        public int CurrCellX, CurrCellY;
        public Vector2 Position, Velocity;
        public float Rotation;
        public float BoltAngle;
        public float Speed;
        /// <summary>
        /// Latches on the first blocked attempt so the hit sound plays once, and is cleared when a
        /// move starts.
        /// </summary>
        public bool Hit;
        /// <summary>
        /// Becomes true once StuckTime passes 3 during blocked SetDestination calls. A stuck bomb
        /// tries to explode its neighbours.
        /// </summary>
        public bool Stuck;
        /// <summary>
        /// Create sets this false. When it is true, Draw overlays the bolt texture and UpdateTile
        /// spins it.
        /// </summary>
        public bool Solid;
        public int StuckTime;
        public int ExplosionDelay;
        public bool FadeOut;
        /// <summary>
        /// Kept as a float from 0 to 255 and cast to the byte alpha in Draw.
        /// </summary>
        public float Opacity;
        public float OpacityVelocity;
        public Animation Anim;
        /// <summary>
        /// Counts down between trail particles while moving.
        /// </summary>
        public int TrailTimer;
        #endregion

        #region Tile management and public utility function

        /// <summary>
        /// Resets the bomb counter along with the pool, so a new level starts with no active bombs
        /// counted.
        /// </summary>
        public static void Init()
        {
            ActiveBombs = 0;
            _tiles.RemoveAll();
        }

        /// <summary>
        /// Every field is reset here because instances come from a pool and may carry values from
        /// an earlier use.
        /// </summary>
        public static Tile Create(int cellX, int cellY, TileDirection direction, TileTypes type)
        {
            Tile newTile = _tiles.New();
            newTile.Rotation = 0f;
            newTile.Position = new Vector2(0, 0);
            newTile.TileType = type;
            newTile.TextureType = TextureFromTileType(type);
            if (type == TileTypes.Bomb) ActiveBombs++;
            
            newTile.Velocity = new Vector2(0, 0);
            newTile.TrailTimer = 0;
            newTile.FadeOut = false;
            // With 255 and a step of 10, a fading tile reaches 0 after 26 updates and is
            // invalidated on the 27th.
            newTile.Opacity = 255;
            newTile.OpacityVelocity = 10;
            // 2 pixels per update divides the 32-pixel cell evenly, so a move takes 16 updates and
            // ends exactly on Destination.
            newTile.Speed = 2f;
            // Cell to pixels: cell (3, 5) gives position (96, 160).
            newTile.Position.X = cellX * Tile.TileWidth;
            newTile.Position.Y = cellY * Tile.TileHeight;
            newTile.Direction = direction;
            newTile.ExplosionDirection = TileDirection.None;
            newTile.Hit = false;
            newTile.Stuck = false;
            newTile.StuckTime = 0;
            newTile.Solid = false;
            newTile.BoltAngle = MathHelper.ToRadians(Rand.Range(0, 259));
            // Created makes the first UpdateTile call SetDestination to choose a first move.
            newTile.State = TileState.Created;
            // setup animation
            newTile.Anim = null;
            // Anim is cleared first so that only bombs end up with an animation.
            newTile.SetupTileAnimation();
            return newTile;
        }

        public static TextureTypes TextureFromTileType(TileTypes tileType)
        {
            switch (tileType)
            {
                case TileTypes.Blue: return TextureTypes.Blue;
                case TileTypes.Orange: return TextureTypes.Orange;
                case TileTypes.Bomb: return TextureTypes.Bomb;
                case TileTypes.Glass: return TextureTypes.Glass;
                case TileTypes.DronxRandom: return TextureTypes.DronxRandom;
                case TileTypes.DronxLinear: return TextureTypes.DronxLinear;
                case TileTypes.Attractor: return TextureTypes.Attractor;
                case TileTypes.Magma: return TextureTypes.MagmaRock;

            }
            // Any type without a case above draws with the Blue texture.
            return TextureTypes.Blue;
        }

        public static void Update(float dt)
        {
            // Tiles that become invalid during this pass stay in the pool until CleanUp runs after
            // the loop.
            for (int i = 0; i < _tiles.ValidCount; i++)
            {
                Tile t = _tiles[i];
                if (!t.Valid) continue;
                t.UpdateTile();
            }
            _tiles.CleanUp();
        }

        public static void Draw(SpriteBatch batch)
        {
            batch.Begin(SpriteBlendMode.AlphaBlend);
            for (int i = 0; i < _tiles.ValidCount; i++)
            {
                Tile t = _tiles[i];
                if (!t.Valid) continue;
                // The texture comes from TextureType, which bombs overwrite each update from their
                // animation frame.
                batch.Draw(MasterTextures[(int)t.TextureType], t.Position + Board.GridOffset, null,
                    new Color(255, 255, 255, (byte)t.Opacity), t.Rotation, Tile.TileCentre, 1, SpriteEffects.None, 0);
                if (t.Solid)
                {
                    // The overlay is drawn at 150 alpha, or 80 over glass, around its own 8,8
                    // origin.
                    byte opacity = 150;
                    if (t.TileType == TileTypes.Glass) opacity = 80;
                    batch.Draw(BoltTexture, t.Position + Board.GridOffset, null,
                    new Color(255, 255, 255, opacity), t.BoltAngle, Tile.TileCentre16x16, 1, SpriteEffects.None, 0);
                }
               
            }
            batch.End();
        }

        public void UpdateTile()
        {
            // State handling runs before the animation, bolt and fade steps, which run every
            // update whatever the state.
            switch (State)
            {
                case TileState.Created: SetDestination(); break;
                case TileState.Moving: ProcessStateMoving(); break;
                case TileState.Exploding: ProcessStateExploding(); break;
            }
            if (Anim != null)
            {
                Anim.Update();
                // The animation frame is used directly as a TextureTypes value, so a bomb's
                // texture alternates between Bomb and BombLit.
                TextureType = (TextureTypes)Anim.CurrentFrame;
            }
            if (Solid)
            {
                // Spins 0.05 radians per update and wraps into the range -π to π.
                BoltAngle = MathHelper.WrapAngle(BoltAngle + 0.05f);
            }
            if (FadeOut)
            {
                // Invalidation waits for the update after opacity hits 0, so the fully transparent
                // frame is reached first.
                if (Opacity == 0)
                {
                    Valid = false;
                    if (TileIsDronx(TileType))
                    {
                        // A Dronx that fades out at the border fails the level.
                        Level.EndOfLevelReason = Level.EndOfLevelType.LevelFailedLostDronx;
                        SystemState.GameState = SystemState.GameStates.EndOfLevel;
                        Audio.PlayMusic(Audio.MusicNames.LevelFailed);
                    }
                    else if (TileType == TileTypes.Bomb)
                        ActiveBombs--;
                }
                else Opacity = MathHelper.Clamp(Opacity - OpacityVelocity, 0, 255);
            }
        }

        private void ProcessStateMoving()
        {
            // Movement pauses while the level start message or guide details are showing. The tile
            // keeps its Velocity and resumes afterwards.
            if (!SystemState.LevelStartMessageActive && !Overlay.GuideDetailsOpen)
                Position += Velocity;
            // Exact equality works because Speed divides the cell size. A speed that does not
            // divide 32 would step past Destination and never arrive.
            if (Position == Destination)
            {
                // Arrival clears the leaving mark on the cell the tile just left, before
                // SetDestination marks the next move.
                Board.SetTileLeaving(OldCellX, OldCellY, null);
                SetDestination();
                // A blocked tile keeps Position equal to Destination, so this branch runs every
                // update and Stuck becomes true on the fifth blocked call.
                if (Stuck && TileType == TileTypes.Bomb)
                {
                    CurrCellX = (int)Position.X / Tile.TileWidth;
                    CurrCellY = (int)Position.Y / Tile.TileHeight;
                    // With mustMatch false, any neighbouring tile type may be exploded. The bomb
                    // itself explodes only if at least one neighbour went off.
                    if (ExplodeCellsAroundMe(false))
                    {
                        State = TileState.Exploding;
                        ExplosionDirection = Direction;
                        // A delay of 0 makes the next update remove the bomb.
                        ExplosionDelay = 0;
                    }
                }
            }
            else
            {
                if (!FadeOut)
                {
                    // Emits one trail particle every fourth update (at 0, then 3, 2, 1) and none
                    // while fading.
                    if (TrailTimer == 0)
                    {
                        Particle.Create(MasterTextures[(int)TextureType], ParticleLayerType.Background, Position,
                            new Vector2(0, 0), 0, Rand.SlideRange(0.5f, 2f), 50, -1, 1, 0.01f);
                        TrailTimer = 3;
                    }
                    else TrailTimer--;
                }
                // Any update spent between cells resets the stuck counter.
                Stuck = false;
                StuckTime = 0;
            }
        }

        private void ProcessStateExploding()
        {
            // ExplosionDelay counts down one per update. At zero the tile is removed in that same
            // update.
            if (ExplosionDelay == 0)
            {
                Valid = false;
                CurrCellX = (int)Position.X / Tile.TileWidth;
                CurrCellY = (int)Position.Y / Tile.TileHeight;
                // The cell is recomputed from Position because CurrCellX and CurrCellY are not
                // kept up to date while moving.
                Board.RemoveTileFromCell(CurrCellX, CurrCellY, false);
                // doesn't matter what direction we're in, always going to be 1 trigger per explosion
                TimeOfLastExplosion = DateTime.Now;
                Audio.PlaySound(Audio.SoundNames.TileExplode);
                Input.IncreaseVibration(0.2f);
                // Bombs only adjust the counter and Dronx only lower Board.DronxCount. Every other
                // tile sets off same-type neighbours, which can chain across a group.
                if (TileType == TileTypes.Bomb)
                    ActiveBombs--;
                else
                {
                    if (TileIsDronx(TileType))
                    {
                        Board.DronxCount--;
                        Audio.PlaySound(Audio.SoundNames.DronxScream);
                    }
                    else ExplodeCellsAroundMe(true);
                }

                // Fragments use the exploded set of the texture showing at this moment, pushed in
                // ExplosionDirection.
                MasterExplodedSets[(int)TextureType].CreateExplodedParticles(Position + Board.GridOffset, ExplosionDirection);
            }
            else
            {
                ExplosionDelay--;
            }
        }

        private void SetupTileAnimation()
        {
            
            switch (TileType)
            {
                case TileTypes.Bomb:
                    // Frames 2 to 3, starting at 2, with delay 10 and skip 1, looping: each
                    // texture holds for 11 updates before switching.
                    Anim = new Animation(2, 3, 2, 10, 1, Animation.AnimationStyle.Loop);
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Checks the four neighbours in the order up, right, down, left, and passes each one the
        /// direction pointing away from this tile. It reads CurrCellX and CurrCellY, so callers set
        /// them first. It returns true if at least one neighbour exploded.
        /// </summary>
        private bool ExplodeCellsAroundMe(bool mustMatch)
        {
            int notifications = 0;
            if (mustMatch)
            {
                if (Board.ExplodeMatchingTileInCell(CurrCellX, CurrCellY - 1, TileType, TileDirection.Up))
                    notifications++;
                if (Board.ExplodeMatchingTileInCell(CurrCellX + 1, CurrCellY, TileType, TileDirection.Right))
                    notifications++;
                if (Board.ExplodeMatchingTileInCell(CurrCellX, CurrCellY + 1, TileType, TileDirection.Down))
                    notifications++;
                if (Board.ExplodeMatchingTileInCell(CurrCellX - 1, CurrCellY, TileType, TileDirection.Left))
                    notifications++;
            }
            else
            {
                if (Board.ExplodeTileInCell(CurrCellX, CurrCellY - 1, TileDirection.Up))
                    notifications++;
                if (Board.ExplodeTileInCell(CurrCellX + 1, CurrCellY, TileDirection.Right))
                    notifications++;
                if (Board.ExplodeTileInCell(CurrCellX, CurrCellY + 1, TileDirection.Down))
                    notifications++;
                if (Board.ExplodeTileInCell(CurrCellX - 1, CurrCellY, TileDirection.Left))
                    notifications++;
            }
            return notifications > 0;
        }

        public void SetDestination()
        {
            // Integer division maps pixels to a cell: position (96, 160) gives column 3, row 5.
            int cc = (int)Position.X / Tile.TileWidth;
            int cr = (int)Position.Y / Tile.TileHeight;

            OldCellX = cc;
            OldCellY = cr;

            // check for director in this cell and set director
            TileDirection newDirection = TileDirection.None;

            // While a level is being edited no direction changes are applied, so tiles keep the
            // direction they have.
            if (SystemState.GameState != SystemState.GameStates.EditingLevel)
            {
                if (TileIsDronx(TileType))
                {
                    // An attractor overrides both Dronx behaviours whenever
                    // Board.ClosestAttractorToCell reports one.
                    if (Board.ClosestAttractorToCell(cc, cr, out newDirection))
                    {
                        // found attractor, newDirection now set
                    }
                    else if (TileType == TileTypes.DronxRandom)
                    {
                        // Next's upper bound is exclusive, so this picks one of Up, Down, Left or
                        // Right.
                        newDirection = (TileDirection)Rand.rndGen.Next(1, 5);
                    }
                    else if (TileType == TileTypes.DronxLinear)
                    {
                        // A linear Dronx turns at random only when Board.TileInCellWithDirection
                        // reports true for its current direction. Otherwise it keeps going.
                        if (Board.TileInCellWithDirection(cc, cr, Direction))
                        {
                            newDirection = (TileDirection)Rand.rndGen.Next(1, 5);
                        }
                    }
                    
                }
                else
                {
                    // An ordinary tile takes the director in its current cell. None leaves its
                    // direction unchanged.
                    newDirection = Board.CellHasDirector(cc, cr);
                }
            }

            if (newDirection != TileDirection.None)
                Direction = newDirection;

            // With Direction None the target cell is the current cell.
            switch (Direction)
            {
                case TileDirection.Up: cr--; break;
                case TileDirection.Down: cr++; break;
                case TileDirection.Left: cc--; break;
                case TileDirection.Right: cc++; break;
            }
            // The move goes ahead only if Board.TileInCell reports the target cell free.
            if (!Board.TileInCell(cc, cr))
            {
                // The leaving and entering marks move together. The current cell's entering mark
                // is cleared before the target's is set.
                Board.SetTileLeaving(OldCellX, OldCellY, this);
                Board.SetTileEntering(OldCellX, OldCellY, null);
                Board.SetTileEntering(cc, cr, this);
                // Starting a move onto a border cell begins the fade-out, which later invalidates
                // the tile.
                if (Board.CellOnBorder(cc, cr) && !FadeOut)
                {
                    FadeOut = true;
                }

                Destination.X = cc * Tile.TileWidth;
                Destination.Y = cr * Tile.TileHeight;
                Vector2 vel = Vector2.Zero;
                switch (Direction)
                {
                    case TileDirection.Up: vel.Y = -Speed; break;
                    case TileDirection.Down: vel.Y = Speed; break;
                    case TileDirection.Left: vel.X = -Speed; break;
                    case TileDirection.Right: vel.X = Speed; break;
                }
                Velocity = vel;
                State = TileState.Moving;
                Hit = false;
                Stuck = false;
                StuckTime = 0;
            }
            else
            {
                // Blocked: the tile stops. StuckTime counts 1 to 4 over four calls, and the fifth
                // call sets Stuck.
                Velocity = Vector2.Zero;
                if (StuckTime > 3)
                    Stuck = true;
                else
                    StuckTime++;
                // Plays the hit sound once per block. It is skipped for Dronx and for tiles with
                // no direction.
                if (!Hit)
                {
                    Hit = true;
                    if (!TileIsDronx(TileType))
                        if (Direction != TileDirection.None)
                            Audio.PlaySound(Audio.SoundNames.TileHit);
                }
            }
        }

        /// <summary>
        /// Must run after MasterTextures is loaded, because each set is cut from its texture. Every
        /// texture is split into 4x4 pieces.
        /// </summary>
        public static void CreateAllExplodedTileSets()
        {
            for (int i = 0; i < Tile.MasterTextures.Length; i++)
                Tile.MasterExplodedSets[i] = new ExplodedSet(Tile.MasterTextures[i], 4, 4);
        }

        public static bool TileIsDronx(TileTypes tileType)
        {
            if (tileType == TileTypes.DronxLinear || tileType == TileTypes.DronxRandom)
                return true;
            else return false;
        }

        #endregion
    }
    #endregion
}
