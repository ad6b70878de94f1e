/*
 * Copies in-memory button, presentation-graphics and text-subtitle definitions into the tables of
 * m_dataSet, as one part of DataSetAccessor. Each outer Set…ToDataSet method first writes the
 * shared data through SetDbDataObjectBaseToDataSet and then calls a Core method. The Core method
 * finds the row by the object's ID, creates it when absent, fills it through an UpdateRowOf…
 * method, and adds it to the table only if it is still detached. Nested values such as button
 * states, region info, rectangles, text boxes and font data live in their own tables under
 * generated keys. The owner row's key column is read, passed by ref to a Set… helper that updates
 * or creates the nested row, and the possibly new key is written back. Child ID lists go through
 * UpdateRowOfChildList, and back colours through SetDbBackColorInfoToDataSetCore or
 * RemoveDbBackColorInfos.
 */
using System;
using System.Data;
using System.Collections;

using QuareTor.Common;

namespace QuareTor.Database.DataSet
{
	/// <summary>
	/// データセットに値をセットするクラスです
	/// </summary>
	public partial class DataSetAccessor
	{
		/// <summary>
		/// IGボタンをデータセットにセットする
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="dbButton">ボタンレジストリ</param>
		protected void UpdateRowOfIGButtons(DataRow row, DbButton dbButton)
		{
			// The cast to object gives the conditional a common type with DBNull.Value, so the
			// column holds the button ID when the flag is set and DBNull otherwise.
			row["ButtonID"] = dbButton.IsButtonIdFlg() ? (object) dbButton.GetButtonId() : DBNull.Value;
			row["ButtonNumericSelectValue"] = dbButton.GetButtonNumericSelectValue();
			row["AutoActionFlag"] = dbButton.GetAutoActionFlag();
			row["ButtonHorizontalPos"] = dbButton.GetButtonHorizontalPos();
			row["ButtonVerticalPos"] = dbButton.GetButtonVerticalPos();
			// Each of the four direction links and the navigation command list stores the value
			// from ConvertFromIDRef when its flag is set, and DBNull when it is not.
			row["UpperButtonIDRef"] = dbButton.IsUpperButtonIdRefFlg() ? ConvertFromIDRef(dbButton.GetUpperButtonIdRef()) : DBNull.Value;
			row["LowerButtonIDRef"] = dbButton.IsLowerButtonIdRefFlg() ? ConvertFromIDRef(dbButton.GetLowerButtonIdRef()) : DBNull.Value;
			row["LeftButtonIDRef"] = dbButton.IsLeftButtonIdRefFlg() ? ConvertFromIDRef(dbButton.GetLeftButtonIdRef()) : DBNull.Value;
			row["RightButtonIDRef"] = dbButton.IsRightButtonIdRefFlg() ? ConvertFromIDRef(dbButton.GetRightButtonIdRef()) : DBNull.Value;
			row["NaviCmdListIDRef"] = dbButton.IsNaviCmdListIdRefFlg() ? ConvertFromIDRef(dbButton.GetNaviCmdListIdRef()) : DBNull.Value; 

			// Each of the three state infos uses the same round trip: read the key now in the
			// button row, let SetButtonStateInfo update, create or delete the state row, then
			// store the resulting key or DBNull.
			long buttonStateInfoId = 
				ConvertToID(row["NormalStateInfoID"]);
			// The button's own ID is passed so that every ObjectDatas row written for this state
			// carries it in its ID column.
			SetButtonStateInfo(dbButton.GetNormalStateInfo(), ref buttonStateInfoId, dbButton.GetId());
			// The null check comes after the call because SetButtonStateInfo deletes an existing
			// state row when the state is null, and the button row must not keep that row's key.
			if (dbButton.GetNormalStateInfo() != null)
				row["NormalStateInfoID"] = buttonStateInfoId;
			else
				row["NormalStateInfoID"] = DBNull.Value;

			// Same round trip for the selected state; buttonStateInfoId is reused and reloaded
			// from this row's own column.
			buttonStateInfoId = 
				ConvertToID(row["SelectedStateInfoID"]);
			SetButtonStateInfo(dbButton.GetSelectedStateInfo(), ref buttonStateInfoId, dbButton.GetId());
			if (dbButton.GetSelectedStateInfo() != null)
				row["SelectedStateInfoID"] = buttonStateInfoId;
			else
				row["SelectedStateInfoID"] = DBNull.Value;

			// Same round trip for the activated state.
			buttonStateInfoId = 
				ConvertToID(row["ActivatedStateInfoID"]);
			SetButtonStateInfo(dbButton.GetActivatedStateInfo(), ref buttonStateInfoId, dbButton.GetId());
			if (dbButton.GetActivatedStateInfo() != null)
				row["ActivatedStateInfoID"] = buttonStateInfoId;
			else
				row["ActivatedStateInfoID"] = DBNull.Value;

			// The owner is written last, after all nested state rows have been stored.
			row["OwnerID"] = dbButton.GetParentObjectId();
		}

		/// <summary>
		/// ボタンの状態情報をデータセットにセットする
		/// </summary>
		/// <param name="buttonStateInfo">ボタンの状態情報</param>
		/// <param name="buttonStateInfoID">ボタンの状態情報ID</param>
		protected void SetButtonStateInfo(DbButton.ButtonStateInfo buttonStateInfo, ref long buttonStateInfoID, long id)
		{
			// Keeps one ButtonStateInfos row and its ordered ObjectData links in step with
			// buttonStateInfo. A found or newly created row is updated in place, and a null state
			// deletes the row together with its links and ObjectDatas rows. On creation the new
			// key is returned through buttonStateInfoID.
			DataTable table = m_dataSet.ButtonStateInfosTable;
			DataRow row = table.Rows.Find(buttonStateInfoID);
			// A missing state with no stored row leaves nothing to update or delete, so the call
			// ends without touching any table.
			if (row == null && buttonStateInfo == null)
				return;

			// A row is created only when buttonStateInfo is non-null, because the case where both
			// are missing has already returned.
			if (row == null)
			{
				row = table.NewRow();
				// The key is read from the new row right after NewRow, so the key column must
				// produce its value at row creation (as an auto-increment column does); otherwise
				// the cast throws.
				buttonStateInfoID = (long) row["ButtonStateInfoID"];
				// The row is added before the link rows are built, so their ButtonStateInfoID
				// values refer to a row that is already in the table.
				table.Rows.Add(row);
			}
			// Sound reference and repeat flag are written only for a present state; a null state
			// reaches the deletion branch below.
			if (buttonStateInfo != null)
			{
				row["SoundIDRef"] = buttonStateInfo.IsSoundIdRefFlg() ? (object) buttonStateInfo.GetSoundIdRef() : DBNull.Value;
				row["RepeatFlag"] = buttonStateInfo.GetRepeatFlag();
			}

			// The existing links for this state are taken through the relation and later reused by
			// their position in this array.
			DataRow[] objectDataRows = row.GetChildRows(m_dataSet.ObjectDataToOwnerButtonStateInfoRelation);
			// A null state, or one with an empty ObjectData ID list, clears every existing link
			// and the ObjectDatas row each link points to.
			if (buttonStateInfo == null || buttonStateInfo.GetObjectDataIdList().Count == 0)
			{
				// ObjectDatas rows are looked up by the link's ObjectDataID and deleted first,
				// while the link rows can still be read.
				foreach(DataRow objectDataToButtonStateInfoRow in objectDataRows)
				{
					DataRow objectDataRow = m_dataSet.ObjectDatasTable.Rows.Find(objectDataToButtonStateInfoRow["ObjectDataID"]);
					if (objectDataRow != null)
						objectDataRow.Delete();
				}
				// DeleteRows receives the link rows only after their ObjectDataID values have been
				// used above.
				DeleteRows(objectDataRows);
				// With an empty list the state row stays, keeping its sound and repeat values;
				// only a null state removes the row itself.
				if (buttonStateInfo == null)
					row.Delete();
				return;

			}
			// Links are reused by position. For example, 3 existing links and a new list of 2 IDs
			// rewrite links 0 and 1 with Order 0 and 1, and the cleanup loop deletes link 2 and
			// its ObjectDatas row. With 1 existing link and 3 IDs, link 0 is reused and indexes 1
			// and 2 get new ObjectDatas and link rows.
			int existRows = objectDataRows.Length;
			ArrayList objectDataList = buttonStateInfo.GetObjectDataIdList();
			for (int index = 0; index < objectDataList.Count; index++)
			{
				DataRow objectDataToButtonStateInfoRow = null;
				DataRow objectDataRow = null;
				// Only indexes below the old link count have a link and ObjectDatas row to reuse.
				if (index < existRows)
				{
					objectDataToButtonStateInfoRow = objectDataRows[index];
					objectDataRow = m_dataSet.ObjectDatasTable.Rows.Find(objectDataToButtonStateInfoRow["ObjectDataID"]);
				}
				// A new ObjectDatas row is used past the old link count, and also when a reused
				// link points to no ObjectDatas row; the reused link is then re-pointed below.
				if (objectDataRow == null)
				{
					objectDataRow = m_dataSet.ObjectDatasTable.NewRow();
					// The row is added before its ObjectDataID is copied into the link, so the key
					// the link receives is the one the row holds in the table.
					m_dataSet.ObjectDatasTable.Rows.Add(objectDataRow);
				}
				// Each ObjectDatas row holds one list entry and the owning button's ID.
				objectDataRow["ObjectDataIDRef"] = objectDataList[index];
				objectDataRow["ID"] = id;

				// A link row is new only past the old link count; it stays detached until the
				// values below are set.
				if (objectDataToButtonStateInfoRow == null)
					objectDataToButtonStateInfoRow = m_dataSet.ObjectDataToButtonStateInfoTable.NewRow();
				// The link is always re-pointed, because the ObjectDatas row may have been
				// replaced with a new one above.
				objectDataToButtonStateInfoRow["ObjectDataID"] = objectDataRow["ObjectDataID"];
				objectDataToButtonStateInfoRow["ButtonStateInfoID"] = row["ButtonStateInfoID"];
				// Order records the list index, so the list's order survives even though reuse
				// follows the array position.
				objectDataToButtonStateInfoRow["Order"] = index;
				// Only new link rows are detached; reused ones are already in the table.
				if (objectDataToButtonStateInfoRow.RowState == DataRowState.Detached)
					m_dataSet.ObjectDataToButtonStateInfoTable.Rows.Add(objectDataToButtonStateInfoRow);
			}

			// Cleans up the original links beyond the length of the new list, along with their
			// ObjectDatas rows.
			for (int index = objectDataList.Count; index < existRows; index++)
			{
				DataRow objectDataToButtonStateInfoRow = objectDataRows[index];
				// Links already marked Deleted are skipped, because reading a column of a deleted
				// row's current version throws.
				if (objectDataToButtonStateInfoRow.RowState != DataRowState.Deleted)
				{
					DataRow objectDataRow = m_dataSet.ObjectDatasTable.Rows.Find(objectDataToButtonStateInfoRow["ObjectDataID"]);
					if (objectDataRow != null)
						objectDataRow.Delete();
					objectDataToButtonStateInfoRow.Delete();
				}
			}
		}
		#region PG
		/// <summary>
		/// PGのデータをデータセットにセットする
		/// </summary>
		/// <param name="dbPG">PGデータベースレジストリ</param>
		protected void SetDbPresentationGraphicsToDataSet(DbPresentationGraphics dbPG)
		{
			// A PG is written in four steps: shared object data, file resource, graphics base,
			// then the PG row itself; the text subtitle path uses the same order.
			SetDbDataObjectBaseToDataSet(dbPG);
			SetFileResource(dbPG);
			SetGraphicsBaseToDataSet(dbPG);
			SetDbPresentationGraphicsToDataSetCore(dbPG);
		}

		/// <summary>
		/// エポック定義のデータをデータセットにセットする
		/// </summary>
		/// <param name="pgEpoch">エポック定義データベースレジストリ</param>
		protected void SetDbPgEpochToDataSet(DbPgEpoch pgEpoch)
		{
			// Epochs have no file or graphics part, so only the shared object data and the epoch
			// row are written.
			SetDbDataObjectBaseToDataSet(pgEpoch);
			SetDbPgEpochToDataSetCore(pgEpoch);
		}

		/// <summary>
		/// 画面構成定義のデータをデータセットにセットする
		/// </summary>
		/// <param name="pgDisplaySet">画面構成定義データベースレジストリ</param>
		protected void SetDbPgDisplaySetToDataSet(DbPgDisplaySet pgDisplaySet)
		{
			// Display sets are written the same way, with shared data first and then the
			// display-set row.
			SetDbDataObjectBaseToDataSet(pgDisplaySet);
			SetDbPgDisplaySetToDataSetCore(pgDisplaySet);
		}

		/// <summary>
		/// ページ定義のデータをデータセットにセットする
		/// </summary>
		/// <param name="pgPage">ページ定義データベースレジストリ</param>
		protected void SetDbPgPageToDataSet(DbPgPage pgPage)
		{
			// Pages are written the same way, with shared data first and then the page row.
			SetDbDataObjectBaseToDataSet(pgPage);
			SetDbPgPageToDataSetCore(pgPage);
		}

		/// <summary>
		/// PGのデータをデータセットにセットする
		/// </summary>
		/// <param name="dbPG">PGデータベースレジストリ</param>
		protected void SetDbPresentationGraphicsToDataSetCore(DbPresentationGraphics dbPG)
		{
			// Upsert keyed by the object ID: Find returns the existing row, or a new detached row
			// is prepared for this ID.
			DataTable table = m_dataSet.PGsTable;
			DataRow row = table.Rows.Find(dbPG.GetId());
			if (row == null)
			{
				row = table.NewRow();
				// The ID is set only on a new row; a found row already holds it as its key.
				row["ID"] = dbPG.GetId();
			}

			// The row is filled while it may still be detached, so a new row enters the table with
			// all its columns already set.
			UpdateRowOfPGs(row, dbPG);

			// Only the new row is added; a row found by Find is already in the table and must not
			// be added twice.
			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// PGをデータセットにセットする
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="dbPG">PGデータベースレジストリ</param>
		protected void UpdateRowOfPGs(DataRow row, DbPresentationGraphics dbPG)
		{
			row["ApInterval"] = dbPG.GetAPInterval();
			// The PG's ID and its ordered epoch ID list go to UpdateRowOfChildList with the
			// epoch-to-PG link table.
			UpdateRowOfChildList(m_dataSet.PGEpochToPGTable, dbPG.GetId(), dbPG.GetEpochIdList());

			// A present back colour is written under the PG's ID; an absent one is removed under
			// that same ID, so a cleared colour leaves no stale entry.
			DbBackColorInfo dbBackColorInfo = dbPG.GetBackColorInfo();
			if (dbBackColorInfo != null)
				SetDbBackColorInfoToDataSetCore(dbBackColorInfo, dbPG.GetId());
			else
				RemoveDbBackColorInfos(dbPG.GetId());

			// The remaining scalar PG fields are copied as returned, with no flag checks.
			row["FirstEpochCompositionState"] = dbPG.GetFirstEpochCompositionState();
			row["NonDisplayChildrenFlag"] = dbPG.GetNonDisplayChildrenFlag();
			row["StartTime"] = dbPG.GetStartTime();
			row["EndTime"] = dbPG.GetEndTime();
		}

		/// <summary>
		/// エポック定義のデータをデータセットにセットする
		/// </summary>
		/// <param name="pgEpoch">エポック定義データベースレジストリ</param>
		protected void SetDbPgEpochToDataSetCore(DbPgEpoch pgEpoch)
		{
			// Same find-or-create upsert as for PGs, on the epochs table.
			DataTable table = m_dataSet.PGEpochsTable;
			DataRow row = table.Rows.Find(pgEpoch.GetId());
			if (row == null)
			{
				row = table.NewRow();
				row["ID"] = pgEpoch.GetId();
			}
			UpdateRowOfPGEpochs(row, pgEpoch);
			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// エポック定義のデータをデータセットにセットする
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="pgEpoch">エポック定義データベースレジストリ</param>
		protected void UpdateRowOfPGEpochs(DataRow row, DbPgEpoch pgEpoch)
		{
			// An epoch owns two ordered lists, display sets and windows, each stored in its own
			// link table under the epoch's ID.
			UpdateRowOfChildList(m_dataSet.PGDisplaySetToPGEpochTable, pgEpoch.GetId(), pgEpoch.GetDisplaySetIdList());
			UpdateRowOfChildList(m_dataSet.IGPGWindowToParentTable, pgEpoch.GetId(), pgEpoch.GetWindowIdList());
		}

		/// <summary>
		/// 画面構成定義のデータをデータセットにセットする
		/// </summary>
		/// <param name="pgDisplaySet">画面構成定義データベースレジストリ</param>
		protected void SetDbPgDisplaySetToDataSetCore(DbPgDisplaySet pgDisplaySet)
		{
			// Same find-or-create upsert, on the display-sets table.
			DataTable table = m_dataSet.PGDisplaySetsTable;
			DataRow row = table.Rows.Find(pgDisplaySet.GetId());
			if (row == null)
			{
				row = table.NewRow();
				row["ID"] = pgDisplaySet.GetId();
			}
			UpdateRowOfPGDisplaySets(row, pgDisplaySet);
			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// 画面構成定義のデータをデータセットにセットする
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="pgDisplaySet">画面構成定義データベースレジストリ</param>
		protected void UpdateRowOfPGDisplaySets(DataRow row, DbPgDisplaySet pgDisplaySet)
		{
			// Page and palette references pass through ConvertFromIDRef when their flags are set;
			// the palette update flag is a plain value guarded by its own flag. Each becomes
			// DBNull when its flag is off.
			row["PageIDRef"] = pgDisplaySet.IsPageIdRefFlg() ? ConvertFromIDRef(pgDisplaySet.GetPageIdRef()): DBNull.Value;
			row["PaletteUpdateFlag"] = pgDisplaySet.IsPaletteUpdateFlagFlg() ? (object) pgDisplaySet.GetPaletteUpdateFlag() : DBNull.Value;
			row["PaletteIDRef"] = pgDisplaySet.IsPalletIdRefFlg() ? ConvertFromIDRef(pgDisplaySet.GetPalletIdRef()) : DBNull.Value;
			// The epoch flag is copied without a presence check.
			row["EpochFlag"] = pgDisplaySet.GetEpochFlag();
			// Back colour is set or removed under the display set's ID, the same way as for PGs.
			DbBackColorInfo dbBackColorInfo = pgDisplaySet.GetBackColorInfo();
			if (dbBackColorInfo != null)
				SetDbBackColorInfoToDataSetCore(dbBackColorInfo, pgDisplaySet.GetId());
			else
				RemoveDbBackColorInfos(pgDisplaySet.GetId());

			// Composition object IDs are linked to this display set through the
			// composition-to-parent link table.
			UpdateRowOfChildList(m_dataSet.CompositionToParentTable, pgDisplaySet.GetId(), pgDisplaySet.GetCompositionObjectIdList());
		}

		/// <summary>
		/// ページ定義のデータをデータセットにセットする
		/// </summary>
		/// <param name="pgPage">ページ定義データベースレジストリ</param>
		protected void SetDbPgPageToDataSetCore(DbPgPage pgPage)
		{
			// Same find-or-create upsert, on the pages table.
			DataTable table = m_dataSet.PGPagesTable;
			DataRow row = table.Rows.Find(pgPage.GetId());
			if (row == null)
			{
				row = table.NewRow();
				row["ID"] = pgPage.GetId();
			}
			UpdateRowOfPGPages(row, pgPage);
			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// ページ定義をデータセットにセットする
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="pgPage">ページ定義データベースレジストリ</param>
		protected void UpdateRowOfPGPages(DataRow row, DbPgPage pgPage)
		{
			// A page stores only its start and end times in its own row.
			row["StartTime"] = pgPage.GetStartTime();
			row["EndTime"] = pgPage.GetEndTime();
		}
		#endregion

		#region ST
		/// <summary>
		/// 文字指定字幕をデータセットにセットします
		/// </summary>
		/// <param name="textST">文字指定字幕</param>
		protected void SetDbTextSubtitleToDataSet(DbTextSubtitle textST)
		{
			// The text subtitle follows the same four-step order as a PG: shared data, file
			// resource, graphics base, then its own row.
			SetDbDataObjectBaseToDataSet(textST);
			SetFileResource(textST);
			SetGraphicsBaseToDataSet(textST);
			SetDbTextSubtitleToDataSetCore(textST);
		}

		/// <summary>
		/// ダイアログスタイルをデータセットにセットします
		/// </summary>
		/// <param name="dialogStyle">ダイアログスタイル</param>
		protected void SetDbDialogStyleToDataSet(DbDialogStyle dialogStyle)
		{
			// The style, presentation, region and palette objects below have no file or graphics
			// part, so each writes only shared data and then its own row.
			SetDbDataObjectBaseToDataSet(dialogStyle);
			SetDbDialogStyleToDataSetCore(dialogStyle);
		}

		/// <summary>
		/// 領域スタイルをデータセットにセットします
		/// </summary>
		/// <param name="regionStyle">領域スタイル</param>
		protected void SetDbRegionStyleToDataSet(DbRegionStyle regionStyle)
		{
			SetDbDataObjectBaseToDataSet(regionStyle);
			SetDbRegionStyleToDataSetCore(regionStyle);
		}

		/// <summary>
		/// ユーザーコントロールスタイルをデータセットにセットします
		/// </summary>
		/// <param name="userControlStyle">ユーザーコントロールスタイル</param>
		protected void SetDbUserControlStyleToDataSet(DbUserControlStyle userControlStyle)
		{
			SetDbDataObjectBaseToDataSet(userControlStyle);
			SetDbUserControlStyleToDataSetCore(userControlStyle);
		}

		/// <summary>
		/// ダイアログ提示制御をデータセットにセットします
		/// </summary>
		/// <param name="dialogPresentation">ダイアログ提示制御</param>
		protected void SetDbDialogPresentationToDataSet(DbDialogPresentation dialogPresentation)
		{
			SetDbDataObjectBaseToDataSet(dialogPresentation);
			SetDbDialogPresentationToDataSetCore(dialogPresentation);
		}

		/// <summary>
		/// ダイアログ領域をデータセットにセットします
		/// </summary>
		/// <param name="dialogRegion">ダイアログ領域</param>
		protected void SetDbDialogRegionToDataSet(DbDialogRegion dialogRegion)
		{
			SetDbDataObjectBaseToDataSet(dialogRegion);
			SetDbDialogRegionToDataSetCore(dialogRegion);
		}

		/// <summary>
		/// 領域字幕をデータセットにセットします
		/// </summary>
		/// <param name="regionSubtitle">領域字幕</param>
		protected void SetDbRegionSubtitleToDataSet(DbRegionSubtitle regionSubtitle)
		{
			SetDbDataObjectBaseToDataSet(regionSubtitle);
			SetDbRegionSubtitleToDataSetCore(regionSubtitle);
		}

		/// <summary>
		/// ST用パレット定義をデータセットにセットします
		/// </summary>
		/// <param name="textSTPalette">ST用パレット定義</param>
		protected void SetDbTextStPaletteToDataSet(DbTextStPalette textSTPalette)
		{
			SetDbDataObjectBaseToDataSet(textSTPalette);
			SetDbTextStPaletteToDataSetCore(textSTPalette);
		}

		/// <summary>
		/// 文字指定字幕をデータセットにセットします
		/// </summary>
		/// <param name="textST">文字指定字幕</param>
		protected void SetDbTextSubtitleToDataSetCore(DbTextSubtitle textST)
		{
			// Same find-or-create upsert, on the text subtitle table.
			DataTable table = m_dataSet.TextSTsTable;
			DataRow row = table.Rows.Find((object) textST.GetId());
			if (row == null)
			{
				row = table.NewRow();
				row["ID"] = textST.GetId();
			}
			UpdateRowOfTextSTs(row, textST);
			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}
		#endregion

		#region ダイアログスタイル
		/// <summary>
		/// ダイアログスタイルをデータセットにセットします
		/// </summary>
		/// <param name="dialogStyle">ダイアログスタイル</param>
		protected void SetDbDialogStyleToDataSetCore(DbDialogStyle dialogStyle)
		{
			// Same find-or-create upsert, on the dialog style table.
			DataTable table = m_dataSet.DialogStylesTable;
			DataRow row = table.Rows.Find(dialogStyle.GetId());
			if (row == null)
			{
				row = table.NewRow();
				row["ID"] = dialogStyle.GetId();
			}
			UpdateRowOfDialogStyles(row, dialogStyle);
			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// ダイアログスタイルをデータセットにセットします
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="dialogStyle">ダイアログスタイル</param>
		protected void UpdateRowOfDialogStyles(DataRow row, DbDialogStyle dialogStyle)
		{
			row["PlayerStyleFlag"] = dialogStyle.GetPlayerStyleFlag();
			// Unlike the references that go through ConvertFromIDRef elsewhere in this class, this
			// palette reference is stored as returned when its flag is set.
			row["PaletteIDRef"] = dialogStyle.IsPalletIdRefFlg() ? (object)dialogStyle.GetPalletIdRef() : DBNull.Value;
			row["OwnerID"] = dialogStyle.GetParentObjectId();
			// The region styles of this dialog style are linked in list order through the
			// region-style-to-dialog-style table.
			UpdateRowOfChildList(m_dataSet.RegionStyleToDialogStyleTable, dialogStyle.GetId(), dialogStyle.GetRegionStyleIdList());
		}
		#endregion

		#region 領域スタイル
		/// <summary>
		/// 領域スタイルをデータセットにセットします
		/// </summary>
		/// <param name="regionStyle">領域スタイル</param>
		protected void SetDbRegionStyleToDataSetCore(DbRegionStyle regionStyle)
		{
			// Same find-or-create upsert, on the region style table.
			DataTable table = m_dataSet.RegionStylesTable;
			DataRow row = table.Rows.Find((object) regionStyle.GetId());
			if (row == null)
			{
				row = table.NewRow();
				row["ID"] = regionStyle.GetId();
			}
			UpdateRowOfRegionStyles(row, regionStyle);
			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// 領域スタイルをデータセットにセットする
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="regionStyle">領域スタイル</param>
		protected void UpdateRowOfRegionStyles(DataRow row, DbRegionStyle regionStyle)
		{
			row["RegionStyleID"] = regionStyle.GetRegionStyleId();

			// Region info, text box and font info each use the key round trip: the current key
			// column is passed by ref, and the possibly new key is written back. A missing part
			// sets its column to DBNull.
			if (regionStyle.GetRegionInfo() != null)
			{
				long regionInfoId = 
					ConvertToID(row["RegionInfoID"]);
				// On first use SetRegionInfo finds no row for the key, creates one, and replaces
				// regionInfoId with the new row's key.
				SetRegionInfo(regionStyle.GetRegionInfo(), ref regionInfoId);
				row["RegionInfoID"] = regionInfoId;
			}
			else
				row["RegionInfoID"] = DBNull.Value;

			if (regionStyle.GetTextBox() != null)
			{
				long textBoxId = 
					ConvertToID(row["TextBoxID"]);
				SetTextBox(regionStyle.GetTextBox(), ref textBoxId);
				row["TextBoxID"] = textBoxId;
			}
			else
				row["TextBoxID"] = DBNull.Value;

			// Line spacing is a plain value here; user control styles store it as a separate
			// nested row.
			row["LineSpace"] = regionStyle.GetLineSpace();

			if (regionStyle.GetFontInfo() != null)
			{
				long fontInfoId = 
					ConvertToID(row["FontInfoID"]);
				SetFontInfo(regionStyle.GetFontInfo(), ref fontInfoId);
				row["FontInfoID"] = fontInfoId;
			}
			else
				row["FontInfoID"] = DBNull.Value;

			// The region style records its owner, then links its user control styles in list
			// order.
			row["OwnerID"] = regionStyle.GetParentObjectId(); 
			UpdateRowOfChildList(m_dataSet.UserControlStyleToRegionStyleTable, regionStyle.GetId(), regionStyle.GetUserControlStyleIdList());
		}

		/// <summary>
		/// 領域情報をセットする
		/// </summary>
		/// <param name="regionInfo">領域情報</param>
		/// <param name="regionInfoID">領域情報ID</param>
		protected void SetRegionInfo(RegionInfo regionInfo, ref long regionInfoID)
		{
			// Find-or-create for a RegionInfos row. The new key is returned through regionInfoID,
			// and the row's rectangle goes to RectBases under its own key.
			DataTable table = m_dataSet.RegionInfosTable;
			DataRow row = table.Rows.Find(regionInfoID);
			if (row == null)
			{
				row = table.NewRow();
				// As with the other nested tables, the new key is read right after NewRow, so the
				// key column must produce it at creation.
				regionInfoID = (long) row["RegionInfoID"];
			}

			// The background palette entry reference is kept only when its flag is set; otherwise
			// DBNull.
			row["BackgroundPaletteEntryIDRef"] = regionInfo.IsBackgroundPaletteEntryIdRefFlg() ? (object) regionInfo.GetBackgroundPaletteEntryIdRef() : DBNull.Value;

			// The rectangle key is read from this row, so a new region info row gets a new
			// RectBases row through SetRectBase.
			long rectBaseId = 
				ConvertToID(row["RectBaseID"]);
			// regionInfo is passed where a RectBase is expected, so its position and size fill the
			// RectBases row.
			SetRectBase(regionInfo, ref rectBaseId);
			row["RectBaseID"] = rectBaseId;

			// Here the row is added only after its RectBaseID is set, and SetRectBase has already
			// added that rectangle row.
			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// 矩形基礎定義をセットする
		/// </summary>
		/// <param name="rectBase">矩形基礎定義</param>
		/// <param name="rectBaseID">矩形基礎定義ID</param>
		protected void SetRectBase(RectBase rectBase, ref long rectBaseID)
		{
			// Find-or-create for a RectBases row, shared by region info and text box rectangles;
			// the new key is returned through rectBaseID.
			DataTable table = m_dataSet.RectBasesTable;
			DataRow row = table.Rows.Find(rectBaseID);
			if (row == null)
			{
				row = table.NewRow();
				rectBaseID = (long) row["RectBaseID"];
			}

			// The row is filled before it is added, so a new rectangle enters the table complete.
			UpdateRowOfRectBases(row, rectBase);

			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// 矩形基礎定義をセットする
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="rectBase">矩形基礎定義</param>
		protected void UpdateRowOfRectBases(DataRow row, RectBase rectBase)
		{
			// Position and size are copied as plain values.
			row["HorizontalPosition"] = rectBase.GetHorizontalPosition();
			row["VerticalPosition"] = rectBase.GetVerticalPosition();
			row["Width"] = rectBase.GetWidth();
			row["Height"] = rectBase.GetHeight();
		}

		/// <summary>
		/// テキスト枠をセットする
		/// </summary>
		/// <param name="textBox">テキスト枠</param>
		/// <param name="textBoxID">テキスト枠ID</param>
		protected void SetTextBox(TextBox textBox, ref long textBoxID)
		{
			// Find-or-create for a TextBoxes row. The alignment fields are filled first, then the
			// box's rectangle is stored through the same RectBase round trip as region info.
			DataTable table = m_dataSet.TextBoxesTable;
			DataRow row = table.Rows.Find(textBoxID);
			if (row == null)
			{
				row = table.NewRow();
				// The new key is read right after NewRow, as in the other nested tables.
				textBoxID = (long) row["TextBoxID"];
			}

			UpdateRowOfTextBoxes(row, textBox);

			long rectBaseId = 
				ConvertToID(row["RectBaseID"]);
			// textBox is passed where a RectBase is expected, so its own position and size fill
			// the RectBases row.
			SetRectBase(textBox, ref rectBaseId);
			row["RectBaseID"] = rectBaseId;

			// A new text box row is added only once both its alignment and rectangle key are set.
			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// テキスト枠をセットする
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="textBox">テキスト枠</param>
		protected void UpdateRowOfTextBoxes(DataRow row, TextBox textBox)
		{
			row["TextFlow"] = textBox.GetTextFlow();
			row["HorizontalAlignment"] = textBox.GetHorizontalAlignment();
			row["VerticalAlignment"] = textBox.GetVerticalAlignment();
		}

		/// <summary>
		/// フォント情報をセットする
		/// </summary>
		/// <param name="fontInfo">フォント情報</param>
		/// <param name="fontInfoID">フォント情報ID</param>
		protected void SetFontInfo(FontInfo fontInfo, ref long fontInfoID)
		{
			// Find-or-create for a FontInfos row; the new key is returned through fontInfoID.
			DataTable table = m_dataSet.FontInfosTable;
			DataRow row = table.Rows.Find(fontInfoID);
			if (row == null)
			{
				row = table.NewRow();
				fontInfoID = (long) row["FontInfoID"];
			}

			// The row is filled before it is added, so a new font info row enters the table
			// complete.
			UpdateRowOfFontInfos(row, fontInfo);

			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// フォント情報をセットする
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="fontInfo">フォント情報</param>
		protected void UpdateRowOfFontInfos(DataRow row, FontInfo fontInfo)
		{
			// ID参照発生フラグが true の場合には、参照になっているのでIDをセットする
			row["FontIDRef"] = fontInfo.IsFontIdRefFlg() ? (object) fontInfo.GetFontIdRef() : DBNull.Value;

			// Style and size are copied as plain values.
			row["FontStyle"] = fontInfo.GetFontStyle();
			row["FontSize"] = fontInfo.GetFontSize();

			// ID参照発生フラグが true の場合には、参照になっているのでIDをセットする
			row["PaletteEntryIDRef"] = fontInfo.IsPaletteEntryIdRefFlg() ? (object) fontInfo.GetPaletteEntryIdRef() : DBNull.Value;

			// The outline palette entry and thickness are copied without a flag check, unlike the
			// two references guarded above.
			row["OutLinePaletteEntryIDRef"] = fontInfo.GetOutLinePaletteEntryIDRef();
			row["OutLineThickness"] = fontInfo.GetOutLineThickness();
		}
		#endregion

		#region ユーザーコントロールスタイル
		/// <summary>
		/// ユーザーコントロールスタイルをデータセットにセットします
		/// </summary>
		/// <param name="userControlStyle">ユーザーコントロールスタイル</param>
		protected void SetDbUserControlStyleToDataSetCore(DbUserControlStyle userControlStyle)
		{
			// Same find-or-create upsert, on the user control style table.
			DataTable table = m_dataSet.UserControlStylesTable;
			DataRow row = table.Rows.Find(userControlStyle.GetId());
			if (row == null)
			{
				row = table.NewRow();
				row["ID"] = userControlStyle.GetId();
			}
			UpdateRowOfUserControlStyles(row, userControlStyle);
			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// ユーザーコントロールスタイルをデータセットにセットする
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="userControlStyle">ユーザーコントロールスタイル</param>
		protected void UpdateRowOfUserControlStyles(DataRow row, DbUserControlStyle userControlStyle)
		{
			// The user style ID is a plain value; the four optional change records below each live
			// in their own table.
			row["UserStyleID"] = userControlStyle.GetUserStyleId();

			// Region rect, font size, text box rect and line space each use the key round trip,
			// with DBNull in the key column when the part is missing.
			if (userControlStyle.GetRegionRect() != null)
			{
				long regionRectId = 
					ConvertToID(row["RegionRectID"]);
				SetRegionRect(userControlStyle.GetRegionRect(), ref regionRectId);
				row["RegionRectID"] = regionRectId;
			}
			else
				row["RegionRectID"] = DBNull.Value;

			// Font size change record, stored under its own key in FontSizes.
			if (userControlStyle.GetFontSize() != null)
			{
				long fontSizeId = 
					ConvertToID(row["FontSizeID"]);
				SetFontSize(userControlStyle.GetFontSize(), ref fontSizeId);
				row["FontSizeID"] = fontSizeId;
			}
			else
				row["FontSizeID"] = DBNull.Value;

			// Text box change record, stored under its own key in TextBoxRects.
			if (userControlStyle.GetTextBoxRect() != null)
			{
				long textBoxRectId = 
					ConvertToID(row["TextBoxRectID"]);
				SetTextBoxRect(userControlStyle.GetTextBoxRect(), ref textBoxRectId);
				row["TextBoxRectID"] = textBoxRectId;
			}
			else
				row["TextBoxRectID"] = DBNull.Value;

			// Line space change record, stored under its own key in LineSpaces.
			if (userControlStyle.GetLineSpace() != null)
			{
				long lineSpaceId = 
					ConvertToID(row["LineSpaceID"]);
				SetLineSpace(userControlStyle.GetLineSpace(), ref lineSpaceId);
				row["LineSpaceID"] = lineSpaceId;
			}
			else
				row["LineSpaceID"] = DBNull.Value;
		}

		/// <summary>
		/// 領域矩形変形情報をセットする
		/// </summary>
		/// <param name="regionRect">領域矩形変形情報</param>
		/// <param name="regionRectID">領域矩形変形情報ID</param>
		protected void SetRegionRect(RegionRect regionRect, ref long regionRectID)
		{
			// Find-or-create for a RegionRects row; the new key is returned through regionRectID
			// and read right after NewRow.
			DataTable table = m_dataSet.RegionRectsTable;
			DataRow row = table.Rows.Find(regionRectID);
			if (row == null)
			{
				row = table.NewRow();
				regionRectID = (long) row["RegionRectID"];
			}

			// The row is filled before it is added, so a new region rect enters the table
			// complete.
			UpdateRowOfRegionRects(row, regionRect);

			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// 領域矩形変形情報をセットする
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="regionRect">領域矩形変形情報</param>
		protected void UpdateRowOfRegionRects(DataRow row, RegionRect regionRect)
		{
			// Each axis stores a direction and a delta, copied as returned.
			row["HorizontalPositionDirection"] = regionRect.GetHorizontalPositionDirection();
			row["HorizontalPositionDelta"] = regionRect.GetHorizontalPositionDelta();
			row["VerticalPositionDirection"] = regionRect.GetVerticalPositionDirection();
			row["VerticalPositionDelta"] = regionRect.GetVerticalPositionDelta();
		}

		/// <summary>
		/// フォントサイズ情報をセットする
		/// </summary>
		/// <param name="fontSize">フォントサイズ情報</param>
		/// <param name="fontSizeID">フォントサイズ情報ID</param>
		protected void SetFontSize(FontSize fontSize, ref long fontSizeID)
		{
			// Find-or-create for a FontSizes row; the new key is returned through fontSizeID.
			DataTable table = m_dataSet.FontSizesTable;
			DataRow row = table.Rows.Find(fontSizeID);
			if (row == null)
			{
				row = table.NewRow();
				fontSizeID = (long) row["FontSizeID"];
			}

			UpdateRowOfFontSizes(row, fontSize);

			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// フォントサイズ情報をセットする
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="fontSize">フォントサイズ情報</param>
		protected void UpdateRowOfFontSizes(DataRow row, FontSize fontSize)
		{
			// A size change is stored as an increase/decrease value plus a delta.
			row["SizeIncDec"] = fontSize.GetSizeIncDec();
			row["SizeDelta"] = fontSize.GetSizeDelta();
		}

		/// <summary>
		/// テキスト枠変形情報をセットする
		/// </summary>
		/// <param name="textBoxRect">テキスト枠変形情報</param>
		/// <param name="textBoxRectID">テキスト枠変形情報ID</param>
		protected void SetTextBoxRect(TextBoxRect textBoxRect, ref long textBoxRectID)
		{
			// Find-or-create for a TextBoxRects row; the new key is returned through
			// textBoxRectID.
			DataTable table = m_dataSet.TextBoxRectsTable;
			DataRow row = table.Rows.Find(textBoxRectID);
			if (row == null)
			{
				row = table.NewRow();
				textBoxRectID = (long) row["TextBoxRectID"];
			}

			UpdateRowOfTextBoxRects(row, textBoxRect);

			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// テキスト枠変形情報をセットする
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="textBoxRect">テキスト枠変形情報</param>
		protected void UpdateRowOfTextBoxRects(DataRow row, TextBoxRect textBoxRect)
		{
			// Position changes use a direction and a delta per axis; width and height use an
			// increase/decrease value and a delta.
			row["HorizontalPositionDirection"] = textBoxRect.GetHorizontalPositionDirection();
			row["HorizontalPositionDelta"] = textBoxRect.GetHorizontalPositionDelta();
			row["VerticalPositionDirection"] = textBoxRect.GetVerticalPositionDirection();
			row["VerticalPositionDelta"] = textBoxRect.GetVerticalPositionDelta();
			row["WidthIncDec"] = textBoxRect.GetWidthIncDec();
			row["WidthDelta"] = textBoxRect.GetWidthDelta();
			row["HeightIncDec"] = textBoxRect.GetHeightIncDec();
			row["HeightDelta"] = textBoxRect.GetHeightDelta();
		}

		/// <summary>
		/// 行間距離情報をセットする
		/// </summary>
		/// <param name="lineSpace">行間距離情報</param>
		/// <param name="lineSpaceID">行間距離情報ID</param>
		protected void SetLineSpace(LineSpace lineSpace, ref long lineSpaceID)
		{
			// Find-or-create for a LineSpaces row; the new key is returned through lineSpaceID.
			DataTable table = m_dataSet.LineSpacesTable;
			DataRow row = table.Rows.Find(lineSpaceID);
			if (row == null)
			{
				row = table.NewRow();
				lineSpaceID = (long) row["LineSpaceID"];
			}

			UpdateRowOfLineSpaces(row, lineSpace);

			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// 行間距離情報をセットする
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="lineSpace">行間距離情報</param>
		protected void UpdateRowOfLineSpaces(DataRow row, LineSpace lineSpace)
		{
			// A line space change is stored as an increase/decrease value plus a delta.
			row["SpaceIncDec"] = lineSpace.GetSpaceIncDec();
			row["SpaceDelta"] = lineSpace.GetSpaceDelta();
		}
		#endregion

		#region ダイアログ提示制御
		/// <summary>
		/// ダイアログ提示制御をデータセットにセットします
		/// </summary>
		/// <param name="dialogPresentation">ダイアログ提示制御</param>
		protected void SetDbDialogPresentationToDataSetCore(DbDialogPresentation dialogPresentation)
		{
			// Same find-or-create upsert, on the dialog presentation table.
			DataTable table = m_dataSet.DialogPresentationsTable;
			DataRow row = table.Rows.Find(dialogPresentation.GetId());
			if (row == null)
			{
				row = table.NewRow();
				row["ID"] = dialogPresentation.GetId();
			}
			UpdateRowOfDialogPresentations(row, dialogPresentation);
			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// ダイアログ提示制御をデータセットにセットします
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="dialogPresentation">ダイアログ提示制御</param>
		protected void UpdateRowOfDialogPresentations(DataRow row, DbDialogPresentation dialogPresentation)
		{
			// Start and end PTS are copied as returned.
			row["StartPts"] = dialogPresentation.GetStartPts();
			row["EndPts"] = dialogPresentation.GetEndPts();
			// The palette update flag and palette reference are each stored only when their
			// presence flag is set, otherwise DBNull.
			row["PaletteUpdateFlag"] = dialogPresentation.IsPaletteUpdateFlagFlg() ? (object) dialogPresentation.GetPaletteUpdateFlag() : DBNull.Value;
			row["PaletteIDRef"]	= dialogPresentation.IsPaletteIdRefFlg() ? (object) dialogPresentation.GetPaletteIdRef() : DBNull.Value;
			// Back colour is set or removed under the dialog presentation's ID, so clearing it
			// also clears the stored entry.
			DbBackColorInfo dbBackColorInfo = dialogPresentation.GetBackColorInfo();
			if (dbBackColorInfo != null)
				SetDbBackColorInfoToDataSetCore(dbBackColorInfo, dialogPresentation.GetId());
			else
				RemoveDbBackColorInfos(dialogPresentation.GetId());

			// Dialog regions are linked to this presentation in list order.
			UpdateRowOfChildList(m_dataSet.DialogRegionToDialogPresentationTable, dialogPresentation.GetId(), dialogPresentation.GetDialogRegionIdList());
		}
		#endregion

		#region ダイアログ領域
		/// <summary>
		/// ダイアログ領域をデータセットにセットします
		/// </summary>
		/// <param name="dialogRegion">ダイアログ領域</param>
		protected void SetDbDialogRegionToDataSetCore(DbDialogRegion dialogRegion)
		{
			// Same find-or-create upsert, on the dialog region table.
			DataTable table = m_dataSet.DialogRegionsTable;
			DataRow row = table.Rows.Find(dialogRegion.GetId());
			if (row == null)
			{
				row = table.NewRow();
				row["ID"] = dialogRegion.GetId();
			}
			UpdateRowOfDialogRegions(row, dialogRegion);
			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// ダイアログ領域をデータセットにセットします
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="dialogRegion">ダイアログ領域</param>
		protected void UpdateRowOfDialogRegions(DataRow row, DbDialogRegion dialogRegion)
		{
			// The continuous-present flag is always written; the two references and the forced-on
			// flag each fall back to DBNull when their presence flag is off.
			row["ContinuousPresentFlag"] = dialogRegion.GetContinuousPresentFlag();
			row["RegionStyleIDRef"] = dialogRegion.IsRegionStyleIdRefFlg()? (object) dialogRegion.GetRegionStyleIdRef(): DBNull.Value;
			row["RegionSubtitleIDRef"] = dialogRegion.IsRegionSubtitleIdRefFlg()? (object) dialogRegion.GetRegionSubtitleIdRef(): DBNull.Value;
			row["ForcedOnFlag"] = dialogRegion.IsForcedOnFlagFlg()? (object) dialogRegion.GetForcedOnFlag(): DBNull.Value;
		}
		#endregion

		#region 領域字幕
		/// <summary>
		/// 領域字幕をデータセットにセットします
		/// </summary>
		/// <param name="regionSubtitle">領域字幕</param>
		protected void SetDbRegionSubtitleToDataSetCore(DbRegionSubtitle regionSubtitle)
		{
			// Same find-or-create upsert, on the region subtitle table.
			DataTable table = m_dataSet.RegionSubtitlesTable;
			DataRow row = table.Rows.Find(regionSubtitle.GetId());
			if (row == null)
			{
				row = table.NewRow();
				row["ID"] = regionSubtitle.GetId();
			}
			UpdateRowOfRegionSubtitles(row, regionSubtitle);
			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		/// <summary>
		/// 領域字幕をデータセットにセットします
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="regionSubtitle">領域字幕</param>
		protected void UpdateRowOfRegionSubtitles(DataRow row, DbRegionSubtitle regionSubtitle)
		{
			// Text data is stored only when its presence flag is set; otherwise the column is
			// cleared to DBNull, so earlier text does not stay.
			if (regionSubtitle.IsTextDataFlg())
			{
				row["TextData"] = regionSubtitle.GetTextData();
			}
			else
				row["TextData"] = DBNull.Value;
		}
		#endregion

		/// <summary>
		/// 文字指定字幕をデータセットにセットする
		/// </summary>
		/// <param name="row">行</param>
		/// <param name="textST">文字指定字幕</param>
		protected void UpdateRowOfTextSTs(DataRow row, DbTextSubtitle textST)
		{
			// The dialog style reference goes through ConvertFromIDRef when its flag is set;
			// CharactorCode is copied as returned.
			row["DialogStyleIDRef"] = textST.IsDialogStyleIdRefFlg() ? ConvertFromIDRef(textST.GetDialogStyleIdRef()) : DBNull.Value;
			row["CharactorCode"] = textST.GetCharactorCode();

			// Dialog presentations are linked to this text subtitle in list order.
			UpdateRowOfChildList(m_dataSet.DialogPresentationToTextSTTable, textST.GetId(), textST.GetDialogPresentationIdList());

			// Back colour is set or removed under the text subtitle's ID, the same way as for PGs
			// and dialog presentations.
			DbBackColorInfo dbBackColorInfo = textST.GetBackColorInfo();
			if (dbBackColorInfo != null)
				SetDbBackColorInfoToDataSetCore(dbBackColorInfo, textST.GetId());
			else
				RemoveDbBackColorInfos(textST.GetId());
		}
	}
}
