/*
 * Only 0xFFFF is named, as unknown; other ushort IDs cast in unnamed.
 */
namespace QuareTor.Objects.BD
{
	public enum StreamIdRef : ushort
	{
		Unknown = 0xFFFF
	}
}
