using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// ClipInfo data of one clip for the CLIPDescriptor XML.
	/// </summary>
	public class MuxDBClipInfo
	{
		public int clip_id;
		public ClipInfo ClipInfo;

		public MuxDBClipInfo(int clipID)
		{
			clip_id = clipID;
		}
	}
}
