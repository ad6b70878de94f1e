using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// Mpls data of one playlist for the MoviePlayList XML.
	/// </summary>
	public class MuxDBMpls
	{
		public int playList_id;
		public Mpls mpls;

		public MuxDBMpls(int playListID)
		{
			playList_id = playListID;
		}
	}
}
