/*
 * Runs full-screen wipe transitions as particle effects, then fires a callback once the wipe has
 * had time to play. WipeOut and WipeIn each spawn a 10 by 9 grid of black 128x72 blocks, store one
 * callback and arm a 70-step countdown. Update, called once per tick, counts the countdown down,
 * clears TransitionInProgress and invokes the callback with null. Init must run first, because
 * both wipes draw with the block texture it creates.
 */
using Microsoft.Xna.Framework.Graphics;
using System.IO;
using Microsoft.Xna.Framework;

namespace FTD.Core
{
    public sealed class Transition
    {
        private static int _pauseTransition = -1;

        public static bool TransitionInProgress = false;

        private static Texture2D _blackBlock;

        private static System.AsyncCallback _callback;

        public static void Init()
        {
            _blackBlock = Utility.GraphicsHelper.CreateSolidColourTexture(Main.graphics.GraphicsDevice, 
                new Color(0, 0, 0, 255), 128, 72);
        }

        public static void WipeOut(System.AsyncCallback callback)
        {
            TransitionInProgress = true;
            int delay = 0;

            for (int x = 0; x < 10; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    Particle.Create(
                        _blackBlock, ParticleLayerType.Foreground,
                        new Vector2(90 + 128 * x, 40 + 72 * y),
                        new Vector2(0, 0),
                        0, 0, 70, 0, 10, 0, 0.05f, delay);
                }
                // Each column starts two delay units after the previous one (0, 2 ... 18), so the
                // wipe sweeps left to right.
                delay += 2;
            }
            // Only one callback and countdown exist, so starting a wipe before the last one ends
            // replaces its callback and restarts the count.
            _callback = callback;
            _pauseTransition = 70;
        }

        public static void WipeIn(System.AsyncCallback callback)
        {
            TransitionInProgress = true;
            int delay = 0;

            for (int x = 0; x < 10; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    Particle.Create(
                        _blackBlock, ParticleLayerType.Foreground,
                        new Vector2(90 + 128 * x, 40 + 72 * y),
                        new Vector2(0, 0),
                        0, 0, 100, 255, -10, 1, -0.05f, delay);
                }
                delay += 2;
            }
            _callback = callback;
            _pauseTransition = 70;
        }

        public static void Update()
        {
            if (_pauseTransition > -1)
            {
                // Set to 70 by a wipe, the value reaches 0 on the 70th Update call and is then
                // reset to -1, so the callback runs only once.
                if (--_pauseTransition == 0)
                {
                    TransitionInProgress = false;
                    _pauseTransition = -1;
                    if (_callback != null)
                    {
                        _callback(null);
                    }
                }
            }
        }
    }
}
