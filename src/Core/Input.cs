/*
 * Reads up to four gamepads and keeps, for each, nine mapped buttons and a left stick with a dead
 * zone. Callers ask about a given player or about any pad. Create must run before Update or any
 * query, because it builds the per-pad button helpers. Update refreshes connected pads once per
 * frame and applies a shared vibration level that fades over time.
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
    public class Input
    {
        #region Fields
        private const int _MaxInputCount = 4;

        private static GamePadPlayer[] _playerInput = new GamePadPlayer[_MaxInputCount];
        private static bool _anyGamePadConnected = false;
        private static PlayerIndex _lastHitPlayer;
        /// <summary>
        /// A single vibration level shared by all pads, from 0 to 1.
        /// </summary>
        private static float _vibrationIntensity;

        #endregion
        #region Methods

        public static void Create()
        {
            _vibrationIntensity = 0;
            for (int i = 0; i < _MaxInputCount; i++)
            {
                _playerInput[i] = new GamePadPlayer();
                _playerInput[i].PlayerIndex = i;
                // The slot order is what (int)button looks up in the query methods. Some slots
                // accept either of two physical buttons, such as stick-down or D-pad down.
                _playerInput[i].Button[0] = new GamePadButtonHelper((PlayerIndex)i, Buttons.A);
                _playerInput[i].Button[1] = new GamePadButtonHelper((PlayerIndex)i, Buttons.B);
                _playerInput[i].Button[2] = new GamePadButtonHelper((PlayerIndex)i, Buttons.LeftThumbstickDown, Buttons.DPadDown);
                _playerInput[i].Button[3] = new GamePadButtonHelper((PlayerIndex)i, Buttons.LeftThumbstickUp, Buttons.DPadUp);
                _playerInput[i].Button[4] = new GamePadButtonHelper((PlayerIndex)i, Buttons.Start);
                _playerInput[i].Button[5] = new GamePadButtonHelper((PlayerIndex)i, Buttons.Y);
                _playerInput[i].Button[6] = new GamePadButtonHelper((PlayerIndex)i, Buttons.X);
                _playerInput[i].Button[7] = new GamePadButtonHelper((PlayerIndex)i, Buttons.LeftShoulder, Buttons.LeftTrigger);
                _playerInput[i].Button[8] = new GamePadButtonHelper((PlayerIndex)i, Buttons.RightShoulder, Buttons.RightTrigger);
			}
		}

        public static void Update()
        {
            //- Update periphals -//
            _anyGamePadConnected = false;
            for (int i = 0; i < _MaxInputCount; i++)
            {
                // Disconnected pads keep their last stick values and button states.
                if (_playerInput[i].IsConnected)
                {
                    _anyGamePadConnected = true;
                    for (int j = 0; j < _playerInput[i].Button.Length; j++)
                        _playerInput[i].Button[j].Update();

                    //- Update x-y -//
                    _playerInput[i].X = GamePad.GetState((PlayerIndex)i).ThumbSticks.Left.X;
                    _playerInput[i].Y = GamePad.GetState((PlayerIndex)i).ThumbSticks.Left.Y;
                    // Dead zone: stick values whose magnitude is below 0.1 are read as zero.
                    if (Math.Abs(_playerInput[i].X) < 0.1)
                        _playerInput[i].X = 0;
                    if (Math.Abs(_playerInput[i].Y) < 0.1)
                        _playerInput[i].Y = 0;

 					if(Settings.myGameState.Vibration)
						GamePad.SetVibration((PlayerIndex)i, _vibrationIntensity, _vibrationIntensity);
					// The fade happens once for each connected pad, so with two pads it falls by
					// 0.04 each update and the second pad gets the already reduced level. Starting
					// from 0.5, one pad gives 0.48 after the update. The fade still runs when
					// vibration is turned off in settings.
					_vibrationIntensity = Math.Max(_vibrationIntensity - 0.02f, 0);
				}
            }
        }

        public static bool IsConnected(PlayerIndex player)
        {
            return _playerInput[(int)player].IsConnected;
        }

        /// <summary>
        /// The total is capped at 1. For example, 0.9 + 0.3 gives 1.
        /// </summary>
        public static void IncreaseVibration(float amount)
        {
            _vibrationIntensity = Math.Min(_vibrationIntensity + amount, 1);
        }

        public static void AllButtonsReleaseWait()
        {
            for (int i = 0; i < _MaxInputCount; i++)
                Input.ButtonsReleaseWait((PlayerIndex)i);
        }

        public static void ButtonsReleaseWait(PlayerIndex player)
        {
            for (int i = 0; i < _playerInput[(int)player].Button.Length; i++)
                _playerInput[(int)player].Button[i].WaitForRelease();
        }

        public static float LeftX(PlayerIndex player)
        {
            return _playerInput[(int)player].X;
        }

        public static float LeftY(PlayerIndex player)
        {
            return _playerInput[(int)player].Y;
        }

        public static bool ButtonHit(PlayerIndex player, NavButtons button)
        {
            return _playerInput[(int)player].Button[(int)button].Hit;
        }

        /// <summary>
        /// Checks the pads in index order and records the first one hit as LastPlayer. ButtonDown
        /// and ButtonPulsed do not update LastPlayer.
        /// </summary>
        public static bool ButtonHit(NavButtons button)
        {
            for (int i = 0; i < _MaxInputCount; i++)
            {
                if (_playerInput[i].Button[(int)button].Hit)
                {
                    _lastHitPlayer = (PlayerIndex)i;
                    return true;
                }
            }
            return false;
        }

        public static bool ButtonReleased(PlayerIndex player, NavButtons button)
        {
            return _playerInput[(int)player].Button[(int)button].Released;
        }

        public static bool ButtonReleased(NavButtons button)
        {
            for (int i = 0; i < _MaxInputCount; i++)
            {
                if (_playerInput[i].Button[(int)button].Released)
                {
                    _lastHitPlayer = (PlayerIndex)i;
                    return true;
                }
            }
            return false;
        }

        public static bool ButtonDown(PlayerIndex player, NavButtons button)
        {
            return _playerInput[(int)player].Button[(int)button].Down;
        }

        public static bool ButtonDown(NavButtons button)
        {
            for (int i = 0; i < _MaxInputCount; i++)
            {
                if (_playerInput[i].Button[(int)button].Down)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool ButtonPulsed(PlayerIndex player, NavButtons button)
        {
            return _playerInput[(int)player].Button[(int)button].Pulsed;
        }

        public static bool ButtonPulsed(NavButtons button)
        {
            for (int i = 0; i < _MaxInputCount; i++)
            {
                if (_playerInput[i].Button[(int)button].Pulsed)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
        #region Properties
        /// <summary>
        /// The pad that most recently gave a true result from the any-player ButtonHit or
        /// ButtonReleased.
        /// </summary>
        public static PlayerIndex LastPlayer
        {
            get
            {
                return _lastHitPlayer;
            }
        }

        public static bool AnyPadConnected
        {
            get
            {
                return _anyGamePadConnected;
            }
        }
        #endregion
    }
}
