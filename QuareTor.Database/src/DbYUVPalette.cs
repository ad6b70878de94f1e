namespace QuareTor.Database
{
	/// <summary>
	/// パレットのクラスです。
	/// </summary>
	public class DbYUVPalette
	{
		//メンバ変数
		protected byte m_entryId;											// パレットエントリー識別子
		/// <summary>
		/// Each component is one byte, matching one slot of the five-byte palette entry.
		/// </summary>
		protected byte m_y;													// Ｙ
		protected byte m_cr;												// Ｃｒ
		protected byte m_cb;												// Ｃｂ
		protected byte m_t;													// Ｔ
		/// <summary>
		/// Every component has its own flag, so a partly filled palette can be told apart from one
		/// whose components are really zero.
		/// </summary>
		protected bool m_entryIdFlg;										// パレットエントリー識別子フラグ
		protected bool m_yFlg;												// Ｙフラグ
		protected bool m_crFlg;												// Ｃｒフラグ
		protected bool m_cbFlg;												// Ｃｂフラグ
		protected bool m_tFlg;												// Ｔフラグ

		/// <summary>
		/// パレットのコンストラクタです。
		/// </summary>
		public DbYUVPalette()
		{
			// All flags start lowered; only the matching setter raises one, and no method here
			// lowers them again.
			this.m_entryIdFlg = false;
			this.m_yFlg = false;
			this.m_crFlg = false;
			this.m_cbFlg = false;
			this.m_tFlg = false;
		}
		#region PetteEntryId設定メソッドです。
		/// <summary>
		/// PetteEntryId設定メソッドです。
		/// </summary>
		/// <param name="entryId">PetteEntryId</param>
		public void SetEntryId(byte entryId)
		{
			// Any byte, zero included, marks the entry id as set.
			m_entryId = entryId;
			m_entryIdFlg = true;
		}
		#endregion
		#region PetteEntryId取得メソッドです。
		/// <summary>
		/// PetteEntryId取得メソッドです。
		/// </summary>
		/// <returns>PetteEntryId</returns>
		public byte GetEntryId()
		{
			return m_entryId;
		}
		#endregion
		#region PetteEntryId取得有無を返します。
		/// <summary>
		/// PetteEntryId取得有無を返します。
		/// </summary>
		/// <returns>PetteEntryId取得有無</returns>
		public bool IsEntryIdFlg()
		{
			return m_entryIdFlg;
		}
		#endregion
		#region Y設定メソッドです。
		/// <summary>
		/// Y設定メソッドです。
		/// </summary>
		/// <param name="y">Y</param>
		public void SetY(byte y)
		{
			m_y = y;
			m_yFlg = true;
		}
		#endregion
		#region Y取得メソッドです。
		/// <summary>
		/// Y取得メソッドです。
		/// </summary>
		/// <returns>Y</returns>
		public byte GetY()
		{
			return m_y;
		}
		#endregion
		#region Y取得有無をを返します。
		/// <summary>
		/// Y取得有無メソッドです。
		/// </summary>
		/// <returns>Y取得有無</returns>
		public bool IsYFlg()
		{
			return m_yFlg;
		}
		#endregion
		#region Cr設定メソッドです。
		/// <summary>
		/// Cr設定メソッドです。
		/// </summary>
		/// <param name="cr">Cr</param>
		public void SetCr(byte cr)
		{
			m_cr = cr;
			m_crFlg = true;
		}
		#endregion
		#region Cr取得メソッドです。
		/// <summary>
		/// Cr取得メソッドです。
		/// </summary>
		/// <returns>Cr</returns>
		public byte GetCr()
		{
			return m_cr;
		}
		#endregion
		#region Cr取得有無取得メソッドです。
		/// <summary>
		/// Cr取得有無取得メソッドです。
		/// </summary>
		/// <returns>Cr取得有無</returns>
		public bool IsCrFlg()
		{
			return m_crFlg;
		}
		#endregion
		#region Cb設定メソッドです。
		/// <summary>
		/// Cb設定メソッドです。
		/// </summary>
		/// <param name="cb">Cb</param>
		public void SetCb(byte cb)
		{
			m_cb = cb;
			m_cbFlg = true;
		}
		#endregion
		#region Cb取得メソッドです。
		/// <summary>
		/// Cb取得メソッドです。
		/// </summary>
		/// <returns>Cb</returns>
		public byte GetCb()
		{
			return m_cb;
		}
		#endregion
		#region Cb取得有無取得メソッドです。
		/// <summary>
		/// Cb取得有無取得メソッドです。
		/// </summary>
		/// <returns>Cb取得有無</returns>
		public bool IsCbFlg()
		{
			return m_cbFlg;
		}
		#endregion
		#region T設定メソッドです。
		/// <summary>
		/// T設定メソッドです。
		/// </summary>
		/// <param name="t">T</param>
		public void SetT(byte t)
		{
			// T is the last of the five bytes in a packed palette entry.
			m_t = t;
			m_tFlg = true;
		}
		#endregion
		#region T取得メソッドです。
		/// <summary>
		/// T取得メソッドです。
		/// </summary>
		/// <returns>T</returns>
		public byte GetT()
		{
			return m_t;
		}
		#endregion
		#region T取得有無取得メソッドです。
		/// <summary>
		/// T取得有無取得メソッドです。
		/// </summary>
		/// <returns>T取得有無</returns>
		public bool IsTFlg()
		{
			return m_tFlg;
		}
		#endregion
	}
}
