/*
 * Copies authoring objects into the typed DataSet held in m_dataSet, with one table for each kind
 * of object. Most setters follow the same upsert: Rows.Find looks up the row by primary key; if
 * there is none, NewRow creates a detached row and sets only its key; the columns are filled; and
 * the row is added only while it is still Detached. So the same call both inserts and updates. The
 * public-facing SetDbXxxToDataSet methods chain shared writers before their table-specific Core
 * method, and they rely on every row of one object having the same ID. Nested structures (PiP
 * metadata headers and data, and SkInfo down to MultiAngle) attach each parent row before reading
 * a key column from it to link its children. Rows whose objects are missing from newer input are
 * never removed here.
 */
using System;
using System.Collections;
using System.Data;
using QuareTor.Common.Error;
using QuareTor.Library.Mui;

namespace QuareTor.Database.DataSet
{
		/// <summary>
	/// IAuthoringPlayer 保持するデータへの i/f による データセット アクセスを実装する。
	/// 親クラスの [AuthoringPlayer] 層では、メソッドで受け取った
	/// DbObject系(抽象)クラスのリファレンスを、 [DatabaseManager]に引き渡す。
	/// DatabaseManagerでは、それを引数として保持する、 すべてのDataTableを特定する、
	/// すべてのDataRowを特定する、特定されたDataRowにそれぞれの値を移し、
	/// [AuthoringPlayer]層が保持する　DataTable へ 要求するべきDataSet (：今回はBDMVアーカイブ を作について)
	/// 全てを dataSet という名前データセットを 基に作成する。
	/// 
	/// データを上書きあるいは削除を求められた場合、
	/// DatabaseManager では、要求された文字列（主キー）をもつ データを検索し、 上書きあるいは削除を実行する。
	/// 今後 バグ が無いよう 全ての 追加・削除・上書きルール・は以下のようにする。
	/// （元となるデータなし、データがあり）分かち書きし全て網羅する、
	/// 上書きを求められたデータが 既存するデータ（か 否か）、
	/// 削除を求められたデータか 既存するデータか 否か、
	/// </summary>
	public partial class DataSetAccessor
	{
		#region TextSTPalette Table
		/// <summary>
		/// Textパレットオブジェクトを DataSet に追加する
		/// </summary>
		/// <param name="textSTPalette"></param>
		protected void SetDbTextStPaletteToDataSetCore(DbTextStPalette textSTPalette)
		{
			DataTable	dataTableTextSTPalettes	= m_dataSet.TextSTPalettesTable;
			// Find by the palette's ID returns the already-attached row on an update, or null on a
			// first store; in the null case a new row is built with only the key set.
			DataRow		dataRowTextSTPalettes	= dataTableTextSTPalettes.Rows.Find(textSTPalette.GetId());
			
			if (dataRowTextSTPalettes == null)
			{
				dataRowTextSTPalettes				= dataTableTextSTPalettes.NewRow();
				dataRowTextSTPalettes["ID"]			= textSTPalette.GetId();
			}

			UpdateRowOfTextSTPalettes(dataRowTextSTPalettes,textSTPalette);

			// A row from NewRow stays Detached until Rows.Add, while a row returned by Find is
			// already in the table. Testing RowState lets one path serve insert and update without
			// adding the same row twice, which Rows.Add rejects. Filling before adding means the
			// row enters the table with all columns set.
			if(dataRowTextSTPalettes.RowState == DataRowState.Detached)
			{
				dataTableTextSTPalettes.Rows.Add(dataRowTextSTPalettes);
			}
		}

		/// <summary>
		/// Textパレット・オブジェクトの項目データを DataRow に 移す。
		/// </summary>
		/// <param name="row"></param>
		/// <param name="textSTPalette"></param>
		protected void UpdateRowOfTextSTPalettes(DataRow row,DbTextStPalette textSTPalette)
		{
			// Both palette columns are overwritten on every call, so a re-stored palette replaces
			// its count and YUV values in full.
			row["PaletteEntryCount"]	= textSTPalette.GetPaletteEntryCount();
			row["YuvPaletteInfo"]		= textSTPalette.GetPalettesValue();
		}

		#endregion

		#region Folder Table

		/// <summary>
		/// Folder オブジェクトを DataSet に追加する。
		/// </summary>
		/// <param name="folder"></param>
		protected void SetDbFolderToDataSet(DbFolder folder)
		{
			// The shared base row is written first, then the folder row, both keyed by the same
			// GetId value.
			SetDbDataObjectBaseToDataSet(folder);
			SetDbFolderToDataSetCore(folder);
		}

		protected void SetDbFolderToDataSetCore(DbFolder folder)
		{
			DataTable dataTableFolders		= m_dataSet.FoldersTable;
			// Same find-or-create-then-attach sequence as the palette table, keyed by the folder's
			// ID.
			DataRow dataRowFolders			= dataTableFolders.Rows.Find(folder.GetId());

			if(dataRowFolders == null)
			{
				dataRowFolders				= dataTableFolders.NewRow();
				dataRowFolders["ID"]		= folder.GetId();
			}

			UpdateRowOfFolders(dataRowFolders,folder);

			if(dataRowFolders.RowState == DataRowState.Detached)
			{
				dataTableFolders.Rows.Add(dataRowFolders);
			}
		}

		/// <summary>
		/// DbFolder オブジェクトの要素値を DataTable に追加する。
		/// </summary>
		/// <param name="row"></param>
		/// <param name="folder"></param>
		protected void UpdateRowOfFolders(DataRow row, DbFolder folder)
		{
		}
		#endregion

		#region StillImage Table
		/// <summary>
		/// DbStillImage オブジェクトを DataSet に追加する。
		/// </summary>
		/// <param name="dbStillImage"></param>
		protected void SetDbStillImageToDataSet(DbStillImage dbStillImage)
		{
			// Reached directly and from the Tiff, Png and ODS setters, so the StillImage row
			// always shares its ID with the format-specific row those setters write right after
			// it.
			DataTable dataTableStillImage	= m_dataSet.StillImagesTable;
			DataRow dataRowStillImage		= dataTableStillImage.Rows.Find(dbStillImage.GetId());

			if(dataRowStillImage == null)
			{
				dataRowStillImage				= dataTableStillImage.NewRow();
				dataRowStillImage["ID"]			= dbStillImage.GetId();
			}

			UpdateRowOfStillImages(dataRowStillImage,dbStillImage);

			if(dataRowStillImage.RowState == DataRowState.Detached)
			{
				dataTableStillImage.Rows.Add(dataRowStillImage);
			}
		}

		protected void UpdateRowOfStillImages(DataRow row, DbStillImage dbStillImage)
		{
			// Width and height are copied unconditionally. They have no presence flag, unlike Hash
			// below.
			row["ImageWidth"]	= dbStillImage.GetImageWidth();
			row["ImageHeight"]	= dbStillImage.GetImageHeight();

			// When the hash flag is off, Hash is set to DBNull instead of being left alone, so a
			// hash stored by an earlier call does not survive on an updated row.
			if (dbStillImage.IsHashFlg())
			{
				row["Hash"] = dbStillImage.GetHash();
			}
			else
			{
				row["Hash"] = DBNull.Value;
			}

			// The encode type enum is stored as its int value, so the column holds a number rather
			// than the enum type.
			row["EncodeType"]		= (int)dbStillImage.GetDbEncodeType();
		}
		#endregion

		#region Tiff Table
		/// <summary>
		/// DbTiff オブジェクトを DataSet に追加する。
		/// </summary>
		/// <param name="dbTiff"></param>
		protected void SetDbTiffToDataSet(DbTiff dbTiff)
		{
			// Order matters: base row, file resource, shared StillImage columns (size, hash,
			// encode type), and then the Tiff row, all under the same ID.
			SetDbDataObjectBaseToDataSet(dbTiff);
			SetFileResource(dbTiff);
			SetDbStillImageToDataSet(dbTiff);
			SetDbTiffToDataSetCore(dbTiff);
		}

		/// <summary>
		/// DbTiff オブジェクトを DataSet に追加する。
		/// </summary>
		/// <param name="dbTiff"></param>
		protected void SetDbTiffToDataSetCore(DbTiff dbTiff)
		{
			DataTable	dataTableTiffs	= m_dataSet.TiffsTable;
			// The Tiff row carries only its ID. The image fields for this object are in the
			// StillImage row written just before with the same key.
			DataRow		dataRowTiffs	= dataTableTiffs.Rows.Find(dbTiff.GetId());

			if(dataRowTiffs == null)
			{
				dataRowTiffs			= dataTableTiffs.NewRow();
				dataRowTiffs["ID"]		= dbTiff.GetId();
			}

			if(dataRowTiffs.RowState == DataRowState.Detached)
			{
				dataTableTiffs.Rows.Add(dataRowTiffs);
			}
		}
		#endregion

		#region Png Table
		/// <summary>
		/// DbPng オブジェクトを DataSet に追加する。
		/// </summary>
		/// <param name="dbPng"></param>
		protected void SetDbPngToDataSet(DbPng dbPng)
		{
			// Same four-step chain as Tiff, ending in the Png table instead.
			SetDbDataObjectBaseToDataSet(dbPng);
			SetFileResource(dbPng);
			SetDbStillImageToDataSet(dbPng);
			SetDbPngToDataSetCore(dbPng);
		}

		/// <summary>
		/// DbPng オブジェクトを DataSet に追加する。
		/// </summary>
		/// <param name="dbPng"></param>
		protected void SetDbPngToDataSetCore(DbPng dbPng)
		{
			DataTable dataTablePngs			= m_dataSet.PngsTable;
			// As with Tiff, only the ID is written here. The image data sits in the StillImage row
			// with the same key.
			DataRow dataRowPngs				= dataTablePngs.Rows.Find(dbPng.GetId());

			if(dataRowPngs == null)
			{
				dataRowPngs				= dataTablePngs.NewRow();
				dataRowPngs["ID"]		= dbPng.GetId();
			}

			if(dataRowPngs.RowState == DataRowState.Detached)
			{
				dataTablePngs.Rows.Add(dataRowPngs);
			}
		}
		#endregion

		#region ODS Table
		/// <summary>
		/// ODS オブジェクトを DataSet に追加する。
		/// </summary>
		/// <param name="dbOds"></param>
		protected void SetDbOdsToDataSet(DbOds dbOds)
		{
			// Same chain as Tiff and Png, but the ODS Core step also fills ODS-specific columns
			// through UpdateRowOfOds.
			SetDbDataObjectBaseToDataSet(dbOds);
			SetFileResource(dbOds);
			SetDbStillImageToDataSet(dbOds);
			SetDbOdsToDataSetCore(dbOds);
		}

		protected void SetDbOdsToDataSetCore(DbOds dbOds)
		{
			DataTable dataTableOdss		= m_dataSet.OdsesTable;
			// Find-or-create on the ODS table by the object's ID, then UpdateRowOfOds fills the
			// offset, length and original-image columns.
			DataRow dataRowOdss			= dataTableOdss.Rows.Find(dbOds.GetId());

			if(dataRowOdss == null)
			{
				dataRowOdss				= dataTableOdss.NewRow();
				dataRowOdss["ID"]		= dbOds.GetId();
			}

			UpdateRowOfOds(dataRowOdss,dbOds);

			if(dataRowOdss.RowState == DataRowState.Detached)
			{
				dataTableOdss.Rows.Add(dataRowOdss);
			}
		}

		protected void UpdateRowOfOds(DataRow row, DbOds dbOds)
		{
			// DataOffset and DataLength are always overwritten. OrigImageID depends on its
			// presence flag.
			row["DataOffset"]			= dbOds.GetDataOffset();
			row["DataLength"]			= dbOds.GetDataLength();					
			// The (object) cast gives both ternary branches a common type (DBNull and the ID type
			// differ). When the flag is off, OrigImageID becomes DBNull, which clears any earlier
			// value.
			row["OrigImageID"]			= dbOds.IsOrigImageIdFlg() ? 
											(object)dbOds.GetOrigImageId() : DBNull.Value;
			}
		#endregion

		#region Sound Table
		/// <summary>
		/// Soundオブジェクトを DataSet に追加する
		/// </summary>
		/// <param name="dbSound"></param>
		protected void SetSoundIDToDataSet(DbSound dbSound)
		{
			DataTable dataTableSoundIDs	= m_dataSet.SoundIDsTable;
			// This table is keyed by SoundID, not by the object's ID. If two sounds report the
			// same SoundID, for example 5, the second call finds the row made by the first and
			// rewrites its ID column to the second sound's ID.
			DataRow dataRowSoundIDs		= dataTableSoundIDs.Rows.Find(dbSound.GetSoundId());

			if(dataRowSoundIDs == null)
			{
				dataRowSoundIDs				= dataTableSoundIDs.NewRow();
				dataRowSoundIDs["SoundID"]	= dbSound.GetSoundId();
			}

			// ID is set on both new and existing rows, so the SoundID entry always points at the
			// most recently stored sound for that key.
			dataRowSoundIDs["ID"] = dbSound.GetId();

			if(dataRowSoundIDs.RowState == DataRowState.Detached)
			{
				dataTableSoundIDs.Rows.Add(dataRowSoundIDs);
			}
		}

		/// <summary>
		/// Soundオブジェクトを DataSet に追加する
		/// </summary>
		/// <param name="dbSound"></param>
		protected void SetDbSoundToDataSet(DbSound dbSound)
		{
			// Base row, file resource, SoundID lookup row, then the Sound row itself.
			// SetSoundIDToDataSet runs before the Sound row exists and uses GetSoundId whatever
			// IsSoundIdFlg returns.
			SetDbDataObjectBaseToDataSet(dbSound);
			SetFileResource(dbSound);
			SetSoundIDToDataSet(dbSound);
			SetDbSoundToDataSetCore(dbSound);
		}

		/// <summary>
		/// Sound オブジェクトを DataSet に追加する
		/// </summary>
		/// <param name="dbSound"></param>
		protected void SetDbSoundToDataSetCore(DbSound dbSound)
		{
			DataTable dataTableSounds	= m_dataSet.SoundsTable;
			// Find-or-create on the Sound table by the object's own ID, followed by the full
			// column copy in UpdateRowOfSounds.
			DataRow dataRowSounds		= dataTableSounds.Rows.Find(dbSound.GetId());

			if(dataRowSounds == null)
			{
				dataRowSounds			= dataTableSounds.NewRow();
				dataRowSounds["ID"]		= dbSound.GetId();
			}

			UpdateRowOfSounds(dataRowSounds,dbSound);

			if(dataRowSounds.RowState == DataRowState.Detached)
			{
				dataTableSounds.Rows.Add(dataRowSounds);
			}
		}

		/// <summary>
		/// Sound オブジェクトを DataRow に更新する
		/// </summary>
		/// <param name="row"></param>
		/// <param name="dbSound"></param>
		protected void UpdateRowOfSounds(DataRow row, DbSound dbSound)
		{
			// Audio format and data-location columns are copied on every call with no presence
			// checks.
			row["Channel"]			= dbSound.GetChannel();			
			row["SamplingRate"]		= dbSound.GetSamplingRate();
			row["BitsPerSample"]	= dbSound.GetBitsPerSample();	
			row["DataOffset"]		= dbSound.GetDataOffset();
			row["DataSize"]			= dbSound.GetDataSize();		
			// SoundID is DBNull when its flag is off, even though the SoundIDs table entry for the
			// same sound was still keyed by GetSoundId.
			row["SoundID"]			= dbSound.IsSoundIdFlg() ?
										(object)dbSound.GetSoundId() : DBNull.Value;
			// Encode type is stored as int, the same as in the StillImage table.
			row["EncodeType"]		= (int)dbSound.GetDbEncodeType();
		}
		#endregion

		#region Font Table
		/// <summary>
		/// Fontオブジェクトを DataSet に追加する
		/// </summary>
		/// <param name="dbFont"></param>
		protected void SetFontFileNameIDToDataSet(DbFont dbFont)
		{
			DataTable dataTableFontFileNameIDs	= m_dataSet.FontFileNameIDsTable;
			// Mirrors the SoundIDs table: keyed by FontFileNameID, with ID rewritten on every
			// call, so a shared FontFileNameID ends up pointing at the last font stored.
			DataRow dataRowFontFileNameIDs		= dataTableFontFileNameIDs.Rows.Find(dbFont.GetFontFileNameId());

			if(dataRowFontFileNameIDs == null)
			{
				dataRowFontFileNameIDs				= dataTableFontFileNameIDs.NewRow();
				dataRowFontFileNameIDs["FontFileNameID"]	= dbFont.GetFontFileNameId();
			}

			dataRowFontFileNameIDs["ID"]		= dbFont.GetId();

			if(dataRowFontFileNameIDs.RowState == DataRowState.Detached)
			{
				dataTableFontFileNameIDs.Rows.Add(dataRowFontFileNameIDs);
			}
		}

		/// <summary>
		/// Fontオブジェクトを DataSet に追加する
		/// </summary>
		/// <param name="dbFont"></param>
		protected void SetDbFontToDataSet(DbFont dbFont)
		{
			// Base row, file resource, the FontFileNameID lookup row, then the Font row keyed by
			// the font's ID.
			SetDbDataObjectBaseToDataSet(dbFont);
			SetFileResource(dbFont);
			SetFontFileNameIDToDataSet(dbFont);
			SetDbFontToDataSetCore(dbFont);
		}

		/// <summary>
		/// Font オブジェクトを DataSet に追加する
		/// </summary>
		/// <param name="dbFont"></param>
		protected void SetDbFontToDataSetCore(DbFont dbFont)
		{
			DataTable dataTableFonts	= m_dataSet.FontsTable;
			// Find-or-create on the Font table by ID, then UpdateRowOfFonts sets the name and the
			// optional file-name reference.
			DataRow dataRowFonts		= dataTableFonts.Rows.Find(dbFont.GetId());

			if(dataRowFonts == null)
			{
				dataRowFonts			= dataTableFonts.NewRow();
				dataRowFonts["ID"]		= dbFont.GetId();
			}

			UpdateRowOfFonts(dataRowFonts,dbFont);

			if(dataRowFonts.RowState == DataRowState.Detached)
			{
				dataTableFonts.Rows.Add(dataRowFonts);
			}
		}

		/// <summary>
		/// Font オブジェクトを DataRow に更新する
		/// </summary>
		/// <param name="row"></param>
		/// <param name="dbFont"></param>
		protected void UpdateRowOfFonts(DataRow row, DbFont dbFont)
		{
			row["FontName"]				= (object)dbFont.GetFontName();
			// FontFileNameID becomes DBNull when its flag is off, and this also clears a value
			// left by an earlier store.
			row["FontFileNameID"]		= dbFont.IsFontFileNameIdFlg() ?
											(object)dbFont.GetFontFileNameId() : DBNull.Value;
		}
		#endregion

		#region FileEntry Table

		/// <summary>
		/// FileEntryのパラメータを[FileEntrysTable]にセットする。
		/// </summary>
		/// <param name="fileEntry">セット元のパラメータを持つ<paramref name="fileEntry"/>。</param>
		/// <param name="row">パラメータがセットされる[FileEntrysTable]の行。</param>
		protected void SetParamsToFileEntrysTable(FileEntry fileEntry, DataRow row)
		{
			// Each flagged column is written only when its flag is set. Otherwise the column keeps
			// whatever the row already had: the previous value on an existing row, or the column
			// default on a new one. Unlike the Hash and SoundID handling, a cleared flag does not
			// null the column.
			if (fileEntry.IsfileIdFlg())
			{
				row["FileID"] = fileEntry.GetFileId();
			}
			
			// The three string columns go through ConvertStringToRowValue every time, whatever the
			// flags say.
			ConvertStringToRowValue(row, "Filename", fileEntry.GetFilename());
			ConvertStringToRowValue(row, "Sourcepath", fileEntry.GetSourcepath());
			ConvertStringToRowValue(row, "BindingUnitName", fileEntry.GetBindingUnitName());
			
			if (fileEntry.IsIsDirFlg())
			{
				row["IsDir"] = fileEntry.GetIsDir();
			}

			if (fileEntry.IsIsUserFlg())
			{
				row["IsUser"] = fileEntry.GetIsUser();
			}

			if (fileEntry.IsIsDiscFlg())
			{
				row["IsDisc"] = fileEntry.GetIsDisc();
			}
		}

		#endregion FileEntry Table

		#region VolumeInfo Table
		/// <summary>
		/// VolumeInfo を DataSet に追加する。
		/// </summary>
		/// <param name="volumeInfo">VolumeInfo</param>
		protected void SetVolumeInfoToDataSet(VolumeInfo volumeInfo)
		{
			DataTable dataTableVolumeInfo = m_dataSet.VolumeInfoTable;
			DataRow dataRowVolumeInfo;

			// VolumeInfo is held as a single row with no key lookup. The first call creates it,
			// and later calls reuse Rows[0] and overwrite its VolumeID.
			if (dataTableVolumeInfo.Rows.Count == 0)
			{
				dataRowVolumeInfo = dataTableVolumeInfo.NewRow();
			}
			else
			{
				dataRowVolumeInfo = dataTableVolumeInfo.Rows[0];
			}

			ConvertStringToRowValue(dataRowVolumeInfo, "VolumeID", volumeInfo.GetVolumeId());

			// Only the newly created row is Detached. The reused Rows[0] is already in the table
			// and must not be added again.
			if (dataRowVolumeInfo.RowState == DataRowState.Detached)
			{
				dataTableVolumeInfo.Rows.Add(dataRowVolumeInfo);
			}
		}
		#endregion

		#region Virtual Package List Table
		/// <summary>
		/// パッケージエントリ内のディレクトリリストを DataSet に追加する。
		/// </summary>
		/// <param name="dirEntry">dirEntry</param>
		protected void SetVirtualPackageListToDataSet(DirEntry dirEntry)
		{
			DataTable dataTableDirEntryToVirtualPackageDirStruct = m_dataSet.DirEntryToVirtualPackageDirStructTable;
			DataRow dataRowDirEntryToVirtualPackageDirStruct;
			// Keyed by directory ID. ChildDirIDs receives the list object returned by
			// GetDirIdList, replacing whatever the row held before.
			dataRowDirEntryToVirtualPackageDirStruct = dataTableDirEntryToVirtualPackageDirStruct.Rows.Find(dirEntry.GetDirId());

			if (dataRowDirEntryToVirtualPackageDirStruct == null)
			{
				dataRowDirEntryToVirtualPackageDirStruct = dataTableDirEntryToVirtualPackageDirStruct.NewRow();
				dataRowDirEntryToVirtualPackageDirStruct["DirID"] = dirEntry.GetDirId();
			}

			dataRowDirEntryToVirtualPackageDirStruct["ChildDirIDs"] = dirEntry.GetDirIdList();

			if (dataRowDirEntryToVirtualPackageDirStruct.RowState == DataRowState.Detached)
			{
				dataTableDirEntryToVirtualPackageDirStruct.Rows.Add(dataRowDirEntryToVirtualPackageDirStruct);
			}

		}

		#endregion VirtualPackageList Table
		
		#region Binding Unit List Table

		/// <summary>
		/// バインディングユニット内のディレクトリリストを DataSet に追加する。
		/// </summary>
		/// <param name="dirEntry">dirEntry</param>
		protected void SetBindingUnitListToDataSet(DirEntry dirEntry)
		{
			// Same DirID-keyed upsert as the virtual package table, but written to the
			// binding-unit structure table, so a directory can appear in both.
			DataTable dataTableDirEntryToBindingUnitDirStruct = m_dataSet.DirEntryToBindingUnitDirStructTable;
			DataRow dataRowDirEntryToBindingUnitDirStruct;
			dataRowDirEntryToBindingUnitDirStruct = dataTableDirEntryToBindingUnitDirStruct.Rows.Find(dirEntry.GetDirId());

			if (dataRowDirEntryToBindingUnitDirStruct == null)
			{
				dataRowDirEntryToBindingUnitDirStruct = dataTableDirEntryToBindingUnitDirStruct.NewRow();
				dataRowDirEntryToBindingUnitDirStruct["DirID"] = dirEntry.GetDirId();
			}

			dataRowDirEntryToBindingUnitDirStruct["ChildDirIDs"] = dirEntry.GetDirIdList();

			if (dataRowDirEntryToBindingUnitDirStruct.RowState == DataRowState.Detached)
			{
				dataTableDirEntryToBindingUnitDirStruct.Rows.Add(dataRowDirEntryToBindingUnitDirStruct);
			}

		}
		#endregion BindingUnitList Table

		#region Sequence Unit Table

		/// <summary>
		/// SequenceUnit を DataSet に追加する。
		/// </summary>
		/// <param name="groupUnit">SequenceUnitのデータ。</param>
		/// <param name="order">ユニットの順序。</param>
		protected void SetSequenceUnitToDataSet(GroupUnit groupUnit, int order)
		{
			DataTable dataTableSequenceUnitToInterleaveStruct = m_dataSet.SequenceUnitToInterleaveStructTable;
			DataRow dataRowSequenceUnitToInterleaveStruct;

			// Keyed by group ID. GroupID and GroupType are written only when the row is created,
			// so a later call cannot change an existing group's type.
			dataRowSequenceUnitToInterleaveStruct = dataTableSequenceUnitToInterleaveStruct.Rows.Find(groupUnit.GetGroupId());

			if (dataRowSequenceUnitToInterleaveStruct == null)
			{
				dataRowSequenceUnitToInterleaveStruct = dataTableSequenceUnitToInterleaveStruct.NewRow();
				dataRowSequenceUnitToInterleaveStruct["GroupID"] = groupUnit.GetGroupId();
				dataRowSequenceUnitToInterleaveStruct["GroupType"] = groupUnit.GetInterleaveGroupType();
			}

			// Order and ChildFileIDs are overwritten on every call. Calling again with a new order
			// moves the group without creating a second row.
			dataRowSequenceUnitToInterleaveStruct["Order"] = order;
			dataRowSequenceUnitToInterleaveStruct["ChildFileIDs"] = groupUnit.GetFileIdList();

			if (dataRowSequenceUnitToInterleaveStruct.RowState == DataRowState.Detached)
			{
				dataTableSequenceUnitToInterleaveStruct.Rows.Add(dataRowSequenceUnitToInterleaveStruct);
			}

		}

		#endregion SequenceUnit Table



		#region InterleaveUnit Table
		/// <summary>
		/// InterleaveUnitをDataSetに追加する。
		/// </summary>
		/// <param name="groupUnit">InterleaveUnitのデータ。</param>
		/// <param name="order">ユニットの順序。</param>
		protected void SetInterleaveUnitToDataSet(GroupUnit groupUnit, int order)
		{
			DataTable dataTableInterleaveUnitToInterleaveStruct = m_dataSet.InterleaveUnitToInterleaveStructTable;
			DataRow dataRowInterleaveUnitToInterleaveStruct;

			// Same layout as the sequence-unit setter, but on the interleave-unit table: GroupType
			// is fixed at creation, and Order and ChildFileIDs are refreshed on each call.
			dataRowInterleaveUnitToInterleaveStruct = dataTableInterleaveUnitToInterleaveStruct.Rows.Find(groupUnit.GetGroupId());

			if (dataRowInterleaveUnitToInterleaveStruct == null)
			{
				dataRowInterleaveUnitToInterleaveStruct = dataTableInterleaveUnitToInterleaveStruct.NewRow();
				dataRowInterleaveUnitToInterleaveStruct["GroupID"] = groupUnit.GetGroupId();
				dataRowInterleaveUnitToInterleaveStruct["GroupType"] = groupUnit.GetInterleaveGroupType();
			}

			dataRowInterleaveUnitToInterleaveStruct["Order"] = order;
			dataRowInterleaveUnitToInterleaveStruct["ChildFileIDs"] = groupUnit.GetFileIdList();

			if (dataRowInterleaveUnitToInterleaveStruct.RowState == DataRowState.Detached)
			{
				dataTableInterleaveUnitToInterleaveStruct.Rows.Add(dataRowInterleaveUnitToInterleaveStruct);
			}

		}	
		#endregion InterleaveUnit Table

		#region TitleContentList Table

		/// <summary>
		/// TitleContents を DataSet に追加する。
		/// </summary>
		/// <param name="titleContents">TitleContentのデータ。</param>
		protected void SetTitleContentsToDataSet(TitleContents titleContents)
		{
			DataTable dataTableTitleContentsToIndexTitleContents = m_dataSet.TitleContentsToIndexTitleContentsTable;
			DataRow dataRowTitleContentsToIndexTitleContents;

			// Keyed by title ID. ChildFileIDs is replaced with the list from GetContentsFileId on
			// every call.
			dataRowTitleContentsToIndexTitleContents = dataTableTitleContentsToIndexTitleContents.Rows.Find(titleContents.GetTitleId());

			if (dataRowTitleContentsToIndexTitleContents == null)
			{
				dataRowTitleContentsToIndexTitleContents = dataTableTitleContentsToIndexTitleContents.NewRow();
				dataRowTitleContentsToIndexTitleContents["TitleID"] = titleContents.GetTitleId();
			}

			dataRowTitleContentsToIndexTitleContents["ChildFileIDs"] = titleContents.GetContentsFileId();

			if (dataRowTitleContentsToIndexTitleContents.RowState == DataRowState.Detached)
			{
				dataTableTitleContentsToIndexTitleContents.Rows.Add(dataRowTitleContentsToIndexTitleContents);
			}

		}

		#endregion TitleContentList Table

		#region ProgressivePlayList Table
		/// <summary>
		/// ProgressivePlayListをDataSetに追加する。
		/// </summary>
		/// <param name="ppList">ppListのデータ。</param>
		protected void SetProgressivePlayListToDataSet( ProgressivePlayList ppList )
		{
			// Each ID in the playlist-file list becomes its own row, and its position in the list
			// is the Order. For IDs [A, B, C], A gets Order 0, B 1 and C 2. An empty list writes
			// nothing, and rows for IDs no longer in the list keep their old Order.
			ArrayList ppListNameIDList = ppList.GetPlayListFileId();
	
			for (int i=0; i<ppListNameIDList.Count; i++)
			{
				DataTable DataTableProgressivePlayList	= m_dataSet.ProgressivePlayListTable;
				// The list element itself is the key passed to Find, so the table's primary key
				// must accept the element type ArrayList holds.
				DataRow DataRowProgressivePlayList		= DataTableProgressivePlayList.Rows.Find(ppListNameIDList[i]);

				if( DataRowProgressivePlayList == null )
				{
					DataRowProgressivePlayList = DataTableProgressivePlayList.NewRow();
					DataRowProgressivePlayList["PlayListFileID"] = ppListNameIDList[i];
				}

				// Order is rewritten even on an existing row, so reordering the list and storing
				// again renumbers every listed ID.
				DataRowProgressivePlayList["Order"] = i;

				if(  DataRowProgressivePlayList.RowState == DataRowState.Detached )
				{
					DataTableProgressivePlayList.Rows.Add( DataRowProgressivePlayList );
				}

			}
		}
		#endregion ProgressivePlayList Table

		#region LayerInfo Table

		/// <summary>
		/// LayerInfoをDataSetに追加する。
		/// </summary>
		/// <param name="layerInfo">LayerInfoのデータ</param>
		protected void SetLayerInfoToDataSet(LayerInfo layerInfo)
		{
			DataTable dataTableLayerInfo = m_dataSet.LayerInfoTable;
			DataRow dataRowLayerInfo;

			// LayerInfo is a single-row table handled like VolumeInfo: create on first use,
			// otherwise reuse Rows[0].
			if (dataTableLayerInfo.Rows.Count == 0)
			{
				dataRowLayerInfo = dataTableLayerInfo.NewRow();
			}
			else
			{
				dataRowLayerInfo = dataTableLayerInfo.Rows[0];
			}

			// All nine layer columns are overwritten on every call, so the latest LayerInfo fully
			// replaces the earlier one.
			dataRowLayerInfo["LayerMaxSize"] = layerInfo.GetLayerMaxSize();
			dataRowLayerInfo["NumberOfLayer"] = layerInfo.GetNumberOfLayer();
			dataRowLayerInfo["BreakBeforeFileID"] = layerInfo.GetBreakBeforeFileId();
			dataRowLayerInfo["IsLayerBreakPTS"] = layerInfo.GetIsLayerBreakPTS();
			dataRowLayerInfo["StcID"] = layerInfo.GetStcId();
			dataRowLayerInfo["LayerBreakPTS"] = layerInfo.GetLayerBreakPTS();
			dataRowLayerInfo["LayerBreakPTSTolerance"] = layerInfo.GetLayerBreakPTSTolerance();
			dataRowLayerInfo["MetadataMirrorFileID"] = layerInfo.GetMirrorBeforeFileId();
			dataRowLayerInfo["DiscType"] = layerInfo.GetDiscType();

			if (dataRowLayerInfo.RowState == DataRowState.Detached)
			{
				dataTableLayerInfo.Rows.Add(dataRowLayerInfo);
			}

		}

		#endregion LayerInfo Table

		#region PlayList BDID Table
		protected void SetPlayListBDIDsTable(DbPlayList playList,
			DataRow rowPlayList)
		{
			DataTable dataTablePlayListBDID = m_dataSet.PlayListBDIDsTable;
			DataRow dataRowPlayListBDID;

			// BDID tables map an external number to an internal ID. The playlist variant is keyed
			// by GetNumber, and ID is rewritten on every call, so the newest object with a given
			// number wins.
			dataRowPlayListBDID =
				dataTablePlayListBDID.Rows.Find(playList.GetNumber());

			if (dataRowPlayListBDID == null)
			{
				dataRowPlayListBDID = dataTablePlayListBDID.NewRow();
				dataRowPlayListBDID["BDID"] = playList.GetNumber();
			}

			dataRowPlayListBDID["ID"] = playList.GetId();

			if (dataRowPlayListBDID.RowState == DataRowState.Detached)
			{
				dataTablePlayListBDID.Rows.Add(dataRowPlayListBDID);
			}
		}
		#endregion PlayList BDID Table

		#region ClipInfo BDID Table
		protected void SetClipInfoBDIDsTable(DbClipInfo clipInfo,
			DataRow rowClipInfo)
		{
			DataTable dataTableClipInfoBDID = m_dataSet.ClipInfoBDIDsTable;
			DataRow dataRowClipInfoBDID;

			// Same BDID-to-ID mapping for clip info, keyed by GetBDID rather than GetNumber.
			dataRowClipInfoBDID =
				dataTableClipInfoBDID.Rows.Find(clipInfo.GetBDID());

			if (dataRowClipInfoBDID == null)
			{
				dataRowClipInfoBDID = dataTableClipInfoBDID.NewRow();
				dataRowClipInfoBDID["BDID"] = clipInfo.GetBDID();
			}

			dataRowClipInfoBDID["ID"] = clipInfo.GetId();

			if (dataRowClipInfoBDID.RowState == DataRowState.Detached)
			{
				dataTableClipInfoBDID.Rows.Add(dataRowClipInfoBDID);
			}
		}
		#endregion //ClipInfo BDID Table

		#region Title BDID Table
		protected void SetTitleBDIDsTable(DbTitle title,
			DataRow rowTitle)
		{
			DataTable dataTableTitleBDID = m_dataSet.TitleBDIDsTable;
			DataRow dataRowTitleBDID;

			// Title BDIDs are keyed by GetNumber, like playlists.
			dataRowTitleBDID =
				dataTableTitleBDID.Rows.Find(title.GetNumber());

			if (dataRowTitleBDID == null)
			{
				dataRowTitleBDID = dataTableTitleBDID.NewRow();
				dataRowTitleBDID["BDID"] = title.GetNumber();
			}

			dataRowTitleBDID["ID"] = title.GetId();

			if (dataRowTitleBDID.RowState == DataRowState.Detached)
			{
				dataTableTitleBDID.Rows.Add(dataRowTitleBDID);
			}
		}
		#endregion //Title BDID Table

		#region MovieObject BDID Table
		protected void SetMovieObjectBDIDsTable(DbMovieObject movieObject,
			DataRow rowMovieObject)
		{
			DataTable dataTableMovieObjectBDID = m_dataSet.MovieObjectBDIDsTable;
			DataRow dataRowMovieObjectBDID;

			// MovieObject BDIDs are keyed by GetNumber, like playlists and titles.
			dataRowMovieObjectBDID =
				dataTableMovieObjectBDID.Rows.Find(movieObject.GetNumber());

			if (dataRowMovieObjectBDID == null)
			{
				dataRowMovieObjectBDID = dataTableMovieObjectBDID.NewRow();
				dataRowMovieObjectBDID["BDID"] = movieObject.GetNumber();
			}

			dataRowMovieObjectBDID["ID"] = movieObject.GetId();

			if (dataRowMovieObjectBDID.RowState == DataRowState.Detached)
			{
				dataTableMovieObjectBDID.Rows.Add(dataRowMovieObjectBDID);
			}
		}
		#endregion //MovieObject BDID Table

		#region BDJObject BDID Table
		protected void SetBDJObjectBDIDsTable(DbBDJObject bdjObject,
			DataRow rowBDJObject)
		{
			DataTable dataTableBDJObjectBDID = m_dataSet.BDJObjectBDIDsTable;
			DataRow dataRowBDJObjectBDID;

			// BDJ object BDIDs are keyed by GetBDID, like clip info and JARs.
			dataRowBDJObjectBDID = dataTableBDJObjectBDID.Rows.Find(bdjObject.GetBDID());

			if (dataRowBDJObjectBDID == null)
			{
				dataRowBDJObjectBDID = dataTableBDJObjectBDID.NewRow();
				dataRowBDJObjectBDID["BDID"] = bdjObject.GetBDID();
			}

			dataRowBDJObjectBDID["ID"] = bdjObject.GetId();

			if (dataRowBDJObjectBDID.RowState == DataRowState.Detached)
			{
				dataTableBDJObjectBDID.Rows.Add(dataRowBDJObjectBDID);
			}
		}
		#endregion //BDJObject BDID Table

		#region Jar BDID Table
		protected void SetJarBDIDsTable(DbJar jar,
			DataRow rowJar)
		{
			DataTable dataTableJarBDID = m_dataSet.JarBDIDsTable;
			DataRow dataRowJarBDID;

			// JAR BDIDs use GetBDID as the key, and the row's ID is refreshed on each call.
			dataRowJarBDID = dataTableJarBDID.Rows.Find(jar.GetBDID());

			if (dataRowJarBDID == null)
			{
				dataRowJarBDID = dataTableJarBDID.NewRow();
				dataRowJarBDID["BDID"] = jar.GetBDID();
			}

			dataRowJarBDID["ID"] = jar.GetId();

			if (dataRowJarBDID.RowState == DataRowState.Detached)
			{
				dataTableJarBDID.Rows.Add(dataRowJarBDID);
			}
		}
		#endregion //Jar BDID Table

		#region PlayItem Table
		/// <summary>
		/// PlayList オブジェクトを DataSet に追加する。
		/// </summary>
		/// <param name="playList">playList</param>
		protected void SetDbPlayListToDataSet( DbPlayList playList )
		{
			// Writes the shared base row, then the playlist row together with its BDID entry and
			// its three child-ID lists.
			SetDbDataObjectBaseToDataSet( playList );
			SetDbPlayListToDataSetCore( playList );
		}

		/// <summary>
		/// PlayList オブジェクトを DataSet に追加する
		/// </summary>
		/// <param name="playList">playList</param>
		protected void SetDbPlayListToDataSetCore(DbPlayList playList)
		{
			DataTable	dataTablePlayLists	= m_dataSet.PlayListsTable;
			DataRow		dataRowPlayLists	= dataTablePlayLists.Rows.Find( playList.GetId() );
			
			if(dataRowPlayLists == null)
			{
				// 新規
				dataRowPlayLists			= dataTablePlayLists.NewRow();
				dataRowPlayLists["ID"]		= playList.GetId();

				// The BDID entry is written only when the playlist row is new. If a stored
				// playlist's number changes, that number is not recorded here.
				SetPlayListBDIDsTable(playList, dataRowPlayLists);
			}

			UpdateRowOfPlayLists( dataRowPlayLists , playList );

			if(dataRowPlayLists.RowState == DataRowState.Detached)
			{
				dataTablePlayLists.Rows.Add(dataRowPlayLists);
			}
		}

		/// <summary>
		/// PlayList Object の パラメータ を DataTable に追加する。
		/// </summary>
		/// <param name="row">row</param>
		/// <param name="playList">playList</param>
		protected void UpdateRowOfPlayLists(DataRow row, DbPlayList playList)
		{
			try
			{
				// BeginEdit groups the column writes. EndEdit in finally means the row does not
				// stay in edit mode when one of the getters throws.
				row.BeginEdit();

				AppInfoPlayList aipl = playList.GetAppInfoPlayList();
				// With no AppInfoPlayList, the application columns keep their existing or default
				// values. Only the extension reference, type and usage columns below are written.
				if (aipl != null)
				{
					row["PlayListPlaybackType"]				= aipl.GetPlayListPlaybackType();
					row["PlaybackCount"]					= aipl.GetPlaybackCount();
					// UoMaskTableID is nulled when its flag is off, so the reference is cleared
					// rather than left over from an earlier store.
					if (aipl.IsUoMaskTableIdFlg())
						row["UoMaskTableID"]				= aipl.GetUoMaskTableId();
					else
						row["UoMaskTableID"]				= DBNull.Value;
					row["PlayListRandomAccessFlag"]			= aipl.GetPlayListRandomAccessFlag();
					row["PlayListAudioMixAppFlag"]			= aipl.GetPlayListAudioMixAppFlag();
					row["PlayListLosslessMayBypassMixerFlag"]	= aipl.GetPlayListLosslessMayBypassMixerFlag();
				}

				if (playList.IsExtensionDataIdRefFlg())
					row["ExtensionDataIdRef"]					= playList.GetExtensionDataIdRef();
				else
					row["ExtensionDataIdRef"]					= DBNull.Value;
				row["PlayListType"]								= playList.GetPlayListType();

				row["IsUsedContent"]							= playList.GetIsUsedContent();
			}
			finally
			{
				row.EndEdit();
			}

			// The three child lists go into separate tables keyed by the playlist's ID. This runs
			// after EndEdit, so these rows are outside the edit block above.
			UpdateRowOfChildList(m_dataSet.PlayItemToPlayListTable,	playList.GetId(),	playList.GetPlayItemIdList());
			UpdateRowOfChildList(m_dataSet.SubPathToPlayListTable,	playList.GetId(),	playList.GetSubPathIdList());
			UpdateRowOfChildList(m_dataSet.PlmarkToPlayListTable,	playList.GetId(),	playList.GetPlMarkIdList());
		}

		protected void UpdateRowOfChildList(DataTable dt , long id , ArrayList list)
		{
			// Each child table holds one row per owner ID, with the whole ID list in a ChildIdList
			// column.
			DataRow row = dt.Rows.Find(id);
			if( row == null )
			{
				row				= dt.NewRow();
				row["ID"]		= id;
			}

			// TrimToSize changes the capacity of the caller's ArrayList, not only of a copy.
			list.TrimToSize();
			UpdateIdList( row , "ChildIdList" , list );

			if(row.RowState == DataRowState.Detached)
			{
				dt.Rows.Add( row );
			}
		}

		/// <summary>
		/// Writes newList into the column unless the stored list is judged identical, which avoids
		/// a needless change on the row.
		/// </summary>
		protected void UpdateIdList(DataRow row , string idListColumnName, ArrayList newList )
		{
			// Starts as true, meaning "write". It becomes false only after the stored list passes
			// the checks below.
			bool isEqualList = true;
			if( row != null)
			{
				object oldList = row[idListColumnName];
				// Any of these sends the code straight to the write: a null or DBNull stored
				// value, a null new list, or an empty new list. The stored value must be an
				// ArrayList, or the cast on the next line throws.
				if( oldList != null && oldList != DBNull.Value &&
					newList != null && newList.Count > 0 )
				{
					ArrayList oldListCast = (ArrayList)oldList;
					if(oldListCast.Count == newList.Count)
					{
						// With equal counts, the write is skipped unless some pair differs under
						// the object != comparison. For old [x, y] and new [x, z], the second pair
						// differs and the new list is written.
						isEqualList = false;
						for(int i = 0 ; i < oldListCast.Count ; i++)
						{
							if(oldListCast[i] != newList[i])
							{
								isEqualList = true;
								break;
							}
						}
					}
				}
			}

			if(isEqualList)
			{
				// The list object itself is stored, so the row and the caller share the same
				// ArrayList instance.
				row[idListColumnName] = newList;
			}
		}
		#endregion PlayItem Table

		#region UoMaskTable Table

		/// <summary>
		/// DbUoMaskTable オブジェクトを DataSet に追加する。
		/// </summary>
		/// <param name="uoMaskTable">uoMaskTable</param>
		protected void SetDbUoMaskTableToDataSet( DbUoMaskTable uoMaskTable )
		{
			// Base row first, then the mask row keyed by the same ID.
			SetDbDataObjectBaseToDataSet( uoMaskTable );
			SetDbUoMaskTableToDataSetCore( uoMaskTable );
		}

		/// <summary>
		/// UoMaskTable オブジェクトを DataSet に追加する
		/// </summary>
		/// <param name="uoMaskTable">uoMaskTable</param>
		protected void SetDbUoMaskTableToDataSetCore(DbUoMaskTable uoMaskTable)
		{
			DataTable	uoMaskTables	= m_dataSet.UoMaskTablesTable;
			// Find-or-create by mask ID, then UpdateRowOfUoMaskTables writes the mask value only
			// when it differs.
			DataRow		uoMaskTableRow	= uoMaskTables.Rows.Find( uoMaskTable.GetId() );

			if(uoMaskTableRow == null)
			{
				// 新規
				uoMaskTableRow				= uoMaskTables.NewRow();
				uoMaskTableRow["ID"]		= uoMaskTable.GetId();
			}

			UpdateRowOfUoMaskTables( uoMaskTableRow , uoMaskTable );

			if(uoMaskTableRow.RowState == DataRowState.Detached)
			{
				uoMaskTables.Rows.Add(uoMaskTableRow);
			}
		}

		/// <summary>
		/// UoMaskTable Object の パラメータ を DataTable に追加する。
		/// </summary>
		/// <param name="row">row</param>
		/// <param name="uoMask">uoMask</param>
		protected void UpdateRowOfUoMaskTables(DataRow row , DbUoMaskTable uoMask)
		{
			ulong uoMaskValue;
			// When no ready mask value is flagged, MakeUoMaskTableValue builds it. Otherwise the
			// stored value is read with GetUoMaskTableValue.
			if(!uoMask.IsUoMaskTableValueFlag())
			{
				// データ不足によるパラメータをエラーチェック
				uoMaskValue = uoMask.MakeUoMaskTableValue();
			}
			else
			{ 
				uoMaskValue = uoMask.GetUoMaskTableValue();
			}
			
			// もし値があるならば
			if(row["UoMaskTableValue"] != DBNull.Value)
			{
				// 更新がかかっているかチェックする
				// 更新がかかっている場合は更新する
				// かかってなかったら何もしない
				if(!uoMaskValue.Equals(row["UoMaskTableValue"]))
				{
					row["UoMaskTableValue"] = uoMaskValue;
				}
			}
			else // 改めてストアし直す
			{
				// An empty (DBNull) cell, as on a newly created row, always takes the computed
				// value.
				row["UoMaskTableValue"] = uoMaskValue;
			}
		}
		#endregion UoMaskTable Table

		#region PiPMetadataBlock Table

		/// <summary>
		/// DbPiPMetadataBlock オブジェクトを DataSet に追加する。
		/// </summary>
		/// <param name="pipMetadataBlock">pipMetadataBlock</param>
		protected void SetPiPMetadataBlockToDataSet(DbPiPMetadataBlock pipMetadataBlock)
		{
			// Base row first, then the header and data rows under this block.
			SetDbDataObjectBaseToDataSet(pipMetadataBlock);
			SetDbPiPMetadataBlockToDataSetCore(pipMetadataBlock);
		}

		/// <summary>
		/// PiPMetadataBlock オブジェクトを DataSet に追加する
		/// </summary>
		/// <param name="pipMetadataBlock">pipMetadataBlock</param>
		protected void SetDbPiPMetadataBlockToDataSetCore(DbPiPMetadataBlock pipMetadataBlock)
		{
			// 新規取り込みのパラメータ
			long ownerId = pipMetadataBlock.GetId();
			// The parent object ID, together with each header's position, forms the key that
			// identifies a header row across repeated stores.
			long parentObjectId = pipMetadataBlock.GetParentObjectId();

			//DbPiPMetadataBlockを構成するDbPiPMetadataBlockHeaderへ処理を遷移させる
			int order = 0;
			// Headers are numbered 0, 1, 2… in enumeration order. A block whose header count drops
			// leaves the higher-numbered rows in place.
			foreach (DbPiPMetadataBlockHeader pipHeader in pipMetadataBlock.GetLoopPiPMetadataBlockHeader())
			{
				// OrderとParentObjectIDで格納先を検出する
				object[] filter = {order, parentObjectId};

				// DataSetにDbPiPMetadataBlockが存在していないならば、新規にRowを作成する
				DataTable dataTablePiPMetadataHeader = m_dataSet.PiPMetadataHeaderTable;
				// The key array order {order, parentObjectId} must match the column order of the
				// header table's primary key for Find to match.
				DataRow dataRowPiPMetadataHeader = dataTablePiPMetadataHeader.Rows.Find(filter);

				if (dataRowPiPMetadataHeader == null)
				{
					dataRowPiPMetadataHeader = dataTablePiPMetadataHeader.NewRow();
				}
				
				// A new header row is passed while still detached. UpdateRowOfPiPMetadataHeader
				// fills it and attaches it itself.
				UpdateRowOfPiPMetadataHeader(dataRowPiPMetadataHeader, pipHeader, ownerId, parentObjectId ,order);
				order++;
			}

		}

		/// <summary>
		/// DbPiPMetadataBlockを DataSet に追加する
		/// </summary>
		/// <param name="row">DbPiPMetadataBlockに対応するRow。</param>
		/// <param name="pipHeader">DbPiPMetadataBlockHeader。</param>
		/// <param name="id">DbPiPMetadataBlockのオーナー</param>
		/// <param name="patentId">DbPiPMetadataBlockの孫がセットされるID</param>
		/// <param name="order">DbPiPMetadataBlockのOrder</param>
		protected void UpdateRowOfPiPMetadataHeader(DataRow row, DbPiPMetadataBlockHeader pipHeader , long id, long patentId, int order)
		{
			// ターゲットのセット
			row["ID"] = id;
			// The ID column holds the block's own ID, ParentObjectID holds the parent, and Order
			// holds the header's position. Any of them may change on update except the key pair
			// used for lookup.
			row["ParentObjectID"] = patentId;
			row["Order"] = order;
			row["RefToPlayItemID"] = pipHeader.GetRefToPlayItemId();			
			row["RefToSecVideoStreamId"] = pipHeader.GetRefToSecVideoStreamId();
			row["PiPTimeLineType"] = pipHeader.GetPiPTimeLineType();
			row["IsLumaKey"] = pipHeader.GetIsLumaKey();
			row["TrickPlayingFlag"] = pipHeader.GetTrickPlayingFlag();
			row["UpperLimitLumaKey"] = pipHeader.GetUpperLimitLumaKey();
			
			// The header row is attached here, before MetadataHeaderID is read below, so that
			// column must have a value once the row is in the table.
			if (row.RowState == DataRowState.Detached)
			{
				m_dataSet.PiPMetadataHeaderTable.Rows.Add(row);
			}

			

			//Headerを構成するLoopPiPMetadataBlockDataへ処理を移す
			// 検索はRowの存在をジャッジする
			int dataOrder = 0;
			// The header's MetadataHeaderID links the data rows to it. The (long) cast throws if
			// the column is DBNull.
			long headerId = (long)row["MetadataHeaderID"];

			foreach (DbPiPMetadataBlockData pipData in pipHeader.GetLoopPiPMetadataBlockData())
			{
				// DataOrderとHeaderIDで格納先を検出する
				object[] filter = {dataOrder, headerId};

				// DataSetにDbPiPMetadataBlockが存在していないならば、新規にRowを作成する
				DataTable dataTablePiPMetadataData = m_dataSet.PiPMetadataDataTable;
				// Data rows are keyed by {dataOrder, headerId}, so each header's data entries are
				// numbered from 0 independently.
				DataRow dataRowPiPMetadataData = dataTablePiPMetadataData.Rows.Find(filter);

				if (dataRowPiPMetadataData == null)
				{
					dataRowPiPMetadataData = dataTablePiPMetadataData.NewRow();
				}

				// Dataの格納領域に、Headerに格納されているDataをセットする
				UpdateRowOfPiPMetadataData(dataRowPiPMetadataData, pipData, headerId, dataOrder);

				// dataTableに追加。
				if (dataRowPiPMetadataData.RowState == DataRowState.Detached)
				{
					// Unlike headers, data rows are attached by the caller after
					// UpdateRowOfPiPMetadataData has filled them.
					dataTablePiPMetadataData.Rows.Add(dataRowPiPMetadataData);
				}

				dataOrder++;
			}
		}
		
		/// <summary>
		/// DbPiPMetadataBlockを DataSet に追加する
		/// </summary>
		/// <param name="row">DbPiPMetadataBlockDataに対応するRow。</param>
		/// <param name="pipData">DbPiPMetadataBlockData。</param>
		/// <param name="id">DbPiPMetadataBlockDataのオーナー</param>
		/// <param name="order">DbPiPMetadataBlockDataのOrder</param>
		protected void UpdateRowOfPiPMetadataData(DataRow row, DbPiPMetadataBlockData pipData, long id, int order)
		{
			// OwnerID is the parent header's MetadataHeaderID, not the block's ID.
			row["OwnerID"] = id;
			row["Order"] = order;
			row["PiPMetadataTimeStamp"] = pipData.GetPiPMetadataTimeStamp();
			row["PiPHorizontalPosition"] = pipData.GetPiPHorizontalPosition();
			row["PiPVerticalPosition"] = pipData.GetPiPVerticalPosition();
			row["PiPScaleType"] = pipData.GetPiPScaleType();
		}					
		
		#endregion PiPMetadataBlock Table

		#region SkInfo Table

		/// <summary>
		/// DbSkInfo オブジェクトを DataSet に追加する。
		/// </summary>
		/// <param name="skInfo">skInfo</param>
		protected void SetSkInfoToDataSet( DbSkInfo skInfo )
		{
			// No base row is written for SkInfo, unlike most other setters here.
			SetDbSkInfoToDataSetCore( skInfo  );
		}

		/// <summary>
		/// SkInfo オブジェクトを DataSet に追加する
		/// </summary>
		/// <param name="skInfo">skInfo</param>
		protected void SetDbSkInfoToDataSetCore(DbSkInfo skInfo)
		{
			DataTable	skInfoTable = m_dataSet.SkInfoTable;
			// Always creates a new row with no key lookup, so each call adds another SkInfo row
			// and another set of SKB rows rather than updating.
			DataRow	   skInfoRow   = skInfoTable.NewRow();

			UpdateRowOfSkInfo(skInfoRow,skInfo);	
		}

		/// <summary>
		/// SpeculativeDecodeInfo を DataTable に追加する。
		/// </summary>
		/// <param name="row">row</param>
		protected void UpdateRowOfSkInfo(DataRow row, DbSkInfo skInfo)
		{
			row["SkMap"]			= skInfo.GetSkMap();

			// The SkInfo row is attached before its ID is read for the SKB owner link, so ID must
			// be filled once the row is in the table.
			if (row.RowState == DataRowState.Detached)
			{
				m_dataSet.SkInfoTable.Rows.Add(row);
			}


			// SKBテーブルの作成
			DataTable skbTable = m_dataSet.SKBTable;

			// SKBの数だけループ
			foreach (DbSkb skb in skInfo.GetSkbList())
			{

				//１個のSKBを格納する行を新規作成
				DataRow skbRow = skbTable.NewRow();

				// SKBのデータをセット
				UpdateRowOfSkb(skbRow, skb, (long)row["ID"]);
			
				// データセットに追加
				if (skbRow.RowState == DataRowState.Detached)
				{
					// The SKB row is filled, including its Segment children, while still detached,
					// and is attached only afterwards.
					skbTable.Rows.Add(skbRow);
				}

			}
		}

		/// <summary>
		/// SpeculativeDecodeSkb を DataTable に追加する。
		/// </summary>
		/// <param name="row">row</param>
		protected void UpdateRowOfSkb(DataRow row, DbSkb skb, long ownerId)
		{
			// The SKB takes its ID from the object. OwnerID links it to the SkInfo row's ID.
			row["ID"]					= skb.GetId();
			row["BasePlaylistIdRef"]	= skb.GetBasePlaylistIdRef();
			row["StartSkPlaylistIdRef"] = skb.GetStartSkPlaylistIdRef();
			row["SkbFolderIdRef"]		= skb.GetSkbFolderIdRef();
			row["OwnerID"]				= ownerId;

			// SegmentTbleの作成
			DataTable segmentTable = m_dataSet.SegmentTable;

			// Segmentの数だけループ
			foreach (DbSegment segment in skb.GetSegmentList())
			{
			
				// 1個のSegmentを格納する行を新規作成
				DataRow segmentRow = segmentTable.NewRow();
	
				// Segmentデータをセット
				if (segmentRow.RowState == DataRowState.Detached)
				{
					// Here the Segment row is attached before it is filled, because
					// UpdateRowOfSegment passes the row's SegmentID value to its variants.
					segmentTable.Rows.Add(segmentRow);
				}

				// The Segment's owner is the SKB object's GetId, which is the same value written
				// into the SKB row's ID column.
				UpdateRowOfSegment(segmentRow, segment, skb.GetId());
				
				
		
			}
		}		

		/// <summary>
		/// SpeculativeDecodeSegment を DataTable に追加する。
		/// </summary>
		/// <param name="row">row</param>
		protected void UpdateRowOfSegment(DataRow row, DbSegment segment, long ownerId)
		{
			// ID comes from the segment object, while children are linked by the separate
			// SegmentID column.
			row["ID"]					= segment.GetId();
			row["BasePlayitemIdRef"]	= segment.GetBasePlayitemIdRef();
			row["OwnerID"]				= ownerId;

			// VariantTbleの作成
			DataTable variantTable = m_dataSet.VariantTable;

			// Variantの数だけループ
			foreach (DbVariant variant in segment.GetVariantList())
			{
			
				// 1個のVariantを格納する行を新規作成
				DataRow variantRow = variantTable.NewRow();
	
				// Variantデータをセット
				if (variantRow.RowState == DataRowState.Detached)
				{
					// The Variant row is attached before filling, for the same reason as the
					// segments: its VariantID is read in the next call.
					variantTable.Rows.Add(variantRow);
				}

				// Variants point at the segment's SegmentID column, and the (long) cast requires
				// it to be non-null after the row was added.
				UpdateRowOfVariant(variantRow, variant, (long)row["SegmentID"]);
			}
		}
		
		/// <summary>
		/// SpeculativeDecodeVariant を DataTable に追加する。
		/// </summary>
		/// <param name="row">row</param>
		protected void UpdateRowOfVariant(DataRow row, DbVariant variant, long ownerId)
		{
			// Same shape as a segment: ID from the object, and OwnerID from the parent's
			// table-side key.
			row["ID"]					= variant.GetId();
			row["ClipInfoIDRef"]		= variant.GetClipInfoIdRef();
			row["OwnerID"]				= ownerId;
		
			// MultiAngleTableの作成
			DataTable multiAngleTable = m_dataSet.MultiAngleTable;

			//  MultiAngleの数だけループ
			foreach (long multiAngle in variant.GetMultiAngleList())
			{
	
				//１個のMultiAngleを格納する行を新規作成
				DataRow variantRow = multiAngleTable.NewRow();
	
				// MultiAngleデータをセット
				if (variantRow.RowState == DataRowState.Detached)
				{
					// MultiAngle rows are attached blank, then filled with the clip reference and
					// the owning VariantID.
					multiAngleTable.Rows.Add(variantRow);
				}

				// Each value in the variant's multi-angle list becomes one row, with its owner
				// taken from the variant row's VariantID.
				UpdateRowOfMultiAngle(variantRow, multiAngle, (long)row["VariantID"]);
			}
		}
		/// <summary>
		/// SpeculativeDecodeMultiAngle を DataTable に追加する。
		/// </summary>
		/// <param name="row">row</param>
		protected void UpdateRowOfMultiAngle(DataRow row, long clipInfoIDRef, long ownerId)
		{
			// A MultiAngle row holds only the clip-info reference and its owner. No ID column is
			// set here.
			row["ClipInfoIDRef"]		= clipInfoIDRef;
			row["OwnerID"]				= ownerId;
		}

		#endregion SpeculativeDecodeInfo Table

		#region PlMark Table
		
		/// <summary>
		/// Playlist Markをデータセットに格納する。
		/// </summary>
		/// <param name="plmark">Plymarkのオブジェクト。</param>
		protected void SetDbPlMarkToDataSet( DbPlMark plmark )
		{
			SetDbDataObjectBaseToDataSet( plmark );
			// Base row first, then the mark row keyed by the same ID.
			SetDbPlMarkToDataSetCore( plmark );
		}	

		/// <summary>
		/// Playlist Markをデータセットに格納する。(Core)
		/// </summary>
		/// <param name="plmark">Plymarkのオブジェクト。</param>
		protected void SetDbPlMarkToDataSetCore(DbPlMark plmark)
		{
			DataTable	dataTablePlMarks	= m_dataSet.PlMarksTable;
			// Find-or-create by mark ID, then UpdateRowOfPlMarks fills the type, reference,
			// timestamp, PID and duration.
			DataRow		dataRowPlMarks		= dataTablePlMarks.Rows.Find( plmark.GetId() );
			
			if(dataRowPlMarks == null)
			{
				// 新規
				dataRowPlMarks			= dataTablePlMarks.NewRow();
				dataRowPlMarks["ID"]	= plmark.GetId();
			}

			UpdateRowOfPlMarks( dataRowPlMarks , plmark );

			if(dataRowPlMarks.RowState == DataRowState.Detached)
			{
				dataTablePlMarks.Rows.Add(dataRowPlMarks);
			}
		}

		/// <summary>
		/// Playlist Mark の パラメータ を DataTable に追加する。
		/// </summary>
		/// <param name="row">row</param>
		/// <param name="plmark">plmark</param>
		protected void UpdateRowOfPlMarks(DataRow row , DbPlMark plmark)
		{
			// Only the first element of GetMarkType is stored. An empty result throws on the
			// index.
			row["MarkType"] = plmark.GetMarkType()[0];

			// RefToPlayItemID is nulled when its flag is off, clearing any earlier reference.
			if (plmark.IsRefToPlayItemIdFlg())
				row["RefToPlayItemID"]	= plmark.GetRefToPlayItemId();
			else
				row["RefToPlayItemID"]	= DBNull.Value;
			row["MarkTimeStamp"]		= plmark.GetMarkTimeStamp();
			row["EntryEsPid"]			= plmark.GetEntryEsPid();
			row["Duration"]				= plmark.GetDuration();
		}
		
		#endregion PlMark Table

		#region PlayItem
		/// <summary>
		/// PlayItem オブジェクトを DataSet に追加する。
		/// </summary>
		/// <param name="playItem">playItem</param>
		protected void SetDbPlayItemToDataSet( DbPlayItem playItem )
		{
			// Writes the shared base row, then hands off to SetDbPlayItemToDataSetCore for the
			// play-item row under the same ID.
			SetDbDataObjectBaseToDataSet( playItem );
			SetDbPlayItemToDataSetCore( playItem );
		}
		#endregion
	}
}
