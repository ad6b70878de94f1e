using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// StreamsInPs data of one elementary stream of a clip for the CLIPDescriptor XML.
	/// </summary>
	public class MuxDBStreamsInPs
	{
		public int clip_id;
		public StreamsInPs StreamsInPs;

		public MuxDBStreamsInPs(int clipID)
		{
			clip_id = clipID;
		}
	}
}
