using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// ProgramSequences data of one clip for the CLIPDescriptor XML.
	/// </summary>
	public class MuxDBPrgSequences
	{
		public int clip_id;
		public ProgramSequences ProgramSequences;

		public MuxDBPrgSequences(int clipID)
		{
			clip_id = clipID;
		}
	}
}
