namespace QuareTor.Database
{
	/// <summary>
	/// Jar クラス
    /// </summary>
    public class DbJar : DbAssetBase
	{
		private long m_bdid;							// BDID
		private string m_filePath;					    // BDファイルパス名
        private long m_fileSize;						// BDファイルサイズ
        private string m_fileTime;						// BDファイル時刻
		private bool m_bdidFlg;							// BDID指定有無
		private bool m_fileSizeFlg;                       // BDファイルサイズ指定有無
		private string m_languageCode;					// ISO639言語コード

		/// <summary>
		/// 初期化処理
		/// </summary>
		public DbJar() : base(43 ,DbEncodeType.Jar)
		{
			m_bdidFlg = false;								// BDID指定有無
			m_fileSizeFlg = false;                          // BDファイルサイズ指定有無
			m_languageCode = null;							// ISO639言語コード
		}
		/// <summary>
		/// BDID 参照処理
		/// </summary>
        /// <remarks>
        /// BDIDを参照する
        /// </remarks>
		/// <returns></returns>
		public long GetBDID()
		{
			return m_bdid;
		}
		/// <summary>
		/// BDID 設定処理
		/// </summary>
        /// <remarks>
        /// BDIDを設定する
        /// </remarks>
		/// <param name="bdid"></param>
		public void SetBDID(long bdid)
		{
			m_bdid = bdid;
			m_bdidFlg=true;
		}
		/// <summary>
		/// BDID指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// BDID指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsBDIDFlg()
		{
			return m_bdidFlg;
		}
		/// <summary>
		/// BDファイルパス名 参照処理
		/// </summary>
        /// <remarks>
        /// BDファイルパス名を参照する
        /// </remarks>
		/// <returns></returns>
		public string GetFilePath()
		{
			return m_filePath;
		}
		/// <summary>
		/// BDファイルパス名 設定処理
		/// </summary>
        /// <remarks>
        /// BDファイルパス名を設定する
        /// </remarks>
		/// <param name="filePath"></param>
        /// <returns></returns>
		public bool SetFilePath(string filePath)
		{
			if ((filePath != null) && (filePath.Length > 512))
			{
				// 文字長過大の場合		以下の処理を終了する
				return false;
			}
			// FilePath 編集処理
			m_filePath = filePath;
			return true;
		}
		/// <summary>
		/// BDファイルサイズ 参照処理
		/// </summary>
        /// <remarks>
        /// BDファイルサイズを参照する
        /// </remarks>
		/// <returns></returns>
		public long GetFileSize()
		{
			return m_fileSize;
		}
		/// <summary>
		/// BDファイルサイズ 設定処理
		/// </summary>
        /// <remarks>
        /// BDファイルサイズを設定する
        /// </remarks>
		/// <param name="fileSize"></param>
        public void SetFileSize(long fileSize)
		{
            m_fileSize = fileSize;
            m_fileSizeFlg = true;
		}
		/// <summary>
		/// BDファイルサイズ指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// BDファイルサイズ指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsFileSizeFlg()
		{
			return m_fileSizeFlg;
		}
		/// <summary>
		/// BDファイル時刻 参照処理
		/// </summary>
        /// <remarks>
        /// BDファイル時刻を参照する
        /// </remarks>
		/// <returns></returns>
		public string GetFileTime()
		{
			return m_fileTime;
		}
		/// <summary>
		/// BDファイル時刻 設定処理
		/// </summary>
        /// <remarks>
        /// BDファイル時刻を設定する
        /// </remarks>
        /// <param name="fileTime"></param>
        public void SetFileTime(string fileTime)
		{
            m_fileTime = fileTime;
		}
		/// <summary>
		///     直属される親Folderの OIDの設定処理
		/// </summary>
		/// <remarks>
		///     直属される親Folderの OIDを設定する
		/// </remarks>
		/// <param name="parentFolderId"></param>
		public void SetParentFolderId(long parentFolderId)
		{
			base.SetParentFolderId(parentFolderId);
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
	} // DbJar
}
