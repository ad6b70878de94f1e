/*
 * Fixed entry IDs for disc directories and files: 0 to 14 the main tree, 15 to 21 backup copies,
 * 26 and 27 the AACS and shared areas; DefaultLocalEntryID takes 22 to 25.
 */
namespace QuareTor.Objects.Layout
{
	public enum DefaultDiscEntryID
	{
		UNKNOWN = -1,
		ROOT = 0,
		BDMV = 1,
		BDMV_INDEX_BDMV = 2,
		BDMV_MOVIEOBJECT_BDMV = 3,
		PLAYLIST = 4,
		CLIPINF = 5,
		STREAM =6,
		AUXDATA = 7,
		META = 8,
		BDJO = 9,
		JAR = 10,
		CERTIFICATES = 11,
		CERTIFICATES_ID = 12,
		CERTIFICATES_BACKUP = 13,
		CERTIFICATES_BACKUP_ID = 14,

		BACKUP = 15,
		BACKUP_INDEX_BDMV = 16,
		BACKUP_MOVIEOBJECT_BDMV = 17,
		BACKUP_PLAYLIST = 18,
		BACKUP_CLIPINF = 19,
		BACKUP_BDJO = 20,
		BACKUP_JAR = 21,

		//共用領域
		DUPLICATE=27,

		//暗号運用領域
		AACS=26
	}
}
