/*
 * BD-ROM file kinds numbered implicitly from UNKNOWN = 0, so reordering changes every later value.
 */
namespace QuareTor.Objects.Layout
{
	public enum BDROM_FILETYPE
	{
		UNKNOWN,
		INDEX,
		MOVIEOBJECT,
		PLAYLIST,
		CLIPINF,
		M2TS,
		SOUND,
		FONT,
		META,
		BDJO,
		USER,
		JAR,
		CERTIFICATES,
		AACS
	}
}
