/*
 * Frame rate codes rising with rate from 23.97 (1) to 60 (8); 0 is reserved and -1 unknown.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // Frame rate
    //-------------------------------------
    public enum VideoFrameRate
    {
        Rate_Unknown = -1,
        Rate_Reserved_0 = 0,
        Rate_23_97 = 1,
        Rate_24_00 = 2,
        Rate_25_00 = 3,
        Rate_29_97 = 4,
        Rate_30_00 = 5,
        Rate_50_00 = 6,
        Rate_59_94 = 7,
        Rate_60_00 = 8
    };
}
