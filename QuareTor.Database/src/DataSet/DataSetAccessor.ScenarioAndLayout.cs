/*
 * Reads and writes clip, menu, navigation, file-layout and disc-structure records held in the
 * shared m_dataSet tables, converting between DataRows and typed objects. Getters find a row
 * either by primary key with Rows.Find or by taking row 0 of a single-record table, then return a
 * new object filled by a FillParamsOf* helper, or null when no row applies. Single-object setters
 * are gated by the object's ID flag or by a null check, and hand the row write to a *ToDataSet
 * helper; Remove* methods hand off to Delete*FromDataSet helpers. The list setters replace a whole
 * table: they snapshot the existing rows into a Hashtable by key, write each incoming item, drop
 * that item's key from the snapshot, and then call Delete on every row still left in it.
 */
using System;
using System.Resources;
using System.Collections;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlTypes;
using QuareTor.Common;
using QuareTor.Database;
using QuareTor.Common.Error;
using QuareTor.Library;
using QuareTor.Resource;

namespace QuareTor.Database.DataSet {
    public partial class DataSetAccessor {

        /// <summary>
        /// Rows.Find with an object array matches the values against the table's primary key
        /// columns in order, so the sub play item ID is passed first and the entry ID second.
        /// </summary>
        public SubClipEntry GetSubClipEntry( long subPlayItemId ,
                                             ushort subClipEntryId ) {
            // Looks up the link row by the composite key (sub play item ID, sub clip entry ID),
            // then the entry it points to; null if either is missing.
            DataRow parentRow = m_dataSet.SubClipEntryToSubPlayItemTable.Rows.Find ( new object[] {subPlayItemId ,
                                                                                                   subClipEntryId} );
            if ( parentRow == null ) {
                return null;
            }
            // The link row's SubClipEntriesEntryID value is used as the key into
            // SubClipEntriesTable; a link whose target row is missing gives null, the same as a
            // missing link.
            DataRow clipEntryRow = m_dataSet.SubClipEntriesTable.Rows.Find ( parentRow ["SubClipEntriesEntryID"] );
            if ( clipEntryRow == null ) {
                return null;
            }
            // Each call builds a separate SubClipEntry from the row's current values, so repeated
            // calls return distinct objects.
            SubClipEntry subClipEntry = new SubClipEntry ();
            FillParamsOfSubClipEntry ( subClipEntry , clipEntryRow );
            return subClipEntry;
        } // public SubClipEntry GetSubClipEntry( long subPlayItemId
        /// <summary>
        /// Nothing is returned, so a caller cannot tell whether a matching row existed; the whole
        /// job is left to DeleteSubClipEntryFromDataSet.
        /// </summary>
        public void RemoveSubClipEntry( long subPlayItemID ,
                                        ushort subClipEntryId ) {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteSubClipEntryFromDataSet ( subPlayItemID ,
                                            subClipEntryId );
            return;
        } // public void RemoveSubClipEntry( long subPlayItemID
        /// <summary>
        /// The returned flag only reflects the IsIdFlg gate: true means SetDbClipInfoToDataSet was
        /// called, not that it found or changed a row. A null clipInfo throws
        /// NullReferenceException at the IsIdFlg call.
        /// </summary>
        public bool SetDbClipInfo(DbClipInfo clipInfo) {
            // AmcDataBase内に指定した情報が無い場合、無視する
            bool ret = false;
            // Only objects whose ID flag is set are written; otherwise the call does nothing and
            // returns false.
            if (clipInfo.IsIdFlg()) {
                SetDbClipInfoToDataSet(clipInfo);
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Same ID-flag gate and return meaning as SetDbClipInfo; only the helper that receives the
        /// object differs.
        /// </summary>
        public bool SetDbRefOfClipInfo(DbClipInfo clipInfo) {
            // AmcDataBase内に指定した情報が無い場合、無視する
            bool ret = false;
            if (clipInfo.IsIdFlg()) {
                SetDbRefOfClipInfoToDataSet(clipInfo);
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Pass-through: the result is exactly what AddRowOfRefPlayItemInfos returns for the four
        /// values clip, playlist, play item and angle.
        /// </summary>
        public bool AddPlayItemRefOfClipInfo(long clipInfoId, long playListId, long playItemId, int angleId) {
            return (AddRowOfRefPlayItemInfos(clipInfoId, playListId, playItemId, angleId));
        }

        /// <summary>
        /// Like AddPlayItemRefOfClipInfo, but the reference is described by sub path and sub play
        /// item instead of play item and angle.
        /// </summary>
        public bool AddSubPlayItemRefOfClipInfo(long clipInfoId, long playListId, long subPathId, long subPlayItemId) {
            return (AddRowOfRefSubPlayItemInfos(clipInfoId, playListId, subPathId, subPlayItemId));
        }

        /// <summary>
        /// Mirrors AddPlayItemRefOfClipInfo argument for argument and returns the helper's result
        /// unchanged.
        /// </summary>
        public bool RemovePlayItemRefOfClipInfo(long clipInfoId, long playListId, long playItemId, int angleId) {
            return (RemoveRowOfRefPlayItemInfos(clipInfoId, playListId, playItemId, angleId));
        }

        /// <summary>
        /// Mirrors AddSubPlayItemRefOfClipInfo argument for argument and returns the helper's
        /// result unchanged.
        /// </summary>
        public bool RemoveSubPlayItemRefOfClipInfo(long clipInfoId, long playListId, long subPathId, long subPlayItemId) {
            return (RemoveRowOfRefSubPlayItemInfos(clipInfoId, playListId, subPathId, subPlayItemId));
        }

        /// <summary>
        /// Rows.Find looks the ID up through the table's primary key and yields null when no row
        /// has it; DataRowCollection.Find throws MissingPrimaryKeyException if the table has no
        /// primary key.
        /// </summary>
        public DbClipInfo GetDbClipInfoByID(long id) {
            DataRow row = m_dataSet.ClipInfosTable.Rows.Find(id);
            if (row == null) {
                return null;
            }
            DbClipInfo clipInfo = new DbClipInfo();
            FillParamsOfDbClipInfo(clipInfo, row);

            return clipInfo;
        }

        /// <summary>
        /// The delete helper is called with no lookup first, so the caller gets no signal about a
        /// missing ID.
        /// </summary>
        public void RemoveDbClipInfoByID(long id) {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbClipInfoFromDataSetByID(id);
            return;
        }

        //参照先（StreamAssetId）から対象データを検索する
        public ArrayList GetDbClipInfoByReferenceId(long referenceId) {
            // Collects the distinct clips that own any stream referring to referenceId, in order
            // of first appearance. For example, stream rows for a video of clip 5, a primary audio
            // of clip 5 and a PG of clip 7 yield two entries: clip 5, then clip 7. An ID with no
            // stream rows yields an empty list, not null.
            ArrayList retClipInfoArray = new ArrayList();
            // Holds the boxed ID values of clips already added, so a clip owning several matching
            // streams is returned once.
            ArrayList idCheckArray = new ArrayList();
            // The helper is given the stream table, the StreamAssetId column and referenceId; its
            // result is copied into a DataRow array so the loop can index it.
            DataRow[] streamRows = (DataRow[])SelectDataRows(m_dataSet.ClipStreamInfoTable, "StreamAssetId", referenceId).ToArray(typeof(DataRow));

            for (int loopCount = 0; loopCount < streamRows.Length; loopCount++) {
                DataRow clipInfoRow = null;
                DataRow refDataRow = null;
                // The ClipStreamType column must hold a long; another boxed integer type makes
                // this unboxing cast throw InvalidCastException.
                long streamType = (long)streamRows[loopCount]["ClipStreamType"];
                // Every branch follows the same steps: find the per-type detail row by
                // StreamInfoID, then climb to the owning clip row through that type's relation to
                // the clip table.
                switch (streamType) {
                    case (long)(QuareTor.Objects.BD.ClipStreamType.Video):
                        refDataRow = m_dataSet.VideoStreamInfoTable.Rows.Find(streamRows[loopCount]["StreamInfoID"]);
                        // A stream row whose per-type detail row is missing contributes no clip.
                        if (refDataRow == null) {
                            break;
                        }
                        // GetParentRow returns null when the detail row has no owner through this
                        // relation, which leaves clipInfoRow null and skips the stream.
                        clipInfoRow = refDataRow.GetParentRow(m_dataSet.VideoStreamInfosToOwnerClipInfoRelation);
                        break;
                    case (long)(QuareTor.Objects.BD.ClipStreamType.PrimaryAudio):
                        refDataRow = m_dataSet.PrimaryAudioStreamInfoTable.Rows.Find(streamRows[loopCount]["StreamInfoID"]);
                        if (refDataRow == null) {
                            break;
                        }
                        clipInfoRow = refDataRow.GetParentRow(m_dataSet.PrimaryAudioStreamInfosToOwnerClipInfoRelation);
                        break;
                    case (long)(QuareTor.Objects.BD.ClipStreamType.PG):
                        refDataRow = m_dataSet.PGStreamInfoTable.Rows.Find(streamRows[loopCount]["StreamInfoID"]);
                        if (refDataRow == null) {
                            break;
                        }
                        clipInfoRow = refDataRow.GetParentRow(m_dataSet.PGStreamInfosToOwnerClipInfoRelation);
                        break;
                    case (long)(QuareTor.Objects.BD.ClipStreamType.IG):
                        refDataRow = m_dataSet.IGStreamInfoTable.Rows.Find(streamRows[loopCount]["StreamInfoID"]);
                        if (refDataRow == null) {
                            break;
                        }
                        clipInfoRow = refDataRow.GetParentRow(m_dataSet.IGStreamInfosToOwnerClipInfoRelation);
                        break;
                    case (long)(QuareTor.Objects.BD.ClipStreamType.TextST):
                        refDataRow = m_dataSet.TextSTStreamInfoTable.Rows.Find(streamRows[loopCount]["StreamInfoID"]);
                        if (refDataRow == null) {
                            break;
                        }
                        clipInfoRow = refDataRow.GetParentRow(m_dataSet.TextSTStreamInfosToOwnerClipInfoRelation);
                        break;
                    case (long)(QuareTor.Objects.BD.ClipStreamType.SecondaryAudio):
                        refDataRow = m_dataSet.SecondaryAudioStreamInfoTable.Rows.Find(streamRows[loopCount]["StreamInfoID"]);
                        if (refDataRow == null) {
                            break;
                        }
                        clipInfoRow = refDataRow.GetParentRow(m_dataSet.SecondaryAudioStreamInfosToOwnerClipInfoRelation);
                        break;
                    case (long)(QuareTor.Objects.BD.ClipStreamType.SecondaryVideo):
                        refDataRow = m_dataSet.SecondaryVideoStreamInfoTable.Rows.Find(streamRows[loopCount]["StreamInfoID"]);
                        if (refDataRow == null) {
                            break;
                        }
                        clipInfoRow = refDataRow.GetParentRow(m_dataSet.SecondaryVideoStreamInfosToOwnerClipInfoRelation);
                        break;
                    // Unknown stream types leave clipInfoRow null, so that stream row is ignored.
                    default:
                        break;
                }


                if (clipInfoRow != null) {
                    // Dedupes by the owner clip's ID; ArrayList.Contains is a linear scan, so cost
                    // grows with the number of matches squared.
                    if (!idCheckArray.Contains(clipInfoRow["ID"])) {
                        // Only the first stream row that leads to a given clip builds a
                        // DbClipInfo; later ones stop at the Contains check.
                        DbClipInfo clipInfo = new DbClipInfo();
                        FillParamsOfDbClipInfo(clipInfo, clipInfoRow);
                        retClipInfoArray.Add(clipInfo);

                        idCheckArray.Add(clipInfoRow["ID"]);
                    }
                }
            }
            idCheckArray.Clear();
            return retClipInfoArray;
        }

        /// <summary>
        /// Same ID-flag gate as the other Db* setters: false means the coefficient was not passed
        /// to SetDbCoeffToDataSet.
        /// </summary>
        public bool SetDbDownMixCoefficient(DbDownMixCoefficient coeff) {
            // AmcDataBase内に指定した情報が無い場合、無視する
            bool ret = false;
            if (coeff.IsIdFlg()) {
                SetDbCoeffToDataSet(coeff);
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Looks the coefficient up by ID in CoeffsTable and fills a new DbDownMixCoefficient on
        /// each call; null when the ID is absent.
        /// </summary>
        public DbDownMixCoefficient GetDbDownMixCoefficient(long id) {
            DataRow row = m_dataSet.CoeffsTable.Rows.Find(id);
            if (row == null) {
                return null;
            }
            DbDownMixCoefficient coeff = new DbDownMixCoefficient();
            FillParamsOfDbCoeff(coeff, row);

            return coeff;
        }

        /// <summary>
        /// Hands the ID to the delete helper without a lookup; no value reports whether a
        /// coefficient with this ID was present.
        /// </summary>
        public void RemoveDbDownMixCoefficient(long id) {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbCoeffFromDataSetByID(id);
            return;
        }

        /// <summary>
        /// Returns false without writing when the ID flag is not set; otherwise the helper receives
        /// the whole object.
        /// </summary>
        public bool SetDbFirstPlayback(DbFirstPlayback fpb) {
            // AmcDataBase内に指定した情報が無い場合、無視する
            bool ret = false;
            if (fpb.IsIdFlg()) {
                SetDbFirstPlaybackToDataSet(fpb);
                ret = true;
            }
            return ret;
        }

        public DbFirstPlayback GetDbFirstPlayback() {
            // Unlike the single-row getters that check RowState, this reads row 0 even when it is
            // marked Deleted, so a pending delete can make the fill throw.
            if (m_dataSet.FirstPlaybacksTable.Rows.Count == 0) {
                return null;
            }
            // Only row 0 is read; the table is treated as holding one first-playback record, and
            // any further rows are never looked at here.
            DataRow row = m_dataSet.FirstPlaybacksTable.Rows[0];
            DbFirstPlayback firstplayback = new DbFirstPlayback();
            FillParamsOfDbFirstPlayback(firstplayback, row);

            return firstplayback;
        }

        /// <summary>
        /// Gives callers the record's ID without building a DbFirstPlayback; -1 stands for no
        /// usable record.
        /// </summary>
        public long GetDbFirstPlaybackID() {
            long id = -1;
            // Any failure reading the ID (deleted row, DBNull, non-long value) is mapped to -1,
            // the same value as an empty table.
            try {
                if (m_dataSet.FirstPlaybacksTable.Rows.Count == 0) {
                    return -1;
                }
                DataRow row = m_dataSet.FirstPlaybacksTable.Rows[0];
                // The unboxing cast succeeds only for a boxed long: a stored 12L returns 12, while
                // a stored int 12 throws and becomes -1 through the catch.
                id = (long)row["ID"];
            }
            catch {
                id = -1;
            }
            return id;
        }

        /// <summary>
        /// The ID is passed straight to the delete helper, whatever GetDbFirstPlaybackID currently
        /// reports.
        /// </summary>
        public void RemoveDbFirstPlaybackByID(long id) {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbFirstPlayBackFromDataSetByID(id);
            return;
        }

        /// <summary>
        /// Top-menu writes follow the same ID-flag gate; the return value is true exactly when
        /// SetDbTopMenuToDataSet was called.
        /// </summary>
        public bool SetDbTopMenu(DbTopMenu top) {
            // AmcDataBase内に指定した情報が無い場合、無視する
            bool ret = false;
            if (top.IsIdFlg()) {
                SetDbTopMenuToDataSet(top);
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Reads row 0 with only an empty-table check, like GetDbFirstPlayback; RowState is not
        /// looked at.
        /// </summary>
        public DbTopMenu GetDbTopMenu() {
            if (m_dataSet.TopMenusTable.Rows.Count == 0) {
                return null;
            }
            DataRow row = m_dataSet.TopMenusTable.Rows[0];
            DbTopMenu topMenu = new DbTopMenu();
            FillParamsOfDbTopMenu(topMenu, row);

            return topMenu;
        }

        /// <summary>
        /// Same pattern as GetDbFirstPlaybackID: -1 for an empty table and for any exception while
        /// reading or unboxing the ID in row 0.
        /// </summary>
        public long GetDbTopMenuID() {
            long id = -1;
            try {
                if (m_dataSet.TopMenusTable.Rows.Count == 0) {
                    return -1;
                }
                DataRow row = m_dataSet.TopMenusTable.Rows[0];
                // Needs a boxed long in the ID column; any other stored type lands in the catch.
                id = (long)row["ID"];
            }
            catch {
                id = -1;
            }
            return id;
        }

        /// <summary>
        /// Passes the ID to the delete helper with no prior lookup and no result.
        /// </summary>
        public void RemoveDbTopMenuByID(long id) {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbTopMenuFromDataSetByID(id);
            return;
        }

        /// <summary>
        /// Title writes are gated by IsIdFlg; a title without the flag is ignored and reported as
        /// false.
        /// </summary>
        public bool SetDbTitle(DbTitle title) {
            // AmcDataBase内に指定した情報が無い場合、無視する
            bool ret = false;
            if (title.IsIdFlg()) {
                SetDbTitleToDataSet(title);
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Titles are keyed by ID in TitlesTable; each call returns a newly filled DbTitle, or
        /// null.
        /// </summary>
        public DbTitle GetDbTitleByID(long id) {
            DataRow row = m_dataSet.TitlesTable.Rows.Find(id);
            if (row == null) {
                return null;
            }
            DbTitle title = new DbTitle();
            FillParamsOfDbTitle(title, row);

            return title;
        }

        /// <summary>
        /// No lookup is made here, so a missing title ID is not reported.
        /// </summary>
        public void RemoveDbTitleByID(long id) {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbTitleFromDataSetByID(id);
            return;
        }

        /// <summary>
        /// Same gate for movie objects; SetDbMovieObjectToDataSet is only reached when the ID flag
        /// is set.
        /// </summary>
        public bool SetDbMovieObject(DbMovieObject movieObject) {
            // AmcDataBase内に指定した情報が無い場合、無視する
            bool ret = false;
            if (movieObject.IsIdFlg()) {
                SetDbMovieObjectToDataSet(movieObject);
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Looks the movie object up by ID in MovieObjectsTable; the local named title holds a
        /// DbMovieObject.
        /// </summary>
        public DbMovieObject GetDbMovieObjectByID(long id) {
            DataRow row = m_dataSet.MovieObjectsTable.Rows.Find(id);
            if (row == null) {
                return null;
            }
            DbMovieObject title = new DbMovieObject();
            FillParamsOfDbMovieObject(title, row);

            return title;
        }

        /// <summary>
        /// Hands the delete to its helper by ID; nothing is checked or returned.
        /// </summary>
        public void RemoveDbMovieObjectByID(long id) {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbMovieObjectFromDataSetByID(id);
            return;
        }

        /// <summary>
        /// Command lists use the same ID-flag gate; the data goes to SetDbCmdListToDataSet.
        /// </summary>
        public bool SetCmdList(CmdList cmdList) {
            // AmcDataBase内に指定した情報が無い場合、無視する
            bool ret = false;
            if (cmdList.IsIdFlg()) {
                SetDbCmdListToDataSet(cmdList);
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Command lists live in NaviCmdListsTable, keyed by ID; null when no row matches.
        /// </summary>
        public CmdList GetCmdListByID(long id) {
            DataRow row = m_dataSet.NaviCmdListsTable.Rows.Find(id);
            if (row == null) {
                return null;
            }
            CmdList cmdList = new CmdList();
            FillParamsOfCmdList(cmdList, row);

            return cmdList;
        }

        /// <summary>
        /// The delete helper for the navigation command list table is called with no check.
        /// </summary>
        public void RemoveCmdListByID(long id) {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbNaviCmdListFromDataSetByID(id);
            return;
        }

        /// <summary>
        /// Removal by label-info ID goes straight to its delete helper, with no lookup and no
        /// result.
        /// </summary>
        public void RemoveLabelInfoByLabelInfoID(long labelInfoId) {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbLabelInfoFromDataSetByID(labelInfoId);
            return;
        }

        /// <summary>
        /// Removes one navigation command by its ID, with no check and no result.
        /// </summary>
        public void RemoveNaviCmdByNaviCmdID(long naviCmdId) {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbNaviCmdFromDataSetByID(naviCmdId);
            return;
        }

        /// <summary>
        /// Navigation registers follow the ID-flag gate used by the other Db* setters.
        /// </summary>
        public bool SetDbNaviRegister(DbNaviRegister naviRegister) {
            // AmcDataBase内に指定した情報が無い場合、無視する
            bool ret = false;
            if (naviRegister.IsIdFlg()) {
                SetDbNaviRegisterToDataSet(naviRegister);
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Finds the register row by naviRegisterID in NaviRegistersTable; returns null when
        /// absent.
        /// </summary>
        public DbNaviRegister GetDbNaviRegisterByNaviRegisterID(long naviRegisterID) {
            DataRow row = m_dataSet.NaviRegistersTable.Rows.Find(naviRegisterID);
            if (row == null) {
                return null;
            }
            DbNaviRegister naviRegister = new DbNaviRegister();
            FillParamsOfDbNaviRegister(naviRegister, row);

            return naviRegister;
        }

        public void RemoveDbNaviRegisterByNaviRegisterID(long naviRegisterID) {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbNaviRegisterFromDataSetByNaviRegisterID(naviRegisterID);
            return;
        }

        public DbMuxInfo GetDbMuxInfo() {
            // Row 0 can be marked Deleted but still counted in Rows until changes are accepted;
            // reading its fields would throw DeletedRowInaccessibleException, so it is reported as
            // absent.
            if (m_dataSet.MuxInfoTable.Rows.Count == 0 ||
                m_dataSet.MuxInfoTable.Rows[0].RowState == DataRowState.Deleted) {
                return null;
            }
            // Row 0 is the only mux record read; FillParamsOfDbMuxInfo copies its fields into a
            // new DbMuxInfo.
            DataRow row = m_dataSet.MuxInfoTable.Rows[0];
            DbMuxInfo muxInfo = new DbMuxInfo();
            FillParamsOfDbMuxInfo(muxInfo, row);

            return muxInfo;
        }

        /// <summary>
        /// Same single-record guard as GetDbMuxInfo: an empty table or a Deleted row 0 both give
        /// null.
        /// </summary>
        public DbDownloaderInfo GetDbDownloaderInfo() {
            if (m_dataSet.DownloaderInfoTable.Rows.Count == 0 ||
                m_dataSet.DownloaderInfoTable.Rows[0].RowState == DataRowState.Deleted) {
                return null;
            }
            DataRow row = m_dataSet.DownloaderInfoTable.Rows[0];
            DbDownloaderInfo disInfo = new DbDownloaderInfo();
            FillParamsOfDbDownloaderInfo(disInfo, row);

            return disInfo;
        }

        public bool SetDbMuxInfo(DbMuxInfo muxInfo) {
            // AmcDataBase内に指定した情報が無い場合、無視する
            bool ret = false;
            // Returns true even when nothing is written because the argument is null, so the
            // result cannot tell a stored record from an ignored one.
            if (muxInfo != null) {
                SetDbMuxInfoToDataSet(muxInfo);
            }
            ret = true;
            return ret;
        }

        /// <summary>
        /// Only a null check guards the write; unlike the ID-flag setters, the result stays true
        /// when nothing was written.
        /// </summary>
        public bool SetDbDownloaderInfo(DbDownloaderInfo dwInfo) {
            // AmcDataBase内に指定した情報が無い場合、無視する
            bool ret = false;
            if (dwInfo != null) {
                SetDbDownloaderInfoToDataSet(dwInfo);
            }
            ret = true;
            return ret;
        }

        /// <summary>
        /// The mux record is removed through its helper without any key, matching the single-record
        /// getter.
        /// </summary>
        public void RemoveDbMuxInfo() {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbMuxInfoFromDataSet();
            return;
        }

        /// <summary>
        /// Removes output-file data through its helper; no key goes in and no result comes back.
        /// </summary>
        public void RemoveFsOutputFiles() {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbFsOutputFilesFromDataSet();
            return;
        }

        public void RemoveDbDownloaderInfo() {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbDownloaderInfoFromDataSet();
            return;
        }

        public void RemoveDownloaderConfigInfo() {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbDownloaderConfigInfoFromDataSet();
            return;
        }

        /// <summary>
        /// Like the other keyless removers, this calls its own helper with no argument, so no
        /// record key or outcome passes through.
        /// </summary>
        public void RemoveMessageLevelStruct() {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbMessageLevelStructFromDataSet();
            return;
        }

        public void RemoveDWInfoStruct() {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbDWInfoStructFromDataSet();
            return;
        }

        public void RemoveProcessInfoStruct() {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbProcessInfoStructFromDataSet();
            return;
        }

        public void RemoveBD9InfoStruct() {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbBD9InfoStructFromDataSet();
            return;
        }

        public void RemoveCPSSectorStruct() {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbCPSSectorStructFromDataSet();
            return;
        }

        /// <summary>
        /// Disc information units, list headers and disc information data are removed by an int ID,
        /// unlike the long IDs used by the scenario records above.
        /// </summary>
        public void RemoveDiscInformationUnit(int discInfoUnitId) {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbDiscInformationUnitFromDataSet(discInfoUnitId);
            return;
        }

        public void RemoveListHeader(int listHeaderId) {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbListHeaderFromDataSet(listHeaderId);
            return;
        }


        public void RemoveDiscInformationData(int discInfoDataId) {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbDiscInformationDataFromDataSet(discInfoDataId);
            return;
        }

        public void RemoveDownloaderResultData() {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbDownloaderResultDataFromDataSet();
            return;
        }
        /// <summary>
        /// Volume info is a single-record table: null when it is empty or when row 0 is marked
        /// Deleted, otherwise a new VolumeInfo filled from row 0.
        /// </summary>
        public VolumeInfo GetVolumeInfo() {
            if (m_dataSet.VolumeInfoTable.Rows.Count == 0 ||
                m_dataSet.VolumeInfoTable.Rows[0].RowState == DataRowState.Deleted) {
                return null;
            }
            DataRow row = m_dataSet.VolumeInfoTable.Rows[0];
            VolumeInfo volumeInfo = new VolumeInfo();
            FillParamsOfVolumeInfo(volumeInfo, row);

            return volumeInfo;
        }

        /// <summary>
        /// Null-only gate; true is returned even when volumeInfo is null.
        /// </summary>
        public bool SetVolumeInfo(VolumeInfo volumeInfo) {
            // AmcDataBase内に指定した情報が無い場合、無視する
            bool ret = false;
            if (volumeInfo != null) {
                SetVolumeInfoToDataSet(volumeInfo);
            }
            ret = true;
            return ret;
        }

        /// <summary>
        /// Entries whose lookup fails are skipped, so the result can be shorter than the ID list.
        /// </summary>
        public ArrayList GetFileEntryList() {
            // Builds the list in two passes: GetFileEntryIdList collects the FileIDs, then
            // GetFileEntry looks each one up again by key.
            ArrayList retList = new ArrayList();
            ArrayList fileIdList = GetFileEntryIdList();

            // The foreach casts each element to uint, which matches what GetFileEntryIdList adds.
            foreach (uint fileId in fileIdList) {
                FileEntry fileEntry = GetFileEntry(fileId);
                if (fileEntry != null) {
                    retList.Add(fileEntry);
                }
            }

            return retList;
        }

        /// <summary>
        /// Returns the FileID values of rows that are not marked Deleted, as boxed uints; an empty
        /// table gives an empty list.
        /// </summary>
        public ArrayList GetFileEntryIdList() {
            ArrayList retList = new ArrayList();

            // Select() with no filter skips rows marked Deleted.
            DataRow[] rows = m_dataSet.FileEntriesTable.Select();
            if (rows.Length == 0) {
                return retList;
            }
            // GetObjectsFromRows is given the rows and the FileID column name; its values are then
            // copied into the ArrayList.
            object[] objArray = GetObjectsFromRows(rows, "FileID");
            // The FileID column must hold uint values, since the foreach casts each one and throws
            // InvalidCastException otherwise.
            foreach (uint fileId in objArray) {
                retList.Add(fileId);
            }

            return retList;
        }

        /// <summary>
        /// The uint key is passed to Rows.Find against the FileEntriesTable primary key; null when
        /// no row matches.
        /// </summary>
        public FileEntry GetFileEntry(uint fileId) {
            DataRow row = m_dataSet.FileEntriesTable.Rows.Find(fileId);
            if (row == null) {
                return null;
            }
            FileEntry fileEntry = new FileEntry();
            FillParamsOfFileEntry(fileEntry, row);

            return fileEntry;
        }


        /// <summary>
        /// Builds one DirEntry per non-deleted row of the virtual-package directory table, in the
        /// order returned by Select; an empty table gives an empty list.
        /// </summary>
        public ArrayList GetVirtualPackageList() {
            ArrayList retList = new ArrayList();
            DataRow[] rows = m_dataSet.DirEntryToVirtualPackageDirStructTable.Select();
            foreach (DataRow row in rows) {

                DirEntry dirEntry = new DirEntry();
                FillParamsOfDirEntryToVirtual(dirEntry, row);
                // Always true, since the entry was just constructed, so every selected row is
                // added.
                if (dirEntry != null) {
                    retList.Add(dirEntry);
                }
            }

            return retList;
        }

        /// <summary>
        /// Same construction as GetVirtualPackageList, but over the binding-unit directory table
        /// and with FillParamsOfDirEntryToBinding.
        /// </summary>
        public ArrayList GetBindingUnitList() {
            ArrayList retList = new ArrayList();
            DataRow[] rows = m_dataSet.DirEntryToBindingUnitDirStructTable.Select();
            foreach (DataRow row in rows) {

                DirEntry dirEntry = new DirEntry();
                FillParamsOfDirEntryToBinding(dirEntry, row);
                if (dirEntry != null) {
                    retList.Add(dirEntry);
                }
            }

            return retList;
        }

        /// <summary>
        /// Merges sequence and interleave rows back into one ordered list by Order. For example,
        /// interleave rows with Order 0 and 2 and a sequence row with Order 1 give the walk 0, 1, 2
        /// and return interleave, sequence and interleave units.
        /// </summary>
        public ArrayList GetInterleaveUnit() {
            ArrayList retList = new ArrayList();
            DataRow[] interleaveRows = m_dataSet.InterleaveUnitToInterleaveStructTable.Select();
            DataRow[] sequenceRows = m_dataSet.SequenceUnitToInterleaveStructTable.Select();

            // Keys are the boxed Order values; the lookup below uses a boxed int, so an Order
            // column stored as another numeric type would never match.
            Hashtable hashTable = new Hashtable();
            foreach (DataRow row in interleaveRows) {
                // Both tables share one Order key space; an Order used by an interleave row and a
                // sequence row at once makes Hashtable.Add throw ArgumentException.
                hashTable.Add(row["Order"], row);
            }
            foreach (DataRow row in sequenceRows) {
                hashTable.Add(row["Order"], row);
            }
            // Walks Order values 0..Count-1 and looks each one up, so the merged Order values must
            // run from 0 with no gaps; a missing value yields a null row and the GroupType read
            // throws.
            for (int loopCount = 0; loopCount < hashTable.Count; loopCount++) {
                DataRow row = (DataRow)hashTable[loopCount];
                // Rows whose GroupType is neither sequence nor interleave unit are skipped, so the
                // result can be shorter than the number of rows.
                if ((byte)row["GroupType"] == (byte)(InterleaveGroupType.Sequence)) {
                    // Each type is turned into a GroupUnit by its own fill helper, which returns
                    // the unit instead of filling one that is passed in.
                    GroupUnit groupUnit = FillParamsOfGroupUnitToSequenceUnit(row);
                    retList.Add(groupUnit);
                }
                else if ((byte)row["GroupType"] == (byte)(InterleaveGroupType.Interleave)) {
                    GroupUnit groupUnit = FillParamsOfGroupUnitToInterleaveUnit(row);
                    retList.Add(groupUnit);
                }
            }
            return retList;
        }

        /// <summary>
        /// Two passes like GetFileEntryList: collect the TitleIDs, then look each one up by key and
        /// keep the non-null results.
        /// </summary>
        public ArrayList GetTitleContentsList() {
            ArrayList retList = new ArrayList();
            ArrayList titleIdList = GetTitleIDList();

            // Each element is cast to int, matching the (int) unboxing in GetTitleIDList.
            foreach (int titleId in titleIdList) {
                TitleContents titleContents = GetTitleContents(titleId);
                if (titleContents != null) {
                    retList.Add(titleContents);
                }
            }

            return retList;
        }

        /// <summary>
        /// Returns TitleIDs in the table's row order; the (int) cast needs the column to hold boxed
        /// int values.
        /// </summary>
        public ArrayList GetTitleIDList() {
            ArrayList retList = new ArrayList();

            // Enumerating Rows includes deleted rows, so they are filtered out here before TitleID
            // is read.
            foreach (DataRow row in m_dataSet.TitleContentsToIndexTitleContentsTable.Rows) {
                if (row.RowState != DataRowState.Deleted) {
                    retList.Add((int)row["TitleID"]);
                }
            }
            return retList;
        }

        /// <summary>
        /// Finds the title-contents row by its int TitleID and fills a new TitleContents; null when
        /// absent.
        /// </summary>
        public TitleContents GetTitleContents(int titleID) {
            DataRow row = m_dataSet.TitleContentsToIndexTitleContentsTable.Rows.Find(titleID);
            if (row == null) {
                return null;
            }
            TitleContents titleContents = new TitleContents();
            FillParamsOfContentsFileIdToTitleContents(titleContents, row);

            return titleContents;
        }

        /// <summary>
        /// Returns only the record in row 0; null when the table is empty or row 0 is marked
        /// Deleted.
        /// </summary>
        public ProgressivePlayList GetProgressivePlayList() {
            if (m_dataSet.ProgressivePlayListTable.Rows.Count == 0 ||
                m_dataSet.ProgressivePlayListTable.Rows[0].RowState == DataRowState.Deleted) {
                return null;
            }
            DataRow row = m_dataSet.ProgressivePlayListTable.Rows[0];
            ProgressivePlayList ppList = new ProgressivePlayList();
            FillParamsOfProgressivePlayList(ppList, row);

            return ppList;
        }

        /// <summary>
        /// Single-record read with the same empty and Deleted guard as GetDbMuxInfo.
        /// </summary>
        public LayerInfo GetLayerInfo() {
            if (m_dataSet.LayerInfoTable.Rows.Count == 0 ||
                m_dataSet.LayerInfoTable.Rows[0].RowState == DataRowState.Deleted) {
                return null;
            }
            DataRow row = m_dataSet.LayerInfoTable.Rows[0];
            LayerInfo layerInfo = new LayerInfo();
            FillParamsOfLayerInfo(layerInfo, row);

            return layerInfo;
        }

        /// <summary>
        /// Returns 0 both for no layer record and for any read or cast failure; the column must
        /// hold a boxed byte for the cast to succeed.
        /// </summary>
        public byte GetNumberOfLayers() {
            byte number = 0;
            try {
                if (m_dataSet.LayerInfoTable.Rows.Count == 0 ||
                    m_dataSet.LayerInfoTable.Rows[0].RowState == DataRowState.Deleted) {
                    return number;
                }

                DataRow row = m_dataSet.LayerInfoTable.Rows[0];
                // A row holding a boxed byte 2 returns 2; a boxed int 2 fails the cast and the
                // catch returns 0.
                number = (byte)(row["NumberOfLayer"]);
            }
            catch {
                number = 0;
            }
            return number;
        }

        /// <summary>
        /// Null-only gate; returns true whether or not layerInfo was written.
        /// </summary>
        public bool SetLayerInfo(LayerInfo layerInfo) {
            // AmcDataBase内に指定した情報が無い場合、無視する
            bool ret = false;
            if (layerInfo != null) {
                SetLayerInfoToDataSet(layerInfo);
            }
            ret = true;
            return ret;
        }

        /// <summary>
        /// Replaces the whole file-entry table with the given list: entries found by FileID are
        /// updated, new ones are appended, and rows whose FileID is absent from the list are
        /// deleted.
        /// </summary>
        public bool SetFileEntry(FileEntryList fileEntryList) {
            // For example, with rows for FileIDs 1, 2 and 3 and an incoming list of 2 and 4, row 2
            // is updated, a row for 4 is added, and rows 1 and 3 are deleted. The result is true
            // on every path that returns normally.
            bool ret = false;
            // まずはじめにDatasetの情報を取得する
            DataRow[] fileEntriesTable = m_dataSet.FileEntriesTable.Select();
            // DataSetからコピーしたデータのHashtableを作成する
            Hashtable fileEntriesTableHash = new Hashtable();
            // Snapshot of the rows present before the update, keyed by FileID; whatever is still
            // in it after the loop was not in the incoming list and gets deleted.
            foreach (DataRow row in fileEntriesTable) {
                // Duplicate FileID values among the selected rows would make Hashtable.Add throw
                // ArgumentException.
                fileEntriesTableHash.Add(row["FileID"], row);
            }
            ArrayList fileEntryArray = fileEntryList.GetFileEntryList();
            for (int loopCount = 0; loopCount < fileEntryArray.Count; loopCount++) {
                FileEntry fileEntry = (FileEntry)fileEntryArray[loopCount];
                // 追加・更新処理
                if (fileEntry != null) {
                    // The incoming FileID is looked up through the table's primary key to decide
                    // between update and insert.
                    DataRow row = m_dataSet.FileEntriesTable.Rows.Find(fileEntry.GetFileId());
                    if (row == null) {
                        // NewRow gives a row with this table's schema that is not yet in the
                        // table, so its state is Detached.
                        row = m_dataSet.FileEntriesTable.NewRow();
                        //新規行の場合はIndexを付与の値でセットして行追加する
                    }
                    // Columns are copied onto the row before it is added, so a new row enters the
                    // table already holding its key.
                    SetParamsToFileEntrysTable(fileEntry, row);
                    // A row from NewRow stays Detached until added, so only new rows are added
                    // here; a found row is already in the table and is updated in place.
                    if (row.RowState == DataRowState.Detached) {
                        m_dataSet.FileEntriesTable.Rows.Add(row);
                    }
                }

                // 削除情報は無い仕様
                if (fileEntriesTableHash.Contains(fileEntry.GetFileId())) {
                    // Removing the key marks this FileID as kept, so its row escapes the delete
                    // loop below; the match needs GetFileId() to box to the same type as the
                    // FileID column values.
                    fileEntriesTableHash.Remove(fileEntry.GetFileId());
                }
            }
            // 削除処理
            foreach (DataRow row in fileEntriesTableHash.Values) {
                // DataRow.Delete discards a row still in Added state outright and marks any other
                // row Deleted until changes are accepted.
                row.Delete();
            }
            ret = true;
            return ret;
        }
        /// <summary>
        /// Adds or updates one entry with the same find-or-create steps as SetFileEntry, but
        /// deletes nothing; true is returned even for a null entry.
        /// </summary>
        public bool AddFileEntry(FileEntry fileEntry) {
            bool ret = false;
            // 追加・更新処理
            if (fileEntry != null) {
                DataRow row = m_dataSet.FileEntriesTable.Rows.Find(fileEntry.GetFileId());
                if (row == null) {
                    row = m_dataSet.FileEntriesTable.NewRow();
                    //新規行の場合はIndexを付与の値でセットして行追加する
                }
                SetParamsToFileEntrysTable(fileEntry, row);
                if (row.RowState == DataRowState.Detached) {
                    m_dataSet.FileEntriesTable.Rows.Add(row);
                }
            }
            ret = true;
            return ret;
        }
        /// <summary>
        /// A missing fileId is not an error; the call still returns true.
        /// </summary>
        public bool RemoveFileEntry(uint fileId) {
            bool ret = false;
            // 追加・更新処理
            DataRow row = m_dataSet.FileEntriesTable.Rows.Find(fileId);
            if (row != null) {
                row.Delete();
            }
            ret = true;
            return ret;
        }
        /// <summary>
        /// Same replace-all pattern as SetFileEntry, keyed by DirID; directories missing from the
        /// struct are deleted.
        /// </summary>
        public bool SetVirtualPackageList(VirtualPackageDirStruct vpDirStruct) {
            // For example, rows for DirIDs 10 and 11 and an incoming list holding only 11 lead to
            // 11 being written and 10 being deleted.
            bool ret = false;
            // まずはじめにDatasetの情報を取得する
            DataRow[] interleaveDirRows = m_dataSet.DirEntryToVirtualPackageDirStructTable.Select();
            // DataSetからコピーしたデータのHashtableを作成する
            Hashtable interleaveDirHash = new Hashtable();
            foreach (DataRow row in interleaveDirRows) {
                // The snapshot is keyed by DirID; removing keys below only matches when GetDirId()
                // returns a value of the same boxed type as that column.
                interleaveDirHash.Add(row["DirID"], row);
            }
            ArrayList vpGroupArray = vpDirStruct.GetVirtualPackageList();
            for (int loopCount = 0; loopCount < vpGroupArray.Count; loopCount++) {
                DirEntry dirEntry = (DirEntry)vpGroupArray[loopCount];
                // 追加・更新処理
                if (dirEntry != null) {
                    // Each entry is handed to SetVirtualPackageListToDataSet; the choice between
                    // finding and creating a row is left to that helper rather than made here.
                    SetVirtualPackageListToDataSet(dirEntry);
                }

                // 削除情報は無い仕様
                if (interleaveDirHash.Contains(dirEntry.GetDirId())) {
                    // Keys still present after the loop belong to directories not in the struct,
                    // and their rows are deleted next.
                    interleaveDirHash.Remove(dirEntry.GetDirId());
                }
            }
            // 削除処理
            foreach (DataRow row in interleaveDirHash.Values) {
                row.Delete();
            }
            ret = true;
            return ret;
        }

        /// <summary>
        /// The parent is written first so its updated child list is stored along with the new
        /// entry; a null for either argument skips that write.
        /// </summary>
        public bool AddVirtualPackageDirEntry(DirEntry parentDirEntry, DirEntry dirEntry) {
            bool ret = false;
            // 親ディレクトリの設定変更
            if (parentDirEntry != null) {
                SetVirtualPackageListToDataSet(parentDirEntry);
            }
            if (dirEntry != null) {
                SetVirtualPackageListToDataSet(dirEntry);
            }
            ret = true;
            return ret;
        }
        /// <summary>
        /// The parent is rewritten before the child row is deleted; a dirId with no row only
        /// updates the parent.
        /// </summary>
        public bool RemoveVirtualPackageDirEntry(DirEntry parentDirEntry, uint dirId) {
            bool ret = false;
            // 親ディレクトリの設定変更
            if (parentDirEntry != null) {
                SetVirtualPackageListToDataSet(parentDirEntry);
            }

            // 削除処理
            DataTable interleaveDirTable = m_dataSet.DirEntryToVirtualPackageDirStructTable;
            // Find uses the uint dirId against the table's primary key; a dirId with no row leaves
            // the table unchanged apart from the parent write.
            DataRow row = interleaveDirTable.Rows.Find(dirId);
            if (row != null) {
                row.Delete();
            }
            ret = true;
            return ret;
        }

        // binging Unit Dir Set,Remove Methods       
        public bool SetBindingUnitList(BindingUnitDirStruct buDirStruct) {
            // Same replace-all steps as SetVirtualPackageList, applied to the binding-unit
            // directory table with SetBindingUnitListToDataSet as the writer for each entry.
            bool ret = false;
            // まずはじめにDatasetの情報を取得する
            DataRow[] dirDataRows = m_dataSet.DirEntryToBindingUnitDirStructTable.Select();
            // DataSetからコピーしたデータのHashtableを作成する
            Hashtable dirDataHash = new Hashtable();
            foreach (DataRow row in dirDataRows) {
                // DirID must be unique among the selected rows, or Hashtable.Add throws
                // ArgumentException.
                dirDataHash.Add(row["DirID"], row);
            }
            ArrayList buGroupArray = buDirStruct.GetBindingUnitList();
            for (int loopCount = 0; loopCount < buGroupArray.Count; loopCount++) {
                DirEntry dirEntry = (DirEntry)buGroupArray[loopCount];
                // 追加・更新処理
                if (dirEntry != null) {
                    SetBindingUnitListToDataSet(dirEntry);
                }

                // 削除情報は無い仕様
                if (dirDataHash.Contains(dirEntry.GetDirId())) {
                    dirDataHash.Remove(dirEntry.GetDirId());
                }
            }
            // 削除処理
            foreach (DataRow row in dirDataHash.Values) {
                row.Delete();
            }
            ret = true;
            return ret;
        }

        /// <summary>
        /// Rewrites the parent first, then deletes the child row by dirId; a dirId with no row only
        /// updates the parent. The result is true either way.
        /// </summary>
        public bool RemoveBindingUnitDirEntry(DirEntry parentDirEntry, uint dirId) {
            bool ret = false;
            // 親ディレクトリの設定変更
            if (parentDirEntry != null) {
                SetBindingUnitListToDataSet(parentDirEntry);
            }

            // 削除処理
            DataTable dirTable = m_dataSet.DirEntryToBindingUnitDirStructTable;
            DataRow row = dirTable.Rows.Find(dirId);
            if (row != null) {
                row.Delete();
            }
            ret = true;
            return ret;
        }

        // interleaving set,remove methods
        public bool SetInterleaveGroup(InterleaveGroupingStruct igStruct) {
            // Sequence and interleave groups are reconciled in one pass over the incoming list,
            // each type against its own snapshot, and leftovers in either snapshot are deleted.
            bool ret = false;
            // まずはじめにDatasetの情報を取得する
            DataRow[] sequenceDataRows = m_dataSet.SequenceUnitToInterleaveStructTable.Select();
            DataRow[] interleaveDataRows = m_dataSet.InterleaveUnitToInterleaveStructTable.Select();

            // DataSetからコピーしたデータのHashtableを作成する
            Hashtable sequenceDataHash = new Hashtable();
            Hashtable interleaveDataHash = new Hashtable();
            // GroupID must be unique within each table, or Hashtable.Add throws; the two tables
            // are keyed separately, so the same GroupID may appear in both.
            foreach (DataRow row in sequenceDataRows) {
                sequenceDataHash.Add(row["GroupID"], row);
            }
            foreach (DataRow row in interleaveDataRows) {
                interleaveDataHash.Add(row["GroupID"], row);
            }

            ArrayList moveGroupArray = igStruct.GetGroupUnit();
            for (int loopCount = 0; loopCount < moveGroupArray.Count; loopCount++) {
                GroupUnit groupUnit = (GroupUnit)moveGroupArray[loopCount];
                // 追加・更新処理
                if (groupUnit.GetInterleaveGroupType() == (byte)InterleaveGroupType.Sequence) {
                    // loopCount is the group's index in the whole incoming list, counted across
                    // both group types, and is passed to the writer along with the unit; for
                    // [sequence A, interleave B, sequence C] the indexes are 0, 1 and 2.
                    SetSequenceUnitToDataSet(groupUnit, loopCount);
                    if (sequenceDataHash.Contains(groupUnit.GetGroupId())) {
                        sequenceDataHash.Remove(groupUnit.GetGroupId());
                    }
                }
                else if (groupUnit.GetInterleaveGroupType() == (byte)InterleaveGroupType.Interleave) {
                    SetInterleaveUnitToDataSet(groupUnit, loopCount);
                    if (interleaveDataHash.Contains(groupUnit.GetGroupId())) {
                        interleaveDataHash.Remove(groupUnit.GetGroupId());
                    }
                }
            }
            // 削除処理
            foreach (DataRow row in sequenceDataHash.Values) {
                row.Delete();
            }
            foreach (DataRow row in interleaveDataHash.Values) {
                row.Delete();
            }

            ret = true;
            return ret;
        }

        // Title Contents set,remove methods

        public bool SetTitleContents(IndexTitleContents itContents) {
            // Replace-all keyed by TitleID: each incoming title is written, and title rows whose
            // TitleID is not in the list are deleted.
            bool ret = false;
            // まずはじめにDatasetの情報を取得する
            DataRow[] contentsToITCDataRows = m_dataSet.TitleContentsToIndexTitleContentsTable.Select();
            // DataSetからコピーしたデータのHashtableを作成する
            Hashtable contentsToITCDataHash = new Hashtable();
            foreach (DataRow row in contentsToITCDataRows) {
                // GetTitleIDList reads TitleID as a boxed int, so GetTitleId() needs to box to the
                // same type for the key removal below to match.
                contentsToITCDataHash.Add(row["TitleID"], row);
            }
            ArrayList ccContentsArray = itContents.GetTitleContentsList();
            for (int loopCount = 0; loopCount < ccContentsArray.Count; loopCount++) {
                TitleContents titleContents = (TitleContents)ccContentsArray[loopCount];
                // 追加・更新処理
                if (titleContents != null) {
                    // Writing each title is left to SetTitleContentsToDataSet, the same helper
                    // UpdateTitleContents uses.
                    SetTitleContentsToDataSet(titleContents);
                }


                // Runs even when titleContents is null, which throws NullReferenceException.
                if (contentsToITCDataHash.Contains(titleContents.GetTitleId())) {
                    contentsToITCDataHash.Remove(titleContents.GetTitleId());
                }
            }
            // 削除処理
            foreach (DataRow row in contentsToITCDataHash.Values) {
                // Rows left in the snapshot are titles absent from the incoming list.
                row.Delete();
            }

            ret = true;
            return ret;
        }

        /// <summary>
        /// Writes a single title without deleting others; a null argument is ignored and true is
        /// still returned.
        /// </summary>
        public bool UpdateTitleContents(TitleContents TitleContents) {
            bool ret = false;
            // まずはじめにDatasetの情報を取得する
            // 追加・更新処理
            if (TitleContents != null) {
                SetTitleContentsToDataSet(TitleContents);
            }
            ret = true;
            return ret;
        }

        /// <summary>
        /// Replace-all by PlayListFileID for the progressive playlist table.
        /// </summary>
        public bool SetProgressivePlayList(ProgressivePlayList ppList) {
            // Unlike the other replace-all setters, the whole ProgressivePlayList object is
            // written once, and its list of playlist file IDs decides which existing rows survive.
            // For example, rows for IDs 1 and 2 and an incoming ID list of 2 lead to row 1 being
            // deleted.
            bool ret = false;
            // まずはじめにDatasetの情報を取得する
            DataRow[] PPRows = m_dataSet.ProgressivePlayListTable.Select();
            // DataSetからコピーしたデータのHashtableを作成する
            Hashtable PPHash = new Hashtable();
            foreach (DataRow row in PPRows) {
                // Duplicate PlayListFileID values among the rows would make Hashtable.Add throw
                // ArgumentException.
                PPHash.Add(row["PlayListFileID"], row);
            }
            // 追加・更新処理
            if (ppList != null) {
                // A single call writes the whole object; how it maps onto rows is up to
                // SetProgressivePlayListToDataSet.
                SetProgressivePlayListToDataSet(ppList);
            }

            // ppList is dereferenced here even though the write above allows null, so a null
            // argument throws rather than clearing the table.
            foreach (uint id in ppList.GetPlayListFileId()) {
                // The IDs must be boxed as uint to match the stored keys; Hashtable compares boxed
                // values by type as well, so a differently typed key would never match.
                if (PPHash.Contains(id)) {
                    PPHash.Remove(id);
                }
            }
            // 削除処理
            foreach (DataRow row in PPHash.Values) {
                row.Delete();
            }

            ret = true;
            return ret;
        }
        /// <summary>
        /// Returns true whether or not a row with that file ID existed.
        /// </summary>
        public bool RemoveProgressivePlayList(uint fileId) {
            bool ret = false;
            // 削除処理
            DataTable ppTable = m_dataSet.ProgressivePlayListTable;
            // The uint fileId is looked up through the table's primary key; a found row is marked
            // Deleted, or discarded if it was newly added.
            DataRow row = ppTable.Rows.Find(fileId);
            if (row != null) {
                row.Delete();
            }
            ret = true;
            return ret;
        }

        /// <summary>
        /// Project information is a single-record table read from row 0, with the same empty and
        /// Deleted guard as the other single-record getters.
        /// </summary>
        public ProjectDesc GetProjectDesc() {
            if (m_dataSet.ProjectInfoTable.Rows.Count == 0 ||
                m_dataSet.ProjectInfoTable.Rows[0].RowState == DataRowState.Deleted) {
                return null;
            }
            DataRow row = m_dataSet.ProjectInfoTable.Rows[0];
            ProjectDesc projectDesc = new ProjectDesc();
            FillParamsOfProjectDesc(projectDesc, row);

            return projectDesc;
        }

        /// <summary>
        /// Null-only gate; returns true whether or not data was written.
        /// </summary>
        public bool SetProjectDesc(ProjectDesc data) {
            // AmcDataBase内に指定した情報が無い場合、無視する
            bool ret = false;
            if (data != null) {
                SetDbProjectDescToDataSet(data);
            }
            ret = true;
            return ret;
        }

        /// <summary>
        /// Removes the project record through its helper, with no key.
        /// </summary>
        public void RemoveProjectDesc() {
            // AmcDataBase内に指定した情報が無くても処理を実行す
            // DataSetからのみ削除する
            DeleteDbProjectInfoFromDataSet();
            return;
        }
    }
}
