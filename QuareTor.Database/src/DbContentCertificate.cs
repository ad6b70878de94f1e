/*
 * Carries the numeric header fields of one content certificate, the type that
 * DbAACSInfo.AddContentCertificateList accepts. Every field is a fixed-width unsigned value paired
 * with a flag that its setter raises. A consumer uses only the fields whose Is...Flg method
 * returns true. Total layers and sequence key block size also exist as separate fields on
 * DbAACSInfo. The copies are not linked, so setting one does not change the other.
 */
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// DbContentCertificate の概要の説明です。
	/// </summary>
	public class DbContentCertificate
	{
		#region メンバー変数
		/// <summary>
		/// uint, so the count ranges from 0 to 4294967295.
		/// </summary>
		protected uint			m_totalNumberOfHashUnits;
		/// <summary>
		/// Both are bytes, and nothing checks that the layer number stays below the total, so layer
		/// 3 with a total of 2 is stored as given.
		/// </summary>
		protected byte			m_totalNumberOfLayers;
		protected byte			m_layerNumber;
		/// <summary>
		/// ushort, so at most 65535 digests can be recorded.
		/// </summary>
		protected ushort		m_numberOfDigests;
		protected ushort		m_applicantID;
		protected uint			m_contentSequenceNumber;
		protected ushort		m_minimumCRLVersion;
		protected ushort		m_lengthFormatSpecificSection;
		protected ulong			m_sequenceKeyBlockFileSize;

		protected bool			m_totalNumberOfHashUnitsFlg;
		protected bool			m_totalNumberOfLayersFlg;
		protected bool			m_layerNumberFlg;
		protected bool			m_numberOfDigestsFlg;
		protected bool			m_applicantIDFlg;
		protected bool			m_contentSequenceNumberFlg;
		protected bool			m_minimumCRLVersionFlg;
		protected bool			m_lengthFormatSpecificSectionFlg;
		protected bool			m_sequenceKeyBlockFileSizeFlg;
		#endregion

		#region コンストラクタ、デストラクタ
		/// <summary>
		/// Only flags are initialized; the values keep their zero defaults.
		/// </summary>
		public DbContentCertificate()
		{
			m_totalNumberOfHashUnitsFlg = false;
			m_totalNumberOfLayersFlg = false;
			m_layerNumberFlg = false;
			m_numberOfDigestsFlg = false;
			m_applicantIDFlg = false;
			m_contentSequenceNumberFlg = false;
			m_minimumCRLVersionFlg = false;
			m_lengthFormatSpecificSectionFlg = false;
			m_sequenceKeyBlockFileSizeFlg = false;
		}
		#endregion

		#region メソッド
		//
		// ハッシュユニットの総数を返す
		//
		public uint GetTotalNumberOfHashUnits()
		{
			return m_totalNumberOfHashUnits;
		}
		public void SetTotalNumberOfHashUnits( uint totalNumberOfHashUnits )
		{
			m_totalNumberOfHashUnits = totalNumberOfHashUnits;
			m_totalNumberOfHashUnitsFlg = true;
		}
		public bool IsTotalNumberOfHashUnitsFlg()
		{
			return m_totalNumberOfHashUnitsFlg;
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
		public bool IsTotalNumberOfLayersFlg()
		{
			return m_totalNumberOfLayersFlg;
		}

		//
		// 現在のディコーダーを識別するのに用いられるコンテンツセグメントのレイヤー番号を返す
		//
		public byte GetLayerNumber()
		{
			return m_layerNumber;
		}
		public void SetLayerNumber( byte layerNumber )
		{
			m_layerNumber = layerNumber;
			m_layerNumberFlg = true;
		}
		public bool IsLayerNumberFlg()
		{
			return m_layerNumberFlg;
		}

		//
		// 後に続くダイジェストの数を返す
		//
		public ushort GetNumberOfDigests()
		{
			return m_numberOfDigests;
		}
		public void SetNumberOfDigests( ushort numberOfDigests )
		{
			m_numberOfDigests = numberOfDigests;
			m_numberOfDigestsFlg = true;
		}
		public bool IsNumberOfDigestsFlg()
		{
			return m_numberOfDigestsFlg;
		}

		//
		// 申請者を識別するフィールドを返す
		//
		public ushort GetApplicantID()
		{
			return m_applicantID;
		}
		public void SetApplicantID( ushort applicantID )
		{
			m_applicantID = applicantID;
			m_applicantIDFlg = true;
		}
		public bool IsApplicantIDFlg()
		{
			return m_applicantIDFlg;
		}

		//
		// コンテンツシーケンス番号を返す
		//
		public uint GetContentSequenceNumber()
		{
			return m_contentSequenceNumber;
		}
		public void SetContentSequenceNumber( uint contentSequenceNumber )
		{
			m_contentSequenceNumber = contentSequenceNumber;
			m_contentSequenceNumberFlg = true;
		}
		public bool IsContentSequenceNumberFlg()
		{
			return m_contentSequenceNumberFlg;
		}

		//
		// コンテンツが認定される最少CRLバージョンを返す
		//
		public ushort GetMinimumCRLVersion()
		{
			return m_minimumCRLVersion;
		}
		public void SetMinimumCRLVersion( ushort minimumCRLVersion )
		{
			m_minimumCRLVersion = minimumCRLVersion;
			m_minimumCRLVersionFlg = true;
		}
		public bool IsMinimumCRLVersionFlg()
		{
			return m_minimumCRLVersionFlg;
		}

		//
		// フォマット固有セクションの長さを返す
		//
		public ushort GetLengthFormatSpecificSection()
		{
			return m_lengthFormatSpecificSection;
		}
		/// <summary>
		/// ushort, so a section length above 65535 cannot be represented.
		/// </summary>
		public void SetLengthFormatSpecificSection( ushort lengthFormatSpecificSection )
		{
			m_lengthFormatSpecificSection = lengthFormatSpecificSection;
			m_lengthFormatSpecificSectionFlg = true;
		}
		public bool IsLengthFormatSpecificSectionFlg()
		{
			return m_lengthFormatSpecificSectionFlg;
		}

		//
		// シーケンスキーブロックファイルサイズを返す
		//
		public ulong GetSequenceKeyBlockFileSize()
		{
			return m_sequenceKeyBlockFileSize;
		}
		/// <summary>
		/// Independent of DbAACSInfo.SetSequenceKeyBlockFileSize: each object keeps its own size
		/// and flag.
		/// </summary>
		public void SetSequenceKeyBlockFileSize( ulong sequenceKeyBlockFileSize )
		{
			m_sequenceKeyBlockFileSize = sequenceKeyBlockFileSize;
			m_sequenceKeyBlockFileSizeFlg = true;
		}
		public bool IsSequenceKeyBlockFileSizeFlg()
		{
			return m_sequenceKeyBlockFileSizeFlg;
		}
		#endregion
	}
}
