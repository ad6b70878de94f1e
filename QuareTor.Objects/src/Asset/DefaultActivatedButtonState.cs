/*
 * Default activated button choice, numbered 0 to 2 in declaration order.
 */
namespace QuareTor.Objects.Asset
{
	//-------------------------------------
	// DefaultActivatedButtonState
	//-------------------------------------
	public enum DefaultActivatedButtonState
	{
		CurrentrySelectedButton = 0,
		NoButton = 1,
		ButtonID = 2
	}
}
