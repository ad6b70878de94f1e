namespace QuareTor.Database
{
	/// <summary>
	/// 領域字幕オブジェクトクラスです
	/// </summary>
	public class DbRegionSubtitle : DbAssetSubordinate
	{
		#region メンバ
		
		/// <summary>
		/// テキスト字幕情報
		/// </summary>
		protected byte[] m_textData;

		/// <summary>
		/// フィールドフラグ
		/// </summary>
		protected bool m_textDataFlg;

		#endregion

		#region メソッド

		/// <summary>
		/// The text stays null until SetTextData runs.
		/// </summary>
		public DbRegionSubtitle() : base((byte)DbDataObjectType.REGION_SUBTITLE)
		{
			//メンバの初期化
            this.m_textDataFlg = false;
		}

		/// <summary>
		/// テキスト字幕情報をセットします
		/// </summary>
		/// <param name="textData">テキスト字幕情報</param>
		public void SetTextData(byte[] textData)
		{
			// Keeps the caller's array, not a copy, so later writes to it show here. A null
			// argument still marks the field set.
			m_textData = textData;
			m_textDataFlg = true;
		}

		/// <summary>
		/// テキスト字幕情報を取得します
		/// </summary>
		/// <returns>テキスト字幕情報</returns>
		public byte[] GetTextData()
		{
			return this.m_textData;
		}

		/// <summary>
		/// テキスト字幕情報がセットされているかのフラグを取得
		/// </summary>
		/// <returns>テキスト字幕情報がセットされているかのフラグ</returns>
		public bool IsTextDataFlg()
		{
			return m_textDataFlg;
		}
		#endregion //メソッド
	}
}
