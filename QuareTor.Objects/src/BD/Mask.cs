/*
 * Permission mask byte: 0x00 permitted, 0x01 prohibited.
 */
namespace QuareTor.Objects.BD
{
	public enum Mask : byte
	{
		Permitted = 0x00,
		Prohibited = 0x01
	}
}
