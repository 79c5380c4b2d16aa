/*
 * Draws a blue-tinted gradient over BackgroundRegion and keeps the background filled with drifting
 * shape and star particles. StartBackgroundShapes scatters an initial batch across the screen and
 * then starts two repeating timers. Those timers spawn new shapes and stars just outside the
 * screen edges. Spawning only happens while a level is being played or has just ended.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

using FTD.Utility;

namespace FTD.Core {
    public sealed class Background {
        /// <summary>
        /// texture used to draw the sky
        /// </summary>
        public static Texture2D Gradient;
        
        /// <summary>
        /// region to draw the back ground into, usually the entire game surface
        /// </summary>
        public static Rectangle BackgroundRegion;

        /// <summary>
        /// Master textures for the shapes that float around in the back
        /// </summary>
        public static Texture2D[] ShapeTextures = new Texture2D[] { null, null };

        
        /// <summary>
        /// Draw the background gradient
        /// </summary>
        /// <param name="spriteBatch"></param>
        public static void Draw(SpriteBatch spriteBatch) {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            // Stretches the gradient over the whole region, tinted blue.
            spriteBatch.Draw(Gradient, BackgroundRegion, Color.Blue);

            spriteBatch.End();
        }

        private static GameTimer _timerBackgroundShapes = null;
        private static GameTimer _timerStars = null;
        public static void StartBackgroundShapes() {
            // Seeds 50 shapes and 150 stars at on-screen positions. Nothing is seeded unless the
            // game state is PlayingLevel or EndOfLevel at the time of the call.
            for (int i = 0; i < 50; i++) {
                CreateRandomBackgroundShape(false);
            }

            for (int i = 0; i < 150; i++) {
                CreateRandomStar(false);
            }

            // Both timers are always created together, so testing only _timerStars is enough to
            // stop both before they are replaced.
            if (_timerStars != null) {
                _timerBackgroundShapes.Stop();
                _timerStars.Stop();
            }

            // A shape is added every 0.1 s and a star every 0.02 s, each starting off-screen.
            _timerBackgroundShapes = GameTimer.Create(0.1f, true,
                delegate(GameTimer t) {
                    CreateRandomBackgroundShape(true);
                }
            );
            _timerStars = GameTimer.Create(0.02f, true,
                delegate(GameTimer t) {
                    CreateRandomStar(true);
                }
            );
        }

        public static void CreateRandomStar(bool fromEdge) {
            if (SystemState.GameState == SystemState.GameStates.PlayingLevel ||
                SystemState.GameState == SystemState.GameStates.EndOfLevel) {
                // The width also sets the rightward speed, so a wider star moves faster. It gives
                // the other argument 42 − width × 6: width 2 → 30, width 5 → 12.
                float width = Rand.Range(2.0f, 5.0f);
                // Edge stars start 10 pixels left of the screen; seeded stars take a random X. Y
                // keeps 10 pixels clear of the top and bottom.
                int x = -10;

                if (!fromEdge) {
                    x = Rand.Range(0, GraphicsHelper.ScreenWidth);
                }

                Particle.Create(ShapeTextures[0], ParticleLayerType.Background, new Vector2(x, Rand.Range(10, GraphicsHelper.ScreenHeight - 10)), new Vector2(width, 0), 0.0f, 0.0f, 600, 42.0f - (width * 6), -0.01f, Rand.Range(0.05f, 0.09f), 0.0f, 0);
            }
        }

        public static void CreateRandomBackgroundShape(bool fromEdges) {
            if (SystemState.GameState == SystemState.GameStates.PlayingLevel ||
                SystemState.GameState == SystemState.GameStates.EndOfLevel) {
                int x = 0, y = 0;
                float xSpeed = 0.0f, ySpeed = 0.0f;

                // Picks an edge and gives the shape an inward speed on the axis away from that
                // edge, plus a random speed on the other axis. Next's upper bound is exclusive, so
                // inward speeds are 1..199 or −200..−2 and sideways speeds are −200..199.
                switch (Rand.rndGen.Next(4)) {
                    case 0:     //top
                        y = -50;
                        x = Rand.rndGen.Next(GraphicsHelper.ScreenWidth);
                        ySpeed = Rand.rndGen.Next(1, 200);
                        xSpeed = Rand.rndGen.Next(-200, 200);
                        break;
                    case 1:     //bottom
                        y = 770;
                        x = Rand.rndGen.Next(GraphicsHelper.ScreenWidth);
                        ySpeed = Rand.rndGen.Next(-200, -1);
                        xSpeed = Rand.rndGen.Next(-200, 200);
                        break;
                    case 2:     //left
                        x = -50;
                        y = Rand.rndGen.Next(GraphicsHelper.ScreenHeight);
                        ySpeed = Rand.rndGen.Next(-200, 200);
                        xSpeed = Rand.rndGen.Next(1, 200);
                        break;
                    case 3:     //right
                        // 1330 is 50 pixels past the right edge of the 1280 × 720 area; the top
                        // and left spawns use −50 and the bottom 770.
                        x = 1330;
                        y = Rand.rndGen.Next(GraphicsHelper.ScreenHeight);
                        ySpeed = Rand.rndGen.Next(-200, 200);
                        xSpeed = Rand.rndGen.Next(-200, -1);
                        break;
                }

                // Seeded shapes keep the velocity drawn for their edge but move to a random
                // on-screen point.
                if (!fromEdges) {
                    x = Rand.Range(0, GraphicsHelper.ScreenWidth);
                    y = Rand.Range(0, GraphicsHelper.ScreenHeight);
                }

                Vector2 position = new Vector2(x, y);
                // Dividing by 100 scales the speeds, so 150 becomes 1.5 and −200 becomes −2.
                Vector2 velocity = new Vector2(xSpeed / 100, ySpeed / 100);

                Particle.Create(ShapeTextures[0], ParticleLayerType.Background, position, velocity, 0.0f, -1.0f + (float)Rand.rndGen.NextDouble(), Rand.Range(8.0f, 12.0f), -0.01f, Rand.Range(0.5f, 1.5f), 0.0f);
            }
        }
    }
}
