namespace QuareTor.Database
{
	/// <summary>
	/// DbUserControlStyle の概要の説明です。
	/// </summary>
	public class DbUserControlStyle : DbAssetSubordinate
	{
		#region メンバ
		/// <summary>
		/// Only the style ID has a set-flag; the four object fields use null to mean unset.
		/// </summary>
		protected byte m_userStyleId;
		protected RegionRect m_regionRect;
		protected FontSize m_fontSize;
		protected TextBoxRect m_textBoxRect;
		protected LineSpace m_lineSpace;

		protected bool m_userStyleIdFlg;
		#endregion

		#region メソッド

		/// <summary>
		/// The object fields start null, and the getters return null until their setters run.
		/// </summary>
		public DbUserControlStyle() : base((byte)DbDataObjectType.USER_CONTROL_STYLE)
		{
			this.m_userStyleIdFlg = false;
		}

		/// <summary>
		/// ユーザ定義表示情報（オブジェクト）を識別するIDを取得します
		/// </summary>
		/// <returns>ユーザ定義表示情報（オブジェクト）を識別するID</returns>
		public byte GetUserStyleId()
		{
			return this.m_userStyleId;
		}

		/// <summary>
		/// ユーザ定義表示情報（オブジェクト）を識別するIDをセットします
		/// </summary>
		/// <param name="userStyleId">ユーザ定義表示情報（オブジェクト）を識別するID</param>
		public void SetUserStyleId(byte userStyleId)
		{
			// Setting the ID marks it set even when the value is 0.
			m_userStyleId = userStyleId;
			m_userStyleIdFlg = true;
		}

		/// <summary>
		/// ユーザ定義表示情報（オブジェクト）を識別するIDがセットされているかのフラグを取得
		/// </summary>
		/// <returns>ユーザ定義表示情報（オブジェクト）を識別するIDがセットされているかのフラグ</returns>
		public bool IsUserStyleIdFlg()
		{
			return this.m_userStyleIdFlg;
		}

		/// <summary>
		/// ユーザ定義表示情報（属性）の矩形情報を取得します
		/// </summary>
		/// <returns>ユーザ定義表示情報（属性）の矩形情報</returns>
		public RegionRect GetRegionRect()
		{
			return this.m_regionRect;
		}

		/// <summary>
		/// ユーザ定義表示情報（属性）の矩形情報をセットします
		/// </summary>
		/// <param name="regionRect">ユーザ定義表示情報（属性）の矩形情報</param>
		public void SetRegionRect(RegionRect regionRect)
		{
			// Keeps the given object, not a copy.
			m_regionRect = regionRect;
		}

		/// <summary>
		/// ユーザ定義表示情報（属性）のフォントの大きさの情報を取得します
		/// </summary>
		/// <returns>ユーザ定義表示情報（属性）のフォントの大きさの情報</returns>
		public FontSize GetFontSize()
		{
			return this.m_fontSize;
		}

		/// <summary>
		/// ユーザ定義表示情報（属性）のフォントの大きさの情報をセットします
		/// </summary>
		/// <param name="fontSize">ユーザ定義表示情報（属性）のフォントの大きさの情報</param>
		public void SetFontSize(FontSize fontSize)
		{
			m_fontSize = fontSize;
		}

		/// <summary>
		/// ユーザ定義表示情報（属性）のテキストボックス矩形情報を取得します
		/// </summary>
		/// <returns>ユーザ定義表示情報（属性）のテキストボックス矩形情報</returns>
		public TextBoxRect GetTextBoxRect()
		{
			return this.m_textBoxRect;
		}

		/// <summary>
		/// ユーザ定義表示情報（属性）のテキストボックス矩形情報をセットします
		/// </summary>
		/// <param name="textBoxRect">ユーザ定義表示情報（属性）のテキストボックス矩形情報</param>
		public void SetTextBoxRect(TextBoxRect textBoxRect)
		{
			m_textBoxRect = textBoxRect;
		}

		/// <summary>
		/// ユーザ定義表示情報（属性）の行間(ピクセル単位)を取得します
		/// </summary>
		/// <returns>ユーザ定義表示情報（属性）の行間(ピクセル単位)</returns>
		public LineSpace GetLineSpace()
		{
			return this.m_lineSpace;
		}

		/// <summary>
		/// ユーザ定義表示情報（属性）の行間(ピクセル単位)をセットします
		/// </summary>
		/// <param name="lineSpace">ユーザ定義表示情報（属性）の行間(ピクセル単位)</param>
		public void SetLineSpace(LineSpace lineSpace)
		{
			m_lineSpace = lineSpace;
		}
		#endregion //メソッド
	}
}
