namespace QuareTor.Database
{
	using System;

	/// <summary>
	/// 再生端末情報 クラス
    /// </summary>
    [Serializable]
	public class DbTerminalInfo
	{
		private string m_defaultFontFileName;			// デフォルトフォントファイル名
		private byte m_initialHAViConfigurationID;		// GraphicsConfigurationの初期設定
		private bool m_menuCallMask;					// メニューコール       
		private bool m_titleSearchMask;					// タイトルサーチ       
		private bool m_initialHAViConfigurationIDFlg;	// GraphicsConfigurationの初期設定の指定有無
		private bool m_menuCallMaskFlg;					// メニューコールの指定有無
		private bool m_titleSearchMaskFlg;				// タイトルサーチの指定有無

		/// <summary>
		///初期化処理
		/// </summary>
		public DbTerminalInfo()
		{
			m_menuCallMask = false;					// メニューコール       
			m_titleSearchMask = false;				// タイトルサーチ      
			m_defaultFontFileName = null;
			m_initialHAViConfigurationIDFlg = false;// GraphicsConfigurationの初期設定の指定有無
			m_menuCallMaskFlg = false;				// メニューコールの指定有無
			m_titleSearchMaskFlg = false;			// タイトルサーチの指定有無
		}
		/// <summary>
		/// デフォルトフォントファイル名 参照処理
		/// </summary>
        /// <remarks>
        /// デフォルトフォントファイル名を参照する
        /// </remarks>
		/// <returns></returns>
		public string GetDefaultFontFileName()
		{
			return m_defaultFontFileName;
		}
		/// <summary>
		/// デフォルトフォントファイル名 設定処理
		/// </summary>
        /// <remarks>
        /// デフォルトフォントファイル名を設定する
        /// </remarks>
		/// <param name="defaultFontFileName"></param>
		public void SetDefaultFontFileName(string defaultFontFileName)
		{
			m_defaultFontFileName = defaultFontFileName;
		}
		/// <summary>
		/// デフォルトフォントファイル名(数値) 参照処理
		/// </summary>
        /// <remarks>
        /// デフォルトフォントファイル名を参照する
        /// </remarks>
        /// <param name="defaultFontFileNameValue"></param>
        /// <returns></returns>
        public bool GetDefaultFontFileNameValue(ref uint defaultFontFileNameValue)
		{
			bool ret = true;
			try
			{
				// A null name converts to 0 and so succeeds; a negative, non-numeric or over-large
				// string throws and is caught below.
				uint tmpFontFileNumber = Convert.ToUInt32(m_defaultFontFileName);
				// The lower bound always holds for uint; only the upper limit of 99999 can reject
				// a value, for example 100000.
				if (tmpFontFileNumber >= 0 && tmpFontFileNumber <= 99999)
				{
					defaultFontFileNameValue = tmpFontFileNumber;
				}
				else
				{
					ret =false;
				}
			}
			catch
			{
				ret =false;
			}
			return ret;
		}
		/// <summary>
		/// GraphicsConfigurationの初期設定 参照処理
		/// </summary>
        /// <remarks>
        /// GraphicsConfigurationの初期設定を参照する
        /// </remarks>
		/// <returns></returns>
		public byte GetInitialHAViConfigurationID()
		{
			return m_initialHAViConfigurationID;
		}
		/// <summary>
		/// GraphicsConfigurationの初期設定 設定処理
		/// </summary>
        /// <remarks>
        /// GraphicsConfigurationの初期設定を設定する
        /// </remarks>
		/// <param name="initialHAViConfigurationID"></param>
		public void SetInitialHAViConfigurationID(byte initialHAViConfigurationID)
		{
			m_initialHAViConfigurationID = initialHAViConfigurationID;
			m_initialHAViConfigurationIDFlg = true;
		}
		/// <summary>
		/// GraphicsConfigurationの初期設定指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// GraphicsConfigurationの初期設定指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsInitialHAViConfigurationIDFlg()
		{
			return m_initialHAViConfigurationIDFlg;
		}
		/// <summary>
		/// メニューコール 参照処理
		/// </summary>
        /// <remarks>
        /// メニューコールを参照する
        /// </remarks>
		/// <returns></returns>
		public bool GetMenuCallMask()
		{
			return m_menuCallMask;
		}
		/// <summary>
		/// メニューコール 設定処理
		/// </summary>
        /// <remarks>
        /// メニューコールを設定する
        /// </remarks>
		/// <param name="menuCallMask"></param>
		public void SetMenuCallMask(bool menuCallMask)
		{
			m_menuCallMask = menuCallMask;
			m_menuCallMaskFlg = true;
		}
		/// <summary>
		/// メニューコール指定有無指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// メニューコール指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsMenuCallMaskFlg()
		{
			return m_menuCallMaskFlg;
		}
		/// <summary>
		/// タイトルサーチ 参照処理
		/// </summary>
        /// <remarks>
        /// タイトルサーチを参照する
        /// </remarks>
		/// <returns></returns>
		public bool GetTitleSearchMask()
		{
			return m_titleSearchMask;
		}
		/// <summary>
		/// タイトルサーチ 設定処理
		/// </summary>
        /// <remarks>
        /// タイトルサーチを設定する
        /// </remarks>
		/// <param name="titleSearchMask"></param>
		public void SetTitleSearchMask(bool titleSearchMask)
		{
			m_titleSearchMask = titleSearchMask;
			m_titleSearchMaskFlg = true;
		}
		/// <summary>
		/// タイトルサーチ指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// タイトルサーチ指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsTitleSearchMaskFlg()
		{
			return m_titleSearchMaskFlg;
		}
	} // DbTerminalInfo
}
