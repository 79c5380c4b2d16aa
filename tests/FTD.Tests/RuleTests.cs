/*
 * The rules that play rests on, run through the classes that Main's level update calls: the
 * explosions, the emitters, the Dronx's moves, the level's failure checks and the button helper.
 */
using System;
using System.Linq;
using FTD.Core;
using FTD.Data;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace FTD.Tests
{
    /// <summary>
    /// Each test lays a board with Lay, advances it with Run and reads cells back through Board;
    /// the failure test also calls Level.Update, and the button test uses no board.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Run(60) advances one second of game time and Run(100) about 1.67 seconds.
        /// </summary>
        const float FrameTime = 1 / 60f;

        /// <summary>
        /// Lays out a board from rows in the levels' notation, starting at row 1, as a level in play.
        /// </summary>
        static void Lay(params string[] rows)
        {
            // Each row is padded to Board.GridWidth - 2 characters, so the nth row starts at
            // character n * (GridWidth - 2) of the joined layout; PadRight never shortens, so an
            // overlong row would shift every later row.
            string layout = string.Concat(rows.Select(r => r.PadRight(Board.GridWidth - 2, '.')));
            LevelData.Levels.Add(new LevelInfo("rules", 0, layout.PadRight(760, '.'), 2, 0));
            Tile.Init();
            TileEmitter.Init();
            Director.Init();
            // Board.Create reads the temporary level by its index, so it runs before the RemoveAt
            // that leaves LevelData.Levels as it was; calling Lay again replaces the board, as the
            // failure test does.
            Board.Create(LevelData.Levels.Count - 1);
            LevelData.Levels.RemoveAt(LevelData.Levels.Count - 1);
            SystemState.GameState = SystemState.GameStates.PlayingLevel;
            SystemState.LevelStartMessageActive = false;
            Overlay.GuideDetailsOpen = false;
        }

        static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                TileEmitter.Update(FrameTime);
                Tile.Update(FrameTime);
            }
        }

        [Fact]
        public void AHeldBombBlowsUpStuckNeighboursAndTheChainTakesMatchingBlocksAndStuckDronxButNeverMagma()
        {
            using (new Harness())
            {
                Lay("",
                    "",
                    "......8",
                    "..2.8858",
                    ".....1121",
                    "....3");
                Board.CreateTileInCell(2, 5, Tile.TileDirection.Right, Tile.TileTypes.Bomb);
                Board.CreateTileInCell(12, 8, Tile.TileDirection.Right, Tile.TileTypes.Blue);
                Run(1);
                // Before the chain, both direct calls are expected to return false: nothing
                // explodes at (13,8), and (5,4) gives no magma match.
                Assert.False(Board.ExplodeTileInCell(13, 8, Tile.TileDirection.Left));
                Assert.False(Board.ExplodeMatchingTileInCell(5, 4, Tile.TileTypes.Magma, Tile.TileDirection.Up));

                // Taken before the 100 frames, so TimeOfLastExplosion >= start shows an explosion
                // within this run.
                DateTime start = DateTime.Now;
                Run(100);
                // By then (5,5), (5,6), (6,5), (7,5) and (7,4) are expected empty, (5,4), (3,4),
                // (8,5) and (9,5) still filled, and no active bomb or Dronx left.
                Assert.False(Board.TileInCell(5, 5));
                Assert.Equal(0, Tile.ActiveBombs);
                Assert.True(Tile.TimeOfLastExplosion >= start);
                Assert.False(Board.TileInCell(5, 6));
                Assert.True(Board.TileInCell(5, 4));
                Assert.True(Board.TileInCell(3, 4));
                Assert.False(Board.TileInCell(6, 5));
                Assert.False(Board.TileInCell(7, 5));
                Assert.True(Board.TileInCell(8, 5));
                Assert.True(Board.TileInCell(9, 5));
                Assert.False(Board.TileInCell(7, 4));
                Assert.Equal(0, Board.DronxCount);
            }
        }

        [Fact]
        public void AnEmitterWaitsForAClearCellThenItsDelayAndStopsWhenOutOfStock()
        {
            using (new Harness())
            {
                Lay("",
                    "",
                    "",
                    "",
                    ".....8");
                // Delay 3 and stock 2, as read back below; the layout fills (6,5) to its right, so
                // ten frames change neither.
                TileEmitter emitter = Board.CreateEmitterInCell(5, 5, Tile.TileDirection.Right, 3, 2, Tile.TileTypes.Blue);
                Run(10);
                Assert.Equal(2, emitter.Stock);
                Assert.Equal(3, emitter.Countdown);

                // Clearing (6,5) with the start message active: ten frames move neither the
                // countdown nor even the zero-delay emitter's stock, so the message holds both.
                Board.RemoveTileFromCell(6, 5, true);
                SystemState.LevelStartMessageActive = true;
                TileEmitter quick = Board.CreateEmitterInCell(5, 9, Tile.TileDirection.Right, 0, 1, Tile.TileTypes.Blue);
                Run(10);
                Assert.Equal(3, emitter.Countdown);
                Assert.Equal(1, quick.Stock);
                SystemState.LevelStartMessageActive = false;
                // Once it closes, three frames leave the stock at 2 and the fourth emits into
                // (6,5): a countdown of 3 gives the first unit on the fourth frame.
                Run(3);
                Assert.Equal(2, emitter.Stock);
                Run(1);
                Assert.Equal(1, emitter.Stock);
                Assert.True(Board.TileInCell(6, 5));

                // 34 more frames bring no second unit; within the next 100 the stock reaches 0 and
                // stays there, and blue-only emitters leave AnyBombsLeft false.
                Run(34);
                Assert.Equal(1, emitter.Stock);
                Run(100);
                Assert.Equal(0, emitter.Stock);
                Run(100);
                Assert.Equal(0, emitter.Stock);
                Assert.False(TileEmitter.AnyBombsLeft);
            }
        }

        [Fact]
        public void DronxAreDrawnToAnAttractorAndALinearDronxTurnsOnlyWhenBlocked()
        {
            using (new Harness())
            {
                Lay("",
                    "",
                    "",
                    "",
                    "......7...6",
                    "",
                    "",
                    "......8",
                    "888888.888888",
                    "86.........8",
                    "8888888888888");
                // The flags latch with |= because the tile moves every frame; (7,9) counts only
                // before the end is reached and (9,10) only after.
                bool enteredSideCell = false, reachedEnd = false, cameBack = false;
                for (int i = 0; i < 400; i++)
                {
                    Run(1);
                    enteredSideCell |= Board.TileInCell(7, 9) && !reachedEnd;
                    reachedEnd |= Board.TileInCell(11, 10);
                    cameBack |= reachedEnd && Board.TileInCell(9, 10);
                }
                // After 400 frames, about 6.7 seconds, a tile is at (8,5) and none at (9,5),
                // (10,5) or (11,5).
                Assert.True(Board.TileInCell(8, 5));
                Assert.False(Board.TileInCell(9, 5) || Board.TileInCell(10, 5) || Board.TileInCell(11, 5));
                // The tile passes (7,9) by, reaches (11,10) and comes back through (9,10).
                Assert.False(enteredSideCell);
                Assert.True(reachedEnd);
                Assert.True(cameBack);
            }
        }

        [Fact]
        public void ALevelFailsWhenTheClockRunsOutADronxEscapesOrNoBombsAreLeftTwoSecondsAfterTheLastExplosion()
        {
            using (Harness h = new Harness())
            {
                Lay("",
                    "",
                    "",
                    "8",
                    "68",
                    "8");
                // One bomb held behind a 1000 delay keeps bombs in stock while the time and Dronx
                // failures are checked.
                Board.CreateEmitterInCell(20, 2, Tile.TileDirection.Down, 1000, 1, Tile.TileTypes.Bomb);
                Level.CurrentLevel = 1;
                // Half a second left is expected to end the level at once as out of time and put
                // the failure cue in the harness output.
                Level.LevelTime = TimeSpan.FromSeconds(0.5);
                Level.Update();
                Assert.Equal(SystemState.GameStates.EndOfLevel, SystemState.GameState);
                Assert.Equal(Level.EndOfLevelType.LevelFailedOutOfTime, Level.EndOfLevelReason);
                Assert.Contains("cue played: Level Failed", h.Output);

                // Back in play with two minutes, the loop stops at the first state change, which
                // must be a lost Dronx within 100 frames.
                SystemState.GameState = SystemState.GameStates.PlayingLevel;
                Level.LevelTime = TimeSpan.FromMinutes(2);
                for (int i = 0; i < 100 && SystemState.GameState == SystemState.GameStates.PlayingLevel; i++)
                {
                    Run(1);
                    Level.Update();
                }
                Assert.Equal(Level.EndOfLevelType.LevelFailedLostDronx, Level.EndOfLevelReason);

                Lay("",
                    "",
                    "..8",
                    ".858",
                    "..8");
                Level.LevelTime = TimeSpan.FromMinutes(2);
                // On a new board, an explosion just now keeps the level going; three seconds later
                // it still plays while an emitter holds a bomb, and fails for no bombs only after
                // TileEmitter.Init.
                Tile.TimeOfLastExplosion = DateTime.Now;
                Level.Update();
                Assert.Equal(SystemState.GameStates.PlayingLevel, SystemState.GameState);
                Tile.TimeOfLastExplosion = DateTime.Now.AddSeconds(-3);
                Board.CreateEmitterInCell(20, 2, Tile.TileDirection.Down, 1000, 1, Tile.TileTypes.Bomb);
                Level.Update();
                Assert.Equal(SystemState.GameStates.PlayingLevel, SystemState.GameState);
                TileEmitter.Init();
                Level.Update();
                Assert.Equal(SystemState.GameStates.EndOfLevel, SystemState.GameState);
                Assert.Equal(Level.EndOfLevelType.LevelFailedNoBombs, Level.EndOfLevelReason);
            }
        }

        [Fact]
        public void AButtonIsHitOnceReleasedOnceRepeatsWhenHeldAndReadsUpAfterWaitForReleaseUntilLetGo()
        {
            Host.Reset();
            // The first frames hold only LeftTrigger and still hit, so either given button drives
            // the helper.
            GamePadButtonHelper button = new GamePadButtonHelper(PlayerIndex.One, Buttons.LeftShoulder, Buttons.LeftTrigger);
            Action frame = () =>
            {
                Host.BeginFrame();
                button.Update();
            };
            // Read here as frame counts with held buttons: 2 LeftTrigger, 1 none, 40 LeftShoulder,
            // 1 none, 20 LeftShoulder, 1 none, 1 LeftShoulder; the frames below follow that order.
            Host.Feed("2 LeftTrigger\n1\n40 LeftShoulder\n1\n20 LeftShoulder\n1\n1 LeftShoulder");

            frame();
            Assert.True(button.Hit && button.Down && button.Pulsed);
            frame();
            Assert.False(button.Hit || button.Pulsed || button.Released);
            Assert.True(button.Down);
            frame();
            Assert.True(button.Released);
            Assert.False(button.Down);

            // Over the 40 held frames Hit comes only on the first, while Pulsed must come more
            // than once.
            int pulses = 0;
            for (int i = 0; i < 40; i++)
            {
                frame();
                pulses += button.Pulsed ? 1 : 0;
                Assert.Equal(i == 0, button.Hit);
            }
            Assert.True(pulses > 1);

            // The blank frame, then the first of the 20 held frames, a new hit.
            frame();
            frame();
            Assert.True(button.Hit);
            // WaitForRelease clears Hit and Down at once; the remaining 19 held frames and the
            // blank one read nothing, and the single press after them hits again.
            button.WaitForRelease();
            Assert.False(button.Hit || button.Down);
            for (int i = 0; i < 20; i++)
            {
                frame();
                Assert.False(button.Hit || button.Down || button.Pulsed || button.Released);
            }
            frame();
            Assert.True(button.Hit);
        }
    }
}
