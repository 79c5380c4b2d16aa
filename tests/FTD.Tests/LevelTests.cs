/*
 * Playing levels through Main with the pad script: a level from the menu to LEVEL COMPLETE, the
 * end-of-level choices, pausing, a second player and the epilogue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using FTD.Core;
using FTD.Data;
using FTD.Utility;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace FTD.Tests
{
    public class LevelTests
    {
        /// <summary>
        /// Allows up to 200000 frames, far more than Until's default of 3000, because the failure
        /// tests wait for a level to end by itself rather than by a win.
        /// </summary>
        static void WaitForEnd(Harness h)
        {
            h.Until(() => SystemState.GameState == SystemState.GameStates.EndOfLevel, 200000);
        }

        [Fact]
        public void ALevelPlaysFromTheMenuToLevelComplete()
        {
            using (Harness h = new Harness())
            {
                h.ToMainMenu();
                Level.UnlockLevel(1);
                // New Game, then the first chapter, then one Down to the chapter's second entry,
                // which is level 1, and A.
                h.Play("1 A\n1\n1 A\n1\n" + Harness.Down + "\n1 A");
                // A 128x72 draw is already on screen just after the level is chosen, before the
                // level is in play.
                Assert.Contains(h.Snap(), d => d.Contains("draw 128x72 "));
                h.Until(() => SystemState.GameState == SystemState.GameStates.PlayingLevel);
                List<string> shown = new List<string>();
                // Snaps every 9 frames while the start message runs and records each of the ready,
                // set and go images the first time it shows, so the assert below checks both that
                // all three appear and their order; a step longer than one image stays on screen
                // would miss that image.
                while (SystemState.LevelStartMessageActive)
                {
                    h.Play("9");
                    string[] draws = h.Snap();
                    foreach (string image in new[] { "ready", "set", "go" })
                    {
                        if (!shown.Contains(image) && draws.Any(d => d.Contains("draw Backgrounds\\" + image + " ")))
                            shown.Add(image);
                    }
                }
                Assert.Equal(new[] { "ready", "set", "go" }, shown);
                Assert.Contains("cue played: In Game Track", h.Output);

                float x = Player.PlayerX(MyPlayerIndex.One);
                // Ten frames with the stick fully right move the cursor 50 pixels, 5 a frame,
                // which is the rate Harness.Place divides by.
                h.Play("10 LX=1");
                Assert.Equal(x + 50, Player.PlayerX(MyPlayerIndex.One), 2);
                // Each button places a different director on row 8: Y up at x 8, A down at 9, X
                // left at 10, B right at 11, and the left trigger a stopper at 12, which
                // CellHasDirector reports as the stopper value cast to a tile direction.
                h.Place(8, 8, "Y");
                h.Place(9, 8, "A");
                h.Place(10, 8, "X");
                h.Place(11, 8, "B");
                h.Place(12, 8, "LeftTrigger");
                Assert.Equal(new[] { Tile.TileDirection.Up, Tile.TileDirection.Down, Tile.TileDirection.Left, Tile.TileDirection.Right, (Tile.TileDirection)Director.DirectorTypes.Stopper },
                    Enumerable.Range(8, 5).Select(cx => Board.CellHasDirector(cx, 8)));
                // The right shoulder on an occupied cell removes its director.
                h.Place(12, 8, "RightShoulder");
                Assert.Equal(Tile.TileDirection.None, Board.CellHasDirector(12, 8));

                // The left shoulder at 5,8 releases a tile there; 60 frames later it has not moved
                // to 5,9, and the level clock is below the level's starting time, so LevelTime
                // counts down.
                h.Place(5, 8, "LeftShoulder");
                h.Until(() => Board.TileInCell(5, 8));
                h.Play("60");
                Assert.True(Board.TileInCell(5, 8));
                Assert.False(Board.TileInCell(5, 9));
                Assert.Contains("cue played: Tile Release", h.Output);
                Assert.True(Level.LevelTime < LevelData.Levels[1].LevelTime);

                // A right director at 5,10 and a down director at 5,8 win level 1, with the
                // explosion, scream and complete cues and pad One vibrating.
                h.Place(5, 10, "B");
                h.Place(5, 8, "A");
                WaitForEnd(h);
                Assert.Equal(Level.EndOfLevelType.LevelComplete, Level.EndOfLevelReason);
                Assert.Contains("cue played: Explosion", h.Output);
                Assert.Contains("cue played: Dronx Scream", h.Output);
                Assert.Contains("pad One vibrates", h.Output);
                Assert.Contains("cue played: Level Complete", h.Output);
                Assert.True(LevelData.Levels[1].Completed);
                // BestTime is the time used, not the time left: a level that starts at 2:00 and is
                // won with 1:20 on the clock stores 0:40.
                Assert.Equal(LevelData.Levels[1].LevelTime - Level.LevelTime, LevelData.Levels[1].BestTime);
                // The LEVEL COMPLETE screen draws its large text at y 295.
                Assert.Contains(h.Snap(), d => d.Contains("draw Fonts\\mainfont-large ") && d.Contains(",295 "));
            }
        }

        [Fact]
        public void AfterAWinAStartsTheNextLevelUnlockedAndSaved()
        {
            using (Harness h = new Harness())
            {
                h.StartLevel(1);
                // A right director at 5,10 alone is enough to win level 1.
                h.Place(5, 10, "B");
                WaitForEnd(h);
                // Output is measured from here so the container check below only counts the save
                // made when A is pressed on the end screen.
                int before = h.Output.Length;
                // A on the end screen after a win goes straight into level 2, which is then
                // unlocked and saved.
                h.Play("1 A\n1");
                h.Until(() => SystemState.GameState == SystemState.GameStates.PlayingLevel);
                Assert.Equal(2, Level.CurrentLevel);
                Assert.False(LevelData.Levels[2].Locked);
                Assert.Contains("container opened", h.Output.Substring(before));
                Assert.True(File.Exists(h.SavePath));
            }
        }

        [Fact]
        public void AfterAFailureARetriesAndBLeavesForTheTitleUnlockingOnlyAfterAWin()
        {
            using (Harness h = new Harness())
            {
                h.StartLevel(1);
                // With no directors placed, level 1 ends by itself as LevelFailedNoBombs.
                WaitForEnd(h);
                Assert.Equal(Level.EndOfLevelType.LevelFailedNoBombs, Level.EndOfLevelReason);
                Assert.Contains("cue played: Level Failed", h.Output);
                // A after a failure restarts the same level, shown by its start message coming
                // back.
                h.Play("1 A\n1");
                h.Until(() => SystemState.LevelStartMessageActive);
                Assert.Equal(1, Level.CurrentLevel);

                h.Until(() => !SystemState.LevelStartMessageActive);
                WaitForEnd(h);
                // B after a failure goes to the title without unlocking level 2 or writing a save.
                h.Play("1 B\n1");
                h.Until(() => SystemState.GameState == SystemState.GameStates.TitleScreen);
                Assert.True(LevelData.Levels[2].Locked);
                Assert.False(File.Exists(h.SavePath));

                // StartLevel unlocks only level 1, so level 2 unlocking below comes from the win;
                // B after a win also writes the save.
                h.StartLevel(1);
                h.Place(5, 10, "B");
                WaitForEnd(h);
                h.Play("1 B\n1");
                h.Until(() => SystemState.GameState == SystemState.GameStates.TitleScreen);
                Assert.False(LevelData.Levels[2].Locked);
                Assert.True(File.Exists(h.SavePath));
            }
        }

        [Fact]
        public void TheLastLevelAndTheTrialLimitReturnToTheTitleAndSave()
        {
            string storage;
            TimeSpan time;
            using (Harness h = new Harness())
            {
                storage = h.Storage;
                // Guide's trial flag is static and Harness does not reset it, so the finally below
                // puts it back for later tests; with it off, level 8, the last, can be played.
                Harness.SetField(typeof(Guide), "_trialMode", false);
                try
                {
                    h.StartLevel(8);
                    h.Place(2, 15, "B");
                    WaitForEnd(h);
                    Assert.Equal(Level.EndOfLevelType.LevelComplete, Level.EndOfLevelReason);
                    // A after winning the last level returns to the title instead of starting
                    // another level, and saves.
                    h.Play("1 A\n1");
                    h.Until(() => SystemState.GameState == SystemState.GameStates.TitleScreen);
                    Assert.True(File.Exists(h.SavePath));
                }
                finally
                {
                    Harness.SetField(typeof(Guide), "_trialMode", true);
                }

                // Back in trial mode, A after winning level 2 meets the trial limit; guide 0
                // answers the box with its first button, OK, and the game goes to the title with
                // level 3 still locked.
                h.StartLevel(2);
                h.Place(24, 3, "A");
                WaitForEnd(h);
                h.Play("1 A\n1\nguide 0");
                Assert.Contains("message box \"Trial Limit\"", h.Output);
                Assert.Contains("[OK | Buy Now]", h.Output);
                h.Until(() => SystemState.GameState == SystemState.GameStates.TitleScreen);
                Assert.True(LevelData.Levels[3].Locked);
                time = LevelData.Levels[2].BestTime;
            }
            // A new harness on the same storage folder has read the save by the main menu: level
            // 2's completion and best time are kept and level 3 stays locked.
            using (Harness h = new Harness(storage: storage))
            {
                h.ToMainMenu();
                Assert.True(LevelData.Levels[2].Completed);
                Assert.Equal(time, LevelData.Levels[2].BestTime);
                Assert.True(LevelData.Levels[3].Locked);
            }
        }

        [Fact]
        public void ASlowerWinKeepsTheFasterTime()
        {
            string storage;
            TimeSpan best;
            using (Harness h = new Harness())
            {
                storage = h.Storage;
                h.StartLevel(1);
                h.Place(5, 10, "B");
                WaitForEnd(h);
                best = LevelData.Levels[1].BestTime;
                h.Play("1 B\n1");
                h.Until(() => SystemState.GameState == SystemState.GameStates.TitleScreen);

                h.StartLevel(1);
                // The sleep adds 1.5 seconds of real time without frames, so this win is slower
                // and must not replace the first best time, either in memory or in the save read
                // back below.
                Thread.Sleep(1500);
                h.Place(5, 10, "B");
                WaitForEnd(h);
                h.Play("1 B\n1");
                h.Until(() => SystemState.GameState == SystemState.GameStates.TitleScreen);
                Assert.Equal(best, LevelData.Levels[1].BestTime);
            }
            using (Harness h = new Harness(storage: storage))
            {
                h.ToMainMenu();
                Assert.Equal(best, LevelData.Levels[1].BestTime);
            }
        }

        [Fact]
        public void PauseMenuResumesRestartsAndQuitsAndOpensWhenTheLastPadIsUnplugged()
        {
            using (Harness h = new Harness())
            {
                h.StartLevel(1);
                // Start during play opens the pause menu, and A on its first item resumes play.
                h.Play("1 Start\n1");
                Assert.Equal(SystemState.GameStates.LevelMenu, SystemState.GameState);
                Assert.Equal((int)Menus.MenuNames.PauseMenu, Harness.CurrentMenu);
                h.Play("1 A\n1");
                Assert.Equal(SystemState.GameStates.PlayingLevel, SystemState.GameState);

                // Unplugging the only connected pad opens the pause menu without any press.
                h.Play("disconnect 1\n1");
                Assert.Equal(SystemState.GameStates.LevelMenu, SystemState.GameState);
                Assert.Equal((int)Menus.MenuNames.PauseMenu, Harness.CurrentMenu);
                // After reconnecting, the pause menu's second item restarts the level, shown by
                // the start message coming back.
                h.Play("connect 1\n1\n" + Harness.Down + "\n1 A\n1");
                Assert.True(SystemState.LevelStartMessageActive);
                Assert.Equal(SystemState.GameStates.PlayingLevel, SystemState.GameState);

                h.Until(() => !SystemState.LevelStartMessageActive);
                // Once play resumes, Start, Down and A reach menu 10; its second item and B both
                // lead back to the pause menu.
                h.Play("1 Start\n1\n" + Harness.Down + "\n1 A\n1");
                Assert.Equal(10, Harness.CurrentMenu);
                h.Play(Harness.Down + "\n1 A\n1");
                Assert.Equal((int)Menus.MenuNames.PauseMenu, Harness.CurrentMenu);
                h.Play("1 A\n1\n1 B\n1");
                Assert.Equal((int)Menus.MenuNames.PauseMenu, Harness.CurrentMenu);
                // A opens menu 10 again, and Up then A leave the level for the title, clearing
                // PlayingLevel.
                h.Play("1 A\n1\n" + Harness.Up + "\n1 A\n1");
                h.Until(() => SystemState.GameState == SystemState.GameStates.TitleScreen);
                Assert.False(SystemState.PlayingLevel);
            }
        }

        [Fact]
        public void ASecondPadJoinsWithStartAndPlacesDirectors()
        {
            using (Harness h = new Harness())
            {
                h.StartLevel(1);
                // Before a second player joins, text is drawn at 950,40; it is gone once Start on
                // pad 2 joins player two.
                Assert.Contains(h.Snap(), d => d.Contains("draw Fonts\\mainfont at 950,40 "));
                h.Play("connect 2\n1 2:Start\n1");
                PlayerIndex pad;
                Assert.True(Player.PlayerActive(MyPlayerIndex.Two, out pad));
                Assert.Equal(PlayerIndex.Two, pad);
                Assert.DoesNotContain(h.Snap(), d => d.Contains(" at 950,40 "));

                // Player two's cursor places its own director at 30,8, while 5,5 stays empty.
                h.Place(30, 8, "Y", MyPlayerIndex.Two);
                Assert.Equal(Tile.TileDirection.Up, Board.CellHasDirector(30, 8));
                Assert.Equal(Tile.TileDirection.None, Board.CellHasDirector(5, 5));

                // Player two is a slot, not a pad: after pad 2 leaves, Start on pad 4 joins the
                // same slot on PlayerIndex.Four.
                h.Play("disconnect 2\n1\nconnect 4\n1 4:Start\n1");
                Assert.True(Player.PlayerActive(MyPlayerIndex.Two, out pad));
                Assert.Equal(PlayerIndex.Four, pad);
            }
        }

        [Fact]
        public void TheEpilogueShowsOnceWhenEveryLevelIsCompleteAndIsSaved()
        {
            string storage;
            using (Harness h = new Harness())
            {
                storage = h.Storage;
                h.ToMainMenu();
                // Marks every level complete directly, then clears the timestamp so the all-levels
                // check is due on the next frame.
                foreach (LevelInfo level in LevelData.Levels)
                    level.Completed = true;
                Harness.SetField(typeof(Level), "_lastAllLevelsCompleteCheck", DateTime.MinValue);
                // One frame shows the epilogue box, guide 0 closes it, and GameComplete is set.
                h.Play("1\nguide 0\n1");
                Assert.Contains("message box \"The Epilogue\": Congratulations!", h.Output);
                Assert.True(Settings.myGameState.GameComplete);

                // Forcing the check again and running two more frames must not show the epilogue a
                // second time; Quit then saves and exits.
                Harness.SetField(typeof(Level), "_lastAllLevelsCompleteCheck", DateTime.MinValue);
                h.Play("2\n" + Harness.Quit);
                Assert.Single(h.Output.Split('\n'), l => l.Contains("message box \"The Epilogue\": "));
                Assert.True(h.Game.ExitRequested);
            }
            // GameComplete is read back from the save written on quitting.
            using (Harness h = new Harness(storage: storage))
            {
                h.ToMainMenu();
                Assert.True(Settings.myGameState.GameComplete);
            }
        }
    }
}
