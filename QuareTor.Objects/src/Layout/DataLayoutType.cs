/*
 * Layout target: whole disc 0, single layers 1 and 2, local storage -1.
 */
namespace QuareTor.Objects.Layout
{
	public enum DataLayoutType : int
	{
		LocalStorage = -1,
		DiscAll = 0,
		Layer1 = 1,
		Layer2 = 2
	}
}
