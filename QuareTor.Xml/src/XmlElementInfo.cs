/*
 * Declares element categories and per-element records: a name, a validity flag, a category kept as
 * a raw byte and a boxed value, plus a list pairing such records with a count.
 */
namespace QuareTor.Xml
{
	// *********************************************
	///<summary>
	/// XML エレメントの型
	///	一般、テキスト型（属性・要素）、値型(属性・要素)、リストをもつ要素
	/// 属性は，リストに出来ません
	/// </summary>
	// *********************************************
	public enum DbElemType : byte
	{
		DB_PARENT_ELEM,
		DB_TEXT_ELEM,
		DB_VALUE_ELEM,
		DB_PARENT_LIST_ELEM,
		DB_VALUE_LIST_ELEM
	}

	public struct DbElementInfo
	{
		public string		elemName;		// エレメント名
		public bool			isValidData;	// 有効なデータかどうか
		/// <summary>
		/// Held as byte, the underlying type of DbElemType, so a category can be cast in either
		/// direction.
		/// </summary>
		public byte			elemType;		// エレメントの型
		public object		elemObject;		// 参照型にキャストした値
	}

	public struct DbElementInfoList
	{
		public	DbElementInfo[]	dbElemInfo;	// エレメント情報チェック配列
		public	uint			elemNum;	// エレメント数
	}
}
