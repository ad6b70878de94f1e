namespace FileAllocator
{
	/// <summary>
	/// Values of CBaseFile.FileType: a CAllocationDirectory is created with 1, a CAllocationFile
	/// with 2.
	/// </summary>
	public class AllocationFileType
	{
		public const byte FILE_TYPE_DIR = 1;
		public const byte FILE_TYPE_FILE = 2;
	}
}
