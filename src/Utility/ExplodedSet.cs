/*
 * Cuts a texture into a grid of equal pieces once, then turns each explosion into one particle per
 * piece plus a background particle. Tile builds one set per master texture and calls
 * CreateExplodedParticles with the tile's screen position and explosion direction. The piece order
 * in the constructor and the particle loop must match so that each particle gets the piece from
 * its own grid cell.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FTD.Core;

namespace FTD.Utility
{
    #region ExplodedSet Class
    public class ExplodedSet
    {
        #region Private References
        private Texture2D[] MasterTextures;
        private int w, h, FullWidth, FullHeight;
        #endregion
        #region Extra Stuff
        private Vector2 _offset;
        #endregion

        #region Constructor stuff
        public ExplodedSet(Texture2D SourceTexture, int piecesH, int piecesV)
        {
            FullWidth = SourceTexture.Width;
            FullHeight = SourceTexture.Height;
            // Integer division sets the piece size: a 32x32 texture split 4 by 4 gives pieces of
            // 8x8.
            w = SourceTexture.Width / piecesH;
            h = SourceTexture.Height / piecesV;
            // For 32x32 with 8x8 pieces the offset is (28, 28). It is subtracted from each piece's
            // start position.
            _offset = new Vector2(FullWidth - (w / 2), FullHeight - (h / 2));
            MasterTextures = new Texture2D[piecesH * piecesV];
            int Index = 0;
            // Pieces are stored row by row, left to right, so Index 0 is the top-left piece.
            for (int y = 0; y < SourceTexture.Height; y += h)
                for (int x = 0; x < SourceTexture.Width; x += w)
                    MasterTextures[Index++] = GraphicsHelper.CopyPartOfTexture(Main.graphics.GraphicsDevice, SourceTexture, x, y, w, h);
        }

        #endregion
        #region public functions
        public void CreateExplodedParticles(Vector2 startPosition, Tile.TileDirection direction)
        {
            int Index = 0;
            // Walks the grid in the same row-major order as the constructor, so
            // MasterTextures[Index] is the piece at (x, y).
            for (int y = 0; y < FullHeight; y += h)
                for (int x = 0; x < FullWidth; x += w)
                {
                    Vector2 pos = new Vector2(x, y);
                    // The opacity velocity is the spin rate negated, so faster-spinning fragments
                    // fade faster.
                    float angleVelocity = Rand.Range(2, 15);
                    float opacityVelocity = -angleVelocity;
                    // Scale starts between 1.0 and 1.4 and shrinks by a random 0.01 to 0.05 step.
                    float scaled = Rand.Range(0.0f, 0.4f);
                    float scaledDelta = -Rand.Range(0.01f, 0.05f);
                    Vector2 velocity = new Vector2(Rand.SlideRange(0.3f, 1.2f),Rand.SlideRange(0.3f, 1.2f));

                    Vector2 addExtra = Vector2.Zero;
                    // Adds a push of 2 in the explosion direction to every fragment. With None
                    // there is no push.
                    float extra = 2.0f;
                    switch (direction)
                    {
                        case Tile.TileDirection.Up:
                            addExtra = new Vector2(0, -extra);
                            break;
                        case Tile.TileDirection.Down:
                            addExtra = new Vector2(0, extra);
                            break;
                        case Tile.TileDirection.Left:
                            addExtra = new Vector2(-extra, 0);
                            break;
                        case Tile.TileDirection.Right:
                            addExtra = new Vector2(extra, 0);
                            break;
                    }
                    Particle.Create(MasterTextures[Index], ParticleLayerType.Tiles , 
                        startPosition + pos - _offset,
                        velocity + addExtra,
                        0.0f,
                        angleVelocity,
                        255.0f,
                        opacityVelocity,
                        1.0f + scaled, scaledDelta);
                    Index++;
                }
            // One background particle per explosion, placed TileCentre up and left of the start
            // position.
            Particle.Create(Background.ShapeTextures[1], ParticleLayerType.Background,
                startPosition - Tile.TileCentre, new Vector2(0f, 0f), 0f, 0f, 100f,
                -8f, 0.2f, 0.1f);
        }
        #endregion
    }
    #endregion
}
