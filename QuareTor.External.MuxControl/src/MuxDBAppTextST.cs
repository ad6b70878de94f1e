using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// ApplicationTypeTextSt data of one clip for the CLIPDescriptor XML.
	/// </summary>
	public class MuxDBAppTextST
	{
		public int clip_id;
		public ApplicationTypeTextSt ApplicationTypeTextSt;

		public MuxDBAppTextST(int clipID)
		{
			clip_id = clipID;
		}
	}
}
