using System.Text;
using QuareTor.Common;

namespace QuareTor.External.SimulatorDataEngine
{
	/// <summary>
	/// ESのCoding情報を格納しているクラス
	/// </summary>
	public class CEsCodingInfo
	{
		/// <summary>
		/// Stream type and coding details for one elementary stream, set by whoever parses it and
		/// read back through the get methods.
		/// </summary>
		private		int			m_iStreamType;
		private		byte[]		m_bLanguageCode;
		private		int			m_iLocalHeader;
		/// <summary>
		/// -1 until SetFrameRate is called.
		/// </summary>
		protected	int			m_iFrameRate			= -1;

		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		public CEsCodingInfo()
		{
		}

		/// <summary>
		/// stream_type の値を設定する
		/// </summary>
		/// <param name="iStreamType">値</param>
		public void SetStreamType( int iStreamType )
		{
			m_iStreamType = iStreamType;
		}

		/// <summary>
		/// stream_type の値を参照する
		/// </summary>
		/// <returns>ストリームタイプ</returns>
		public int GetStreamType()
		{
			return m_iStreamType;
		}

		/// <summary>
		/// language_code の値を設定する
		/// </summary>
		/// <param name="bLanguageCode">設定する値</param>
		/// <returns>戻り0</returns>
		public int SetLanguageCode( byte[] bLanguageCode )
		{
			// Only the first three bytes are kept; a shorter array throws and longer input is cut
			// off.
			m_bLanguageCode    = new byte[3];
			m_bLanguageCode[0] = bLanguageCode[0];
			m_bLanguageCode[1] = bLanguageCode[1];
			m_bLanguageCode[2] = bLanguageCode[2];
			
			return 0;
		}
		
		/// <summary>
		/// language_code の値を参照する
		/// </summary>
		/// <returns>language_codeのbyte列</returns>
		public byte[] GetLanguageCode()
		{
			return m_bLanguageCode;
		}

		/// <summary>
		/// language_code の値を文字列で参照する
		/// </summary>
		/// <returns>language_codeの文字列</returns>
		public string GetLanguageCodeString()
		{
			// Before SetLanguageCode has been called the code is null, which makes this call
			// throw.
			ASCIIEncoding	enc				= new ASCIIEncoding();
			return enc.GetString( m_bLanguageCode );
		}

		/// <summary>
		/// local_header の値を設定する
		/// </summary>
		/// <param name="iLocalHeader">設定する値</param>
		public void SetLocalHeader( int iLocalHeader )
		{
			m_iLocalHeader = iLocalHeader;
		}

		/// <summary>
		/// local_header の値を参照する
		/// </summary>
		/// <returns>local_headerの値</returns>
		public int GetLocalHeader()
		{
			return m_iLocalHeader;
		}

		/// <summary>
		/// frame_rateの値を設定する
		/// </summary>
		/// <param name="iFrameRate">フレームレート</param>
		public void SetFrameRate( int iFrameRate )
		{
			m_iFrameRate = iFrameRate;
		}
		
		/// <summary>
		/// frame_rateの値を参照する
		/// </summary>
		/// <returns>フレームレート</returns>
		public int GetFrameRate()
		{
			return m_iFrameRate;
		}

		/// <summary>
		/// MUIフォーマットコードを取得
		/// </summary>
		public ObjectType	ObjectType
		{
			// Declared on the base class so every coding info type can report its object type;
			// subclasses set it in their constructors.
			set { m_objectType = value; }
			get { return m_objectType; }
		}
		protected ObjectType		m_objectType		= ObjectType.Unknown;
	}
}
