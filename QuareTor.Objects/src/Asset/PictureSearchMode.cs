/*
 * Picture search modes numbered from 1; zero has no member.
 */
namespace QuareTor.Objects.Asset
{
    public enum PictureSearchMode
    {
        Mode_PTS = 1,
        Mode_PTS_Prev = 2,
        Mode_Next = 3,
        Mode_Prev = 4
    }
}
