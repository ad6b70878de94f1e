/*
 * Collects AACS settings as an in-memory record. Certificate and CPS unit info objects are
 * appended to lists, and one CPS unit key file and one manifest string are held by reference.
 * Sizes and counts are stored, each with a flag. Each setter for a value-type field also raises
 * its flag, so callers test the matching Is... method before trusting a getter, because an unset
 * ulong or byte reads as zero. Nothing validates, copies or clears values, and a raised flag is
 * never lowered again.
 */
using System.Data.OleDb;
using System.Collections;

namespace QuareTor.Database
{
	/// <summary>
	/// DbAACSInfo の概要の説明です。
	/// </summary>
	public class DbAACSInfo
	{
		#region メンバー変数
		/// <summary>
		/// Holds DbContentCertificate objects in the order AddContentCertificateList receives them;
		/// the ArrayList is untyped, so readers must cast each element back.
		/// </summary>
		protected ArrayList			m_contentCertificateList;
		protected DbCPSUnitKeyFile	m_cpsUnitKeyFile;
		protected string			m_managedCopyManifestFile;
		protected ulong				m_contentRevocationListFileSize;
		protected ulong				m_mediaKeyBlockRoFileSize;
		protected ulong				m_mediaKeyBlockRwFileSize;
		protected ulong				m_sequenceKeyBlockFileSize;
		/// <summary>
		/// Each ...Flg field is false until the matching setter runs, which lets a size that was
		/// set to zero be told apart from the untouched default.
		/// </summary>
		protected bool				m_sequenceKeyBlockFileSizeFlg;
		/// <summary>
		/// Holds DbCPSUnitInfo objects appended by AddCPSUnitInfoAssetList; the same object can be
		/// added twice and is then stored twice.
		/// </summary>
		protected ArrayList			m_cpsUnitInfoAssetList;
		/// <summary>
		/// Has no companion flag, so null from GetContentID is the only sign that it was never set.
		/// </summary>
		protected string			m_contentID;
		protected byte				m_totalNumberOfLayers;
		protected byte				m_skbNumber;
		protected bool				m_contentRevocationListFileSizeFlg;
		protected bool				m_mediaKeyBlockRoFileSizeFlg;
		protected bool				m_mediaKeyBlockRwFileSizeFlg;
		protected bool				m_contentIDFlg;
		protected bool				m_totalNumberOfLayersFlg;
		protected bool				m_skbNumberFlg;

		protected bool				m_isCreateManagedCopyManifestFile;
		/// <summary>
		/// Unlike every other flag in this class, this one starts true, so
		/// IsIsCreateManagedCopyManifestFile reports true on a fresh object before any setter is
		/// called.
		/// </summary>
		protected bool				m_isCreateManagedCopyManifestFileFlg;

		#endregion

		#region コンストラクタ、デストラクタ
		public DbAACSInfo()
		{
			m_contentCertificateList = new ArrayList();
			m_cpsUnitKeyFile = null;
			m_managedCopyManifestFile = null;
			m_cpsUnitInfoAssetList = new ArrayList();
			m_sequenceKeyBlockFileSizeFlg = false;
			m_contentRevocationListFileSizeFlg = false;
			m_mediaKeyBlockRoFileSizeFlg = false;
			m_mediaKeyBlockRwFileSizeFlg = false;
			m_contentIDFlg = false;
			m_totalNumberOfLayersFlg = false;
			m_skbNumberFlg = false;

			// デフォルトは生成する -> true
			m_isCreateManagedCopyManifestFile = true;
			m_isCreateManagedCopyManifestFileFlg = true;
		}
		#endregion

		#region メソッド
		//
		// コンテンツ証明書リストを返す
		//
		public ArrayList GetContentCertificateList()
		{
			// Returns the live list, not a copy; adding or removing through it changes this
			// object's contents directly.
			return m_contentCertificateList;
		}
		/// <summary>
		/// ArrayList.Add accepts null, so a null certificate would be stored as an element and
		/// reach anyone iterating the list.
		/// </summary>
		public void AddContentCertificateList( DbContentCertificate contentCertificate )
		{
			m_contentCertificateList.Add( contentCertificate );
		}

		//
		// CPSユニット鍵ファイルを返す
		//
		public DbCPSUnitKeyFile GetCPSUnitKeyFile()
		{
			return m_cpsUnitKeyFile;
		}
		/// <summary>
		/// Replaces any earlier reference; because this field has no flag, passing null puts it
		/// back in its initial unset state.
		/// </summary>
		public void SetCPSUnitKeyFile( DbCPSUnitKeyFile cpsUnitKeyFile )
		{
			m_cpsUnitKeyFile = cpsUnitKeyFile;
		}

		//
		// マネージドコピーマニフェストファイルを返す
		//
		public string GetManagedCopyManifestFile()
		{
			return m_managedCopyManifestFile;
		}
		public void SetManagedCopyManifestFile( string managedCopyManifestFile )
		{
			m_managedCopyManifestFile = managedCopyManifestFile;
		}

		//
		// コンテンツ無効化リストファイルサイズを返す
		//
		public ulong GetContentRevocationListFileSize()
		{
			return m_contentRevocationListFileSize;
		}
		/// <summary>
		/// Calling SetContentRevocationListFileSize(0) still raises the flag, so
		/// IsContentRevocationListFileSizeFlg returns true and the zero counts as a real size.
		/// </summary>
		public void SetContentRevocationListFileSize( ulong contentRevocationListFileSize )
		{
			m_contentRevocationListFileSize = contentRevocationListFileSize;
			m_contentRevocationListFileSizeFlg = true;
		}
		public bool IsContentRevocationListFileSizeFlg()
		{
			return m_contentRevocationListFileSizeFlg;
		}

		//
		// メディアキーブロック - 読み出し専用ファイルサイズを返す
		//
		public ulong GetMediaKeyBlockRoFileSize()
		{
			return m_mediaKeyBlockRoFileSize;
		}
		public void SetMediaKeyBlockRoFileSize( ulong mediaKeyBlockRoFileSize )
		{
			m_mediaKeyBlockRoFileSize = mediaKeyBlockRoFileSize;
			m_mediaKeyBlockRoFileSizeFlg = true;
		}
		public bool IsMediaKeyBlockRoFileSizeFlg()
		{
			return m_mediaKeyBlockRoFileSizeFlg;
		}

		//
		// メディアキーブロック - 記録用ファイルサイズを返す
		//
		public ulong GetMediaKeyBlockRwFileSize()
		{
			return m_mediaKeyBlockRwFileSize;
		}
		public void SetMediaKeyBlockRwFileSize( ulong mediaKeyBlockRwFileSize )
		{
			m_mediaKeyBlockRwFileSize = mediaKeyBlockRwFileSize;
			m_mediaKeyBlockRwFileSizeFlg = true;
		}
		public bool IsMediaKeyBlockRwFileSizeFlg()
		{
			return m_mediaKeyBlockRwFileSizeFlg;
		}

		//
		// シーケンスキーブロックファイルサイズを返す
		//
		public ulong GetSequenceKeyBlockFileSize()
		{
			return m_sequenceKeyBlockFileSize;
		}
		public void SetSequenceKeyBlockFileSize( ulong sequenceKeyBlockFileSize )
		{
			m_sequenceKeyBlockFileSize = sequenceKeyBlockFileSize;
			m_sequenceKeyBlockFileSizeFlg = true;
		}
		/// <summary>
		/// Returns the set-flag, not the size; read the size with GetSequenceKeyBlockFileSize after
		/// this returns true.
		/// </summary>
		public bool IsSequenceKeyBlockFileSize()
		{
			return m_sequenceKeyBlockFileSizeFlg;
		}

		//
		// CPSユニット情報アセットリストを返す
		//
		public ArrayList GetCPSUnitInfoAssetList()
		{
			return m_cpsUnitInfoAssetList;
		}
		public void AddCPSUnitInfoAssetList( DbCPSUnitInfo cpsUnitInfo )
		{
			m_cpsUnitInfoAssetList.Add( cpsUnitInfo );
		}

		//
		// コンテンツID返す
		//
		public string GetContentID()
		{
			return m_contentID;
		}
		public void SetContentID( string contentID )
		{
			m_contentID = contentID;
		}

		//
		// ディコーダーを識別するのに用いられるコンテンツセグメントの全レイヤー数を返す
		//
		public byte GetTotalNumberOfLayers()
		{
			return m_totalNumberOfLayers;
		}
		public void SetTotalNumberOfLayers( byte totalNumberOfLayers )
		{
			m_totalNumberOfLayers = totalNumberOfLayers;
			m_totalNumberOfLayersFlg = true;
		}
		public bool IsTotalNumberOfLayers()
		{
			return m_totalNumberOfLayersFlg;
		}

		//
		// SequenceKeyBlockファイル名Nを返す
		//
		public byte GetSkbNumber()
		{
			return m_skbNumber;
		}
		public void SetSkbNumber( byte skbNumber )
		{
			m_skbNumber = skbNumber;
			m_skbNumberFlg = true;
		}
		public bool IsSkbNumber()
		{
			return m_skbNumberFlg;
		}

		//
		// マネージドコピーマニフェストファイルを
		// 生成するかどうかのフラグを返す
		//
		public bool GetIsCreateManagedCopyManifestFile()
		{
			return m_isCreateManagedCopyManifestFile;
		}
		/// <summary>
		/// Only the value can change here, since the flag already started true.
		/// </summary>
		public void SetIsCreateManagedCopyManifestFile( bool isCreateManagedCopyManifestFile )
		{
			m_isCreateManagedCopyManifestFile = isCreateManagedCopyManifestFile;
			m_isCreateManagedCopyManifestFileFlg = true;
		}
		public bool IsIsCreateManagedCopyManifestFile()
		{
			return m_isCreateManagedCopyManifestFileFlg;
		}
		#endregion
	}
}
