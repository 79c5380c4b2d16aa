/*
 * The nine button slots that Input.Create fills for each pad, in slot order. The direction slots
 * place directors during play: Y up, Select (A) down, X left, Back (B) right, the left bumper or
 * trigger a stopper, and the right bumper or trigger wipes one.
 */
namespace FTD.Core
{
    public enum NavButtons
    {
        Select = 0,
        Back = 1,
        Down = 2,
        Up = 3,
        Start = 4,
        DirUp = 5,
        DirLeft = 6,
        DirStopper = 7,
        DirWiper = 8
    }
}
