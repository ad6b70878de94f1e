using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// PlayItem data of one play item of a playlist for the MoviePlayList XML.
	/// </summary>
	public class MuxDBPlayItem
	{
		public int playList_id;
		public int playItem_id;
		public PlayItem playItem;

		public MuxDBPlayItem(int playListID, int playItemIdx)
		{
			playList_id = playListID;
			playItem_id = playItemIdx;
		}
	}
}
