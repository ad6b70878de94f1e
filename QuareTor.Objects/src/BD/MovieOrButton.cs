/*
 * Owner kind: movie object or button object, 0 meaning undefined.
 */
namespace QuareTor.Objects.BD
{
	public enum MovieOrButton
	{
		UnDefined = 0,
		MovieObject = 1,
		ButtonObject = 2
	};
}
