/*
 * Reads one logical button on one pad, where any of several physical buttons counts, such as the
 * left bumper or the left trigger. Update must run once per frame. Hit and Released are true only
 * on the frame the button goes down or up; Pulsed is true on the hit and then repeatedly while it
 * is held, for scrolling menus. After WaitForRelease a button that is down reads as up until it has
 * been let go, so a press that changed screens is not read again on the new one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace FTD.Core
{
    public class GamePadButtonHelper
    {
        /// <summary>
        /// Frames held before Pulsed starts repeating, and frames between repeats.
        /// </summary>
        private const int _pulseDelay = 30;
        private const int _pulseRepeat = 6;

        private readonly PlayerIndex _player;
        private readonly Buttons[] _buttons;
        private bool _waitForRelease;
        private int _heldFrames;

        public bool Hit { get; private set; }
        public bool Released { get; private set; }
        public bool Down { get; private set; }
        public bool Pulsed { get; private set; }

        public GamePadButtonHelper(PlayerIndex player, params Buttons[] buttons)
        {
            _player = player;
            _buttons = buttons;
        }

        public void Update()
        {
            GamePadState state = GamePad.GetState(_player);
            bool down = false;
            foreach (Buttons button in _buttons)
            {
                if (state.IsButtonDown(button))
                    down = true;
            }

            if (_waitForRelease)
            {
                if (down)
                    return;
                _waitForRelease = false;
            }

            Hit = down && !Down;
            Released = !down && Down;
            Down = down;
            _heldFrames = down ? _heldFrames + 1 : 0;
            Pulsed = Hit || (_heldFrames > _pulseDelay && (_heldFrames - _pulseDelay) % _pulseRepeat == 0);
        }

        public void WaitForRelease()
        {
            _waitForRelease = Down;
            Hit = false;
            Released = false;
            Down = false;
            Pulsed = false;
            _heldFrames = 0;
        }
    }
}
