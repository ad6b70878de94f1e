using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// UoMaskTable of one playlist (AppInfo), or of one play item of it, for the MoviePlayList XML.
	/// </summary>
	public class MuxDBUoMask
	{
		public int playList_id;
		public int playItem_id;
		public UoMaskTable uoMask;

		public MuxDBUoMask(int playListID)
		{
			playList_id = playListID;
		}

		public MuxDBUoMask(int playListID, int playItemIdx)
		{
			playList_id = playListID;
			playItem_id = playItemIdx;
		}
	}
}
