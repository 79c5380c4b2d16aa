/*
 * Stand-in for the XNA Framework 3.1 host, not the real framework: the game loop. Run makes the
 * graphics device, initializes the game, then runs 60 frames a second in real time, each frame
 * acting on the pad script, then Update and Draw with 1/60 s elapsed, until Exit is called or the
 * script has ended.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

[assembly: InternalsVisibleTo("FTD.Tests")]

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex
    {
        One,
        Two,
        Three,
        Four
    }

    public class GameTime
    {
        internal GameTime(TimeSpan elapsedGameTime)
        {
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan ElapsedGameTime { get; private set; }
    }

    public class GameComponent
    {
        public GameComponent(Game game)
        {
        }

        public virtual void Initialize()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }
    }

    public class Game : IDisposable
    {
        internal GraphicsDeviceManager GraphicsManager;
        internal bool ExitRequested;
        static readonly GameTime _frameTime = new GameTime(TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60));

        public Game()
        {
            Components = new List<GameComponent>();
            Content = new ContentManager();
        }

        public List<GameComponent> Components { get; private set; }

        public ContentManager Content { get; private set; }

        public GraphicsDevice GraphicsDevice
        {
            get { return GraphicsManager.GraphicsDevice; }
        }

        public void Run()
        {
            Startup();
            Host.ReadScript(Console.In);
            Stopwatch clock = Stopwatch.StartNew();
            bool scriptRunning = true;
            while (!ExitRequested && (scriptRunning = Tick()))
            {
                long wait = Host.Frame * TimeSpan.TicksPerSecond / 60 - clock.Elapsed.Ticks;
                if (wait > 0)
                    Thread.Sleep(TimeSpan.FromTicks(wait));
            }
            Host.Print(scriptRunning ? "run ended: Exit" : "run ended: input ended");
            UnloadContent();
        }

        internal void Startup()
        {
            Host.Reset();
            GraphicsManager.GraphicsDevice = new GraphicsDevice(GraphicsManager.PreferredBackBufferWidth, GraphicsManager.PreferredBackBufferHeight);
            Initialize();
        }

        /// <summary>
        /// One frame: the script, then Update and Draw. False once the script has ended.
        /// </summary>
        internal bool Tick()
        {
            if (!Host.BeginFrame())
                return false;
            Update(_frameTime);
            Draw(_frameTime);
            Host.EndDraw();
            return true;
        }

        public void Exit()
        {
            ExitRequested = true;
        }

        protected virtual void Initialize()
        {
            foreach (GameComponent component in Components)
                component.Initialize();
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
            foreach (GameComponent component in Components)
                component.Update(gameTime);
        }

        /// <summary>
        /// Empty here, unlike XNA's Game.Draw, which draws the game's drawable components; in this
        /// stub only the components' Update runs.
        /// </summary>
        protected virtual void Draw(GameTime gameTime)
        {
        }

        public void Dispose()
        {
        }
    }

    public class GraphicsDeviceManager
    {
        public GraphicsDeviceManager(Game game)
        {
            game.GraphicsManager = this;
        }

        /// <summary>
        /// Left unset, this stays zero here, unlike XNA, where the preferred back buffer defaults
        /// to 800 by 600 pixels.
        /// </summary>
        public int PreferredBackBufferWidth { get; set; }

        public int PreferredBackBufferHeight { get; set; }

        public GraphicsDevice GraphicsDevice { get; internal set; }
    }
}
