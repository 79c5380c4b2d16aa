/*
 * gamestate.sav in the storage container: written on quitting, read on the title's Start.
 */
using System;
using System.IO;
using System.Linq;
using FTD.Core;
using FTD.Data;
using FTD.Utility;
using Xunit;

namespace FTD.Tests
{
    public class SaveTests
    {
        [Fact]
        public void ProgressAndSettingsComeBackOnTheTitlesStartAndAWrongEndMarkerResetsThem()
        {
            // Kept from the first harness so the next two open the same save.
            string storage;
            using (Harness h = new Harness())
            {
                storage = h.Storage;
                h.ToMainMenu();
                // Progress and one setting are changed and then written by quitting, which is
                // expected to request the game's exit.
                LevelData.Levels[1].Completed = true;
                LevelData.Levels[1].BestTime = new TimeSpan(0, 0, 42);
                Level.UnlockLevel(1);
                Level.UnlockLevel(2);
                Settings.myGameState.Vibration = false;
                h.Play(Harness.Quit);
                Assert.True(h.Game.ExitRequested);
            }
            using (Harness h = new Harness(storage: storage))
            {
                // Before the main menu nothing is loaded yet; after it level 1's completion and
                // best time, level 2's unlock and the vibration setting return, level 3 stays
                // locked and music, left alone, reads true.
                Assert.False(LevelData.Levels[1].Completed);
                h.ToMainMenu();
                Assert.True(LevelData.Levels[1].Completed);
                Assert.Equal(new TimeSpan(0, 0, 42), LevelData.Levels[1].BestTime);
                Assert.False(LevelData.Levels[2].Locked);
                Assert.True(LevelData.Levels[3].Locked);
                Assert.False(Settings.myGameState.Vibration);
                Assert.True(Settings.myGameState.Music);

                // Adding one to the last byte changes it even from 255, which wraps to 0, and the
                // next load is expected to fall back to level 1 not completed, level 2 locked and
                // level 0 unlocked.
                byte[] save = File.ReadAllBytes(h.SavePath);
                save[save.Length - 1]++;
                File.WriteAllBytes(h.SavePath, save);
            }
            using (Harness h = new Harness(storage: storage))
            {
                h.ToMainMenu();
                Assert.False(LevelData.Levels[1].Completed);
                Assert.True(LevelData.Levels[2].Locked);
                Assert.False(LevelData.Levels[0].Locked);
            }
        }

        [Fact]
        public void AfterASaveThatFailsToLoadQuittingWritesAGoodOne()
        {
            string storage;
            int length;
            using (Harness h = new Harness())
            {
                storage = h.Storage;
                h.ToMainMenu();
                h.Play(Harness.Quit);
                byte[] save = File.ReadAllBytes(h.SavePath);
                length = save.Length;
                // Keeping only the first 45 bytes makes the next load fail, with the full length
                // kept for comparison.
                File.WriteAllBytes(h.SavePath, save.Take(45).ToArray());
            }
            using (Harness h = new Harness(storage: storage))
            {
                h.ToMainMenu();
                h.Play("guide 0\n1\n" + Harness.Quit);
                // One failed load and one save on quitting give two opens and two closes; the
                // split count minus one is the number of occurrences, and the file is back at its
                // first length.
                Assert.Contains("message box \"Error\": Failed to load", h.Output);
                Assert.Equal(2, h.Output.Split("container opened").Length - 1);
                Assert.Equal(2, h.Output.Split("container closed").Length - 1);
                Assert.DoesNotContain("Failed to save", h.Output);
                Assert.Equal(length, File.ReadAllBytes(h.SavePath).Length);
            }
            using (Harness h = new Harness(storage: storage))
            {
                h.ToMainMenu();
                h.Play("1");
                Assert.DoesNotContain("Failed to load", h.Output);
            }
        }
    }
}
