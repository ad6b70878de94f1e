/*
 * Operand source: immediate value, GPR, PSR or label, numbered 0 to 3.
 */
namespace QuareTor.Objects.BD
{
	public enum NaviCmdOperandType
	{
		ImmediateValue = 0,
		GPR = 1,
		PSR = 2,
		Label = 3
	}
}
