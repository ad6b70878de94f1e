/*
 * Input signal byte: 0x00 not inverted, 0x01 inverted.
 */
namespace QuareTor.Objects.BD
{
	public enum InputSignalType : byte
	{
		Noninverted = 0x00,
		Inverted = 0x01 
	}
}
