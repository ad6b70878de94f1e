/*
 * Title playback kind codes 0 to 3.
 */
namespace QuareTor.Objects.BD
{
    public enum TitlePlaybackType : byte
    {
        MovieTitle = 0x00,
        InteractiveTitle = 0x01,
        BDJ_MovieTitle = 0x02,
        BDJ_InteractiveTitle = 0x03
    }
}
