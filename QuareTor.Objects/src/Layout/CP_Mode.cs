/*
 * Mode values: 0 for use_AACS, and 0x80, a byte's top bit, for for_evaluation.
 */
namespace QuareTor.Objects.Layout
{
	public enum CP_Mode
	{
		use_AACS = 0,
		for_evaluation = 0x80
    }
}
