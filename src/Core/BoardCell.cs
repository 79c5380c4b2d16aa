/*
 * Holds one grid cell's contents: a tile arriving and one departing during a move, an optional
 * director and emitter, and a flag for fixed solid tiles.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FTD.Core
{
    public sealed class BoardCell
    {
        public BoardCell()
        {
            TileEntering = null;
            TileLeaving = null;
            Director = null;
            SolidTile = false;
            TileEmitter = null;
        }

        public Tile TileEntering;
        public Tile TileLeaving;
        public Director Director;
        public bool SolidTile;
        public TileEmitter TileEmitter;
    }
}
