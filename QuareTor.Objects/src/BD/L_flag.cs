/*
 * Operand kind: register number 0x00, immediate value 0x01, both allowed 0x02.
 */
namespace QuareTor.Objects.BD
{
	public enum L_flag : byte
	{
		Reserved = 0x00,

		RegisterNumber = 0x00,
		ImmediateValue = 0x01,

		BothOK = 0x02
	}
}
