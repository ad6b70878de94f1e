namespace QuareTor.Database
{
	using System;
	using System.Collections;

	/// <summary>
	/// BD-J Object クラス
    /// </summary>
    [Serializable]
	public class DbBDJObject : DbDataObjectBase
	{
		private long m_bdid;							// BDID
		private string m_filePath;					    // BDファイルパス名
        private long m_fileSize;						// BDファイルサイズ
        private string m_fileTime;						// BDファイル時刻
		private ArrayList m_refAssetIdList;				// 参照アセットID
        private ArrayList m_targetTitleBdIdList;          // 関連タイトル
        private ArrayList m_jarIdList;				// 格納JARファイルID
		private bool m_bdidFlg;							// BDID指定有無
		private bool m_fileSizeFlg;                       // BDファイルサイズ指定有無
        private DbTerminalInfo m_terminalInfo = null;             // 再生端末情報
		private string m_typeIndicator;					// Disc Type識別子
		private string m_versionNumber;					// BD-J オブジェクトバージョン
		private uint m_keyInterestTable;					// キー操作対象テーブル
		private string m_fileAccessInfo;					// ディレクトリ/ファイルアクセス
		private ArrayList m_applicationIdList;	        // applicationDataのID
        private DbTableOfAccessiblePlayLists m_tableOfAccessiblePlayLists = null;        // 動画リスト
		private bool m_keyInterestTableFlg;				// キー操作対象テーブル有無
        private ArrayList m_entryList;                    // Entry
		/// <summary>
		///初期化処理
		/// </summary>
		public DbBDJObject() : base(42)
		{
			m_refAssetIdList = new ArrayList();				// 参照アセットIDリスト
            m_targetTitleBdIdList = new ArrayList();            // 関連タイトルリスト
            m_jarIdList = new ArrayList();				// 格納JARファイルIDリスト
			m_bdidFlg = false;								// BDID指定有無
			m_fileSizeFlg = false;                          // BDファイルサイズ指定有無
			m_typeIndicator = null;							// Disc Type識別子
			m_versionNumber = null;							// BD-J オブジェクトバージョン
			m_keyInterestTableFlg = false;					// キー操作対象テーブル有無
			m_fileAccessInfo = null;						// ディレクトリ/ファイルアクセス
			m_entryList = new ArrayList();                    // Entry
			m_applicationIdList = new ArrayList();	        // applicationDataのID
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
		///     バーチャルファイルか判断するフラグ 設定処理
		/// </summary>
		/// <remarks>
		///     バーチャルファイルか判断するフラグを設定する
		/// </remarks>
		/// <param name="isVirtual"></param>
		public void SetIsVirtual(bool isVirtual)
		{
			base.SetIsVirtual(isVirtual);
		}
		/// <summary>
		///     バーチャルファイルか判断するフラグ 参照処理
		/// </summary>
		/// <remarks>
		///     バーチャルファイルか判断するフラグを参照する
		/// </remarks>
		/// <returns></returns>
		public bool GetIsVirtual()
		{
			return base.GetIsVirtual();
		}
		/// <summary>
		///     バーチャルファイルか判断するフラグ指定有無 判断処理
		/// </summary>
		/// <remarks>
		///     バーチャルファイルか判断するフラグ指定有無を判定する
		/// </remarks>
		/// <returns></returns>
		public bool IsIsVirtualFlg()
		{
			return base.IsIsVirtualFlg();
		}
		/// <summary>
		/// 参照アセットID 参照処理
		/// </summary>
        /// <remarks>
        /// 参照アセットIDを参照する
        /// </remarks>
		/// <returns></returns>
		public ArrayList GetRefAssetIdList()
		{
			return m_refAssetIdList;
		}
		/// <summary>
		/// 参照アセットID 設定処理(配列)
		/// </summary>
        /// <remarks>
        /// 参照アセットIDを配列に設定する
        /// </remarks>
		/// <param name="refAssetId"></param>
		public void AddRefAssetId(long refAssetId)
		{
			m_refAssetIdList.Add(refAssetId);
			return;
		}
        /// <summary>
        /// 格納関連タイトルID 参照処理
        /// </summary>
        /// <remarks>
        /// 格納関連タイトルIDを参照する
        /// </remarks>
        /// <returns></returns>
        public ArrayList GetTargetTitleBdIdList()
        {
            return m_targetTitleBdIdList;
        }
        /// <summary>
        /// 格納関連タイトルID 設定処理(配列)
        /// </summary>
        /// <remarks>
        /// 格納関連タイトルIDを配列に設定する
        /// </remarks>
        /// <param name="targetTitleBdId"></param>
        public void AddTargetTitleBdId(int targetTitleBdId)
        {
            m_targetTitleBdIdList.Add((Int32) targetTitleBdId);
            return;
        }
        /// <summary>
        /// 格納JARファイルID 参照処理(配列)
        /// </summary>
        /// <remarks>
        /// 格納JARファイルIDの配列を参照する
        /// </remarks>
        /// <returns></returns>
        public ArrayList GetJarIdList()
        {
            return m_jarIdList;
        }
        /// <summary>
        /// 格納JARファイルID 設定処理(配列)
        /// </summary>
        /// <remarks>
        /// 格納JARファイルIDを配列に設定する
        /// </remarks>
        /// <param name="jarId"></param>
        public void AddJarId(long jarId)
		{
			m_jarIdList.Add(jarId);
			return;
		}
		/// <summary>
		///     所属するタイトルのOID 設定処理
		/// </summary>
		/// <remarks>
		///     所属するタイトルのOIDを設定する
		/// </remarks>
		/// <param name="parentObjectId"></param>
		public void SetParentObjectId(long parentObjectId)
		{
			base.SetParentObjectId(parentObjectId);
		}
		/// <summary>
		///     直下のFolderのID 設定処理
		/// </summary>
		/// <remarks>
		///     直下のFolderのIDを設定する
		/// </remarks>
		/// <param name="parentFolderId"></param>
		public void SetParentFolderId(long parentFolderId)
		{
			base.SetParentFolderId(parentFolderId);
		}
		/// <summary>
		///     Disc Type識別子 参照処理
		/// </summary>
		/// <remarks>
		///     Disc Type識別子を参照する
		/// </remarks>
		/// <returns></returns>
		public string GetTypeIndicator()
		{
			return m_typeIndicator;
		}
		/// <summary>
		///     Disc Type識別子 設定処理
		/// </summary>
		/// <remarks>
		///     Disc Type識別子を設定する
		/// </remarks>
		/// <param name="typeIndicator"></param>
		public void SetTypeIndicator(string typeIndicator)
		{
			m_typeIndicator = typeIndicator;
		}
		/// <summary>
		///     BD-J オブジェクトバージョン 参照処理
		/// </summary>
		/// <remarks>
		///     BD-J オブジェクトバージョンを参照する
		/// </remarks>
		/// <returns></returns>
		public string GetVersionNumber()
		{
			return m_versionNumber;
		}
		/// <summary>
		///     BD-J オブジェクトバージョン 設定処理
		/// </summary>
		/// <remarks>
		///     BD-J オブジェクトバージョンを設定する
		/// </remarks>
		/// <param name="versionNumber"></param>
		public void SetVersionNumber(string versionNumber)
		{
			m_versionNumber = versionNumber;
		}
        /// <summary>
        /// 再生端末情報 参照処理
        /// </summary>
        /// <remarks>
        /// 再生端末情報を参照する
        /// </remarks>
        /// <returns></returns>
        public DbTerminalInfo  GetTerminalInfo()
        {
            return m_terminalInfo;
        }
        /// <summary>
        /// 再生端末情報 設定処理
        /// </summary>
        /// <remarks>
        /// 再生端末情報を設定する
        /// </remarks>
        /// <param name="terminalInfo"></param>
        public void SetTerminalInfo(DbTerminalInfo terminalInfo)
        {
            m_terminalInfo = terminalInfo;
        }
		/// <summary>
		/// Entry(AppEntry or ContentsEntry) 参照処理
		/// </summary>
        /// <remarks>
        /// Entryを参照する
        /// </remarks>
		/// <returns></returns>
		public ArrayList GetEntryList()
		{
			return m_entryList;
		}
		/// <summary>
		/// Entry 設定処理(配列)
		/// </summary>
        /// <remarks>
        /// Entryを配列に設定する
        /// </remarks>
		/// <param name="entry"></param>
		public void AddEntryList(DbEntry entry)
		{
			m_entryList.Add(entry);
			return;
		}
        /// <summary>
		/// 動画リスト 参照処理
		/// </summary>
        /// <remarks>
        /// 動画リストを参照する
        /// </remarks>
		/// <returns></returns>
        public DbTableOfAccessiblePlayLists GetTableOfAccessiblePlayLists()
		{
            return m_tableOfAccessiblePlayLists;
		}
		/// <summary>
		/// 動画リスト 設定処理
		/// </summary>
        /// <remarks>
        /// 動画リストを設定する
        /// </remarks>
        /// <param name="tableOfAccessiblePlayLists"></param>
        public void SetTableOfAccessiblePlayLists(DbTableOfAccessiblePlayLists tableOfAccessiblePlayLists)
        {
            m_tableOfAccessiblePlayLists = tableOfAccessiblePlayLists;
        }
		/// <summary>
		/// application ID 参照処理
		/// </summary>
        /// <remarks>
        /// application IDを参照する
        /// </remarks>
		/// <returns></returns>
		public ArrayList GetApplicationIdList()
		{
			return m_applicationIdList;
		}
		/// <summary>
		///application ID 設定処理(配列)
		/// </summary>
        /// <remarks>
        /// application IDを配列に設定する
        /// </remarks>
		/// <param name="id"></param>
		public void AddApplicationIdList(long id)
		{
			m_applicationIdList.Add(id);
			return;
		}
		/// <summary>
		/// application ID 設定処理
		/// </summary>
        /// <remarks>
        /// application IDを設定する
        /// </remarks>
		/// <param name="applicationIdList"></param>
		public void SetApplicationIdList(ArrayList applicationIdList)
		{
			m_applicationIdList = applicationIdList;
		}
		/// <summary>
		/// キー操作対象テーブル 参照処理
		/// </summary>
        /// <remarks>
        /// キー操作対象テーブルを参照する
        /// </remarks>
		/// <returns></returns>
		public uint GetKeyInterestTable()
		{
			return m_keyInterestTable;
		}
		/// <summary>
		/// キー操作対象テーブル 設定処理
		/// </summary>
        /// <remarks>
        /// キー操作対象テーブルを設定する
        /// </remarks>
		/// <param name="keyInterestTable"></param>
		public void SetKeyInterestTable(uint keyInterestTable)
		{
			m_keyInterestTable = keyInterestTable;
			m_keyInterestTableFlg = true;
		}
		/// <summary>
		/// キー操作対象テーブル指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// キー操作対象テーブル指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsKeyInterestTableFlg()
		{
			return m_keyInterestTableFlg;
		}
		/// <summary>
		/// ディレクトリ/ファイルアクセス 参照処理
		/// </summary>
        /// <remarks>
        /// ディレクトリ/ファイルアクセスを参照する
        /// </remarks>
		/// <returns></returns>
		public string GetFileAccessInfo()
		{
			return m_fileAccessInfo;
		}
		/// <summary>
		/// ディレクトリ/ファイルアクセス 設定処理
		/// </summary>
        /// <remarks>
        /// ディレクトリ/ファイルアクセスを設定する
        /// </remarks>
		/// <param name="fileAccessInfo"></param>
		public void SetFileAccessInfo(string fileAccessInfo)
		{
			m_fileAccessInfo = fileAccessInfo;
		}
	} // DbBDJObject
}
