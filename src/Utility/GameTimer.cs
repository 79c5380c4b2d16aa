/*
 * Runs pooled countdown timers that invoke a callback once tickLength has built up from the dt
 * passed to Update. Create checks its arguments and takes a timer from the pool. Update adds dt to
 * each valid timer, fires at most one tick per call and invalidates one-shot timers. Stop only
 * clears the valid flag, so a stopped timer is skipped from the next Update on. The Deinitialize
 * hook clears the callback and Tag.
 */
using System;

namespace FTD.Utility
{
    public sealed class GameTimer
    {
        static readonly Pool<GameTimer> timers = new Pool<GameTimer>(10, t => t.valid)
        {
            Initialize = t =>
            {
                t.valid = true;
                t.time = 0;
            },
            Deinitialize = t =>
            {
                t.tick = null;
                t.Tag = null;
            }
        };

        bool valid;

        float time;
        float tickLength;
        bool repeats;
        Action<GameTimer> tick;
        public object Tag { get; set; }

        public bool Repeats
        {
            get { return repeats; }
        }

        public float TickLength
        {
            get { return tickLength; }
        }


        public static GameTimer Create(float tickLength, bool repeats, Action<GameTimer> tick)
        {
            // Zero or negative lengths throw ArgumentException, and a null callback throws
            // ArgumentNullException.
            if (tickLength <= 0)
                throw new ArgumentException("tickLength must be greater than zero.");
            if (tick == null)
                throw new ArgumentNullException("tick");
            GameTimer timer = timers.New();
            timer.tickLength = tickLength;
            timer.repeats = repeats;
            timer.tick = tick;
            return timer;
        }

        public void Stop()
        {
            valid = false;
        }

        public static void Update(float dt)
        {
            for (int i = 0; i < timers.ValidCount; i++)
            {
                GameTimer timer = timers[i];
                if (!timer.valid) continue;
                timer.time += dt;
                // The remainder carries over: with tickLength 1 and dt 0.4 the third update
                // reaches 1.2, ticks, and keeps 0.2. A large dt still fires only once per update.
                if (timer.time >= timer.tickLength)
                {
                    // The callback runs before the time is reduced and before a one-shot timer is
                    // invalidated, so Stop called inside it still ends a repeating timer.
                    timer.tick(timer);
                    timer.time -= timer.tickLength;
                    if (!timer.repeats)
                        timer.valid = false;
                }
            }
            timers.CleanUp();
        }
    }
}
