/*
 * Register kind selector: GPR is 0, PSR is 1.
 */
namespace QuareTor.Objects.BD
{
	public enum RegisterType
	{
		GPR = 0x00,
		PSR = 0x01
	}
}
