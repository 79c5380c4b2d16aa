/*
 * Holds the input state for one pad: a stick reading with the dead zone applied, and nine button
 * helpers that Input.Create fills in. IsConnected asks the gamepad API on every call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using FTD.Utility;

namespace FTD.Core
{
    public class GamePadPlayer
    {
        #region Fields
        public float X, Y;
        /// <summary>
        /// Stays -1 until Input.Create assigns it.
        /// </summary>
        public int PlayerIndex = -1;
        public GamePadButtonHelper[] Button = new GamePadButtonHelper[9];
        #endregion
        #region Properties
        public bool IsConnected
        {
            get
            {
                return GamePad.GetState((PlayerIndex)PlayerIndex).IsConnected;
            }
        }
        #endregion
    }
}
