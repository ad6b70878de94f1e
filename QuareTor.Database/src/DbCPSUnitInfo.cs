/*
 * Describes one CPS unit with these parts: its number, a table of title ids to title types, a list
 * of clip ids, an optional usage file object, and byte or bool copy-control settings. Each
 * value-type setter stores its value and raises a matching flag, which the Is...Flg method
 * reports. This lets a consumer skip fields that were never assigned instead of reading their zero
 * or false default. The collections are created empty in the constructor and handed out by
 * reference.
 */
using System.Data.OleDb;
using System.Collections;
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// DbCPSUnitInfo の概要の説明です。
	/// </summary>
	public class DbCPSUnitInfo
	{
		#region メンバー変数
		protected int					m_cpsUnitNo;
		/// <summary>
		/// Maps a boxed int title id to a boxed byte title type, so lookups must use an int key to
		/// match.
		/// </summary>
		protected Hashtable				m_titleInfoList;
		protected ArrayList				m_clipList;
		protected DbCPSUnitUsageFile	m_cpsUnitUsageFile;
		protected byte					m_copyPermissionIndicator;
		protected byte					m_retentionMoveMode;
		protected byte					m_retentionState;
		protected bool					m_updateFlag;
		protected bool					m_encriptedFlag;
		protected bool					m_cpsUnitNoFlg;
		protected bool					m_copyPermissionIndicatorFlg;
		protected bool					m_retentionMoveModeFlg;
		protected bool					m_retentionStateFlg;
		protected bool					m_updateFlagFlg;
		protected bool					m_encriptedFlagFlg;
		#endregion

		#region コンストラクタ、デストラクタ
		public DbCPSUnitInfo()
		{
			m_titleInfoList = new Hashtable();
			m_clipList = new ArrayList();
			m_cpsUnitUsageFile = null;
			// Both bools start false with their flags false, so GetUpdateFlag returning false does
			// not say whether it was set; IsUpdateFlagFlg does.
			m_updateFlag = false;
			m_encriptedFlag = false;
			m_cpsUnitNoFlg = false;
			m_copyPermissionIndicatorFlg = false;
			m_retentionMoveModeFlg = false;
			m_retentionStateFlg = false;
			m_updateFlagFlg = false;
			m_encriptedFlagFlg = false;
		}
		#endregion

		#region メソッド
		//----
		// CPSユニット番号
		//----
		public int GetCpsUnitNo()
		{
			return m_cpsUnitNo;
		}
		public void SetCpsUnitNo( int cpsUnitNo )
		{
			m_cpsUnitNo = cpsUnitNo;
			m_cpsUnitNoFlg = true;
		}
		public bool IsCpsUnitNoFlg()
		{
			return m_cpsUnitNoFlg;
		}

		//
		// タイトル情報リストを返す
		//

		public Hashtable GetTitleInfoList()
		{
			return m_titleInfoList;
		}
		/// <summary>
		/// Hashtable.Add throws ArgumentException if bdId is already present, so each title id can
		/// be added once; overwriting needs the table's indexer via GetTitleInfoList.
		/// </summary>
		public void AddTitleInfoList( int bdId, byte titleType )
		{
			m_titleInfoList.Add( bdId, titleType );
		}
		/// <summary>
		/// Keeps the caller's table itself, so the caller's later edits show through here; after a
		/// null argument, the next AddTitleInfoList throws NullReferenceException.
		/// </summary>
		public void SetTitleInfoList( Hashtable titleList )
		{
			m_titleInfoList = titleList;
		}
		//
		// クリップリストを返す
		//
		public ArrayList GetClipList()
		{
			return m_clipList;
		}
		/// <summary>
		/// Stores the id boxed as int, and duplicate ids are kept.
		/// </summary>
		public void AddClipList( int id )
		{
			m_clipList.Add( id );
		}

		//
		// CPSユニット使用ファイル情報を返す
		//
		public DbCPSUnitUsageFile GetCpsUnitUsageFile()
		{
			return m_cpsUnitUsageFile;
		}
		/// <summary>
		/// No flag for this field: null from GetCpsUnitUsageFile means unset.
		/// </summary>
		public void SetCpsUnitUsageFile( DbCPSUnitUsageFile cpsUnitUsageFile )
		{
			m_cpsUnitUsageFile = cpsUnitUsageFile;
		}

		//
		// コピー制御情報を返す
		//
		public byte GetCopyPermissionIndicator()
		{
			return m_copyPermissionIndicator;
		}
		public void SetCopyPermissionIndicator( byte copyPermissionIndicator )
		{
			m_copyPermissionIndicator = copyPermissionIndicator;
			m_copyPermissionIndicatorFlg = true;
		}
		public bool IsCopyPermissionIndicatorFlg()
		{
			return m_copyPermissionIndicatorFlg;
		}

		//
		// RetentionMoveモードを返す
		//
		public byte GetRetentionMoveMode()
		{
			return m_retentionMoveMode;
		}
		public void SetRetentionMoveMode( byte retentionMoveMode )
		{
			m_retentionMoveMode = retentionMoveMode;
			m_retentionMoveModeFlg = true;
		}
		public bool IsRetentionMoveModeFlg()
		{
			return m_retentionMoveModeFlg;
		}

		//
		// Retentionステートを返す
		//
		public byte GetRetentionState()
		{
			return m_retentionState;
		}
		public void SetRetentionState( byte retentionState )
		{
			m_retentionState = retentionState;
			m_retentionStateFlg = true;
		}
		public bool IsRetentionStateFlg()
		{
			return m_retentionStateFlg;
		}

		//
		// アップデートフラグを返す
		//
		public bool GetUpdateFlag()
		{
			return m_updateFlag;
		}
		public void SetUpdateFlag( bool updateFlag )
		{
			m_updateFlag = updateFlag;
			m_updateFlagFlg = true;
		}
		public bool IsUpdateFlagFlg()
		{
			return m_updateFlagFlg;
		}

		//
		// 暗号化フラグを返す
		//
		public bool GetEncriptedFlag()
		{
			return m_encriptedFlag;
		}
		public void SetEncriptedFlag( bool encriptedFlag )
		{
			m_encriptedFlag = encriptedFlag;
			m_encriptedFlagFlg = true;
		}
		public bool IsEncriptedFlagFlg()
		{
			return m_encriptedFlagFlg;
		}
		#endregion
	}
}
