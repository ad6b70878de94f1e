/*
 * Level codes 0 to 4, with 5 to 7 reserved.
 */
namespace QuareTor.Objects.Asset
{
	public enum Level
	{
		L0 = 0,
		L1 = 1,
		L2 = 2,
		L3 = 3,
		L4 = 4,
		Reserved1 = 5,
		Reserved2 = 6,
		Reserved3 = 7
	}
}
