using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// AtcDeltaEntries data of one clip for the CLIPDescriptor XML.
	/// </summary>
	public class MuxDBATCDeltaEntry
	{
		public int clip_id;
		public AtcDeltaEntries AtcDeltaEntries;

		public MuxDBATCDeltaEntry(int clipID)
		{
			clip_id = clipID;
		}
	}
}
