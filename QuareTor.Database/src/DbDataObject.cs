namespace QuareTor.Database
{
	/// <summary>
	/// Operation bytes of the packed delta records of AuthDBDataSet: the state of the row that a
	/// record carries.
	/// </summary>
	public class DbDataObject
	{
		/// <summary>
		/// 追加
		/// </summary>
		public const byte ADDED = 0;
		/// <summary>
		/// 削除
		/// </summary>
		public const byte DELETED = 1;
		/// <summary>
		/// 更新
		/// </summary>
		public const byte MODIFIED = 2;
		/// <summary>
		/// 未変更
		/// </summary>
		public const byte UNCHANGED = 3;
	}
}
