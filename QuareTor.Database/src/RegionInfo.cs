namespace QuareTor.Database
{
	/// <summary>
	/// 領域情報を表すクラスです
	/// </summary>
	public class RegionInfo : RectBase
	{
		#region メンバ

		/// <summary>
		/// 背景色
		/// </summary>
		protected byte m_backgroundPaletteEntryIdRef;
		
		/// <summary>
		/// フィールドフラグ
		/// </summary>
		protected bool m_backgroundPaletteEntryIdRefFlg;

		#endregion

		#region メソッド

		/// <summary>
		/// The base constructor runs first and clears the four rectangle flags.
		/// </summary>
		public RegionInfo()
		{
			//メンバの初期化
			m_backgroundPaletteEntryIdRefFlg = false;
		}

		/// <summary>
		/// 背景色をセットします
		/// </summary>
		/// <param name="backgroundPaletteEntryId">背景色</param>
		public void SetBackgroundPaletteEntryIdRef(byte backgroundPaletteEntryId)
		{
			// Palette entry index as a byte, 0 to 255; no check that the entry exists.
			this.m_backgroundPaletteEntryIdRef = backgroundPaletteEntryId;
			this.m_backgroundPaletteEntryIdRefFlg = true;
		}

		/// <summary>
		/// 背景色を取得します
		/// </summary>
		/// <returns>背景色</returns>
		public byte GetBackgroundPaletteEntryIdRef()
		{
			return m_backgroundPaletteEntryIdRef;
		}

		/// <summary>
		/// 背景色がセットされているかのフラグを取得
		/// </summary>
		/// <returns>背景色がセットされているかのフラグ</returns>
		public bool IsBackgroundPaletteEntryIdRefFlg()
		{
			return this.m_backgroundPaletteEntryIdRefFlg;
		}

		#endregion //メソッド
	}
}
