using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// TPExtraHeader data of one clip for the CLIPDescriptor XML.
	/// </summary>
	public class MuxCLPITPExtraHeader
	{
		public int clip_id;
		public TPExtraHeader tpExtraHeader;

		public MuxCLPITPExtraHeader(int clipID)
		{
			clip_id = clipID;
		}
	}
}
