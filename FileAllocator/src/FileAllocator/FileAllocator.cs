/*
 * Models the file tree of an image being laid out, together with each file's placement on disc and
 * a record of the last error. CBaseFile carries the attributes shared by files and directories.
 * CAllocationDirectory keeps its children in insertion order and keeps per-directory and
 * whole-subtree counts, pushing each addition up the parent chain. CAllocationFile holds an
 * ordered list of CExtent runs, each with a layer, a start LBN, a byte length and a sector count,
 * plus optional clip information behind its stream properties. CErrorDetail looks up a message by
 * code in its description table and keeps the last code, text, class and caller method for
 * GetErrorList.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Collections;

namespace FileAllocator
{
	/// <summary>
	/// VolumeManager.Cpp の疎通に使用するエラーコードリスト
	/// </summary>
	public partial class CErrorDetail
	{
		/// <summary>
		/// Holds either the table message, optionally followed by " --- " and a caller detail, or
		/// raw exception text; it is null until the first error and "" after Clear.
		/// </summary>
		private string m_pDetail;				///< エラー詳細
		private FileAllocatorErrorCode		m_eErrorCode;		///< エラーコード
		/// <summary>
		/// SetError scans only the first m_DescTableCnt entries of this table, so the count must
		/// match how many entries InitDescTable filled.
		/// </summary>
		private ErrorDescription[]	m_DescTable;		///< エラー内容
		private int					m_DescTableCnt; ///< エラーの数

		/// <summary>
		/// Set only by SetErrorList when it gets a non-null object; later SetError or Clear calls
		/// leave it and the method name unchanged.
		/// </summary>
		private string		m_pClassName;		///< クラス名
		private string		m_pMethodName;	///< メソッド名
		/// <summary>
		/// Only stored and returned by SetErrorPath/GetErrorPath; no other method here reads it.
		/// </summary>
		private string		m_path;			///< メタデータ出力先

		/// <summary>
		/// ファイル管理領域作成エラーコード
		/// </summary>
		public enum FileAllocatorErrorCode
		{
			STS_NUM = 19,						///< エラーコードの数
			STS_UNKNOWN = 18,					///< 不明なエラー
			STS_EXCEPTION = 17,					///< 例外エラー
			STS_SEAMLESS_JUMP_DISTANCE = 16,	///< シームレスジャンプ距離不足
			STS_MEMORY_ALLOC_FAIL = 15,			///< メモリ確保エラー
			STS_INVALID_FS_DESCRIPTOR_XML = 14,	///< FSDXMLエラー
			STS_MAP_FILE_CREATE_FAIL = 13,		///< マップファイルエラー
			STS_PIC_FILE_CREATE_FAIL = 12,		///< PICファイルエラー
			STS_UDF_XML_CREATE_FAIL = 11,		///< UDFXMLファイルエラー
			STS_FS_XML_ANALYZE_FAIL = 10,		///< FSXMLディスクリプト解析エラー
			STS_ALLOCATE_FAIL = 9,				///< Allocation メンバ関数エラー
			STS_ALLOCATE_ABORTED = 8,			///< CancelAllocate 要求続行エラー
			STS_LAYER_SIZE_ERR = 7,				///< レイヤーサイズエラー
			STS_LAYER_BREAK_FAIL = 6,			///< レイヤーブレイク位置ファイルなしエラー
			STS_METADATA_LENGTH_CALCULATION_FAIL = 5,
												///< メタデータ長範囲外エラー
			STS_NOT_ALLOCATE_START = 4,			///< Allocationが終了していない
			STS_INVALID_POINTER = 3,			///< 不正なポインタ
			STS_UN_INIT = 2,					///< 初期化が実行されていない
			STS_INIT_DONE = 1,					///< 初期化がすでに実行されている
			STS_NONE = 0						///< エラーなし(初期状態)
		};

		/// <summary>
		/// エラー情報構造体
		/// </summary>
		public struct ErrorDescription
		{
			public FileAllocatorErrorCode code;		///< エラーコード
			public string Message;			///< エラー文章
		};

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CErrorDetail()
		{
			m_pDetail = null;
			m_eErrorCode = FileAllocatorErrorCode.STS_NONE;
			InitDescTable();
		}

		/// <summary>
		/// エラー検索(詳細有り)
		/// </summary>
		/// <param name="code">エラーコード</param>
		/// <param name="Detail">詳細</param>
		public void SetError(FileAllocatorErrorCode code, string Detail)
		{
			// Reset first so that a code absent from the table leaves STS_NONE, which the check
			// below treats as not found.
			m_eErrorCode = FileAllocatorErrorCode.STS_NONE;
			// The scan does not stop at a match, so if a code appeared twice the last entry's
			// message would win.
			for (int cnt=0; cnt<m_DescTableCnt; cnt++ )
			{
				if(m_DescTable[cnt].code == code)
				{
					m_pDetail = ( m_DescTable[cnt].Message );		// エラーコードの取得
					m_eErrorCode = code;
				}
			}

			// A code missing from the table keeps m_pDetail from the previous error, and Detail is
			// dropped. Passing STS_NONE also lands here, because the result cannot be told apart
			// from a miss.
			if(m_eErrorCode == FileAllocatorErrorCode.STS_NONE)
			{
				_DbgTrace("Error Not Found\n");
			}
			else
			{
				//エラーに詳細追加
				m_pDetail = m_pDetail + " --- ";
				m_pDetail = m_pDetail + Detail;
				_DbgTrace("ERROR(from CErrorDetail):", m_pDetail);
			}
		}

		/// <summary>
		/// エラー検索(詳細無し)
		/// </summary>
		/// <param name="code">エラーコード</param>
		public void SetError(FileAllocatorErrorCode code)
		{
			m_eErrorCode = FileAllocatorErrorCode.STS_NONE;
			for (int cnt=0; cnt<m_DescTableCnt; cnt++ )
			{
				if(m_DescTable[cnt].code == code)
				{
					m_pDetail = ( m_DescTable[cnt].Message );		// エラーコードの取得
					m_eErrorCode = code;
				}
			}

			if(m_eErrorCode == FileAllocatorErrorCode.STS_NONE)
			{
				_DbgTrace("Error Not Found\n");
			}
			else
			{
				_DbgTrace("ERROR(from CErrorDetail):", m_pDetail);
			}
		}

		public void SetErrorPath(string path){ m_path = path; }
		public string GetErrorPath(){ string path = m_path; return path; }

		/// <summary>
		/// エラー内容をセットする(例外)
		/// </summary>
		/// <param name="pException">例外情報詳細</param>
		public void SetExceptionError(string pException)
		{
			m_eErrorCode = FileAllocatorErrorCode.STS_EXCEPTION;
			m_pDetail = pException;
			_DbgTrace("ERROR(from CErrorDetail):", m_pDetail);
		}

		/// <summary>
		/// エラー内容の取得(詳細)
		/// </summary>
		/// <returns>エラー情報詳細</returns>
		public string 	GetLastErrorDescription() { string str=m_pDetail; return str; }

		/// <summary>
		/// エラー内容の取得(コード)
		/// </summary>
		/// <returns>エラーコード</returns>
		public int 			GetLastError(){ FileAllocatorErrorCode err=m_eErrorCode; return (int)err; }	

		/// <summary>
		/// エラー内容のクリア
		/// </summary>
		public void 		Clear()	{ m_eErrorCode = FileAllocatorErrorCode.STS_NONE;m_pDetail = "";	}

		//表示確認用関数
		/// <summary>
		/// エラーの設定　引数：コード、クラス名、エラー内容(フォルダ名など)
		/// </summary>
		/// <param name="code">エラーコード</param>
		/// <param name="pObj">クラスオブジェクト</param>
		/// <param name="pDetail">エラー詳細</param>
		public void SetErrorList( FileAllocatorErrorCode code, object pObj, string pDetail)
		{

			StackTrace Trace = null;

			SetError(code, pDetail);

			if (pObj != null) {
				m_pClassName = pObj.GetType().Name;
				// Frame 0 is this method, so frame 1 is its caller; the count check guards against
				// a trace too short to hold that frame.
				Trace = new StackTrace();
				if (Trace.FrameCount >= 2) {
					m_pMethodName = Trace.GetFrame(1).GetMethod().Name;		// メソッド名の取得
				}
			}
		}

		/// <summary>
		/// エラーの設定　引数：コード、クラス名
		/// </summary>
		/// <param name="code">エラーコード</param>
		/// <param name="pObj">クラスオブジェクト</param>
		public void SetErrorList( FileAllocatorErrorCode code, object pObj )
		{

			StackTrace Trace = null;

			SetError(code);

			if (pObj != null) {
				m_pClassName = pObj.GetType().Name;
				Trace = new StackTrace();
				if(Trace.FrameCount >= 2)
				{
					m_pMethodName = Trace.GetFrame(1).GetMethod().Name;		// メソッド名の取得
				}
			}
		}
		/// <summary>
		/// エラーの取得
		/// </summary>
		/// <returns>エラー文(6行)</returns>
		public string[]	GetErrorList() {
			string[]  ArrItem = null;

			ArrItem = new string[6];
			for (int i = 0; i < ArrItem.Length; i++) {
				ArrItem[i] = "";
			}

			ArrItem[0] = "FS Component";
			ArrItem[1] = m_pClassName;
			ArrItem[2] = m_pMethodName;
			ArrItem[5] = m_pDetail;

			return ArrItem;
		}


		/// <summary>
		/// エラーログ出力(詳細付き)
		/// </summary>
		/// <param name="pStr1">付加情報</param>
		/// <param name="pStr2">詳細情報</param>
		public void _DbgTrace(string pStr1, string pStr2)
		{
			return;			
		}

		/// <summary>
		/// エラーログ出力
		/// </summary>
		/// <param name="pStr">付加情報</param>
		public void _DbgTrace(string pStr)
		{
			return;			
		}


		/// <summary>
		/// デストラクタ
		/// </summary>
		public void __dtor()
		{
			System.GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// データ(イメージ)作成時に構成されるエクステント情報を管理するクラス
	/// </summary>
	public class CExtent
	{
		/// <summary>
		/// LBN is the first logical block of the run and ExtentSector its length in blocks, so LBN
		/// + ExtentSector is the block just after the run; CAllocationFile relies on this to test
		/// contiguity and find a file's last LBN.
		/// </summary>
		private byte	m_byLayer;			///< 所属レイヤー
		private uint	m_nLBN;				///< エクステント先頭 LBN 値
		private uint	m_nExtentLength;	///< エクステント長さ(Byte)
		private uint	m_nExtentSector;	///< エクステントセクタ数

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CExtent(byte byLayer, uint nLBN, uint nExtentLength, uint nExtentSector) {
			m_byLayer = byLayer;
			m_nLBN = nLBN;
			m_nExtentLength = nExtentLength;
			m_nExtentSector = nExtentSector;
		}

		/// <summary>
		/// 所属レイヤー
		/// </summary>
		public byte Layer {
			get {
				byte layer = m_byLayer;
				return layer;
			}
			set {
				m_byLayer = value;
			}
		}

		/// <summary>
		/// LBN
		/// </summary>
		public uint LBN {
			get {
				uint logicalAddr = m_nLBN;
				return logicalAddr;
			}
			set {
				m_nLBN = value;
			}
		}

		/// <summary>
		/// エクステント長さ(Byte)
		/// </summary>
		public uint ExtentLength {
			get {
				uint extentLength = m_nExtentLength;
				return extentLength;
			}
			set {
				m_nExtentLength = value;
			}
		}

		/// <summary>
		/// エクステントセクタ長
		/// </summary>
		public uint ExtentSector {
			get {
				uint extentSector = m_nExtentSector;
				return extentSector;
			}
			set {
				m_nExtentSector = value;
			}
		}
	}

	/// <summary>
	/// 基底ファイルクラス
	/// </summary>
	public class CBaseFile
	{
		/// <summary>
		/// ファイル属性
		/// </summary>
		public enum FILE_CHARACTERISTICS
		{
			/// <summary>
			/// CAllocationDirectory passes 1 as its type, and CountStreamFiles skips entries whose
			/// FileType is 1.
			/// </summary>
			FILE_CHAR_FILE		= 0x02,			//!< ファイル属性
			FILE_CHAR_DIRECTORY	= 0x01,			//!< ディレクトリ属性
			FILE_CHAR_UNKNOWN	= 0x00			//!< 不明属性
		};
		private byte		m_byType;						///< 属性
		private uint		m_nFileId;						///< ID
		private long		m_n64FileSize;					///< ファイルサイズ
		private string		m_pFileName;					///< ファイル名
		private string		m_pFilePath;					///< 論理パス
		private string		m_pFileExt;						///< 拡張子
		/// <summary>
		/// Each date has a matching validity flag. The flags start false, and setting a date
		/// through its property turns its flag on.
		/// </summary>
		private DateTime	m_dCreationDate;				///< 作成日時
		private DateTime	m_dModificationDate;			///< 変更日時
		private DateTime	m_dAccessDate;					///< アクセス日時
		private bool		m_bCreationDateValid;			///< 作成日時有効/無効
		private bool		m_bModificationDateValid;		///< 変更日時有効/無効
		private bool		m_bAccessDateValid;				///< アクセス日時有効/無効
		private uint		m_attrMask;						///< FAT属性アトリビュートマスク
		private uint		m_attrFlags;					///< FAT属性アトリビュートvalue

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CBaseFile(byte byFileType, uint nId, long nFileSize, string pFileName, string pFilePath, string pFileExt)
		{
			m_byType = byFileType;
			m_nFileId = nId;
			m_n64FileSize = nFileSize;
			m_pFileName = pFileName;
			m_pFilePath = pFilePath;
			m_pFileExt = pFileExt;
			m_attrMask = 0;
			m_attrFlags = 0;
		}

		/// <summary>
		/// ファイル属性
		/// </summary>
		public byte FileType {
			get {
				byte fileType = m_byType;
				return fileType;
			}
			set {
				m_byType = value;
			}
		}

		/// <summary>
		/// ファイルID
		/// </summary>
		public uint FileId {
			get {
				uint fileId = m_nFileId;
				return fileId;
			}
			set {
				m_nFileId = value;
			}
		}

		/// <summary>
		/// ファイルサイズ
		/// </summary>
		public long FileSize {
			get {
				long fileSize = m_n64FileSize;
				return fileSize;
			}
			set {
				m_n64FileSize = value;
			}
		}

		/// <summary>
		/// ファイル名
		/// </summary>
		public string FileName {
			get {
				string fileName = m_pFileName;
				return fileName;
			}
			set {
				m_pFileName = value;
			}
		}
		/// <summary>
		/// ファイルパス
		/// </summary>
		public string FilePath {
			get {
				string filePath = m_pFilePath;
				return filePath;
			}
			set {
				m_pFilePath = value;
			}
		}
		/// <summary>
		/// 拡張子
		/// </summary>
		public string FileExt {
			get {
				string fileExt = m_pFileExt;
				return fileExt;
			}
			set {
				m_pFileExt = value;
			}
		}
		/// <summary>
		/// 作成日時
		/// </summary>
		public DateTime CreationDate {
			get {
				DateTime creationDate = m_dCreationDate;
				return creationDate;
			}
			set {
				// Assigning a date always marks it valid; the Is...Valid setters can clear the
				// flag again without touching the date.
				m_dCreationDate = value;
				m_bCreationDateValid = true;
			}
		}
		/// <summary>
		/// 変更日時
		/// </summary>
		public DateTime ModificationDate {
			get {
				DateTime modificationDate = m_dModificationDate;
				return modificationDate;
			}
			set {
				m_dModificationDate = value;
				m_bModificationDateValid = true;
			}
		}
		/// <summary>
		/// アクセス日時
		/// </summary>
		public DateTime AccessDate {
			get {
				DateTime accessDate = m_dAccessDate;
				return accessDate;
			}
			set {
				m_dAccessDate = value;
				m_bAccessDateValid = true;
			}
		}
		/// <summary>
		/// 作成日時有効/無効
		/// </summary>
		public bool IsCreationDateValid {
			[return:MarshalAs(UnmanagedType.U1)]
			get {
				bool isCreationDateValid = m_bCreationDateValid;
				return isCreationDateValid;
			}
			[param:MarshalAs(UnmanagedType.U1)]
			set {
				m_bCreationDateValid = value;
			}
		}
		/// <summary>
		/// 変更日時有効/無効
		/// </summary>
		public bool IsModificationDateValid {
			[return:MarshalAs(UnmanagedType.U1)]
			get {
				bool isModificationDate = m_bModificationDateValid;
				return isModificationDate;
			}
			[param:MarshalAs(UnmanagedType.U1)]
			set {
				m_bModificationDateValid = value;
			}
		}
		/// <summary>
		/// アクセス日時有効/無効
		/// </summary>
		public bool IsAccessDateValid {
			[return:MarshalAs(UnmanagedType.U1)]
			get {
				bool isAccessDateValid = m_bAccessDateValid;
				return isAccessDateValid;
			}
			[param:MarshalAs(UnmanagedType.U1)]
			set {
				m_bAccessDateValid = value;
			}
		}
		/// <summary>
		/// FAT属性アトリビュートマスク
		/// </summary>
		public uint AttrMask {
			get {
				uint attrMask = m_attrMask;
				return attrMask;
			}
			set {
				m_attrMask = value;
			}
		}
		/// <summary>
		/// FAT属性アトリビュートvalue
		/// </summary>
		public uint AttrFlags {
			get {
				uint attrFlags = m_attrFlags;
				return attrFlags;
			}
			set {
				m_attrFlags = value;
			}
		}
	}

	/// <summary>
	/// ディレクトリ情報管理クラス
	/// </summary>
	public partial class CAllocationDirectory : CBaseFile
	{
		/// <summary>
		/// The "All" counters cover the whole subtree and are raised on every ancestor by
		/// AddFile/AddDirectory; the plain counters cover direct children only.
		/// </summary>
		int m_nNumOfAllFiles;			///< 子の全ファイル数
		int m_nNumOfAllDirectories;	///< 子の全ディレクトリ数
		int m_nNumOfFiles;				///< このディレクトリのファイル数
		int m_nNumOfDirectories;		///< このディレクトリのディレクトリ数

		/// <summary>
		/// Children in insertion order; GetDirectoryOrFile indexes it directly, and callers tell
		/// files from directories by type.
		/// </summary>
		ArrayList	m_pChild;			///< 子の配列(ファイルあるいはディレクトリ)
		CBaseFile	m_pParentDir;		///< 親ディレクトリへのポインタ
		private		string m_pathInImage;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CAllocationDirectory( uint nFileId, string pFileName, CBaseFile pParentDir )
			:base(( byte )1, ( uint )nFileId, ( long )0, ( string )pFileName, ( string )null, ( string )null)
		{
			m_nNumOfAllFiles = 0;
			m_nNumOfAllDirectories = 0;
			m_nNumOfFiles = 0;
			m_nNumOfDirectories = 0;
			m_pParentDir = pParentDir;

			//配列メモリ確保
			m_pChild = new ArrayList();

			this.SetPathInImage();
		}

		/// <summary>
		/// この下層全ファイルとディレクトリの数
		/// </summary>
		public int NumOfAllFilesAndDirectories {
			get
			{
				int numOfFilesAndDirectories = m_nNumOfAllFiles + m_nNumOfAllDirectories;
				return numOfFilesAndDirectories;
			}
		}

		/// <summary>
		/// この下層全ファイル数
		/// </summary>
		public int NumOfAllFiles {
			get{
				int numOfFiles = m_nNumOfAllFiles;
				return numOfFiles;
			}
		}

		/// <summary>
		/// この下層全ディレクトリ数
		/// </summary>
		public int NumOfAllDirectories { 
			get {
				int numOfDirs = m_nNumOfAllDirectories;
				return numOfDirs;
			}
		}

		/// <summary>
		/// このディレクトリのファイルとディレクトリの数
		/// </summary>
		public int NumOfFilesAndDirectories {
			get{
				int numOfFilesAndDirs = m_nNumOfFiles + m_nNumOfDirectories;
				return numOfFilesAndDirs;
			}

		} 

		/// <summary>
		/// このディレクトリのファイル数
		/// </summary>
		public int NumOfFiles { 
			get {
				int numOfFiles = m_nNumOfFiles;
				return numOfFiles;
			}
		}

		/// <summary>
		/// このディレクトリのディレクトリ数
		/// </summary>
		public int NumOfDirectories { 
			get {
				int numOfDirs = m_nNumOfDirectories;
				return numOfDirs;
			}
		}

		/// <summary>
		/// ディレクトリオブジェクト(基底ファイルクラス)
		/// </summary>
		public CBaseFile ParentDir {
			get {
				CBaseFile parentDir = m_pParentDir;
				return parentDir;
			}
		}

		/// <summary>
		/// ディレクトリ名
		/// ルートディレクトリは \
		/// </summary>
		public string PathInImage {
			get {
				string pathInImage = m_pathInImage;
				return pathInImage;
			}
		}
		
		/// <summary>
		/// 子としてファイルを追加
		/// </summary>
		/// <param name="pFile"></param>
		public void AddFile(CBaseFile pFile)
		{
			CAllocationDirectory parentDir = null;

			//ファイル情報の保存
			m_pChild.Add(pFile);

			m_nNumOfFiles++;			// このディレクトリのファイル数
			m_nNumOfAllFiles++;		// この下層全ファイル数

			// Only a ".m2ts" extension in a stream directory gets the flag. String.Compare here is
			// case-sensitive, so ".M2TS" does not match.
			if( IsStreamDirectory && String.Compare(pFile.FileExt, ".m2ts")==0 )
			{
				(pFile as CAllocationFile).IsStreamFile = true;
			}
			(pFile as CAllocationFile).IsBackUpFile = this.IsBackUpDirectory;
			(pFile as CAllocationFile).IsAACSFile = this.IsAACSDirectory;

			// The unit number is kept only when the file has clip info; the CpsUnitNo setter does
			// nothing otherwise.
			if( IsAACSDirectory && String.Compare(pFile.FileExt, ".cci")==0 )
			{
				(pFile as CAllocationFile).CpsUnitNo = CCPInfo.GetCCICPSUnitNo( pFile.FileName );
			}

			//親ディレクトリの総ファイル数(NumOfAllFiles)を加算する
			parentDir = m_pParentDir as CAllocationDirectory;
			// Climbs parent links until one is not a CAllocationDirectory, which also stops the
			// walk at the root whose parent is null.
			while( parentDir != null )
			{
				parentDir.m_nNumOfAllFiles++;
				parentDir = parentDir.m_pParentDir as CAllocationDirectory;
			}
		}

		/// <summary>
		/// 子としてディレクトリを追加
		/// </summary>
		/// <param name="pDir"></param>
		public void AddDirectory(CBaseFile pDir)
		{
			CAllocationDirectory parentDir = null;

			//ディレクトリ情報の保存
			m_pChild.Add(pDir);

			m_nNumOfDirectories++;		// このディレクトリのディレクトリ数
			m_nNumOfAllDirectories++;	// この下層全ディレクトリ数
			//親ディレクトリの(NumOfAllDirectories)を加算する
			parentDir = m_pParentDir as CAllocationDirectory;
			while( parentDir != null )
			{
				parentDir.m_nNumOfAllDirectories++;
				parentDir = parentDir.m_pParentDir as CAllocationDirectory;
			}
		}

		/// <summary>
		/// INDEXで指定された要素を返す
		/// </summary>
		/// <param name="nIdx">番号</param>
		/// <returns>要素</returns>
		public CBaseFile GetDirectoryOrFile(int nIdx) {
			CBaseFile result;

			// 不正なINDEXチェック
			if( nIdx < 0) {	
				result = null;
			} else if (nIdx < this.NumOfFilesAndDirectories) {
				//戻り値をOBJにする
				result = m_pChild[nIdx] as CBaseFile;
			} else {
				result = null;
			}

			return result;
		}
	}
    
	/// <summary>
	/// ファイル情報管理クラス
	/// </summary>
	public partial class CAllocationFile : CBaseFile
	{
		private CErrorDetail m_pError;				///< エラーオブジェクト
		private int m_nNumOfExtents;			///< 子の数(エクステント)

		private byte m_byLayer;					///< 所属レイヤー(1ファイルは一つのレイヤーに配置)
		private bool m_bInterleaved;			///< インターリーブフラグ

		private bool m_bLayerBreak;			///< レイヤーブレイクフラグ
		private bool m_bBackUpFile;			///< BackUpファイルフラグ
		private bool m_bAACSFile;			///< AACSファイルフラグ
		private bool m_bStreamFile;			///< Streamファイルフラグ
		/// <summary>
		/// Extents in the order added, which the LBN helpers read as file order: index 0 is the
		/// start, the last index the end.
		/// </summary>
		ArrayList	m_pExtents;				///< ファイルのエクステント管理
		CBaseFile	m_pParentDir;			///< 親ディレクトリへのポインタ
		/// <summary>
		/// When null, every clip-backed property below reads its default (0, null, or true for
		/// IsPlain) and its setter does nothing.
		/// </summary>
		CClipFileInfo	m_clipInfo;			///< クリップ情報(streamのみ)
		byte		m_groupType;			///< グループ属性

		/// <summary>
		/// このファイルのエクステント数
		/// </summary>
		public int NumOfExtents {
			get {
				int numOfExtents = m_nNumOfExtents;
				return numOfExtents;
			}
			set {
				m_nNumOfExtents = value;
			}
		}

		/// <summary>
		/// 所属レイヤー
		/// </summary>
		public byte Layer { 
			get {
				byte layer = m_byLayer;
				return layer;
			}
			set {
				m_byLayer = value;
			}
		}

		/// <summary>
		/// インターリーブフラグ
		/// </summary>
		public bool Interleaved { 
			[return:MarshalAs(UnmanagedType.U1)]
			get {
				bool isInterleaved = m_bInterleaved;
				return isInterleaved;
			}
			[param:MarshalAs(UnmanagedType.U1)]
			set {
				m_bInterleaved = value;
			}
		}

		/// <summary>
		/// レイヤーブレイクフラグ
		/// </summary>
		public bool LayerBreak { 
			[return:MarshalAs(UnmanagedType.U1)]
			get {
				bool isLayerBreak = m_bLayerBreak;
				return isLayerBreak;
			}
			[param:MarshalAs(UnmanagedType.U1)]
			set {
				m_bLayerBreak = value;
			}
		}

		/// <summary>
		/// BackUpファイルフラグ
		/// </summary>
		public bool IsBackUpFile{
			[return:MarshalAs(UnmanagedType.U1)]
			get {
				bool isBackUpFile = m_bBackUpFile;
				return isBackUpFile;
			}
			[param:MarshalAs(UnmanagedType.U1)]
			set {
				m_bBackUpFile = value;
			}
		}

		/// <summary>
		/// AACSファイルフラグ
		/// </summary>
		public bool IsAACSFile{ 
			[return:MarshalAs(UnmanagedType.U1)]
			get {
				bool isAACSFile = m_bAACSFile;
				return isAACSFile;
			}
			[param:MarshalAs(UnmanagedType.U1)]
			set {
				m_bAACSFile = value;
			}
		}

		/// <summary>
		/// Streamファイルフラグ
		/// </summary>
		public bool IsStreamFile{
			[return:MarshalAs(UnmanagedType.U1)]
			get {
				bool isStreamFile = m_bStreamFile;
				return isStreamFile;
			}
			[param:MarshalAs(UnmanagedType.U1)]
			set {
				m_bStreamFile = value;
			}
		}

		/// <summary>
		/// このファイルの親ディレクトリ
		/// </summary>
		public CBaseFile ParentDir {
			get {
				CBaseFile parentDir = m_pParentDir;
				return parentDir;
			}
		}

		/// <summary>
		/// Imageフォルダ
		/// </summary>
		public string ImfFolder {
			get {
				string imfFolder;
				if( m_clipInfo != null ){
					imfFolder = m_clipInfo.m_pImfFolder;
				} else {
					imfFolder = null;
				}
				return imfFolder;
			}
		}

		/// <summary>
		/// ストリームレート
		/// </summary>
		public uint RecRate { 
			get {
				uint recRate;
				if( m_clipInfo != null ){
					recRate = m_clipInfo.m_nRecRate;
				} else {
					recRate = 0;
				}
				return recRate;
			}
			set {
				if( m_clipInfo != null ){
					m_clipInfo.m_nRecRate = value;
				}
			}
		}

		/// <summary>
		/// グループ属性
		/// </summary>
		public byte GroupType { 
			get {
				byte groupType = m_groupType;
				return groupType;
			}
			set {
				m_groupType = value;
			}
		}
		/// <summary>
		/// SPN ユニット番号
		/// </summary>
		public ushort CpsUnitNo { 
			get {
				ushort cpsUnitNo;
				if( m_clipInfo != null ){
					cpsUnitNo = m_clipInfo.m_cpsUnitNo;
				} else {
					cpsUnitNo = 0;
				}
				return cpsUnitNo;
			}
			set {
				if( m_clipInfo != null ){
					m_clipInfo.m_cpsUnitNo = value;
				}
			}
		}
		/// <summary>
		/// SKB 番号
		/// </summary>
		public byte CpsSkbNo { 
			get {
				byte cpsSkbNo;
				if( m_clipInfo != null ){
					cpsSkbNo = m_clipInfo.m_cpsSkbNo;
				} else {
					cpsSkbNo = 0;
				}
				return cpsSkbNo;
			}
			set {
				if( m_clipInfo != null ){
					m_clipInfo.m_cpsSkbNo = value;
				}
			}
		}

		/// <summary>
		/// Segment 番号
		/// </summary>
		public byte CpsSegNo { 
			get {
				byte cpsSegNo;
				if( m_clipInfo != null ){
					cpsSegNo = m_clipInfo.m_cpsSegNo;
				} else {
					cpsSegNo = 0;
				}
				return cpsSegNo;
			}
			set {
				if( m_clipInfo != null ){
					m_clipInfo.m_cpsSegNo = value;
				}
			}
		}

		/// <summary>
		/// VALEO 番号
		/// </summary>
		public byte CpsValNo { 
			get {
				byte cpsValNo;
				if( m_clipInfo != null ){
					cpsValNo = m_clipInfo.m_cpsValNo;
				} else {
					cpsValNo = 0;
				}
				return cpsValNo;
			}
			set {
				if( m_clipInfo != null ){
					m_clipInfo.m_cpsValNo = value;
				}
			}
		}

		/// <summary>
		/// Plain 属性
		/// </summary>
		public bool IsPlain { 
			// With no clip info a file counts as plain, unlike the numeric clip properties, which
			// default to 0.
			[return:MarshalAs(UnmanagedType.U1)]
			get {
				bool isPlain;
				if( m_clipInfo != null ){
					isPlain = m_clipInfo.m_isPlain;
				} else {
					isPlain = true;
				}
				return isPlain;
			}
			[param:MarshalAs(UnmanagedType.U1)]
			set {
				if( m_clipInfo != null ){
					m_clipInfo.m_isPlain = value;
				}
			}
		}

		/// <summary>
		/// Cpi メディアID
		/// </summary>
		public byte Cpi { 
			get {
				byte cpi;
				if( m_clipInfo != null ){
					cpi = m_clipInfo.m_cpi;
				} else {
					cpi = 0;
				}
				return cpi;
			}
			set {
				if( m_clipInfo != null ){
					m_clipInfo.m_cpi = value;
				}
			}
		}

		/// <summary>
		/// ファイルクリップ情報
		/// </summary>
		public CClipFileInfo ClipFileInfo {
			get {
				CClipFileInfo clipFileInfo = m_clipInfo;
				return clipFileInfo;
			}
		}

		/// <summary>
		/// エラーオブジェクトのセット
		/// </summary>
		/// <param name="pError">エラーオブジェクト</param>
		public void SetError(CErrorDetail pError)
		{
			m_pError = pError;
		}

		/// <summary>
		/// ネイティブ関数呼び出す前の初期化
		/// </summary>
		/// <returns>true: 成功  false: 失敗</returns>
		[return:MarshalAs(UnmanagedType.U1)]
		public bool Init() {
			bool result;

			if (m_clipInfo != null) {

				if ( ! SearchImfFolder() ) {
					m_clipInfo.m_pImfFolder = null;
					result = false;
					return result;
				}

				//レートを読み込む
				ReadRecordingRate();
			}

			result = true;

			return result;
		}

		/// <summary>
		/// エクステント情報の追加
		/// </summary>
		/// <param name="byLayer">レイヤー</param>
		/// <param name="nLBN">エクステント先頭LBN値</param>
		/// <param name="nExtentLength">エクステント長</param>
		/// <param name="nExtentSector">エクステントセクター数</param>
		/// <returns>true: 成功  false: 失敗</returns>
		[return:MarshalAs(UnmanagedType.U1)]
		public bool AddExtent(byte byLayer, uint nLBN, uint nExtentLength, uint nExtentSector) {
			bool result;
			CExtent pExtent = null;

			pExtent = new CExtent( byLayer, nLBN, nExtentLength, nExtentSector );

			if (pExtent == null) {
				result = false;
			} else {
				//エクステント情報を保存
				m_pExtents.Add(pExtent);
				m_nNumOfExtents++;

				result = true;
			}

			return result;
		}

		/// <summary>
		/// エクステント情報を取り出す
		/// </summary>
		/// <param name="nIdx">番号</param>
		/// <returns>エクステント(エラーの場合はnull)</returns>
		public CExtent GetExtent(int nIdx) {
			CExtent retExtent;

			// 不正なINDEXチェック
			if (nIdx < 0) {
				retExtent = null;
			} else if( nIdx < m_nNumOfExtents) {
				//戻り値を配列にする
				retExtent = m_pExtents[nIdx] as CExtent;
			} else {
				retExtent = null;
			}

			return retExtent;
		}

		/// <summary>
		/// エクステント情報を全て削除する
		/// </summary>
		public void RemoveAllExtent()
		{
			m_pExtents.Clear();			// エクステントリストをクリアする
			m_nNumOfExtents = 0;
		}

		/// <summary>
		/// ストリームファイルの場合、imfフォルダが存在するかチェックする
		/// </summary>
		[return:MarshalAs(UnmanagedType.U1)]
		public bool SearchImfFolder() {
			bool result;
			if(m_clipInfo != null && ( (m_clipInfo.m_pImfFolder == null)
				|| (Directory.Exists(m_clipInfo.m_pImfFolder) == false) ))
			{
				result = false;
			} else {
				result = true;
			}
			return result;
		}
		/// <summary>
		/// ファイルレート(byte/sly)
		/// セットしてある場合は、セットした値を返す
		/// </summary>
		public uint ReadRecordingRate()
		{
			CIMF_m2ts	objM2ts = null;
			uint result;

			if( m_clipInfo == null ) {
				result = 0;
			} else if( RecRate > 0 ){
				result = (uint)RecRate;
			} else {

				objM2ts = new CIMF_m2ts(this.ImfFolder);
				IMFData_MSTSInfo	mTSInfo = new IMFData_MSTSInfo();
				
				//レート取得
				if( ! objM2ts.ReadData( ref mTSInfo )) {
					result = 0;
				} else {
					//取得成功
					RecRate = mTSInfo.uiTSRecRate;
					result = (uint)RecRate;
				}
			}
			return result;
		}
		/// <summary>
		/// ファイルの最終エクステントのサイズを返す。
		/// continuous がtrueの場合は、LBN の不連続が生じるまでの値。
		/// </summary>
		/// <returns>最終エクステントのサイズ</returns>
		public long GetLastExtentSize( [MarshalAs(UnmanagedType.U1)]bool continuous) {
			CExtent pExtent = null;
			CExtent pLargerExtent = null;
			long totalByteSize;

			int nExtents;
			CExtent pPrevExtent = null;
			
			totalByteSize = 0;
			pExtent = null;
			pLargerExtent = null;
			pPrevExtent = null;

			if( ! continuous ) {
				// Extent の最後を取得
				if (m_nNumOfExtents > 0) {
					pExtent = GetExtent(m_nNumOfExtents - 1);
				}
				// 最後の Extent が存在したら size を返す
				if (pExtent != null) {
					totalByteSize = pExtent.ExtentLength;
				}

			} else {
				// LBNが不連続になる部分まで加算する

				// 最初の ExtentのサイズをTotalByte に入れる
				// サイズを取得
				for (nExtents = (m_nNumOfExtents - 1); nExtents >= 0; nExtents--) {
					pExtent = GetExtent(nExtents);
					//2つ目以降のExtent < 最後尾Extent なら
					if( pPrevExtent != null ) {
						// Each earlier extent is compared with its neighbour after it. Example:
						// extents (LBN 100, 10 sectors) then (LBN 110, 5 sectors) add up both lengths.
						if( (pExtent.LBN + pExtent.ExtentSector) != pPrevExtent.LBN ) {
							break;
						}
					}
					pPrevExtent = pExtent;
					// Extent のサイズを加算
					totalByteSize += pExtent.ExtentLength;
				}

			}
			return totalByteSize;
		}

		/// <summary>
		/// ファイルの先頭LBNを返す
		/// </summary>
		/// <returns>先頭LBN</returns>
		public uint GetTopLBN() {
			CExtent pExtent = null;

			// Extent の先頭を取得
				pExtent = GetExtent(0);

			// Extent が存在したら LBN を返す
			uint retLBN;
			if (pExtent != null) {
				retLBN = pExtent.LBN;
			} else{
				retLBN = 0;
			}
			return retLBN;
		}

		/// <summary>
		/// ファイルの最終LBNを返す
		/// </summary>
		/// <returns>最終LBN</returns>
		public uint GetLastLBN() {
			CExtent pExtent = null;

			// Extent の最後を取得
				pExtent = GetExtent(m_nNumOfExtents - 1);

			// Extent が存在したら LBN を返す
			uint retLBN;
			if (pExtent != null) {
				retLBN = pExtent.LBN + pExtent.ExtentSector -1;
			} else{
				retLBN = 0;
			}
			return retLBN;
		}

	}
}
