/*
 * The layers particles are drawn in, from the back of the scene to the front.
 */
namespace FTD.Core
{
    public enum ParticleLayerType
    {
        Background,
        UnderTiles,
        Tiles,
        OverTiles,
        GuideHighlight,
        Foreground
    }
}
