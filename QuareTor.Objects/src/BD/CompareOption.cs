/*
 * Compare option codes 1 to 7, with 0 reserved.
 */
namespace QuareTor.Objects.BD
{
	public enum CompareOption : byte
	{
		Reserved = 0x00,

		BC = 0x01,
		EQ = 0x02,
		NE = 0x03,
		GE = 0x04,
		GT = 0x05,
		LE = 0x06,
		LT = 0x07
	}
}
