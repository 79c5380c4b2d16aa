/*
 * The game's own player slots, each bound to whichever pad joined as that player.
 */
namespace FTD.Core
{
    public enum MyPlayerIndex
    {
        One,
        Two,
        Three,
        Four
    }
}
