/*
 * Runs the whole game loop as an XNA Game. The constructor fixes a 1280×720 back buffer and
 * registers the gamer services component. LoadContent fills the static texture, font and XACT
 * audio slots that the other game classes read, then starts the studio logo screen. One state
 * value in SystemState drives both Update and Draw, moving from the logo to the title screen, the
 * menus, level play, the editor and the end-of-level screen. End-of-level input starts wipe
 * transitions whose completion callbacks start the next level, restart the current one or return
 * to the title, unlocking and saving progress on the way and refusing chapters past the first in
 * trial mode.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FTD.Data;
using FTD.Core;
using FTD.Utility;

namespace FTD
{
    /// <summary>
    /// Owns no game objects itself; it wires content into static holders on other classes and
    /// dispatches per-frame work to them according to SystemState.GameState.
    /// </summary>
    public class Main : Game
    {
        #region Attributes

        /// <summary>
        /// Static so that the static helpers in this class, and anything else that has the class
        /// name, can reach the graphics device without holding a Main instance.
        /// </summary>
        public static GraphicsDeviceManager graphics;

        // content
        SpriteBatch spriteBatch;

        /// <summary>
        /// Drawn faint and centered near the bottom of both the title screen and the main menu; its
        /// width is measured with MainFont each frame, so it must only use characters that font's
        /// descriptor lists.
        /// </summary>
        private const string _copyrightMessage = "© 2010 Garvozo.com";

        /// <summary>
        /// Public and static so menus and overlays can draw the game logo; it is assigned in
        /// LoadContent and drawn centered at y 50 on the title and main menu screens.
        /// </summary>
        public static Texture2D FTDLogo;
        /// <summary>
        /// The studio logo texture. The logo-screen setup reads its Width to compute the slide-in
        /// target, so it has to be loaded before that screen is shown.
        /// </summary>
        public static Texture2D GarvozoLogo;

        /// <summary>
        /// Supplies the alpha of the "Press START to play" prompt. It is advanced only from Draw
        /// while the title screen is shown, so it pauses whenever another screen is up.
        /// </summary>
        Animation _pressStartAnim = new Animation(0, 255, 0, 1, 5, Animation.AnimationStyle.FlipFlop);

        /// <summary>
        /// Alpha source for the logo screen. It is replaced, not reset, when the hold timer fires,
        /// and Draw casts its CurrentFrame to a byte, so its values need to stay within 0–255.
        /// </summary>
        static Animation _garvozoLogoFader;
        /// <summary>
        /// Horizontal position source for the logo; Draw uses its CurrentFrame as the x coordinate
        /// while y stays at 200.
        /// </summary>
        static Animation _garvozoLogoSlideIn;
        /// <summary>
        /// Kept in a field while the logo screen runs; its callback swaps the fader for a
        /// fading-out one.
        /// </summary>
        static GameTimer _holdTimer;

        /// <summary>
        /// While above zero, each Update skips all timers and state logic for one frame and counts
        /// down by one; at zero, the normal logic runs every frame.
        /// </summary>
        int SlowMo = 0;

        #endregion

        #region Init/Load/Unload Code

        /// <summary>
        /// Runs before the graphics device exists, so it only records preferences and registers
        /// components; device-dependent work waits for LoadContent.
        /// </summary>
        public Main()
        {
            // Creating the manager with this game instance attaches it to the game; the device it
            // manages is created later in the framework's startup.
            graphics = new GraphicsDeviceManager(this);
            // The preferred size is a request to the device manager; the background region in
            // LoadContent is taken from the actual viewport rather than these constants.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            // All the Content.Load paths below, such as "Tiles\\Bomb", are relative to this
            // folder.
            Content.RootDirectory = "Content";

            // initialize this way so if it's read before initialize the right data is in there
            // if you use any more use ScreenResolution, ScreenCenterpoint and ScreenRegion from graphics helper.
            GraphicsHelper.ScreenWidth = 1280;
            // These constants must match the preferred back buffer size above, because the logo
            // slide, logo centering and title-screen particle spawning all compute positions from
            // GraphicsHelper rather than from the device.
            GraphicsHelper.ScreenHeight = 720;

            // add game services gamerservices to its new home.
            SystemState.GamerServices = new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this);
            // Added to Components so that base.Update and base.Draw drive it each frame; the
            // reference is also stored in SystemState for code elsewhere that needs it.
            Components.Add(SystemState.GamerServices);
        }

        /// <summary>
        /// Adds nothing of its own; the override only passes through to the base implementation.
        /// </summary>
        protected override void Initialize()       
        {
            // In XNA the base call initializes the registered components, including the gamer
            // services one, and then calls LoadContent, so all content below is loaded from here.
            base.Initialize();
        }

        /// <summary>
        /// Order matters here: tile textures must be in place before the exploded tile sets are
        /// built, overlay fonts and images before Overlay.Init, and everything before the logo
        /// screen starts at the end.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(graphics.GraphicsDevice);

            // setup the game state
            Menus.Init();
            // Input is created before any screen can poll it; Update calls Input.Update on every
            // frame, including the logo frames.
            Input.Create();
            // Both logos are loaded before ShowGarvozoLogo runs at the end of this method,
            // because that method reads the studio logo's Width.
            FTDLogo = Content.Load<Texture2D>("Backgrounds\\logo");
            GarvozoLogo = Content.Load<Texture2D>("Backgrounds\\garvozo logo");

            // setup the background
            Background.Gradient = Content.Load<Texture2D>("Backgrounds\\gradient");
            // Covers the full viewport; the title and main menu draw the gradient stretched into
            // this rectangle.
            Background.BackgroundRegion = new Rectangle(0, 0, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            // Slot 1 is the texture the title screen spawns as background particles every update.
            Background.ShapeTextures[0] = Content.Load<Texture2D>("Backgrounds\\shape1");
            Background.ShapeTextures[1] = Content.Load<Texture2D>("Backgrounds\\shock wave");

            // setup director and tile graphics -- load all textures at once
            Director.MasterTextures[0] = Content.Load<Texture2D>("Player\\director");
            // Each class keeps its own static MasterTextures array, so these assignments only fill
            // slots that the classes index later by tile or object kind.
            Director.MasterTextures[1] = Content.Load<Texture2D>("Player\\stopper");
            Tile.MasterTextures[0] = Content.Load<Texture2D>("Tiles\\Block Blue");
            Tile.MasterTextures[1] = Content.Load<Texture2D>("Tiles\\Block Orange");
            Tile.MasterTextures[2] = Content.Load<Texture2D>("Tiles\\Bomb");
            Tile.MasterTextures[3] = Content.Load<Texture2D>("Tiles\\Bomb lit");
            Tile.MasterTextures[4] = Content.Load<Texture2D>("Tiles\\Block Magma");
            // Slots are filled by index, not in order: 7 is assigned before 5 and 6, which makes
            // no difference because every slot 0–8 is set before the exploded sets are built.
            Tile.MasterTextures[7] = Content.Load<Texture2D>("Tiles\\Block Glass");
            Tile.MasterTextures[5] = Content.Load<Texture2D>("Dronx\\Dronx Random");
            Tile.MasterTextures[6] = Content.Load<Texture2D>("Dronx\\Dronx Linear");
            Tile.MasterTextures[8] = Content.Load<Texture2D>("Tiles\\Attractor");
            // The bolt texture is held separately from the indexed tile textures.
            Tile.BoltTexture = Content.Load<Texture2D>("Tiles\\bolt");

            // must be executed after all tile images are assigned
            Tile.CreateAllExplodedTileSets();

            // setup player graphics
            Player.MasterTextures[0] = Content.Load<Texture2D>("Player\\cursor");
            // Slot 0 and slot 1 of the player's textures are set here; code elsewhere indexes
            // them.
            Player.MasterTextures[1] = Content.Load<Texture2D>("Player\\target");

            // setup tile emitter graphics
            TileEmitter.MasterTextures[0] = Content.Load<Texture2D>("Tiles\\Emitter Stock Panel");

            // setup overlay graphics
            Overlay.MainFont = new BitmapFont(
                "<?xml version='1.0' encoding='UTF-8' ?>\r\n" +
                "<font base='17' height='21'>\r\n" +
                "<bitmaps>\r\n" +
                "<bitmap id='0' name='mainfont-0.png' size='256x256' />\r\n" +
                "</bitmaps>\r\n" +
                "<glyphs>\r\n" +
                "<glyph ch=' ' code='0020' bm='0' origin='0,0' size='0x0' aw='12' lsb='0' />\r\n" +
                "<glyph ch='!' code='0021' bm='0' origin='0,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='&quot;' code='0022' bm='0' origin='13,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='#' code='0023' bm='0' origin='26,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='$' code='0024' bm='0' origin='39,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='%' code='0025' bm='0' origin='52,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='&amp;' code='0026' bm='0' origin='65,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='&#39;' code='0027' bm='0' origin='78,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='(' code='0028' bm='0' origin='91,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch=')' code='0029' bm='0' origin='104,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='*' code='002a' bm='0' origin='117,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='+' code='002b' bm='0' origin='130,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch=',' code='002c' bm='0' origin='143,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='-' code='002d' bm='0' origin='156,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='.' code='002e' bm='0' origin='169,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='/' code='002f' bm='0' origin='182,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='0' code='0030' bm='0' origin='195,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='1' code='0031' bm='0' origin='208,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='2' code='0032' bm='0' origin='221,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='3' code='0033' bm='0' origin='234,0' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='4' code='0034' bm='0' origin='0,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='5' code='0035' bm='0' origin='13,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='6' code='0036' bm='0' origin='26,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='7' code='0037' bm='0' origin='39,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='8' code='0038' bm='0' origin='52,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='9' code='0039' bm='0' origin='65,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch=':' code='003a' bm='0' origin='78,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch=';' code='003b' bm='0' origin='91,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='&lt;' code='003c' bm='0' origin='104,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='=' code='003d' bm='0' origin='117,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='&gt;' code='003e' bm='0' origin='130,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='?' code='003f' bm='0' origin='143,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='@' code='0040' bm='0' origin='156,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='A' code='0041' bm='0' origin='169,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='B' code='0042' bm='0' origin='182,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='C' code='0043' bm='0' origin='195,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='D' code='0044' bm='0' origin='208,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='E' code='0045' bm='0' origin='221,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='F' code='0046' bm='0' origin='234,21' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='G' code='0047' bm='0' origin='0,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='H' code='0048' bm='0' origin='13,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='I' code='0049' bm='0' origin='26,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='J' code='004a' bm='0' origin='39,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='K' code='004b' bm='0' origin='52,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='L' code='004c' bm='0' origin='65,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='M' code='004d' bm='0' origin='78,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='N' code='004e' bm='0' origin='91,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='O' code='004f' bm='0' origin='104,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='P' code='0050' bm='0' origin='117,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Q' code='0051' bm='0' origin='130,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='R' code='0052' bm='0' origin='143,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='S' code='0053' bm='0' origin='156,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='T' code='0054' bm='0' origin='169,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='U' code='0055' bm='0' origin='182,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='V' code='0056' bm='0' origin='195,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='W' code='0057' bm='0' origin='208,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='X' code='0058' bm='0' origin='221,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Y' code='0059' bm='0' origin='234,42' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Z' code='005a' bm='0' origin='0,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='[' code='005b' bm='0' origin='13,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='\\' code='005c' bm='0' origin='26,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch=']' code='005d' bm='0' origin='39,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='^' code='005e' bm='0' origin='52,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='_' code='005f' bm='0' origin='65,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='`' code='0060' bm='0' origin='78,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='a' code='0061' bm='0' origin='91,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='b' code='0062' bm='0' origin='104,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='c' code='0063' bm='0' origin='117,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='d' code='0064' bm='0' origin='130,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='e' code='0065' bm='0' origin='143,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='f' code='0066' bm='0' origin='156,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='g' code='0067' bm='0' origin='169,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='h' code='0068' bm='0' origin='182,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='i' code='0069' bm='0' origin='195,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='j' code='006a' bm='0' origin='208,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='k' code='006b' bm='0' origin='221,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='l' code='006c' bm='0' origin='234,63' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='m' code='006d' bm='0' origin='0,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='n' code='006e' bm='0' origin='13,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='o' code='006f' bm='0' origin='26,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='p' code='0070' bm='0' origin='39,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='q' code='0071' bm='0' origin='52,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='r' code='0072' bm='0' origin='65,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='s' code='0073' bm='0' origin='78,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='t' code='0074' bm='0' origin='91,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='u' code='0075' bm='0' origin='104,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='v' code='0076' bm='0' origin='117,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='w' code='0077' bm='0' origin='130,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='x' code='0078' bm='0' origin='143,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='y' code='0079' bm='0' origin='156,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='z' code='007a' bm='0' origin='169,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='{' code='007b' bm='0' origin='182,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='|' code='007c' bm='0' origin='195,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='}' code='007d' bm='0' origin='208,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='~' code='007e' bm='0' origin='221,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='\u00A0' code='00a0' bm='0' origin='234,84' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='¡' code='00a1' bm='0' origin='0,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='¢' code='00a2' bm='0' origin='13,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='£' code='00a3' bm='0' origin='26,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='¤' code='00a4' bm='0' origin='39,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='¥' code='00a5' bm='0' origin='52,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='¦' code='00a6' bm='0' origin='65,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='§' code='00a7' bm='0' origin='78,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='¨' code='00a8' bm='0' origin='91,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='©' code='00a9' bm='0' origin='104,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ª' code='00aa' bm='0' origin='117,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='«' code='00ab' bm='0' origin='130,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='¬' code='00ac' bm='0' origin='143,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='\u00AD' code='00ad' bm='0' origin='156,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='®' code='00ae' bm='0' origin='169,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='¯' code='00af' bm='0' origin='182,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='°' code='00b0' bm='0' origin='195,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='±' code='00b1' bm='0' origin='208,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='²' code='00b2' bm='0' origin='221,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='³' code='00b3' bm='0' origin='234,105' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='´' code='00b4' bm='0' origin='0,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='µ' code='00b5' bm='0' origin='13,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='¶' code='00b6' bm='0' origin='26,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='·' code='00b7' bm='0' origin='39,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='¸' code='00b8' bm='0' origin='52,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='¹' code='00b9' bm='0' origin='65,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='º' code='00ba' bm='0' origin='78,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='»' code='00bb' bm='0' origin='91,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='¼' code='00bc' bm='0' origin='104,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='½' code='00bd' bm='0' origin='117,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='¾' code='00be' bm='0' origin='130,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='¿' code='00bf' bm='0' origin='143,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='À' code='00c0' bm='0' origin='156,126' size='19x20' aw='16' lsb='0' />\r\n" +
                "<glyph ch='Á' code='00c1' bm='0' origin='175,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Â' code='00c2' bm='0' origin='188,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ã' code='00c3' bm='0' origin='201,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ä' code='00c4' bm='0' origin='214,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Å' code='00c5' bm='0' origin='227,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Æ' code='00c6' bm='0' origin='240,126' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ç' code='00c7' bm='0' origin='0,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='È' code='00c8' bm='0' origin='13,147' size='19x20' aw='16' lsb='0' />\r\n" +
                "<glyph ch='É' code='00c9' bm='0' origin='32,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ê' code='00ca' bm='0' origin='45,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ë' code='00cb' bm='0' origin='58,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ì' code='00cc' bm='0' origin='71,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Í' code='00cd' bm='0' origin='84,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Î' code='00ce' bm='0' origin='97,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ï' code='00cf' bm='0' origin='110,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ð' code='00d0' bm='0' origin='123,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ñ' code='00d1' bm='0' origin='136,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ò' code='00d2' bm='0' origin='149,147' size='19x20' aw='16' lsb='0' />\r\n" +
                "<glyph ch='Ó' code='00d3' bm='0' origin='168,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ô' code='00d4' bm='0' origin='181,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Õ' code='00d5' bm='0' origin='194,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ö' code='00d6' bm='0' origin='207,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='×' code='00d7' bm='0' origin='220,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ø' code='00d8' bm='0' origin='233,147' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ù' code='00d9' bm='0' origin='0,168' size='19x20' aw='16' lsb='0' />\r\n" +
                "<glyph ch='Ú' code='00da' bm='0' origin='19,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Û' code='00db' bm='0' origin='32,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ü' code='00dc' bm='0' origin='45,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Ý' code='00dd' bm='0' origin='58,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Þ' code='00de' bm='0' origin='71,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ß' code='00df' bm='0' origin='84,168' size='19x20' aw='16' lsb='0' />\r\n" +
                "<glyph ch='à' code='00e0' bm='0' origin='103,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='á' code='00e1' bm='0' origin='116,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='â' code='00e2' bm='0' origin='129,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ã' code='00e3' bm='0' origin='142,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ä' code='00e4' bm='0' origin='155,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='å' code='00e5' bm='0' origin='168,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='æ' code='00e6' bm='0' origin='181,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ç' code='00e7' bm='0' origin='194,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='è' code='00e8' bm='0' origin='207,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='é' code='00e9' bm='0' origin='220,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ê' code='00ea' bm='0' origin='233,168' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ë' code='00eb' bm='0' origin='0,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ì' code='00ec' bm='0' origin='13,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='í' code='00ed' bm='0' origin='26,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='î' code='00ee' bm='0' origin='39,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ï' code='00ef' bm='0' origin='52,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ð' code='00f0' bm='0' origin='65,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ñ' code='00f1' bm='0' origin='78,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ò' code='00f2' bm='0' origin='91,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ó' code='00f3' bm='0' origin='104,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ô' code='00f4' bm='0' origin='117,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='õ' code='00f5' bm='0' origin='130,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ö' code='00f6' bm='0' origin='143,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='÷' code='00f7' bm='0' origin='156,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ø' code='00f8' bm='0' origin='169,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ù' code='00f9' bm='0' origin='182,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ú' code='00fa' bm='0' origin='195,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='û' code='00fb' bm='0' origin='208,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ü' code='00fc' bm='0' origin='221,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ý' code='00fd' bm='0' origin='234,189' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='þ' code='00fe' bm='0' origin='0,210' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='ÿ' code='00ff' bm='0' origin='13,210' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='Œ' code='0152' bm='0' origin='26,210' size='13x21' aw='12' lsb='0' />\r\n" +
                "<glyph ch='œ' code='0153' bm='0' origin='39,210' size='13x21' aw='12' lsb='0' />\r\n" +
                "</glyphs>\r\n" +
                "</font>\r\n");
            // The font is built from the inline XML descriptor, which lists for each glyph its
            // character, code, bitmap index, origin and size in the sheet, advance width and left
            // bearing. Reset then binds the device and the sheet texture loaded through Content,
            // so the image name inside the descriptor is not used to load anything here.
            Overlay.MainFont.Reset(graphics.GraphicsDevice, Content.Load<Texture2D>("Fonts\\mainfont"));
            // This descriptor covers only the printable ASCII range, unlike MainFont which also
            // lists accented Latin letters.
            Overlay.MainFontLarge = new BitmapFont(
                "<?xml version='1.0' encoding='UTF-8' ?>\r\n" +
                "<font base='23' height='29'>\r\n" +
                "<bitmaps>\r\n" +
                "<bitmap id='0' name='mainfont-large-0.png' size='256x256' />\r\n" +
                "</bitmaps>\r\n" +
                "<glyphs>\r\n" +
                "<glyph ch=' ' code='0020' bm='0' origin='0,0' size='0x0' aw='17' lsb='0' />\r\n" +
                "<glyph ch='!' code='0021' bm='0' origin='0,0' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='&quot;' code='0022' bm='0' origin='18,0' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='#' code='0023' bm='0' origin='36,0' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='$' code='0024' bm='0' origin='54,0' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='%' code='0025' bm='0' origin='72,0' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='&amp;' code='0026' bm='0' origin='90,0' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='&#39;' code='0027' bm='0' origin='108,0' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='(' code='0028' bm='0' origin='126,0' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch=')' code='0029' bm='0' origin='144,0' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='*' code='002a' bm='0' origin='162,0' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='+' code='002b' bm='0' origin='180,0' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch=',' code='002c' bm='0' origin='198,0' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='-' code='002d' bm='0' origin='216,0' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='.' code='002e' bm='0' origin='234,0' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='/' code='002f' bm='0' origin='0,29' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='0' code='0030' bm='0' origin='18,29' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='1' code='0031' bm='0' origin='36,29' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='2' code='0032' bm='0' origin='54,29' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='3' code='0033' bm='0' origin='72,29' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='4' code='0034' bm='0' origin='90,29' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='5' code='0035' bm='0' origin='108,29' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='6' code='0036' bm='0' origin='126,29' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='7' code='0037' bm='0' origin='144,29' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='8' code='0038' bm='0' origin='162,29' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='9' code='0039' bm='0' origin='180,29' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch=':' code='003a' bm='0' origin='198,29' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch=';' code='003b' bm='0' origin='216,29' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='&lt;' code='003c' bm='0' origin='234,29' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='=' code='003d' bm='0' origin='0,58' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='&gt;' code='003e' bm='0' origin='18,58' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='?' code='003f' bm='0' origin='36,58' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='@' code='0040' bm='0' origin='54,58' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='A' code='0041' bm='0' origin='72,58' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='B' code='0042' bm='0' origin='90,58' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='C' code='0043' bm='0' origin='108,58' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='D' code='0044' bm='0' origin='126,58' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='E' code='0045' bm='0' origin='144,58' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='F' code='0046' bm='0' origin='162,58' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='G' code='0047' bm='0' origin='180,58' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='H' code='0048' bm='0' origin='198,58' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='I' code='0049' bm='0' origin='216,58' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='J' code='004a' bm='0' origin='234,58' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='K' code='004b' bm='0' origin='0,87' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='L' code='004c' bm='0' origin='18,87' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='M' code='004d' bm='0' origin='36,87' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='N' code='004e' bm='0' origin='54,87' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='O' code='004f' bm='0' origin='72,87' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='P' code='0050' bm='0' origin='90,87' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='Q' code='0051' bm='0' origin='108,87' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='R' code='0052' bm='0' origin='126,87' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='S' code='0053' bm='0' origin='144,87' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='T' code='0054' bm='0' origin='162,87' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='U' code='0055' bm='0' origin='180,87' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='V' code='0056' bm='0' origin='198,87' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='W' code='0057' bm='0' origin='216,87' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='X' code='0058' bm='0' origin='234,87' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='Y' code='0059' bm='0' origin='0,116' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='Z' code='005a' bm='0' origin='18,116' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='[' code='005b' bm='0' origin='36,116' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='\\' code='005c' bm='0' origin='54,116' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch=']' code='005d' bm='0' origin='72,116' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='^' code='005e' bm='0' origin='90,116' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='_' code='005f' bm='0' origin='108,116' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='`' code='0060' bm='0' origin='126,116' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='a' code='0061' bm='0' origin='144,116' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='b' code='0062' bm='0' origin='162,116' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='c' code='0063' bm='0' origin='180,116' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='d' code='0064' bm='0' origin='198,116' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='e' code='0065' bm='0' origin='216,116' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='f' code='0066' bm='0' origin='234,116' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='g' code='0067' bm='0' origin='0,145' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='h' code='0068' bm='0' origin='18,145' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='i' code='0069' bm='0' origin='36,145' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='j' code='006a' bm='0' origin='54,145' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='k' code='006b' bm='0' origin='72,145' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='l' code='006c' bm='0' origin='90,145' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='m' code='006d' bm='0' origin='108,145' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='n' code='006e' bm='0' origin='126,145' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='o' code='006f' bm='0' origin='144,145' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='p' code='0070' bm='0' origin='162,145' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='q' code='0071' bm='0' origin='180,145' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='r' code='0072' bm='0' origin='198,145' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='s' code='0073' bm='0' origin='216,145' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='t' code='0074' bm='0' origin='234,145' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='u' code='0075' bm='0' origin='0,174' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='v' code='0076' bm='0' origin='18,174' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='w' code='0077' bm='0' origin='36,174' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='x' code='0078' bm='0' origin='54,174' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='y' code='0079' bm='0' origin='72,174' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='z' code='007a' bm='0' origin='90,174' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='{' code='007b' bm='0' origin='108,174' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='|' code='007c' bm='0' origin='126,174' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='}' code='007d' bm='0' origin='144,174' size='18x29' aw='17' lsb='0' />\r\n" +
                "<glyph ch='~' code='007e' bm='0' origin='162,174' size='18x29' aw='17' lsb='0' />\r\n" +
                "</glyphs>\r\n" +
                "</font>\r\n");
            // As with MainFont, the glyph sheet comes from the content pipeline and is paired with
            // the descriptor through Reset.
            Overlay.MainFontLarge.Reset(graphics.GraphicsDevice, Content.Load<Texture2D>("Fonts\\mainfont-large"));
            // This descriptor lists only the digits 0–9, so text drawn with MainFontSmall is
            // limited to numbers.
            Overlay.MainFontSmall = new BitmapFont(
                "<?xml version='1.0' encoding='UTF-8' ?>\r\n" +
                "<font base='13' height='16'>\r\n" +
                "<bitmaps>\r\n" +
                "<bitmap id='0' name='mainfont-small-0.png' size='256x256' />\r\n" +
                "</bitmaps>\r\n" +
                "<glyphs>\r\n" +
                "<glyph ch='0' code='0030' bm='0' origin='0,0' size='8x16' aw='8' lsb='0' />\r\n" +
                "<glyph ch='1' code='0031' bm='0' origin='8,0' size='8x16' aw='8' lsb='0' />\r\n" +
                "<glyph ch='2' code='0032' bm='0' origin='16,0' size='8x16' aw='8' lsb='0' />\r\n" +
                "<glyph ch='3' code='0033' bm='0' origin='24,0' size='8x16' aw='8' lsb='0' />\r\n" +
                "<glyph ch='4' code='0034' bm='0' origin='32,0' size='8x16' aw='8' lsb='0' />\r\n" +
                "<glyph ch='5' code='0035' bm='0' origin='40,0' size='8x16' aw='8' lsb='0' />\r\n" +
                "<glyph ch='6' code='0036' bm='0' origin='48,0' size='8x16' aw='8' lsb='0' />\r\n" +
                "<glyph ch='7' code='0037' bm='0' origin='56,0' size='8x16' aw='8' lsb='0' />\r\n" +
                "<glyph ch='8' code='0038' bm='0' origin='64,0' size='8x16' aw='8' lsb='0' />\r\n" +
                "<glyph ch='9' code='0039' bm='0' origin='72,0' size='8x16' aw='8' lsb='0' />\r\n" +
                "</glyphs>\r\n" +
                "<kernpairs>\r\n" +
                "</kernpairs>\r\n" +
                "</font>\r\n" +
                "\r\n");
            // After this call all three fonts are usable; DrawString and MeasureString on them are
            // used by Draw from the first title frame onward.
            Overlay.MainFontSmall.Reset(graphics.GraphicsDevice, Content.Load<Texture2D>("Fonts\\mainfont-small"));
            // The game time and pad overlays are plain textures that Overlay draws; they must be
            // assigned before Overlay.Init below.
            Overlay.GameTimeOverlay = Content.Load<Texture2D>("Backgrounds\\game time overlay");
            Overlay.GamePadOverlay = Content.Load<Texture2D>("Backgrounds\\360pad");
            // The three start-of-level images are stored in fixed order 0, 1, 2 and are read by
            // index.
            Overlay.StartLevelImages[0] = Content.Load<Texture2D>("Backgrounds\\ready");
            Overlay.StartLevelImages[1] = Content.Load<Texture2D>("Backgrounds\\set");
            Overlay.StartLevelImages[2] = Content.Load<Texture2D>("Backgrounds\\go");

            // Called only after every Overlay texture and font above is assigned.
            Overlay.Init();
            // Transition must be ready before the first state change, because leaving the logo
            // screen already calls Transition.WipeIn.
            Transition.Init();

            // setup audio
            Audio.AudioEng = new Microsoft.Xna.Framework.Audio.AudioEngine("Content/Audio/Sounds.xgs");
            // The wave bank and sound bank are both tied to the engine created just before, so the
            // engine has to exist first; Update calls AudioEng.Update each frame while the guide
            // is closed.
            Audio.Waves = new Microsoft.Xna.Framework.Audio.WaveBank(Audio.AudioEng, "Content/Audio/Waves.xwb");
            // The sound bank holds the cues; SetupSounds runs after it so it can look them up.
            Audio.Sounds = new Microsoft.Xna.Framework.Audio.SoundBank(Audio.AudioEng, "Content/Audio/Sounds.xsb");
            // Audio is ready before the title screen can request the menu song.
            Audio.SetupSounds();

            // when initialized the first time -- this is needed for Level usage, all of them have to be set to FALSE
            Level.ResetAllLevelStates();

            // display the logo screen, which leads to the title screen
            ShowGarvozoLogo();
        }

        /// <summary>
        /// Left empty; nothing is released here by this class.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        #endregion

        #region Switch Game States

        /// <summary>
        /// Used both when the logo screen ends and when the end-of-level exit transition completes;
        /// it only switches state, starts music and clears particles, while the caller starts any
        /// wipe.
        /// </summary>
        public static void ShowTitleScreen()
        {
            // Setting the state is enough to change screens, because both Update and Draw switch
            // on this value on the next frame.
            SystemState.GameState = SystemState.GameStates.TitleScreen;

            // The menu song starts only when the saved music setting is on; with it off, nothing
            // is started here.
            if (Settings.myGameState.Music)
                Audio.PlayMusic(Audio.MusicNames.MenuSong);

            // Particles left from gameplay or the logo screen are dropped, except the Foreground
            // layer, which Draw paints on top in every state and is kept across the switch.
            Particle.RemoveAllExcept(ParticleLayerType.Foreground);
        }

        public static void ShowGarvozoLogo()
        {
            // In this state Update only checks for the end of the logo sequence or a skip, and
            // Draw only paints the logo.
            SystemState.GameState = SystemState.GameStates.Copyright;

            // fade logo from 0 to 255 in 5 steps
            _garvozoLogoFader = new Animation(0, 255, 0, 1, 5, Animation.AnimationStyle.Straight);

            // slide logoj in from 350 to center of screen in 1 step
            _garvozoLogoSlideIn = new Animation(350, (GraphicsHelper.ScreenWidth - GarvozoLogo.Width) / 2, 350, 1, 1, Animation.AnimationStyle.Straight);

            // Start a hold timer to wait 5 seconds, then we start fading the logo out
            _holdTimer = GameTimer.Create(5.0f, false, (timer) => { GarvozoLogoHoldCompleted(); });
        }
        private static void GarvozoLogoHoldCompleted()
        {
            // fade logo from 255 to 0 in 5 steps
            _garvozoLogoFader = new Animation(0, 255, 255, 1, -5, Animation.AnimationStyle.Straight);
        }

        #endregion

        #region Update/Draw

        /// <summary>
        /// Order each frame is: system state, input, then, only while the guide is closed, timers,
        /// the current state's logic, audio, transitions and the base components. SlowMo above zero
        /// skips only the timers and state logic.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // SystemState is updated first so the GuideOpen and GuideJustClosed flags read below
            // reflect this frame.
            SystemState.Update(gameTime);

            // Input is refreshed before the state logic so ButtonHit and ButtonReleased below see
            // this frame's presses.
            Input.Update();

            // While the guide is open the whole block is skipped, so game timers, interpolators,
            // transitions, audio engine updates and base.Update all stop until it closes.
            if (!SystemState.GuideOpen)
            {
                // slowmost hack
                if (SlowMo == 0)
                {
                    // update game timers (useful for handling of delayed actions)
                    GameTimer.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                    // Both timers and interpolators take the elapsed seconds of this frame; they
                    // are not advanced on frames skipped by SlowMo or by an open guide.
                    Interpolator.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

                    // Each state updates only the systems it shows; for example, the editor
                    // updates Player, Tile and Particle but never Level, TileEmitter or Director.
                    switch (SystemState.GameState)
                    {
                        case SystemState.GameStates.Copyright:
                            // Leaves the logo screen once the slide position has moved past its
                            // start of 350 and the fade value is back at zero, or as soon as Start
                            // or Select is hit; the animations themselves are advanced in Draw,
                            // not here.
                            if ((_garvozoLogoSlideIn.CurrentFrame > 350 && _garvozoLogoFader.CurrentFrame == 0)
                                || Input.ButtonHit(NavButtons.Start) || Input.ButtonHit(NavButtons.Select))
                            {
                                // wipe in and show the title screen
                                Transition.WipeIn(null);
                                // The wipe is started before the state change, and
                                // Transition.Update later in this method carries it on.
                                ShowTitleScreen();
                            }
                            break;
                        // The title screen waits for Start or Select, spawns one background
                        // particle per updated frame and updates the particle system.
                        case SystemState.GameStates.TitleScreen:
                            // Both Start and Select are accepted, so the button that skipped the
                            // logo works the same way here.
                            if (Input.ButtonHit(NavButtons.Start) || Input.ButtonHit(NavButtons.Select))
                            {
                                // if we have any settings created already, they will have been loaded on startup, no need to check existance.
                                // we'll crash later if a device hasn't been selected yet though, so do it here just in case
                                Settings.SetupStorageDevice(false, false);

                                // Only after the storage call does the state move to the main
                                // menu, so the menus never run before storage has been set up.
                                SystemState.GameState = SystemState.GameStates.MainMenu;

                                // start the menu the begins with text flying in
                                Menus.ShowMenu((int)Menus.MenuNames.MainMenu);
                            }

                            // One shock-wave particle is created at a random point on the 1280×720
                            // screen on every updated frame, so the background fills gradually
                            // while the title stays up.
                            Particle.Create(Background.ShapeTextures[1], ParticleLayerType.Background,
                                new Vector2(Rand.Range(0, GraphicsHelper.ScreenWidth), Rand.Range(0, GraphicsHelper.ScreenHeight)), new Vector2(0, 0), 0f, 0f, 50f,
                                -1f, 0.20f, 0.05f);
                            // The false flag differs from the menu states, which pass true here.
                            Particle.Update((float)gameTime.ElapsedGameTime.TotalSeconds, false);

                            // Also called each frame in the main menu and end-of-level states.
                            Level.AllLevelsComplete();

                            break;
                        // Level play keeps running only while a pad is connected; losing every pad
                        // moves to the level menu at once.
                        case SystemState.GameStates.PlayingLevel:
                            // On a disconnect none of the level systems below are updated for this
                            // frame.
                            if (!Input.AnyPadConnected)
                            {
                                // The pause menu is shown together with the LevelMenu state, which
                                // Draw paints over the frozen level.
                                SystemState.GameState = SystemState.GameStates.LevelMenu;
                                Menus.ShowMenu((int)Menus.MenuNames.PauseMenu);
                            }
                            else
                            {
                                // any unusual things keeping the game from playing -- if guide opens or control pad disconnects we would want less logic
                                if (SystemState.GuideJustClosed)
                                    Level.ResetGameTimer();
                                // On the frame after the guide closes, the level timer is reset
                                // before level logic resumes, since nothing here ran while the
                                // guide was open.
                                Level.Update();
                                // Update order is level, player, emitters, tiles, directors,
                                // particles and then guide details, each with the same elapsed
                                // seconds.
                                Player.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                                TileEmitter.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                                Tile.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                                Director.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                                Particle.Update((float)gameTime.ElapsedGameTime.TotalSeconds, false);
                                // Runs last so the overlay reads the values the other systems just
                                // updated.
                                Overlay.UpdateGuideDetails();
                            }
                            break;
                        // Editing updates only the player, tiles and particles; no level timer,
                        // emitters or directors run while a level is edited.
                        case SystemState.GameStates.EditingLevel:

                            Player.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                            Tile.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                            Particle.Update((float)gameTime.ElapsedGameTime.TotalSeconds, false);

                            break;

                        // The main menu updates particles with the true flag, hands input to Menus
                        // and checks level completion each frame.
                        case SystemState.GameStates.MainMenu:

                            Particle.Update((float)gameTime.ElapsedGameTime.TotalSeconds, true);
                            // Menus receives the game instance, so menu actions can act on it.
                            Menus.Update(this);
                            Level.AllLevelsComplete();

                            break;

                        // Same as the main menu but without the completion check; this state is
                        // entered when a pad disconnects during play and is drawn over the level.
                        case SystemState.GameStates.LevelMenu:

                            Particle.Update((float)gameTime.ElapsedGameTime.TotalSeconds, true);
                            Menus.Update(this);
                            break;

                        // Waits for the end-of-level input; no gameplay systems run, only
                        // particles, so the board stays frozen under the end message.
                        case SystemState.GameStates.EndOfLevel:

                            // Particles keep animating even while a transition is running, since
                            // this call sits outside the transition check.
                            Particle.Update((float)gameTime.ElapsedGameTime.TotalSeconds, false);
                            // once no transition is running, back exits to the title screen and select goes on or retries
                            if (!Transition.TransitionInProgress)
                            {
                                
                                // Uses ButtonReleased rather than ButtonHit, so a button still
                                // held from the final moment of play does not trigger a choice
                                // until it is let go.
                                if (Input.ButtonReleased(NavButtons.Back))
                                {
                                    // Backing out after a completed level still unlocks the next
                                    // level and saves; its return value is ignored because Back
                                    // always returns to the title screen.
                                    if (Level.EndOfLevelReason == Level.EndOfLevelType.LevelComplete)
                                        UnlockNextAndSave();

                                    // start a transition from level to next level menu
                                    Audio.PlaySound(Audio.SoundNames.MenuBack);
                                    // The callback runs when the wipe-out finishes and only then
                                    // switches to the title screen, so the level stays drawn under
                                    // the wipe.
                                    Transition.WipeOut(EndOfLevelExitCompleted);
                                }
                                else if (Input.ButtonReleased(NavButtons.Select))
                                {
                                    // start a transition from level to next level
                                    if (Level.EndOfLevelReason == Level.EndOfLevelType.LevelComplete)
                                    {
                                        // onto the next level. UnlockNextAndSave returns false
                                        // after the last level, so with 20 levels and
                                        // CurrentLevel 19 Select saves and returns to the title
                                        // instead of trying to start level 20.
                                        if (UnlockNextAndSave())
                                            Transition.WipeOut(EndOfLevelNextCompleted);
                                        else
                                            Transition.WipeOut(EndOfLevelExitCompleted);
                                    }
                                    else
                                    {
                                        // retry
                                        Transition.WipeOut(EndOfLevelRetryCompleted);
                                    }

                                    // The select sound plays for every Select outcome: next level,
                                    // exit or retry.
                                    Audio.PlaySound(Audio.SoundNames.MenuSelect);
                                }
                            }
                            // Runs on every end-of-level frame, whether or not a transition is in
                            // progress.
                            Level.AllLevelsComplete();
                            break;

                    }
                }
                else
                    SlowMo--; // slowmost

                // The XACT engine is updated each frame while the guide is closed, including the
                // frames skipped by SlowMo.
                Audio.AudioEng.Update();
                // Wipes started above are advanced here; their completion callbacks then change
                // state, so a state change from a wipe lands at the end of a later frame.
                Transition.Update();
                // base.Update drives the registered components, including the gamer services one,
                // and like the lines above it only runs while the guide is closed.
                base.Update(gameTime);
            }
        }

        /// <summary>
        /// Used to unlock next level and save in one go since we want it to save in the same place.  On TRIAL,
        /// only the first chapter is unlockable. The progress is saved even when nothing is unlocked.
        /// </summary>
        private static bool UnlockNextAndSave()
        {
            // there is nothing to unlock after the last level
            bool unlock = Level.CurrentLevel + 1 < LevelData.Levels.Count;

            // on trial, if we're not attempting to unlock the only level on the first chapter, don't allow the unlock here.
            if (unlock && LevelData.Levels[Level.CurrentLevel + 1].Chapter > 0 && SystemState.TrialMode)
            {
                // For example, if level 5 is the one being unlocked and its Chapter is 1 while
                // TrialMode is set, the message is shown and false is returned, so the caller
                // exits to the title instead of starting the level; chapter 0 levels unlock
                // normally.
                SystemState.ShowMessage("Trial Limit", "The trial version only lets you play the easy chapter.\n\nBuy the full version to play all chapters.", true);
                // Nothing is unlocked on this path, so trial progress stops at the last level of
                // chapter 0; the level just won is still saved.
                unlock = false;
            }

            // The unlock is applied before the storage call so that whatever the storage setup
            // writes already includes the new level.
            if (unlock)
                Level.UnlockLevel(Level.CurrentLevel + 1);
            // Called with different arguments than the call made when leaving the title screen.
            Settings.SetupStorageDevice(true, false);
            // True tells the Select branch that the next level may be started; the Back branch
            // ignores it.
            return unlock;
        }

        /// <summary>
        /// Called when an exit transition is completed
        /// </summary>
        private static void EndOfLevelExitCompleted(IAsyncResult result)
        {
            // Clearing this flag marks that no level is in progress before the title screen takes
            // over.
            SystemState.PlayingLevel = false;
            // The wipe-in is started first so the title screen is revealed by the transition
            // rather than appearing at once.
            Transition.WipeIn(null);            // wipe back in
            ShowTitleScreen();
        }
        /// <summary>
        /// Called when a next level transition is completed
        /// </summary>
        private static void EndOfLevelNextCompleted(IAsyncResult result)
        {
            // Only reached after UnlockNextAndSave returned true, so the level index here always
            // exists and is unlocked.
            Level.StartLevel(Level.CurrentLevel + 1, false);
        }
        /// <summary>
        /// Called when a retry transition is completed
        /// </summary>
        private static void EndOfLevelRetryCompleted(IAsyncResult result)
        {
            // Reached when the level ended for any reason other than being completed.
            Level.RestartLevel();
        }

        /// <summary>
        /// Draws the layers for the current state and finishes with the guide highlight and
        /// foreground particle layers, which are painted in every state, even over the logo screen.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            switch (SystemState.GameState)
            {
                // The logo screen is black with only the studio logo; the logo's animations are
                // stepped here once per drawn frame, so its speed follows the draw rate rather
                // than elapsed time.
                case SystemState.GameStates.Copyright:
       
                    GraphicsDevice.Clear(Color.Black);

                    // Alpha blending lets the fader's CurrentFrame, used as the alpha channel,
                    // fade the logo in and out over the black clear.
                    spriteBatch.Begin(Microsoft.Xna.Framework.Graphics.SpriteBlendMode.AlphaBlend);
                    // The x position comes from the slide animation, starting at 350 and ending at
                    // (1280 − logo width) / 2; a 400-pixel-wide logo, for example, ends at x 440.
                    spriteBatch.Draw(GarvozoLogo, new Vector2(_garvozoLogoSlideIn.CurrentFrame, 200), new Color(255, 255, 255, (byte)_garvozoLogoFader.CurrentFrame));

                    spriteBatch.End();

                    // The animations advance after drawing, so each frame shows the value reached
                    // on the previous one.
                    _garvozoLogoFader.Update();
                    _garvozoLogoSlideIn.Update();

                    break;

                case SystemState.GameStates.TitleScreen:
                case SystemState.GameStates.MainMenu:

                    // The dark blue clear shows only where the gradient and particles leave gaps.
                    GraphicsDevice.Clear(Color.DarkBlue);

                    // background behind particles
                    spriteBatch.Begin(Microsoft.Xna.Framework.Graphics.SpriteBlendMode.AlphaBlend);
                    // The gradient is tinted blue and stretched over the whole background region
                    // set up in LoadContent.
                    spriteBatch.Draw(Background.Gradient, Background.BackgroundRegion, Color.Blue);
                    spriteBatch.End();

                    // Background particles, including the shock waves spawned on the title screen,
                    // sit between the gradient and the logo.
                    Particle.Draw(spriteBatch, ParticleLayerType.Background);

                    // game logo over the particles
                    spriteBatch.Begin(Microsoft.Xna.Framework.Graphics.SpriteBlendMode.AlphaBlend);
                    // Centered horizontally at y 50 with full opacity; a 600-pixel-wide logo, for
                    // example, is drawn at x 340.
                    spriteBatch.Draw(FTDLogo, new Vector2((GraphicsHelper.ScreenWidth - FTDLogo.Width) / 2, 50), new Color(255, 255, 255, 255));
                    spriteBatch.End();

                    // copyright message
                    Overlay.MainFont.DrawString((GraphicsHelper.ScreenWidth - Overlay.MainFont.MeasureString(_copyrightMessage)) / 2, GraphicsHelper.ScreenHeight - 60, new Color(255, 255, 255, 50),
                        _copyrightMessage, "");

                    // On the title screen the pulsing prompt is drawn; in the main menu the menus
                    // are drawn in its place.
                    if (SystemState.GameState == SystemState.GameStates.TitleScreen)
                    {
                        string prompt = "Press START to play";
                        // Centered at y 450 using the measured string width; for example a width
                        // of 300 gives x (1280 − 300) / 2 = 490, and the alpha comes from the
                        // flip-flop animation.
                        Overlay.MainFont.DrawString((GraphicsHelper.ScreenWidth - Overlay.MainFont.MeasureString(prompt)) / 2, 450, new Color(255, 255, 255, (byte)_pressStartAnim.CurrentFrame),
                            prompt, "");
                        // Stepped only here, so the prompt's pulse freezes whenever the title
                        // screen is not being drawn.
                        _pressStartAnim.Update();
                    }
                    else
                        Menus.DrawMenus(spriteBatch);
                    break;

                // Every other state, including any not listed, draws the full play scene, which is
                // how the level stays visible under the level menu and the end-of-level message.
                case SystemState.GameStates.PlayingLevel:
                case SystemState.GameStates.EditingLevel:
                case SystemState.GameStates.LevelMenu:
                case SystemState.GameStates.EndOfLevel:
                default:

                    // Layers are drawn back to front: background, particles under tiles, tiles,
                    // tile particles, emitters, directors, particles over tiles, player and
                    // overlay.
                    GraphicsDevice.Clear(Color.Black);
                    Background.Draw(spriteBatch);
                    Particle.Draw(spriteBatch, ParticleLayerType.Background);
                    Particle.Draw(spriteBatch, ParticleLayerType.UnderTiles);
                    Tile.Draw(spriteBatch);
                    Particle.Draw(spriteBatch, ParticleLayerType.Tiles);
                    TileEmitter.Draw(spriteBatch);
                    Director.Draw(spriteBatch);
                    Particle.Draw(spriteBatch, ParticleLayerType.OverTiles);
                    Player.Draw(spriteBatch);
                    Overlay.Draw(spriteBatch);

                    // After the scene, only the level menu and the end-of-level states add
                    // something on top; play and editing draw the scene alone.
                    switch (SystemState.GameState)
                    {
                        case SystemState.GameStates.LevelMenu:
                            // The level menu, shown for example after a pad disconnects, is drawn
                            // over the frozen level.
                            Menus.DrawMenus(spriteBatch);
                            break;
                        case SystemState.GameStates.EndOfLevel:
                            // The end-of-level message sits over the last frame of play while
                            // Update waits for Back or Select.
                            Overlay.DrawEndOfLevelMessage(spriteBatch);
                            break;
                    }

                    break;
            }

           

            // These two layers are drawn after every state's content, so guide highlights and
            // foreground particles always appear on top.
            Particle.Draw(spriteBatch, ParticleLayerType.GuideHighlight);
            // The Foreground layer is the one ShowTitleScreen keeps when it clears particles, so
            // it carries across screen changes.
            Particle.Draw(spriteBatch, ParticleLayerType.Foreground);

            // The base call draws the registered components after the game's own drawing.
            base.Draw(gameTime);
        }

        #endregion
    }
}
