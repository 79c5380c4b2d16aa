/*
 * Stand-in for the XNA Framework 3.1 host, not the real framework: the host's side of the stand-in.
 * It reads the pad script from standard input as it arrives, keeps the four pads' state, the
 * signed-in gamers, the message box and the last frame's draws, and prints each host event on a
 * line that starts with the frame number.
 *
 * Pad script, one line at a time, acted on in order:
 *   N TOKENS...   hold the tokens for the next N frames, then let go (A, Start, LX=0.5, 2:B ...)
 *   N             wait N frames
 *   connect P / disconnect P / signin P   plug pad P in or out, sign a gamer in on pad P
 *   guide N       answer the message box with button N (guide - cancels), waiting for one
 *   snap          print every draw of the last drawn frame
 *   # ...         a comment
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    internal static class Host
    {
        internal sealed class Pad
        {
            public bool Connected;
            public Buttons Held;
            public Vector2 Stick;
            public bool Vibrating;
        }

        internal struct DrawCall
        {
            public Texture2D Texture;
            public Vector2 Position;
            public Rectangle? Destination;
            public Rectangle? Source;
            public Color Colour;
            public float Rotation;
            public float Scale;
        }

        internal sealed class MessageBox
        {
            public string Title;
            public AsyncCallback Callback;
            public HostResult Result;
        }

        internal static int Frame;
        internal static readonly Pad[] Pads = new Pad[4];
        internal static readonly SignedInGamer[] Gamers = new SignedInGamer[4];
        internal static MessageBox Box;
        internal static List<DrawCall> Draws = new List<DrawCall>();
        static List<DrawCall> _lastDraws = new List<DrawCall>();

        static ConcurrentQueue<string> _lines = new ConcurrentQueue<string>();
        static volatile bool _inputEnded;
        static int _hold;

        internal static void Reset()
        {
            Frame = 0;
            for (int i = 0; i < Pads.Length; i++)
            {
                Pads[i] = new Pad();
                Gamers[i] = null;
            }
            Pads[0].Connected = true;
            Box = null;
            Draws = new List<DrawCall>();
            _lastDraws = new List<DrawCall>();
            _lines = new ConcurrentQueue<string>();
            _inputEnded = false;
            _hold = 0;
        }

        internal static void Print(string text)
        {
            Console.Out.WriteLine(Frame + " " + text);
        }

        /// <summary>
        /// Queues script lines; the reader thread feeds standard input through here.
        /// </summary>
        internal static void Feed(string lines)
        {
            foreach (string line in lines.Split('\n'))
                _lines.Enqueue(line);
        }

        /// <summary>
        /// True while script lines are still held or waiting to run.
        /// </summary>
        internal static bool Busy
        {
            get { return _hold > 0 || !_lines.IsEmpty; }
        }

        internal static void ReadScript(TextReader reader)
        {
            Thread thread = new Thread(() =>
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                    Feed(line);
                _inputEnded = true;
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Acts on the script for a new frame. False once input has ended and every line has run.
        /// </summary>
        internal static bool BeginFrame()
        {
            Frame++;
            while (true)
            {
                if (_hold > 0)
                {
                    _hold--;
                    return true;
                }
                foreach (Pad pad in Pads)
                {
                    pad.Held = 0;
                    pad.Stick = Vector2.Zero;
                }
                bool ended = _inputEnded;
                string line;
                if (!_lines.TryPeek(out line))
                    return !ended;
                int hash = line.IndexOf('#');
                string[] tokens = (hash < 0 ? line : line.Substring(0, hash)).Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length > 0 && tokens[0] == "guide" && Box == null)
                    return true;
                _lines.TryDequeue(out line);
                if (tokens.Length > 0)
                    Act(tokens, line);
            }
        }

        static void Act(string[] tokens, string line)
        {
            int number;
            try
            {
                switch (tokens[0])
                {
                    case "connect":
                        Pads[int.Parse(tokens[1]) - 1].Connected = true;
                        return;
                    case "disconnect":
                        Pads[int.Parse(tokens[1]) - 1].Connected = false;
                        return;
                    case "signin":
                        Gamers[int.Parse(tokens[1]) - 1] = new SignedInGamer();
                        return;
                    case "guide":
                        AnswerBox(tokens[1] == "-" ? (int?)null : int.Parse(tokens[1]));
                        return;
                    case "snap":
                        Snap();
                        return;
                }
                number = int.Parse(tokens[0]);
                for (int i = 1; i < tokens.Length; i++)
                {
                    string token = tokens[i];
                    Pad pad = Pads[0];
                    if (token.Length > 2 && token[1] == ':')
                    {
                        pad = Pads[token[0] - '1'];
                        token = token.Substring(2);
                    }
                    if (token.StartsWith("LX="))
                        pad.Stick.X = float.Parse(token.Substring(3), CultureInfo.InvariantCulture);
                    else if (token.StartsWith("LY="))
                        pad.Stick.Y = float.Parse(token.Substring(3), CultureInfo.InvariantCulture);
                    else
                        pad.Held |= Enum.Parse<Buttons>(token);
                }
            }
            catch (Exception)
            {
                Print("script: cannot read \"" + line.Trim() + "\"");
                return;
            }
            _hold = number;
        }

        static void AnswerBox(int? button)
        {
            MessageBox box = Box;
            Box = null;
            box.Result.Answer = button;
            Print("message box \"" + box.Title + "\" answered: " + (button.HasValue ? button.ToString() : "cancelled"));
            if (box.Callback != null)
                box.Callback(box.Result);
        }

        internal static void EndDraw()
        {
            _lastDraws = Draws;
            Draws = new List<DrawCall>();
        }

        static void Snap()
        {
            Print("snap: " + _lastDraws.Count + " draws");
            foreach (DrawCall d in _lastDraws)
            {
                string where = d.Destination.HasValue ? "rect " + Show(d.Destination.Value) : "at " + Show(d.Position.X) + "," + Show(d.Position.Y);
                Print("draw " + d.Texture.Name + " " + where
                    + " src " + (d.Source.HasValue ? Show(d.Source.Value) : "-")
                    + " colour " + d.Colour.R + "," + d.Colour.G + "," + d.Colour.B + "," + d.Colour.A
                    + " rotation " + Show(d.Rotation) + " scale " + Show(d.Scale));
            }
        }

        static string Show(Rectangle r)
        {
            return r.X + "," + r.Y + "," + r.Width + "x" + r.Height;
        }

        static string Show(float f)
        {
            return f.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The stand-in's IAsyncResult for the Guide's message box and storage selector.
    /// </summary>
    internal sealed class HostResult : IAsyncResult
    {
        public object AsyncState { get; set; }
        public WaitHandle AsyncWaitHandle { get { return null; } }
        public bool CompletedSynchronously { get; set; }
        public bool IsCompleted { get { return true; } }
        public int? Answer;
    }
}
