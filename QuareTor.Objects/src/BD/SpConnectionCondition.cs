/*
 * Connection condition codes with the same values as ConnectionCondition.
 */
namespace QuareTor.Objects.BD
{
	public enum SpConnectionCondition : byte
	{
		NotSeamless = 0x01,
		Seamless = 0x05,
		SeamlessConcatenated = 0x06,
	}
}
