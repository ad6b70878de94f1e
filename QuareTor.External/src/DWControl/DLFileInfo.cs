namespace QuareTor.External.DWControl
{
	/// <summary>
	/// Numbers of IG and DW definition files of one download request.
	/// </summary>
	public struct DLFileInfo
	{
		public uint NumOfIgFile;
		public uint NumOfDwFile;
	}
}
