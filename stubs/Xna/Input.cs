/*
 * Stand-in for the XNA Framework 3.1 host, not the real framework: the gamepads, as the pad
 * script holds them. The left stick past 0.5 up or down also reads as LeftThumbstickUp or
 * LeftThumbstickDown.
 */
using System;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// These fourteen flags stand in for XNA's Buttons enum, which has more members and other
    /// numeric values, so only the names match the real enum.
    /// </summary>
    [Flags]
    public enum Buttons
    {
        A = 1,
        B = 2,
        X = 4,
        Y = 8,
        Start = 16,
        Back = 32,
        LeftShoulder = 64,
        RightShoulder = 128,
        LeftTrigger = 256,
        RightTrigger = 512,
        DPadUp = 1024,
        DPadDown = 2048,
        LeftThumbstickUp = 4096,
        LeftThumbstickDown = 8192
    }

    public struct GamePadThumbSticks
    {
        public Vector2 Left;
    }

    public struct GamePadState
    {
        Buttons _buttons;

        internal GamePadState(bool connected, Buttons buttons, Vector2 left)
        {
            IsConnected = connected;
            ThumbSticks = new GamePadThumbSticks { Left = left };
            if (left.Y > 0.5f)
                buttons |= Buttons.LeftThumbstickUp;
            if (left.Y < -0.5f)
                buttons |= Buttons.LeftThumbstickDown;
            _buttons = buttons;
        }

        public bool IsConnected { get; private set; }

        public GamePadThumbSticks ThumbSticks { get; private set; }

        public bool IsButtonDown(Buttons button)
        {
            return (_buttons & button) != 0;
        }
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            Host.Pad pad = Host.Pads[(int)playerIndex];
            if (!pad.Connected)
                return new GamePadState(false, 0, Vector2.Zero);
            return new GamePadState(true, pad.Held, pad.Stick);
        }

        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            Host.Pad pad = Host.Pads[(int)playerIndex];
            bool vibrating = leftMotor > 0 || rightMotor > 0;
            // The printed line comes only from this stub, since XNA's SetVibration prints nothing;
            // it appears once each time vibration turns on, not on every call.
            if (vibrating && !pad.Vibrating)
                Host.Print("pad " + playerIndex + " vibrates");
            pad.Vibrating = vibrating;
            return pad.Connected;
        }
    }
}
