namespace QuareTor.Database
{
	using System;
	using System.Collections;
	/// <summary>
	/// 動画リスト クラス
	/// </summary>
	[Serializable]
	public class DbTableOfAccessiblePlayLists 
	{
		private bool m_accessToAllFlag;					// アクセス権フラグ
		private bool m_accessToAllFlagFlg;				// アクセス権フラグ指定有無
		private bool m_autostartFirstPlayListFlag;		// 自動起動フラグ
		private bool m_autostartFirstPlayListFlagFlg;	// 自動起動フラグ指定有無
		/// <summary>
		/// Playlist entries are stored as boxed int values from both Add methods, so readers can
		/// unbox them uniformly.
		/// </summary>
		private ArrayList m_accessiblePlayLists;		// アクセス権リスト


		/// <summary>
		///初期化処理
		/// </summary>
		public DbTableOfAccessiblePlayLists()
		{
			m_accessToAllFlagFlg=false;						// アクセス権フラグ指定有無
			m_autostartFirstPlayListFlagFlg=false;				// 自動起動フラグ指定有無
			m_accessiblePlayLists = new ArrayList();			// アクセス権リスト
		}
		/// <summary>
		/// アクセス権 参照処理
		/// </summary>
        /// <remarks>
        /// アクセス権を参照する
        /// </remarks>
		/// <returns></returns>
		public bool GetAccessToAllFlag()
		{
			return m_accessToAllFlag;
		}
		/// <summary>
		/// アクセス権 設定処理
		/// </summary>
        /// <remarks>
        /// アクセス権を設定する
        /// </remarks>
		/// <param name="accessToAllFlag"></param>
		public void SetAccessToAllFlag(bool accessToAllFlag)
		{
			m_accessToAllFlag = accessToAllFlag;
			m_accessToAllFlagFlg=true;
		}
		/// <summary>
		/// アクセス権指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// アクセス権指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsAccessToAllFlagFlg()
		{
			return m_accessToAllFlagFlg;
		}
		/// <summary>
		/// 自動起動フラグ 参照処理
		/// </summary>
        /// <remarks>
        /// 自動起動フラグを参照する
        /// </remarks>
		/// <returns></returns>
		public bool GetAutostartFirstPlayListFlag()
		{
			return m_autostartFirstPlayListFlag;
		}
		/// <summary>
		/// 自動起動フラグ 設定処理
		/// </summary>
        /// <remarks>
        /// 自動起動フラグを設定する
        /// </remarks>
		/// <param name="autostartFirstPlayListFlag"></param>
		public void SetAutostartFirstPlayListFlag(bool autostartFirstPlayListFlag)
		{
			m_autostartFirstPlayListFlag = autostartFirstPlayListFlag;
			m_autostartFirstPlayListFlagFlg=true;
		}
		/// <summary>
		/// 自動起動指定有無 判定処理
		/// </summary>
        /// <remarks>
        /// 自動起動指定有無を判定する
        /// </remarks>
		/// <returns></returns>
		public bool IsAutostartFirstPlayListFlagFlg()
		{
			return m_autostartFirstPlayListFlagFlg;
		}
		/// <summary>
		/// アクセス権リスト 参照処理
		/// </summary>
        /// <remarks>
        /// アクセス権リストを参照する
        /// </remarks>
		/// <returns></returns>
		public ArrayList GetAccessiblePlayLists()
		{
			return m_accessiblePlayLists;
		}
		/// <summary>
		/// アクセス権リスト 設定処理(配列)
		/// </summary>
        /// <remarks>
        /// アクセス権リストを配列に設定する
        /// </remarks>
		/// <param name="playListFileName"></param>
		public void AddAccessiblePlayLists(int playListFileName)
		{
			m_accessiblePlayLists.Add(playListFileName);
		}
		/// <summary>
		/// アクセス権リスト 設定処理(配列)(文字)
		/// </summary>
        /// <remarks>
        /// アクセス権リストを配列に設定する(文字)
        /// </remarks>
		/// <param name="playListFileNameStr"></param>
		public bool AddAccessiblePlayListsStr(string playListFileNameStr)
		{
			bool ret = true;
			try
			{
				int tmpPlayListFileName = Convert.ToInt32(playListFileNameStr);
				m_accessiblePlayLists.Add(tmpPlayListFileName);
			}
			catch
			{
				ret = false;
			}
			return ret;
		}
	}
}
