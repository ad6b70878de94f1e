using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// StcSequence data of one clip for the CLIPDescriptor XML.
	/// </summary>
	public class MuxDBSTCSequence
	{
		public int clip_id;
		public StcSequence StcSequence;

		public MuxDBSTCSequence(int clipID)
		{
			clip_id = clipID;
		}
	}
}
