/*
 * Stream slots 0 to 6, with End at 7, one past the last.
 */
namespace QuareTor.Objects.BD
{
	public enum StreamType
	{
        Unknown = -1,
        Video = 0,
        PrimaryAudio = 1,
        PG_TextST = 2,
        IG = 3,
        SecondaryAudio = 4,
        SecondaryVideo = 5,
        Else = 6,
        End = 7
	}
}
