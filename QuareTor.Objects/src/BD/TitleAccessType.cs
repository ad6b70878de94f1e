/*
 * Title access byte; 0x01 has no member.
 */
namespace QuareTor.Objects.BD
{
	public enum TitleAccessType : byte
	{
		Permitted = 0x00,
		Prohibited_Display = 0x02,
		Prohibited_NotDisplay = 0x03
	}
}
