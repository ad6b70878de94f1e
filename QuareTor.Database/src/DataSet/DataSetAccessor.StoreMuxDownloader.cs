/*
 * Copies download and multiplexing objects into the rows of the typed data set held in m_dataSet,
 * one table per object kind. Most single-object tables are kept to one row: the first row is
 * reused when present, otherwise a new row is created, filled and added. The file-list tables take
 * one new row per entry, with the array or list index stored as Order. Writing the downloader info
 * cascades through config, disc information, struct and result tables, and the disc information
 * units are linked by IDs returned from their own inserts. UpdateProjectInfoOrganizationID derives
 * a hex organization ID from the BDJO application tables and is gated by an update flag that
 * SetUpdateFlagOfProjectInfoOrganizationID raises.
 */
using System;
using System.Collections;
using System.Data;

using QuareTor.Common;
using QuareTor.Library;
using QuareTor.Resource;
using QuareTor.Library.Mui;


namespace QuareTor.Database.DataSet
{
	/// <summary>
	/// DBデータセットを管理するクラス
	/// </summary>
	public partial class DataSetAccessor
	{
		/// <summary>
		/// Replaces the whole FsOutputFilesTable contents with one row built from fsOutputFiles.
		/// The table is cleared first, so passing null leaves it empty rather than keeping the
		/// previous row.
		/// </summary>
		protected void SetDbFsOutputFilesToDataSetCore(FsOutputFiles fsOutputFiles)
		{
			m_dataSet.FsOutputFilesTable.Clear();
			if (fsOutputFiles == null)
			{
				return;
			}

			// NewRow returns a Detached row, so the check below always adds it here; the same
			// check matters in the methods that may reuse a row already in the table.
			DataRow row = m_dataSet.FsOutputFilesTable.NewRow();
			this.UpdateRowOfFsOutputFiles(row, fsOutputFiles);
			if (row.RowState == DataRowState.Detached)
			{
				m_dataSet.FsOutputFilesTable.Rows.Add(row);
			}
		}

		protected void UpdateRowOfFsOutputFiles(DataRow row, FsOutputFiles fsOutputFiles)
		{
			row["FsImageLayer0File"] = fsOutputFiles.GetFsImageLayer0File();
			row["FsImageLayer1File"] = fsOutputFiles.GetFsImageLayer1File();
			row["MDCFSImageLayer0File"] = fsOutputFiles.GetMDCFSImageLayer0File();
			row["MDCFSImageLayer1File"] = fsOutputFiles.GetMDCFSImageLayer1File();
			row["PicInfoMuxFile"] = fsOutputFiles.GetPicInfoMuxFile();
			row["FileAddrMapFile"] = fsOutputFiles.GetFileAddrMapFile();
		}

		protected void SetDbCompletedFilesToDataSet(CompletedFiles completedFiles)
		{
			SetDbTsCompletedFilesToDataSetCore(completedFiles);
		}

		/// <summary>
		/// Appends one CompletedFilesTable row per entry of the file info list without clearing the
		/// table, so calling it twice for the same list yields duplicate rows. Each list element
		/// must be a MuxFileInfo or the cast throws InvalidCastException.
		/// </summary>
		protected void SetDbTsCompletedFilesToDataSetCore(CompletedFiles completedFiles)
		{
			DataTable table = m_dataSet.CompletedFilesTable;
			ArrayList files = completedFiles.GetFileInfoList();

			for (int i = 0; i < files.Count; i++)
			{
				MuxFileInfo fileInfo = (MuxFileInfo)files[i];
				DataRow row = table.NewRow();
				// The loop index becomes the Order column, so the first file gets 0, the second 1,
				// and so on, keeping the list order recoverable from the table.
				UpdateRowOfCompletedFiles(row, fileInfo, i);
				if (row.RowState == DataRowState.Detached)
				{
					table.Rows.Add(row);
				}
			}
		}

		protected void UpdateRowOfCompletedFiles(DataRow row, MuxFileInfo fileInfo, int order)
		{
			row["Type"] = fileInfo.GetFileType();
			row["FileUse"] = fileInfo.GetFileUse();
			row["FilePath"] = fileInfo.GetFilePath();
			row["DataOfCreate"] = fileInfo.GetDataOfCreate();
			row["Order"] = order;
		}

		protected void SetDbRequestTSFilesToDataSet(
			string[] requestTSFiles, long ownerId)
		{
			SetDbRequestTSFilesToDataSetCore(requestTSFiles, ownerId);
		}

		/// <summary>
		/// Appends one RequestTsFilesTable row per path, tagged with ownerId and its array index as
		/// Order; for example {"a","b"} with owner 5 yields rows (a, 5, 0) and (b, 5, 1). An empty
		/// array adds nothing, a null array throws at Length, and existing rows are not removed.
		/// </summary>
		protected void SetDbRequestTSFilesToDataSetCore(
			string[] requestTSFiles, long ownerId)
		{
			DataTable table = m_dataSet.RequestTsFilesTable;

			for (int i = 0; i < requestTSFiles.Length; i++)
			{
				DataRow row = table.NewRow();
				UpdateRowOfRequestTSFiles(row, requestTSFiles[i], i, ownerId);
				if (row.RowState == DataRowState.Detached)
				{
					table.Rows.Add(row);
				}
			}
		}

		protected void UpdateRowOfRequestTSFiles(
			DataRow row, string requestTSFile, int order, long ownerId)
		{
			row["RequestTsFile"] = requestTSFile;
			row["OwnerID"] = ownerId;
			row["Order"] = order;
		}

		/// <summary>
		/// Same append pattern as the TS request list, but for CLPI paths and written directly
		/// rather than through a Core method; rows already stored for this owner stay in the table.
		/// </summary>
		protected void SetDbRequestCLPIFilesToDataSet(
			string[] requestCLPIFiles, long ownerId)
		{
			DataTable table = m_dataSet.RequestCLPIFilesTable;

			for (int i = 0; i < requestCLPIFiles.Length; i++)
			{
				DataRow row = table.NewRow();
				UpdateRowOfRequestCLPIFiles(
					row, requestCLPIFiles[i], i, ownerId);
				if (row.RowState == DataRowState.Detached)
				{
					table.Rows.Add(row);
				}
			}
		}

		protected void UpdateRowOfRequestCLPIFiles(
			DataRow row, string requestCLPIFile, int order, long ownerId)
		{
			row["RequestCLPIFile"] = requestCLPIFile;
			row["OwnerID"] = ownerId;
			row["Order"] = order;
		}

		/// <summary>
		/// Same append pattern for MPLS paths: one row per array element, Order taken from the
		/// element's index, OwnerID from the argument.
		/// </summary>
		protected void SetDbRequestMPLSFilesToDataSet(
			string[] requestMPLSFiles, long ownerId)
		{
			DataTable table = m_dataSet.RequestMPLSFilesTable;

			for (int i = 0; i < requestMPLSFiles.Length; i++)
			{
				DataRow row = table.NewRow();
				UpdateRowOfRequestMPLSFiles(
					row, requestMPLSFiles[i], i, ownerId);
				if (row.RowState == DataRowState.Detached)
				{
					table.Rows.Add(row);
				}
			}
		}

		protected void UpdateRowOfRequestMPLSFiles(
			DataRow row, string requestMPLSFile, int order, long ownerId)
		{
			row["RequestMPLSFile"] = requestMPLSFile;
			row["OwnerID"] = ownerId;
			row["Order"] = order;
		}

		/// <summary>
		/// Same append pattern for FS paths; a second call with the same owner appends a second set
		/// of rows with Order again starting at 0.
		/// </summary>
		protected void SetDbRequestFSFilesToDataSet(
			string[] requestFSFiles, long ownerId)
		{
			DataTable table = m_dataSet.RequestFSFilesTable;

			for (int i = 0; i < requestFSFiles.Length; i++)
			{
				DataRow row = table.NewRow();
				UpdateRowOfRequestFSFiles(row, requestFSFiles[i], i, ownerId);
				if (row.RowState == DataRowState.Detached)
				{
					table.Rows.Add(row);
				}
			}
		}

		protected void UpdateRowOfRequestFSFiles(
			DataRow row, string requestFSFile, int order, long ownerId)
		{
			row["RequestFSFile"] = requestFSFile;
			row["OwnerID"] = ownerId;
			row["Order"] = order;
		}

		protected void SetDbRequestEsPathsToDataSet(
			string[] requestEsPaths, long ownerId)
		{
			SetDbRequestEsPathsToDataSetCore(requestEsPaths, ownerId);
		}

		/// <summary>
		/// Same append pattern for ES paths into RequestEsPathsTable, with the index recorded as
		/// Order.
		/// </summary>
		protected void SetDbRequestEsPathsToDataSetCore(
			string[] requestEsPaths, long ownerId)
		{
			DataTable table = m_dataSet.RequestEsPathsTable;

			for (int i = 0; i < requestEsPaths.Length; i++)
			{
				DataRow row = table.NewRow();
				UpdateRowOfRequestEsPaths(row, requestEsPaths[i], i, ownerId);
				if (row.RowState == DataRowState.Detached)
				{
					table.Rows.Add(row);
				}
			}
		}

		protected void UpdateRowOfRequestEsPaths(
			DataRow row, string requestEsPath, int order, long ownerId)
		{
			row["RequestEsPath"] = requestEsPath;
			row["OwnerID"] = ownerId;
			row["Order"] = order;
		}

		/// <summary>
		/// Entry point for the downloader info tree: writing the info row also cascades into the
		/// config, disc information, message level, DW, process, CPS sector, BD9 and result tables.
		/// </summary>
		protected void SetDbDownloaderInfoToDataSet(DbDownloaderInfo dwInfo)
		{
			SetDbDownloaderInfoToDataSetCore(dwInfo);
		}

		/// <summary>
		/// DownloaderInfoTable is treated as holding a single row: Rows[0] is reused when present,
		/// otherwise a new row is created, filled and then added.
		/// </summary>
		protected void SetDbDownloaderInfoToDataSetCore(DbDownloaderInfo dwInfo)
		{
			// テーブルを取得
			DataTable table = m_dataSet.DownloaderInfoTable;

			// 行を整える
			DataRow row = null;
			if (table.Rows.Count == 0)
			{
				row = table.NewRow();
			}
			else
			{
				row = table.Rows[0];
			}

			// 行を設定
			UpdateRowOfDownloaderInfo(row, dwInfo);
			// Only a freshly created row is Detached; a reused Rows[0] already belongs to the
			// table, and adding it again would make Rows.Add throw ArgumentException.
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}
		}

		/// <summary>
		/// Besides its own two columns, this writes child tables: config info and result data each
		/// go to their own single-row table, and a null part leaves that table as it was instead of
		/// clearing it.
		/// </summary>
		protected void UpdateRowOfDownloaderInfo(DataRow row, DbDownloaderInfo dwInfo)
		{
			// サーバID 値
			this.ConvertStringToRowValue(
				row, "DwServer", dwInfo.GetDWServer());

			// リクエストID
			row["DwRequestID"]
				= dwInfo.GetDWRequestID();

			// ダウンローダコンフィグ情報
			if (dwInfo.GetDownloaderConfigInfo() != null)
			{
				this.SetDbDownloaderConfigInfoToDataSet(dwInfo.GetDownloaderConfigInfo());
			}

			// ダウンローダ結果データ
			if (dwInfo.GetDownloaderResultData() != null)
			{
				this.SetDbDownloaderResultDataToDataSet(dwInfo.GetDownloaderResultData());
			}
		}

		protected void SetDbDownloaderConfigInfoToDataSet(DownloaderConfigInfo dwConfigInfo)
		{
			SetDbDownloaderConfigInfoToDataSetCore(dwConfigInfo);
		}

		/// <summary>
		/// Single-row pattern for DownloaderConfigInfoTable: the existing row is updated in place,
		/// or a new one is created when the table is empty.
		/// </summary>
		protected void SetDbDownloaderConfigInfoToDataSetCore(DownloaderConfigInfo dwConfigInfo)
		{
			// テーブルを取得
			DataTable table = m_dataSet.DownloaderConfigInfoTable;

			// 行を整える
			DataRow row = null;
			if (table.Rows.Count == 0)
			{
				row = table.NewRow();
			}
			else
			{
				row = table.Rows[0];
			}

			// 行を設定
			UpdateRowOfDownloaderConfigInfo(row, dwConfigInfo);
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}
		}

		/// <summary>
		/// Each disc information unit column holds an ID into DiscInformationUnitsTable. On every
		/// save the unit referenced by the stored ID is passed to RemoveDiscInformationUnit and a
		/// fresh unit row is inserted, so the columns always end up with new IDs rather than edited
		/// units.
		/// </summary>
		protected void UpdateRowOfDownloaderConfigInfo(
			DataRow row, DownloaderConfigInfo dwConfigInfo)
		{
			// 出力ディレクトリ
			row["OutputPath"] = dwConfigInfo.GetOutputPath();

			// ディスクインフォメーションユニット0
			if (row["DiscInformationUnit0"] != null &&
				row["DiscInformationUnit0"] != System.DBNull.Value)
			{
				// ディスクインフォメーションユニットの削除をする
				this.RemoveDiscInformationUnit((int)row["DiscInformationUnit0"]);
			}
			// When the new config has no unit 0, the old unit has already been removed and the
			// column is cleared.
			if (dwConfigInfo.GetDiscInformationUnit0() != null)
			{
				// The stored value is the ID returned for the newly added unit row, which links
				// this config row to it.
				row["DiscInformationUnit0"] = 
					this.SetDbDiscInformationUnitToDataSet(dwConfigInfo.GetDiscInformationUnit0());
			}
			else
			{
				row["DiscInformationUnit0"] = System.DBNull.Value;
			}

			// ディスクインフォメーションユニット1
			if (row["DiscInformationUnit1"] != null &&
				row["DiscInformationUnit1"] != System.DBNull.Value)
			{
				// ディスクインフォメーションユニットの削除をする
				this.RemoveDiscInformationUnit((int)row["DiscInformationUnit1"]);
			}
			// Unit 1 follows the same remove-then-replace steps as unit 0, including clearing the
			// column to DBNull when the config has no unit 1.
			if (dwConfigInfo.GetDiscInformationUnit1() != null)
			{
				row["DiscInformationUnit1"] = 
					this.SetDbDiscInformationUnitToDataSet(dwConfigInfo.GetDiscInformationUnit1());
			}
			else
			{
				row["DiscInformationUnit1"] = System.DBNull.Value;
			}

			// FSメッセージレベル
			if (dwConfigInfo.GetMessageLevelStruct() != null)
			{
				// A null message level struct leaves the earlier MessageLevelStructTable row in
				// place; the DW, process and CPS sector structs below behave the same way.
				this.SetDbMessageLevelStructToDataSet(dwConfigInfo.GetMessageLevelStruct());
			}

			// DW情報
			if (dwConfigInfo.GetDWInfoStruct() != null)
			{
				this.SetDbDWInfoStructToDataSet(dwConfigInfo.GetDWInfoStruct());
			}
            
			// プロセス情報
			if (dwConfigInfo.GetProcessInfoStruct() != null)
			{
				this.SetDbProcessInfoStructToDataSet(dwConfigInfo.GetProcessInfoStruct());
			}

			// CPSセクターストラクト
			if (dwConfigInfo.GetCpsSector() != null)
			{
				this.SetDbCPSSectorStructToDataSet(dwConfigInfo.GetCpsSector());
			}
            
			// BDトラック情報ストラクト
			if (dwConfigInfo.GetBD9InfoStruct() != null)
			{
				this.SetDbBD9InfoStructToDataSet(dwConfigInfo.GetBD9InfoStruct());
			}
			else
			{
				// Unlike the other structs, a missing BD9 info removes the stored one through
				// RemoveBD9InfoStruct, so its table reflects the config's absence.
				this.RemoveBD9InfoStruct();
			}
		}

		protected int SetDbDiscInformationUnitToDataSet(
			DiscInformationUnit discInfoUnit)
		{
			return SetDbDiscInformationUnitToDataSetCore(discInfoUnit);
		}

		/// <summary>
		/// Always adds a new DiscInformationUnitsTable row, never reusing one, and returns its
		/// DiscInformationUnitID; nothing here writes that column, so the value is whatever the
		/// table assigns to a new row.
		/// </summary>
		protected int SetDbDiscInformationUnitToDataSetCore(
			DiscInformationUnit discInfoUnit)
		{
			// テーブルを取得
			DataTable table = m_dataSet.DiscInformationUnitsTable;

			// 行を整える
			DataRow row = table.NewRow();

			// 行を設定
			UpdateRowOfDiscInformationUnit(row, discInfoUnit);
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}

			return (int)row["DiscInformationUnitID"];
		}

		/// <summary>
		/// Points the unit row at fresh ListHeader and DiscInformationData rows. When the row
		/// already carries an ID, the referenced child row is found by primary key and deleted
		/// before the replacement is inserted.
		/// </summary>
		protected void UpdateRowOfDiscInformationUnit(
			DataRow row, DiscInformationUnit discInfoUnit)
		{
			// リストヘッダ
			if (row["ListHeaderID"] != null &&
				row["ListHeaderID"] != System.DBNull.Value)
			{
				// リストヘッダの削除
				m_dataSet.ListHeadersTable.Rows.Find(row["ListHeaderID"]).Delete();
			}
			if (discInfoUnit.GetListHeader() != null)
			{
				row["ListHeaderID"] = 
					this.SetDbListHeaderToDataSet(discInfoUnit.GetListHeader());
			}

			// ディスクインフォメーションデータ
			if (row["DiscInformationDataID"] != null &&
				row["DiscInformationDataID"] != System.DBNull.Value)
			{
				// ディスクインフォメーションデータの削除
				m_dataSet.DiscInformationDatasTable.Rows.Find(
					row["DiscInformationDataID"]).Delete();
			}
			if (discInfoUnit.GetDiscInformationData() != null)
			{
				row["DiscInformationDataID"] = 
					this.SetDbDiscInformationDataToDataSet(
					discInfoUnit.GetDiscInformationData());
			}
		}

		protected int SetDbListHeaderToDataSet(ListHeader listHeader)
		{
			return SetDbListHeaderToDataSetCore(listHeader);
		}

		/// <summary>
		/// Same insert-and-return pattern as the unit: a new ListHeadersTable row every call, with
		/// its ListHeaderID returned so the unit row can store the link.
		/// </summary>
		protected int SetDbListHeaderToDataSetCore(ListHeader listHeader)
		{
			// テーブルを取得
			DataTable table = m_dataSet.ListHeadersTable;

			// 行を整える
			DataRow row = table.NewRow();

			// 行を設定
			UpdateRowOfListHeader(row, listHeader);
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}

			return (int)row["ListHeaderID"];
		}

		protected void UpdateRowOfListHeader(DataRow row, ListHeader listHeader)
		{
			// DIの識別子
			row["DiscInformationIdentifier"] =
				listHeader.GetDiscInformationIdentifier();

			// DIの形式
			row["DiFormat"] = listHeader.GetDiFormat();

			// DIブロック中のDIユニット数
			row["NumOfDiUnitsInEachDiBlock"] =
				listHeader.GetNumOfDiUnitsInEachDiBlock();

			// このDIユニットが当てはまるレイヤー番号
			row["NumOfLayerToWhichThisDiUnitApplies"] =
				listHeader.GetNumOfLayerToWhichThisDiUnitApplies();

			// DIユニット1ブロック中のシーケンス番号
			row["DiUnitSeqNumInDiBlock"] =
				listHeader.GetDiUnitSeqNumInDiBlock();

			// コンフィギュレーションフラグ
			row["ConfigurationFlag"] =
				listHeader.GetConfigurationFlag();

			// DIユニット内のDIバイト使用量
			row["NumOfBiBytesInUseInThisDiUnit"] =
				listHeader.GetNumOfBiBytesInUseInThisDiUnit();
		}

		protected int SetDbDiscInformationDataToDataSet(
			DiscInformationData discInfoData)
		{
			return SetDbDiscInformationDataToDataSetCore(discInfoData);
		}

		/// <summary>
		/// Adds a new DiscInformationDatasTable row and returns its DiscInformationDataID, which
		/// UpdateRowOfDiscInformationUnit stores as the unit's link to this data.
		/// </summary>
		protected int SetDbDiscInformationDataToDataSetCore(
			DiscInformationData discInfoData)
		{
			// テーブルを取得
			DataTable table = m_dataSet.DiscInformationDatasTable;

			// 行を整える
			DataRow row = table.NewRow();

			// 行を設定
			UpdateRowOfDiscInformationData(row, discInfoData);
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}

			return (int)row["DiscInformationDataID"];
		}

		protected void UpdateRowOfDiscInformationData(
			DataRow row, DiscInformationData discInfoData)
		{
			// ディスクタイプの識別子
			row["DiscTypeIdentifier"] =
				discInfoData.GetDiscTypeIdentifier();

			// ディスクのサイズ
			row["DiscSize"] =
				discInfoData.GetDiscSize();

			// ディスクの種類
			row["DiscClass"] =
				discInfoData.GetDiscClass();

			// ディスクのバージョン
			row["DiscVersion"] =
				discInfoData.GetDiscVersion();

			// ディスクストラクチャのレイヤー数
			row["DiscStructureNumOfRecLayer"] =
				discInfoData.GetDiscStructureNumOfRecLayer();

			// ディスク構造の形式
			row["DiscStructureTypeOfRecLayer"] =
				discInfoData.GetDiscStructureTypeOfRecLayer();

			// チャンネルビット長
			row["ChannelBitLength"] =
				discInfoData.GetChannelBitLength();

			// PPポーラリティフラグ
			row["PpPolarityFlagsBits"] =
				discInfoData.GetPpPolarityFlagsBits();

			// BCAディスクリプタ
			row["BcaDescriptor"] =
				discInfoData.GetBcaDescriptor();

			// アプリケーションの最大転送レート
			row["MaxTransRateOfApp"] =
				discInfoData.GetMaxTransRateOfApp();

			// データゾーンのアロケーションAUN
			row["DataZoneAllocAUN"] =
				discInfoData.GetDataZoneAllocAUN();
		}

		protected void SetDbMessageLevelStructToDataSet(
			MessageLevelStruct msgLvl)
		{
			SetDbMessageLevelStructToDataSetCore(msgLvl);
		}

		/// <summary>
		/// Single-row pattern for MessageLevelStructTable; repeated calls overwrite the same row's
		/// seven level columns.
		/// </summary>
		protected void SetDbMessageLevelStructToDataSetCore(
			MessageLevelStruct msgLvl)
		{
			// テーブルを取得
			DataTable table = m_dataSet.MessageLevelStructTable;

			// 行を整える
			DataRow row = null;
			if (table.Rows.Count == 0)
			{
				row = table.NewRow();
			}
			else
			{
				row = table.Rows[0];
			}

			// 行を設定
			UpdateRowOfMessageLevelStruct(row, msgLvl);
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}
		}

		protected void UpdateRowOfMessageLevelStruct(
			DataRow row, MessageLevelStruct msgLvl)
		{
			row["IgFileProgress"] = msgLvl.GetIGFileProgress();
			row["IgFileProcessEnd"] = msgLvl.GetIGFileProcessEnd();
			row["IgProcessEnd"] = msgLvl.GetIGProcessEnd();
			row["DwFileProgress"] = msgLvl.GetDWFileProgress();
			row["DwFileProcessEnd"] = msgLvl.GetDWFileProcessEnd();
			row["DwProcessEnd"] = msgLvl.GetDWProcessEnd();
			row["Waring"] = msgLvl.GetWaring();
		}

		protected void SetDbDWInfoStructToDataSet(DWInfoStruct dwInfoStruct)
		{
			SetDbDWInfoStructToDataSetCore(dwInfoStruct);
		}

		/// <summary>
		/// Single-row pattern for DWInfoStructTable: Rows[0] is reused when present, otherwise a
		/// new row is filled and added.
		/// </summary>
		protected void SetDbDWInfoStructToDataSetCore(DWInfoStruct dwInfoStruct)
		{
			// テーブルを取得
			DataTable table = m_dataSet.DWInfoStructTable;

			// 行を整える
			DataRow row = null;
			if (table.Rows.Count == 0)
			{
				row = table.NewRow();
			}
			else
			{
				row = table.Rows[0];
			}

			// 行を設定
			UpdateRowOfDWInfoStruct(row, dwInfoStruct);
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}
		}

		protected void UpdateRowOfDWInfoStruct(DataRow row, DWInfoStruct dwInfoStruct)
		{
			row["IgOutputDirectory"] = dwInfoStruct.GetIGOutputDirectory();

			row["SourceDevice"] = dwInfoStruct.GetDestinationDevice();

			row["DestinationName0"] = dwInfoStruct.GetDestinationName0();

			row["DestinationName1"] = dwInfoStruct.GetDestinationName1();

			row["DestinationDevice"] = dwInfoStruct.GetSourceDevice();
		}

		protected void SetDbProcessInfoStructToDataSet(ProcessInfoStruct processInfo)
		{
			SetDbProcessInfoStructToDataSetCore(processInfo);
		}

		/// <summary>
		/// Single-row pattern for ProcessInfoStructTable; the five process columns are overwritten
		/// on each call.
		/// </summary>
		protected void SetDbProcessInfoStructToDataSetCore(ProcessInfoStruct processInfo)
		{
			// テーブルを取得
			DataTable table = m_dataSet.ProcessInfoStructTable;

			// 行を整える
			DataRow row = null;
			if (table.Rows.Count == 0)
			{
				row = table.NewRow();
			}
			else
			{
				row = table.Rows[0];
			}

			// 行を設定
			UpdateRowOfProcessInfoStruct(row, processInfo);
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}
		}

		protected void UpdateRowOfProcessInfoStruct(DataRow row, ProcessInfoStruct processInfo)
		{
			row["BDCMFProcess"] = processInfo.GetBdCmfProcess();
			row["CONTROLProcess"] = processInfo.GetControlProcess();
			row["PicProcess"] = processInfo.GetPICProcess();
			row["DownloadProcess"] = processInfo.GetDownloadProcess();
			row["VerifyProcess"] = processInfo.GetVerifyProcess();
		}

		protected void SetDbCPSSectorStructToDataSet(CPSSectorStruct cpsSector)
		{
			SetDbCPSSectorStructToDataSetCore(cpsSector);
		}

		/// <summary>
		/// Single-row pattern for CPSSectorStructTable, holding the ROM mark IV and flag.
		/// </summary>
		protected void SetDbCPSSectorStructToDataSetCore(CPSSectorStruct cpsSector)
		{
			// テーブルを取得
			DataTable table = m_dataSet.CPSSectorStructTable;

			// 行を整える
			DataRow row = null;
			if (table.Rows.Count == 0)
			{
				row = table.NewRow();
			}
			else
			{
				row = table.Rows[0];
			}

			// 行を設定
			this.UpdateRowOfCPSSectorStruct(row, cpsSector);
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}
		}

		protected void UpdateRowOfCPSSectorStruct(DataRow row, CPSSectorStruct cpsSector)
		{
			row["RomMarkIV"] = cpsSector.GetRomMarkIV();
			row["RomMarkFlag"] = cpsSector.GetRomMarkFlag();
		}

		protected void SetDbBD9InfoStructToDataSet(BD9InfoStruct bd9Info)
		{
			SetDbBD9InfoStructToDataSetCore(bd9Info);
		}

		/// <summary>
		/// Single-row pattern for BD9InfoStructTable; RemoveBD9InfoStruct is called instead when
		/// the config carries no BD9 info.
		/// </summary>
		protected void SetDbBD9InfoStructToDataSetCore(BD9InfoStruct bd9Info)
		{
			// テーブルを取得
			DataTable table = m_dataSet.BD9InfoStructTable;

			// 行を整える
			DataRow row = null;
			if (table.Rows.Count == 0)
			{
				row = table.NewRow();
			}
			else
			{
				row = table.Rows[0];
			}

			// 行を設定
			this.UpdateRowOfBD9InfoStruct(row, bd9Info);
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}
		}

		protected void UpdateRowOfBD9InfoStruct(DataRow row, BD9InfoStruct bd9Info)
		{
			row["TrackPath"] = bd9Info.GetTrackPath();
			row["DiscType"] = bd9Info.GetDiscType();
			row["ChannelBitLength"] = bd9Info.GetChannelBitLength();
			row["BCAFlag"] = bd9Info.GetBcaFlag();
		}



		protected void SetDbDownloaderResultDataToDataSet(DownloaderResultData dwResultData)
		{
			SetDbDownloaderResultDataToDataSetCore(dwResultData);
		}

		/// <summary>
		/// Single-row pattern for DownloaderResultDataTable, holding one done flag per process.
		/// </summary>
		protected void SetDbDownloaderResultDataToDataSetCore(DownloaderResultData dwResultData)
		{
			// テーブルを取得
			DataTable table = m_dataSet.DownloaderResultDataTable;

			// 行を整える
			DataRow row = null;
			if (table.Rows.Count == 0)
			{
				row = table.NewRow();
			}
			else
			{
				row = table.Rows[0];
			}

			// 行を設定
			this.UpdateRowOfDownloaderResultData(row, dwResultData);
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}
		}

		protected void UpdateRowOfDownloaderResultData(
			DataRow row, DownloaderResultData dwResultData)
		{
			row["IsDoneBDCMFProcess"] = dwResultData.GetIsDoneBdCmfProcess();
			row["IsDoneCONTROLProcess"] = dwResultData.GetIsDoneControlProcess();
			row["IsDonePICProcess"] = dwResultData.GetIsDonePICProcess();
			row["IsDoneDownloadProcess"] = dwResultData.GetIsDoneDownloadProcess();
			row["IsDoneVerifyProcess"] = dwResultData.GetIsDoneVerifyProcess();
		}

		protected void SetDbProjectDescToDataSet(ProjectDesc projectDesc)
		{
			SetDbProjectDescToDataSetCore(projectDesc);
		}

		/// <summary>
		/// Single-row pattern for ProjectInfoTable, reached through SetDbProjectDescToDataSet.
		/// </summary>
		protected void SetDbProjectDescToDataSetCore(ProjectDesc projectDesc)
		{
			// テーブルを取得
			DataTable table = m_dataSet.ProjectInfoTable;

			// 行を整える
			DataRow row = null;
			if (table.Rows.Count == 0)
			{
				row = table.NewRow();
			}
			else
			{
				row = table.Rows[0];
			}

			// 行を設定
			UpdateRowOfProjectDesc(row, projectDesc);
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}
		}

		/// <summary>
		/// Fills the single ProjectInfoTable row. The BD-ROM version and organization ID are
		/// written by helpers into their own single-row tables, not into this row. The IG, PG and
		/// TextST parameter groups are written only when present; a null group leaves its
		/// previously stored columns unchanged.
		/// </summary>
		protected void UpdateRowOfProjectDesc(DataRow row, ProjectDesc projectDesc)
		{
			// プロジェクト名称
			row["ProjectName"] = projectDesc.GetProjectName();
                        
			// BD-ROM Version
			this.UpdateRowOfProjectBDROMVersion(projectDesc);
            
			// オーサー/制作者名
			row["AuthorName"] = projectDesc.GetAuthorName();
                        
			// メーカー/製造者名
			row["ManufacturerName"] = projectDesc.GetManufacturerName();
            
			// アプリケーションバージョン
			row["ApplicationVersion"] = projectDesc.GetApplicationVersion();
                        
			// ディスクタイトル名
			row["DiscTitleName"] = projectDesc.GetDiscTitleName();

			// コンテンツオーナー
			row["ContentsOwner"] = projectDesc.GetContentsOwner();

			// ディスクナンバー
			row["DiscNumber"] = projectDesc.GetDiscNumber();

			// 出力ディレクトリ
			row["OutputPath"] = projectDesc.GetOutputPath();

			// エンコードディレクトリ
			row["EncodePath"] = projectDesc.GetEncodePath();

			// シミュレートディレクトリ
			row["SimulatePath"] = projectDesc.GetSimulatePath();

			// 組織ID
			this.UpdateRowOfProjectOrganizationID(projectDesc);

            // Disc ID
            row["DiscID"] = projectDesc.GetDiscID();

			// IGグラフィックパラメータ
			DbGraphParamInfo graphParamInfo = projectDesc.GetIgGraphParam();
			if (graphParamInfo != null)
			{
				// 水平解像度
				row["IGHorizontalSize"] = graphParamInfo.GetHorizontalSize();

				// 垂直解像度
				row["IGVerticalSize"] = graphParamInfo.GetVerticalSize();

				// ビデオフレームレート
				row["IGVideoFrameRate"] = graphParamInfo.GetVideoFrameRate();

				// プロレッシブインターレース属性
				row["IGProgressiveInterlace"] =
					graphParamInfo.GetProgressiveInterlace();
			}

			// PGグラフィックパラメータ
			graphParamInfo = projectDesc.GetPgGraphParam();
			if (graphParamInfo != null)
			{
				// 水平解像度
				row["PGHorizontalSize"] = graphParamInfo.GetHorizontalSize();

				// 垂直解像度
				row["PGVerticalSize"] = graphParamInfo.GetVerticalSize();

				// ビデオフレームレート
				row["PGVideoFrameRate"] = graphParamInfo.GetVideoFrameRate();

				// プロレッシブインターレース属性
				row["PGProgressiveInterlace"] =
					graphParamInfo.GetProgressiveInterlace();
			}

			// TextSTグラフィックパラメータ
			DbTextSTGraphParamInfo textSTGraphParamInfo =
				projectDesc.GetTextStGraphParam();
			if (textSTGraphParamInfo != null)
			{
				// 水平解像度
				row["TextSTHorizontalSize"] = textSTGraphParamInfo.GetHorizontalSize();

				// 垂直解像度
				row["TextSTVerticalSize"] = textSTGraphParamInfo.GetVerticalSize();

				// ビデオフレームレート
				row["TextSTVideoFrameRate"] = textSTGraphParamInfo.GetVideoFrameRate();

				// プロレッシブインターレース属性
				row["TextSTProgressiveInterlace"] =
					textSTGraphParamInfo.GetProgressiveInterlace();

				// 文字コード
				row["TextSTCharactorCode"] =
					textSTGraphParamInfo.GetCharactorCode();
			}

            // 言語コード
            row["LanguageCode"] = projectDesc.GetLanguageCode();
		
        }

		/// <summary>
		/// Writes BdRomVersion to the single ProjectInfoBDROMVersionTable row only when the column
		/// is DBNull or differs from projectDesc. For example, stored "2.0" and new "2.0" leaves
		/// the row as it was, while new "3.0" overwrites it. A stored value that is not a string
		/// makes the cast throw InvalidCastException.
		/// </summary>
		protected void UpdateRowOfProjectBDROMVersion(
			ProjectDesc projectDesc)
		{
			// テーブルを取得
			DataTable table = m_dataSet.ProjectInfoBDROMVersionTable;

			// 行を整える
			DataRow row = null;
			if (table.Rows.Count == 0)
			{
				row = table.NewRow();
			}
			else
			{
				row = table.Rows[0];
			}

			// 行を設定
			if (row["BdRomVersion"] == System.DBNull.Value)
			{
				row["BdRomVersion"] = projectDesc.GetBdRomVersion();
			}
			else
			{
				if (row["BdRomVersion"] != null)
				{
					string value = (string)row["BdRomVersion"];
					if (!value.Equals(projectDesc.GetBdRomVersion()))
					{
						row["BdRomVersion"] = projectDesc.GetBdRomVersion();
					}
				}
			}
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}
		}

		/// <summary>
		/// Same compare-before-write rule for OrganizationID in ProjectInfoOrganizationIDTable.
		/// This path stores projectDesc's value directly and leaves IsUpdateOrganizationID
		/// untouched.
		/// </summary>
		protected void UpdateRowOfProjectOrganizationID(
			ProjectDesc projectDesc)
		{
			// テーブルを取得
			DataTable table = m_dataSet.ProjectInfoOrganizationIDTable;

			// 行を整える
			DataRow row = null;
			if (table.Rows.Count == 0)
			{
				row = table.NewRow();
			}
			else
			{
				row = table.Rows[0];
			}

			// 行を設定
			if (row["OrganizationID"] == System.DBNull.Value)
			{
				row["OrganizationID"] = projectDesc.GetOrganizationID();
			}
			else
			{
				if (row["OrganizationID"] != null)
				{
					string value = (string)row["OrganizationID"];
					if (!value.Equals(projectDesc.GetOrganizationID()))
					{
						row["OrganizationID"] = projectDesc.GetOrganizationID();
					}
				}
			}
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}
		}

		/// <summary>
		/// Marks the organization ID for recomputation by setting IsUpdateOrganizationID to true,
		/// creating the single row when absent; UpdateProjectInfoOrganizationID reads the flag and
		/// clears it again.
		/// </summary>
		protected void SetUpdateFlagOfProjectInfoOrganizationID()
		{
			// テーブルを取得
			DataTable table = m_dataSet.ProjectInfoOrganizationIDTable;

			// 行を整える
			DataRow row = null;
			if (table.Rows.Count == 0)
			{
				row = table.NewRow();
			}
			else
			{
				row = table.Rows[0];
			}

			// 行を設定
			row["IsUpdateOrganizationID"] = true;
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}
		}

		/// <summary>
		/// Derives the project organization ID from the BDJO tables. Each BDJO row ORs the
		/// organization IDs of its child applications, and all BDJOs with non-empty child lists
		/// must agree on that OR, or the result is 0. The result is stored as eight uppercase hex
		/// digits, and the update flag is cleared.
		/// </summary>
		public void UpdateProjectInfoOrganizationID()
		{
			// Recomputation is skipped only when the flag is an explicit false; an empty table, a
			// DBNull flag or true all fall through to the calculation.
			if (m_dataSet.ProjectInfoOrganizationIDTable.Rows.Count > 0)
			{
				DataRow row = m_dataSet.ProjectInfoOrganizationIDTable.Rows[0];
				if (row != null)
				{
					// OrganizationIDの更新が不要なら更新せずに終了
					if (row["IsUpdateOrganizationID"] != System.DBNull.Value &&
						!(bool)row["IsUpdateOrganizationID"])
					{
						return;
					}
				}
			}

			// organizationID stays 0 if no BDJO row contributes a non-empty child list, which
			// later formats as "00000000".
			uint organizationID = 0;
			bool isFirstRow = true;

			// BDJOを構成する全アプリケーションの組織IDの論理和をとる
			foreach (DataRow row in m_dataSet.BDJApplicationsToBDJOTable.Select())
			{
				if (row.RowState == DataRowState.Deleted)
				{
					continue;
				}

				if (row["ChildIdList"] != System.DBNull.Value &&
					row["ChildIdList"] != null)
				{
					// The list holds child application IDs looked up by primary key in
					// BDJApplicationsTable; foreach unboxes each element as long, so every entry
					// must be a boxed long.
					ArrayList childIdList = (ArrayList)row["ChildIdList"];
					uint organizationIDSum = 0;

					foreach (long childId in childIdList)
					{
						// Missing children and children whose OrganizationID is DBNull are skipped
						// and add nothing to the OR.
						DataRow childRow = m_dataSet.BDJApplicationsTable.Rows.Find(childId);

						if (childRow != null &&
							childRow["OrganizationID"] != System.DBNull.Value)
						{
							// The unbox cast requires the column to hold a uint value.
							organizationIDSum |= (uint)childRow["OrganizationID"];
						}
					}

					// Empty child lists are ignored entirely, but a non-empty list whose children
					// all lack IDs still yields a sum of 0, and that 0 is compared like any other
					// value.
					if (childIdList.Count > 0)
					{
						// Worked example: a first BDJO with children 0x00000001 and 0x00000002
						// gives 0x00000003; a second BDJO with one child 0x00000003 matches and
						// keeps it, whereas a child 0x00000004 would force 0 and end the loop.
						if (isFirstRow)
						{
							// 最初のアプリケーションの時
							organizationID = organizationIDSum;
							isFirstRow = false;
						}
						else if (organizationID != organizationIDSum)
						{
							// 別のアプリケーションと組織IDが異なった時
							organizationID = 0;
							break;
						}
					}
				}
			}

			// テーブルを取得
			DataTable table = m_dataSet.ProjectInfoOrganizationIDTable;

			// 行を整える
			DataRow rowResult = null;
			if (table.Rows.Count == 0)
			{
				rowResult = table.NewRow();
			}
			else
			{
				rowResult = table.Rows[0];
			}

			// 行を設定
			string strResult = organizationID.ToString("X8");
			if (rowResult["OrganizationID"] == System.DBNull.Value)
			{
				rowResult["OrganizationID"] = strResult;
			}
			else
			{
				if (rowResult["OrganizationID"] != null)
				{
					string value = (string)rowResult["OrganizationID"];
					if (!value.Equals(strResult))
					{
						rowResult["OrganizationID"] = strResult;
					}
				}
			}
			// Clearing the flag makes later calls return early until
			// SetUpdateFlagOfProjectInfoOrganizationID raises it again.
			rowResult["IsUpdateOrganizationID"] = false;
			if (rowResult.RowState == DataRowState.Detached)
			{
				table.Rows.Add(rowResult);
			}
		}

		protected void SetDbScenarioObjectInfoToDataSet(DbScenarioObjectInfo scenarioObjectInfo)
		{
			SetDbScenarioObjectInfoToDataSetCore(scenarioObjectInfo);
		}

		/// <summary>
		/// Upserts one scenario object row. SearchDbScenarioObjectInfo is queried with ID, parent
		/// ID, parent user info type and index; the first match is reused and overwritten,
		/// otherwise a new row is created and added. Any further matches are left as they are.
		/// </summary>
		protected void SetDbScenarioObjectInfoToDataSetCore(DbScenarioObjectInfo scenarioObjectInfo)
		{
			// テーブルを取得
			DataTable table = m_dataSet.ScenarioObjectInfosTable;

			// 行を整える
			ArrayList dataRowArray = SearchDbScenarioObjectInfo(
				scenarioObjectInfo.GetID(),
				scenarioObjectInfo.GetParentId(),
				scenarioObjectInfo.GetParentUserInfoType(),
				scenarioObjectInfo.GetIndex());
			DataRow row = null;
			if (dataRowArray.Count == 0)
			{
				row = table.NewRow();
			}
			else
			{
				row = (DataRow)dataRowArray[0];
			}
			// The search result list is emptied once the row has been taken; the row reference
			// held in row is not affected.
			dataRowArray.Clear();

			// 行を設定
			this.UpdateRowOfScenarioObjectInfo(row, scenarioObjectInfo);
			if (row.RowState == DataRowState.Detached)
			{
				table.Rows.Add(row);
			}
		}
	}
}
