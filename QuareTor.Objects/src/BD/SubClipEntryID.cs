/*
 * Only 0xFFFF is named, meaning no sub-clip entry.
 */
namespace QuareTor.Objects.BD
{
	public enum SubClipEntryID : ushort
	{
		NoEntried = 0xFFFF
	}
}
