using QuareTor.Xml.MuxMaker;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// Output folders (M2TsDirectoryList) of one clip for the CLIPDescriptor XML.
	/// </summary>
	public class MuxDBM2TsDir
	{
		public int clip_id;
		public M2TsDirectoryList M2TsDirectoryList;

		public MuxDBM2TsDir(int clipID)
		{
			clip_id = clipID;
		}
	}
}
