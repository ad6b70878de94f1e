/*
 * Copies values from rows of the typed data set held in m_dataSet into in-memory objects for mux
 * settings, downloader settings, the project description and scenario objects. Each FillParamsOfX
 * method only hands its arguments to FillParamsOfXCore, and the Core method reads the row's
 * columns: optional columns are skipped when null or DBNull, and required ones are cast directly.
 * Many Core methods also read other tables of m_dataSet, either by primary key with Rows.Find or
 * by taking the first row, so the data set must be fully loaded before any of them is called.
 * Child lists reached through data relations are put in order by the shared sorting helpers before
 * they are stored.
 */
using System;
using System.Data;
using System.Linq;
using QuareTor.Common.Error;

namespace QuareTor.Database.DataSet {
	/// <summary>
	/// DB ファイル抽象化クラスです
	/// </summary>
	public partial class DataSetAccessor {
		#region Helper
		/// <summary>
		/// Fills a DbMuxInfo from its own row and from the result, request, FS output and
		/// completed-file tables of m_dataSet. MessageLevel, MuxProcessingType, MuxOutputType,
		/// KeepSameAngleExtentSize and DisableFSProcessing are required: a DBNull in any of them
		/// makes the conversion or unboxing throw, which aborts the fill partway. Any optional
		/// column that is absent leaves the matching property of info as it was.
		/// </summary>
		protected void FillParamsOfDbMuxInfoCore(DbMuxInfo info, DataRow row) {
			// Convert.ToUInt32 accepts any numeric column type, but it throws OverflowException
			// for a negative value or one above uint.MaxValue.
			info.SetMessageLevel(Convert.ToUInt32(row["MessageLevel"]));
			// The DataRow indexer returns DBNull.Value for an empty column, and DBNull is a
			// singleton, so the reference comparison detects it.
			if (row["OutputRootFolder"] != null && row["OutputRootFolder"] != DBNull.Value) {
				info.SetOutputRootFolder((string) row["OutputRootFolder"]);
			}
			if (row["DiskImageFolder"] != null && row["DiskImageFolder"] != DBNull.Value) {
				info.SetDiskImageFolder((string) row["DiskImageFolder"]);
			}
			if (row["EsOutputFolder"] != null && row["EsOutputFolder"] != DBNull.Value) {
				info.SetEsOutputFolder((string) row["EsOutputFolder"]);
			}

			// Slots 0 and 1 are filled by primary key 0 and 1 of MuxResultInfoTable. When a key
			// has no row, a default DbMuxResultStruct is still stored, so both slots are set
			// afterwards; MuxResultList must have at least two entries.
			for (int i = 0; i < 2; i++) {
				DbMuxResultStruct muxResultInfo = new DbMuxResultStruct();
				DataRow muxResultInfoRow = m_dataSet.MuxResultInfoTable.Rows.Find(i);
				if (muxResultInfoRow != null) {
					this.FillParamsOfMuxResultInfo(muxResultInfo, muxResultInfoRow);
				}
				info.MuxResultList[i] = muxResultInfo;
			}

			// Same two-slot pattern as the results above, keyed 0 and 1 in MuxRequestInfoTable,
			// with default structs for missing keys.
			for (int i = 0; i < 2; i++) {
				DbMuxRequestStruct muxRequestInfo = new DbMuxRequestStruct();
				DataRow muxRequestInfoRow = m_dataSet.MuxRequestInfoTable.Rows.Find(i);
				if (muxRequestInfoRow != null) {
					this.FillParamsOfMuxRequestInfo(muxRequestInfo, muxRequestInfoRow);
				}
				info.MuxRequestList[i] = muxRequestInfo;
			}

			// Plain unboxing casts need the column's stored type to be exactly int or bool; a
			// value stored as another numeric type throws InvalidCastException.
			info.SetMuxProcessingType((int) row["MuxProcessingType"]);
			info.SetMuxOutputType((int) row["MuxOutputType"]);
			info.SetKeepSameAngleExtentSize((bool) row["KeepSameAngleExtentSize"]);
			info.SetDisableFSProcessing((bool) row["DisableFSProcessing"]);

			// Only DBNull is tested here, and the value goes through Convert.ToInt32, so any
			// numeric type stored in the column is accepted.
			if (row["CmfOutputType"]!=DBNull.Value) {
				info.SetCmfOutputType(Convert.ToInt32(row["CmfOutputType"]));
			}

			if (row["LastOutputDiscType"] != DBNull.Value) {
				info.SetLastOutputDiscType(Convert.ToInt32(row["LastOutputDiscType"]));
			}

			// FS output paths are taken only when FsOutputFilesTable holds exactly one row. With
			// zero rows or two or more rows, SetFsOutputFiles is not called and info keeps its
			// earlier value.
			FsOutputFiles fsOutputFiles = new FsOutputFiles();
			DataRow[] fsOutputFilesRows = m_dataSet.FsOutputFilesTable.Select();
			if (fsOutputFilesRows.Length == 1) {
				this.FillParamsOfFsOutputFiles(fsOutputFiles, fsOutputFilesRows[0]);
				info.SetFsOutputFiles(fsOutputFiles);
			}

      // Each element returned by the sorting helper is unboxed to int and used as a
      // CompletedFilesTable primary key, so the helper has to return CompletedFilesID values as
      // boxed ints in their sorted order. For example, IDs returned as 4, 1, 7 give a
      // CompletedFiles list holding those rows in that order.
      object[] fileInfoRowsArray = this.GetObjectsWithSortedByOrder(m_dataSet.CompletedFilesTable.Select(), "CompletedFilesID");
			CompletedFiles completedFiles = new CompletedFiles();
			for (int targetIndex = 0; targetIndex < fileInfoRowsArray.Length; targetIndex++) {
        int fileInfoRowOrder = (int) fileInfoRowsArray[targetIndex];
				DataRow fileInfoRow = m_dataSet.CompletedFilesTable.Rows.Find(fileInfoRowOrder);

				MuxFileInfo muxFileInfo = new MuxFileInfo();
				this.FillParamsOfFileInfo(muxFileInfo, fileInfoRow);
				completedFiles.AddFileInfo(muxFileInfo);
			}
			// Set even when the table is empty, so an earlier list on info is replaced by an empty
			// one.
			info.SetCompletedFiles(completedFiles);
		}

		protected void FillParamsOfMuxResultInfo(DbMuxResultStruct muxResultInfo, DataRow row) {
			this.FillParamsOfMuxResultInfoCore(muxResultInfo, row);
		}

		/// <summary>
		/// All four flags are required bool columns; a DBNull in any of them throws.
		/// </summary>
		protected void FillParamsOfMuxResultInfoCore(DbMuxResultStruct muxResultInfo, DataRow row) {
			muxResultInfo.SetIsDoneDB( (bool)row["IsDoneDB"]); 
			muxResultInfo.SetIsDoneFS( (bool)row["IsDoneFS"]); 
			muxResultInfo.SetIsDoneTS( (bool)row["IsDoneTS"]); 
			muxResultInfo.SetIsSetKeepSameExtentSize( (bool)row["IsSetKeepSameExtentSize"]);
		}

		protected void FillParamsOfMuxRequestInfo(DbMuxRequestStruct muxRequestInfo, DataRow row) {
			FillParamsOfMuxRequestInfoCore(muxRequestInfo, row);
		}

		/// <summary>
		/// Fills one request entry. The server name and request ID are optional, and the seven
		/// request flags are required bools. After that come five child lists, one per data
		/// relation, and each is sorted before it is stored.
		/// </summary>
		protected void FillParamsOfMuxRequestInfoCore(DbMuxRequestStruct muxRequestInfo, DataRow row) {
			if (row["MuxServer"] != null && row["MuxServer"] != DBNull.Value) {
				muxRequestInfo.SetMuxServer((string) row["MuxServer"]);
			}

			if (row["MuxRequestID"] != null && row["MuxRequestID"] != DBNull.Value) {
				// The ID is stored as text and parsed by the Guid constructor, which throws
				// FormatException for a malformed string.
				muxRequestInfo.SetMuxRequestID(new Guid((string) row["MuxRequestID"]));
			}

			muxRequestInfo.SetRequestTSProcess((bool) row["RequestTSProcess"]);
			muxRequestInfo.SetRequestFSProcess((bool) row["RequestFSProcess"]);
			muxRequestInfo.SetRequestIndexProcess((bool) row["RequestIndexProcess"]);
			muxRequestInfo.SetRequestMoProcess((bool) row["RequestMOProcess"]);
			muxRequestInfo.SetRequestMplsProcess((bool) row["RequestMPLSProcess"]);
			muxRequestInfo.SetRequestClpiProcess((bool) row["RequestCLPIProcess"]);
			muxRequestInfo.SetRequestKeepSameExtentSize((bool) row["KeepSameExtentSize"]);

			// RequestClpiFileをソートして登録する
			DataRow[] requestClpiFileRows = row.GetChildRows(m_dataSet.RequestCLPIFileToMuxRequestInfoRelation);
			// A null result from the sorting helper skips this list. An empty result builds a
			// zero-length array that is not passed on, so the request keeps whatever CLPI list it
			// already had. For example, three child rows sorted to a, b, c become the array {a, b,
			// c} in that order.
			DataRow[] requestClpiFileSortedRows = this.GetRowsWithSortedByOrder(requestClpiFileRows);
			if (requestClpiFileSortedRows != null) {
				string[] requestClpiFilesList = new string[requestClpiFileSortedRows.Length];
				int indexOfRequestClpiFileList = 0;
				foreach (DataRow requestClpiFileRow in requestClpiFileSortedRows) {
					// Each value goes through ConvertRowValueToString, not a direct string cast,
					// unlike the scalar columns above.
					requestClpiFilesList[indexOfRequestClpiFileList] = ConvertRowValueToString(requestClpiFileRow["RequestCLPIFile"]);
					indexOfRequestClpiFileList++;
				}
				if (requestClpiFilesList.Length != 0) {
					muxRequestInfo.SetRequestClpiFiles(requestClpiFilesList);
				}
			}

			// RequestMplsFileをソートして登録する
			DataRow[] requestMplsFileRows = row.GetChildRows(m_dataSet.RequestMPLSFileToMuxRequestInfoRelation);
			// Same sort, copy and non-empty check as the CLPI list, over the MPLS relation and the
			// RequestMPLSFile column.
			DataRow[] requestMplsFileSortedRows = this.GetRowsWithSortedByOrder(requestMplsFileRows);
			if (requestMplsFileSortedRows != null) {
				string[] requestMplsFilesList = new string[requestMplsFileSortedRows.Length];
				int indexOfRequestMplsFileList = 0;
				foreach (DataRow requestMplsFileRow in requestMplsFileSortedRows) {
					requestMplsFilesList[indexOfRequestMplsFileList] = ConvertRowValueToString(requestMplsFileRow["RequestMPLSFile"]);
					indexOfRequestMplsFileList++;
				}
				if (requestMplsFilesList.Length != 0) {
					muxRequestInfo.SetRequestMplsFiles(requestMplsFilesList);
				}
			}

			// RequestFSFileをソートして登録する
			DataRow[] requestFSFileRows = row.GetChildRows(m_dataSet.RequestFSFileToMuxRequestInfoRelation);
			// Same pattern for FS files, through the FS relation and the RequestFSFile column.
			DataRow[] requestFSFileSortedRows = this.GetRowsWithSortedByOrder(requestFSFileRows);
			if (requestFSFileSortedRows != null) {
				string[] requestFSFilesList = new string[requestFSFileSortedRows.Length];
				int indexOfRequestFSFileList = 0;
				foreach (DataRow requestFSFileRow in requestFSFileSortedRows) {
					requestFSFilesList[indexOfRequestFSFileList] = ConvertRowValueToString(requestFSFileRow["RequestFSFile"]);
					indexOfRequestFSFileList++;
				}
				if (requestFSFilesList.Length != 0) {
					muxRequestInfo.SetRequestFsFiles(requestFSFilesList);
				}
			}

			// RequestTSFileをソートして登録する
			DataRow[] requestTSFileRows = row.GetChildRows(m_dataSet.RequestTsFileToMuxRequestInfoRelation);
			// Same pattern for TS files. The column name here is spelled RequestTsFile, and
			// DataColumnCollection lookups by name are case-insensitive.
			DataRow[] requestTSFileSortedRows = this.GetRowsWithSortedByOrder(requestTSFileRows);
			if (requestTSFileSortedRows != null) {
				string[] requestTSFilesList = new string[requestTSFileSortedRows.Length];
				int indexOfRequestTSFileList = 0;
				foreach (DataRow requestTSFileRow in requestTSFileSortedRows) {
					requestTSFilesList[indexOfRequestTSFileList] = ConvertRowValueToString(requestTSFileRow["RequestTsFile"]);
					indexOfRequestTSFileList++;
				}
				if (requestTSFilesList.Length != 0) {
					muxRequestInfo.SetRequestTSFiles(requestTSFilesList);
				}
			}

			// RequestESPathをソートして登録する
			DataRow[] requestESPathRows = row.GetChildRows(m_dataSet.RequestEsPathToMuxRequestInfoRelation);
			// Same pattern for ES paths, read from the RequestEsPath column.
			DataRow[] requestESPathSortedRows = this.GetRowsWithSortedByOrder(requestESPathRows);
			if (requestESPathSortedRows != null) {
				string[] requestESPathsList = new string[requestESPathSortedRows.Length];
				int indexOfRequestESPathList = 0;
				foreach (DataRow requestESPathRow in requestESPathSortedRows) {
					requestESPathsList[indexOfRequestESPathList] = ConvertRowValueToString(requestESPathRow["RequestEsPath"]);
					indexOfRequestESPathList++;
				}
				if (requestESPathsList.Length != 0) {
					muxRequestInfo.SetRequestESPaths(requestESPathsList);
				}
			}
		}

		protected void FillParamsOfFsOutputFiles(FsOutputFiles data, DataRow row) {
			this.FillParamsOfFsOutputFilesCore(data, row);
		}

		/// <summary>
		/// All six paths are optional strings, and each one is copied only when present.
		/// </summary>
		protected void FillParamsOfFsOutputFilesCore(FsOutputFiles data, DataRow row) {
			if (row["FsImageLayer0File"] != null && row["FsImageLayer0File"] != DBNull.Value) {
				data.SetFsImageLayer0File((string) row["FsImageLayer0File"]);
			}
			if (row["FsImageLayer1File"] != null && row["FsImageLayer1File"] != DBNull.Value) {
				data.SetFsImageLayer1File((string) row["FsImageLayer1File"]);
			}
			if (row["MDCFSImageLayer0File"] != null && row["MDCFSImageLayer0File"] != DBNull.Value) {
				data.SetMDCFSImageLayer0File((string) row["MDCFSImageLayer0File"]);
			}
			if (row["MDCFSImageLayer1File"] != null && row["MDCFSImageLayer1File"] != DBNull.Value) {
				data.SetMDCFSImageLayer1File((string) row["MDCFSImageLayer1File"]);
			}
			if (row["PicInfoMuxFile"] != null && row["PicInfoMuxFile"] != DBNull.Value) {
				data.SetPicInfoMuxFile((string) row["PicInfoMuxFile"]);
			}
			if (row["FileAddrMapFile"] != null && row["FileAddrMapFile"] != DBNull.Value) {
				data.SetFileAddrMapFile((string) row["FileAddrMapFile"]);
			}
		}

		protected void FillParamsOfFileInfo(MuxFileInfo fileInfo, DataRow row) {
			this.FillParamsOfFileInfoCore(fileInfo, row);
		}

		/// <summary>
		/// Type and FileUse are required int columns. FilePath and DataOfCreate are optional
		/// strings, with DataOfCreate read as text and not as a date type.
		/// </summary>
		protected void FillParamsOfFileInfoCore(MuxFileInfo fileInfo, DataRow row) {
			fileInfo.SetFileType((int) row["Type"]);
			fileInfo.SetFileUse((int) row["FileUse"]);
			if (row["FilePath"] != null && row["FilePath"] != DBNull.Value) {
				fileInfo.SetFilePath((string) row["FilePath"]);
			}
			if (row["DataOfCreate"] != null && row["DataOfCreate"] != DBNull.Value) {
				fileInfo.SetDataOfCreate((string) row["DataOfCreate"]);
			}
		}



		// DW

		protected void FillParamsOfDbDownloaderInfo(DbDownloaderInfo data, DataRow row) {
			this.FillParamsOfDbDownloaderInfoCore(data, row);
		}

		/// <summary>
		/// Apart from the server and request ID, the downloader's config and result data come from
		/// the first row of their own tables, not from rows related to the row passed in, so this
		/// assumes one downloader per data set. An empty table leaves that part of dw unset.
		/// </summary>
		protected void FillParamsOfDbDownloaderInfoCore(DbDownloaderInfo dw, DataRow row) {
			if (row["DwServer"] != null && row["DwServer"] != DBNull.Value) {
				dw.SetDWServer((string) row["DwServer"]);
			}

			if (row["DwRequestID"] != null && row["DwRequestID"] != DBNull.Value) {
				// Parsed from text as in the mux request; an invalid GUID string throws
				// FormatException.
				dw.SetDWRequestID(new Guid((string) row["DwRequestID"]));
			}

			// DownloaderConfigInfoの情報
			if (m_dataSet.DownloaderConfigInfoTable.Rows.Count > 0) {
				DownloaderConfigInfo downloaderConfigInfo = new DownloaderConfigInfo();
				this.FillParamsOfDownloaderConfigInfo(downloaderConfigInfo, m_dataSet.DownloaderConfigInfoTable.Rows[0]);
				dw.SetDownloaderConfigInfo(downloaderConfigInfo);
			}

			// DownloaderResultdataの情報
			if (m_dataSet.DownloaderResultDataTable.Rows.Count > 0) {
				DownloaderResultData downloaderResultData = new DownloaderResultData();
				this.FillParamsOfDownloaderResultData(downloaderResultData, m_dataSet.DownloaderResultDataTable.Rows[0]);
				dw.SetDownloaderResultData(downloaderResultData);
			}
		}

		protected void FillParamsOfDownloaderConfigInfo(DownloaderConfigInfo data, DataRow row) {
			this.FillParamsOfDownloaderConfigInfoCore(data, row);
		}

		/// <summary>
		/// Fills the downloader config. DiscInformationUnit0 and DiscInformationUnit1 are keys into
		/// DiscInformationUnitsTable, and each unit is resolved and filled recursively. The four
		/// structs after them come from the first row of their tables, whatever the row passed in.
		/// </summary>
		protected void FillParamsOfDownloaderConfigInfoCore(DownloaderConfigInfo data, DataRow row) {
			if (row["OutputPath"] != null && row["OutputPath"] != DBNull.Value) {
				data.SetOutputPath((string) row["OutputPath"]);
			}

			// DownloaderConfigInfoから外部キーを参照してDiscInformationUnitを取得し、情報をセットする
			DiscInformationUnit discInformationUnit0 = new DiscInformationUnit();
			// Rows.Find needs the table to have a primary key. If no row has this key,
			// SetDiscInformationUnit0 is not called and the earlier unit stays.
			DataRow discInformationUnitRow0 = m_dataSet.DiscInformationUnitsTable.Rows.Find(row["DiscInformationUnit0"]);
			if (discInformationUnitRow0 != null) {
				this.FillParamsOfDiscInformationUnit(discInformationUnit0, discInformationUnitRow0);
				data.SetDiscInformationUnit0(discInformationUnit0);
			}

			// DownloaderConfigInfoから外部キーを参照してDiscInformationUnitを取得し、情報をセットする
			DiscInformationUnit discInformationUnit1 = new DiscInformationUnit();
			DataRow discInformationUnitRow1 = m_dataSet.DiscInformationUnitsTable.Rows.Find(row["DiscInformationUnit1"]);
			if (discInformationUnitRow1 != null) {
				this.FillParamsOfDiscInformationUnit(discInformationUnit1, discInformationUnitRow1);
				data.SetDiscInformationUnit1(discInformationUnit1);
			}

			// MessageLevelStructの情報
			if (m_dataSet.MessageLevelStructTable.Rows.Count > 0) {
				MessageLevelStruct messageLevelStruct = new MessageLevelStruct();
				DataRow messageLevelStructRow = m_dataSet.MessageLevelStructTable.Rows[0];
				this.FillParamsOfMessageLevelStruct(messageLevelStruct, messageLevelStructRow);
				data.SetMessageLevelStruct(messageLevelStruct);
			}

			// DWInfoStructの情報
			if (m_dataSet.DWInfoStructTable.Rows.Count > 0) {
				DWInfoStruct dwInfoStruct = new DWInfoStruct();
				DataRow dwInfoStructRow = m_dataSet.DWInfoStructTable.Rows[0];
				this.FillParamsOfDWInfoStruct(dwInfoStruct, dwInfoStructRow);
				data.SetDWInfoStruct(dwInfoStruct);
			}

			// ProcessInfoStructの情報
			if (m_dataSet.ProcessInfoStructTable.Rows.Count > 0) {
				ProcessInfoStruct processInfoStruct = new ProcessInfoStruct();
				DataRow processInfoStructRow = m_dataSet.ProcessInfoStructTable.Rows[0];
				this.FillParamsOfProcessInfoStruct(processInfoStruct, processInfoStructRow);
				data.SetProcessInfoStruct(processInfoStruct);
			}

			// CPSSectorStructの情報
			if (m_dataSet.CPSSectorStructTable.Rows.Count > 0) {
				CPSSectorStruct cpsSectorStruct = new CPSSectorStruct();
				DataRow cpsSectorStructRow = m_dataSet.CPSSectorStructTable.Rows[0];
				this.FillParamsOfCpsSectorStruct(cpsSectorStruct, cpsSectorStructRow);
				data.SetCpsSector(cpsSectorStruct);
			}

			// BD9InfoStructの情報
			if (m_dataSet.BD9InfoStructTable.Rows.Count > 0) {
				BD9InfoStruct bd9InfoStruct = new BD9InfoStruct();
				DataRow bd9InfoStructRow = m_dataSet.BD9InfoStructTable.Rows[0];
				this.FillParamsOfBD9InfoStruct(bd9InfoStruct, bd9InfoStructRow);
				data.SetBD9InfoStruct(bd9InfoStruct);
			}
		}

		protected void FillParamsOfMessageLevelStruct(MessageLevelStruct data, DataRow row) {
			this.FillParamsOfMessageLevelStructCore(data, row);
		}

		/// <summary>
		/// All seven flags are required bool columns. The column name Waring and its setter name
		/// are used exactly as spelled.
		/// </summary>
		protected void FillParamsOfMessageLevelStructCore(MessageLevelStruct data, DataRow row) {
			data.SetIGFileProgress((bool) row["IgFileProgress"]);
			data.SetIGFileProcessEnd((bool) row["IgFileProcessEnd"]);
			data.SetIGProcessEnd((bool) row["IgProcessEnd"]);
			data.SetDWFileProgress((bool) row["DwFileProgress"]);
			data.SetDWFileProcessEnd((bool) row["DwFileProcessEnd"]);
			data.SetDWProcessEnd((bool) row["DwProcessEnd"]);
			data.SetWaring((bool) row["Waring"]);
		}

		protected void FillParamsOfDWInfoStruct(DWInfoStruct data, DataRow row) {
			this.FillParamsOfDWInfoStructCore(data, row);
		}

		/// <summary>
		/// Each of the five string columns is optional, and each one is copied only when it holds a
		/// value.
		/// </summary>
		protected void FillParamsOfDWInfoStructCore(DWInfoStruct data, DataRow row) {
			if (row["IgOutputDirectory"] != null && row["IgOutputDirectory"] != DBNull.Value) {
				data.SetIGOutputDirectory((string) row["IgOutputDirectory"]);
			}

			if (row["SourceDevice"] != null && row["SourceDevice"] != DBNull.Value) {
				data.SetDestinationDevice((string) row["SourceDevice"]);
			}

			if (row["DestinationName0"] != null && row["DestinationName0"] != DBNull.Value) {
				data.SetDestinationName0((string) row["DestinationName0"]);
			}

			if (row["DestinationName1"] != null && row["DestinationName1"] != DBNull.Value) {
				data.SetDestinationName1((string) row["DestinationName1"]);
			}

			if (row["DestinationDevice"] != null && row["DestinationDevice"] != DBNull.Value) {
				data.SetSourceDevice((string) row["DestinationDevice"]);
			}
		}

		protected void FillParamsOfProcessInfoStruct(ProcessInfoStruct data, DataRow row) {
			this.FillParamsOfProcessInfoStructCore(data, row);
		}

		/// <summary>
		/// All five process flags are required bool columns, and their column names differ in case
		/// from the setter names.
		/// </summary>
		protected void FillParamsOfProcessInfoStructCore(ProcessInfoStruct data, DataRow row) {
			data.SetBdCmfProcess((bool) row["BDCMFProcess"]);
			data.SetControlProcess((bool) row["CONTROLProcess"]);
			data.SetPICProcess((bool) row["PicProcess"]);
			data.SetDownloadProcess((bool) row["DownloadProcess"]);
			data.SetVerifyProcess((bool) row["VerifyProcess"]);
		}

		protected void FillParamsOfCpsSectorStruct(CPSSectorStruct data, DataRow row) {
			this.FillParamsOfCpsSectorStructCore(data, row);
		}

		/// <summary>
		/// Unlike the required flags elsewhere, RomMarkFlag is optional here, so a DBNull leaves
		/// the struct's flag unchanged.
		/// </summary>
		protected void FillParamsOfCpsSectorStructCore(CPSSectorStruct data, DataRow row) {
			if (row["RomMarkIV"] != null &&  row["RomMarkIV"] != DBNull.Value) {
				data.SetRomMarkIV((string) row["RomMarkIV"]);
			}
			if (row["RomMarkFlag"] != null && row["RomMarkFlag"] != DBNull.Value) {
				data.SetRomMarkFlag((bool) row["RomMarkFlag"]);
			}
		}

		protected void FillParamsOfBD9InfoStruct(BD9InfoStruct data, DataRow row) {
			this.FillParamsOfBD9InfoStructCore(data, row);
		}

		/// <summary>
		/// All four values are optional. The int and bool casts still need exactly those stored
		/// types whenever a value is present.
		/// </summary>
		protected void FillParamsOfBD9InfoStructCore(BD9InfoStruct data, DataRow row) {
			if (row["TrackPath"] != null && row["TrackPath"] != DBNull.Value) {
				data.SetTrackPath((int) row["TrackPath"]);
			}
			if (row["DiscType"] != null && row["DiscType"] != DBNull.Value) {
				data.SetDiscType((int) row["DiscType"]);
			}
			if (row["ChannelBitLength"] != null && row["ChannelBitLength"] != DBNull.Value) {
				data.SetChannelBitLength((int) row["ChannelBitLength"]);
			}
			if (row["BCAFlag"] != null &&  row["BCAFlag"] != DBNull.Value) {
				data.SetBcaFlag((bool) row["BCAFlag"]);
			}
		}

		protected void FillParamsOfDiscInformationUnit(DiscInformationUnit data, DataRow row) {
			this.FillParamsOfDiscInformationUnitCore(data, row);
		}

		/// <summary>
		/// The unit row holds two foreign keys, ListHeaderID and DiscInformationDataID. Each is
		/// resolved in its own table, and it is filled and attached only when found.
		/// </summary>
		protected void FillParamsOfDiscInformationUnitCore(DiscInformationUnit data, DataRow row) {
			// DiscInformationUnitから外部キーを参照してListHeaderを取得し、情報をセットする
			ListHeader listHeader = new ListHeader();
			DataRow listHeaderRow = m_dataSet.ListHeadersTable.Rows.Find(row["ListHeaderID"]);
			if (listHeaderRow != null) {
				this.FillParamsOfListHeader(listHeader, listHeaderRow);
				data.SetListHeader(listHeader);
			}

			// DiscInformationUnitから外部キーを参照してDiscInformationDataを取得し、情報をセットする
			DiscInformationData discInformationData = new DiscInformationData();
			DataRow discInformationDataRow = m_dataSet.DiscInformationDatasTable.Rows.Find(row["DiscInformationDataID"]);
			if (discInformationDataRow != null) {
				this.FillParamsOfDiscInformationData(discInformationData, discInformationDataRow);
				data.SetDiscInformationData(discInformationData);
			}
		}

		protected void FillParamsOfListHeader(ListHeader data, DataRow row) {
			this.FillParamsOfListHeaderCore(data, row);
		}

		protected void FillParamsOfListHeaderCore(ListHeader data, DataRow row) {
			if (row["DiscInformationIdentifier"] != null && row["DiscInformationIdentifier"] != DBNull.Value) {
				data.SetDiscInformationIdentifier((string) row["DiscInformationIdentifier"]);
			}
			// Unboxing to byte works only when the column type is Byte; a value stored as int
			// would throw InvalidCastException even if it fits in a byte.
			data.SetDiFormat((byte) row["DiFormat"]);
			data.SetNumOfDiUnitsInEachDiBlock((byte) row["NumOfDiUnitsInEachDiBlock"]);
			data.SetNumOfLayerToWhichThisDiUnitApplies((byte) row["NumOfLayerToWhichThisDiUnitApplies"]);
			data.SetDiUnitSeqNumInDiBlock((byte) row["DiUnitSeqNumInDiBlock"]);
			data.SetConfigurationFlag((byte) row["ConfigurationFlag"]);
			data.SetNumOfBiBytesInUseInThisDiUnit((byte) row["NumOfBiBytesInUseInThisDiUnit"]);
		}

		protected void FillParamsOfDiscInformationData(DiscInformationData data, DataRow row) {
			this.FillParamsOfDiscInformationDataCore(data, row);
		}

		protected void FillParamsOfDiscInformationDataCore(DiscInformationData data, DataRow row) {
			if (row["DiscTypeIdentifier"] != null && row["DiscTypeIdentifier"] != DBNull.Value) {
				data.SetDiscTypeIdentifier((string) row["DiscTypeIdentifier"]);
			}
			// All ten disc fields after the identifier are required byte columns under the same
			// exact-type unboxing rule.
			data.SetDiscSize((byte) row["DiscSize"]);
			data.SetDiscClass((byte) row["DiscClass"]);
			data.SetDiscVersion((byte) row["DiscVersion"]);
			data.SetDiscStructureNumOfRecLayer((byte) row["DiscStructureNumOfRecLayer"]);
			data.SetDiscStructureTypeOfRecLayer((byte) row["DiscStructureTypeOfRecLayer"]);
			data.SetChannelBitLength((byte) row["ChannelBitLength"]);
			data.SetPpPolarityFlagsBits((byte) row["PpPolarityFlagsBits"]);
			data.SetBcaDescriptor((byte) row["BcaDescriptor"]);
			data.SetMaxTransRateOfApp((byte) row["MaxTransRateOfApp"]);
			// Convert.ToUInt32 here accepts any numeric column type, unlike the byte unboxing
			// above, but it throws OverflowException on negative values.
			data.SetDataZoneAllocAUN(Convert.ToUInt32(row["DataZoneAllocAUN"]));
		}

		protected void FillParamsOfDownloaderResultData(DownloaderResultData data, DataRow row) {
			this.FillParamsOfDownloaderResultDataCore(data, row);
		}

		protected void FillParamsOfDownloaderResultDataCore(DownloaderResultData data, DataRow row) {
			data.SetIsDoneBdCmfProcess((bool) row["IsDoneBDCMFProcess"]);
			data.SetIsDoneControlProcess((bool) row["IsDoneCONTROLProcess"]);
			data.SetIsDonePICProcess((bool) row["IsDonePICProcess"]);
			data.SetIsDoneDownloadProcess((bool) row["IsDoneDownloadProcess"]);
			data.SetIsDoneVerifyProcess((bool) row["IsDoneVerifyProcess"]);
		}

		protected void FillParamsOfProjectDesc(ProjectDesc data, DataRow row) {
			this.FillParamsOfProjectDescCore(data, row);
		}

		/// <summary>
		/// Fills the project description from its row, in between pulling the BD-ROM version and
		/// the organization ID from their own single-row tables. Three graph parameter objects are
		/// always built and set, even when all their columns are DBNull, so the project then holds
		/// default-valued parameters. The ushort and byte casts need those exact column types.
		/// </summary>
		protected void FillParamsOfProjectDescCore(ProjectDesc data, DataRow row) {
			if (row["ProjectName"] != null && row["ProjectName"] != DBNull.Value) {
				data.SetProjectName((string) row["ProjectName"]);
			}
		
			// The version comes from ProjectInfoBDROMVersionTable, not from this row.
			this.FillParamsOfProjectBDROMVersion(data);
			
			if (row["AuthorName"] != null && row["AuthorName"] != DBNull.Value) {
				data.SetAuthorName((string) row["AuthorName"]);
			}
			if (row["ManufacturerName"] != null && row["ManufacturerName"] != DBNull.Value) {
				data.SetManufacturerName((string) row["ManufacturerName"]);
			}
			if (row["ApplicationVersion"] != null && row["ApplicationVersion"] != DBNull.Value) {
				data.SetApplicationVersion((string) row["ApplicationVersion"]);
			}
			if (row["DiscTitleName"] != null && row["DiscTitleName"] != DBNull.Value) {
				data.SetDiscTitleName((string) row["DiscTitleName"]);
			}
			if (row["ContentsOwner"] != null && row["ContentsOwner"] != DBNull.Value) {
				data.SetContentsOwner((string) row["ContentsOwner"]);
			}
			if (row["DiscNumber"] != null && row["DiscNumber"] != DBNull.Value) {
				data.SetDiscNumber((string) row["DiscNumber"]);
			}
			if (row["OutputPath"] != null && row["OutputPath"] != DBNull.Value) {
				data.SetOutputPath((string) row["OutputPath"]);
			}
			if (row["EncodePath"] != null && row["EncodePath"] != DBNull.Value) {
				data.SetEncodePath((string) row["EncodePath"]);
			}
			if (row["SimulatePath"] != null && row["SimulatePath"] != DBNull.Value) {
				data.SetSimulatePath((string) row["SimulatePath"]);
			}

			// The organization ID comes from ProjectInfoOrganizationIDTable in the same first-row
			// way as the BD-ROM version.
			this.FillParamsOfProjectOrganizationID(data);

			if (row["DiscID"] != null && row["DiscID"] != DBNull.Value) {
				data.SetDiscID((string) row["DiscID"]);
			}

			// The IG, PG and TextST blocks read four optional columns each, with a shared layout;
			// TextST adds a fifth, a byte character code.
			DbGraphParamInfo igParam = new DbGraphParamInfo();
			if (row["IGHorizontalSize"] != null && row["IGHorizontalSize"] != DBNull.Value) {
				igParam.SetHorizontalSize((ushort) row["IGHorizontalSize"]);
			}
			if (row["IGVerticalSize"] != null && row["IGVerticalSize"] != DBNull.Value) {
				igParam.SetVerticalSize((ushort) row["IGVerticalSize"]);
			}
			if (row["IGVideoFrameRate"] != null && row["IGVideoFrameRate"] != DBNull.Value) {
				igParam.SetVideoFrameRate((int) row["IGVideoFrameRate"]);
			}
			if (row["IGProgressiveInterlace"] != null && row["IGProgressiveInterlace"] != DBNull.Value) {
				igParam.SetProgressiveInterlace((int) row["IGProgressiveInterlace"]);
			}
			data.SetIgGraphParam(igParam);

			DbGraphParamInfo pgParam = new DbGraphParamInfo();
			if (row["PGHorizontalSize"] != null && row["PGHorizontalSize"] != DBNull.Value) {
				pgParam.SetHorizontalSize((ushort) row["PGHorizontalSize"]);
			}
			if (row["PGVerticalSize"] != null && row["PGVerticalSize"] != DBNull.Value) {
				pgParam.SetVerticalSize((ushort) row["PGVerticalSize"]);
			}
			if (row["PGVideoFrameRate"] != null && row["PGVideoFrameRate"] != DBNull.Value) {
				pgParam.SetVideoFrameRate((int) row["PGVideoFrameRate"]);
			}
			if (row["PGProgressiveInterlace"] != null && row["PGProgressiveInterlace"] != DBNull.Value) {
				pgParam.SetProgressiveInterlace((int) row["PGProgressiveInterlace"]);
			}
			data.SetPgGraphParam(pgParam);

			DbTextSTGraphParamInfo textStParam = new DbTextSTGraphParamInfo();
			if (row["TextSTHorizontalSize"] != null && row["TextSTHorizontalSize"] != DBNull.Value) {
				textStParam.SetHorizontalSize((ushort) row["TextSTHorizontalSize"]);
			}
			if (row["TextSTVerticalSize"] != null && row["TextSTVerticalSize"] != DBNull.Value) {
				textStParam.SetVerticalSize((ushort) row["TextSTVerticalSize"]);
			}
			if (row["TextSTVideoFrameRate"] != null && row["TextSTVideoFrameRate"] != DBNull.Value) {
				textStParam.SetVideoFrameRate((int) row["TextSTVideoFrameRate"]);
			}
			if (row["TextSTProgressiveInterlace"] != null && row["TextSTProgressiveInterlace"] != DBNull.Value) {
				textStParam.SetProgressiveInterlace((int) row["TextSTProgressiveInterlace"]);
			}
			if (row["TextSTCharactorCode"] != null && row["TextSTCharactorCode"] != DBNull.Value) {
				textStParam.SetCharactorCode((byte) row["TextSTCharactorCode"]);
			}
			data.SetTextStGraphParam(textStParam);
			
			if (row["LanguageCode"] != null && row["LanguageCode"] != DBNull.Value) {
				data.SetLanguageCode((string) row["LanguageCode"]);
			}
		}

		protected void FillParamsOfProjectBDROMVersion(ProjectDesc data) {
			// Count is checked first so that Rows[0] cannot go out of range. The Deleted check is
			// needed because reading a field of a deleted row throws
			// DeletedRowInaccessibleException. Any later rows are ignored.
			if (m_dataSet.ProjectInfoBDROMVersionTable.Rows.Count != 0 && m_dataSet.ProjectInfoBDROMVersionTable.Rows[0].RowState != DataRowState.Deleted) {
				DataRow row = m_dataSet.ProjectInfoBDROMVersionTable.Rows[0];
				if (row["BdRomVersion"] != null && row["BdRomVersion"] != DBNull.Value) {
					data.SetBdRomVersion((string) row["BdRomVersion"]);
				}
			}
		}

		protected void FillParamsOfProjectOrganizationID(ProjectDesc data) {
			// Same guards as the BD-ROM version lookup, applied to the organization ID table.
			if (m_dataSet.ProjectInfoOrganizationIDTable.Rows.Count != 0 && m_dataSet.ProjectInfoOrganizationIDTable.Rows[0].RowState != DataRowState.Deleted) {
				DataRow row = m_dataSet.ProjectInfoOrganizationIDTable.Rows[0];
				if (row["OrganizationID"] != null && row["OrganizationID"] != DBNull.Value) {
					data.SetOrganizationID((string) row["OrganizationID"]);
				}
			}
		}

		// シナリオオブジェクト関連
		protected void FillParamsOfDbScenarioObjectInfo(DbScenarioObjectInfo data, DataRow row) {
			this.FillParamsOfDbScenarioObjectInfoCore(data, row);
		}

		/// <summary>
		/// Fills a scenario object. Position, the extend flag, ObjectID and ParentID are required.
		/// The parent type, index and plmark flag are optional, and the selected IG IDs come from
		/// child rows. The object's own data type is looked up in DbObjectsTable by the same
		/// ObjectID.
		/// </summary>
		protected void FillParamsOfDbScenarioObjectInfoCore(DbScenarioObjectInfo data, DataRow row) {
			data.SetX((int) row["X"]);
			data.SetY((int) row["Y"]);
			data.SetExtend((bool) row["Extend"]);
			// The direct long cast needs ObjectID to be stored as Int64. ParentID on the next line
			// goes through Convert.ToInt64, which accepts other numeric types but throws on
			// DBNull.
			data.SetID((long) row["ObjectID"]);
			data.SetParentId(Convert.ToInt64(row["ParentID"]));
			if (row["ParentType"] != DBNull.Value) {
				// The stored byte is cast to DbDataObjectType without a range check, so a byte
				// with no matching enum member is kept as that raw value. A DBNull parent type
				// becomes DbDataObjectType.UNKNOWN.
				data.SetParentUserInfoType((DbDataObjectType) Convert.ToByte(row["ParentType"]));
			}
			else {
				data.SetParentUserInfoType(DbDataObjectType.UNKNOWN);
			}

			if (row["Index"] != DBNull.Value) {
				data.SetIndex((int) row["Index"]);
			}
			if (row["IsDispPlmark"] != DBNull.Value) {
				data.SetIsDispPlmark((bool) row["IsDispPlmark"]);
			}
			// 関連テーブルの値を取得する
			DataRow[] selectedIgIdRows = row.GetChildRows(m_dataSet.SelectedIGToOwnerScenarioObjectInfoRelation);
			// IDs are passed to AddSelectedIGID one by one, in the order returned by
			// GetIDsWithSortedByOrder. With no child rows the sort is skipped and no IDs are
			// added.
			if (selectedIgIdRows.Length > 0) {
				long[] selectedIgIdSorteds = this.GetIDsWithSortedByOrder(selectedIgIdRows);
				foreach (long id in selectedIgIdSorteds) {
					data.AddSelectedIGID(id);
				}
			}

			// 情報タスク種別を取得する
			DataRow userInfoRow = m_dataSet.DbObjectsTable.Rows.Find(row["ObjectID"]);
			if (userInfoRow != null) {
				if (userInfoRow["DataObjectType"] != DBNull.Value) {
					data.SetUserInfoType((DbDataObjectType) Convert.ToByte(userInfoRow["DataObjectType"]));
				}
			}
		}
		#endregion
	}
}
