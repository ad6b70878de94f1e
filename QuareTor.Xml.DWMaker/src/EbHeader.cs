/************************************************************/
/*                                                          */
/*      Emergency Breakヘッダー                             */
/*                                                          */
/************************************************************/

namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// Emergency Breakヘッダー
	/// </summary>
	public class EbHeader
	{
		/// <summary>識別文字</summary>
		protected string m_identifier;
		/// <summary>バージョン番号</summary>
		protected byte[] m_version;
		/// <summary>予備領域</summary>
		protected byte[] m_reserved1;
		/// <summary>イレーズ用リストの記録数</summary>
		protected byte[] m_listLength;
		/// <summary>予備領域</summary>
		protected byte[] m_reserved2;
		/// <summary>
		/// Emergency Break生成クラス（識別文字の設定、予備領域の初期化等）
		/// </summary>
		public EbHeader()
		{
			m_version = new byte[1];
			m_reserved1 = new byte[1];
			m_listLength = new byte[1];
			// The reserved2 array is 3 bytes, which SetReserved2 enforces; the other fields are
			// one-byte arrays.
			m_reserved2 = new byte[3];
			m_version[0] = 0x01;
			m_reserved1[0] = 0x00;
			m_listLength[0] = 0x00;
			// The identifier defaults to "EB"; SetIdentifier accepts only 2-character strings or
			// null.
			m_identifier = "EB";
			m_reserved2[0] = 0x00;
			m_reserved2[1] = 0x00;
			m_reserved2[2] = 0x00;
		}
		/// <summary>
		/// 識別文字を設定する
		/// </summary>
		/// <param name="identifier">識別文字</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetIdentifier(string identifier)
		{
			bool ret = false;
			if (identifier == null)
			{
				this.m_identifier = null;
				ret = true;
			}
			else if(identifier.Length != 2)
			{
				// 2文字固定長
			}
			else
			{
				this.m_identifier = identifier;
				ret = true;
			}
			return ret;
		}
		
		/// <summary>
		/// 識別文字を返す
		/// </summary>
		/// <returns>識別文字</returns>
		public string GetIdentifier()
		{
			return m_identifier;
		}
		/// <summary>
		/// バージョン番号を設定する
		/// </summary>
		/// <param name="version">バージョン番号</param>
		public void SetVersion(byte version)
		{
			this.m_version[0] = version;
		}
		/// <summary>
		/// バージョン番号を返す
		/// </summary>
		/// <returns>バージョン番号</returns>
		public byte[] GetVersion()
		{
			return m_version;
		}
		/// <summary>
		/// 予備領域を設定する
		/// </summary>
		/// <param name="reserved1">予備領域</param>
		public void SetReserved1(byte reserved1)
		{
			this.m_reserved1[0] = reserved1;
		}
		/// <summary>
		/// 予備領域を返す
		/// </summary>
		/// <returns>予備領域</returns>
		public byte[] GetReserved1()
		{
			return m_reserved1;
		}
		/// <summary>
		/// イレーズ用リストの記録数を設定する
		/// </summary>
		/// <param name="listLength">イレーズ用リストの記録数</param>
		public void SetListLength(byte listLength)
		{
			// This value is stored separately and is not kept in step with the number of entries
			// in EmergencyBreak.
			this.m_listLength[0] = listLength;
		}
		/// <summary>
		/// イレーズ用リストの記録数を返す
		/// </summary>
		/// <returns>イレーズ用リストの記録数</returns>
		public byte[] GetListLength()
		{
			return m_listLength;
		}
		/// <summary>
		/// 予備領域２を設定する
		/// </summary>
		/// <param name="reserved2">予備領域２</param>
		/// <returns>設定可能であればtrue、それ以外であればfalse</returns>
		public bool SetReserved2(byte[] reserved2)
		{
			bool ret = false;
			// A null argument throws; the array is kept by reference after a successful length
			// check.
			if (reserved2.Length != 3)
			{
				// 3バイト固定長
			}
			else
			{
				this.m_reserved2 = reserved2;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// 予備領域２を返す
		/// </summary>
		/// <returns>予備領域２</returns>
		public byte[] GetReserved2()
		{
			return m_reserved2;
		}
	}
}
