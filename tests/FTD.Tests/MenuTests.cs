/*
 * The menus, driven through Main with the pad script: navigation, chapter and level choice,
 * credits, settings, buying and quitting.
 */
using System;
using System.IO;
using System.Linq;
using FTD.Core;
using FTD.Data;
using FTD.Utility;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace FTD.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Looks for a mainfont draw at exactly x,y whose source rectangle starts at glyphSource,
        /// given as the x,y of its top-left corner; the comma after it stops a source such as
        /// 13,630 from matching 13,63.
        /// </summary>
        static bool Drawn(string[] draws, int x, int y, string glyphSource)
        {
            return draws.Any(d => d.Contains("draw Fonts\\mainfont at " + x + "," + y + " src " + glyphSource + ","));
        }

        [Fact]
        public void MainMenuLeadsToChaptersAndLevelsThatRefuseWhenLockedOrBeyondTheTrial()
        {
            using (Harness h = new Harness())
            {
                h.ToMainMenu();
                // In trial mode the main menu has five items, 0 to 4: Up from item 0 wraps to 4,
                // then goes to 3, and two Downs from 3 go to 4 and wrap to 0.
                h.Play(Harness.Up);
                Assert.Equal(4, Harness.SelectedItem(0));
                h.Play(Harness.Up);
                Assert.Equal(3, Harness.SelectedItem(0));
                h.Play(Harness.Down + "\n" + Harness.Down);
                Assert.Equal(0, Harness.SelectedItem(0));

                // Level 0 is completed with a best time of 1:15 and level 1 unlocked, so the first
                // chapter's three rows are drawn differently.
                LevelData.Levels[0].Completed = true;
                LevelData.Levels[0].BestTime = new TimeSpan(0, 1, 15);
                Level.UnlockLevel(1);
                h.Play("1 A\n1");
                Assert.Equal((int)Menus.MenuNames.ChapterMenu, Harness.CurrentMenu);
                string[] chapters = h.Snap();
                // Menu rows are 26 pixels apart from y 300; the glyph from 13,63 is beside the
                // second and third chapters but not the first.
                Assert.False(Drawn(chapters, 800, 300, "13,63"));
                Assert.True(Drawn(chapters, 800, 326, "13,63"));
                Assert.True(Drawn(chapters, 800, 352, "13,63"));

                h.Play("1 A\n1");
                string[] levels = h.Snap();
                // In the first chapter the completed level 0 gets the glyph from 195,0, level 1
                // gets nothing on its row and level 2, left locked, gets the one from 13,63.
                Assert.True(Drawn(levels, 800, 300, "195,0"));
                Assert.DoesNotContain(levels, d => d.Contains(" at 800,326 "));
                Assert.True(Drawn(levels, 800, 352, "13,63"));

                int before = h.Output.Length;
                // A on level 2, still locked, plays the Tile Touch cue and stays in the menus.
                h.Play(Harness.Down + "\n" + Harness.Down + "\n1 A\n80");
                Assert.Contains("cue played: Tile Touch", h.Output.Substring(before));
                Assert.Equal(SystemState.GameStates.MainMenu, SystemState.GameState);

                // The second chapter's first level is unlocked but refused by the trial; guide 1
                // picks Buy Now, which fails without a signed-in gamer, and guide 0 closes that
                // error, leaving menu 3 on show.
                Level.UnlockLevel(3);
                h.Play("1 B\n1\n" + Harness.Down + "\n1 A\n1\n1 A\n1\nguide 1\nguide 0\n80");
                Assert.Contains("message box \"Trial Limit\": The trial version only lets you play the easy chapter.", h.Output);
                Assert.Contains("[OK | Buy Now]", h.Output);
                Assert.Contains("message box \"Error\": You must be signed in to be able to buy this game.", h.Output);
                Assert.Equal(SystemState.GameStates.MainMenu, SystemState.GameState);
                Assert.Equal(3, Harness.CurrentMenu);

                // Two presses of B climb back to the main menu and a third leaves for the title.
                h.Play("1 B\n1\n1 B\n1");
                Assert.Equal((int)Menus.MenuNames.MainMenu, Harness.CurrentMenu);
                h.Play("1 B\n1");
                Assert.Equal(SystemState.GameStates.TitleScreen, SystemState.GameState);
            }
        }

        [Fact]
        public void PressesDuringTheWipeIntoALevelLeaveTheChosenLevelToStart()
        {
            using (Harness h = new Harness())
            {
                h.ToMainMenu();
                // New Game, the first chapter and its first level; the Down and B that follow land
                // during the wipe and change neither the level, 0, nor the state once it arrives.
                h.Play("1 A\n1\n1 A\n1\n1 A\n1\n" + Harness.Down + "\n1 B\n1");
                Assert.True(Transition.TransitionInProgress);
                h.Until(() => SystemState.GameState == SystemState.GameStates.PlayingLevel);
                Assert.Equal(0, Level.CurrentLevel);
                h.Play("60");
                Assert.Equal(SystemState.GameStates.PlayingLevel, SystemState.GameState);
            }
        }

        [Fact]
        public void CreditsShowAndBackReturnsToTheMainMenu()
        {
            using (Harness h = new Harness())
            {
                h.ToMainMenu();
                // Item 2 of the main menu opens the credits, which draw the glyph from 195,21 at
                // 360,260; B goes back with the Menu back cue.
                h.Play(Harness.Down + "\n" + Harness.Down + "\n1 A\n1");
                Assert.Equal((int)Menus.MenuNames.CreditsMenu, Harness.CurrentMenu);
                Assert.True(Drawn(h.Snap(), 360, 260, "195,21"));
                h.Play("1 B\n1");
                Assert.Equal((int)Menus.MenuNames.MainMenu, Harness.CurrentMenu);
                Assert.Contains("cue played: Menu back", h.Output);
            }
        }

        [Fact]
        public void SettingsChangeStorageAndToggleMusicAndVibrationWhichAreSaved()
        {
            string storage;
            using (Harness h = new Harness())
            {
                storage = h.Storage;
                h.ToMainMenu();
                // Item 1 opens menu 8, and A on its first item hands over the storage device.
                h.Play(Harness.Down + "\n1 A\n1");
                Assert.Equal(8, Harness.CurrentMenu);
                int before = h.Output.Length;
                h.Play("1 A\n1");
                Assert.Contains("storage device handed over", h.Output.Substring(before));

                // The second item turns vibration off; the third toggles music, where the first A
                // stops the menu song, the second plays it again and the third leaves music off.
                h.Play(Harness.Down + "\n1 A\n1");
                Assert.False(Settings.myGameState.Vibration);
                h.Play(Harness.Down);
                before = h.Output.Length;
                h.Play("1 A");
                Assert.Contains("cue stopped: Menu Song", h.Output.Substring(before));
                before = h.Output.Length;
                h.Play("1\n1 A");
                Assert.Contains("cue played: Menu Song", h.Output.Substring(before));
                h.Play("1\n1 A\n1");
                Assert.False(Settings.myGameState.Music);

                // B, then Up back to the first item because Quit starts from there; quitting saves
                // the settings.
                h.Play("1 B\n1\n" + Harness.Up + "\n" + Harness.Quit);
                Assert.True(h.Game.ExitRequested);
            }
            // A new harness on the same folder reads music and vibration back as off, and winning
            // level 1 still plays the explosion but no pad vibrates.
            using (Harness h = new Harness(storage: storage))
            {
                h.ToMainMenu();
                Assert.False(Settings.myGameState.Music);
                Assert.False(Settings.myGameState.Vibration);

                h.StartLevel(1);
                h.Place(5, 10, "B");
                h.Until(() => SystemState.GameState == SystemState.GameStates.EndOfLevel);
                Assert.Contains("cue played: Explosion", h.Output);
                Assert.DoesNotContain("vibrates", h.Output);
            }
        }

        [Fact]
        public void UnlockFullGameAsksForASignedInGamerThenOpensTheMarketplace()
        {
            using (Harness h = new Harness())
            {
                h.ToMainMenu();
                // Item 3, Unlock Full Game, first answers with an error box that guide 0 closes,
                // and the marketplace is not shown.
                h.Play(Harness.Down + "\n" + Harness.Down + "\n" + Harness.Down + "\n1 A\n1\nguide 0\n1");
                Assert.Contains("message box \"Error\": You must be signed in to be able to buy this game.", h.Output);
                Assert.DoesNotContain("marketplace", h.Output);

                // Once pad 1 signs in, A shows the marketplace to pad One; the game stays in trial
                // mode and the selection stays on item 3.
                h.Play("signin 1\n1 A\n1");
                Assert.Contains("marketplace shown to pad One", h.Output);
                Assert.True(SystemState.TrialMode);
                Assert.Equal(3, Harness.SelectedItem(0));
            }
        }

        [Fact]
        public void QuitGameNoReturnsToTheMenuAndYesSavesAndEnds()
        {
            using (Harness h = new Harness())
            {
                h.ToMainMenu();
                // Up to item 4 and A open menu 9; its second item returns to the main menu without
                // exiting.
                h.Play(Harness.Up + "\n1 A\n1");
                Assert.Equal(9, Harness.CurrentMenu);
                h.Play(Harness.Down + "\n1 A\n1");
                Assert.Equal((int)Menus.MenuNames.MainMenu, Harness.CurrentMenu);
                Assert.False(h.Game.ExitRequested);

                // Menu 9 still has its second item selected from the first visit, so Up moves to
                // the first item, and A there saves and exits within two frames.
                h.Play("1 A\n1\n" + Harness.Up + "\n1 A\n2");
                Assert.True(h.Game.ExitRequested);
                Assert.True(File.Exists(h.SavePath));
            }
        }

        [Fact]
        public void MenuSelectionWrapsAndSkipsTheHiddenUnlockItemOnceBought()
        {
            using (Harness h = new Harness())
            {
                h.ToMainMenu();
                // Up twice from item 0 selects item 3, Unlock Full Game.
                h.Play(Harness.Up + "\n" + Harness.Up);
                Assert.Equal(3, Harness.SelectedItem(0));
                // Leaving trial mode hides item 3: one frame later the selection has moved off it
                // to 2, and moves skip it both ways, Down from 2 to 4, Down wrapping to 0, Up
                // twice from 0 to 4 to 2; Harness does not reset Guide's static flag, hence the
                // finally.
                Harness.SetField(typeof(Guide), "_trialMode", false);
                try
                {
                    h.Play("1");
                    Assert.Equal(2, Harness.SelectedItem(0));
                    h.Play(Harness.Down);
                    Assert.Equal(4, Harness.SelectedItem(0));
                    h.Play(Harness.Down);
                    Assert.Equal(0, Harness.SelectedItem(0));
                    h.Play(Harness.Up + "\n" + Harness.Up);
                    Assert.Equal(2, Harness.SelectedItem(0));
                }
                finally
                {
                    Harness.SetField(typeof(Guide), "_trialMode", true);
                }
            }
        }
    }
}
