/*
 * Records a font size change as a direction code and a pixel amount, each with a flag that its
 * setter turns true. The setters accept any byte, so a direction other than 0 or 1 is stored as
 * given. Getters return 0 when a value is unset.
 */
using System;

namespace QuareTor.Database
{
	/// <summary>
	/// FontSize
	/// </summary>
	public class FontSize
	{
		/// <summary>
		/// 種別(0:Increase 1:Decrease)
		/// </summary>
		protected Byte  m_sizeIncDec;
		/// <summary>
		/// 変動値(unit:1pix)
		/// </summary>
		protected Byte m_sizeDelta;
		/// <summary>
		/// 比較フラグ	種別 
		/// </summary>
		protected Boolean m_sizeIncDecFlg;
		/// <summary>
		/// 比較フラグ	変動値
		/// </summary>
		protected Boolean m_sizeDeltaFlg;

		public FontSize()
		{
			m_sizeIncDecFlg = false;
			m_sizeDeltaFlg	= false;
		}

		public void SetSizeIncDec(byte sizeIncDec)
		{
			m_sizeIncDec = sizeIncDec;
			m_sizeIncDecFlg = true;
		}
		public Byte GetSizeIncDec()
		{
			return(m_sizeIncDec);
		}
		public Boolean IsSizeIncDecFlg()
		{
			return(m_sizeIncDecFlg);
		}

		public void SetSizeDelta(byte sizeDelta)
		{
			m_sizeDelta = sizeDelta;
			m_sizeDeltaFlg = true;
		}
		public Byte GetSizeDelta()
		{
			return(m_sizeDelta);
		}
		public Boolean IsSizeDeltaFlg()
		{
			return(m_sizeDeltaFlg);
		}
	}
}
