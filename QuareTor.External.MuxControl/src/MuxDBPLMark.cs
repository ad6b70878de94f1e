using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// PlMark data of one playlist for the MoviePlayList XML.
	/// </summary>
	public class MuxDBPLMark
	{
		public int playList_id;
		public PlMark plMark;

		public MuxDBPLMark(int playListID)
		{
			playList_id = playListID;
		}
	}
}
