using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// ExtensionData of one playlist for the MoviePlayList XML.
	/// </summary>
	public class MuxPlayListExtensionData
	{
		public int playList_id;
		public ExtensionData extensionData;

		public MuxPlayListExtensionData(int playListID)
		{
			playList_id = playListID;
		}
	}
}
