/*
 * Picture-in-picture timeline codes 1 to 3, each naming its sync mode and the timeline it follows;
 * 0 is reserved.
 */
namespace QuareTor.Objects.BD
{
	public enum PipTimelineType : byte
	{
		Reserved = 0x00,

		SyncPip_RefToTimeline_PlayItem = 0x01,

		AsyncPip_RefToTimeline_SubPath = 0x02,	// PrimaryAudioForBrowsableSlideShow, IGMenu, OutOfMux_Sync_PiP_MoreES, OutOfMux_ASync_PiP, InMux_Sync_PiP

		AsyncPip_RefToTimeline_PlayItem = 0x03		// TextST
	}
}
