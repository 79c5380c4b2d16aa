/*
 * Saves and loads level progress and options in "gamestate.sav" inside the "FTD" container on a
 * storage device. SetupStorageDevice is the entry point: it either acts at once on a connected
 * device, or opens the device selector, after which StorageCompletedCallback runs the requested
 * save or load. myGameState carries both the device and whether the pending request is a save. The
 * file holds a header string, a level count, and per level an index, Locked and Completed flags,
 * and a best time only for completed levels. Three option flags and a footer string follow, and
 * loading must read the fields in exactly this order.
 */
using System;
using System.IO;

using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;

namespace FTD.Utility
{
    public class Settings
    {
        public static GameSettings myGameState = new GameSettings();
        public static bool StorageCallbackRunning = false;
        /// <summary>
        /// Set after a load finishes without an exception. After that, non-forced load requests
        /// return at once.
        /// </summary>
        static bool DataLoaded = false;

        /// <summary>
        /// Loading compares these marker strings to reject a file in another format or one that was
        /// cut short.
        /// </summary>
        const string _fileHeaderMarker = "FTD_FH_V6";
        const string _fileFooterMarker = "FTD_FF_V6";

        static void SaveGameState()
        {
            // With no device selected, the save is skipped without any message.
            if (myGameState.Device != null)
            {
                StorageContainer container = null;
                BinaryWriter stateFile = null;

                try
                {
                    container = myGameState.Device.OpenContainer("FTD");
                    string filePath = Path.Combine(container.Path, "gamestate.sav");
                    stateFile = new BinaryWriter(File.Create(filePath));

                    stateFile.Write(_fileHeaderMarker);
                    stateFile.Write(Data.LevelData.Levels.Count);

                    for (int l = 0; l < Data.LevelData.Levels.Count; l++)
                    {
                        stateFile.Write(l);
                        stateFile.Write(Data.LevelData.Levels[l].Locked);
                        stateFile.Write(Data.LevelData.Levels[l].Completed);

                        if (Data.LevelData.Levels[l].Completed)
                        {
                            // Written as TimeSpan text and read back with TimeSpan.Parse, so the
                            // two formats must stay compatible.
                            stateFile.Write(Data.LevelData.Levels[l].BestTime.ToString());
                        }
                    }

                    stateFile.Write(myGameState.Vibration);
                    stateFile.Write(myGameState.Music);
                    stateFile.Write(myGameState.GameComplete);

                    stateFile.Write(_fileFooterMarker);
                    stateFile.Close();
                    container.Dispose();
                }
                catch
                {
                    // A save that fails part way closes its file and container too.
                    if (stateFile != null)
                        stateFile.Close();
                    if (container != null)
                        container.Dispose();
                    Core.SystemState.ShowMessage("Error", "Failed to save your game settings. Your memory device may have been unplugged.");
                }
            }
        }

        static void LoadGameState()
        {
			if (myGameState.Device != null)
			{
				// Resetting first means any level missing from the file keeps its default state.
				Core.Level.ResetAllLevelStates();
				StorageContainer container = null;
				BinaryReader stateFile = null;

				try
				{
					container = myGameState.Device.OpenContainer("FTD");
					string filePath = Path.Combine(container.Path, "gamestate.sav");
					if (File.Exists(filePath))
					{
						stateFile = new BinaryReader(File.Open(filePath, FileMode.Open));

						// A file of 20 bytes or less is skipped, leaving the levels reset and the
						// options unchanged.
						if (stateFile.BaseStream.Length > 20)
						{
							if (stateFile.ReadString() == _fileHeaderMarker)
							{
								int numLevels = stateFile.ReadInt32();
								int index;

								for (int l = 0; l < numLevels; l++)
								{
									index = stateFile.ReadInt32();
									// The stored index is used directly, so it must lie within
									// LevelData.Levels. If it does not, the exception lands in the
									// catch, which resets all levels.
									Data.LevelData.Levels[index].Locked = stateFile.ReadBoolean();
									Data.LevelData.Levels[index].Completed = stateFile.ReadBoolean();

									//read in level time if it exists
									if (Data.LevelData.Levels[index].Completed)
									{
										Data.LevelData.Levels[index].BestTime = TimeSpan.Parse(stateFile.ReadString());
									}
								}

								myGameState.Vibration = stateFile.ReadBoolean();
								myGameState.Music = stateFile.ReadBoolean();
								myGameState.GameComplete = stateFile.ReadBoolean();

								// The option flags were already assigned before this footer check.
								if (stateFile.ReadString() != _fileFooterMarker)
								{
									Core.Level.ResetAllLevelStates();
								}
							}

						}

						stateFile.Close();
					}

					container.Dispose();

					if (myGameState.Music == false)
					{
						Core.Audio.StopMusic();
					}
                    
                    // This is also reached when the file is missing or its header does not match.
                    // Only an exception leaves it false.
                    DataLoaded = true;
				}
				catch
				{
					// A file that failed to read is closed too, or it would stay open and stop every
					// save; so is its container.
					if (stateFile != null)
						stateFile.Close();
					if (container != null)
						container.Dispose();
					Core.Level.ResetAllLevelStates();
					Core.SystemState.ShowMessage("Error", "Failed to load your game settings. Your memory device may have been unplugged.");
				}
			}
        }

        public static void SetupStorageDevice(bool saveMode, bool forceOpen)
        {
            //if there is no device then we need to setup the callback and do this later!
            if (StorageCallbackRunning == false)
            {
                bool showSelector = false;

                // forceOpen always shows the selector. Otherwise the selector appears only when
                // there is no device or the device is disconnected.
                if (forceOpen == true)
                {
                    showSelector = true;
                }
                else
                {
                    if (saveMode == false && DataLoaded == true)
                    {
                        return;
                    }

                    if (myGameState.Device == null || myGameState.Device.IsConnected == false)
                    {
                        showSelector = true;
                    }
                }


                if (showSelector == true)
                {
                    // myGameState is the object passed as the async state, so the callback reads
                    // this flag to choose between save and load.
                    myGameState.SaveMode = saveMode;
                    // While this is true, every new call to SetupStorageDevice returns without
                    // doing anything.
                    StorageCallbackRunning = true;
                    Guide.BeginShowStorageDeviceSelector(new AsyncCallback(StorageCompletedCallback), myGameState);
                }
                else
                {
                    if (saveMode == true)
                    {
                        SaveGameState();
                    }
                    else
                    {
                        LoadGameState();
                    }
                }
            }
        }

        static void StorageCompletedCallback(IAsyncResult result)
        {
            GameSettings tempSettings = (GameSettings)result.AsyncState;
            // The async state is myGameState itself, so setting Device here also sets the device
            // that SaveGameState and LoadGameState read.
            tempSettings.Device = Guide.EndShowStorageDeviceSelector(result);

            if (tempSettings.Device == null)
            {
                Core.SystemState.ShowMessage("Storage Warning", "If you do not choose a storage device saving will be disabled.");
            }
            else
            {
                if (tempSettings.SaveMode == true)
                {
                    SaveGameState();
                }
                else
                {
                    LoadGameState();
                }
            }

            // The flag is cleared only after the save or load finishes, so later requests cannot
            // overlap it.
            StorageCallbackRunning = false;
        }
    }
}
