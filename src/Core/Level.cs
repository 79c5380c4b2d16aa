/*
 * Controls a single level: starting it, running its countdown timer and deciding how it ends. It
 * also holds the level-wide lock, completion and chapter state stored in LevelData. StartLevel
 * sets the game state, resets every subsystem and builds the board, and Update is then called each
 * frame to tick the timer and check the end conditions. The timer uses the wall clock through
 * _lastLevelTime, not a frame delta.
 */
using Microsoft.Xna.Framework.Media;
using FTD.Data;
using FTD.Utility;
using System;
using Microsoft.Xna.Framework;

namespace FTD.Core
{
	public class Level
	{
		public enum EndOfLevelType
		{
			LevelComplete,
			LevelFailedLostDronx,
			LevelFailedOutOfTime,
			LevelFailedNoBombs,
		}
		/// <summary>
		/// Starts at type initialisation, so the first all-complete check cannot run until two
		/// seconds after that.
		/// </summary>
		private static DateTime _lastAllLevelsCompleteCheck = DateTime.Now;
		public static TimeSpan LevelTime, CountUpTime;
		public static EndOfLevelType EndOfLevelReason;
		public static int CurrentLevel;
		private static DateTime _lastLevelTime;
		/// <summary>
		/// The last whole number of seconds left that was seen. It is used to sound the chime once
		/// per second.
		/// </summary>
		private static int _lastSecondRegistered;

		public static void StartLevel(int levelNo, bool editMode)
		{
			if(editMode == true)
			{
				SystemState.GameState = SystemState.GameStates.EditingLevel;
				SystemState.EditingLevel = true;
			}
			else
				SystemState.GameState = SystemState.GameStates.PlayingLevel;
			// This must be set before FindGuideDetailsForLevel, because that method looks up
			// Level.CurrentLevel.
			Level.CurrentLevel = levelNo;
			Overlay.GuideDetailsOpen = false;
			Overlay.GuideDetailsIndex = Level.FindGuideDetailsForLevel();
			if(Overlay.GuideDetailsIndex > -1)
				Overlay.GuideDetailsAvailable = true;
			else
				Overlay.GuideDetailsAvailable = false;
			
			Level._lastLevelTime = DateTime.Now;

			//- Create level timer -//
			Level.LevelTime = LevelData.Levels[levelNo].LevelTime;
			// The count-up clock starts at one second, not zero.
			Level.CountUpTime = new TimeSpan(0, 0, 1);
			// Counts minutes and seconds only. For example, a 2:30 level gives 150.
			Level._lastSecondRegistered = Level.LevelTime.Minutes * 60 + Level.LevelTime.Seconds;

			//- Create Players -//
			PlayerIndex player1, player2;
			// Which players are active is read before Player.Init resets them, and is forced back
			// on after the two players are recreated.
			bool p1 = Player.PlayerActive(MyPlayerIndex.One, out player1);
			bool p2 = Player.PlayerActive(MyPlayerIndex.Two, out player2);

			Director.Init();
			Player.Init();
			Tile.Init();
			TileEmitter.Init();
			Particle.RemoveAllExcept(ParticleLayerType.Foreground);
			Player.Create(5, 5, MyPlayerIndex.One);
			Player.Create(34, 5, MyPlayerIndex.Two);
			if(p1)
				Player.ForcePlayerActive(MyPlayerIndex.One, player1);
			if(p2)
				Player.ForcePlayerActive(MyPlayerIndex.Two, player2);

			//- Create Board -//
			SystemState.PlayingLevel = true;
			// While this flag is set, both the level timer and the emitter countdowns are paused.
			SystemState.LevelStartMessageActive = true;
			Overlay._startLevelMessageFadeIn = null;
			Overlay.StartLevelMessagePhase = 0;

			Background.StartBackgroundShapes();
			Board.Create(levelNo);

			// Every button must be released before it counts again, so the press that started the
			// level is not read as in-game input.
			Input.AllButtonsReleaseWait();

			Audio.StopMusic();

			//- Set transitiion state -//
			Transition.WipeIn(null);
		}

		/// <summary>
		/// Returns the index in GuideData.Levels of the first entry for the current level, or -1 if
		/// there is none.
		/// </summary>
		public static int FindGuideDetailsForLevel()
		{
			for(int i = 0;i < GuideData.Levels.Count;i++)
			{
				if(GuideData.Levels[i].LevelNo == Level.CurrentLevel)
				{
					return i;
				}
			}
			return -1;

		}

		public static void RestartLevel()
		{
			Level.StartLevel(Level.CurrentLevel, false);
		}

		/// <summary>
		/// While the game is paused, _lastLevelTime does not move forward. The first unpaused
		/// update therefore subtracts the whole gap, unless ResetGameTimer has been called to move
		/// it forward.
		/// </summary>
		public static void Update()
		{
			if(SystemState.LevelStartMessageActive == false && !Overlay.GuideDetailsOpen)
			{
				TimeSpan elapsed = DateTime.Now - Level._lastLevelTime;
				if(elapsed.TotalSeconds > 0)
				{
					Level.LevelTime = Level.LevelTime.Subtract(elapsed);
					Level.CountUpTime = Level.CountUpTime.Add(elapsed);
					// Runs once each time the whole-second count drops. For example, going from
					// 11.02 to 10.98 seconds left takes it from 11 to 10, and that second plays
					// the chime because 10.98 is below 11.
					if((int)Level.LevelTime.TotalSeconds < Level._lastSecondRegistered)
					{
						Level._lastSecondRegistered = (int)Level.LevelTime.TotalSeconds;
						if(Level.LevelTime.TotalSeconds < 11.0)
							Audio.PlaySound(Audio.SoundNames.TimeOutChime);
					}
					Level._lastLevelTime = DateTime.Now;
				}
			}
			// The level fails once less than one second is left, which is when a whole-second
			// display would show zero.
			if(Level.LevelTime.TotalSeconds < 1.0)
			{
				Level.EndOfLevelReason = EndOfLevelType.LevelFailedOutOfTime;
				SystemState.GameState = SystemState.GameStates.EndOfLevel;
				Audio.PlayMusic(Audio.MusicNames.LevelFailed);
			}
			else if(Board.DronxCount == 0)
			{
				Level.EndOfLevelReason = EndOfLevelType.LevelComplete;
				SystemState.GameState = SystemState.GameStates.EndOfLevel;
				Audio.PlayMusic(Audio.MusicNames.LevelComplete);
				// Stores the time this run took when the level has no time yet or this run was
				// faster. For example, a 2:00 level finished with 0:45 left took 1:15.
				TimeSpan runTime = LevelData.Levels[Level.CurrentLevel].LevelTime.Subtract(Level.LevelTime);
				if(!LevelData.Levels[Level.CurrentLevel].Completed || runTime < LevelData.Levels[Level.CurrentLevel].BestTime)
					LevelData.Levels[Level.CurrentLevel].BestTime = runTime;
				LevelData.Levels[Level.CurrentLevel].Completed = true;
			}
		
			// Waiting two seconds after the last explosion gives the final blast time to clear
			// creatures before the level is failed.
			if(!TileEmitter.AnyBombsLeft && Tile.ActiveBombs == 0 && (DateTime.Now - Tile.TimeOfLastExplosion).TotalSeconds > 2.0)
			{
				Level.EndOfLevelReason = Level.EndOfLevelType.LevelFailedNoBombs;
				SystemState.GameState = SystemState.GameStates.EndOfLevel;
				Audio.PlayMusic(Audio.MusicNames.LevelFailed);
			}
		}

		public static void ResetGameTimer()
		{
			Level._lastLevelTime = DateTime.Now;
		}
		public static void UnlockLevel(int level)
		{
			LevelData.Levels[level].Locked = false;
		}
		/// <summary>
		/// Returns true when no level in the chapter is unlocked, and also when the chapter has no
		/// levels at all.
		/// </summary>
		public static bool ChapterLocked(int chapter)
		{
			foreach(LevelInfo l in LevelData.Levels)
			{
				if(l.Chapter == chapter && l.Locked == false)
					return false;
			}
			return true;
		}
		/// <summary>
		/// The scan of all levels runs at most once every two seconds. Once GameComplete is set,
		/// the epilogue message is not shown again.
		/// </summary>
		public static void AllLevelsComplete()
		{
			if(Settings.myGameState.GameComplete == false)
			{
				if((DateTime.Now - Level._lastAllLevelsCompleteCheck).TotalSeconds > 2.0)
				{
					bool anyIncomplete = false;
					foreach(LevelInfo l in LevelData.Levels)
					{
						if(l.Completed == false)
						{
							anyIncomplete = true;
							break;
						}
					}
					if(anyIncomplete == false)
					{
						Settings.myGameState.GameComplete = true;
						SystemState.ShowMessage("The Epilogue", "Congratulations!\n\nYou've completed all the chapters and truly are a puzzle champion.\n\nWe'd love to give you lots of gamer points and achievements but we're just not allowed :(\n\nBe sure to check out garvozo.com for more great games.", false);
					}
					Level._lastAllLevelsCompleteCheck = DateTime.Now;
				}
			}
		}
		/// <summary>
		/// Locks every level and clears its completion except the first, which stays unlocked.
		/// BestTime is left as it is.
		/// </summary>
		public static void ResetAllLevelStates()
		{
			for(int i = 0;i < LevelData.Levels.Count;i++)
			{
				LevelData.Levels[i].Completed = false;
				LevelData.Levels[i].Locked = true;
			}
			LevelData.Levels[0].Locked = false;
		}
		public static int LevelsInChapter(int chapter)
		{
			int count = 0;
			foreach(LevelInfo l in LevelData.Levels)
			{
				if(l.Chapter == chapter)
				{
					count++;
				}
			}
			return count;
		}
	}
}
