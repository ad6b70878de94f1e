/*
 * Register attribute: no entry, global or system-only, numbered 0 to 2.
 */
namespace QuareTor.Objects.BD
{
	public enum RegisterAttri
	{
		NoEntry = 0x00,
		Global = 0x01,
		SystemOnly = 0x02
	}
}
