using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// ExtensionData of one clip for the CLIPDescriptor XML.
	/// </summary>
	public class MuxCLPIExtensionData
	{
		public int clip_id;
		public ExtensionData extensionData;

		public MuxCLPIExtensionData(int clipID)
		{
			clip_id = clipID;
		}
	}
}
