/*
 * Records a line spacing change as a direction code and a pixel amount, each paired with a flag
 * that only its setter raises. No value is checked, so any byte is stored. A getter returns 0
 * until set, so the flags must be consulted to tell unset from zero.
 */
using System;
using QuareTor.Library;

namespace QuareTor.Database
{
	/// <summary>
	/// LineSpace
	/// </summary>
	public class LineSpace
	{
		/// <summary>
		/// 種別(0:Increase 1:Decrease)
		/// </summary>
		protected Byte  m_spaceIncDec;
		/// <summary>
		/// 変動値(unit:1pix)
		/// </summary>
		protected Byte m_spaceDelta;
		/// <summary>
		/// 比較フラグ	種別 
		/// </summary>
		protected Boolean m_spaceIncDecFlg;
		/// <summary>
		/// 比較フラグ	変動値
		/// </summary>
		protected Boolean m_spaceDeltaFlg;

		public LineSpace()
		{
			m_spaceIncDecFlg  = false;
			m_spaceDeltaFlg = false;
		}

		public void SetSpaceIncDec(byte spaceIncDec)
		{
			m_spaceIncDec = spaceIncDec;
			m_spaceIncDecFlg = true;
		}
		public Byte GetSpaceIncDec()
		{
			return(m_spaceIncDec);
		}
		public Boolean IsSpaceIncDecFlg()
		{
			return(m_spaceIncDecFlg);
		}

		public void SetSpaceDelta(byte spaceDelta)
		{
			m_spaceDelta = spaceDelta;
			m_spaceDeltaFlg = true;
		}
		public Byte GetSpaceDelta()
		{
			return(m_spaceDelta);
		}
		public Boolean IsSpaceDeltaFlg()
		{
			return(m_spaceDeltaFlg);
		}
	}
}
