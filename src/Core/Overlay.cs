/*
 * Draws the in-level heads-up display: the countdown clock, a join prompt, the start-of-level
 * message sequence and guide panels, plus an end-of-level panel and text-placement helpers. Its
 * state is static, and much of it is advanced inside Draw itself, so the flash, join and
 * start-message timings count Draw calls and assume one call per frame. The start message steps
 * through three phases, one for each StartLevelImages entry, and each phase fades in and then
 * holds for a set number of frames. After the last phase it resets the level timer and may start
 * the in-game music. UpdateGuideDetails opens each guide entry when the level's count-up time
 * passes that entry's marker, and closes it on Select.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FTD.Core
{
    public sealed class Overlay
    {
        public static FTD.Utility.BitmapFont MainFont;
        public static FTD.Utility.BitmapFont MainFontLarge;
        public static FTD.Utility.BitmapFont MainFontSmall;

        public static Texture2D GameTimeOverlay;
        public static Texture2D GamePadOverlay;

        public static Texture2D Achievement;

        public static Texture2D[] StartLevelImages = new Texture2D[3];

        /// <summary>
        /// A full-width, 150 px opaque black strip, drawn at alpha 200 as the backing for guide and
        /// end-of-level text. Init must create it before any panel is drawn.
        /// </summary>
        static Texture2D _blackCover;

        const string _messageHeadingLevelComplete = "LEVEL COMPLETE";
        const string _messageHeadingLevelFailed = "LEVEL FAILED";

        const string _messageComplete = "Well done, you have crushed all the Dronx.";
        const string _messageFailedOutOfTime = "You ran out of time.";
        const string _messageFailedZimbu = "A Dronx has escaped, better luck next time.";
        const string _messageFailedNoBombs = "All the bombs have been used and Dronx are still on the lose.";


        const string _controlGuideLevelComplete = "[<A>] Next [<B>] Exit";
        const string _controlGuideLevelFailed = "[<A>] Retry [<B>] Exit";
        public const string GuideDetailsClose = "[<A>] Continue";

        /// <summary>
        /// Counts down from 100 to 0 and then reloads, once per Draw while a level is playing.
        /// </summary>
        private static int _joinTimer = 0;
        /// <summary>
        /// Only its CurrentFrame is read here, as the alpha byte of the join prompt.
        /// </summary>
        private static FTD.Utility.Animation _joinAnim = new FTD.Utility.Animation(0,150,0,1,2, FTD.Utility.Animation.AnimationStyle.FlipFlop);

        public static FTD.Utility.Animation _startLevelMessageFadeIn = null;
        /// <summary>
        /// Selects the StartLevelImages entry to show, 0 to 2. It reaches 3 when the sequence
        /// finishes.
        /// </summary>
        public static int StartLevelMessagePhase = 0;
        /// <summary>
        /// Frames left in the current phase: 90 for the last phase and 60 for the others. It does
        /// not count down in the LevelMenu state.
        /// </summary>
        public static int StartLevelMessageHold = 0;

        static int _flashTime;
        static bool _flashOn;

        public static int HighlightTimer = 0;

        public static bool GuideDetailsOpen = false;
        public static int GuideDetailsIndex = 0;
        /// <summary>
        /// Frames, set to 150 when a panel opens, during which Select is ignored and the close
        /// prompt is hidden.
        /// </summary>
        public static int GuideDetailsHoldButton = 0;
        public static bool GuideDetailsAvailable = false;

        public static void Init()
        {
            _blackCover = FTD.Utility.GraphicsHelper.CreateSolidColourTexture(Main.graphics.GraphicsDevice, new Color(0,0,0,255), FTD.Utility.GraphicsHelper.ScreenWidth, 150);

            _flashTime = 0;
            _flashOn = true;

            _joinTimer = 0;
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            if (SystemState.PlayingLevel == true)
            {
                // Shows the minutes and seconds components as two digits each, so 65 seconds left
                // reads "01:05".
                string timeString = string.Format(Level.LevelTime.Minutes.ToString("00") + ":" + Level.LevelTime.Seconds.ToString("00"));
                // The clock background is drawn 28 px left of the centred text.
                int x = (FTD.Utility.GraphicsHelper.ScreenWidth - MainFont.MeasureString(timeString, "")) / 2;

                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                spriteBatch.Draw(GameTimeOverlay, new Vector2(x - 28, 25), Color.White);
                spriteBatch.End();

                Color drawColour = Color.White;

                //make the clock go red when its nearly time out
                if (Level.LevelTime.TotalSeconds < 11)
                {
                    drawColour = Color.Red;

                    //flash the clock display before time runs out!
                    if (Level.LevelTime.TotalSeconds < 6)
                    {
                        if (_flashTime == 0)
                        {
                            if (_flashOn == true)
                            {
                                _flashOn = false;
                            }
                            else
                            {
                                _flashOn = true;
                            }

                            _flashTime = 10;
                        }
                        else
                        {
                            _flashTime--;
                        }
                    }
                }
                else
                {
                    // The clock is forced visible only from 11 seconds upward. Between 6 and 11
                    // seconds it keeps whatever flash state it last had.
                    _flashOn = true;
                }

                if (_flashOn == true)
                {
                    MainFont.DrawString(x, 40, drawColour, timeString);
                }

                //draw call to action messages
                if (_joinTimer == 0)
                {
                    _joinTimer = 100;
                }
                else
                {
                    _joinTimer -= 1;
                }

                if (Player.AllPlayersActive == false)
                {
                    MainFont.DrawString(950, 40, new Color(0, 143, 255, (byte)_joinAnim.CurrentFrame), "Press Start to Join");
                }

                // Outside the PlayingLevel state the prompt's fade stops advancing, but the prompt
                // is still drawn when a player has not joined.
                if (SystemState.GameState == SystemState.GameStates.PlayingLevel)
                {
                    _joinAnim.Update();
                }

                if (SystemState.LevelStartMessageActive == true && Transition.TransitionInProgress == false)
                {
                    // A null animation marks the start of a new phase, so each phase gets a fresh
                    // fade and a fresh hold count.
                    if (_startLevelMessageFadeIn == null)
                    {
                        _startLevelMessageFadeIn = new FTD.Utility.Animation(0, 248, 0, 0, 8, FTD.Utility.Animation.AnimationStyle.Straight);

                        if (StartLevelMessagePhase == 2)
                        {
                            StartLevelMessageHold = 90;
                        }
                        else
                        {
                            StartLevelMessageHold = 60;
                        }
                    }

                    DrawStartOfLevelMessage(spriteBatch);

                    // In the LevelMenu state both the fade and the hold are frozen, which pauses
                    // the sequence.
                    if (SystemState.GameState != SystemState.GameStates.LevelMenu)
                        _startLevelMessageFadeIn.Update();

                    if (StartLevelMessageHold == 0)
                    {
                        // Dropping the animation here makes the next Draw build one for the
                        // following phase.
                        _startLevelMessageFadeIn = null;
                        StartLevelMessagePhase++;

                        // Phase 3 means all three images have been shown: the level timer is
                        // reset, the message is switched off, and music starts only if the saved
                        // setting allows it.
                        if (StartLevelMessagePhase == 3)
                        {
                            Level.ResetGameTimer();
                            SystemState.LevelStartMessageActive = false;

                            if (Utility.Settings.myGameState.Music == true)
                            {
                                Audio.PlayMusic(Audio.MusicNames.InGame);
                            }
                        }
                    }
                    else
                    {
                        if(SystemState.GameState != SystemState.GameStates.LevelMenu)
                            StartLevelMessageHold--;

                        // The chime is tied to the fade animation reading exactly 240.
                        if (_startLevelMessageFadeIn.CurrentFrame == 240)
                        {
                            Audio.PlaySound(Audio.SoundNames.StartMessage);
                        }
                    }
                }

                if (GuideDetailsOpen == true)
                {
                    DrawGuideDetails(spriteBatch);
                }
            }
        }

        public static void DrawGuideDetails(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            // The panel sits at the bottom of the screen and is then raised 24 px further below.
            int drawYPos = FTD.Utility.GraphicsHelper.ScreenHeight - _blackCover.Height;

            Color fadeColor = new Color(255, 255, 255, 200);

            //Offset the controller overlay and don't show controller hints for dm guide levels
            if (FTD.Data.GuideData.Levels[GuideDetailsIndex].ShowController)
            {
                spriteBatch.Draw(GamePadOverlay,
                    new Vector2((FTD.Utility.GraphicsHelper.ScreenWidth - GamePadOverlay.Width) / 2, drawYPos - (GamePadOverlay.Height + 50)),
                    Color.White);
            }

            drawYPos -= 24;

            spriteBatch.Draw(_blackCover, new Vector2(0, drawYPos), fadeColor);

            spriteBatch.End();

            MainFontLarge.DrawString(CentreTextH(Data.GuideData.Levels[GuideDetailsIndex].Header, MainFontLarge), drawYPos + 10, Color.Green, Data.GuideData.Levels[GuideDetailsIndex].Header);
            MainFont.DrawString(CentreTextH(Data.GuideData.Levels[GuideDetailsIndex].Message), drawYPos + 60, Color.White, Data.GuideData.Levels[GuideDetailsIndex].Message);

            // This shares the same hold as the Select check in UpdateGuideDetails, so the prompt
            // appears only once it can be answered.
            if (GuideDetailsHoldButton == 0)
            {
                MainFont.DrawString(RightJustifyText(GuideDetailsClose) - 80, drawYPos + 100, Color.White, GuideDetailsClose);
            }
        }

        public static void DrawStartOfLevelMessage(SpriteBatch spriteBatch)
        {
            // The scale is 5 - frame/65 and the alpha equals the frame. Frame 0 draws the image
            // invisible at 5x, frame 130 at 3x, and frame 248 nearly opaque at about 1.18x, so the
            // image shrinks as it fades in.
            float factor = _startLevelMessageFadeIn.CurrentFrame;
            factor /= 65.0f;
            factor = 5.0f - factor;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            // The origin is the image centre, so the scaling happens around the middle of the
            // screen.
            spriteBatch.Draw(StartLevelImages[StartLevelMessagePhase], new Vector2(FTD.Utility.GraphicsHelper.ScreenHalfWidth,FTD.Utility.GraphicsHelper.ScreenHalfHeight), null, new Color(255, 255, 255, (byte)_startLevelMessageFadeIn.CurrentFrame), 0, new Vector2( StartLevelImages[StartLevelMessagePhase].Width/2, StartLevelImages[StartLevelMessagePhase].Height/2 ), factor, SpriteEffects.None, 0); 
            spriteBatch.End();
        }

        public static void DrawEndOfLevelMessage(SpriteBatch spriteBatch)
        {
            // This centres the 150 px strip vertically on the screen.
            int drawYPos = (FTD.Utility.GraphicsHelper.ScreenHeight - _blackCover.Height) / 2;

            Color fadeColor = new Color(255, 255, 255, 200);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(_blackCover, new Vector2(0, drawYPos), fadeColor);
            spriteBatch.End();

            // If the reason matches no case, only the strip and this default guide are drawn, with
            // no heading or message.
            string guide = _controlGuideLevelComplete;
            
            switch(Level.EndOfLevelReason)
            {
                case Level.EndOfLevelType.LevelComplete:
                    MainFontLarge.DrawString(CentreTextH(_messageHeadingLevelComplete, MainFontLarge), drawYPos + 10, Color.White, _messageHeadingLevelComplete);
                    MainFont.DrawString(CentreTextH(_messageComplete), drawYPos + 60, Color.White, _messageComplete);
                    guide = _controlGuideLevelComplete;
                break;

                case Level.EndOfLevelType.LevelFailedOutOfTime:
                    MainFontLarge.DrawString(CentreTextH(_messageHeadingLevelFailed, MainFontLarge), drawYPos + 10, Color.Red, _messageHeadingLevelFailed);
                    MainFont.DrawString(CentreTextH(_messageFailedOutOfTime), drawYPos + 60, Color.White, _messageFailedOutOfTime);
                    guide = _controlGuideLevelFailed;
                break;

                case Level.EndOfLevelType.LevelFailedLostDronx:
                    MainFontLarge.DrawString(CentreTextH(_messageHeadingLevelFailed, MainFontLarge), drawYPos + 10, Color.Red, _messageHeadingLevelFailed);
                    MainFont.DrawString(CentreTextH(_messageFailedZimbu), drawYPos + 60, Color.White, _messageFailedZimbu);
                    guide = _controlGuideLevelFailed;
                break;

                case Level.EndOfLevelType.LevelFailedNoBombs:
                    MainFontLarge.DrawString(CentreTextH(_messageHeadingLevelFailed, MainFontLarge), drawYPos + 10, Color.Red, _messageHeadingLevelFailed);
                    MainFont.DrawString(CentreTextH(_messageFailedNoBombs), drawYPos + 60, Color.White, _messageFailedNoBombs);
                    guide = _controlGuideLevelFailed;
                break;
            }

            // The guide line is right-aligned with an 80 px margin from the screen edge.
            MainFont.DrawString(RightJustifyText(guide) - 80, drawYPos + 100, Color.White, guide);
        }

        public static int CentreTextH(string text)
        {
            return CentreTextH(text, MainFont);
        }

        public static int CentreTextH(string text, FTD.Utility.BitmapFont font)
        {
            // Uses integer division. For example, on a 1280-wide screen, text 200 px wide starts
            // at x = 540.
            return (FTD.Utility.GraphicsHelper.ScreenWidth - font.MeasureString(text)) / 2;
        }

        public static int RightJustifyText(string text)
        {
            return RightJustifyText(text, MainFont);
        }

        public static int RightJustifyText(string text, FTD.Utility.BitmapFont font)
        {
            return FTD.Utility.GraphicsHelper.ScreenWidth - font.MeasureString(text);
        }

        public static void UpdateGuideDetails()
        {
            if (GuideDetailsAvailable)
            {
                if (GuideDetailsOpen)
                {
                    // Select only counts after the 150-frame hold. It closes the panel, moves to
                    // the next guide entry and resets the level timer.
                    if (Input.ButtonHit(NavButtons.Select) && GuideDetailsHoldButton == 0)
                    {
                        Input.AllButtonsReleaseWait();
                        Overlay.GuideDetailsIndex++;
                        Overlay.GuideDetailsOpen = false;
                        Core.Level.ResetGameTimer();

                        // Checking the count first keeps the next comparison from indexing past
                        // the end of the list. Guides also stop when the next entry belongs to a
                        // different level.
                        if (Overlay.GuideDetailsIndex == Data.GuideData.Levels.Count)
                        {
                            Overlay.GuideDetailsAvailable = false;
                        }
                        else if (Data.GuideData.Levels[Overlay.GuideDetailsIndex].LevelNo != Core.Level.CurrentLevel)
                        {
                            Overlay.GuideDetailsAvailable = false;
                        }
                    }

                    else if (Overlay.HighlightTimer-- == 0)
                    {
                        // A red shape at the entry's highlight point, with a 500-frame life,
                        // opacity 255 falling 1 per frame, and scale 0.1 growing 0.01 per frame.
                        // That gives a scale of 2.65 by the time it is fully transparent.
                        Core.Particle.Create(Core.Background.ShapeTextures[1], Color.Red, ParticleLayerType.GuideHighlight, new Vector2(Data.GuideData.Levels[GuideDetailsIndex].HighlightX, Data.GuideData.Levels[GuideDetailsIndex].HighlightY),
                        new Vector2(0, 0), 0.0f, 0.0f, 500, 255.0f, -1.0f, 0.1f, 0.01f, 0);
                        Overlay.HighlightTimer = 30;
                    }

                    if (Overlay.GuideDetailsHoldButton > 0)
                    {
                        Overlay.GuideDetailsHoldButton--;
                    }
                }
                else if (Core.SystemState.LevelStartMessageActive == false && Core.Level.CountUpTime.TotalSeconds >= Data.GuideData.Levels[GuideDetailsIndex].SecondMarker)
                {
                    Overlay.GuideDetailsOpen = true;
                    Overlay.GuideDetailsHoldButton = 150;
                }
            }
        }
    }
}
