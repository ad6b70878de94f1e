/*
 * Picture-in-picture scale codes 1 to 5, with 0 reserved.
 */
namespace QuareTor.Objects.BD
{
	public enum PipScaleType : byte
	{
		Reserved = 0x00,

		NoScaling = 0x01,
		HalfScaling = 0x02,
		QuarterScaling = 0x03,
		OneAndHalfScaling = 0x04,
		FullScreenScaling = 0x05
	}
}
