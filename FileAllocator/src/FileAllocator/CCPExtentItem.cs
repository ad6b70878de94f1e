namespace FileAllocator
{
	/// <summary>
	/// One extent of a file as CUCDFile looks sectors up: BlockCount sectors from sector LSN.
	/// </summary>
	public class CCPExtentItem
	{
		public CAllocationFile	file;
		public uint				LSN;
		public uint				BlockCount;
	}
}
