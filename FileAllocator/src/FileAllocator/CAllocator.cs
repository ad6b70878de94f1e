/*
 * Assigns disc addresses to the files of a volume and writes out the results. A caller first
 * registers directories, files, placement groups, the layer break and the volume identifiers.
 * Allocate then hands out logical block numbers group by group, re-runs the whole pass once if
 * some file needs more than 112 extents, and finishes with the key-file, hash-table, certificate
 * and address checks. After that, the Create* methods turn the volume manager, the group list, the
 * layer break object and the mirror fields into the UDF XML, the PIC file, the address map and the
 * copy-protection files chosen by CMFType. A false return means a CErrorDetail entry and base
 * status have usually been set.
 */
using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using MuxBase;
using MuxCommon;

namespace FileAllocator
{
	/// <summary>
	/// CAllocator の概要の説明です。
	/// </summary>
	public partial class CAllocator : CMuxBase
	{
		
		/// <summary>
		/// Set by CalcLayerBreakLBN once the break file is reached. AllocateAD fails if a break was
		/// requested but this stayed false. CreateUdfXml reads LayerBreakPoint only when it is
		/// true.
		/// </summary>
		private bool						m_bLayerBreakDone;
		private bool						m_bBackUpFileAdjustDone;

		/// <summary>
		/// Created once in the constructor and never replaced. It holds the logical tree, metadata
		/// sizes and per-layer lengths, and the same instance is handed to the layer break, the
		/// multi-story managers and the FAI writer.
		/// </summary>
		private CVolumeManager				m_pVolume;
		private CLayerBreak					m_pLayerBreak;
		/// <summary>
		/// Holds CPhysicalAllocationInfo items in the order they were added. That order is the
		/// physical order used by AllocateAD and GetPhysicalFileList, so IsLayerOver and
		/// GetLayerNoFromFileID depend on it.
		/// </summary>
		private ArrayList					m_pPhysicalGroup;
		/// <summary>
		/// Null until SetError is called. Nearly every failure path dereferences it, so SetError
		/// must come before any method that can fail.
		/// </summary>
		private CErrorDetail				m_pError;
		private CSeamlessConUnit			m_pScUnit;

		/// <summary>
		/// Maximum layer size in ECC blocks. A value of zero or less makes GetSpecMaxLayerSize
		/// return 0, which means no limit.
		/// </summary>
		private int							m_nMaxLayerEcc;
		/// <summary>
		/// When true, the metadata mirror is placed in front of the file m_nMirrorBeforeID. When
		/// false, it is placed just before the layer break or the end of the logical volume space.
		/// </summary>
		private bool						m_bMirrorSpec;
		private int							m_nMirrorBeforeID;	// ミラー前のID（ファイル指定）
		private byte						m_nMirrorLayerNo;	// ミラー前のレイヤー
		/// <summary>
		/// Zero means the mirror position has not been chosen yet. The allocators place the mirror
		/// only while this is zero, and AllocateAED resets it before re-running.
		/// </summary>
		private int							m_nMirrorLBN;		// ミラー前のLBN

		private DateTime					m_dCommonDate;
		/// <summary>
		/// Set true by the CommonDate setter. CreateUdfXml writes a Common_data row only when it is
		/// true.
		/// </summary>
		private bool						m_bCommonDateValid;

		private MuxDriveType				m_driveType;

		private CAllocateThread				m_pAllocThread;

		private ErrorDelegate				m_pED;
		private WarningDelegate				m_pWD;
		/// <summary>
		/// Null until CpInfo is assigned. CreateCPTableFile, both UCD writers and
		/// WriteContentHashTable read IsValid on it without a null check.
		/// </summary>
		private CCPInfo						m_cpInfo;
		private ushort						m_cmfType;

		/// <summary>
		/// Written by Allocate, and handed to the CP table writer, only when CpInfo is valid.
		/// </summary>
		private CContentHashTable			m_contentHashTable;

		/// <summary>
		/// The delegates go to the base class and are also kept here, because the CLayerBreak,
		/// manager and file-writer objects built later each take them.
		/// </summary>
		public CAllocator(ErrorDelegate pED, WarningDelegate pWD) : base(pED,pWD)
		{
			m_bBackUpFileAdjustDone = false;
			m_bLayerBreakDone = false;
			m_pError = null;

			m_pVolume = new CVolumeManager();
			m_pPhysicalGroup = new ArrayList();

			m_nMaxLayerEcc = 0;
			m_bMirrorSpec = false;
			m_nMirrorLayerNo = 0;
			m_bCommonDateValid = false;

			m_pED = pED;
			m_pWD = pWD;
			// The default CMF type selects the CP-table and three-path UCD output. Set CMFType to
			// CMFTYPE.BDCMF to get the BD CMF, FAI and single UCD files instead.
			m_cmfType = (ushort)CMFTYPE.SONY;
		}

		/// <summary>
		/// Error情報をセットする
		/// </summary>
		/// <param name="pError">Error詳細情報を管理するクラス</param>
		public void SetError(CErrorDetail pError)
		{
			// The volume manager gets the same error object so its failures land in one list.
			// CLayerBreak receives the object only when SetLayerBreak runs, so call this first.
			m_pError = pError;
			if(m_pVolume != null)
			{
				m_pVolume.SetError(pError);
			}
		}

		/// <summary>
		/// 作成するスレッドを取得
		/// </summary>
		/// <param name="pAllocThread"></param>
		public void SetAlocateThread(CAllocateThread pAllocThread)
		{
			m_pAllocThread = pAllocThread;
		}

		/// <summary>
		/// アドレス割り当て
		/// </summary>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Allocate()
		{
			// With no placement groups there is nothing to allocate, and false is returned without
			// any error info being set.
			if(m_pPhysicalGroup.Count == 0)
			{
				return false;
			}

			// A zero metadata length is treated as failure. The steps below run strictly in order,
			// and the first false stops the whole allocation.
			uint metadataLength = m_pVolume.CalcMetaDataSectors();
			if(metadataLength == 0)
			{
				m_pError.SetErrorList( 
						CErrorDetail.FileAllocatorErrorCode.STS_METADATA_LENGTH_CALCULATION_FAIL, 
						this);
				base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				return false;
			}

			// すべてのファイルにLBNを割り当てて、スペースセットを割り当てる
			if(AllocateAD() == false)
			{
				return false;
			}

			// Extent数が多い場合はAEDにLBNを割り当てる
			if(IsRequiredAED())
			{
				// Reached only when some file ended up with more than 112 extents. AllocateAED
				// clears every extent and runs AllocateAD again with the larger metadata. The
				// checks that follow therefore always see the final addresses.
				if(AllocateAED() == false)
				{
					return false;
				}
			}

			// Acc-KeyはレイヤーブレイクにかからないようにAccKeyLBN自体を調整する
			if(AACSKeyFileLayerCheck() == false)
			{
				return false;
			}

			// ContentHashTableの書き込み
			if(WriteContentHashTable() == false)
			{
				return false;
			}

			// Content.certにAccKeyLBNを反映する
			if(UpdateContentCertFile() == false)
			{
				return false;
			}

			// アドレスチェック
			if(AddressCheck() == false)
			{
				return false;
			}

			// Success means AllocateAD, the optional AED pass, AACSKeyFileLayerCheck, the
			// hash-table write, UpdateContentCertFile and AddressCheck all returned true.
			return true;
		}

		/// <summary>
		/// 論理ファイル構造にディレクトリを追加
		/// </summary>
		/// <param name="nParentDirId">親ディレクトリID</param>
		/// <param name="nDirId">ディレクトリID</param>
		/// <param name="pFilename">ファイル名</param>
		/// <returns></returns>
		public CAllocationDirectory AddLogicalDirectory(uint nParentDirId, uint nDirId, string pFilename)
		{
			// Forwards directly to the volume manager and returns its result unchanged; no error
			// is recorded here.
			CAllocationDirectory pDir;
			pDir = m_pVolume.AddDirectory( 
									nParentDirId,
									nDirId,
									pFilename);
			return pDir;
		}

		/// <summary>
		/// 論理ファイル構造にファイルを追加
		/// </summary>
		/// <param name="nDirId">ディレクトリID</param>
		/// <param name="nFileId">ファイルID</param>
		/// <param name="pFilename">ファイル名</param>
		/// <param name="pFilePath">ファイルパス</param>
		/// <param name="pImfFolder">ImageFolderパス</param>
		/// <returns></returns>
		public CAllocationFile AddLogicalFile(uint nDirId, uint nFileId, string pFilename, string pFilePath, string pImfFolder)
		{
			CAllocationFile pFile;
			
			// Forwards to the volume manager. Files must be added here before AddPhysicalFileGroup
			// can find them by ID.
			pFile = m_pVolume.AddFile(	nDirId,
										nFileId,
										pFilename,
										pFilePath,
										pImfFolder);
			return pFile;
		}

		/// <summary>
		/// 配置グループを追加
		/// 配置グループを指定しない場合はNuのみ追加する。
		/// </summary>
		/// <param name="byAllocationType">グループタイプ</param>
		/// <param name="nCount">ファイル数</param>
		/// <param name="nFileId">ファイルテーブル</param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool AddPhysicalFileGroup(byte byAllocationType, int nCount, uint[] nFileId)
		{
			int i;
			CAllocationFile pAllocFile = null;
			CPhysicalAllocationInfo pGroup = null;
			string pMsg = null;
			// A count of zero or less adds no group and still reports success. Otherwise nFileId
			// must hold at least nCount entries.
			if(nCount <= 0)
			{
				return true;
			}

			pGroup = new CPhysicalAllocationInfo(byAllocationType);
			if(pGroup == null)
			{
				return false;
			}

			// Each ID is looked up in the logical tree. Files before an unknown ID keep the new
			// GroupType even though the group is then not added. On success, the group is
			// appended, so call order fixes the physical order.
			for(i = 0 ; i < nCount ; i++)
			{
				pAllocFile = m_pVolume.SearchFile(nFileId[i]);
				if(pAllocFile == null)
				{
					pMsg = string.Format(
									"Undefined FileID({0}) in <Logical_dir_struct>.",
									nFileId[i]);

					m_pError.SetErrorList( 
							CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL, 
							this, pMsg);

					base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
					return false;
				}
				// 配置グループタイプをここで埋める
				pAllocFile.GroupType = byAllocationType;
				// The file object itself goes into the group, so later extent changes made through
				// the group are seen through the volume manager too.
				pGroup.AddFile(pAllocFile);
			}

			// 配置グループを追加
			m_pPhysicalGroup.Add(pGroup);
			return true;
		}

		/// <summary>
		/// レイヤーブレイクを記憶する
		/// ★パイプラインアルゴリズム用
		/// </summary>
		/// <param name="bLayerBreak">レイヤーブレイクを挿入する場合はTrue</param>
		/// <param name="bLayerOver">レイヤーブレイクが前後どちらか(True:後、False:前)</param>
		/// <param name="nLayerBreak_FileId">ファイルID</param>
		/// <param name="nLayerBreak_StcId">STCID</param>
		/// <param name="nLayerBreak_Pts">PTS</param>
		/// <param name="nRange">間隔</param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool SetLayerBreak(	[MarshalAs(UnmanagedType.U1)]	bool bLayerBreak,
									[MarshalAs(UnmanagedType.U1)]	bool bLayerOver, 
									uint nLayerBreak_FileId,
									uint nLayerBreak_StcId,
									uint nLayerBreak_Pts,
									uint nRange)
		{
			CAllocationFile pFile;
			// Without a break only the layer count is set, to 1, and m_pLayerBreak is left as it
			// was.
			if(bLayerBreak == false)
			{
				m_pVolume.NumOfLayers = 1;
				return true;
			}

			// レイヤー分割点情報を入力
			pFile = m_pVolume.SearchFile(nLayerBreak_FileId);
			if(pFile == null)
			{
				m_pError.SetErrorList( 
						CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
						this, "break_before_File_ID is not found.");
				base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				return false;
			}

			// A break after a file is accepted only inside a stream file; a break before a file
			// may target any file.
			if(bLayerOver == true && pFile.IsStreamFile == false)
			{
				m_pError.SetErrorList( 
						CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
						this, "Layer break file is not .m2ts");
				base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				return false;

			}
			// CLayerBreak receives the error object, drive type and mirror flag as they stand now.
			// Later calls to SetDriveType or IsMirrorSpec do not reach it, so set those first.
			m_pLayerBreak = new CLayerBreak(pFile, nLayerBreak_FileId, nLayerBreak_StcId, nLayerBreak_Pts, m_pED, m_pWD);
			m_pLayerBreak.SetVolumeManager(m_pVolume);
			m_pLayerBreak.SetError(m_pError);
			m_pLayerBreak.SetRange(nRange);
			m_pLayerBreak.SetDriveType(m_driveType);
			m_pLayerBreak.MirrorSpec = m_bMirrorSpec;
			m_pLayerBreak.LayerOver = bLayerOver;
			// From here on, the layer count is 2. AllocateAD will fail unless the break file is
			// actually reached during allocation.
			m_pVolume.NumOfLayers = 2;
			return true;
		}

		/// <summary>
		/// Builds the six-slot array InternalWarning expects: component, class and calling method
		/// in slots 0 to 2, slots 3 and 4 empty, and the message in slot 5. The returned choice
		/// goes back to the caller; SetVolumeInfo aborts on any nonzero value.
		/// </summary>
		private int DoWarning( MuxCommon.MuxStatusCode code, string pMsg )
		{
			// Warningコードを取得
			System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();

			string funcName = "";
			if ( stackTrace.FrameCount >= 2 )
			{
				// Frame 1 is the method that called DoWarning, so its name is reported, not
				// DoWarning itself.
				funcName = stackTrace.GetFrame( 1 ).GetMethod().Name;
			}

			// デリゲート
			string[] delegateStrArray = new string [6];
			for ( int i = 0; i < delegateStrArray.Length; ++i )
			{
				delegateStrArray[ i ] = "";
			}

			// コンポーネント名
			delegateStrArray[ 0 ] = "FS Component";
			// クラス名
			delegateStrArray[ 1 ] = "CAllocator";
			// 関数名
			delegateStrArray[ 2 ] = funcName;

			// エラーメッセージ
			delegateStrArray[ 5 ] = pMsg;

			// 警告コールバック関数起動
			int result = this.InternalWarning(	code, delegateStrArray );

			delegateStrArray = null;

			// ユーザの選択結果が返却される
			return result;
		}

		/// <summary>
		/// ポリューム情報を入力する
		/// </summary>
		/// <param name="pVolumeId">Volume ID</param>
		/// <param name="pVolumeSetId">Volume Set ID</param>
		/// <param name="AppId">Application ID</param>
		/// <param name="ImpId">Implementation ID</param>
		/// <param name="ImpUse">Implementation Use</param>
		/// <param name="pLogicalId">Logical ID</param>
		/// <param name="pFileSetId">File Set ID</param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool SetVolumeInfo(
				string pVolumeId,
				string pVolumeSetId,
				string AppId,
				string ImpId,
				string ImpUse,
				string pLogicalId,
				string pFileSetId)
		{
			// The fields are checked in a fixed order and the first failure is the only one
			// reported. Nothing is stored unless every check passes, so a failed call leaves the
			// previous identifiers in place.
			string pMsg = null;
			if(pVolumeId == null || pVolumeId.Length == 0)
			{
				m_pError.SetErrorList( 
						CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
						this, "Length of <Volume_ID> is invalid.");
				base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				return false;
			}

			if(pVolumeSetId == null || pVolumeSetId.Length == 0)
			{
				m_pError.SetErrorList( 
						CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
						this, "Length of <Volume_Set_ID> is invalid.");
				base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				return false;
			}

			if(AppId == null || AppId.Length == 0)
			{
				m_pError.SetErrorList( 
						CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
						this, "Length of <Application_ID> is invalid.");
				base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				return false;
			}
			else
			{
				// The index is reached only after the empty case has returned. Application_ID and
				// Implementation_ID must start with '*'; for example, "*MyApp" passes and "MyApp"
				// fails.
				if(AppId[0] != '*')
				{
					m_pError.SetErrorList( 
							CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
							this, "The first character of <Application_ID> is not '*'.");
					base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
					return false;
				}
			}

			if(ImpId == null || ImpId.Length == 0)
			{
				m_pError.SetErrorList( 
						CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
						this, "Length of <Implementation_ID> is invalid.");
				base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				return false;
			}
			else
			{
				if(ImpId[0] != '*')
				{
					m_pError.SetErrorList( 
							CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
							this, "The first character of <Implementation_ID> is not '*'.");
					base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
					return false;
				}
			}

			if(ImpUse == null || ImpUse.Length == 0)
			{
				m_pError.SetErrorList( 
						CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
						this, "Length of <Implementation_Use> is invalid.");
				base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				return false;
			}

			if(pLogicalId == null || pLogicalId.Length == 0)
			{
				m_pError.SetErrorList( 
						CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
						this, "Length of <Logical_Volume_ID> is invalid.");
				base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				return false;
			}

			if(pFileSetId == null || pFileSetId.Length == 0)
			{
				m_pError.SetErrorList( 
						CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
						this, "Length of <File_Set_ID> is invalid.");
				base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				return false;
			}

			// A short Volume_Set_ID is only a warning. For example, "ABC" (length 3) prompts the
			// user; a result of 0 continues, and any other result aborts with
			// STS_ALLOCATE_ABORTED.
			if(pVolumeSetId.Length < 16)
			{
				pMsg = "The length of <Volume_Set_ID> is necessary for 16 or more.";
				if(DoWarning(MuxStatusCode.ERROR_ALLOCATOR_VOLSET, pMsg) != 0)
				{
					m_pError.SetErrorList( 
							CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_ABORTED,
							this, pMsg);
					base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
					return false;
				}
			}

			m_pVolume.VolumeID				= pVolumeId;
			m_pVolume.VolumeSetID			= pVolumeSetId;
			m_pVolume.ApplicationID			= AppId;
			m_pVolume.ImplementationID		= ImpId;
			m_pVolume.ImplementationUse		= ImpUse;
			m_pVolume.LogicalVolumeID		= pLogicalId;
			m_pVolume.FileSetID				= pFileSetId;
			return true;
		}

		/// <summary>
		/// 分離個別XMLファイルを出力する
		/// </summary>
		/// <param name="pOutputFile"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CreateUdfXml(
				string	pOutputFile,
				string	pImage,
				string	pDigest,
				string	pImage0,
				string	pDigest0,
				string	pImage1,
				string	pDigest1)
		{
			// Reused twice: first for the layer break point (0 when no break was placed), then for
			// the start of the metadata mirror extent.
			uint												pLayerBreak = 0;
			udf_image										pUdf;
			udf_image.identifierRow							pId;
			udf_image.logical_dir_structRow					pLogicalStruct;
			udf_image.physical_dir_structRow				pExtentStruct;
			udf_image.metadataRow							pMetadata;
			udf_image.metadata_extentRow					pMetadataExtent;
			udf_image.metadata_mirrorRow					pMetadataMirror;		
			udf_image.metadata_mirror_extentRow				pMetadataMirrorExtent;	
			DirectoryNotFoundException						dirEx;
			FileNotFoundException							fileEx;
			Exception										ex;
			Assembly										myAssembly = null;
			string											strSchemaPath = null;

			myAssembly		= Assembly.GetExecutingAssembly();
			// The schema is loaded from udf_image.xsd in the directory of the running assembly. If
			// that file is missing, or the output directory does not exist, the catch blocks below
			// report it.
			strSchemaPath	= string.Format(@"{0}\udf_image.xsd", Path.GetDirectoryName(myAssembly.Location));
			pUdf			= null;
			pId				= null;
			pLogicalStruct	= null;
			pExtentStruct	= null;
			pMetadata		= null;
			pMetadataExtent	= null;
			pMetadataMirror = null;
			dirEx			= null;
			fileEx			= null;
			ex				= null;

			try
			{
				// querySetTablesを初期化
				pUdf = new udf_image();
				pUdf.ReadXmlSchema(strSchemaPath);
				//volume
				pUdf.volume.AddvolumeRow(m_pVolume.GetVolumeSpaceLength());
				//レイヤー分割点
				if(m_bLayerBreakDone)
				{
					// LayerBreakPoint is meaningful only after allocation reached the break file,
					// so a requested but unplaced break writes 0.
					pLayerBreak = m_pLayerBreak.LayerBreakPoint;
				}
				pUdf.layer_break_point.Addlayer_break_pointRow(pLayerBreak);
				//パーティション
				pUdf.partition.AddpartitionRow(1);

				//ルートディレクトリのID,PathはIDで0にする
				//identifier
				pId = (udf_image.identifierRow)pUdf.identifier.NewRow();
				pId.volume_id		= m_pVolume.VolumeID;
				pId.volume_set_id	= m_pVolume.VolumeSetID;
				pId.application_id	= m_pVolume.ApplicationID;
				pId.implementation_id = m_pVolume.ImplementationID;
				pId.implementation_use = m_pVolume.ImplementationUse;
				pId.logical_volume_id = m_pVolume.LogicalVolumeID;
				pId.file_set_id		= m_pVolume.FileSetID;
				// Without a valid recording date, the column is written as null instead of a
				// default DateTime.
				if(m_pVolume.IsRecordingDateValid == true)
				{
					DateTime dt;
					DateTime recordingDate = m_pVolume.RecordingDate;

					dt = recordingDate;
					pId.Recording_date_time = dt;
				}
				else
				{
					pId.SetRecording_date_timeNull();
				}

				pUdf.identifier.Rows.Add(pId);

				//形式上空要素を入れておく
				pLogicalStruct	 = pUdf.logical_dir_struct.Addlogical_dir_structRow();
				WriteLogicalStructToUdfXml(pUdf,
						pLogicalStruct, m_pVolume.GetLogicalRootDirectory());

				// A single physical row is shared by every file in the tree; the recursive writer
				// flattens all subdirectories under it.
				pExtentStruct = pUdf.physical_dir_struct.Addphysical_dir_structRow();
				WritePhysicalStructToUdfXml(pUdf,
						pExtentStruct, m_pVolume.GetLogicalRootDirectory());

				// The metadata extent row gets 32 as its first value and the metadata file length.
				pMetadata = pUdf.metadata.AddmetadataRow(0);
				pMetadataExtent =  pUdf.metadata_extent.Addmetadata_extentRow(
						32,
						m_pVolume.MetadataFile,
						pMetadata);

				// Metadata Mirror
				if(IsMirrorSpec)
				{
					// In both branches, the mirror extent starts 32 past m_nMirrorLBN. For
					// example, with m_nMirrorLBN 50000 and a 64-sector mirror, CalcLayerBreakLBN
					// sets LayerBreakPoint to 50096, and 50096 − 64 = 50032 = 50000 + 32. Without
					// a break, the mirror sits at the end of the logical volume space.
					pLayerBreak = (uint)m_nMirrorLBN + 32;
				}
				else
				{
					if(m_bLayerBreakDone)
					{
						pLayerBreak = m_pLayerBreak.LayerBreakPoint - m_pVolume.MetadataMirrorFile;
					}
					else
					{
						pLayerBreak = m_pVolume.GetLogicalVolumeSpaceLength() - m_pVolume.MetadataMirrorFile;
					}
				}
				// The mirror row stores the sector just before the mirror extent; in the example
				// above it is 50031.
				pMetadataMirror = pUdf.metadata_mirror.Addmetadata_mirrorRow(pLayerBreak - 1);
				pMetadataMirrorExtent = pUdf.metadata_mirror_extent.Addmetadata_mirror_extentRow(
						pLayerBreak, m_pVolume.MetadataMirrorFile, pMetadataMirror);

				//出力ファイル
				pUdf.output.AddoutputRow("", "", "", "", "", "");
				// All six names are written as given, including empty ones for layers that are not
				// used.
				pUdf.output[0].Filename_Image = pImage;
				pUdf.output[0].Filename_Image_digest = pDigest;
				pUdf.output[0].Filename_Image0 = pImage0;
				pUdf.output[0].Filename_Image0_digest = pDigest0;
				pUdf.output[0].Filename_Image1 = pImage1;
				pUdf.output[0].Filename_Image1_digest = pDigest1;

				//アロケーションログ
				pUdf.alloc_log.Addalloc_logRow(
						m_pVolume.GetLogicalVolumeSpaceLength(),
						m_pVolume.MetadataMirrorFile,
						0);

				//共通データ
				if(IsCommonDateValid == true)
				{
					DateTime dt;
					dt = CommonDate;
					pUdf.Common_data.AddCommon_dataRow(dt);
				}

				//UIDマッピングデータ
				WriteUIDMappingDataToUdfXml(pUdf);

				//XMLに出力
				pUdf.WriteXml(pOutputFile);
			}
			catch(System.IO.DirectoryNotFoundException dirAllocEx)
			{
				// Missing directories or files map to ERROR_ALLOCATOR_FS_OUT; any other exception
				// maps to ERROR_RWFILE. The specific catches must stay ahead of the general one.
				dirEx = dirAllocEx;
				m_pError.SetErrorList( 
						CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, 
						this, dirEx.Message);
				base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR_FS_OUT, m_pError.GetErrorList());
				return false;
			}
			catch(System.IO.FileNotFoundException fileAllocEx)
			{
				fileEx = fileAllocEx;
				m_pError.SetErrorList( 
						CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, 
						this, fileEx.Message);
				base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR_FS_OUT, m_pError.GetErrorList());
				return false;
			}
			catch(Exception allocEx)
			{
				ex = allocEx;
				m_pError.SetErrorList( 
						CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, 
						this, ex.Message );
				base.SetErrorInfo(MuxStatusCode.ERROR_RWFILE, m_pError.GetErrorList());
				return false;
			}
			return true;
		}

		/// <summary>
		/// ピックファイルを作成する
		/// </summary>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]	
		public bool CreatePicFile(string	pOutputFile)
		{
			bool			bResult = true;
			CPicFile		pFile = null;
			int				nLength;

			bResult = true;
			pFile = new CPicFile();
			// The size is the layer count times 14, plus 1. For example, two layers give 29 and
			// one layer gives 15.
			nLength = (int)(m_pVolume.NumOfLayers) * (14) + 1;
			pFile.SetFileSize((uint)nLength);
			pFile.SetError(m_pError);
			pFile.SetDriveType(m_driveType);
			bResult = pFile.Open(pOutputFile);
			if(bResult == true)
			{
				bResult = pFile.WriteNumOfLayer(m_pVolume.NumOfLayers);
			}

			if(bResult == true)
			{
				// The layer 0 record is always written. The layer 1 record is added only when
				// SetLayerBreak set two layers.
				bResult = pFile.WritePicInfo(0, 0, m_pVolume.GetLayerFAU(0), m_pVolume.GetLayerLAU(0));
			}
			if(bResult == true && m_pVolume.NumOfLayers == 2)
			{
				bResult = pFile.WritePicInfo(1, 0, m_pVolume.GetLayerFAU(1), m_pVolume.GetLayerLAU(1));
			}
			if(bResult == true)
			{
				bResult = pFile.Close();
			}

			// After the first failed step the later ones are skipped. The error info carries the
			// output path.
			if(bResult == false)
			{
				SetErrorInfo(
							MuxStatusCode.ERROR_ALLOCATOR_FS_OUT,
							m_pError.GetErrorList(),
							-1.0f,
							pOutputFile);
			}

			return bResult;
		}

		/// <summary>
		/// ファイルアドレスマップを出力する
		/// </summary>
		/// <param name="pOutputFile"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]	
		public bool CreateFileAddrMapFile(string	pOutputFile)
		{
			bool								bResult;
			CFileAddrMap						pFile = null;
			CAllocationDirectory				pParent;
			pFile = new CFileAddrMap();
			bResult = true;
			pFile.SetError(m_pError);
			// The file size must be known before Open, so it is computed up front by walking the
			// same tree that WriteFileAddrress walks.
			pFile.SetFileSize(CalcFileAddrMapFileSize());
			bResult = pFile.Open(pOutputFile);
			if(bResult == true)
			{
				// The file count comes first, then a depth-first walk from the root writes one
				// header and its extent units per file.
				bResult = pFile.WriteNumOfFile((int)(m_pVolume.GetNumOfAllFiles()));
			}
			if(bResult == true)
			{
				pParent = m_pVolume.GetLogicalRootDirectory();
				bResult = WriteFileAddrress(pFile, pParent);
			}
			if(bResult == true)
			{
				bResult = pFile.Close();
			}
			if(bResult == false)
			{
				SetErrorInfo(
							MuxStatusCode.ERROR_ALLOCATOR_FS_OUT,
							m_pError.GetErrorList(),
							-1.0f,
							pOutputFile);
			}
			return bResult;
		}

		/// <summary>
		/// ファイルアドレスマップファイルのサイズを取得する
		/// </summary>
		/// <returns></returns>
		public uint CalcFileAddrMapFileSize()
		{
			// Starts with the 2 bytes of the ushort file count. RecursiveOperations.AddSize then
			// adds each file's share while walking from the root.
			uint dataSize = (sizeof(ushort));
            RecursiveOperations.AddSize( ref dataSize, m_pVolume, m_pVolume.GetLogicalRootDirectory() );
			return dataSize;
		}

		/// <summary>
		/// CPS Unit Key Tableファイルを出力する
		/// </summary>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]	
		public bool CreateCPTableFile()
		{
			CCPTableFile						pCP = null;
			CCPInfoSonyCMF						pSonyCMF = null;

			// Does nothing and reports success when CP info is invalid or the CMF type is not the
			// default one. CpInfo must be set, because IsValid is read unconditionally.
			if((m_cpInfo.IsValid == false) || 
				CMFType != (ushort)CMFTYPE.SONY)
			{
				return true;
			}

			pSonyCMF = m_cpInfo as CCPInfoSonyCMF;
			pCP = new CCPTableFile(m_pED, m_pWD);
			pCP.SetError(m_pError);
			pCP.DriveType = m_driveType;
			pCP.AllocateThread = m_pAllocThread;
			// With a break, layer 0 uses CpTblPath0 and the break file, the before/after flag and
			// the break LBN. Without one, CpTblPath is used and all break fields are zero.
			if(m_pLayerBreak != null)
			{
				pCP.SetPath(pSonyCMF.CpTblPath0);
				pCP.LayerBreakFileID = m_pLayerBreak.LayerBreak_FileId;
				pCP.LayerBreakIsPTS = m_pLayerBreak.LayerOver;
				pCP.LayerBreakLBN = m_pLayerBreak.LayerBreakPoint;
			}
			else
			{
				pCP.SetPath(pSonyCMF.CpTblPath);
				pCP.LayerBreakFileID = 0;
				pCP.LayerBreakIsPTS = false;
				pCP.LayerBreakLBN = 0;
			}

			pCP.CHT = ContentHashTable;
			pCP.Files = GetPhysicalFileList();
			pCP.Version = pSonyCMF.Version;
			pCP.BCAFlag = pSonyCMF.BCAFlag;
			pCP.CpMode = pSonyCMF.CpMode;
			pCP.UniqueID = pSonyCMF.UniqueID;
			pCP.RegionCode = pSonyCMF.RegionCode;
			//レイヤー0のおわり、レイヤー1の長さ
			pCP.SectorCount = m_pVolume.GetLayerLength(0);
			pCP.OffsetLSN = 0;
			pCP.LayerFAU = m_pVolume.GetLayerFAU(0);
			pCP.LayerNo = 0;
			pCP.LayerCount = (m_pLayerBreak == null) ? (byte)1 : (byte)2;
			pCP.LayerSize = pSonyCMF.LayerSize;
			if(pCP.CreateFile() == false)
			{
				return false;
			}
			//レイヤブレイクがあれば、レイヤー1も作る
			if(m_pLayerBreak != null)
			{
				// The same writer is reused for layer 1, and only layer-specific fields change.
				// The offset is the layer 0 length; for example, a 12000000-sector layer 0 puts
				// layer 1 at LSN 12000000.
				pCP.SetPath(pSonyCMF.CpTblPath1);
				pCP.LayerNo = 1;
				pCP.SectorCount = m_pVolume.GetLayerLength(1);
				pCP.OffsetLSN = m_pVolume.GetLayerLength(0);
				pCP.LayerFAU = m_pVolume.GetLayerFAU(1);
				if(pCP.CreateFile() == false)
				{
					return false;
				}
			}

			// The last-configured writer is stored back on the CP info, so with two layers it
			// carries the layer 1 settings.
			pSonyCMF.CPTableFile = pCP;

			return true;
		}

		/// <summary>
		/// BD CMFファイルを出力する
		/// </summary>
		/// <param name="path">出力先名</param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CreateBDCMFFile(string path)
		{
			CBDCMFFile							bdcmf = null;
			bool								bRet = true;
			Exception							ex = null;

			// Only the BDCMF type produces this file; for any other type, true is returned and
			// nothing is written.
			if(CMFType == (ushort)CMFTYPE.BDCMF)
			{
				bdcmf = new CBDCMFFile(m_pED, m_pWD);
				bdcmf.SetAllocator(this);
				bdcmf.SetError(m_pError);
				bdcmf.SetDriveType(m_driveType);
				// With a break, the offset is the layer 0 length and the FAU is taken from layer
				// 1. Without one, both come from layer 0 and the offset is 0.
				if(m_pLayerBreak != null)
				{
					bdcmf.SetOffsetLSN(m_pVolume.GetLayerLength(0));
					bdcmf.SetLayerFAU(m_pVolume.GetLayerFAU(1));
				}
				else
				{
					bdcmf.SetOffsetLSN(0);
					bdcmf.SetLayerFAU(m_pVolume.GetLayerFAU(0));
				}

				// The sector count is always the layer 0 length, whether or not there is a break.
				bdcmf.SetSectorCount(m_pVolume.GetLayerLength(0));
				bdcmf.SetFileList(GetPhysicalFileList());
				// Starting from false means an exception thrown inside Open or Update leaves the
				// result false.
				bRet = false;
				try
				{
					bRet = bdcmf.Open(path, true);
					if(bRet == true)
					{
						bRet = bdcmf.Update();
					}
					bdcmf.Close();
				}
				catch(Exception exc)
				{
					ex = exc;
					bRet = false;
					m_pError.SetErrorList( 
								CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, 
								this, ex.Message);
					base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				}
				finally
				{
					bdcmf.Close();
				}
			}
			return bRet;
		}

		/// <summary>
		/// BD FAIファイルを出力する
		/// </summary>
		/// <param name="path">出力先</param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]	
		public bool CreateFAIFile(string path)
		{
			CBDCMFFAIFile							fai = null;
			bool									bRet = true;
			// As with the BD CMF file, only the BDCMF type writes anything; other types return
			// true.
			if(CMFType == (ushort)CMFTYPE.BDCMF)
			{
				fai = new CBDCMFFAIFile(m_pED, m_pWD);
				fai.SetVolumeManager(m_pVolume);
				fai.SetError(m_pError);
				bRet = fai.Create(path);
			}
			return bRet;
		}

		/// <summary>
		/// UCDファイルを出力する
		/// </summary>
		/// <param name="ucdPath">出力先</param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CreateUCDFile(string ucdPath, string ucdPath_0, string ucdPath_1, string bdcmf_ucdPath)
		{
			bool bRet = true;
			// The CMF type picks the writer. A type that is neither known value writes nothing and
			// returns true.
			if(CMFType == (ushort)CMFTYPE.SONY)
			{
				bRet = CreateUCDFileSonyCMF(ucdPath, ucdPath_0, ucdPath_1);
			}
			else if(CMFType == (ushort)CMFTYPE.BDCMF)
			{
				bRet = CreateUCDFileBDCMF(bdcmf_ucdPath);
			}
			return bRet;
		}

		/// <summary>
		/// UCDファイルをSonyCMFのCmfFile向けに出力する
		/// </summary>
		/// <param name="ucdPath">出力先</param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CreateUCDFileSonyCMF(string ucdPath, string ucdPath_0, string ucdPath_1)
		{
			CUCDFile				ucd		= null;

			// Skipped only when CP info is invalid and a needed path is empty: ucdPath for one
			// layer, or either layer path for two layers. With valid CP info, the files are
			// written whatever the paths are.
			if(m_cpInfo.IsValid == false &&
				((m_pLayerBreak == null && ucdPath.Length == 0) || (m_pLayerBreak != null && (ucdPath_0.Length == 0 || ucdPath_1.Length == 0))))
			{
				return true;
			}
			ucd				= new CUCDFile(m_pED, m_pWD);
			ucd.SetError(m_pError);
			ucd.AllocateThread = m_pAllocThread;
			ucd.DriveType = m_driveType;
			ucd.CMFType = (ushort)CMFTYPE.SONY;
			//Bus Encryption Flag
			if(m_cpInfo.IsValid == true)
			{
				// The bus encryption flag is copied only from valid CP info; otherwise CUCDFile
				// keeps its own setting.
				ucd.BusEncryptionEnabled = m_cpInfo.BusEncryptionEnabled;
			}
			// The break fields mirror those of the CP table: break file, before/after flag and
			// break LBN for two layers, and zeros for one.
			if(m_pLayerBreak != null)
			{
				ucd.SetPath(ucdPath_0);
				ucd.LayerBreakFileID = m_pLayerBreak.LayerBreak_FileId;
				ucd.LayerBreakIsPTS = m_pLayerBreak.LayerOver;
				ucd.LayerBreakLBN = m_pLayerBreak.LayerBreakPoint;
			}
			else
			{
				ucd.SetPath(ucdPath);
				ucd.LayerBreakFileID = 0;
				ucd.LayerBreakIsPTS = false;
				ucd.LayerBreakLBN = 0;
			}

			//レイヤー0のおわり、レイヤー1の長さ
			ucd.SectorCount = m_pVolume.GetLayerLength(0);
			// Files come from the placement groups in allocation order.
			ucd.Files = GetPhysicalFileList();
			ucd.LayerNo = 0;
			ucd.OffsetLSN = 0;
			if(ucd.CreateFile() == false)
			{
				return false;
			}
			//レイヤブレイクがあれば、レイヤー1も作る
			if(m_pLayerBreak != null)
			{
				// The second file reuses the writer, with offset equal to the layer 0 length and
				// the layer 1 sector count.
				ucd.SetPath(ucdPath_1);
				ucd.LayerNo = 1;
				ucd.SectorCount = m_pVolume.GetLayerLength(1);
				ucd.OffsetLSN = m_pVolume.GetLayerLength(0);
				if(ucd.CreateFile() == false)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// UCDファイルをBD CMFのFAI向けに出力する
		/// </summary>
		/// <param name="bdcmf_ucdPath"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CreateUCDFileBDCMF(string bdcmf_ucdPath)
		{
			CUCDFile				ucd		= null;

			ucd				= new CUCDFile(m_pED, m_pWD);
			ucd.SetError(m_pError);
			ucd.AllocateThread = m_pAllocThread;
			ucd.DriveType = m_driveType;
			ucd.CMFType = (ushort)CMFTYPE.BDCMF;
			//Bus Encryption Flag
			if(m_cpInfo.IsValid == true)
			{
				ucd.BusEncryptionEnabled = m_cpInfo.BusEncryptionEnabled;
			}
			// One file always covers the whole disc here, so the break fields stay zero even when
			// a break exists.
			ucd.SetPath(bdcmf_ucdPath);
			ucd.LayerBreakFileID = 0;
			ucd.LayerBreakIsPTS = false;
			ucd.LayerBreakLBN = 0;

			//レイヤー0のおわり、レイヤー1の長さ
			ucd.SectorCount = m_pVolume.GetLayerLength(0);
			// With a break, the lengths of both layers are added. For example, 12000000 + 11000000
			// gives a sector count of 23000000.
			if(m_pLayerBreak != null)
			{
				ucd.SectorCount += m_pVolume.GetLayerLength(1);
			}
			ucd.Files = GetPhysicalFileList();
			ucd.LayerNo = 0;
			ucd.OffsetLSN = 0;
			if(ucd.CreateFile() == false)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 記録日時を入力する
		/// </summary>
		/// <param name="dt"></param>
		public void SetRecordingDate(DateTime dt)
		{
			// Stored on the volume manager, which CreateUdfXml queries through
			// IsRecordingDateValid and RecordingDate.
			m_pVolume.RecordingDate = dt;
		}

		/// <summary>
		/// シームレス再生制御情報管理クラスのセット
		/// </summary>
		/// <param name="pScUnit">シームレス再生制御情報管理クラス</param>
		public void SetSeamlessConUnit(CSeamlessConUnit pScUnit)
		{
			m_pScUnit = pScUnit;
		}

		/// <summary>
		/// インターリーブ済みグループのインターリーブ計算
		/// </summary>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Interleave()
		{
			int					i;
			bool					bResult;
			CPhysicalAllocationInfo	pAllocInfo = null;
			bResult = true;
			// Only INTERLEAVE groups are processed, in list order, and the first failure stops the
			// loop. AllocateAD calls this after the layer lengths are settled.
			for( i = 0 ; i < m_pPhysicalGroup.Count ; i++ )
			{
				pAllocInfo = m_pPhysicalGroup[i] as CPhysicalAllocationInfo;
				if(pAllocInfo.AllocationType == (byte)AlgoType.INTERLEAVE)
				{
					bResult = InterleaveGroup(pAllocInfo);
					if(bResult == false)
					{
						break;
					}
				}
			}
			return bResult;
		}

		/// <summary>
		/// マルチストーリーのグループを処理する
		/// </summary>
		/// <param name="pGrp"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool InterleaveGroup(CPhysicalAllocationInfo pGrp)
		{
			CMultiStoryManager			pMgr = null;
			int							i;
			CExtent						pExtent = null;
			CAllocationFile				pFile = null;

			// Each call builds a fresh manager, so no state carries over between groups.
			pMgr = new CMultiStoryManager(m_pED, m_pWD);
			pMgr.SetError(m_pError);
			pMgr.SetSeamlessConUnit(m_pScUnit);
			pMgr.SetAllocator(this);
			pMgr.SetVolumeManager(m_pVolume);

			pMgr.SetDriveType( m_driveType );

			for(i = 0 ; i < pGrp.NumOfFiles ; i++)
			{
				pFile = pGrp.GetFile(i);
				// The start comes from the first extent of the group's first file, placed earlier
				// by AllocateMultiStory. That file must already have an extent. An empty group
				// leaves the start unset and goes straight to CalcExtent.
				if(i == 0)
				{
					pExtent = pFile.GetExtent(0);
					pMgr.m_nLBN = pExtent.LBN;
					pMgr.m_nLayer = pExtent.Layer;
				}
				pMgr.AddFile(pFile);
			}
			return pMgr.CalcExtent();
		}

		/// <summary>
		/// BDFJ Modeにおける制約情報が遵守されているかを事前にチェックする処理 
		/// </summary>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CheckLayerSize()
		{
			uint								nSpecMaxLayerSize;
			uint								nCurLayerSizeAtLayer0;
			uint								nCurLayerSizeAtLayer1;

			// A limit of 0 means no limit, so the check passes.
			nSpecMaxLayerSize = GetSpecMaxLayerSize();
			if(nSpecMaxLayerSize == 0)
			{
				//規格上の上限が存在しない場合は何もせずOK
				return true;
			}
			// Only layer 0 is compared with the limit. The layer 1 length appears only in the
			// message, as 0 when there is no break.
			nCurLayerSizeAtLayer0 = m_pVolume.GetLayerLength(0);
			//規格
			if(nCurLayerSizeAtLayer0 > nSpecMaxLayerSize)
			{
				nCurLayerSizeAtLayer1 = (m_pLayerBreak != null) ? m_pVolume.GetLayerLength(1) : 0;
				ThrowMuxErr(MuxStatusCode.ERROR_ALLOCATOR_SI_LAYER_CAPACITY,
								nCurLayerSizeAtLayer0.ToString(),
								nCurLayerSizeAtLayer1.ToString(),
								nSpecMaxLayerSize.ToString() );
				return false;
			}
			return true;
		}

		/// <summary>
		/// AC/DC-3仕様上の提案最大レイヤーサイズを計算する
		/// </summary>
		/// <returns></returns>
		public uint GetSpecMaxLayerSize()
		{
			uint								nSpecMaxLayerSize;
			// Converts ECC blocks to sectors. For example, MaxLayerEcc 100000 gives 3200000
			// sectors at 32 per block, or 1600000 for DRIVE_TYPE_BD_DUAL, which uses 16.
			if(m_nMaxLayerEcc > 0)
			{
				//1ECCブロック = 32セクタ
				int nPhysTrackPath = 32;
				
				if( m_driveType == MuxBase.MuxDriveType.DRIVE_TYPE_BD_DUAL )
				{
					nPhysTrackPath = 16;
				}

				nSpecMaxLayerSize = (uint)(m_nMaxLayerEcc * nPhysTrackPath);
			}
			else
			{
				//指定範囲
				nSpecMaxLayerSize = 0;
			}
			return nSpecMaxLayerSize;
		}

		/// <summary>
		/// WriteContentHashTable
		/// </summary>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool WriteContentHashTable()
		{
			bool bResult;
			// ContentHashTable must be set whenever CpInfo is valid. Without valid CP info,
			// nothing is written and the result is success.
			if(CpInfo.IsValid == true)
			{
				bResult = ContentHashTable.WriteFile();
			}
			else
			{
				bResult = true;
			}
			return bResult;
		}

		/// <summary>
		/// すべてのアドレスが正しいかをチェックする処理 
		/// </summary>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool AddressCheck()
		{
			CAddressChecker						pChecker = null;
			pChecker = new CAddressChecker();
			// The checker sees every grouped file in allocation order. Its own message becomes the
			// error text.
			pChecker.Files = GetPhysicalFileList();
			if(pChecker.DoCheck() == false)
			{	
				m_pError.SetErrorList( 
							CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL,
							this, pChecker.m_errMsg);
				base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR_ADDRESS_CONFIRM, m_pError.GetErrorList());
				return false;
			}
			return true;
		}

		/// <summary>
		/// 論理ファイル構造からItemIDをキーに物理アドレスを引いてくる
		/// </summary>
		/// <param name="nID">ItemID</param>
		/// <returns></returns>
		public CAllocationFile FindFile(uint nID)
		{
			int										i, nYY;
			CAllocationFile							pFile = null;
			CPhysicalAllocationInfo					pGrp = null;
			
			pFile = null;
			// Only files that belong to a placement group are searched, not the whole logical
			// tree. The first match in group order wins, and null means no group holds the ID.
			for(nYY = 0 ; nYY < m_pPhysicalGroup.Count ; nYY++)
			{
				pGrp = m_pPhysicalGroup[nYY] as CPhysicalAllocationInfo;
				for(i = 0 ; i < pGrp.NumOfFiles ; i++)
				{
					pFile = pGrp.GetFile(i) as CAllocationFile;
					if(pFile.FileId == nID)
					{
						return pFile;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// 論理グループ中の物理ファイルを返す
		/// </summary>
		/// <returns></returns>
		public ArrayList GetPhysicalFileList()
		{
			int										i, nYY;
			CAllocationFile							pFile = null;
			CPhysicalAllocationInfo					pGrp = null;
			ArrayList								pCopyList = null;
			pFile = null;
			// Returns null when the group list itself is null. Otherwise the result is a new list,
			// but it holds the same file objects, so changes made through it affect the
			// allocation.
			if(m_pPhysicalGroup == null)
			{
				return null;
			}
			pCopyList = new ArrayList();
			for(nYY = 0 ; nYY < m_pPhysicalGroup.Count ; nYY++)
			{
				pGrp = m_pPhysicalGroup[nYY] as CPhysicalAllocationInfo;
				for(i = 0 ; i < pGrp.NumOfFiles ; i++)
				{
					pCopyList.Add(pGrp.GetFile(i));
				}
			}
			return pCopyList;
		}

		/// <summary>
		/// nFromIDからnToIDの間でレイヤブレークしているかを判定する
		/// </summary>
		/// <param name="nFromID"></param>
		/// <param name="nToID"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsLayerOver(uint nFromID, uint nToID)
		{
			int									i;
			CAllocationFile						pFile = null;
			bool								bFound;
			bool								bLayerOver;
			ArrayList							pCopyList = null;

			// A single-layer volume never crosses a layer.
			if(m_pLayerBreak == null)
			{
				return false;
			}

			bFound = false;
			bLayerOver = false;
			// The IDs are swapped when RecursiveOperations.IsReversedOrder reports them reversed.
			// The walk below assumes nFromID comes first in physical order.
			pCopyList = GetPhysicalFileList();
			//入れ替わっていたら戻す
			if(RecursiveOperations.IsReversedOrder(nFromID, nToID, pCopyList) == true)
			{
				RecursiveOperations.SwapIDs(ref nFromID, ref nToID);
			}
			// The from file itself is never tested as the break file. For example, in order A, B,
			// C with the break before B, IsLayerOver(A, B) and (A, C) are true. With the break
			// after B, (A, C) is true but (A, B) and (B, C) are false.
			for(i = 0 ; i < pCopyList.Count ; i++)
			{
				pFile = pCopyList[i] as CAllocationFile;
				if(pFile.FileId == nFromID)
				{
					bFound = true;
				}
				else
				{
					// A break before the file counts as a crossing at once, even when that file is
					// nToID.
					if(bFound == true && m_pLayerBreak.LayerBreak_FileId == pFile.FileId)
					{
						//レイヤブレイクがファイル中
						if(m_pLayerBreak.LayerOver == false)
						{
							//前
							return true;
						}
						else
						{
							//後
							if(m_pLayerBreak.LayerBreak_FileId != nToID)
							{
								// A break after the file counts only when a later file up to nToID
								// is still to come. The loop keeps going until nToID is found.
								bLayerOver = true;
							}
						}
					}
				}
				if(pFile.FileId == nToID)
				{
					break;
				}
			}
			return bLayerOver;
		}

		/// <summary>
		/// マルチアングルor多層構造再生の対象の配置グループが正しい配置グループかどうかを判定する
		/// </summary>
		/// <param name="pGrp"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsInterleavedOK(CPhysicalAllocationInfo pGrp)
		{
			int											i;
			CAllocationFile								pFile = null;
			string										pMsg = null;
			// Every file in an angle or story group must be a stream file.
			for(i = 0 ; i < pGrp.NumOfFiles ; i++)
			{
				pFile = pGrp.GetFile(i);
				if(pFile.IsStreamFile == false)
				{
					pMsg = string.Format(
									"Things except m2ts were specified for the interleave group. {0}",
									pFile.FilePath);
					m_pError.SetErrorList( 
								CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
								this, pMsg);
					base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
					return false;
				}
				// The break file may appear in the group only as its first file, with the break
				// placed before it. For example, a before-break on file index 0 passes, but on
				// index 1 it fails, and any after-break fails.
				if(m_pLayerBreak != null && pFile.FileId == m_pLayerBreak.LayerBreak_FileId)
				{
					//前後指定以外
					if(m_pLayerBreak.LayerOver == true || (m_pLayerBreak.LayerOver == false && i > 0))
					{
						pMsg = string.Format(
										"The file in Interleaved Group cannot specify LayerBreak. {0}",
										pFile.FilePath);
						m_pError.SetErrorList( 
									CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
									this, pMsg);
						base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// インタリーブドファイルで指定されたBSファイルかどうかを判定する
		/// </summary>
		/// <param name="pGrp"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsBsOK(CPhysicalAllocationInfo pGrp)
		{
			int											i;
			CAllocationFile								pFile = null;
			string										pMsg = null;
			// The same placement rule as for interleaved groups, without the stream-file
			// requirement; a single-layer volume always passes.
			if(m_pLayerBreak != null)
			{
				for(i = 0 ; i < pGrp.NumOfFiles ; i++)
				{
					pFile = pGrp.GetFile(i);
					if(pFile.FileId == m_pLayerBreak.LayerBreak_FileId)
					{
						//前後指定以外
						if(m_pLayerBreak.LayerOver == true || (m_pLayerBreak.LayerOver == false && i > 0))
						{
							pMsg = string.Format(
											"The file in Browsable Slide Show group cannot specify LayerBreak. {0}",
											pFile.FilePath);
							m_pError.SetErrorList( 
										CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
										this, pMsg);
							base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// ミラー指定中で指定されたファイルは処理可能かどうかを判断する
		/// </summary>
		/// <param name="nFileID"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsMirrorBeforeOK(uint nFileID)
		{
			int												i, nZZ;
			CPhysicalAllocationInfo							pGrp = null;
			string											pMsg = null;
			CAllocationFile									pFile = null;
			pMsg = null;
			for(nZZ = 0 ; nZZ < m_pPhysicalGroup.Count ; nZZ++)
			{
				pGrp = m_pPhysicalGroup[nZZ] as CPhysicalAllocationInfo;
				for( i = 0 ; i < pGrp.NumOfFiles ; i++ )
				{
					pFile = pGrp.GetFile(i);
					// The first group that holds the file decides. In a NORMAL group any position
					// is accepted; in other group types only the first file is.
					if(pFile.FileId == nFileID)
					{
						//ノーマルならOK
						if(pGrp.AllocationType == (byte)AlgoType.NORMAL)
						{
							return true;
						}
						//Interleaveの先頭ならOK
						if(i == 0)
						{
							return true;
						}
						//NGに決まっている
						//メッセージを出しておく
						if(pGrp.AllocationType == (byte)AlgoType.DIRECT_INTERLEAVE )
						{
							pMsg = "Metadata Mirror cannot be allocated in the Browsable Slide Show group.";
						}
						else
						{
							pMsg = "Metadata Mirror cannot be allocated in the Interleave group.";
						}
						m_pError.SetErrorList( 
								CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
								this, pMsg);
						base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
						return false;
					}
				}
			}
			// Reached only when no group holds the ID.
			m_pError.SetErrorList( 
					CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
					this, "mirror_before_File_ID is invalid.");
			base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
			return false;
		}

		/// <summary>
		/// ファイルのAU開始がどのレイヤーかチェックする
		/// </summary>
		/// <param name="nFileID"></param>
		/// <returns></returns>
		public byte GetLayerNoFromFileID(uint nFileID)
		{
			int									i;
			ArrayList							pCopyList = null;
			CAllocationFile						pFile = null;
			pCopyList = null;
			//シングルレイヤー
			if(m_pLayerBreak == null)
			{
				return 0;
			}
			//明示の判定
			if(m_pLayerBreak.LayerOver == true)
			{
				// With a break after the given file, that file still starts on layer 0.
				if(m_pLayerBreak.LayerBreak_FileId == nFileID)
				{
					return 0;
				}
			}
			// Walks the files in physical order, and layer 1 begins at the break file itself. For
			// example, with order A, B, C and the break at B: A is 0, B and C are 1. An ID not
			// found ends with 1 if the break file was passed.
			byte byLayerNo = 0;
			pCopyList = GetPhysicalFileList();
			for(i = 0 ; i < pCopyList.Count ; i++)
			{
				pFile = pCopyList[i] as CAllocationFile;
				if(m_pLayerBreak.LayerBreak_FileId == pFile.FileId)
				{
					byLayerNo = 1;
				}
				if(nFileID == pFile.FileId)
				{
					break;
				}
			}
			return byLayerNo;
		}

		/// <summary>
		/// CPS用のファイル情報を設定する
		/// </summary>
		/// <param name="fileID">File ID</param>
		/// <param name="cpsUnitNo">参照CPSセグメント番号</param>
		/// <param name="skbNo">SKB番号</param>
		/// <param name="segNo">CPSセグメント番号</param>
		/// <param name="valNo">オーサリング用管理情報番号</param>
		/// <param name="isPlain">true：Plain CPSユニットである, false：Plain CPSユニットでない</param>
		/// <returns></returns>
		public CAllocationFile SetCPSFileInfo(uint fileID, ushort cpsUnitNo, byte skbNo, byte segNo, byte valNo, [MarshalAs(UnmanagedType.U1)]  bool isPlain)
		{
			// Forwards to the volume manager and returns its updated file object, or whatever it
			// returns on failure.
			return m_pVolume.SetCPSFileInfo(fileID, cpsUnitNo, skbNo, segNo, valNo, isPlain);
		}

		/// <summary>
		/// ファイルIDに対応した配置情報を返す
		/// </summary>
		/// <param name="nFileID"></param>
		/// <returns></returns>
		public CPhysicalAllocationInfo GetPhysicalGroup(uint nFileID)
		{
			int									nEEE, i;
			CPhysicalAllocationInfo				pGrp = null;
			CAllocationFile						pFile = null;
			// The inner loop breaks with i below NumOfFiles only on a match, which is how the
			// outer test tells a hit from a miss.
			for(nEEE = 0 ; nEEE < m_pPhysicalGroup.Count ; nEEE++)
			{
				pGrp = m_pPhysicalGroup[nEEE] as CPhysicalAllocationInfo;
				for(i = 0 ; i < pGrp.NumOfFiles ; i++)
				{
					pFile = pGrp.GetFile(i);
					if(pFile.FileId == nFileID)
					{
						break;
					}
				}
				if(i < pGrp.NumOfFiles)
				{
					return pGrp;
				}
			}
			return null;
		}

		/// <summary>
		/// ドライブタイプ設定
		/// </summary>
		/// <param name="type">ドライブタイプ</param>
		public void SetDriveType(MuxBase.MuxDriveType type)
		{
			// The volume manager gets the type now. CLayerBreak received its own copy in
			// SetLayerBreak, so set this before that call.
			m_driveType = type;
			m_pVolume.SetDriveType(type);
		}

		/// <summary>
		/// VolumeManagerプロパティ
		/// </summary>
		public CVolumeManager VolumeManager
		{
			get
			{
				return m_pVolume;
			}
		}

		/// <summary>
		/// LayerBreakプロパティ
		/// </summary>
		public CLayerBreak LayerBreak
		{
			get
			{
				return m_pLayerBreak;
			}
			set
			{
				// Most output and check methods treat any non-null value here as a two-layer
				// volume.
				m_pLayerBreak = value;
			}
		}

		/// <summary>
		/// LayerBreakDoneプロパティ
		/// </summary>
		public bool LayerBreakDone
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_bLayerBreakDone;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				// Also set internally by CalcLayerBreakLBN and cleared by AllocateAED.
				m_bLayerBreakDone = value;
			}
		}
		
		/// <summary>
		/// MaxLayerEccプロパティ
		/// </summary>
		public int MaxLayerEcc
		{
			get
			{
				return m_nMaxLayerEcc;
			}

			set
			{
				// Read only by GetSpecMaxLayerSize; it is a number of ECC blocks, not sectors.
				m_nMaxLayerEcc = value;
			}
		}

		/// <summary>
		/// MirrorBeforeIDプロパティ
		/// </summary>
		public int MirrorBeforeID
		{
			get
			{
				return m_nMirrorBeforeID;
			}
			set
			{
				m_nMirrorBeforeID = value;
			}
		}

		/// <summary>
		/// MirrorLayerNoプロパティ
		/// </summary>
		public byte MirrorLayerNo
		{
			get
			{
				return m_nMirrorLayerNo;
			}
			set
			{
				m_nMirrorLayerNo = value;
			}
		}

		/// <summary>
		/// MirrorSpecプロパティ
		/// </summary>
		public bool IsMirrorSpec
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_bMirrorSpec;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_bMirrorSpec = value;
			}
		}

		/// <summary>
		/// CommonDateプロパティ
		/// </summary>
		public DateTime CommonDate
		{
			get
			{
				return m_dCommonDate;
			}
			set
			{
				// Assigning a date also marks it valid; IsCommonDateValid can clear the flag
				// again.
				m_dCommonDate = value;
				m_bCommonDateValid = true;
			}
		}

		/// <summary>
		/// IsCommonDateValidプロパティ
		/// </summary>
		public bool IsCommonDateValid
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_bCommonDateValid;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_bCommonDateValid = value;
			}
		}

		/// <summary>
		/// PhysicalGroupListプロパティ
		/// </summary>
		public ArrayList PhysicalGroupList
		{
			get
			{
				return m_pPhysicalGroup;
			}
			set
			{
				// Replacing the list changes what Allocate and every lookup see. A null list makes
				// GetPhysicalFileList return null.
				m_pPhysicalGroup = value;
			}
		}

		/// <summary>
		/// CpInfoプロパティ
		/// CP情報
		/// </summary>
		public CCPInfo CpInfo
		{
			get
			{
				return m_cpInfo;
			}
			set
			{
				// The object must be set before any allocation or output call that reads IsValid.
				m_cpInfo = value;
			}
		}

		/// <summary>
		/// CMFTypeプロパティ
		/// CMFタイプのセット
		/// </summary>
		public ushort CMFType
		{
			get
			{
				return m_cmfType;
			}
			set
			{
				// Checked by CreateCPTableFile, CreateUCDFile, CreateBDCMFFile and CreateFAIFile.
				m_cmfType = value;
			}
		}

		/// <summary>
		/// ContentHashTableプロパティ
		/// </summary>
		public CContentHashTable ContentHashTable
		{
			get
			{
				return m_contentHashTable;
			}
			set
			{
				m_contentHashTable = value;
			}
		}

		/// <summary>
		/// Ａ∪Ｄの割り当て
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool AllocateAD()
		{
			int						i;
			uint					nLBN;
			uint					nLayer0;
			uint					nLayer1;
			byte					byLayer = 0;
			bool					bResult;
			uint					nMaxLayerSize;
			CPhysicalAllocationInfo	pAllocInfo = null;
			// The UID mapping sectors are sized before the file start LBN is read.
			m_pVolume.CalcUIDMappingDataSectors();

			nLBN = m_pVolume.GetFileStartLBN();

			bResult = true;
			// nLBN and byLayer are passed by ref through each group's allocator, so each group
			// starts where the previous one ended. A group of unknown type is skipped.
			for(i = 0 ; i < m_pPhysicalGroup.Count ; i++)
			{
				pAllocInfo = m_pPhysicalGroup[i] as CPhysicalAllocationInfo;
				if(pAllocInfo.AllocationType == (byte)AlgoType.NORMAL ||
					pAllocInfo.AllocationType == (byte)AlgoType.DIRECT_INTERLEAVE)
				{
					// Browsable groups are checked with IsBsOK first; a bad layer break position
					// fails before any address is taken.
					if(pAllocInfo.AllocationType == (byte)AlgoType.DIRECT_INTERLEAVE && IsBsOK(pAllocInfo) == false)
					{
						//ブラウザブルは慎重に処理する
						return false;
					}

					bResult = AllocateNormal(
											pAllocInfo,
											ref nLBN, ref byLayer);
				}
				else if(pAllocInfo.AllocationType == (byte)AlgoType.MULTI_ANGLE)
				{
					bResult = AllocateMultiAngle(
											pAllocInfo,
											ref nLBN, ref byLayer);
				}
				else if(pAllocInfo.AllocationType == (byte)AlgoType.INTERLEAVE)
				{
					bResult = AllocateMultiStory(
											pAllocInfo,
											ref nLBN, ref byLayer);
				}

				// A group allocator may already have recorded a specific error. The generic
				// STS_ALLOCATE_FAIL is added only when none was recorded, so that cause is kept.
				if(bResult == false)
				{
					// エラーが未設定の場合のみエラーメッセージをセットする
					if(m_pError.GetLastError() == 0)
					{
						m_pError.SetErrorList( 
								CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL,
								this);
						base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
					}

					return false;
				}
			}
			if(m_pLayerBreak != null)
			{
				// A requested break whose file never started a group leaves the flag false and
				// fails here.
				if(m_bLayerBreakDone == false)
				{
					m_pError.SetErrorList( 
							CErrorDetail.FileAllocatorErrorCode.STS_LAYER_BREAK_FAIL,
							this);
					base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
					return false;
				}

				// The 32-sector area plus the mirror is taken out of whichever layer holds it. For
				// example, with the mirror on layer 0, file start 1000, break 50096 and a
				// 64-sector mirror, Files0 is 50096 − (1000 + 32 + 64) = 49000 before ECC
				// adjustment.
				if(MirrorLayerNo == 0)
				{
					m_pVolume.Files0 = m_pLayerBreak.LayerBreakPoint - 
							(m_pVolume.GetFileStartLBN() + 32 + m_pVolume.MetadataMirrorFile);
					m_pVolume.Files0 = m_pVolume.AdjustEccBlock(m_pVolume.Files0, false);
					m_pVolume.Files1 = nLBN - m_pLayerBreak.LayerBreakPoint;
					m_pVolume.Files1 = m_pVolume.AdjustEccBlock(m_pVolume.Files1, false);
				}
				else
				{
					m_pVolume.Files0 = m_pLayerBreak.LayerBreakPoint - m_pVolume.GetFileStartLBN();
					m_pVolume.Files0 = m_pVolume.AdjustEccBlock(m_pVolume.Files0, false);
					m_pVolume.Files1 = nLBN -
							(m_pLayerBreak.LayerBreakPoint + 32 + m_pVolume.MetadataMirrorFile);
					m_pVolume.Files1 = m_pVolume.AdjustEccBlock(m_pVolume.Files1, false);
				}
				nLayer0 = m_pVolume.GetLayerLength(0);
				nLayer1 = m_pVolume.GetLayerLength(1);
				// Layer 0 may not be shorter than layer 1. The message reports the spec limit, or
				// the layer 0 length when there is no limit.
				if(nLayer0 < nLayer1)
				{
					nMaxLayerSize = GetSpecMaxLayerSize();
					if(nMaxLayerSize == 0)
					{
						nMaxLayerSize = nLayer0;
					}
					m_pError.SetErrorList( 
							CErrorDetail.FileAllocatorErrorCode.STS_LAYER_SIZE_ERR,
							this);
					ThrowMuxErr(MuxStatusCode.ERROR_ALLOCATOR_LAYER_SIZE_UNEQUAL,
									nLayer0.ToString(),
									nLayer1.ToString(),
									nMaxLayerSize.ToString() );
					return false;
				}
			}
			else
			{
				// On one layer the file area is everything from the file start LBN to the end of
				// the last group.
				m_pVolume.Files0 = m_pVolume.AdjustEccBlock(nLBN - m_pVolume.GetFileStartLBN(), false);
			}
			// The mirror layer chosen during allocation goes to the volume manager. Then the
			// browsable, layer-size, interleave and seamless checks run in order, and the first
			// failure stops them.
			m_pVolume.MirrorLayerNo = m_nMirrorLayerNo;

			// Bs群が配置上、前詰めでアロケートされているかを検証する
			if(CheckBsSize() == false)
			{
				return false;
			}

			// BDFJ Modeにおける制約情報が遵守されているかを事前にチェックする処理
			if(CheckLayerSize() == false)
			{
				return false;
			}

			// Interleave計算
			if(Interleave() == false)
			{
				return false;
			}

			// シームレス接続条件チェック
			if(CheckSeamlessCond() == false)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// ＡＥＤ割り当て
		/// Extent数が１１２個を超えるファイルがある場合、ＡＥＤを追加する
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool AllocateAED()
		{
			int						i;
			ArrayList				pCopyList = null;
			CAllocationFile			pAllocFile = null;

			// ＡＥＤ用での再アロケーション
			uint metadataLength = m_pVolume.CalcMetaDataSectorsAED();
			// The metadata is recalculated for AED, and a zero length fails just as it does in
			// Allocate.
			if(metadataLength == 0)
			{
				m_pError.SetErrorList( 
						CErrorDetail.FileAllocatorErrorCode.STS_METADATA_LENGTH_CALCULATION_FAIL, 
						this);
				base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				return false;
			}

			// ファイルエントリエクステントの再アロケート
			pCopyList = GetPhysicalFileList();
			// Every extent is removed so AllocateAD can rebuild the whole layout from the file
			// start LBN.
			for(i = 0 ; i < pCopyList.Count ; i++)
			{
				pAllocFile = pCopyList[i] as CAllocationFile;
				pAllocFile.RemoveAllExtent();
			}
			// The break and mirror state is cleared too. The allocators place the break and mirror
			// only while these are unset, so stale values would skip them.
			m_bLayerBreakDone = false;
			m_bBackUpFileAdjustDone = false;
			m_nMirrorLBN = 0;

			return AllocateAD();
		}

		/// <summary>
		/// AEDアロケーションが必要かどうかを判定する
		/// </summary>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool IsRequiredAED()
		{
			int i;
			ArrayList pCopyList;
			CAllocationFile pAllocFile;

			pCopyList = GetPhysicalFileList();
			for(i = 0 ; i < pCopyList.Count ; i++)
			{
				pAllocFile = pCopyList[i] as CAllocationFile;
				// More than 112 extents in any one file is enough; exactly 112 does not trigger
				// the AED pass.
				if((uint)pAllocFile.NumOfExtents > 112)
				{
					// 1つでも必要なファイルがあればAEDを採用する必要がある
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 再生制御の割り当て
		/// </summary>
		/// <param name="pGrp"></param>
		/// <param name="nLBN"></param>
		/// <param name="byLayer"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool AllocateSeamlessConnection(
				CPhysicalAllocationInfo pGrp,
				ref uint nLBN, ref byte byLayer)
		{
			return true;
		}

		/// <summary>
		/// マルチアングルの割り当て
		/// </summary>
		/// <param name="pGrp"></param>
		/// <param name="nLBN"></param>
		/// <param name="byLayer"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool AllocateMultiAngle(
				CPhysicalAllocationInfo pGrp,
				ref uint nLBN, ref byte byLayer)
		{
			int							i;
			CMultiAngleManager			pMgr = null;
			CAllocationFile				pFile = null;

			// The group's first file decides whether the layer break, and then the mirror, are
			// placed in front of this group.
			pFile = pGrp.GetFile(0);

			CalcLayerBreakLBN((int)(pFile.FileId),
						ref nLBN, ref byLayer);

			//ミラーファイルの場合、ここで調整する。
			if(m_bMirrorSpec == true)
			{
				// The mirror is placed only once, and only in front of the group whose first file
				// is the mirror-before file. For example, if the ECC-aligned LBN is 70016 and the
				// mirror is 64 sectors, it is recorded at 70016 and allocation resumes at 70112.
				if(m_nMirrorLBN == 0)
				{
					if((int)(pFile.FileId) == m_nMirrorBeforeID)
					{
						nLBN = m_pVolume.AdjustEccBlock(nLBN, false);
						m_nMirrorLBN = (int)nLBN;
						m_nMirrorLayerNo = byLayer;
						nLBN += 32;
						nLBN += m_pVolume.MetadataMirrorFile;
					}
				}
			}
			// The start LBN is aligned again after any break or mirror shift, before the manager
			// takes it.
			nLBN = m_pVolume.AdjustEccBlock(nLBN, true);

			pMgr = new CMultiAngleManager(nLBN, byLayer, m_pED, m_pWD);
			pMgr.SetError(m_pError);
			//インターリーブ条件チェック
			pMgr.SetAllocator(this);
			// The group check runs after the manager is built but before any file is added; a
			// failure returns with the error already recorded.
			if(IsInterleavedOK(pGrp) == false)
			{
				return false;
			}
			for(i = 0 ; i < pGrp.NumOfFiles ; i++)
			{
				pMgr.AddFile(pGrp.GetFile(i));
			}
			if(pMgr.CalcExtent() == false)
			{
				return false;
			}
			// The manager's end position and layer become the start for the next group.
			nLBN = pMgr.GetLastLBN();
			byLayer = pMgr.GetLayerNo();
			return true;
		}

		/// <summary>
		/// マルチストーリーの処理をする
		/// </summary>
		/// <param name="pGrp"></param>
		/// <param name="nLBN"></param>
		/// <param name="byLayer"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool AllocateMultiStory(
						CPhysicalAllocationInfo pGrp,
						ref uint nLBN, ref byte byLayer)
		{
			int								i;

			CMultiStoryManager				pMgr = null;
			CAllocationFile					pFile = null;

			pFile = pGrp.GetFile(0);

			// Break and mirror placement work exactly as in AllocateMultiAngle.
			CalcLayerBreakLBN((int)(pFile.FileId),
						ref nLBN, ref byLayer);

			//ミラーファイルの場合、ここで調整する。
			if(m_bMirrorSpec == true)
			{
				if(m_nMirrorLBN == 0)
				{
					if((int)(pFile.FileId) == m_nMirrorBeforeID)
					{
						nLBN = m_pVolume.AdjustEccBlock(nLBN, false);
						m_nMirrorLBN = (int)nLBN;
						m_nMirrorLayerNo = byLayer;
						nLBN += 32;
						nLBN += m_pVolume.MetadataMirrorFile;
					}
				}
			}

			nLBN = m_pVolume.AdjustEccBlock(nLBN, true);

			// Unlike the multi-angle path, this manager also gets the seamless unit, the volume
			// manager and the drive type.
			pMgr = new CMultiStoryManager(nLBN, byLayer, m_pED, m_pWD);
			pMgr.SetError(m_pError);
			pMgr.SetSeamlessConUnit(m_pScUnit);
			pMgr.SetAllocator(this);
			pMgr.SetVolumeManager(m_pVolume);
			pMgr.SetDriveType(m_driveType);

			//インターリーブ条件チェック
			if(IsInterleavedOK(pGrp) == false)
			{
				return false;
			}
			for(i = 0 ; i < pGrp.NumOfFiles ; i++)
			{
				pMgr.AddFile(pGrp.GetFile(i));
			}
			// Only a plain layout is made here. Interleave later builds a new manager from the
			// first extent placed now and computes the interleaved extents.
			if(pMgr.AllocateNormal() == false)
			{
				return false;
			}
			nLBN = pMgr.GetLastLBN();
			byLayer = pMgr.GetLayerNo();

			return true;
		}

		/// <summary>
		/// ファイルアドレスマップに書き込む
		/// </summary>
		/// <param name="pFileAddr"></param>
		/// <param name="pParent"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool WriteFileAddrress(CFileAddrMap pFileAddr, CAllocationDirectory pParent)
		{
			CAllocationFile							pFile = null;
			int i, nYY;
			CAllocationDirectory pSubDir;
			CExtent									pExt = null;
			uint									nStart;
			uint									nEnd;
			string									pFilename = null;
			pSubDir = null;
			pExt = null;
			// Children are visited in stored order, and subdirectories are written depth-first at
			// the point where they appear. Entries that are neither file nor directory are
			// skipped.
			for(i = 0 ; i < pParent.NumOfFilesAndDirectories ; i++)
			{
				pFile = pParent.GetDirectoryOrFile(i) as CAllocationFile;
				if(pFile != null)
				{
					pFilename = m_pVolume.GetLogicalFilePath(pFile);
					if(pFileAddr.WriteFileHeader(pFilename.Length, pFilename, pFile.NumOfExtents) == false)
					{
						return false;
					}
					for(nYY = 0 ; nYY < pFile.NumOfExtents ; nYY++)
					{
						pExt = pFile.GetExtent(nYY);
						// Each extent is written as an inclusive LSN range. For example, LBN
						// mapped to LSN 5000 with 10 sectors becomes 5000 to 5009.
						nStart = m_pVolume.ConvertLBNToLSN(pExt.LBN);
						nEnd = nStart + pExt.ExtentSector - 1;
						if(pFileAddr.WriteUnit(nStart, nEnd) == false)
						{
							return false;
						}
					}
				}
				else
				{
					// The first false from a nested directory stops the whole walk.
					pSubDir = pParent.GetDirectoryOrFile(i) as CAllocationDirectory;
					if(pSubDir != null)
					{
						if(WriteFileAddrress(pFileAddr, pSubDir) == false)
						{
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// UDF XML用物理構造リストの作成
		/// </summary>
		/// <param name="pUdf"></param>
		/// <param name="pExtentStruct"></param>
		/// <param name="pParent"></param>
		private void WritePhysicalStructToUdfXml(
					udf_image pUdf,
					udf_image.physical_dir_structRow pExtentStruct,
					CAllocationDirectory pParent)
		{
			CAllocationFile							pFile = null;
			int i, nYY;
			CAllocationDirectory pSubDir;
			CExtent									pExt = null;
			udf_image.fileRow						pFileRow = null;
			pSubDir = null;
			pExt = null;
			// Every file, at any depth, hangs off the single physical row passed in.
			for(i = 0 ; i < pParent.NumOfFilesAndDirectories ; i++)
			{
				pFile = pParent.GetDirectoryOrFile(i) as CAllocationFile;
				if(pFile != null)
				{
					pFileRow = pUdf.file.AddfileRow(
							pFile.FileId, pFile.FilePath, pExtentStruct);

					if(pFile.NumOfExtents == 0)
					{
						// Extentがなければ LSN 0でarea type NormalなExtentをセット
						pUdf.file_extent.Addfile_extentRow(0, 0, pFileRow);
					}
					else
					{
						for(nYY = 0 ; nYY < pFile.NumOfExtents ; nYY++)
						{
							pExt = pFile.GetExtent(nYY);
							// Extents are written with their LBN and ExtentLength, not the sector
							// count used by the address map.
							pUdf.file_extent.Addfile_extentRow(
									pExt.LBN, pExt.ExtentLength, pFileRow);
						}
					}
				}
				else
				{
					pSubDir = pParent.GetDirectoryOrFile(i) as CAllocationDirectory;
					if(pSubDir != null)
					{
						// Recursion passes the same physical row down, so the directory nesting is
						// not kept in this list.
						WritePhysicalStructToUdfXml(pUdf, pExtentStruct,
							pSubDir);
					}
				}
			}
		}

		/// <summary>
		/// Adds one UID mapping row with a single extent, built from the start LBN and byte size
		/// that CalcUIDMappingDataSectors prepared during AllocateAD.
		/// </summary>
		private void WriteUIDMappingDataToUdfXml(udf_image pUdf)
		{
			udf_image.UID_mapping_dataRow			pUidMap = null;
			uint									nLBN;
			uint									nBytes;

			// UIDマッピングデータ
			nLBN	= m_pVolume.GetUIDMappingDataStartLBN();
			nBytes	= m_pVolume.GetUIDMappingDataBytes();

			pUidMap = pUdf.UID_mapping_data.AddUID_mapping_dataRow();
			pUdf.UID_mapping_data_extent.AddUID_mapping_data_extentRow(
														nLBN, nBytes, pUidMap);
		}

		/// <summary>
		/// レイヤーブレイクのLBNを計算する
		/// </summary>
		/// <param name="nFileID"></param>
		/// <param name="nLBN"></param>
		/// <param name="byLayer"></param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CalcLayerBreakLBN(int nFileID, ref uint nLBN, ref byte byLayer)
		{
			// Acts only when the given file is the break file with the break before it; otherwise
			// nLBN and byLayer are untouched and false is returned. Callers ignore the result and
			// rely on the ref values.
			if(m_pLayerBreak != null)
			{
				if((int)m_pLayerBreak.LayerBreak_FileId == nFileID &&
					m_pLayerBreak.LayerOver == false)
				{
					//調整する
					nLBN = m_pVolume.AdjustEccBlock(nLBN, false);
					m_bLayerBreakDone = true;
					if(m_bMirrorSpec == true)
					{
						// In mirror-spec mode the break is the aligned LBN itself. When this file
						// is also the mirror-before file, the mirror goes right after the break on
						// layer 1. The caller's mirror step then sees m_nMirrorLBN set and skips.
						byLayer = 1;
						m_pLayerBreak.LayerBreakPoint = nLBN;
						if(m_nMirrorBeforeID == nFileID)
						{
							m_nMirrorLBN = (int)nLBN;
							m_nMirrorLayerNo = byLayer;
							nLBN += 32;
							nLBN += m_pVolume.MetadataMirrorFile;
						}
					}
					else
					{
						//mirror before がこのレイヤブレイクの場合の調整
						m_nMirrorLBN = (int)nLBN;
						// Here the mirror is recorded on the layer in use so far, just before the
						// break. The break point then moves past the 32 sectors and the mirror.
						// For example, aligned LBN 50000 and a 64-sector mirror give a break point
						// of 50096.
						m_nMirrorLayerNo = byLayer;
						nLBN += 32;
						nLBN += m_pVolume.MetadataMirrorFile;
						byLayer = 1;
						m_pLayerBreak.LayerBreakPoint = nLBN;
					}
					// A true result also means m_bLayerBreakDone is now set, which AllocateAD
					// requires when a break was requested.
					return true;
				}
			}
			return false;
		}

		#region File IO
		/// <summary>
		/// ファイルコピー
		/// </summary>
		/// <param name="src">コピー元ファイル</param>
		/// <param name="dst">コピー先ファイル</param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CopyFile(string src, string dst)
		{
			string path = null;
			Exception ex = null;

			// The destination directory is created first when it is missing. A failed creation
			// returns false, with the error already recorded by CreateFolder.
			path = Path.GetDirectoryName(dst);
			// 対象ディレクトリが存在しない場合
			if ( Directory.Exists(path) == false )
			{
				// 対象ディレクトリを作成する
				if ( !this.CreateFolder( path ) )
				{
					// ディレクトリの作成に失敗した場合は、falseを返す
					return false;
				}
			}
			try
			{
				// The copy overwrites any existing destination file. Exceptions are recorded in
				// the error list and turned into false.
				File.Copy(src, dst, true);
				return true;
			}
			catch(Exception copyEx)
			{
				ex = copyEx;
				m_pError.SetErrorList( 
							CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, 
							this, ex.Message);
				base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
			}
			return false;
		}

		/// <summary>
		/// フォルダ生成処理
		/// </summary>
		/// <param name="folder">フォルダ名</param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CreateFolder(string folder)
		{
			// A folder that already exists counts as success; only a failed creation records an
			// error.
			Exception ex = null;

			// 対象ディレクトリが無い場合
			if ( !Directory.Exists(folder) )
			{
				try
				{
					// ディレクトリの生成
					Directory.CreateDirectory(folder);
					return true;
				}
				catch(Exception createFolderEx)
				{
					ex = createFolderEx;
					m_pError.SetErrorList( 
								CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, 
								this, ex.Message);
					base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// フォルダ削除処理
		/// </summary>
		/// <param name="folder">フォルダ名</param>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool DeleteFolder(string folder)
		{
			Exception ex = null;

			if ( Directory.Exists(folder) )
			{
				try
				{
					// Deletes the folder with everything under it. A folder that does not exist
					// counts as success.
					Directory.Delete(folder, true);
					return true;
				}
				catch(Exception deleteFolderEx)
				{
					ex = deleteFolderEx;
					m_pError.SetErrorList( 
								CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, 
								this, ex.Message);
					base.SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
				}
				return false;
			}
			return true;
		}
		#endregion
	}
}
