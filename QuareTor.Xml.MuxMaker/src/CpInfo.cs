using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuareTor.Xml;

namespace QuareTor.Xml.MuxMaker
{	
	/// <summary>
	/// CP情報ファイル定義
	/// </summary>
	public class CpInfo
	{
		/// <summary>
		/// Version is stored with no check, so null or any length is kept as given.
		/// </summary>
		protected   string      version;					//	CP情報ファイル定義のバージョン
		protected   byte		cpMode;						//	CPモード
		/// <summary>
		/// Stays null until SetUniqueId is called with null or a string of exactly 32 characters.
		/// </summary>
		protected   string      uniqueId;					//	固有値
		protected   byte		m_bcaFlag;					//	BCFlag
		protected   byte		m_regionCode;				//	リージョンコード
		protected   ArrayList	cpsFileList;				//	CpsFile情報リスト
		/// <summary>
		/// cpMode, the BCA flag and the region code are bytes that default to 0, so each flag
		/// records whether a value was really given.
		/// </summary>
		protected bool			cpModeFlg;					//	CPモード存在フラグ
		protected bool			m_bcaFlagFlg;				//	BCFlag存在フラグ
		protected bool			m_regionCodeFlg;			//	リージョンコード存在フラグ
		/// <summary>
		/// Defaults to BDCMF, the same default as FsOutputFilename, but the two objects keep
		/// separate values and flags.
		/// </summary>
		protected CMFType m_isCMFType;						//	CMF種別
		protected bool m_isCMFTypeFlg;						//	CMF種別存在フラグ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CpInfo()
		{
			version					= null;
			cpsFileList				= new ArrayList();
			uniqueId				= null;
			cpModeFlg				= false;
			m_bcaFlagFlg			= false;
			m_regionCodeFlg			= false;
			m_isCMFType				= CMFType.BDCMF;			//	CMF種別
			m_isCMFTypeFlg			= false;					//	CMF種別存在フラグ
		}

		/// <summary>
		/// CpInfo.Versionの設定
		/// </summary>
		/// <param name="version">CP情報ファイル定義のバージョン</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetVersion( string version )
		{
			this.version = version;
			return true;
		}
		/// <summary>
		/// CpInfo.version取得
		/// </summary>
		public string GetVersion()						// CpInfo.version 取得
		{
			return version;
		}

		/// <summary>
		/// CpInfo.cpModeの設定
		/// </summary>
		/// <param name="cpMode">CPモード</param>
		public void SetCpMode(byte cpMode)
		{
			this.cpMode = cpMode;
			// The flag is set for any byte, including 0.
			cpModeFlg = true;
		}
		/// <summary>
		/// CpInfo.cpMode取得
		/// </summary>
		/// <returns>CPモード</returns>
		public byte GetCpMode()						// CpInfo.cpMode 取得
		{
			return cpMode;
		}
		/// <summary>
		/// CpInfo.cpMode存在フラグ取得
		/// </summary>
		/// <returns>CPモード存在フラグ</returns>
		public bool IsCpModeFlg()						// CpInfo.cpMode 存在フラグ取得
		{
			return(cpModeFlg);
		}

		/// <summary>
		/// 固有値の設定
		/// </summary>
		/// <param name="uniqueId">固有値</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetUniqueId( string uniqueId )
		{
			if(uniqueId!=null)
			{
				// Both comparisons together require exactly 32 characters: 31 and 33 both fail.
				// Null skips the check and clears the value.
				if(uniqueId.Length < 32 || uniqueId.Length > 32)
				{
					// On rejection the earlier identifier is kept.
					return false;
				}
			}
			this.uniqueId = uniqueId;
			return true;
		}
		/// <summary>
		/// 固有値…CpInfo.uniqueId 取得
		/// </summary>
		/// <returns>固有値</returns>
		public string GetUniqueId()						// CpInfo.uniqueId 取得
		{
			return uniqueId;
		}

		/// <summary>
		/// BCFlagの設定
		/// </summary>
		/// <param name="bcaFlag">BCFlag</param>
		public void SetBcaFlag(byte bcaFlag)
		{
			m_bcaFlag = bcaFlag;
			m_bcaFlagFlg = true;
		}
		/// <summary>
		/// BCFlag取得
		/// </summary>
		/// <returns>BCFlag</returns>
		public byte GetBcaFlag()							// CpInfo.bcaFlag 取得
		{
			return m_bcaFlag;
		}
		/// <summary>
		/// BCFlag存在フラグ取得
		/// </summary>
		/// <returns>BCFlag存在フラグ</returns>
		public bool IsBcaFlagFlg()							// CpInfo.bcaFlag 存在フラグ取得
		{
			return(m_bcaFlagFlg);
		}

		/// <summary>
		/// リージョンコードの設定
		/// </summary>
		/// <param name="regionCode">リージョンコード</param>
		public void SetRegionCode(byte regionCode)
		{
			m_regionCode = regionCode;
			m_regionCodeFlg = true;
		}
		/// <summary>
		/// リージョンコード取得
		/// </summary>
		/// <returns>リージョンコード</returns>
		public byte GetRegionCode()							// CpInfo.regionCode 取得
		{
			return m_regionCode;
		}
		/// <summary>
		/// リージョンコード存在フラグ取得
		/// </summary>
		/// <returns>リージョンコード存在フラグ</returns>
		public bool IsRegionCodeFlg()							// CpInfo.regionCode 存在フラグ取得
		{
			return(m_regionCodeFlg);
		}

		/// <summary>
		/// CpInfo.cpsFileList取得
		/// </summary>
		public ArrayList GetCpsFileList()							// CpInfo.cpsFileList 取得
		{
			// Returns the live list, so changes by callers show up in this CpInfo.
			return cpsFileList;
		}
		/// <summary>
		/// CpInfo.cpsFileList追加
		/// </summary>
		public void AddCpsFileList(CpsFile cpsFile)
		{
			// Appends in call order, and duplicates and null are not filtered out.
			cpsFileList.Add(cpsFile);
		}

		/// <summary>
		/// CMF種別設定
		/// </summary>
		/// <param name="isCMFType">CMF種別</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetCMFType(CMFType isCMFType)
		{
			m_isCMFType		= isCMFType;
			// The flag is set even when BDCMF, the default, is passed.
			m_isCMFTypeFlg	= true;
			return true;
		}

		/// <summary>
		/// CMF種別情報取得
		/// </summary>
		/// <returns>CMF種別情報</returns>
		public CMFType GetCMFType()
		{
			return m_isCMFType;
		}

		/// <summary>
		/// CMF種別情報存在フラグ取得
		/// </summary>
		/// <returns>CMF種別存在フラグ</returns>
		public bool IsIsCMFTypeFlg()
		{
			return(m_isCMFTypeFlg);
		}
	}

	/// <summary>
	/// CP情報ファイルのCpsFileリスト定義クラス
	/// </summary>
	public class CpsFile
	{
		/// <summary>
		/// cpsUnitNo is a ushort, segmentNo and variationNo are bytes, and fileId is a uint.
		/// Callers must narrow wider inputs, and 0 in each is only meaningful when its flag is
		/// true.
		/// </summary>
		protected ushort cpsUnitNo;						//	CPSユニット番号
		protected byte segmentNo;						//	セグメント番号
		protected byte variationNo;						//	バリエーション番号
		protected uint fileId;							//	ファイル識別子
		protected bool cpsUnitNoFlg;					//	CPSユニット番号存在フラグ
		protected bool segmentNoFlg;					//	セグメント番号存在フラグ
		protected bool variationNoFlg;					//	バリエーション番号存在フラグ
		protected bool fileIdFlg;						//	ファイル識別子存在フラグ
		protected byte m_skbNo;							//	SKBグループ番号
		/// <summary>
		/// m_isPlainFile starts false; m_isPlainFileFlg shows whether false was given or left at
		/// its default.
		/// </summary>
		protected bool m_isPlainFile;					//	平文ファイルフラグ
		protected bool m_skbNoFlg;						//	SKB番号存在フラグ
		protected bool m_isPlainFileFlg;				//	平文ファイルフラグ存在フラグ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CpsFile()
		{
			cpsUnitNoFlg		= false;				//	CPSユニット番号存在フラグ
			segmentNoFlg		= false;				//	セグメント番号存在フラグ
			variationNoFlg		= false;				//	バリエーション番号存在フラグ
			fileIdFlg			= false;				//	ファイル識別子存在フラグ
			m_isPlainFile		= false;
			m_skbNoFlg			= false;				//	SKB番号存在フラグ
			m_isPlainFileFlg	= false;				//	平文ファイルフラグ存在フラグ
		}
		/// <summary>
		/// CpsFile.cpsUnitNo設定
		/// </summary>
		/// <param name="cpsUnitNo">CpsFile.cpsUnitNo</param>
		public void SetCpsUnitNo(ushort cpsUnitNo)
		{
            this.cpsUnitNo = cpsUnitNo;
			// Setting the unit number does not affect the other flags; each field is tracked on
			// its own.
			cpsUnitNoFlg = true;					//	CPSユニット番号存在フラグ
        }
		/// <summary>
		/// CpsFile.cpsUnitNo取得
		/// </summary>
		/// <returns>CpsFile.cpsUnitNo</returns>
		public ushort GetCpsUnitNo()					// CpsFile.cpsUnitNo 取得
		{
			return cpsUnitNo;
		}
		/// <summary>
		/// CpsFile.cpsUnitNoFlg取得
		/// </summary>
		/// <returns>CpsFile.cpsUnitNoFlg</returns>
		public bool IsCpsUnitNoFlg()					// CpsFile.cpsUnitNoFlg 取得
		{
			return(cpsUnitNoFlg);
		}
		/// <summary>
		/// CpsFile.segmentNo設定
		/// </summary>
		/// <param name="segmentNo">CpsFile.segmentNo</param>
		public void SetSegmentNo(byte segmentNo)
		{
			this.segmentNo = segmentNo;
			segmentNoFlg = true;					//	セグメント番号存在フラグ
		}
		/// <summary>
		/// CpsFile.segmentNo取得
		/// </summary>
		/// <returns>CpsFile.segmentNo</returns>
		public byte GetSegmentNo()						// CpsFile.segmentNo 取得
		{
			return segmentNo;
		}
		/// <summary>
		/// CpsFile.segmentNoFlg取得
		/// </summary>
		/// <returns>CpsFile.segmentNoFlg</returns>
		public bool IsSegmentNoFlg()					// CpsFile.segmentNo 存在フラグ取得
		{
			return(segmentNoFlg);
		}
		/// <summary>
		/// CpsFile.variationNo設定
		/// </summary>
		/// <param name="variationNo">CpsFile.variationNo</param>
		public void SetVariationNo(byte variationNo)
		{
			this.variationNo = variationNo;
			variationNoFlg = true;					//	バリエーション番号存在フラグ
		}
		/// <summary>
		/// CpsFile.variationNo取得
		/// </summary>
		/// <returns>CpsFile.variationNo</returns>
		public byte GetVariationNo()					// CpsFile.variationNo 取得
		{
			return variationNo;
		}
		/// <summary>
		/// CpsFile.variationNoFlg取得
		/// </summary>
		/// <returns>CpsFile.variationNoFlg</returns>
		public bool IsVariationNoFlg()					// CpsFile.variationNo 存在フラグ取得
		{
			return(variationNoFlg);
		}

		/// <summary>
		/// CpsFile.fileId設定
		/// </summary>
		/// <param name="fileId">CpsFile.fileId</param>
		public void SetFileId(uint fileId)
		{
			this.fileId = fileId;
			fileIdFlg = true;						//	ファイル識別子存在フラグ
		}
		/// <summary>
		/// CpsFile.fileId取得
		/// </summary>
		/// <returns>CpsFile.fileId</returns>
		public uint GetFileId()							// CpsFile.fileId 取得
		{
			return fileId;
		}
		/// <summary>
		/// CpsFile.fileId存在フラグ取得
		/// </summary>
		/// <returns>CpsFile.fileId存在フラグ</returns>
		public bool IsFileIdFlg()						// CpsFile.fileId 存在フラグ取得
		{
			return(fileIdFlg);
		}

		/// <summary>
		/// SKBグループ番号設定
		/// </summary>
		/// <param name="skbNo">SKBグループ番号</param>
		public void SetSkbNo(byte skbNo)
		{
			m_skbNo = skbNo;
			// The SKB group number 0 counts as given once this runs.
			m_skbNoFlg = true;						//	SKBグループ番号存在フラグ
		}
		/// <summary>
		/// SKBグループ番号取得
		/// </summary>
		/// <returns>SKBグループ番号</returns>
		public byte GetSkbNo()							// CpsFile.skbNo 取得
		{
			return m_skbNo;
		}
		/// <summary>
		/// SKBグループ番号存在フラグ取得
		/// </summary>
		/// <returns>SKBグループ番号存在フラグ</returns>
		public bool IsSkbNoFlg()						// CpsFile.skbNo 存在フラグ取得
		{
			return(m_skbNoFlg);
		}

		/// <summary>
		/// 平文ファイルフラグ設定
		/// </summary>
		/// <param name="isPlainFile">平文ファイルフラグ</param>
		public void SetIsPlainFile(bool isPlainFile)
		{
			m_isPlainFile = isPlainFile;
			// The flag becomes true for either value of isPlainFile.
			m_isPlainFileFlg = true;				//	平文ファイルフラグ存在フラグ
		}

		/// <summary>
		/// 平文ファイルフラグ取得
		/// </summary>
		/// <returns>平文ファイルフラグ</returns>
		public bool GetIsPlainFile()					// CpsFile.isPlainFile 取得
		{
			return m_isPlainFile;
		}

		/// <summary>
		/// 平文ファイルフラグ存在フラグ取得
		/// </summary>
		/// <returns>平文ファイルフラグ存在フラグ</returns>
		public bool IsIsPlainFileFlg()					// CpsFile.isPlainFile 存在フラグ取得
		{
			return(m_isPlainFileFlg);
		}
	}
}
