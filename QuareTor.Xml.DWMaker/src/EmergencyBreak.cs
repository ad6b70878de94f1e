/************************************************************/
/*                                                          */
/*          Emergency Break                                 */
/*                                                          */
/************************************************************/

namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// Emergency Break
	/// </summary>
	public class EmergencyBreak
	{
		/// <summary>Emergency Breakヘッダー</summary>
		protected EbHeader m_ebHeader;
		/// <summary>Emergency Breakデータ</summary>
		protected System.Collections.ArrayList m_ebData;
		/// <summary>Emergency Breakフッター</summary>
		protected byte[] m_ebFooter;

		/// <summary>
		/// Emergency Break生成クラス（予備信号のフッタ追加）
		/// </summary>
		public EmergencyBreak()
		{
			// The data entries are kept in call order; nothing limits their count or checks the
			// header's list length against it.
			m_ebData = new System.Collections.ArrayList();
			// The 8-byte footer defaults to all 0xFF bytes.
			m_ebFooter = new byte[]{0xff,0xff,0xff,0xff,0xff,0xff,0xff,0xff};
		}
		/// <summary>
		/// Emargency Breakヘッダー要素を設定する
		/// </summary>
		/// <param name="ebHeader">Emargency Breakヘッダー要素</param>
		public void SetEbHeader(EbHeader ebHeader)
		{
			this.m_ebHeader = ebHeader;
		}
		/// <summary>
		/// Emargency Breakヘッダー要素を返す
		/// </summary>
		/// <returns>Emargency Breakヘッダー要素</returns>
		public EbHeader GetEbHeader()
		{
			return m_ebHeader;
		}
		/// <summary>
		/// Emargency Breakデータ要素を設定する
		/// </summary>
		/// <param name="ebData">Emargency Breakデータ要素</param>
		public void SetEbData(EbData ebData)
		{
			// Each call appends, so calling it twice with the same entry adds it twice; there is
			// no way to replace or remove entries.
			this.m_ebData.Add(ebData);
		}
		/// <summary>
		/// Emargency Breakデータ要素を返す
		/// </summary>
		/// <returns>Emargency Breakデータ要素</returns>
		public System.Collections.ArrayList GetEbData()
		{
			return m_ebData;
		}
		/// <summary>
		/// Emargency Breakフッター要素を設定する
		/// </summary>
		/// <param name="ebFooter">Emargency Breakフッター要素（予備領域）</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetEbFooter(byte[] ebFooter)
		{
			bool ret = false;
			// ６４ビット固定長よりNG判断する。
			if (ebFooter.Length != 8)
			{
				// ８バイト固定長
			}
			else
			{
				this.m_ebFooter = ebFooter;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// Emargency Breakフッター要素を返す
		/// </summary>
		/// <returns>Emargency Breakフッター要素</returns>
		public byte[] GetEbFooter()
		{
			return m_ebFooter;
		}
	}
}
