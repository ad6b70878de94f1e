/*
 * Command group codes; Reserved and Branch share 0x00.
 */
namespace QuareTor.Objects.BD
{
	public enum CommandGroup : byte
	{
		Reserved = 0x00,
		Branch = 0x00,
		Compare = 0x01,
		Set = 0x02
	}
}
