/*
 * Holds game-wide state and wraps the console Guide: the current GameState, flags for playing and
 * editing a level, trial status, and queued message boxes and purchase requests. Other code only
 * queues a message or a purchase. Update, called each frame, shows it through the asynchronous
 * Guide once the Guide is no longer visible; while the Guide is visible, Update only updates the
 * gamer services component. The message box callback queues the marketplace popup for a later
 * Update, and GuideJustClosed reports the frame after the Guide closes.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;

namespace FTD.Core
{
    public sealed class SystemState
    {
        public const string TrialWarningTitle = "Trial Limit";
        public const string TrialWarningMessage = "The trial version only lets you play the easy chapter.\n\nBuy the full version to play all chapters.";
        public static GamerServicesComponent GamerServices;

        public enum GameStates : int
        {
            Bootup,
            TitleScreen,
            MainMenu,
            LevelMenu,
            PlayingLevel,
            EndOfLevel,
            EditingLevel,
            Copyright
        }
        
        public static GameStates GameState = GameStates.Bootup;
        
        /// <summary>
        /// Update sets this on every frame the Guide is visible and clears it at the end of each
        /// frame it is not, so it records whether the previous frame had the Guide open.
        /// </summary>
        private static bool _guideOpen = false;
        
        private static bool _guideJustClosed = false;

        private static bool _playingLevel = false;

        private static bool _editingLevel = false;
        
        private static string _message = null;
        private static string _messageTitle = null;
        private static bool _messageShowBuyNow = false;
        private static bool _openPurchasePopup = false;

        public static void Update(GameTime gameTime)
        {
            // Returning early keeps queued messages and purchases waiting until the Guide is gone,
            // since another Guide box cannot be opened while one is visible.
            if (Guide.IsVisible)
            {
                _guideOpen = true;
                GamerServices.Update(gameTime);
                return;
            }

            if (_message != null)
            {
                // Show message
                string[] items = null;
                int cancelIndex = 0;
                
                if (_messageShowBuyNow)
                {
                    items = new string[]{"OK", "Buy Now"};
                    // Passed as the focus-button argument, so Buy Now starts highlighted; a result
                    // index of 1 means Buy Now was chosen.
                    cancelIndex = 1;
                }
                else
                {
                    items = new string[]{"OK"};
                }
                
                Guide.BeginShowMessageBox(_messageTitle, _message, items, cancelIndex, MessageBoxIcon.Warning, confirmwarning, 0);
                _message = null;
                _messageTitle = null;
                _messageShowBuyNow = false;
            }
            else if (_openPurchasePopup)
            {
                _openPurchasePopup = false;
                PurchaseGame(Input.LastPlayer);
            }
            
            
            // Example: the Guide is visible on frame N, which sets _guideOpen. On frame N+1 it is
            // gone, so GuideJustClosed is true for that frame, and on N+2 it is false again.
            if (GuideOpen)
            {
                _guideJustClosed = true;
            }
            else
            {
                _guideJustClosed = false;
            }
            
            _guideOpen = false;
        }
        
        private static void confirmwarning(System.IAsyncResult result)
        {
            // Choosing Buy Now (index 1) only sets a flag; the marketplace opens from the next
            // Update that finds the Guide closed.
            int? ret = Guide.EndShowMessageBox(result);
            if (ret == 1 && ret != null)
            {
                _openPurchasePopup = true;
            }
        }
        
        public static void ShowMessage(string title, string message, bool showBuyNow)
        {
            // Only one message is held, so calling ShowMessage again before Update shows the box
            // overwrites the earlier message.
            _messageTitle = title;
            _message = message;
            _messageShowBuyNow = showBuyNow;
        }
        
        public static void ShowMessage(string title, string message)
        {
            ShowMessage(title, message, false);
        }
        
        /// <summary>
        /// Opens the marketplace for the given player only if that player is signed in with
        /// purchase privileges. Every failure, including any exception, is reported through the
        /// queued message box.
        /// </summary>
        public static void PurchaseGame(PlayerIndex player)
        {
            try
            {
                if (SignedInGamer.SignedInGamers[player] != null)
                {
                    if (SignedInGamer.SignedInGamers[player].Privileges.AllowPurchaseContent)
                    {
                        Guide.ShowMarketplace(player);
                    }
                    else
                    {
                        ShowMessage("Error", "Your profile doesn't allow you to purchase items.");
                    }
                }
                else
                {
                    ShowMessage("Error", "You must be signed in to be able to buy this game.");
                }
            }
            catch
            {
                ShowMessage("Error", "Failed to purchase game for unknown reason. Please try again.");
            }
        }

        public static bool TrialMode
        {
            get { return Guide.IsTrialMode; }
        }
        
        public static bool LevelStartMessageActive { get; set; }

        public static bool GuideOpen
        {
            get { return _guideOpen; }
        }
        
        public static bool GuideJustClosed
        {
            get { return _guideJustClosed; }
        }
        
        public static bool PlayingLevel
        {
            get { return _playingLevel; }
            set { _playingLevel = value; }
        }
        
        public static bool EditingLevel
        {
            get { return _editingLevel; }
            set { _editingLevel = value; }
        }
    }
}
