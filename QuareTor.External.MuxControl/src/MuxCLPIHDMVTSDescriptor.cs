using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// HdmvTSDescriptor data of one clip for the CLIPDescriptor XML.
	/// </summary>
	public class MuxCLPIHDMVTSDescriptor
	{
		public int clip_id;
		public HdmvTSDescriptor hdmvTSDescriptor;

		public MuxCLPIHDMVTSDescriptor(int clipID)
		{
			clip_id = clipID;
		}
	}
}
