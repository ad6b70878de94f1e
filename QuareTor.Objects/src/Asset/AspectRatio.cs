/*
 * Aspect ratio codes: 2 to 4 name ratios, 0 and 1 are reserved, and -1 marks an unknown ratio
 * outside the coded range.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // Aspect ratio
    //-------------------------------------
    public enum AspectRatio
    {
        AspectRatio_Unknown = -1,
        AspectRatio_Reserved_0 = 0,
        AspectRatio_Reserved_1 = 1,
        AspectRatio_4_3 = 2,
        AspectRatio_16_9 = 3,
        AspectRatio_221_1 = 4
    };
}
