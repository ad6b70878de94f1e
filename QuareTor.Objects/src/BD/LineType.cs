/*
 * Listing line kind: label is 0, command is 1.
 */
namespace QuareTor.Objects.BD
{
	public enum LineType
	{
		label = 0,
		command = 1
	}
}
