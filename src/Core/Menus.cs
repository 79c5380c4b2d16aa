/*
 * Drives a data-defined menu system. Init builds a fixed table of 13 menus indexed by menu ID, and
 * _currMenu picks the one that Update and DrawMenus work on each frame. Each item carries an
 * Action plus an ActionData whose meaning depends on that action: a target menu, a level index or
 * a setting ID. Update turns button presses into navigation, setting toggles, purchases or level
 * changes. Starting or leaving a level first runs Transition.WipeOut and finishes in
 * LevelStartCompleted or ExitLevelCompleted once the wipe ends. Init must run after level data is
 * loaded and before ShowMenu, Update or DrawMenus.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FTD.Data;
using FTD.Utility;

namespace FTD.Core
{
    public sealed class Menus
    {
		/// <summary>
		/// Layout in screen pixels: items start at (_menuLeftX, _menuTopY) and step down one line
		/// plus _menuSpacing. The right-hand column for times, locks and ON/OFF is drawn at
		/// _menuLeftX + _menuMaxWidth, which is x 800.
		/// </summary>
		private const int _menuSpacing = 5;
		private const int _menuBottomY = 500;
		private const int _menuLeftX = 500;
		private const int _menuMaxWidth = 300;
		private const int _menuTopY = 300;
		private const int _menuRightX = 1200;
        
        /// <summary>
        /// Help lines are drawn right-aligned at the bottom of the menu area; which one appears
        /// depends on whether a level is playing and which menu is open.
        /// </summary>
        private const string _menuHelpInGame = "[<A>] Select [<B>] Resume";
		private const string _menuHelpTopLevelMainMenu = "[<A>] Select [<B>] Close";
        private const string _menuHelpSubMenu = "[<A>] Select [<B>] Back";
        private const string _menuCreditsMenu = "[<B>] Back";

		/// <summary>
		/// Slots 0 to 12. Slots without a MenuNames entry are addressed by number: 2 to 4 hold the
		/// level lists of chapters 0 to 2, 8 is settings, 9 the quit-game confirmation and 10 the
		/// quit-level confirmation.
		/// </summary>
		private static Menu[] MenuDefs = new Menu[13];
		private static Texture2D _blackCover = null;
		private static int _currMenu = -1;
		/// <summary>
		/// Set once Yes is chosen on the quit menu; from then on each Update checks whether the
		/// storage callback has finished, and only then exits the game.
		/// </summary>
		private static bool QuitGame = false;
		/// <summary>
		/// The level chosen, from the start of its wipe-out until it starts, and -1 otherwise.
		/// </summary>
		private static int _levelToStart = -1;
        
        public enum MenuNames : int
        {
			MainMenu = 0,
			ChapterMenu = 1,
			PauseMenu = 7,
			EditorMenu = 11,
			CreditsMenu = 12,
        }
        
        public enum MenuItemActions : int
        {
			None = 0,
			Navigate = 1,
			ExitGame = 2,
			StartLevel = 3,
			LeaveMenu = 4,
			Purchase = 5,
			ExitLevel = 6,
			ChangeStorage = 7,
			ToggleSetting = 8,
            RestartLevel = 9,
            SaveAllLevels = 10,
        }
        
        public enum MenuItemDrawTypes : int
        {
			None,
			Level,
			Chapter,
			ToggleSetting,
        }
        
        /// <summary>
        /// Holds one menu's items and its current selection. SelectedItem indexes Items including
        /// hidden entries and is kept between visits, so returning to a menu restores the last
        /// choice.
        /// </summary>
        internal class Menu
        {

            public string MenuName;
            
            public MenuItem[] Items;
            
            public int SelectedItem;
            
            public void CreateItems(int itemCount)
            {
				Items = new MenuItem[itemCount];
                
				for (int i = 0; i < itemCount; i++)
                {
					Items[i] = new MenuItem();
                }
            }
            
            public int ItemCount
            {
                get
                {
                    int count = 0;
                    foreach (MenuItem item in Items)
                    {
                        if (item.Visible)
                            count++;
                    }
                    return count;
                }
            }
            
            /// <summary>
            /// Menu shown when Back is pressed. -1 means no parent; Back then closes the menu
            /// during a level, or otherwise returns to the title screen.
            /// </summary>
            public int BackMenu = -1;

        }
        
        internal class MenuItem
        {
            public string ItemName;
            public MenuItemActions Action;
            
            public MenuItemDrawTypes DrawType;
            
			/// <summary>
			/// Meaning depends on Action: the target menu ID for Navigate, an index into
			/// LevelData.Levels for StartLevel and Level drawing, and 1 (vibration) or 2 (music)
			/// for ToggleSetting. For Chapter items it is a menu ID, and subtracting 2 gives the
			/// chapter index.
			/// </summary>
			public int ActionData;
            
            /// <summary>
            /// Hidden items are skipped by drawing, by MoveMenuItem and by ItemCount, but they keep
            /// their index in Items.
            /// </summary>
            public bool Visible = true;

        }
        
        public static void Init()
        {
            // A 1280x300 strip that DrawMenus lays semi-transparently behind the menu text.
            _blackCover = GraphicsHelper.CreateSolidColourTexture(Main.graphics.GraphicsDevice,
                new Color(0, 0, 0, 255), 
                GraphicsHelper.ScreenWidth, 300);
            
            // == Main Menu ==============================
            
            MenuDefs[(int)MenuNames.MainMenu] = new Menu();
            MenuDefs[(int)MenuNames.MainMenu].MenuName = "Main Menu";
            MenuDefs[(int)MenuNames.MainMenu].CreateItems(5);
            MenuDefs[(int)MenuNames.MainMenu].Items[0].ItemName = "New Game";
            MenuDefs[(int)MenuNames.MainMenu].Items[0].Action = MenuItemActions.Navigate;
            MenuDefs[(int)MenuNames.MainMenu].Items[0].ActionData = (int)MenuNames.ChapterMenu;
            
            MenuDefs[(int)MenuNames.MainMenu].Items[1].ItemName = "Settings";
            MenuDefs[(int)MenuNames.MainMenu].Items[1].Action = MenuItemActions.Navigate;
            MenuDefs[(int)MenuNames.MainMenu].Items[1].ActionData = 8;
            
            MenuDefs[(int)MenuNames.MainMenu].Items[2].ItemName = "Credits";
            MenuDefs[(int)MenuNames.MainMenu].Items[2].Action = MenuItemActions.Navigate;
            MenuDefs[(int)MenuNames.MainMenu].Items[2].ActionData = (int)MenuNames.CreditsMenu;
            
            // Update sets this entry's visibility every frame from the trial state, so it only
            // appears while the game is a trial.
            MenuDefs[(int)MenuNames.MainMenu].Items[3].ItemName = "Unlock Full Game";
            MenuDefs[(int)MenuNames.MainMenu].Items[3].Action = MenuItemActions.Purchase;
            
			MenuDefs[(int)MenuNames.MainMenu].Items[4].ItemName = "Quit Game";
            MenuDefs[(int)MenuNames.MainMenu].Items[4].Action = MenuItemActions.Navigate;
            MenuDefs[(int)MenuNames.MainMenu].Items[4].ActionData = 9;

            // == Chapter Menu ==============================
            
            MenuDefs[(int)MenuNames.ChapterMenu] = new Menu();
            MenuDefs[(int)MenuNames.ChapterMenu].MenuName = "Chapter Select";
            MenuDefs[(int)MenuNames.ChapterMenu].BackMenu = (int)MenuNames.MainMenu;
            MenuDefs[(int)MenuNames.ChapterMenu].CreateItems(3);
            
            MenuDefs[(int)MenuNames.ChapterMenu].Items[0].ItemName = "Chapter 1 - Easy";
            MenuDefs[(int)MenuNames.ChapterMenu].Items[0].Action = MenuItemActions.Navigate;
            MenuDefs[(int)MenuNames.ChapterMenu].Items[0].ActionData = 2;
            MenuDefs[(int)MenuNames.ChapterMenu].Items[0].DrawType = MenuItemDrawTypes.Chapter;
            
            MenuDefs[(int)MenuNames.ChapterMenu].Items[1].ItemName = "Chapter 2 - Hard";
            MenuDefs[(int)MenuNames.ChapterMenu].Items[1].Action = MenuItemActions.Navigate;
            MenuDefs[(int)MenuNames.ChapterMenu].Items[1].ActionData = 3;
            MenuDefs[(int)MenuNames.ChapterMenu].Items[1].DrawType = MenuItemDrawTypes.Chapter;
            
            MenuDefs[(int)MenuNames.ChapterMenu].Items[2].ItemName = "Chapter 3 - Insane";
            MenuDefs[(int)MenuNames.ChapterMenu].Items[2].Action = MenuItemActions.Navigate;
            MenuDefs[(int)MenuNames.ChapterMenu].Items[2].ActionData = 4;
            MenuDefs[(int)MenuNames.ChapterMenu].Items[2].DrawType = MenuItemDrawTypes.Chapter;
            
            // Each chapter's level list lives at slot chapter + 2 and is sized by
            // Level.LevelsInChapter, so the loop below can fill it by position.
            MenuDefs[2] = new Menu();
            MenuDefs[2].MenuName = "Chapter 1 - Easy";
            MenuDefs[2].BackMenu = (int)MenuNames.ChapterMenu;
            MenuDefs[2].CreateItems(Level.LevelsInChapter(0));

            MenuDefs[3] = new Menu();
            MenuDefs[3].MenuName = "Chapter 2 - Hard";
            MenuDefs[3].BackMenu = (int)MenuNames.ChapterMenu;
            MenuDefs[3].CreateItems(Level.LevelsInChapter(1));

            MenuDefs[4] = new Menu();
            MenuDefs[4].MenuName = "Chapter 3 - Insane";
            MenuDefs[4].BackMenu = (int)MenuNames.ChapterMenu;
            MenuDefs[4].CreateItems(Level.LevelsInChapter(2));

            // Fills the chapter lists in level order. menuID restarts at 0 whenever the chapter
            // changes, so each chapter's levels must be consecutive in LevelData.Levels and their
            // count must match LevelsInChapter. Example: levels in chapters 0, 0, 1 become items 0
            // and 1 of slot 2 and item 0 of slot 3, with ActionData 0, 1 and 2.
            int menuID = 0;
            int currChapter = -1;
            
            for (int x = 0; x < LevelData.Levels.Count; x++)
            {
                if (LevelData.Levels[x].Chapter != currChapter)
                {
                    menuID = 0;
                    currChapter = LevelData.Levels[x].Chapter;
                }
                MenuDefs[LevelData.Levels[x].Chapter + 2].Items[menuID].ItemName = LevelData.Levels[x].Name;
                MenuDefs[LevelData.Levels[x].Chapter + 2].Items[menuID].Action = MenuItemActions.StartLevel;
                MenuDefs[LevelData.Levels[x].Chapter + 2].Items[menuID].ActionData = x;
                MenuDefs[LevelData.Levels[x].Chapter + 2].Items[menuID].DrawType = MenuItemDrawTypes.Level;
                menuID += 1;
            }
            
            // == Paused Menu ==============================
            
            MenuDefs[(int)MenuNames.PauseMenu] = new Menu();
            // No BackMenu is set, so Back on the pause menu closes it while a level is playing.
            MenuDefs[(int)MenuNames.PauseMenu].MenuName = "Paused";
            MenuDefs[(int)MenuNames.PauseMenu].CreateItems(3);
            
            MenuDefs[(int)MenuNames.PauseMenu].Items[0].ItemName = "Resume Level";
            MenuDefs[(int)MenuNames.PauseMenu].Items[0].Action = MenuItemActions.LeaveMenu;

            MenuDefs[(int)MenuNames.PauseMenu].Items[1].ItemName = "Restart Level";
            MenuDefs[(int)MenuNames.PauseMenu].Items[1].Action = MenuItemActions.RestartLevel;

            // Quit Level goes through the confirmation in slot 10, whose No returns here to slot
            // 7.
            MenuDefs[(int)MenuNames.PauseMenu].Items[2].ItemName = "Quit Level";
            MenuDefs[(int)MenuNames.PauseMenu].Items[2].Action = MenuItemActions.Navigate;
            MenuDefs[(int)MenuNames.PauseMenu].Items[2].ActionData = 10;

            // == Settings Menu ==============================
            
            MenuDefs[8] = new Menu();
            MenuDefs[8].MenuName = "Settings";
            MenuDefs[8].BackMenu = (int)MenuNames.MainMenu;
            MenuDefs[8].CreateItems(3);
            
            MenuDefs[8].Items[0].ItemName = "Change Storage Device";
            MenuDefs[8].Items[0].Action = MenuItemActions.ChangeStorage;
            
            MenuDefs[8].Items[1].ItemName = "Vibration";
            MenuDefs[8].Items[1].Action = MenuItemActions.ToggleSetting;
            // The values 1 and 2 select which setting DrawMenuItems reads and Update flips.
            MenuDefs[8].Items[1].ActionData = 1;
            MenuDefs[8].Items[1].DrawType = MenuItemDrawTypes.ToggleSetting;

            MenuDefs[8].Items[2].ItemName = "Music";
            MenuDefs[8].Items[2].Action = MenuItemActions.ToggleSetting;
            MenuDefs[8].Items[2].ActionData = 2;
            MenuDefs[8].Items[2].DrawType = MenuItemDrawTypes.ToggleSetting;

            // == Quit Menu ==============================
            
            MenuDefs[9] = new Menu();
            MenuDefs[9].MenuName = "Are you sure?";
            MenuDefs[9].BackMenu = (int)MenuNames.MainMenu;
            MenuDefs[9].CreateItems(2);
            
            // Yes starts the save-and-exit sequence; No and Back both return to the main menu.
            MenuDefs[9].Items[0].ItemName = "Yes";
            MenuDefs[9].Items[0].Action = MenuItemActions.ExitGame;
            
            MenuDefs[9].Items[1].ItemName = "No";
            MenuDefs[9].Items[1].Action = MenuItemActions.Navigate;
            MenuDefs[9].Items[1].ActionData = (int)MenuNames.MainMenu;

            // == Quit to Overall Menu ==============================
            
            MenuDefs[10] = new Menu();
            MenuDefs[10].MenuName = "Are you sure?";
            MenuDefs[10].BackMenu = (int)MenuNames.PauseMenu;
            MenuDefs[10].CreateItems(2);
            
            // Yes wipes out and returns to the title screen; No and Back return to the pause menu.
            MenuDefs[10].Items[0].ItemName = "Yes";
            MenuDefs[10].Items[0].Action = MenuItemActions.ExitLevel;
            
            MenuDefs[10].Items[1].ItemName = "No";
            MenuDefs[10].Items[1].Action = MenuItemActions.Navigate;
            MenuDefs[10].Items[1].ActionData = (int)MenuNames.PauseMenu;

            // == In-Level Map Editor ==============================
            
            MenuDefs[(int)MenuNames.EditorMenu] = new Menu();
            // Has no BackMenu, so Back follows the same rule as on the pause menu.
            MenuDefs[(int)MenuNames.EditorMenu].MenuName = "Level Edit";
            MenuDefs[(int)MenuNames.EditorMenu].CreateItems(3);
            
            MenuDefs[(int)MenuNames.EditorMenu].Items[0].ItemName = "Save All";
            MenuDefs[(int)MenuNames.EditorMenu].Items[0].Action = MenuItemActions.SaveAllLevels;

            MenuDefs[(int)MenuNames.EditorMenu].Items[1].ItemName = "Quit to Title Screen";
            MenuDefs[(int)MenuNames.EditorMenu].Items[1].Action = MenuItemActions.ExitLevel;
            
            MenuDefs[(int)MenuNames.EditorMenu].Items[2].ItemName = "Continue";
            MenuDefs[(int)MenuNames.EditorMenu].Items[2].Action = MenuItemActions.LeaveMenu;

            // == Credits Menu ==============================
            
            MenuDefs[(int)MenuNames.CreditsMenu] = new Menu();
            MenuDefs[(int)MenuNames.CreditsMenu].MenuName = "Credits";
            MenuDefs[(int)MenuNames.CreditsMenu].BackMenu = (int)MenuNames.MainMenu;
            // A single blank item with Action None keeps SelectedItem 0 valid for ShowMenu and
            // Update. Select here only plays the select sound, and DrawMenus draws the credits
            // text directly.
            MenuDefs[(int)MenuNames.CreditsMenu].CreateItems(1);
        }

        /// <summary>
        /// Switches the current menu without resetting its SelectedItem. If the remembered item is
        /// now hidden, the selection moves forward to the next visible one.
        /// </summary>
        public static void ShowMenu(int menuID)
        {
            _currMenu = menuID;

            // Test to see if the menu item that is selected actually shows up...otherwise if its not, then move to the next item
            if (!MenuDefs[_currMenu].Items[MenuDefs[_currMenu].SelectedItem].Visible)
            {
                MoveMenuItem(_currMenu, 1);
            }
        }
        
        /// <summary>
        /// Returns from the menu to the editor or to the level. In a level menu at least one player
        /// must be active to continue, so if none is, player one is forced active with
        /// Input.LastPlayer. The game timer is reset and input is told to wait for all buttons to
        /// be released.
        /// </summary>
        public static void CloseMenu()
        {
            if (SystemState.EditingLevel)
            {
                SystemState.GameState = SystemState.GameStates.EditingLevel;
            }
            else
            {

                if (SystemState.GameState == SystemState.GameStates.LevelMenu)
                {
                    // Make sure that at least one player is active to carry on
                    Player.ForceActiveCheck();
                    if (!Player.AnyPlayersActive)
                    {
                        // No one is - set to last player then
                        Player.ForcePlayerActive(MyPlayerIndex.One, Input.LastPlayer);
                    }
                }
                SystemState.GameState = SystemState.GameStates.PlayingLevel;
            }
            Level.ResetGameTimer();
            Input.AllButtonsReleaseWait();
        }
        
        public static void DrawMenus(SpriteBatch spriteBatch)
        {
            // Draw black over update area first
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            // The cover starts three large-font lines above _menuTopY, so it also sits behind the
            // menu title; alpha 200 lets the scene show faintly through.
            spriteBatch.Draw(_blackCover,
                new Vector2(0, _menuTopY - (Overlay.MainFontLarge.LineHeight * 3)),
                new Color(255, 255, 255, 200));
            spriteBatch.End();
            
			string menuHelpText = string.Empty;
            
            // The credits screen draws fixed text lines instead of menu items. Each heading is
            // followed by its entry, with an extra 15 pixels before the next heading.
            if (_currMenu == (int)MenuNames.CreditsMenu)
            {
                int y = _menuTopY - 40;
                int x = _menuLeftX - 140;
                
                // -------
                Overlay.MainFont.DrawString(x, y, 
                    new Color(255, 255, 255, 255), "Concept, level design, coding, noises");
                y += Overlay.MainFont.LineHeight + _menuSpacing;
                
                Overlay.MainFont.DrawString(x, y, 
                    new Color(255, 255, 255, 150), "Sam Rowe");
                
                y += Overlay.MainFont.LineHeight + _menuSpacing + 15;
                
                // -------
                Overlay.MainFont.DrawString(x, y, 
                    new Color(255, 255, 255, 255), "Level design");
                y += Overlay.MainFont.LineHeight + _menuSpacing;
                
                Overlay.MainFont.DrawString(x, y, 
                    new Color(255, 255, 255, 150), "Kim Rowe");

                y += Overlay.MainFont.LineHeight + _menuSpacing + 15;
                
                // -------
                Overlay.MainFont.DrawString(x, y, 
                    new Color(255, 255, 255, 255), "Music");
                y += Overlay.MainFont.LineHeight + _menuSpacing;
                
                Overlay.MainFont.DrawString(x, y, 
                    new Color(255, 255, 255, 150), "Jordan Field (ToneSmith) - http://tonesmith.example");
                y += Overlay.MainFont.LineHeight + _menuSpacing;
            
                menuHelpText = _menuCreditsMenu;
            }
            else
            {

                spriteBatch.Begin(SpriteBlendMode.Additive);
                BasicPrimitives prims = new BasicPrimitives(Main.graphics.GraphicsDevice);

                // Work our where the selected item will be so that we can draw a selection bar around it
                int selectedYPos = _menuTopY;
                for (int i = 0; i < MenuDefs[_currMenu].Items.Length; i++)
                {
                    MenuItem item = MenuDefs[_currMenu].Items[i];
                    if (item.Visible)
                    {
                        if (i == MenuDefs[_currMenu].SelectedItem)
                            break;

                        selectedYPos += Overlay.MainFont.LineHeight + _menuSpacing;
                    }
                }
                                
                int selectionBarHeight = 30;
                int lineWidth = 2;
                // The green value is 210 plus Rand.Range(0, 45), re-rolled every frame so the bar
                // flickers; it stays within a byte.
                byte g = (byte)(210 + Rand.Range(0, 45));
                // Fifteen 2-pixel, full-width lines fill the 30-pixel bar. Alpha falls by 3 per
                // pixel, from 100 on the top line to 16 on the last (y = 28), which gives a fade
                // under additive blending.
                for (int y = 0; y < selectionBarHeight; y += lineWidth)
                {
                    prims.CreateLine(new Vector2(0, selectedYPos + y), new Vector2(GraphicsHelper.ScreenWidth, selectedYPos + y));
                    prims.Thickness = lineWidth;
                    prims.Colour = new Color(0, g, 0, (100 - y*3));
                    prims.RenderLinePrimitive(spriteBatch);
                }
                
                spriteBatch.End();
                
                DrawMenuItems(spriteBatch, _currMenu);
                
                // During a level the help line offers Resume, in any menu other than slot 0 it
                // offers Back, and on the main menu it offers Close.
                if (SystemState.PlayingLevel)
                {
					menuHelpText = _menuHelpInGame;
                }
                else if (_currMenu > (int)MenuNames.MainMenu)
                {
					menuHelpText = _menuHelpSubMenu;
				}
				else
				{
					menuHelpText = _menuHelpTopLevelMainMenu;
				}
            }
            
			// Right-aligned so the text ends at x 1200, one line step above y 500.
			Overlay.MainFont.DrawString(
				_menuRightX - Overlay.MainFont.MeasureString(menuHelpText), 
				_menuBottomY - (Overlay.MainFont.LineHeight + _menuSpacing), 
				Color.White, menuHelpText);
           
        }
        
        private static void DrawMenuItems(SpriteBatch spriteBatch, int menuID)
        {
            if (menuID == -1)
            {
                return;
            }
            
            int drawX = _menuLeftX;
            int drawY = _menuTopY;
            
            // Draw menus name
            Overlay.MainFontLarge.DrawString(drawX, drawY - (Overlay.MainFontLarge.LineHeight * 2),
                Color.White, MenuDefs[menuID].MenuName.ToUpper());
            
            for (int i = 0; i < MenuDefs[menuID].Items.Length; i++)
            {
                MenuItem item = MenuDefs[menuID].Items[i];
                if (item.Visible)
                {
                    // The selected item is drawn fully opaque and the others at alpha 150; the
                    // right-column text uses the same colour.
                    Color c = i == MenuDefs[menuID].SelectedItem ? new Color(255, 255, 255, 255) : new Color(255, 255, 255, 150);
                    Overlay.MainFont.DrawString(drawX, drawY, c, item.ItemName);
                    
                    switch (item.DrawType)
                    {
                        case MenuItemDrawTypes.Level:
                            // A completed level shows its best time, and the lock is drawn only
                            // for levels never completed. Minutes is the TimeSpan component (0 to
                            // 59), not the total minutes.
                            if (LevelData.Levels[item.ActionData].Completed)
                            {
                                // Level has been completed before - show best time
                                TimeSpan ts = LevelData.Levels[item.ActionData].BestTime;
                                Overlay.MainFont.DrawString(_menuLeftX + _menuMaxWidth, drawY, c, "{0:00}m {1:00}s", ts.Minutes, ts.Seconds);
                            }
                            else if (LevelData.Levels[item.ActionData].Locked)
                            {
                                // Level is locked - draw lock instead
                                Overlay.MainFont.DrawString(_menuLeftX + _menuMaxWidth, drawY, c, "[<L>]");
                            }
                            break;

                        case MenuItemDrawTypes.Chapter:
                            // ActionData holds the chapter's menu slot, so subtracting 2 gives the
                            // chapter index; for example, slot 3 checks chapter 1.
                            if (Level.ChapterLocked(item.ActionData - 2))
                            {
                                // Chapter is locked - draw lock
                                Overlay.MainFont.DrawString(_menuLeftX + _menuMaxWidth, drawY, c, "[<L>]");
                            }
                            break;
                            
                        case MenuItemDrawTypes.ToggleSetting:
                            // Shows ON for any setting ID other than 1 or 2.
                            bool settingOn = true;
                            switch (item.ActionData)
                            {
                                case 1:
                                    settingOn = Settings.myGameState.Vibration;
                                    break;
                                case 2:
                                    settingOn = Settings.myGameState.Music;
                                    break;
                            }
                            Overlay.MainFont.DrawString(_menuLeftX + _menuMaxWidth, drawY, c, settingOn ? "ON" : "OFF");
                            break;
                    }
                    drawY += Overlay.MainFont.LineHeight + _menuSpacing;
                }
            }
        
        }
        
        /// <summary>
        /// Runs once per frame while a menu is open. It finishes a pending quit, syncs the purchase
        /// entry with the trial state, then handles at most one input, checked in the order Select,
        /// Back, Down, Up, Start. No input is handled while the wipe into a chosen level runs.
        /// </summary>
        public static void Update(Game game)
        {
            if (QuitGame)
            {
                // We've been waiting for the saving dialog to come back
                if (!Settings.StorageCallbackRunning)
                {
                    game.Exit();
                }
            }
            
            if (SystemState.TrialMode)
            {
				MenuDefs[(int)MenuNames.MainMenu].Items[3].Visible = true;
			}
			else
			{
				// This runs when the purchase entry was visible but the game is no longer a trial.
				// If that entry is selected on the main menu, the selection moves up to Credits
				// before the entry is hidden, because Select reads Items[SelectedItem] without
				// checking visibility.
				if (MenuDefs[(int)MenuNames.MainMenu].Items[3].Visible)
				{
					// Just changed over so check if the selected item it this one and if so move away from it.
					if (_currMenu == (int)MenuNames.MainMenu && MenuDefs[_currMenu].SelectedItem == 3)
					{
						MoveMenuItem(_currMenu, -1);
					}
				}
				MenuDefs[(int)MenuNames.MainMenu].Items[3].Visible = false;
			}

            if (_levelToStart > -1)
                return;
						
            if (Input.ButtonHit(NavButtons.Select))
            {
                MenuItem item = MenuDefs[_currMenu].Items[MenuDefs[_currMenu].SelectedItem];
                // Set to false only when a locked level is chosen, so TileHit plays instead of the
                // select sound.
                bool playSound = true;
                
                switch (item.Action)
                {
                    case MenuItemActions.ExitGame:
                        // Storage setup starts here, and the exit waits in the QuitGame check at
                        // the top of Update until Settings.StorageCallbackRunning turns false.
                        Settings.SetupStorageDevice(true, false);
                        QuitGame = true;
                        break;
                        
                    case MenuItemActions.Navigate:
                        ShowMenu(item.ActionData);
                        break;

                    case MenuItemActions.LeaveMenu:
                        CloseMenu();
                        break;
                        
                    case MenuItemActions.ChangeStorage:
                        Settings.SetupStorageDevice(false, true);
                        break;
                        
                    case MenuItemActions.Purchase:
                        SystemState.PurchaseGame(Input.LastPlayer);
                        break;
                        
                    case MenuItemActions.StartLevel:
                        // Chapters 2 and 3 are menu slots 3 and 4. The trial block below leaves
                        // the switch before any wipe starts, but the select sound still plays.
                        if (!LevelData.Levels[item.ActionData].Locked)
                        {
							// Check to see if its chapter 2 or 3 and if we are in trial mode
							if (_currMenu == 3 || _currMenu == 4)
							{
						        if (SystemState.TrialMode)
								{
						            // If in trial mode and the level is in chapter beyond chapter 1, don't allow and show warning
						            SystemState.ShowMessage(SystemState.TrialWarningTitle, SystemState.TrialWarningMessage, true);
						            break;
						        }
						    }
						    
                            // The level starts only after the wipe-out finishes, in
                            // LevelStartCompleted, which starts the level held here.
                            _levelToStart = item.ActionData;
                            Transition.WipeOut(LevelStartCompleted);
                        }
                        else
                        {
                            playSound = false;
                        }
                        break;

                    case MenuItemActions.RestartLevel:
						CloseMenu();
						Level.RestartLevel();
                        break;

                    case MenuItemActions.ExitLevel:
                        // Reached from both the quit-level confirmation and the editor menu; the
                        // title screen is shown in ExitLevelCompleted after the wipe.
                        Transition.WipeOut(ExitLevelCompleted);
                        break;

                    case MenuItemActions.ToggleSetting:
                        switch (item.ActionData)
                        {
                            case 1:
                                Settings.myGameState.Vibration = !Settings.myGameState.Vibration;
                                break;

                            case 2:
                                Settings.myGameState.Music = !Settings.myGameState.Music;

                                // Turning music on starts the menu song straight away; turning it
                                // off stops playback.
                                if (Settings.myGameState.Music)
                                {
									Audio.PlayMusic(Audio.MusicNames.MenuSong);
                                }
                                else
                                {
                                    Audio.StopMusic();
                                }
                                break;

                        }
                        break;

                }
                
                if (playSound)
                {
                    Audio.PlaySound(Audio.SoundNames.MenuSelect);
                }
                else
                {
                    Audio.PlaySound(Audio.SoundNames.TileHit);
                }
            }
            else if (Input.ButtonHit(NavButtons.Back))
			{
                // Back uses the parent menu when one is set. Otherwise it resumes the level, or
                // outside a level returns to the title screen without playing a sound.
                if (MenuDefs[_currMenu].BackMenu > -1)
                {
                    ShowMenu(MenuDefs[_currMenu].BackMenu);
                    Audio.PlaySound(Audio.SoundNames.MenuBack);
                }
                else
                {
					if (SystemState.PlayingLevel)
					{
						CloseMenu();
					}
					else
					{
						SystemState.GameState = SystemState.GameStates.TitleScreen;
					}
                }
            }
            else if (Input.ButtonPulsed(NavButtons.Down))
            {
                MoveMenuItem(_currMenu, 1);
                Audio.PlaySound(Audio.SoundNames.MenuNavigate);
            }
            else if (Input.ButtonPulsed(NavButtons.Up))
            {
                MoveMenuItem(_currMenu, -1);
                Audio.PlaySound(Audio.SoundNames.MenuNavigate);
            }
            else if (Input.ButtonHit(NavButtons.Start))
            {
				// Start only closes the menu while a level is playing; on other menus it does
				// nothing.
				if (SystemState.PlayingLevel)
				{
					CloseMenu();
				}
			}
		}
		
		/// <summary>
		/// Runs when the exit wipe-out ends. The menu is closed, a wipe-in with no callback
		/// uncovers the screen, both level flags are cleared and the title screen is shown.
		/// </summary>
		private static void ExitLevelCompleted(IAsyncResult result)
		{
			CloseMenu();
            Transition.WipeIn(null);
			SystemState.PlayingLevel = false;
			SystemState.EditingLevel = false;
            Main.ShowTitleScreen();
		}
		
		/// <summary>
		/// Starts the level chosen when the wipe began, whatever was pressed since. It is the
		/// item's ActionData, the global level index, and the level always starts with editing false.
		/// </summary>
		private static void LevelStartCompleted(IAsyncResult result)
		{
			CloseMenu();
            Level.StartLevel(_levelToStart, false);
            _levelToStart = -1;
		}
        
        /// <summary>
        /// Steps the selection by dir (+1 or -1), wrapping past either end and skipping hidden
        /// items. Example with 5 items and item 4 hidden: from 0 with dir -1, i wraps to 4, which
        /// is hidden, so it moves on to 3. At least one item must be visible, or the loop never
        /// ends.
        /// </summary>
        private static void MoveMenuItem(int menuID, int dir)
        {
            Menu menu = MenuDefs[menuID];
            
            // Move selection in the given direction
            int i = menu.SelectedItem;
            do
            {
                i += dir;
                if (i < 0)
                {
                    // Wrap around to the end if at the start
                    i = menu.Items.Length - 1;
                }
                else if (i >= menu.Items.Length)
                {
                    // Wrap around back to the start if at the end
                    i = 0;
                }
            }
            while (!menu.Items[i].Visible);
            menu.SelectedItem = i;
        }
    }
}
