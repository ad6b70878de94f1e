/*
 * Stream entry kind codes 1 to 3, with 0 no entry.
 */
namespace QuareTor.Objects.BD
{
	public enum StreamEntryType : byte
	{
		NoEntry = 0x00,
		UsedByPlayItem = 0x01,
		UsedBySubPath = 0x02,
		UsedBySubPathInMux = 0x03
	}
}
