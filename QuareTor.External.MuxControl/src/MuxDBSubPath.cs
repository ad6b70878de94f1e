using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// SubPath data of one playlist for the MoviePlayList XML.
	/// </summary>
	public class MuxDBSubPath
	{
		public int playList_id;
		public SubPath subPath;

		public MuxDBSubPath(int playListID)
		{
			playList_id = playListID;
		}
	}
}
