/*
 * Branch options restart at 0x00 in each block, so 0x01 is GoTo, JumpTitle or PlayPLatPI depending
 * on the sub-group.
 */
namespace QuareTor.Objects.BD
{
	public enum BranchOption : byte
	{
		Reserved = 0x00,
		Nop = 0x00,
		GoTo = 0x01,
		Break = 0x02,

		JumpObject = 0x00,
		JumpTitle = 0x01,
		CallObject = 0x02,
		CallTitle = 0x03,
		Resume = 0x04,

		PlayPL = 0x00,
		PlayPLatPI = 0x01,
		PlayPLatMK = 0x02,
		TerminatePL = 0x03,
		LinkPI = 0x04,
		LinkMK = 0x05
	}
}
