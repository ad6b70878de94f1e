/*
 * Local-storage entry IDs 22 to 25, filling the gap in DefaultDiscEntryID.
 */
namespace QuareTor.Objects.Layout
{
	public enum DefaultLocalEntryID
	{
		ORG_ID = 22,
		ORG_SHARE = 23,
		DISC_ID = 24,
		DISC_SHARE = 25
	}
}
