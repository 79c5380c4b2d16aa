/*
 * Holds the tutorial guide entries as a fixed static list. Each entry ties a level number and a
 * SecondMarker value to a header, a message, a flag for showing the controller, and a highlight
 * coordinate pair. GuideDataLevel is a plain holder whose constructor copies its arguments into
 * public fields in order. Nothing here selects or displays entries.
 */
using System.Collections.Generic;

namespace FTD.Data
{
    #region GuideData Class
    public static class GuideData
    {
        /// <summary>
        /// Level 0 entries are listed in ascending SecondMarker order, followed by one entry for
        /// level 8. Only the "MOVING AROUND" and "CHANGING DIRECTION" entries set ShowController to
        /// true.
        /// </summary>
        public static List<GuideDataLevel> Levels = new List<GuideDataLevel>
                                                        {
                                                            new GuideDataLevel(0, 1, "OBJECTS", "This is a bomb emitter. It will release a bomb block in the downward direction.", false, 512, 160),
                                                            new GuideDataLevel(0, 4, "MOVING AROUND", "Use the Left analogue stick to move your cursor around.",true,558,367),
                                                            new GuideDataLevel(0, 6, "CHANGING DIRECTION", "Use the action buttons to place directors to move blocks around. [<Y>] Up [<A>] Down [<X>] Left [<B>] Right.",true,691,367),
                                                            new GuideDataLevel(0, 8, "STEP 1", "Place a stopper here to halt a bomb for later use by pressing the Left trigger or bumper.",false,512,192),
                                                            new GuideDataLevel(0, 12, "STEP 2", "Place a right director here by pressing [<B>]",false,320,416),
                                                            new GuideDataLevel(0, 16, "STEP 3", "Place a stopper here to halt the blue tile here.",false,736,416),
                                                            new GuideDataLevel(0, 18, "STEP 4", "Place a right director here by pressing [<B>]",false,512,352),
                                                            new GuideDataLevel(0, 20, "STEP 5", "Place an up director here by pressing [<Y>]", false, 736, 352),
                                                            new GuideDataLevel(0, 24, "STEP 6", "Turn this stopper into a down director by pressing [<A>]",false,512,192),
                                                            new GuideDataLevel(0, 26, "STEP 7", "Once the bomb has blown a hole turn this into an up director by pressing [<Y>].", false, 736, 416),
                                                            new GuideDataLevel(0, 29, "DESTROY", "Once trapped use the other bomb to destroy him", false, 736, 192),
                                                            new GuideDataLevel(0, 33, "CLEAN UP", "You can remove directors by pressing the Right trigger or bumper. Try it on this director.", false, 320, 416),
                                                            new GuideDataLevel(0, 36, "MAGMA BLOCKS", "All blocks can be destroyed by bombs except for these magma ones. Remember that ;)",false,640,512),
                                                            new GuideDataLevel(8, 8, "ATTRACTORS", "These green rings are attractors. The Dronx will be drawn to them.",false,224,480)
                                                        };
    }
    #endregion

    #region GuideDataLevel class
    public class GuideDataLevel
    {
        /// <summary>
        /// LevelNo and SecondMarker together identify when an entry applies. Several level 0
        /// entries share highlight pairs, such as 512,192 and 736,416.
        /// </summary>
        public int LevelNo;
        public int SecondMarker;
        public string Header;
        /// <summary>
        /// Tokens such as [&lt;B&gt;] are stored verbatim in the text.
        /// </summary>
        public string Message;
        public bool ShowController;
        public int HighlightX;
        public int HighlightY;
        /// <summary>
        /// Argument order matches field order. The highlight pair comes last, X before Y.
        /// </summary>
        public GuideDataLevel(int levelNo, int secondMarker, string header, string message, bool showController, int highlightX, int highlightY)
        {
            LevelNo = levelNo;
            SecondMarker = secondMarker;
            Header = header;
            Message = message;
            ShowController = showController;
            HighlightX = highlightX;
            HighlightY = highlightY;
        }
    }
    #endregion
    
}
