using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// Cpi data of one clip for the CLIPDescriptor XML.
	/// </summary>
	public class MuxDBCpi
	{
		public int clip_id;
		public Cpi Cpi;

		public MuxDBCpi(int clipID)
		{
			clip_id = clipID;
		}
	}
}
