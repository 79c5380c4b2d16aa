/*
 * Holds the storage device, the pending save-or-load choice, and the player's saved options.
 */
using Microsoft.Xna.Framework.Storage;

namespace FTD.Utility
{
    public class GameSettings
    {
        public StorageDevice Device;
        public bool SaveMode;
        public bool GameComplete;

        public bool Vibration = true;
        public bool Music = true;
    }
}
