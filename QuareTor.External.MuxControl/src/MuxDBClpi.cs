using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// Clpi data of one clip for the CLIPDescriptor XML.
	/// </summary>
	public class MuxDBClpi
	{
		public int clip_id;
		public Clpi Clpi;

		public MuxDBClpi(int clipID)
		{
			clip_id = clipID;
		}
	}
}
