/*
 * Sub-group codes restart at 0x00 within each command group.
 */
namespace QuareTor.Objects.BD
{
	public enum CommandSubGroup : byte
	{
		Reserved = 0x00,

		GoTo = 0x00,
		Jump = 0x01,
		Play = 0x02,

		Set = 0x00,
		SetSystem = 0x01
	}
}
