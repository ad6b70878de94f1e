/*
 * Mark kind codes 1 to 3, with 0 reserved.
 */
namespace QuareTor.Objects.BD
{
	public enum MarkType : byte
	{
		Reserved = 0x00,

		EntryMark = 0x01,
		LinkPoint = 0x02,
		Mark_type = 0x03
	}
}
