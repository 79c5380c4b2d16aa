/*
 * The tutorial level played in real time, since its entries open by the level's count-up clock:
 * each entry is read, closed with A and followed.
 */
using System;
using FTD.Core;
using FTD.Data;
using Xunit;

namespace FTD.Tests
{
    public class TutorialTests
    {
        /// <summary>
        /// Shared by the helpers so each runs frames on the harness the test created.
        /// </summary>
        Harness _harness;

        /// <summary>
        /// Runs a frame; an open entry is closed with A once its hold has passed.
        /// </summary>
        void Step()
        {
            if (!Overlay.GuideDetailsOpen)
            {
                _harness.Play("1");
                return;
            }
            // The entry must not open before its second marker on the level clock; A is pressed
            // only once the hold reaches zero, within 200 frames, and the index must then move on
            // by one.
            int index = Overlay.GuideDetailsIndex;
            Assert.True(Level.CountUpTime.TotalSeconds >= GuideData.Levels[index].SecondMarker);
            _harness.Until(() => Overlay.GuideDetailsHoldButton == 0, 200);
            _harness.Play("1 A\n1");
            Assert.Equal(index + 1, Overlay.GuideDetailsIndex);
        }

        void Press(int cellX, int cellY, string button)
        {
            MoveTo(cellX, cellY);
            while (Overlay.GuideDetailsOpen)
                Step();
            // The button is held for one frame and released for one.
            _harness.Play("1 " + button + "\n1");
        }

        void MoveTo(int cellX, int cellY)
        {
            while (true)
            {
                if (Overlay.GuideDetailsOpen)
                {
                    Step();
                    continue;
                }
                // Cells are 32 pixels with the target at their centre, 16 in, so cell (16,6) aims
                // at (528,208); each axis more than 3 pixels off gets the stick pushed fully
                // toward it, with Y negated because screen y grows downward.
                float x = cellX * 32 + 16 - Player.PlayerX(MyPlayerIndex.One);
                float y = cellY * 32 + 16 - Player.PlayerY(MyPlayerIndex.One);
                if (Math.Abs(x) < 3 && Math.Abs(y) < 3)
                    return;
                _harness.Play("1" + (Math.Abs(x) < 3 ? "" : x > 0 ? " LX=1" : " LX=-1") + (Math.Abs(y) < 3 ? "" : y > 0 ? " LY=-1" : " LY=1"));
            }
        }

        [Fact]
        public void FollowingTheTutorialEntriesWinsLevelZero()
        {
            using (_harness = new Harness(realTime: true))
            {
                _harness.StartLevel(0);
                _harness.Until(() => Overlay.GuideDetailsOpen, 120);
                Assert.Equal(0, Overlay.GuideDetailsIndex);
                TimeSpan clock = Level.CountUpTime;
                _harness.Play("40\n1 A\n1");
                Assert.True(Overlay.GuideDetailsOpen);
                // After 40 frames and an A press the first entry is still open and the count-up
                // clock has not moved, so the clock stands still while an entry is open.
                Assert.Equal(clock, Level.CountUpTime);
                Assert.Contains(_harness.Snap(), d => d.Contains("draw Backgrounds\\shock wave at 528,176 src - colour 255,0,0,"));

                while (SystemState.GameState == SystemState.GameStates.PlayingLevel)
                {
                    // Taken before Step, which closes the entry, so the action below is matched to
                    // the entry just closed.
                    int entry = Overlay.GuideDetailsOpen ? Overlay.GuideDetailsIndex : -1;
                    Step();
                    switch (entry)
                    {
                        case 3: Press(16, 6, "LeftShoulder"); break;
                        case 4: Press(10, 13, "B"); break;
                        case 5: Press(23, 13, "LeftShoulder"); break;
                        case 6: Press(16, 11, "B"); break;
                        case 7: Press(23, 11, "Y"); break;
                        case 8: Press(16, 6, "A"); break;
                        case 9:
                            MoveTo(23, 13);
                            // Entry 9's press waits until (23,7) is empty.
                            while (Board.TileInCell(23, 7))
                                Step();
                            Press(23, 13, "Y");
                            break;
                        case 11: Press(10, 13, "RightShoulder"); break;
                    }
                }

                Assert.Equal(Level.EndOfLevelType.LevelComplete, Level.EndOfLevelReason);
                // The final index must be the first guide entry of another level, so every level 0
                // entry was shown.
                Assert.Equal(GuideData.Levels.FindIndex(g => g.LevelNo != 0), Overlay.GuideDetailsIndex);
            }
        }
    }
}
