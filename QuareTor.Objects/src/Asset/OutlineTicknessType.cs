/*
 * Outline thickness codes 1 to 3; zero has no member.
 */
namespace QuareTor.Objects.Asset
{
	public enum OutlineTicknessType : byte
	{
		Thin = 1,
		Medium = 2,
		Thick = 3
	}
}
