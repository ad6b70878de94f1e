/*
 * Removes asset records from the in-memory data set m_dataSet, grouped by kind: interactive and
 * presentation graphics, text subtitles, still images, sound, fonts, folders, playlists, PiP
 * metadata, SkInfo trees, play items and sub paths. Each DeleteDb...FromDataSetByID entry point
 * looks a row up by primary key with Rows.Find and does nothing when no row matches. A found row
 * is handed to a DeleteRowOf... method. That method first gathers related parent and child rows
 * through the data set's relations, then deletes link rows and dependants, and calls Delete on the
 * row itself last. DataRow.Delete marks a loaded row as Deleted and detaches a row still in the
 * Added state.
 */
using System;
using System.Resources;
using System.Data;

namespace QuareTor.Database.DataSet
{
	public partial class DataSetAccessor
	{
		#region delete method

		#region IG

		/// <summary>
		/// 既に登録された IG用compositionを検索し, compositionを削除する
		/// </summary>
		/// <param name="id">検索する ID</param>
		protected void DeleteDbCompositionFromDataSetByID(long id)
		{
			// Rows.Find needs the table to have a primary key and returns null for an unknown ID,
			// so deleting an absent composition is a no-op; the same holds for every Find-based
			// entry point below.
			DataRow row = m_dataSet.CompositionsTable.Rows.Find(id);
			if (row != null)
				DeleteRowOfCompositions(row);
		}

		/// <summary>
		/// 既に登録された IG用palettesを検索し, palettesを削除する
		/// </summary>
		/// <param name="id">検索する ID</param>
		protected void DeleteDbIgPgPaletteFromDataSetByID(long id)
		{
			// Same lookup-then-delegate shape as the composition case, against the palette table.
			DataRow row = m_dataSet.IGPGPalettesTable.Rows.Find(id);
			if (row != null)
				DeleteRowOfIGPGPalettes(row);
		}

		/// <summary>
		/// 既に登録された IG用とＩＤの一致した bogを検索し, それを削除する
		/// </summary>
		/// <param name="id">検索する ID</param>
		protected void DeleteDbBogFromDataSetByID(long id)
		{
			// The same ID is looked up as the primary key of both the bog table and the
			// IGButtonToIGBog link table; either may be missing, and each is deleted only if
			// found.
			DataRow irow = m_dataSet.IGBogsTable.Rows.Find(id);
			DataRow brow = m_dataSet.IGButtonToIGBogTable.Rows.Find(id);
			// The link row is removed before the bog row and its DbObjects parent.
			if (brow != null)
				brow.Delete();

			if (irow != null)
				DeleteRowOfIGBogs(irow);
		}

		/// <summary>
		/// 既に登録された IG用Buttonを検索し, それを削除する
		/// </summary>
		/// <param name="id">検索する ID</param>
		protected void DeleteDbButtonFromDataSetByID(long id)
		{
			// A found button goes to DeleteRowOfIGButtons, which also clears its three state
			// infos.
			DataRow row = m_dataSet.IGButtonsTable.Rows.Find(id);
			if (row != null)
				DeleteRowOfIGButtons(row);
		}

		/// <summary>
		/// IGsTableの削除(リレーションのあるGraphicsTable, FileResourcesTable, DbObjectsTableも削除する)
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfIGs(DataRow row)
		{
			// All related rows are gathered before any Delete call, because later steps delete
			// rows this navigation starts from. The chain runs from the IG row to its Graphics
			// parent, then to that row's DbObjects parent, then to the DbObjects row's
			// FileResources children. The IG row must have a Graphics parent that itself has a
			// DbObjects parent, or the next line dereferences null.
			DataRow graphicRow = row.GetParentRow(m_dataSet.IGsToGraphicsRelation);
			DataRow objectRow  = graphicRow.GetParentRow(m_dataSet.GraphicsToDbObjectsRelation);
			// GetChildRows returns an empty array when there are no file resources, and
			// fileRows[0] below then throws IndexOutOfRangeException, so at least one file
			// resource row is required.
			DataRow[] fileRows = objectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

			// 親子孫曾孫曾々孫関係をもつテーブルから行を削除する
			RemoveDbBackColorInfos((long)row["ID"]);
			DeleteRowOfGraphics(graphicRow);
			// Only the first file resource child is passed on.
			DeleteRowOfFileResources(fileRows[0]);
			DeleteRowOfDbObjects(objectRow);

			// The IG row goes last, after its back colour infos, graphics, file resource and
			// DbObjects rows. Its ID was read above while still readable, since reading a field of
			// a Deleted row throws DeletedRowInaccessibleException.
			row.Delete();		// Row削除
		}

		/// <summary>
		/// GraphicsTableの削除(リレーションのあるIsrcsTableも削除する)
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfGraphics(DataRow row)
		{
			// The Isrcs parent is optional; a graphics row without one only deletes itself.
			DataRow isrcRow = row.GetParentRow(m_dataSet.GraphicsToIsrcsRelation);
			if (isrcRow != null)
			{
				DeleteRowOfIsrcs(isrcRow);
			}

			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// IGEpochTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfIGEpochs(DataRow row)
		{
			// Most DeleteRowOf methods here share this shape: fetch the DbObjects parent through
			// the table's own relation, delete it via DeleteRowOfDbObjects, then delete the row. A
			// row without that parent passes null into DeleteRowOfDbObjects.
			DataRow objectRow = row.GetParentRow(m_dataSet.IGEpochsToDbObjectsRelation);

			DeleteRowOfDbObjects(objectRow);

			row.Delete();
		}

		/// <summary>
		/// IGDisplaySetTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfIGDisplaySets(DataRow row)
		{
			// Display sets follow the same DbObjects-then-row order as epochs.
			DataRow objectRow = row.GetParentRow(m_dataSet.IGDisplaySetsToDbObjectsRelation);

			DeleteRowOfDbObjects(objectRow);

			row.Delete();
		}

		/// <summary>
		/// IGPageTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfIGPages(DataRow row)
		{
			// Differs from the epoch and display set cases only in first passing the page's own ID
			// to RemoveDbBackColorInfos.
			DataRow objectRow = row.GetParentRow(m_dataSet.IGPagesToDbObjectsRelation);

			// 親子関係をもつサブテーブルから行を削除する
			RemoveDbBackColorInfos((long)row["ID"]);
			DeleteRowOfDbObjects(objectRow);

			row.Delete();
		}
		
		/// <summary>
		/// IGPGWindowTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfIGPGWindows(DataRow row)
		{
			DataRow objectRow = row.GetParentRow(m_dataSet.IGPGWindowsToDbObjectsRelation);

			// 親子関係をもつサブテーブルから行を削除する
			DeleteRowOfDbObjects(objectRow);

			row.Delete();
		}

		/// <summary>
		/// IGEffectSequenceTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfIGEffectSequences(DataRow row)
		{
			DataRow objectRow = row.GetParentRow(m_dataSet.IGEffectSequencesToDbObjectsRelation);
			DeleteRowOfDbObjects(objectRow);
			row.Delete();
		}

		/// <summary>
		/// IGEffectTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfIGEffects(DataRow row)
		{
			// Effects also pass their own ID to RemoveDbBackColorInfos before their DbObjects
			// parent is removed.
			DataRow objectRow = row.GetParentRow(m_dataSet.IGEffectsToDbObjectsRelation);

			RemoveDbBackColorInfos((long)row["ID"]);
			DeleteRowOfDbObjects(objectRow);

			row.Delete();
		}

		/// <summary>
		/// CompositionTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfCompositions(DataRow row)
		{
			// Compositions have no dependants handled here beyond the DbObjects parent.
			DataRow objectRow = row.GetParentRow(m_dataSet.CompositionsToDbObjectsRelation);
			DeleteRowOfDbObjects(objectRow);
			row.Delete();
		}

		/// <summary>
		/// IGPGPaletteTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfIGPGPalettes(DataRow row)
		{
			DataRow objectRow = row.GetParentRow(m_dataSet.IGPGPalettesToDbObjectsRelation);
			DeleteRowOfDbObjects(objectRow);
			row.Delete();
		}

		/// <summary>
		/// IGBogTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfIGBogs(DataRow row)
		{
			// Bogs are deleted here without their IGButtonToIGBog link; DeleteDbBogFromDataSetByID
			// removes that link before calling this.
			DataRow objectRow = row.GetParentRow(m_dataSet.IGBogsToDbObjectsRelation);

			// 親子関係をもつサブテーブルから行を削除する
			DeleteRowOfDbObjects(objectRow);

			row.Delete();
		}

		/// <summary>
		/// IGButtonTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfIGButtons(DataRow row)
		{
			// The parent is fetched while the button row is untouched, before any state info is
			// deleted.
			DataRow objectRow = row.GetParentRow(m_dataSet.IGButtonsToDbObjectsRelation);

			// IGButtonTableとリレーションのある子テーブル“ButtonStateInfosTable”削除
			if (row["NormalStateInfoID"] != DBNull.Value)
				DeleteRowOfButtonStateInfos(m_dataSet.ButtonStateInfosTable.Rows.Find(row["NormalStateInfoID"]));

			// Each of the three state-info ID columns may be DBNull and is then skipped. A
			// non-null ID with no matching ButtonStateInfos row reaches
			// DeleteRowOfButtonStateInfos as null, which that method ignores.
			if (row["SelectedStateInfoID"] != DBNull.Value)
				DeleteRowOfButtonStateInfos(m_dataSet.ButtonStateInfosTable.Rows.Find(row["SelectedStateInfoID"]));

			if (row["ActivatedStateInfoID"] != DBNull.Value)
				DeleteRowOfButtonStateInfos(m_dataSet.ButtonStateInfosTable.Rows.Find(row["ActivatedStateInfoID"]));

			// The DbObjects parent and the button row go only after all three state infos.
			DeleteRowOfDbObjects(objectRow);

			row.Delete();
		}
		
		/// <summary>
		/// ButtonStateInfosTableの削除(リレーションのある ObjectDatasTableの削除)
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfButtonStateInfos(DataRow row)
		{
			// Null-tolerant, so callers can pass a Find result straight in.
			if (row != null)
			{
				// Children are owner-link rows of this state info. For each one, the ObjectDatas
				// row named by its ObjectDataID is deleted if found, while the link row itself is
				// not deleted in this loop.
				DataRow[] rows = row.GetChildRows(m_dataSet.ObjectDataToOwnerButtonStateInfoRelation);

				foreach (DataRow closeRow in rows)	// 子テーブルの関係する行削除
				{
					DataRow objectDataRow = m_dataSet.ObjectDatasTable.Rows.Find(closeRow["ObjectDataID"]);
					if (objectDataRow != null)
						objectDataRow.Delete();
				}
				row.Delete();	// カレント行削除
			}
		}
		#endregion

		#region PG

		/// <summary>
		/// 既に登録されたPGGsから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbPresentationGraphicsFromDataSetByID(long id)
		{
			// The PG row and the PGEpochToPG link row share this ID as primary key. The link row
			// is deleted first, then the PG row with its graphics, file resource and DbObjects
			// rows; each step is skipped when its row is absent.
			DataRow graphicsRow = m_dataSet.PGsTable.Rows.Find(id);
			DataRow oldParentRow = m_dataSet.PGEpochToPGTable.Rows.Find(id);	// 親の検索(外部キー)

			if (oldParentRow != null)
				oldParentRow.Delete();

			if (graphicsRow != null)
				DeleteRowOfPGs(graphicsRow);
		}
		
		/// <summary>
		/// 既に登録されたPGEpochTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbPgEpochFromDataSetByID(long id)
		{
			DataRow pgRow = m_dataSet.PGEpochsTable.Rows.Find(id);
			// An epoch ID is looked up as a key in two link tables, IGPGWindowToParent and
			// PGDisplaySetToPGEpoch, and each match is deleted before the epoch row itself.
			DataRow oldParentRow = m_dataSet.IGPGWindowToParentTable.Rows.Find(id);	// 親の検索(外部キー)
			if (oldParentRow != null)
				oldParentRow.Delete();

			oldParentRow = m_dataSet.PGDisplaySetToPGEpochTable.Rows.Find(id);	// 親の検索(外部キー)
			if (oldParentRow != null)
				oldParentRow.Delete();

			if (pgRow != null)
				DeleteRowOfPGEpochs(pgRow);
		}

		/// <summary>
		/// 既に登録されたPGDisplaySetTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbPgDisplaySetFromDataSetByID(long id)
		{
			// The display set's link row in CompositionToParentTable, found by the same ID, is
			// removed before the display set.
			DataRow pgRow = m_dataSet.PGDisplaySetsTable.Rows.Find(id);
			DataRow oldParentRow = m_dataSet.CompositionToParentTable.Rows.Find(id);	// 親の検索(外部キー)
			if (oldParentRow != null)
				oldParentRow.Delete();

			if (pgRow != null)
				DeleteRowOfPGDisplaySets(pgRow);
		}

		/// <summary>
		/// 既に登録されたPGPageTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbPgPageFromDataSetByID(long id)
		{
			DataRow pgRow = m_dataSet.PGPagesTable.Rows.Find(id);
			if (pgRow != null)
				DeleteRowOfPGPages(pgRow);
		}

		/// <summary>
		/// PGsTableの削除(リレーションのあるGraphicsTable, FileResourcesTable, DbObjectsTableも削除する)
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfPGs(DataRow row)
		{
			// Same chain as DeleteRowOfIGs with PGsToGraphicsRelation as the first hop. A Graphics
			// parent, a DbObjects grandparent and at least one FileResources child are required,
			// and all are fetched before anything is deleted.
			DataRow graphicRow = row.GetParentRow(m_dataSet.PGsToGraphicsRelation);
			DataRow objectRow  = graphicRow.GetParentRow(m_dataSet.GraphicsToDbObjectsRelation);
			DataRow[] fileRows = objectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

			// 親子孫曾孫曾々孫関係をもつテーブルから行を削除する
			RemoveDbBackColorInfos((long)row["ID"]);
			DeleteRowOfGraphics(graphicRow);
			// Only fileRows[0] is passed on.
			DeleteRowOfFileResources(fileRows[0]);
			DeleteRowOfDbObjects(objectRow);

			row.Delete();		// Row削除
		}

		/// <summary>
		/// PGEpochTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfPGEpochs(DataRow row)
		{
			DataRow objectRow = row.GetParentRow(m_dataSet.PGEpochsToDbObjectsRelation);

			DeleteRowOfDbObjects(objectRow);

			row.Delete();
		}

		/// <summary>
		/// PGDisplaySetTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfPGDisplaySets(DataRow row)
		{
			DataRow objectRow = row.GetParentRow(m_dataSet.PGDisplaySetsToDbObjectsRelation);
			// The display set ID goes to RemoveDbBackColorInfos while the row is still readable,
			// before the row is deleted.
			RemoveDbBackColorInfos((long)row["ID"]);
			DeleteRowOfDbObjects(objectRow);		// 子テーブルの削除

			row.Delete();
		}

		/// <summary>
		/// PGPageTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfPGPages(DataRow row)
		{
			DataRow objectRow = row.GetParentRow(m_dataSet.PGPagesToDbObjectsRelation);

			DeleteRowOfDbObjects(objectRow);		// 子テーブルの削除

			row.Delete();
		}

		#endregion

		#region Text-ST

		/// <summary>
		/// 既に登録されたTextSTから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbTextSubtitleFromDataSetByID(long id)
		{
			// The TextST row and its DialogPresentationToTextST link row are both keyed by this
			// ID; the link goes first.
			DataRow subtitleRow = m_dataSet.TextSTsTable.Rows.Find(id);
			DataRow oldParentRow = m_dataSet.DialogPresentationToTextSTTable.Rows.Find(id);	// 親の検索(外部キー)
			if (oldParentRow != null)
				oldParentRow.Delete();

			if (subtitleRow != null)
				DeleteRowOfTextSTs(subtitleRow);
		}

		/// <summary>
		/// 既に登録されたDialogStyleTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbDialogStyleFromDataSetByID(long id)
		{
			DataRow dialogStyleRow = m_dataSet.DialogStylesTable.Rows.Find(id);
			// The RegionStyleToDialogStyle link row for this ID is deleted before the dialog
			// style.
			DataRow oldParentRow = m_dataSet.RegionStyleToDialogStyleTable.Rows.Find(id);	// 親の検索(外部キー)
			if (oldParentRow != null)
				oldParentRow.Delete();

			if (dialogStyleRow != null)
				DeleteRowOfDialogStyles(dialogStyleRow);
		}

		/// <summary>
		/// 既に登録されたRegionStyleTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbRegionStyleFromDataSetByID(long id)
		{
			DataRow regionStyleRow = m_dataSet.RegionStylesTable.Rows.Find(id);
			// The UserControlStyleToRegionStyle link row for this ID is deleted before the region
			// style.
			DataRow oldParentRow = m_dataSet.UserControlStyleToRegionStyleTable.Rows.Find(id);	// 親の検索(外部キー)
			if (oldParentRow != null)
				oldParentRow.Delete();

			if (regionStyleRow != null)
				DeleteRowOfRegionStyles(regionStyleRow);
		}

		/// <summary>
		/// 既に登録されたUserControlStyleTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbUserControlStyleFromDataSetByID(long id)
		{
			// User control styles have no link table handled here, so only the style row and its
			// references are removed.
			DataRow styleRow = m_dataSet.UserControlStylesTable.Rows.Find(id);
			if (styleRow != null)
				DeleteRowOfUserControlStyles(styleRow);
		}

		/// <summary>
		/// 既に登録されたDialogPresentationTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbDialogPresentationFromDataSetByID(long id)
		{
			DataRow presentationRow = m_dataSet.DialogPresentationsTable.Rows.Find(id);
			// The DialogRegionToDialogPresentation link row for this ID is deleted before the
			// presentation.
			DataRow oldParentRow = m_dataSet.DialogRegionToDialogPresentationTable.Rows.Find(id);	// 親の検索(外部キー)
			if (oldParentRow != null)
				oldParentRow.Delete();

			if (presentationRow != null)
				DeleteRowOfDialogPresentations(presentationRow);
		}

		/// <summary>
		/// 既に登録されたDialogRegionTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbDialogRegionFromDataSetByID(long id)
		{
			// Dialog regions and region subtitles below have no link table handled here.
			DataRow regionRow = m_dataSet.DialogRegionsTable.Rows.Find(id);
			if (regionRow != null)
				DeleteRowOfDialogRegions(regionRow);
		}

		/// <summary>
		/// 既に登録されたRegionSubtitleTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbRegionSubtitleFromDataSetByID(long id)
		{
			DataRow subtitleRow = m_dataSet.RegionSubtitlesTable.Rows.Find(id);
			if (subtitleRow != null)
				DeleteRowOfRegionSubtitles(subtitleRow);
		}

		/// <summary>
		/// 既に登録されたTextSTPalettesTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbTextStPaletteFromDataSetByID(long id)
		{
			// Palettes only lose their DbObjects parent besides the row itself.
			DataRow row = m_dataSet.TextSTPalettesTable.Rows.Find(id);
			if (row != null)
				DeleteRowOfTextSTPalettes(row);
		}

		/// <summary>
		/// TextSTsTableの削除(リレーションのあるGraphicsTable, FileResourcesTable, DbObjectsTableの削除)
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfTextSTs(DataRow row)
		{
			// Same Graphics, DbObjects and FileResources chain as IGs and PGs, so the same
			// preconditions hold: both parents present and at least one file resource child.
			DataRow graphicRow = row.GetParentRow(m_dataSet.TextSTsToGraphicsRelation);
			DataRow objectRow = graphicRow.GetParentRow(m_dataSet.GraphicsToDbObjectsRelation);
			DataRow[] fileRows = objectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

			// 親子孫曾孫曾々孫関係をもつテーブルから行を削除する
			RemoveDbBackColorInfos((long)row["ID"]);
			DeleteRowOfGraphics(graphicRow);
			DeleteRowOfFileResources(fileRows[0]);
			DeleteRowOfDbObjects(objectRow);
			
			row.Delete();		// カレントRow削除
		}
		
		/// <summary>
		/// DialogStylesTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfDialogStyles(DataRow row)
		{
			DataRow objectRow = row.GetParentRow(m_dataSet.DialogStylesToDbObjectsRelation);
			DeleteRowOfDbObjects(objectRow);

			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// RegionStylesTableの削除(リレーションのあるRegionInfosTable,
		/// TextBoxesTable, FontInfosTableの削除)
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfRegionStyles(DataRow row)
		{
			// The DbObjects parent is fetched before the referenced child rows are deleted.
			DataRow objectRow = row.GetParentRow(m_dataSet.RegionStylesToDbObjectsRelation);

			// 子テーブルの行削除
			if (row["RegionInfoID"] != DBNull.Value)
			{
				// Each of the three reference columns is optional: DBNull skips it, and an ID with
				// no matching row is also skipped.
				DataRow closeRow = m_dataSet.RegionInfosTable.Rows.Find(row["RegionInfoID"]);
				if (closeRow != null)
					DeleteRowOfRegionInfos(closeRow);
			}
			if (row["TextBoxID"] != DBNull.Value)
			{
				DataRow closeRow = m_dataSet.TextBoxesTable.Rows.Find(row["TextBoxID"]);
				if (closeRow != null)
					DeleteRowOfTextBoxes(closeRow);
			}
			if (row["FontInfoID"] != DBNull.Value)
			{
				DataRow closeRow = m_dataSet.FontInfosTable.Rows.Find(row["FontInfoID"]);
				if (closeRow != null)
					DeleteRowOfFontInfos(closeRow);
			}

			// The style's DbObjects parent and the style row are deleted only after its region
			// info, text box and font info rows.
			DeleteRowOfDbObjects(objectRow);		// 子孫テーブルの削除

			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// UserControlStylesTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfUserControlStyles(DataRow row)
		{
			// The DbObjects parent is fetched before the four referenced rows are touched.
			DataRow objectRow = row.GetParentRow(m_dataSet.UserControlStylesToDbObjectsRelation);

			// 子テーブルの行削除
			if (row["RegionRectID"] != DBNull.Value)
			{
				// Four optional references, handled like those in DeleteRowOfRegionStyles: a
				// DBNull reference or an ID with no row is skipped.
				DataRow closeRow = m_dataSet.RegionRectsTable.Rows.Find(row["RegionRectID"]);
				if (closeRow != null)
					DeleteRowOfRegionRects(closeRow);
			}
			if (row["FontSizeID"] != DBNull.Value)
			{
				DataRow closeRow = m_dataSet.FontSizesTable.Rows.Find(row["FontSizeID"]);
				if (closeRow != null)
					DeleteRowOfFontSizes(closeRow);
			}
			if (row["TextBoxRectID"] != DBNull.Value)
			{
				DataRow closeRow = m_dataSet.TextBoxRectsTable.Rows.Find(row["TextBoxRectID"]);
				if (closeRow != null)
					DeleteRowOfTextBoxRects(closeRow);
			}
			if (row["LineSpaceID"] != DBNull.Value)
			{
				DataRow closeRow = m_dataSet.LineSpacesTable.Rows.Find(row["LineSpaceID"]);
				if (closeRow != null)
					DeleteRowOfLineSpaces(closeRow);
			}

			DeleteRowOfDbObjects(objectRow);		// 子孫テーブルの削除

			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// DialogPresentationsTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfDialogPresentations(DataRow row)
		{
			DataRow objectRow = row.GetParentRow(m_dataSet.DialogPresentationsToDbObjectsRelation);

			// Dialog presentations also have back colour infos removed by their ID before the row
			// is deleted.
			RemoveDbBackColorInfos((long)row["ID"]);
			DeleteRowOfDbObjects(objectRow);		// 子孫テーブルの削除

			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// DialogRegionsTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfDialogRegions(DataRow row)
		{
			DataRow objectRow = row.GetParentRow(m_dataSet.DialogRegionsToDbObjectsRelation);

			DeleteRowOfDbObjects(objectRow);		// 子孫テーブルの削除

			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// RegionSubtitlesTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfRegionSubtitles(DataRow row)
		{
			DataRow objectRow = row.GetParentRow(m_dataSet.RegionSubtitlesToDbObjectsRelation);

			DeleteRowOfDbObjects(objectRow);		// 子孫テーブルの削除

			row.Delete();		// カレントRow削除
		}
		
		/// <summary>
		/// TextSTPalettesTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfTextSTPalettes(DataRow row)
		{
			DataRow objectRow = row.GetParentRow(m_dataSet.TextSTPalettesToDbObjectsRelation);

			DeleteRowOfDbObjects(objectRow);		// 子テーブルの削除

			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// RegionInfosTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfRegionInfos(DataRow row)
		{
			// The RectBases row referenced by RectBaseID is deleted first; a DBNull reference or a
			// missing row leaves only this row to delete.
			if (row["RectBaseID"] != DBNull.Value)
			{
				DataRow closeRow = m_dataSet.RectBasesTable.Rows.Find(row["RectBaseID"]);
				if (closeRow != null)
					DeleteRowOfRectBases(closeRow);
			}
			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// RectBasesTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfRectBases(DataRow row)
		{
			// Leaf tables such as RectBases, FontInfos, RegionRects, FontSizes, TextBoxRects and
			// LineSpaces have no further dependants handled here, so only the row is deleted.
			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// TextBoxesTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfTextBoxes(DataRow row)
		{
			// Text boxes reference RectBasesTable through RectBaseID just as region infos do, with
			// the same DBNull and missing-row handling.
			if (row["RectBaseID"] != DBNull.Value)
			{
				DataRow closeRow = m_dataSet.RectBasesTable.Rows.Find(row["RectBaseID"]);
				if (closeRow != null)
					DeleteRowOfRectBases(closeRow);
			}
			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// FontInfosTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfFontInfos(DataRow row)
		{
			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// RegionRectsTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfRegionRects(DataRow row)
		{
			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// FontSizesTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfFontSizes(DataRow row)
		{
			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// TextBoxRectsTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfTextBoxRects(DataRow row)
		{
			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// LineSpacesTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfLineSpaces(DataRow row)
		{
			row.Delete();		// カレントRow削除
		}

		#endregion

		#region StillImage
		/// <summary>
		/// 既に登録されたTiffsTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbTiffFromDataSetByID(long id)
		{
			// The still image entry points differ only in the table searched; the found row goes
			// to the matching DeleteRowOf method.
			DataRow row = m_dataSet.TiffsTable.Rows.Find(id);
			if (row != null)
				DeleteRowOfTiffs(row);
		}

		/// <summary>
		/// 既に登録されたPngsTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbPngFromDataSetByID(long id)
		{
			DataRow row = m_dataSet.PngsTable.Rows.Find(id);
			if (row != null)
				DeleteRowOfPngs(row);
		}
		
		/// <summary>
		/// 既に登録されたOdsesTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbOdsFromDataSetByID(long id)
		{
			DataRow row = m_dataSet.OdsesTable.Rows.Find(id);
			if (row != null)
				DeleteRowOfOdses(row);
		}
		
		/// <summary>
		/// StillImagesTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfStillImages(DataRow row)
		{
			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// TiffsTableの削除(リレーションのあるStillImagesTableの削除)
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfTiffs(DataRow row)
		{
			// Navigation runs from the Tiff row to its StillImages parent, then that row's
			// DbObjects parent, then the DbObjects row's FileResources children, all before any
			// deletion. Both parents and at least one file resource child must exist.
			DataRow imageRow = row.GetParentRow(m_dataSet.TiffsToStillImagesRelation);
			DataRow objectRow = imageRow.GetParentRow(m_dataSet.StillImagesToDbObjectsRelation);
			DataRow[] fileRows = objectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

			// 親子孫曾孫曾々孫関係をもつテーブルから行を削除する
			DeleteRowOfStillImages(imageRow);
			// Deletion order is still image, first file resource, DbObjects, then the Tiff row
			// itself.
			DeleteRowOfFileResources(fileRows[0]);
			DeleteRowOfDbObjects(objectRow);

			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// PngsTableの削除(リレーションのあるStillImagesTableの削除)
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfPngs(DataRow row)
		{
			// Identical to the Tiff case except for the first relation, PngsToStillImagesRelation.
			DataRow imageRow = row.GetParentRow(m_dataSet.PngsToStillImagesRelation);
			DataRow objectRow = imageRow.GetParentRow(m_dataSet.StillImagesToDbObjectsRelation);
			DataRow[] fileRows = objectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

			// 親子孫曾孫曾々孫関係をもつテーブルから行を削除する
			DeleteRowOfStillImages(imageRow);
			DeleteRowOfFileResources(fileRows[0]);
			DeleteRowOfDbObjects(objectRow);

			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// OdsesTableの削除(リレーションのあるStillImagesTableの削除)
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfOdses(DataRow row)
		{
			// Identical to the Tiff case except for the first relation,
			// OdsesToStillImagesRelation.
			DataRow imageRow = row.GetParentRow(m_dataSet.OdsesToStillImagesRelation);
			DataRow objectRow = imageRow.GetParentRow(m_dataSet.StillImagesToDbObjectsRelation);
			DataRow[] fileRows = objectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

			// 親子孫曾孫曾々孫関係をもつテーブルから行を削除する
			DeleteRowOfStillImages(imageRow);
			DeleteRowOfFileResources(fileRows[0]);
			DeleteRowOfDbObjects(objectRow);

			row.Delete();		// カレントRow削除
		}
		#endregion

		#region Sound

		/// <summary>
		/// 既に登録されたSoundsTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbSoundFromDataSetByID(long id)
		{
			DataRow row = m_dataSet.SoundsTable.Rows.Find(id);
			if (row != null)
				DeleteRowOfSounds(row);
		}

		/// <summary>
		/// 既に登録されたSoundsTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbWaveFromDataSetByID(long id)
		{
			// Waves are looked up in SoundsTable, so this runs the sound deletion under another
			// name.
			DeleteDbSoundFromDataSetByID(id);
			return ;
		}

		/// <summary>
		/// SoundsTableの削除(リレーションのあるSoundIDsTableの削除)
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfSounds(DataRow row)
		{
            // Sounds have two parents, a DbObjects row and a SoundIDs row, plus FileResources
            // children of the DbObjects row, all fetched before deletion. Both parents and one
            // file resource are required.
            DataRow objectRow = row.GetParentRow(m_dataSet.SoundsToDbObjectsRelation);
			DataRow soundIDRow = row.GetParentRow(m_dataSet.SoundsToSoundIDsRelation);
			DataRow[] fileRows = objectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

			// 親子孫曾孫曾々孫関係をもつテーブルから行を削除する
            DeleteRowOfSoundIDs(soundIDRow);
			// The SoundIDs row goes first, then the first file resource, the DbObjects row and
			// finally the sound.
			DeleteRowOfFileResources(fileRows[0]);
            DeleteRowOfDbObjects(objectRow);

			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// SoundIDsTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfSoundIDs(DataRow row)
		{
			row.Delete();		// カレントRow削除
		}
		#endregion

		#region Font

		/// <summary>
		/// 既に登録されたFontsTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbFontFromDataSetByID(long id)
		{
			// A found font goes to DeleteRowOfFonts; an unknown ID does nothing.
			DataRow row = m_dataSet.FontsTable.Rows.Find(id);
			if (row != null)
				DeleteRowOfFonts(row);
		}

		/// <summary>
		/// FontsTableの削除(リレーションのあるFileResourceTableの削除)
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfFonts(DataRow row)
		{
            // Fonts follow the sound pattern with a FontFileNameIDs parent in place of SoundIDs,
            // so a missing parent or an empty file resource list fails the same way.
            DataRow objectRow = row.GetParentRow(m_dataSet.FontsToDbObjectsRelation);
			DataRow fileRow = row.GetParentRow(m_dataSet.FontsToFontFileNameIDsRelation);
			DataRow[] fileRows = objectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

			// 親子孫曾孫曾々孫関係をもつテーブルから行を削除する
            DeleteRowOfFontFileNameIDs(fileRow);
			DeleteRowOfFileResources(fileRows[0]);
            DeleteRowOfDbObjects(objectRow);

			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// FontFileNameIDsTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfFontFileNameIDs(DataRow row)
		{
			row.Delete();		// カレントRow削除
		}

		#endregion

		#region Folder

        /// <summary>
        /// 既に登録されたFoldersTableから指定したIDの行を見つけて削除する
        /// </summary>
        /// <param name="id">検索するID</param>
        protected void DeleteDbFolderFromDataSetByID(long id)
        {
            // Folders only lose their DbObjects parent besides the row itself.
            DataRow row = m_dataSet.FoldersTable.Rows.Find(id);
            if (row != null)
                DeleteRowOfFolders(row);
        }

		/// <summary>
		/// FoldersTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfFolders(DataRow row)
		{
            DataRow objectRow = row.GetParentRow(m_dataSet.FoldersToDbObjectsRelation);

			DeleteRowOfDbObjects(objectRow);		// 子テーブルの削除

			row.Delete();		// カレントRow削除
		}
		#endregion

		#region PlayList

		/// <summary>
		/// 既に登録されたPlayListsTableから指定したIDの行を見つけて削除する
		/// </summary>
		/// <param name="id">検索するID</param>
		protected void DeleteDbPlayListFromDataSetByID(long id)
		{
			// The ID used for the lookup is passed along so the link tables below are searched
			// with the same value.
			DataRow row = m_dataSet.PlayListsTable.Rows.Find(id);
			if (row != null)
				DeleteRowOfPlayLists(row, id);
		}

		/// <summary>
		/// PlayListsTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		/// <param name="id">削除する行のID</param>
		protected void DeleteRowOfPlayLists(DataRow row, long id)
		{
			// Both related rows are fetched before any deletion. The BDID row is found through
			// SearchUniqueIDRowByID using the playlist's ID column; for a row obtained by
			// Find(id), that column holds the same value as id.
			DataRow 
				bdIDRow   = SearchUniqueIDRowByID(m_dataSet.PlayListBDIDsTable, row["ID"]),
				objectRow = row.GetParentRow(m_dataSet.PlayListsToDbObjectsRelation);

			// Three link tables, PlayItemToPlayList, PlmarkToPlayList and SubPathToPlayList, are
			// each searched by this playlist ID, and each found row is deleted.
			DataRow oldParentRow = m_dataSet.PlayItemToPlayListTable.Rows.Find(id);	// 親の検索(外部キー)
			if (oldParentRow != null)
				oldParentRow.Delete();

			oldParentRow = m_dataSet.PlmarkToPlayListTable.Rows.Find(id);	// 親の検索(外部キー)
			if (oldParentRow != null)
				oldParentRow.Delete();

			oldParentRow = m_dataSet.SubPathToPlayListTable.Rows.Find(id);	// 親の検索(外部キー)
			if (oldParentRow != null)
				oldParentRow.Delete();

			// UoMaskTableID is unboxed straight to long, so the column must hold an Int64 and must
			// not be DBNull. The mask table is removed through its own lookup, which does nothing
			// for an unknown ID.
			DeleteDbUoMaskTableFromDataSetByID((long)row["UoMaskTableID"]);
			// Then the BDID row and the DbObjects parent are deleted, with the playlist row last.
			DeleteRowOfPlayListBDIDs( bdIDRow);		// 子テーブルの削除
			DeleteRowOfDbObjects( objectRow);		// 子孫テーブルの削除

			row.Delete();		// カレントRow削除
		}

        /// <summary>
		/// 既に登録されたUoMasktablesTableから指定したIDの行を見つけて削除する
        /// </summary>
        /// <param name="id">検索するID</param>
        protected void DeleteDbUoMaskTableFromDataSetByID(long id)
        {
			DataRow row = m_dataSet.UoMaskTablesTable.Rows.Find(id);
			if (row != null)
				DeleteRowOfUoMasktables(row);
		}

        /// <summary>
		/// UoMasktablesTableの削除
        /// </summary>
        /// <param name="row">削除する行</param>
		protected void DeleteRowOfUoMasktables(DataRow row)
        {
            // Mask tables lose their DbObjects parent and then themselves, with no further
            // dependants handled here.
            DataRow objectRow = row.GetParentRow(m_dataSet.UoMaskTablesToDbObjectsRelation);

            DeleteRowOfDbObjects(objectRow);		// 子テーブルの削除

            row.Delete();		// カレントRow削除
        }
        #endregion

		#region .. 多重の階層をもつのMetadataBlock削除

		/// <summary>
        /// 既に登録されたPiPMetadataHeadersTableから指定したIDの行を見つけて削除する
		/// 接続済みのプレイリストを指していた場合、子テーブルを削除しない
		/// </summary>
		/// <param name="id">検索するID</param>
        protected void DeleteDbPiPMetadataBlockFromDataSetByID(long id)
        {
			// ※プレイリストファイルを1つ読み込んだ際に、接続したプレイリストが複数存在しても対応する
			bool delFlg = false;

			// IDを検索条件にしているが、IDはUNIKキーではないので複数の行がヒットする可能性があるため、SelectRowの値で処理
            System.Collections.ArrayList rows = SelectDataRows(m_dataSet.PiPMetadataHeaderTable, "ID", id);
			// Only the first matching header deletes its DbObjects parent (delFlg false), and
			// later headers with the same ID pass true and keep it. For three headers with ID 5,
			// the first deletes DbObjects, data children and header, while the second and third
			// delete data children and header only. An empty result deletes nothing.
			foreach (DataRow row in rows)
			{
                DeleteRowOfPiPMetadataBlocks(row, delFlg);

				// 先頭行のみ子テーブルを削除する。2行目からは子テーブルは削除しない
				delFlg = true;
			}
		}
		/// <summary>
		/// 既に登録されたPiPMetadataHeadersTableから指定したIDの行を見つけて削除する
		/// 接続済みのプレイリストを指していた場合、子テーブルを削除する
		/// </summary>
		/// <param name="id">検索するID</param>
        protected void CleanupDbPiPMetadataBlockFromDataSetByID(long id)
		{
			// ※プレイリストファイルを1つ読み込んだ際に、接続したプレイリストが複数存在しても対応する

			// IDを検索条件にしているが、IDはUNIKキーではないので複数の行がヒットする可能性があるため、SelectRowの値で処理
            System.Collections.ArrayList rows = SelectDataRows(m_dataSet.PiPMetadataHeaderTable, "ID", id);
			// Unlike DeleteDbPiPMetadataBlockFromDataSetByID, every matching header is passed
			// true, so no DbObjects row is deleted; only the data children and the header rows go.
			foreach (DataRow row in rows)
			{
                DeleteRowOfPiPMetadataBlocks(row, true);
			}
        }

		/// <summary>
		/// PiPMetadataHeadersTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		/// <param name="delFlg">trueの場合DbObjectsTableを削除しない</param>
        protected void DeleteRowOfPiPMetadataBlocks(DataRow row, bool delFlg)
        {
            // delFlg true skips the DbObjects parent; the metadata data children and the header
            // are deleted in both cases.
            if (!delFlg)
            {
                DataRow objectRow = row.GetParentRow(m_dataSet.PiPMetadataHeaderToDbObjectsRelation);
                DeleteRowOfDbObjects(objectRow);
            }

            // Children are fetched before the header is deleted, and each is deleted in turn; with
            // no children the loop does nothing.
            DataRow[] dataRows = row.GetChildRows(m_dataSet.PiPMetadataDataToMetadataHeaderRelation);
            foreach(DataRow dataRow in dataRows)
            {
                DeleteRowOfPiPMetadataDatas(dataRow);       // 子テーブルの削除
            }

            row.Delete();		// カレントRow削除
        }

        /// <summary>
        /// PiPMetadataDatasTableの削除
        /// </summary>
        /// <param name="row">削除する行</param>
        protected void DeleteRowOfPiPMetadataDatas(DataRow row)
        {
            row.Delete();		// カレントRow削除
        }
        #endregion

        #region SkInfo方針

		///<summary>
		/// Database上のSkInfo全部削除する機能。<br></br>
		/// </summary>
		///<return>
		/// <para>なし</para>
		///</return>
		protected void DeleteDbSkInfo()
        {
			// Select() with no filter returns an array of the current rows, so deleting inside the
			// loop does not alter the sequence being enumerated. Rows already in the Deleted state
			// when reached are skipped.
			foreach( DataRow row in m_dataSet.SkInfoTable.Select())
			{
					if( row.RowState != DataRowState.Deleted )
					{
						DeleteRowOfSkInfo(row);
					}
			}	

		}
        #endregion

		#region DataRowを削除する機能群

        #region SkInfoTable

		///<summary>
		/// SkInfoTableのデータレコードの削除<br></br>
		/// Database上のSkInfo全部削除する機能の呼び出し。<br></br>
		///子階層は削除して行く<br></br>
		///</summary>
		///<param name="row">SkInfoTableのデータテーブルの行を渡す</param>
		///<return>
		/// <para>なし</para>
		///</return>
        protected void DeleteRowOfSkInfo ( DataRow row )
        {
			// Deletion is depth-first down SkInfo, Skb, Segment, Variant and MultiAngle. Each
			// level deletes all its children before itself, so a parent is never marked Deleted
			// while a child below it in these relations is still undeleted.
			DataRow[] childRows = row.GetChildRows(m_dataSet.SKBToSkInfoRelation);
			foreach(DataRow childRow in childRows)
			{
				DeleteRowOfSkb(childRow);
			}
			row.Delete();

        }
		#endregion

		#region SkbTable

		///<summary>
		/// SkbTableのデータレコードの削除<br></br>
		/// Database上のSkInfo全部削除する機能の呼び出し。<br></br>
		///子階層は削除して行く<br></br>
		///</summary>
		///<param name="row">SkbTableのデータテーブルの行を渡す</param>
		///<return>
		/// <para>なし</para>
		///</return>
        protected void DeleteRowOfSkb ( DataRow row )
        {

			// Segments of this Skb, each with its own Variant and MultiAngle subtree, go before
			// the Skb.
			DataRow[] childRows = row.GetChildRows(m_dataSet.SegmentToSKBRelation);
			foreach(DataRow childRow in childRows)
			{
				DeleteRowOfSegment(childRow);
			}

			row.Delete();

        }
		#endregion
        #region SegmentTable

		///<summary>
		/// SegmentTableのデータレコードの削除<br></br>
		/// Database上のSkInfo全部削除する機能の呼び出し。<br></br>
		///子階層は削除して行く<br></br>
		///</summary>
		///<param name="row">SegmentTableのデータテーブルの行を渡す</param>
		///<return>
		/// <para>なし</para>
		///</return>
        protected void DeleteRowOfSegment ( DataRow row )
        {

			DataRow[] childRows = row.GetChildRows(m_dataSet.VariantToSegmentRelation);
			foreach(DataRow childRow in childRows)
			{
				DeleteRowOfVariant(childRow);
			}

			row.Delete();

        }
		#endregion

        #region VariantTable

		///<summary>
		/// VariantTableのデータレコードの削除<br></br>
		/// Database上のSkInfo全部削除する機能の呼び出し。<br></br>
		///子階層は削除して行く<br></br>
		///</summary>
		///<param name="row">VariantTableのデータテーブルの行を渡す</param>
		///<return>
		/// <para>なし</para>
		///</return>
        protected void DeleteRowOfVariant ( DataRow row )
        {
			DataRow[] childRows = row.GetChildRows(m_dataSet.MultiAngleToVariantRelation);
			foreach(DataRow childRow in childRows)
			{
				DeleteRowOfMultiAngle(childRow);
			}

			row.Delete();

        }
		#endregion

        #region MultiAngleTable

		///<summary>
		/// MultiAngleTableのデータレコードの削除<br></br>
		/// Database上のSkInfo全部削除する機能の呼び出し。<br></br>
		///</summary>
		///<param name="row">MultiAngleTableのデータテーブルの行を渡す</param>
		///<return>
		/// <para>なし</para>
		///</return>
        protected void DeleteRowOfMultiAngle ( DataRow row )
        {
			// MultiAngle is the bottom of the SkInfo tree and has no children handled here.
			row.Delete();
        }
		#endregion
		#endregion
		#region Db_PlayItem
        /// <summary>
        /// 既に登録されたPlaylistMarkTableから指定したIDの行を見つけて削除する
        /// </summary>
        /// <param name="id">検索するID</param>
        protected void DeleteDbPlMarkFromDataSetByID(long id)
        {
            DataRow row = m_dataSet.PlMarksTable.Rows.Find(id);
            if (row != null)
                DeleteRowOfPlMarks(row);
        }

        /// <summary>
        /// PlMarksTableの削除
        /// </summary>
        /// <param name="row">削除する行</param>
        protected void DeleteRowOfPlMarks(DataRow row)
        {
            DataRow objectRow = row.GetParentRow(m_dataSet.PlMarksToDbObjectsRelation);

            DeleteRowOfDbObjects(objectRow);		// 子テーブルの削除

            row.Delete();		// カレントRow削除
        }

        /// <summary>
        /// 既に登録されたPlItemsTableから指定したIDの行を見つけて削除する
        /// </summary>
        /// <param name="id">検索するID</param>
        protected void DeleteDbPlayItemFromDataSetByID(long id)
        {
            // A found play item is removed with its mask table, multi-angle block, streams and
            // DbObjects parent.
            System.Data.DataRow row = m_dataSet.PlayItemsTable.Rows.Find(id);
            if (row != null)
            {
                DeleteRowOfPlayItems(row);
            }
        }

		/// <summary>
		/// PlayItemTableのデータレコードの削除<br></br>
		///子階層は削除して行く<br></br>
		///</summary>
		///<param name="row">PlayItemTableのデータテーブルの行を渡す</param>
		///<return>
		/// <para>なし</para>
		///</return>
		protected void DeleteRowOfPlayItems(System.Data.DataRow row)
        {
            // The DbObjects parent is fetched first; the play item row itself is deleted only
            // after all its dependants.
            System.Data.DataRow objectRow = row.GetParentRow(m_dataSet.PlayItemsToDbObjectsRelation);

            // 子テーブル削除
            DeleteDbUoMaskTableFromDataSetByID((long)row["UoMaskTableID"]);
			// The multi-angle block is looked up by the play item's own ID, so
			// MultiAngleBlocksTable shares that key; with no block nothing happens.
			DeleteDbMultiAngleBlockFromDataSetByID((long)row["ID"]);
			// Stream rows are children of the play item row, so the row is passed in while still
			// undeleted.
			DeleteRowOfStnTables(row);
			DeleteRowOfDbObjects(objectRow);		// 子孫テーブルの削除

			row.Delete();		// カレントRow削除
		}

		/// <summary>
		/// Looks up MultiAngleBlocksTable by primary key and deletes the block with its angles; an
		/// unknown ID is a no-op.
		/// </summary>
		protected void DeleteDbMultiAngleBlockFromDataSetByID(long id)
		{
            System.Data.DataRow row = m_dataSet.MultiAngleBlocksTable.Rows.Find(id);
            if (row != null)
			{
                DeleteRowOfMultiAngleBlocks(row);
			}
		}
        
		/// <summary>
		/// MultiAngleBlocksTableの削除
		/// </summary>
		/// <param name="row">削除する行</param>
		protected void DeleteRowOfMultiAngleBlocks(DataRow row)
		{
            // Each child is an angle link row. The AnglesTable row named by its AngleID is deleted
            // first, then the link row, then the block; AngleID is unboxed to long and must not be
            // DBNull.
            DataRow[] dataRows = row.GetChildRows(m_dataSet.AnglesToOwnerMultiAngleBlockRelation);
            foreach(DataRow dataRow in dataRows)
			{
			    DeleteDbAngleFromDataSetByAngleID((long)dataRow["AngleID"]);
                dataRow.Delete();
            }
            row.Delete();		// カレントRow削除
		}
        
		/// <summary>
		/// Deletes the AnglesTable row with this key if present; an unknown ID does nothing.
		/// </summary>
		protected void DeleteDbAngleFromDataSetByAngleID(long angleID)
		{
            System.Data.DataRow row = m_dataSet.AnglesTable.Rows.Find(angleID);
            if (row != null)
			{
                DeleteRowOfAngles(row);
			}
		}
        
        /// <summary>
		/// AnglesTableの削除
        /// </summary>
        /// <param name="row">削除する行</param>
		protected void DeleteRowOfAngles(DataRow row)
		{
            row.Delete();		// カレントRow削除
		}
        
		///<summary>
		/// ストリームテーブルの削除<br></br>
		///<note>
		///PlayItemの子階層に所属するストリームを直接リレーションから削除して行く<br></br>
		///</note>
		///</summary>
		///<param name="row">PlayItemTableのデータテーブルの行を渡す</param>
		///<return>
		/// <para>なし</para>
		///</return>
		protected void DeleteRowOfStnTables(DataRow row)
		{
				// ストリーム削除
			DataRow[] STRows;
			// Video, primary audio, PG/text subtitle and IG streams have no sub-rows handled here
			// and are deleted directly. GetChildRows returns an array, so the loops delete from a
			// list that the deletions do not change.
			STRows = row.GetChildRows(m_dataSet.PlayItemsToLoopVideoStreamRelation);
			foreach (DataRow STRow in STRows)
			{
                STRow.Delete();
            }
			STRows = 
                            row.GetChildRows(m_dataSet.PlayItemsToLoopPrimaryAudioStreamRelation);
			foreach (DataRow STRow in STRows)
			{
                STRow.Delete();
			}

			STRows = 
                            row.GetChildRows(m_dataSet.PlayItemsToLoopPgTextStStreamRelation);
			foreach (DataRow STRow in STRows)
			{
                STRow.Delete();
			}

			STRows = 
                            row.GetChildRows(m_dataSet.PlayItemsToLoopIgStreamRelation);
			foreach (DataRow STRow in STRows)
			{
                STRow.Delete();
			}

			STRows = 
                            row.GetChildRows(m_dataSet.PlayItemsToLoopSecondaryAudioStreamRelation);
			// Each secondary audio stream first loses its CombSecAudioPriAudio combination rows,
			// then is deleted.
			foreach (DataRow STRow in STRows)
			{
				DataRow[] subSTRows;
				subSTRows = 
                                    STRow.GetChildRows(m_dataSet.CombSecAudioPriAudioToSecAudioRelation);
				foreach (DataRow subSTRow in subSTRows)
				{
					subSTRow.Delete();
				}
                STRow.Delete();
			}

			STRows = 
                            row.GetChildRows(m_dataSet.PlayItemsToLoopSecondaryVideoStreamRelation);
			// Each secondary video stream first loses its PiP combination rows for secondary audio
			// and for PG/text subtitles, then is deleted. The play item row itself is not deleted
			// here; DeleteRowOfPlayItems does that after this returns.
			foreach (DataRow STRow in STRows)
			{
				DataRow[] subSTRows;

				// PiP時：音声ストリーム(２次映像 / ２次音声 / ２次音声)
				//		   副映像ストリーム(２次映像 / 第１ＰＧ・テキスト副映像ストリーム)
				//         サブ映像ストリーム削除
				subSTRows = 
                                    STRow.GetChildRows(m_dataSet.CombSecVideoSecAudioForPiPToSecVideoRelation);
				foreach (DataRow subSTRow in subSTRows)
				{
					subSTRow.Delete();
				}
				subSTRows = 
                                    STRow.GetChildRows(m_dataSet.CombSecVideoPgTextStForPiPToSecVideoRelation);
				foreach (DataRow subSTRow in subSTRows)
				{
					subSTRow.Delete();
				}
                STRow.Delete();
			}

	}
        #endregion

		#region Db_SubPath

        /// <summary>
        /// Finds a sub path by primary key and removes it with its sub play items; an unknown ID is
        /// a no-op.
        /// </summary>
        protected void DeleteDbSubPathFromDataSetByID(long id)
        {
            System.Data.DataRow row = m_dataSet.SubPathsTable.Rows.Find(id);
            if (row != null)
            {
                DeleteRowOfSubPaths(row);
            }
        }

        protected void DeleteRowOfSubPaths(System.Data.DataRow row)
        {
            System.Data.DataRow objectRow = row.GetParentRow(m_dataSet.SubPathsToDbObjectsRelation);
            // Sub play item children are collected before anything is deleted. The DbObjects
            // parent goes first, then each sub play item, then the sub path.
            System.Data.DataRow[] subPlayItemsRow = row.GetChildRows(m_dataSet.SubPlayItemsToOwnerSubPathRelation);
            
			DeleteRowOfDbObjects(objectRow);
            foreach (System.Data.DataRow subPlayItemRow in subPlayItemsRow)
            {
                subPlayItemRow.Delete();
            }
            row.Delete();
        }
		#endregion
		
		#endregion
	}
}
