using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// MuxOption data of one clip for the CLIPDescriptor XML.
	/// </summary>
	public class MuxCLPIMuxOption
	{
		public int clip_id;
		public MuxOption muxOption;

		public MuxCLPIMuxOption(int clipID)
		{
			clip_id = clipID;
		}
	}
}
