using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// TsTypeInfoBlock data of one clip for the CLIPDescriptor XML.
	/// </summary>
	public class MuxDBTsTypeInfo
	{
		public int clip_id;
		public TsTypeInfoBlock TsTypeInfoBlock;

		public MuxDBTsTypeInfo(int clipID)
		{
			clip_id = clipID;
		}
	}
}
