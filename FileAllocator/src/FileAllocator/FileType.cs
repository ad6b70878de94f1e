/*
 * Names five file kinds, numbered from zero in declaration order.
 */
namespace FileAllocator
{
	public enum FileType
	{
		FileType_m2tsifo,
		FileType_seqifo,
		FileType_cpilist,
		FileType_cpi,
		FileType_alignment,
	}
}
