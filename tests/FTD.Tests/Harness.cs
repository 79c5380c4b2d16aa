/*
 * Starts the game on the stand-in host as Main.Run does and drives it a frame at a time with the
 * pad script, capturing the printed host events. The game's classes are static, so each harness
 * first puts back the state that a fresh start of the program would have.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using FTD.Core;
using FTD.Data;
using FTD.Utility;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FTD.Tests
{
    internal sealed class Harness : IDisposable
    {
        /// <summary>
        /// One press of down or up on the D-pad, and the frame that lets it go.
        /// </summary>
        public const string Down = "1 DPadDown\n1";
        public const string Up = "1 DPadUp\n1";
        /// <summary>
        /// From the main menu's first item: up to Quit Game, A, Yes, and the frames that save and
        /// exit.
        /// </summary>
        public const string Quit = Up + "\n1 A\n1\n1 A\n2";

        readonly StringWriter _output = new StringWriter();
        readonly TextWriter _console = Console.Out;
        readonly bool _realTime;
        readonly Stopwatch _clock = Stopwatch.StartNew();
        int _frames;
        public readonly Main Game;
        public readonly string Storage = Path.Combine(Path.GetTempPath(), "ftd-tests", Guid.NewGuid().ToString("N"));

        public Harness(bool realTime = false, string storage = null)
        {
            _realTime = realTime;
            Storage = storage ?? Storage;
            Environment.SetEnvironmentVariable("XNA_STORAGE", Storage);
            Console.SetOut(_output);

            Settings.myGameState = new GameSettings();
            Settings.StorageCallbackRunning = false;
            SetField(typeof(Settings), "DataLoaded", false);
            SetField(typeof(Menus), "QuitGame", false);
            SetField(typeof(Menus), "_levelToStart", -1);
            SetField(typeof(SystemState), "_message", null);
            SetField(typeof(SystemState), "_openPurchasePopup", false);
            SetField(typeof(Transition), "_pauseTransition", -1);
            SetField(typeof(Input), "_lastHitPlayer", PlayerIndex.One);
            SystemState.PlayingLevel = false;
            SystemState.EditingLevel = false;
            Transition.TransitionInProgress = false;
            Particle.Init();
            Player.Init();

            Game = new Main();
            Game.Startup();
        }

        public string Output
        {
            get { return _output.ToString(); }
        }

        public string SavePath
        {
            get { return Path.Combine(Storage, "FTD", "gamestate.sav"); }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        /// <summary>
        /// Runs the script's lines, a frame at a time, until every line has run.
        /// </summary>
        public void Play(string script)
        {
            Host.Feed(script);
            int limit = 100000;
            while (Host.Busy && --limit > 0)
                Frame();
            Assert.True(limit > 0, "the script did not finish");
        }

        /// <summary>
        /// Runs frames until the condition holds, failing after the given number of frames.
        /// </summary>
        public void Until(Func<bool> condition, int maxFrames = 3000)
        {
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < maxFrames, "gave up waiting");
                Frame();
            }
        }

        /// <summary>
        /// One frame; in real time, frames keep to 60 a second as Main.Run's do.
        /// </summary>
        void Frame()
        {
            Game.Tick();
            _frames++;
            long wait = _frames * TimeSpan.TicksPerSecond / 60 - _clock.Elapsed.Ticks;
            if (_realTime && wait > 0)
                Thread.Sleep(TimeSpan.FromTicks(wait));
        }

        /// <summary>
        /// From the logo, through the title, to the main menu.
        /// </summary>
        public void ToMainMenu()
        {
            Play("1 Start\n2\n1 Start\n2");
            Assert.Equal(SystemState.GameStates.MainMenu, SystemState.GameState);
        }

        /// <summary>
        /// New Game, then the level's chapter and the level, unlocking it first; returns once the
        /// level is in play after ready, set, go.
        /// </summary>
        public void StartLevel(int level)
        {
            ToMainMenu();
            Level.UnlockLevel(level);
            int chapter = LevelData.Levels[level].Chapter;
            int first = LevelData.Levels.FindIndex(l => l.Chapter == chapter);
            Play("1 A\n1");
            while (SelectedItem(CurrentMenu) != chapter)
                Play("1 DPadDown\n1");
            Play("1 A\n1");
            while (SelectedItem(CurrentMenu) != level - first)
                Play("1 DPadDown\n1");
            Play("1 A");
            Until(() => SystemState.GameState == SystemState.GameStates.PlayingLevel && !SystemState.LevelStartMessageActive);
            Assert.Equal(level, Level.CurrentLevel);
        }

        /// <summary>
        /// Moves the player's cursor with the left stick onto the cell, then presses the button.
        /// </summary>
        public void Place(int cellX, int cellY, string button, MyPlayerIndex player = MyPlayerIndex.One)
        {
            string pad = player == MyPlayerIndex.One ? "" : "2:";
            int x = (int)Math.Round((cellX * 32 + 16 - Player.PlayerX(player)) / 5.0);
            int y = (int)Math.Round((cellY * 32 + 16 - Player.PlayerY(player)) / 5.0);
            if (x != 0)
                Play(Math.Abs(x) + " " + pad + (x > 0 ? "LX=1" : "LX=-1"));
            if (y != 0)
                Play(Math.Abs(y) + " " + pad + (y > 0 ? "LY=-1" : "LY=1"));
            Play("1 " + pad + button + "\n1");
        }

        /// <summary>
        /// The menu on show and the selected item of each menu.
        /// </summary>
        public static int CurrentMenu
        {
            get { return (int)GetField(typeof(Menus), "_currMenu"); }
        }

        public static int SelectedItem(int menu)
        {
            object item = ((Array)GetField(typeof(Menus), "MenuDefs")).GetValue(menu);
            return (int)item.GetType().GetField("SelectedItem").GetValue(item);
        }

        /// <summary>
        /// The draws of the last drawn frame, as the script's snap prints them.
        /// </summary>
        public string[] Snap()
        {
            StringBuilder output = _output.GetStringBuilder();
            int start = output.Length;
            Play("snap");
            return output.ToString(start, output.Length - start).Split('\n').Where(l => l.Contains(" draw ")).ToArray();
        }

        public static void SetField(Type type, string name, object value)
        {
            type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).SetValue(null, value);
        }

        public static object GetField(Type type, string name)
        {
            return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).GetValue(null);
        }

        public void Dispose()
        {
            Console.SetOut(_console);
        }
    }
}
