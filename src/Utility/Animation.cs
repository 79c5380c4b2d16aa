/*
 * Steps a frame index through an inclusive range. Each call to Update either counts down a hold or
 * advances by the skip, so a frame lasts delay + 1 calls. At the ends the index loops, bounces
 * back (FlipFlop) or stays on the last frame (Straight). CurrentFrame exposes the index, which
 * Tile casts to a texture value.
 */
using System;

namespace FTD.Utility
{
    #region Animation Class
    public class Animation
    {
        #region Animation Fields.....
        #region enum AnimationStyle
        public enum AnimationStyle
        {
            Straight,
            Loop,
            FlipFlop
        }
        #endregion

        private int _animIndex;
        private int _animFirstFrame;
        private int _animLastFrame;
        private int _animFrameSkip;
        private int _delayPeriod;
        private int _frameHold;
        private bool _forwards;
        private AnimationStyle _style;

        #endregion
        #region Constructor....
        public Animation(int firstFrame, int lastFrame, int startingFrame, int delay, int frameSkip, AnimationStyle style)
        {
            _animIndex = startingFrame;
            _animFirstFrame = firstFrame;
            _animLastFrame = lastFrame;
            _delayPeriod = delay;
            _frameHold = _delayPeriod;
            _style = style;
            
            // The sign of frameSkip sets the starting direction and its size sets the step. A skip
            // of -1 starts backwards by one.
            _animFrameSkip = Math.Abs(frameSkip);
            if (frameSkip < 0) _forwards = false;
            else _forwards = true;
        }
        #endregion
        #region public update stuff
        public void Update()
        {
            // A hold of 10 gives 10 calls of counting down and an 11th that moves the frame.
            if (_frameHold == 0)
            {
                _frameHold = _delayPeriod;
                // The >= test also catches an index that stepped past the last frame with a skip
                // above 1. FlipFlop turns around and stays on the last frame for one more hold.
                if (_animIndex >= _animLastFrame && _forwards)
                {
                    switch (_style)
                    {
                        case AnimationStyle.Loop: _animIndex = _animFirstFrame; break;
                        case AnimationStyle.FlipFlop: _forwards = false; _animIndex = _animLastFrame; break;
                        case AnimationStyle.Straight: _animIndex = _animLastFrame; break;
                    }
                }
                else if (_animIndex <= _animFirstFrame && !_forwards)
                {
                    // Running backwards at the first frame, Loop jumps to the last frame and
                    // FlipFlop turns forwards. Other styles leave the index unchanged.
                    switch (_style)
                    {
                        case AnimationStyle.Loop: _animIndex = _animLastFrame; break;
                        case AnimationStyle.FlipFlop: _forwards = true; _animIndex = _animFirstFrame; break;
                    }
                }
                else
                {
                    _animIndex += _forwards ? _animFrameSkip : -_animFrameSkip;
                }
            }
            else _frameHold--;
        }
        #endregion
        #region public uitility...
        public int CurrentFrame
        {
            get { return _animIndex; }
        }
        #endregion
    }
    #endregion
}
