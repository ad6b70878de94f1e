/*
 * Gathers the constants ProjectMngCore shares. -1 marks an unassigned ID, and ushort.MaxValue
 * marks an unset ushort value. The DB_ values are DbDataObjectType members narrowed to byte, so
 * code can compare them directly with a DB object's type code without a cast at each use site.
 */
using QuareTor.Database;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// ProjectMngCore で使う定数
	/// </summary>
	public sealed class Constants
	{
		/// <summary> 未定義のID </summary>
		public const long UNDEF_ID = -1;

		/// <summary> DBオブジェクト種別 (IDbDataObject.GetDataObjectType の値) </summary>
		public const byte DB_FOLDER = (byte)DbDataObjectType.FOLDER;
		public const byte DB_SOUND = (byte)DbDataObjectType.SOUND;
		public const byte DB_VIDEO = (byte)DbDataObjectType.VIDEO;
		public const byte DB_FONT = (byte)DbDataObjectType.FONT;
		public const byte DB_UOMASK = (byte)DbDataObjectType.UO_MASK_TABLE;
		public const byte DB_SUBTITLE = (byte)DbDataObjectType.TEXT_SUBTITLE;
		public const byte DB_PLAYLIST = (byte)DbDataObjectType.PLAYLIST;
		public const byte DB_TITLE = (byte)DbDataObjectType.TITLE;
		public const byte DB_CLIP_INFO = (byte)DbDataObjectType.CLIP_INFO;
		public const byte DB_BDJ = (byte)DbDataObjectType.BDJO;

		/// <summary> ushort 値の未設定 (ushort.MaxValue) </summary>
		public const ushort USHORT_NULL = ushort.MaxValue;
	}
}
