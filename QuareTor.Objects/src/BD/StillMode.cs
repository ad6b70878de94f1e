/*
 * Still mode byte: not still 0, finite duration 1, infinite 2.
 */
namespace QuareTor.Objects.BD
{
	//------------------------------------
	// StillMode
	//------------------------------------
	public enum StillMode : byte
	{
		NotStill			= 0x00,
		StillFinitDuration	= 0x01,
		StillInFinitDuration= 0x02
	}
}
