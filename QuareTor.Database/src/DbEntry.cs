namespace QuareTor.Database
{
	using System;
	/// <summary>
	/// Entry クラス
	/// </summary>
	[Serializable]
	public class DbEntry
	{
		private uint m_entryType;						// エントリータイプ識別子
		private long m_refToName;						// アクティブ参照番号
		private string m_languageCode;					// ISO639言語コード
		private bool m_entryTypeFlg;					// エントリータイプ識別子指定有無
		private bool m_refToNameFlg;					// アクティブ参照番号指定有無

		/// <summary>
		///初期化処理
		/// </summary>
		public DbEntry()
		{
			m_entryTypeFlg = false;							// エントリータイプ識別子指定有無
			m_refToNameFlg = false;							// アクティブ参照番号指定有無
			m_languageCode = null;							// ISO639言語コード
		}
		/// <summary>
		/// エントリータイプ識別子 参照処理
		/// </summary>
        /// <remarks>
        /// エントリータイプ識別子を参照する
        /// </remarks>
		/// <returns></returns>
		public uint GetEntryType()
		{
			return m_entryType;
		}
		/// <summary>
		/// エントリータイプ識別子 設定処理
		/// </summary>
        /// <remarks>
        /// エントリータイプ識別子を設定する
        /// </remarks>
		/// <param name="entryType"></param>
		public void SetEntryType(uint entryType) 
		{
			m_entryType = entryType;
			m_entryTypeFlg = true;
		}
		/// <summary>
		/// エントリータイプ識別子指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// エントリータイプ識別子指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsEntryTypeFlg()
		{
			return m_entryTypeFlg;
		}
		/// <summary>
		/// アクティブ参照番号(数値) 参照処理
		/// </summary>
        /// <remarks>
        /// アクティブ参照番号を参照する
        /// </remarks>
		/// <returns></returns>
		public long GetRefToNameValue()
		{
			return m_refToName;
		}
		/// <summary>
		/// アクティブ参照番号 設定処理
		/// </summary>
        /// <remarks>
        /// アクティブ参照番号を設定する
        /// </remarks>
		/// <param name="refToName"></param>
		public bool SetRefToNameValue(long refToName) 
		{
			bool ret = true;
			if (refToName >= 0 && refToName <= 99999)
			{
				m_refToName = refToName;
				m_refToNameFlg = true;
			}
			else
			{
				m_refToNameFlg = false;
				ret =false;

			}
			return ret;
		}
		/// <summary>
		/// アクティブ参照番号指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// アクティブ参照番号指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsRefToNameFlg()
		{
			return m_refToNameFlg;
		}
		/// <summary>
		/// アクティブ参照番号 参照処理(文字)
		/// </summary>
        /// <remarks>
        /// アクティブ参照番号を参照する(文字)
        /// </remarks>
		/// <returns></returns>
		public string GetRefToNameStr()
		{
			string rtName=null;
			if (m_refToNameFlg == true)
			{
				rtName = m_refToName.ToString("00000");
			}

			return rtName;
		}
		/// <summary>
		/// ISO639言語コード 参照処理
		/// </summary>
        /// <remarks>
        /// ISO639言語コードを参照する
        /// </remarks>
		/// <returns></returns>
		public string GetLanguageCode()
		{
			return m_languageCode;
		}
		/// <summary>
		/// ISO639言語コード 設定処理
		/// </summary>
        /// <remarks>
        /// ISO639言語コードを設定する
        /// </remarks>
		/// <param name="languageCode"></param>
		public void SetLanguageCode(string languageCode) 
		{
			m_languageCode = languageCode;
		}
	}
}
