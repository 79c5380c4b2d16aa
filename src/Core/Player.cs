/*
 * Keeps a pooled set of gamepad cursors and turns their stick and button input into edits on the
 * board grid. Each frame, Update moves every active player's cursor and converts its pixel
 * position to a 32-pixel cell, where it places or wipes a director. It also opens a menu on Start
 * and deactivates players whose pad has disconnected. CheckForNewPlayers then offers inactive
 * slots to connected pads that no active player is using, and activates a slot when that pad
 * presses Start. Draw renders a spinning additive marker on each active player's cell and then the
 * tinted cursor. The static queries map a MyPlayerIndex to its pad, active state and position.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

using FTD.Utility;

namespace FTD.Core {
    public class Player {
        public const int MaxPlayerCount = 2;

        public bool Valid;

        /// <summary>
        /// Pool of player records; the predicate passed in reads Valid, and Initialize sets Valid
        /// on every record handed out by New, so each created player counts as valid.
        /// </summary>
        static readonly Pool<Player> _players = new Pool<Player>(
            4,
            delegate(Player t) { return t.Valid; }
        ) {
            Initialize = delegate(Player t) {
                t.Valid = true;
            },
            Deinitialize = delegate(Player t) {
            }
        };
        /// <summary>
        /// Slot 1 is the rotating cell marker and slot 0 is the cursor sprite; both must be
        /// assigned before Draw, because they start as null.
        /// </summary>
        public static Texture2D[] MasterTextures = new Texture2D[] {
            null,
            null
        };

        /// <summary>
        /// Alpha 180 makes the additive cell marker partly see-through.
        /// </summary>
        static Color _targetColour = new Color(255, 255, 255, 180);
                
        /// <summary>
        /// Gamepad slot, cast to PlayerIndex wherever input is read; CheckForNewPlayers treats a
        /// negative value as no pad.
        /// </summary>
        public int InputIndex;
        public MyPlayerIndex MyPlayerIndex;

        /// <summary>
        /// True while this inactive slot is being offered to an unclaimed connected pad;
        /// CheckForNewPlayers clears it for every inactive player at the start of each check.
        /// </summary>
        public bool Available;
        public bool Active;
        public int GridX;
        public int GridY;
        public Vector2 Position;
        public float Rotation;
        public Color CursorColour;
        
        /// <summary>
        /// Empties the pool so that the next Create calls start from no players.
        /// </summary>
        public static void Init() {
            _players.RemoveAll();
        }

        /// <summary>
        /// Create a new player
        /// </summary>
        /// <param name="cellX">the X cell coord to start at</param>
        /// <param name="cellY">the Y cell coord to start at</param>
        /// <param name="index">the player index</param>
        public static Player Create(int cellX, int cellY, MyPlayerIndex index) {
            // allocate the data
            Player p = _players.New();

            p.Active = false;
            p.MyPlayerIndex = index;
            p.GridX = cellX;
            p.GridY = cellY;
            p.Rotation = 0.0f;
            // Cells are 32 pixels square, so cell (5, 3) starts the cursor at pixel (160, 96).
            p.Position = new Vector2(cellX * Tile.TileWidth, cellY * Tile.TileHeight);

            // what colour will the player be?
            switch (index) {
                case MyPlayerIndex.One:
                    p.CursorColour = new Color(255, 0, 0);
                    break;
                case MyPlayerIndex.Two:
                    p.CursorColour = new Color(0, 255, 0);
                    break;
                case MyPlayerIndex.Three:
                    p.CursorColour = new Color(0, 143, 255);
                    break;
                case MyPlayerIndex.Four:
                    p.CursorColour = new Color(255, 200, 8);
                    break;
            }

            // all done
            return p;
        }

        // Checks for new player slots that can be added
        static int CheckForNewPlayers() {
            // Clearing every inactive slot first means only pads that are still connected this
            // frame can mark a slot as Available again.
            for (int i = 0; i < _players.ValidCount; i++) {
                if (!_players[i].Active) {
                    _players[i].Available = false;
                }
            }

            // else we ask for more players to be added in
            for (int i = 0; i <= (int)PlayerIndex.Four; i++) {
                // Scans pads One to Four, and skips any pad that an active player already owns.
                if (Input.IsConnected((PlayerIndex)i)) {
                    // is there already a player playing this input device
                    bool found = false;

                    for (int k = 0; k < _players.ValidCount; k++) {
                        if (_players[k].InputIndex > -1 && _players[k].InputIndex == i && _players[k].Active) {
                            found = true;
                            break;
                        }
                    }

                    if (found == false) {
                        // Without a Start press, every inactive slot takes this pad's index, so a
                        // later unclaimed pad overwrites the offer. On Start, the first inactive
                        // slot activates and the loop stops, so one press fills one slot.
                        for (int k = 0; k < _players.ValidCount; k++) {
                            if (!_players[k].Active) {
                                _players[k].InputIndex = i;
                                _players[k].Available = true;
                                if (Input.ButtonHit((PlayerIndex)i, NavButtons.Start)) {
                                    _players[k].Active = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Always returns -1; callers get nothing from the value.
            return -1;
        }
        
        /// <summary>
        /// Update all players
        /// </summary>
        /// <param name="dt"></param>
        public static void Update(float dt) {
            // process all player controls
            for (int i = 0; i < _players.ValidCount; i++) {
                Player p = _players[i];
                if (p.Valid) {
                    if (p.Active) {
                        ProcessPlayerControls(p);

                        // display the menu
                        if (Input.ButtonHit((PlayerIndex)p.InputIndex, NavButtons.Start)) {
                            // Start opens the editor menu while editing a level and the pause menu
                            // otherwise, and both switch the game to the LevelMenu state.
                            if (SystemState.GameState == SystemState.GameStates.EditingLevel)
                                Menus.ShowMenu((int)Menus.MenuNames.EditorMenu);
                            else
                                Menus.ShowMenu((int)Menus.MenuNames.PauseMenu);

                            SystemState.GameState = SystemState.GameStates.LevelMenu;
                        }

                        // The disconnect check comes after the controls are processed, so a pad
                        // that drops still gets its last frame of input.
                        if (!Input.IsConnected((PlayerIndex)p.InputIndex)) {
                            p.Active = false;
                        }
                    }
                }
            }

            // Runs after the active players are handled, so a pad already owned by an active
            // player is never offered an inactive slot.
            CheckForNewPlayers();
            _players.CleanUp();
        }

        // some widget got focus, we need to update the active states of the players
        public static void ForceActiveCheck() {
            for (int i = 0; i < _players.ValidCount; i++) {
                Player p = _players[i];
                if (p.Valid) {
                    if (p.Active) {
                        if (!Input.IsConnected((PlayerIndex)p.InputIndex)) {
                            p.Active = false;
                        }
                    }
                }
            }
        }


        static void ProcessPlayerControls(Player p) {
            Vector2 finalPosition = new Vector2();

            if (!Overlay.GuideDetailsOpen) {
                // Full stick deflection moves the cursor 5 pixels per update, and the result is
                // clamped: X = 1245 with LeftX = 1 gives 1250, which is clamped to 1247.
                finalPosition.X = MathHelper.Clamp(p.Position.X + (Input.LeftX((PlayerIndex)p.InputIndex) * 5.0f), 32, 1247);
                // Subtracting means a positive LeftY moves the cursor up the screen; Y is clamped
                // to 32..671.
                finalPosition.Y = MathHelper.Clamp(p.Position.Y - (Input.LeftY((PlayerIndex)p.InputIndex) * 5.0f), 32, 671);
            } else {
                finalPosition = p.Position;
            }

            p.Position = finalPosition;

            // Truncating the clamped position limits cells to 1..38 across (1247 / 32 = 38.97 →
            // 38) and 1..20 down (671 / 32 = 20.97 → 20).
            p.GridX = (int)(p.Position.X / Tile.TileWidth);
            p.GridY = (int)(p.Position.Y / Tile.TileHeight);

            // no clicking while the level start message is running or the guide desc is open
            if (!SystemState.LevelStartMessageActive && !Overlay.GuideDetailsOpen) {
                // ButtonDown reports a held button, so a director is placed again on every update
                // while the button is held. Only the first matching button in this chain acts: up,
                // Select for down, left, Back for right, wiper, then stopper.
                if (Input.ButtonDown((PlayerIndex)p.InputIndex, NavButtons.DirUp)) {
                    Board.CreateDirectorInCell(p.GridX, p.GridY, Director.DirectorTypes.Up, p.CursorColour);
                } else if (Input.ButtonDown((PlayerIndex)p.InputIndex, NavButtons.Select)) {
                    Board.CreateDirectorInCell(p.GridX, p.GridY, Director.DirectorTypes.Down, p.CursorColour);
                } else if (Input.ButtonDown((PlayerIndex)p.InputIndex, NavButtons.DirLeft)) {
                    Board.CreateDirectorInCell(p.GridX, p.GridY, Director.DirectorTypes.Left, p.CursorColour);
                } else if (Input.ButtonDown((PlayerIndex)p.InputIndex, NavButtons.Back)) {
                    Board.CreateDirectorInCell(p.GridX, p.GridY, Director.DirectorTypes.Right, p.CursorColour);
                } else if (Input.ButtonDown((PlayerIndex)p.InputIndex, NavButtons.DirWiper)) {
                    Board.ClearDirectorInCell(p.GridX, p.GridY);
                } else if (Input.ButtonDown((PlayerIndex)p.InputIndex, NavButtons.DirStopper)) {
                    Board.CreateDirectorInCell(p.GridX, p.GridY, Director.DirectorTypes.Stopper, p.CursorColour);
                }
            }


            // Spins the cell marker by 0.05 radians per update; WrapAngle keeps the value within
            // -π..π.
            p.Rotation = MathHelper.WrapAngle(p.Rotation + 0.05f);
        }

        /// <summary>
        /// Draw all players
        /// </summary>
        /// <param name="batch">the batch to draw with, any params are preserved</param>
        public static void Draw(SpriteBatch batch) {
            // First pass: additive markers snapped to the cell grid, offset by Board.GridOffset
            // like everything else on the board.
            batch.Begin(SpriteBlendMode.Additive);

            for (int i = 0; i < _players.ValidCount; i++) {
                Player p = _players[i];

                if (p.Valid) {
                    if (p.Active) {
                        Vector2 drawAt = new Vector2(p.GridX * Tile.TileWidth, p.GridY * Tile.TileHeight) + Board.GridOffset;
                        batch.Draw(MasterTextures[1], drawAt, null, _targetColour, p.Rotation, Tile.TileCentre, 1.0f, SpriteEffects.None, 0.0f);
                    }
                }
            }

            batch.End();

            // Now draw players
            batch.Begin(SpriteBlendMode.AlphaBlend);

            // Second pass: the cursor is drawn at its exact pixel position in alpha blend, so it
            // sits on top of the markers.
            for (int i = 0; i < _players.ValidCount; i++) {
                Player p = _players[i];

                if (p.Valid) {
                    if (p.Active) {
                        batch.Draw(MasterTextures[0], p.Position + Board.GridOffset, null, p.CursorColour, 0.0f, Tile.TileCentre, 1.0f, SpriteEffects.None, 0.0f);
                    }
                }
            }

            batch.End();
        }

        // added a 'clicks start' player to the game
        public static void ForcePlayerActive(MyPlayerIndex player, PlayerIndex inputIndex) {
            // Updates every pool entry with this MyPlayerIndex and does nothing if none matches.
            for (int i = 0; i < _players.ValidCount; i++) {
                if (_players[i].MyPlayerIndex == player) {
                    _players[i].Active = true;
                    _players[i].Available = true;
                    _players[i].InputIndex = (int)inputIndex;
                }
            }
        }

        /// <summary>
        /// Are any players active
        /// </summary>
        public static bool AnyPlayersActive {
            get {
                for (int i = 0; i < _players.ValidCount; i++) {
                    if (_players[i].Active) {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Are all players active
        /// </summary>
        public static bool AllPlayersActive {
            get {
                int actives = 0;
                for (int i = 0; i < _players.ValidCount; i++) {
                    if (_players[i].Active) {
                        actives++;
                    }
                }
                // With an empty pool, 0 equals 0, so this reports true.
                return (actives == _players.ValidCount);
            }
        }

        /// <summary>
        /// Returns the input index for the specified player
        /// </summary>
        /// <param name="player">player index to check against</param>
        /// <param name="inputIndex">the converted index</param>
        public static bool PlayerActive(MyPlayerIndex player, out PlayerIndex inputIndex) {
            // With no players created, only player One counts as active, using Input.LastPlayer as
            // its pad; any other index falls through to the default.
            if (_players.ValidCount == 0) {
                if (player == MyPlayerIndex.One) {
                    inputIndex = Input.LastPlayer;
                    return true;
                }
            } else {
                for (int i = 0; i < _players.ValidCount; i++) {
                    if (_players[i].MyPlayerIndex == player) {
                        inputIndex = (PlayerIndex)_players[i].InputIndex;
                        return _players[i].Active;
                    }
                }
            }

            // Returned when no entry matches: pad One and not active.
            inputIndex = PlayerIndex.One;
            return false;
        }

        /// <summary>
        /// Returns the current X coord of the give player
        /// </summary>
        /// <param name="player">player index to check against</param>
        public static float PlayerX(MyPlayerIndex player) {
            for (int i = 0; i < _players.ValidCount; i++) {
                if (_players[i].MyPlayerIndex == player) {
                    return _players[i].Position.X;
                }
            }

            // A missing player reads as 0. Positions are in cursor space, without
            // Board.GridOffset.
            return 0.0f;
        }

        /// <summary>
        /// Returns the current Y coord of the give player
        /// </summary>
        /// <param name="player">player index to check against</param>
        public static float PlayerY(MyPlayerIndex player) {
            for (int i = 0; i < _players.ValidCount; i++) {
                if (_players[i].MyPlayerIndex == player) {
                    return _players[i].Position.Y;
                }
            }

            return 0.0f;
        }
    }
}
