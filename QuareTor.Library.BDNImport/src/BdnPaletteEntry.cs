namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// BdnPaletteEntry の概要の説明です。
	/// </summary>
	public class BdnPaletteEntry
	{
		/// <summary>
		/// Each channel holds RGBA or Y, Cb, Cr, T depending on the palette's colour mode.
		/// </summary>
		private byte m_R_Y = 0;
		private byte m_G_Cb = 0;
		private byte m_B_Cr = 0;
		private byte m_A_T  = 0;

		/// <summary>
		/// コンストラク
		/// </summary>
		public BdnPaletteEntry()
		{
		}

		/// <summary>
		/// 赤又はＹの強度
		/// </summary>
		public byte R_Y
		{
			get 
			{
				return m_R_Y;
			}
			set 
			{
				m_R_Y = value;
			}
		}
		/// <summary>
		/// 緑又はCbの強度
		/// </summary>
		public byte G_Cb
		{
			get 
			{
				return m_G_Cb;
			}
			set 
			{
				m_G_Cb = value;
			}
		}

		/// <summary>
		/// 青又はCrの強度
		/// </summary>
		public byte B_Cr
		{
			get 
			{
				return m_B_Cr;
			}
			set 
			{
				m_B_Cr = value;
			}
		}

		/// <summary>
		/// 透明度
		/// </summary>
		public byte A_T
		{
			get 
			{
				return m_A_T;
			}
			set 
			{
				m_A_T = value;
			}
		}

	}
}
