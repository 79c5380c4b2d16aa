/*
 * Keeps one static grid of BoardCell objects that Create fills from a level's layout string, and
 * that the rest of the game then queries and edits by cell coordinates. The outermost ring of
 * cells is a border that layouts never fill, so playable cells run from 1 to 38 across and 1 to 20
 * down. Moving tiles are tracked through each cell's entering and leaving slots, which TileInCell
 * and TileInCellWithDirection read to decide blocking. ClosestAttractorToCell uses the same checks
 * to steer creatures. Create must run before any other method, since the grid is null until then.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FTD.Data;

namespace FTD.Core
{
    public sealed class Board
    {
        /// <summary>
        /// Both sizes include the one-cell border on every side, so the layout supplies GridWidth -
        /// 2 = 38 cells per row.
        /// </summary>
        public const int GridWidth = 40;
        public const int GridHeight = 22;

        public static Vector2 GridOffset = new Vector2(16f, 16f);
        public static Vector2 Centre128x128 = new Vector2(64f, 64f);

        /// <summary>
        /// Counts the creature tiles placed by the last Create call; Create resets it to zero
        /// first.
        /// </summary>
        public static int DronxCount = 0;

        /// <summary>
        /// Indexed [x, y]; after Create every slot holds a BoardCell, so no slot is null.
        /// </summary>
        static BoardCell[,] _board;

        /// <summary>
        /// Create the board for the given level number
        /// </summary>
        /// <param name="levelNo">Index into LevelData.Levels</param>
        public static void Create(int levelNo)
        {
            // Replaces any previous level's grid, dropping every cell reference from it.
            _board = new BoardCell[GridWidth, GridHeight];

            // Create a cell for every cell in the board
            for (int y = 0; y < GridHeight; y++)
                for (int x = 0; x < GridWidth; x++)
                    _board[x, y] = new BoardCell();

            // The layout position is zero-based and counted without the border, so cells are
            // created at cellX + 1, cellY + 1.
            int cellX = 0;
            int cellY = 0;
            string layout = LevelData.Levels[levelNo].Layout;

            DronxCount = 0;

            // Each character fills one cell. An emitter entry is written
            // X(direction,type,delay,stock) with a one-based type, and Substring starts at i + 2,
            // so the bracket must follow X directly. Although the entry spans several characters,
            // it advances cellX only once, because i jumps to its closing bracket. With no
            // emitters earlier in the row, layout index 38 lands in cell (1, 2).
            for (int i = 0; i < layout.Length; i++)
            {
                // . is an empty tile
                if (layout[i] != '.')
                {
                    // Convert the char to a string
                    string str = layout[i].ToString();

                    // X indicates the tile is a emitter
                    if (str == "X")
                    {
                        // Find where this emitter ends
                        int closeBraceI = layout.IndexOf(')', i);

                        // Split parameters into array
                        string[] split = layout.Substring(i + 2, closeBraceI - (i + 2)).Split(',');

                        // The tile type needs -1 to make it 0 based.
                        CreateEmitterInCell(cellX + 1, cellY + 1, (Tile.TileDirection)(int.Parse(split[0])), int.Parse(split[2]), int.Parse(split[3]), (Tile.TileTypes)(int.Parse(split[1]) - 1));

                        // Skip to end of emitter instructions
                        i = closeBraceI;
                    }
                    else
                    {
                        // Any other character is parsed as a single digit and made zero-based, so
                        // '3' becomes tile type 2; a non-digit character makes int.Parse throw.
                        Tile.TileTypes tileType = (Tile.TileTypes)(int.Parse(str) - 1);

                        // Creature tiles go in as movable tiles and are counted; everything else
                        // becomes a stuck, solid tile.
                        if (Tile.TileIsDronx(tileType))
                        {
                            DronxCount++;
                            CreateTileInCell(cellX + 1, cellY + 1, Tile.TileDirection.None, tileType);
                        }
                        else
                        {
                            CreateStaticTileInCell(cellX + 1, cellY + 1, tileType);
                        }
                    }
                }

                cellX++;
                // Wraps after 38 cells, the interior width, so each layout row holds exactly that
                // many entries.
                if (cellX >= GridWidth - 2)
                {
                    cellX = 0;
                    cellY++;
                }
            }
        }

        /// <summary>
        /// Marks both the cell and the tile as solid, and the tile as stuck, which makes TileInCell
        /// report the cell blocked and lets the explode methods act on it.
        /// </summary>
        public static Tile CreateStaticTileInCell(int cellX, int cellY, Tile.TileTypes type)
        {
            Tile tile = Tile.Create(cellX, cellY, Tile.TileDirection.None, type);
            _board[cellX, cellY].SolidTile = true;
            _board[cellX, cellY].TileEntering = tile;
            tile.Stuck = true;
            tile.Solid = true;
            return tile;
        }

        public static Tile CreateTileInCell(int cellX, int cellY, Tile.TileDirection direction, Tile.TileTypes tileType)
        {            
            // Only the entering slot is set and SolidTile is left as it was; any earlier entering
            // reference is overwritten without being invalidated.
            Tile tile = Tile.Create(cellX, cellY, direction, tileType);
            _board[cellX, cellY].TileEntering = tile;
            return tile;
        }

        // Replace the tile in a cell (e.g. directors changing DronX)
        public static Tile ChangeTileInCell(int cellX, int cellY, Tile.TileDirection direction, Tile.TileTypes tileType)
        {
            // Remove from play
            if (_board[cellX, cellY].TileEmitter != null)
            {
                // An emitter takes priority: it is invalidated and removed, and the entering slot
                // is simply overwritten by the new tile below.
                _board[cellX, cellY].TileEmitter.Valid = false;
                _board[cellX, cellY].TileEmitter = null;
            }
            else
            {
                // Without an emitter, the cell must hold an entering tile, since this line
                // dereferences it directly.
                _board[cellX, cellY].TileEntering.Valid = false;
            }
            
            // Create a tile to replace it
            return (CreateTileInCell(cellX, cellY, direction, tileType));
        }

        public static TileEmitter CreateEmitterInCell(int cellX, int cellY, Tile.TileDirection direction, int delay, int stock, Tile.TileTypes tileType)
        {
            // Emitters have their own slot, so a cell can hold an emitter and tiles at once;
            // TileInCell treats the emitter alone as blocking.
            TileEmitter emitter = TileEmitter.Create(cellX, cellY, direction, delay, stock, tileType);
            _board[cellX, cellY].TileEmitter = emitter;
            return emitter;
        }

        /// <summary>
        /// Returns the cell's director after placing or updating it, or null when a solid tile or
        /// emitter occupies the cell; moving tiles do not block placement. No border check is made,
        /// so coordinates must lie inside the 40 by 22 grid.
        /// </summary>
        public static Director CreateDirectorInCell(int cellX, int cellY, Director.DirectorTypes direction, Color colour)
        {            
            // Check there is no tile in the cell
            if (!_board[cellX, cellY].SolidTile && _board[cellX, cellY].TileEmitter == null)
            {
                // If there is no director
                if (_board[cellX, cellY].Director == null)
                {
                    Director director = Director.Create(cellX, cellY, direction, colour);
                    _board[cellX, cellY].Director = director;

                    Audio.PlaySound(Audio.SoundNames.PlaceDirector);
                    return director;
                }
                // if the director is different, change it
                else if (_board[cellX, cellY].Director.Direction != direction)
                {
                    // The colour is updated only together with a new direction; placing the same
                    // direction again returns the existing director with no sound.
                    _board[cellX, cellY].Director.Direction = direction;

                    _board[cellX, cellY].Director.Colour = colour;
                    Audio.PlaySound(Audio.SoundNames.PlaceDirector);
                }

                return _board[cellX, cellY].Director;
            }
            else
            {
                // Theres already a tile here, return null
                return null;
            }
        }

        public static void ClearDirectorInCell(int cellX, int cellY)
        {
            // Does nothing when the cell has no director; otherwise the director is invalidated
            // before its reference is dropped.
            if (_board[cellX, cellY].Director != null)
            {
                _board[cellX, cellY].Director.Valid = false;
                _board[cellX, cellY].Director = null;
            }
        }

        public static bool ExplodeTileInCell(int cellX, int cellY, Tile.TileDirection direction)
        {
            // Only stuck tiles that are not magma can be set exploding; the result tells the
            // caller whether an explosion started.
            Tile tile = _board[cellX, cellY].TileEntering;
            if (tile != null)
            {
                if (tile.Stuck)
                {
                    if (tile.TileType != Tile.TileTypes.Magma)
                    {
                        tile.ExplosionDirection = direction;
                        tile.State = Tile.TileState.Exploding;
                        // Starts with zero delay, whereas matched tiles in
                        // ExplodeMatchingTileInCell get 5.
                        tile.ExplosionDelay = 0;
                        return true;
                    }                   
                }
            }

            return false;
        }

        public static TileEmitter EmitterInCell(int cellX, int cellY)
        {
            return _board[cellX, cellY].TileEmitter;
        }

        public static bool ExplodeMatchingTileInCell(int cellX, int cellY, Tile.TileTypes matchingType, Tile.TileDirection direction)
        {
            Tile tile = _board[cellX, cellY].TileEntering;
            if (tile != null)
            {
                if (tile.TileType != Tile.TileTypes.Magma)
                {
                    if (tile.Stuck)
                    {
                        // Creature tiles explode whatever matchingType is; other tiles explode
                        // only when their type equals it.
                        if (tile.TileType == matchingType || Tile.TileIsDronx(tile.TileType))
                        {
                            tile.ExplosionDirection = direction;
                            tile.State = Tile.TileState.Exploding;
                            tile.ExplosionDelay = 5;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public static bool TileInCell(int cellX, int cellY)
        {
            // Cells are off the board - return false
            if (CellOnBorder(cellX, cellY))
                return false;

            // A solid flag, an emitter, or either moving-tile slot counts as blocked; the border
            // itself reports false, so the border counts as open here.
            if (_board[cellX, cellY].SolidTile == true)
                return true;

            if (_board[cellX, cellY].TileEmitter != null)
                return true;

            if (_board[cellX, cellY].TileEntering != null || _board[cellX, cellY].TileLeaving != null)
                return true;

            return false;
        }

        public static bool ClosestAttractorToCell(int cellX, int cellY, out Tile.TileDirection newDirection)
        {
            // aX stays -1 when no attractor is found, which selects the false return below.
            int aX = -1;
            int aY = -1;
            // This starting value is larger than any distance in the search window, which spans
            // offsets -4 to +3 on each axis and includes the current cell.
            double closest = 999999;

            // Look in 4 tile square from current cell
            for (int y = cellY - 4; y < cellY + 4; y++)
                for (int x = cellX - 4; x < cellX + 4; x++)
                {
                    // Ignore tiles off the board
                    if (!CellOnBorder(x, y))
                    {
                        // If an attractor is in this cell
                        if ((_board[x, y].TileEntering != null && _board[x, y].TileEntering.TileType == Tile.TileTypes.Attractor)
                            ||
                            (_board[x, y].TileLeaving != null && _board[x, y].TileLeaving.TileType == Tile.TileTypes.Attractor))
                        {
                            // Get the distance from the current cell
                            float distX = MathHelper.Distance(x, cellX);
                            float distY = MathHelper.Distance(y, cellY);
                            // MathHelper.Distance gives absolute differences, so this is the
                            // straight-line distance in cells.
                            double dist = Math.Sqrt((distX * distX) + (distY * distY));

                            // The strict comparison keeps the first attractor found in row order
                            // when distances tie.
                            if (dist < closest)
                            {
                                aX = x;
                                aY = y;
                                closest = dist;
                            }
                        }
                    }
                }

            // We got an attractor!
            newDirection = Tile.TileDirection.None;
            // Example: from (10, 10) with the attractor at (7, 12), xDist is -3 and yDist is 2, so
            // Left is tried first and Down only if Left is blocked. The try methods return true
            // when their step is blocked or their distance is zero, meaning use the other axis.
            // The second call's direction is kept even if that step is blocked too.
            if (aX > -1)
            {
                int xDist = aX - cellX;
                int yDist = aY - cellY;
                if (Math.Abs(xDist) > Math.Abs(yDist))
                {
                    if (AttractTryMoveHorizontal(cellX, cellY, xDist, out newDirection))
                        AttractTryMoveVertical(cellX, cellY, yDist, out newDirection);
                }
                else
                {
                    if (AttractTryMoveVertical(cellX, cellY, yDist, out newDirection))
                        AttractTryMoveHorizontal(cellX, cellY, xDist, out newDirection);
                }

                // Reports true whenever an attractor was found, even if newDirection ends as None,
                // which happens when the attractor sits in the current cell.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when the step is blocked or distX is zero, telling the caller to try the
        /// vertical axis instead.
        /// </summary>
        static bool AttractTryMoveHorizontal(int X, int Y, int distX, out Tile.TileDirection newDirection)
        {
            newDirection = Tile.TileDirection.None;
            if (distX != 0)
            {
                if (distX < 0)
                    newDirection = Tile.TileDirection.Left;
                else
                    newDirection = Tile.TileDirection.Right;

                if (TileInCellWithDirection(X, Y, newDirection))
                    return true;
                else
                    return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Mirrors AttractTryMoveHorizontal for Up and Down, returning true when blocked or when
        /// distY is zero.
        /// </summary>
        static bool AttractTryMoveVertical(int X, int Y, int distY, out Tile.TileDirection newDirection)
        {
            newDirection = Tile.TileDirection.None;
            if (distY != 0)
            {
                if (distY < 0)
                    newDirection = Tile.TileDirection.Up;
                else
                    newDirection = Tile.TileDirection.Down;

                if (TileInCellWithDirection(X, Y, newDirection))
                    return true;
                else
                    return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Checks the neighbouring cell one step in the given direction; None counts as blocked,
        /// and a neighbour on the border counts as open because TileInCell returns false there.
        /// </summary>
        public static bool TileInCellWithDirection(int currCellX, int currCellY, Tile.TileDirection direction)
        {
            // Find the next cell number
            switch (direction)
            {
                case Tile.TileDirection.Up:
                    {
                        currCellY--;
                        break;
                    }
                case Tile.TileDirection.Down:
                    {
                        currCellY++;
                        break;
                    }
                case Tile.TileDirection.Left:
                    {
                        currCellX--;
                        break;
                    }
                case Tile.TileDirection.Right:
                    {
                        currCellX++;
                        break;
                    }
                case Tile.TileDirection.None:
                    return true;
            }

            return TileInCell(currCellX, currCellY);
        }

        public static bool CellOnBorder(int cellX, int cellY)
        {
            // Also true for any coordinate outside the array, so callers use it as a bounds guard
            // before indexing.
            if (cellY < 1 || cellX < 1 || cellX > GridWidth - 2 || cellY > GridHeight - 2)
                return true;

            return false;
        }

        public static void RemoveTileFromCell(int cellX, int cellY, bool flushEntity)
        {
            // With flushEntity the tile and emitter objects are also invalidated; without it only
            // the references are cleared and the objects' Valid flags are left untouched.
            if (flushEntity)
            {
                if (_board[cellX, cellY].TileEntering != null)
                    _board[cellX, cellY].TileEntering.Valid = false;
                if (_board[cellX, cellY].TileLeaving != null)
                    _board[cellX, cellY].TileLeaving.Valid = false;
                if (_board[cellX, cellY].TileEmitter != null)
                    _board[cellX, cellY].TileEmitter.Valid = false;
            }

            // The director slot is never cleared here.
            _board[cellX, cellY].TileEntering = null;
            _board[cellX, cellY].TileLeaving = null;
            _board[cellX, cellY].SolidTile = false;
            _board[cellX, cellY].TileEmitter = null;
        }

        public static void SetTileEntering(int cellX, int cellY, Tile tile)
        {
            // Ignore tiles off the board
            if (CellOnBorder(cellX, cellY))
                return;

            // Overwrites the previous occupant without invalidating it; border cells are never
            // written.
            _board[cellX, cellY].TileEntering = tile;
        }

        public static void SetTileLeaving(int cellX, int cellY, Tile tile)
        {
            // Ignore tiles off the board
            if (CellOnBorder(cellX, cellY))
                return;

            _board[cellX, cellY].TileLeaving = tile;
            // Clearing SolidTile means a static tile that starts moving no longer counts as solid,
            // while TileLeaving still makes TileInCell report the cell blocked.
            _board[cellX, cellY].SolidTile = false;
        }

        public static Tile.TileDirection CellHasDirector(int cellX, int cellY)
        {
            // Cells are off the board - return None
            if (CellOnBorder(cellX, cellY))
                return Tile.TileDirection.None;

            if (_board[cellX, cellY].Director != null)
            {
                // The cast maps by numeric value, so DirectorTypes values must line up with
                // TileDirection members.
                return (Tile.TileDirection)_board[cellX, cellY].Director.Direction;
            }
                
            return Tile.TileDirection.None;
        }

    }
}
