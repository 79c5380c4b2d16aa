/*
 * Stand-in for the XNA Framework 3.1 host, not the real framework: XACT audio without sound. The
 * engine and banks read no files; each cue played or stopped is printed by name.
 */
using System;

namespace Microsoft.Xna.Framework.Audio
{
    public enum AudioStopOptions
    {
        Immediate
    }

    public class AudioEngine
    {
        public AudioEngine(string settingsFile)
        {
        }

        public void Update()
        {
        }
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename)
        {
        }
    }

    public class SoundBank
    {
        public SoundBank(AudioEngine audioEngine, string filename)
        {
        }

        public void PlayCue(string name)
        {
            GetCue(name).Play();
        }

        public Cue GetCue(string name)
        {
            return new Cue(name);
        }
    }

    public class Cue : IDisposable
    {
        readonly string _name;

        internal Cue(string name)
        {
            _name = name;
        }

        public void Play()
        {
            Host.Print("cue played: " + _name);
        }

        public void Stop(AudioStopOptions options)
        {
            Host.Print("cue stopped: " + _name);
        }

        public void Dispose()
        {
        }
    }
}
