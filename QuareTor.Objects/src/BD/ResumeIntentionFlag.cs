/*
 * Resume intention byte: 0x00 discarded, 0x01 suspended.
 */
namespace QuareTor.Objects.BD
{
	public enum ResumeIntentionFlag : byte
	{
		Discarded = 0x00,
		Suspended = 0x01
	}
}
