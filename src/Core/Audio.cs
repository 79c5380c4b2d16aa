/*
 * Plays sound effects and music by mapping each enum value to a named cue in the shared SoundBank.
 * SetupSounds must run before any playback, because it fills the two arrays that PlaySound and
 * PlayMusic index by casting the enum. Sound effects are throttled per sound: a repeat within that
 * sound's minimum gap is dropped. Music holds at most one cue, so starting a track first stops and
 * disposes the one before it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace FTD.Core
{
    public class Audio
    {
        public enum SoundNames
        {
            TileRelease,
            TileLost,
            TileHit,
            TileExplode,
            PlaceDirector,
            MenuNavigate,
            MenuSelect,
            MenuBack,
            TimeOutChime,
            DronxScream,
            StartMessage
        }

        public enum MusicNames
        {
            InGame,
            LevelComplete,
            LevelFailed,
            MenuSong
        }

        /// <summary>
        /// Pairs a cue name with a minimum gap in milliseconds between plays, and remembers when it
        /// last played.
        /// </summary>
        internal class MySound
        {
            private string _cueName;
            private int _timeBreak;
            /// <summary>
            /// Starting at DateTime.MinValue makes the elapsed time huge, so the first request
            /// always plays.
            /// </summary>
            private DateTime _soundLastPlayed = DateTime.MinValue;
            
            public MySound(string cueName)
            {
                _cueName = cueName;
                // With no gap given, repeats closer than 10 ms apart are dropped.
                _timeBreak = 10;
            }
            
            public MySound(string cueName, int timeBreak)
            {
                _cueName = cueName;
                _timeBreak = timeBreak;
            }

            public void PlaySound()
            {
                // Example for TileHit with a 400 ms gap: a hit 250 ms after the last one is
                // skipped and leaves the timestamp alone, so a hit at 450 ms still plays.
                double totalMilliseconds = (DateTime.Now - _soundLastPlayed).TotalMilliseconds;
                if (totalMilliseconds > _timeBreak)
                {
                    Sounds.PlayCue(_cueName);
                    _soundLastPlayed = DateTime.Now;
                }
            }

            /// <summary>
            /// Unlike PlaySound, which starts the cue and keeps nothing, this returns a Cue object
            /// that the caller can later stop and dispose.
            /// </summary>
            public Cue GetHandle()
            {
                return Audio.Sounds.GetCue(_cueName);
            }
        }

        /// <summary>
        /// Array sizes must match the member counts of SoundNames (11) and MusicNames (4), because
        /// enum values are used directly as indexes.
        /// </summary>
        static MySound[] _mySounds = new MySound[11];
        static MySound[] _myMusic = new MySound[4];
        static Cue _musicCue = null;

        public static AudioEngine AudioEng;
        public static WaveBank Waves;
        public static SoundBank Sounds;

        public static void SetupSounds()
        {
            _mySounds[(int)SoundNames.TileRelease] = new MySound("Tile Release");
            _mySounds[(int)SoundNames.TileLost] = new MySound("Tile Lost");
            _mySounds[(int)SoundNames.TileHit] = new MySound("Tile Touch", 400);
            _mySounds[(int)SoundNames.TileExplode] = new MySound("Explosion", 20);
            _mySounds[(int)SoundNames.PlaceDirector] = new MySound("Place Director");
            _mySounds[(int)SoundNames.MenuNavigate] = new MySound("Menu Navigate");
            _mySounds[(int)SoundNames.MenuSelect] = new MySound("Menu Select");
            _mySounds[(int)SoundNames.MenuBack] = new MySound("Menu back");
            _mySounds[(int)SoundNames.TimeOutChime] = new MySound("timeout");
            _mySounds[(int)SoundNames.DronxScream] = new MySound("Dronx Scream");
            _mySounds[(int)SoundNames.StartMessage] = new MySound("Start Message");

            _myMusic[(int)MusicNames.InGame] = new MySound("In Game Track");
            _myMusic[(int)MusicNames.LevelComplete] = new MySound("Level Complete");
            _myMusic[(int)MusicNames.LevelFailed] = new MySound("Level Failed");
            _myMusic[(int)MusicNames.MenuSong] = new MySound("Menu Song");
        }
        
        public static void PlayMusic(MusicNames name)
        {
            // Stopping first means the previous track is never left playing after its only
            // reference has been replaced.
            StopMusic();

            // Music skips the throttle in MySound.PlaySound, so the gap stored for music entries
            // has no effect here.
            _musicCue = _myMusic[(int)name].GetHandle();

            _musicCue.Play();
        }

        public static void StopMusic()
        {
            if (_musicCue != null)
            {
                // The cue is stopped, disposed and nulled, so a second StopMusic call does
                // nothing.
                _musicCue.Stop(AudioStopOptions.Immediate);
                _musicCue.Dispose();
                _musicCue = null;
            }
        }
        
        public static void PlaySound(SoundNames name)
        {
            _mySounds[(int)name].PlaySound();
        }
    }
}
