/*
 * Members carry no explicit values, so they are numbered from 0 in order: P is 0 and Sunset is 26.
 */
namespace NXTether.Model
{
    /// <summary>
    /// Exposure and scene modes of the mode dial.
    /// </summary>
    public enum UserMode
    {
        /// <summary>
        /// Inserting or reordering members shifts the number of every member after it.
        /// </summary>
        P,
        S,
        A,
        M,
        Auto,
        FlashOff,
        AutumnColors,
        BeachSnow,
        Blossom,
        Candlelight,
        Child,
        Closeup,
        ColorSketch,
        Duskdawn,
        Food,
        Highkey,
        Landscape,
        Lowkey,
        Miniature,
        NightLandscape,
        NightPortrait,
        Petportrait,
        Portrait,
        SelectColor,
        Silhouette,
        Sports,
        Sunset
    }
}
