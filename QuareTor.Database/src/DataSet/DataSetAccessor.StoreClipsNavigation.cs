using System;
using System.Collections;
using System.Data;

namespace QuareTor.Database.DataSet
{
    /// <summary>
    /// DBDataSetを使ってオブジェクトの登録／取得を操作するクラスです。
    /// </summary>
    public partial class DataSetAccessor
    {
        /// <summary>
        /// ClipInfoの参照情報をデータセットに設定する。
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="clipInfo">The clip info.</param>
        protected void SetDbRefOfClipInfoToDataSetCore(DataRow row , DbClipInfo clipInfo) {
            // Both reference lists of the clip are merged against the child rows already under
            // this clip row. Rows that still match are kept, missing ones are created, and rows no
            // longer listed are deleted.
            DataTable refPlayItemInfosTable =  m_dataSet.RefPlayItemInfoTable;
            DataTable refSubPlayItemInfosTable =  m_dataSet.RefSubPlayItemInfoTable;

            // RefPlayItemInfosToClipInfosRelationをマージ
            DataRow[] refPlayItemInfoRows			= row.GetChildRows(m_dataSet.RefPlayItemInfosToOwnerClipInfoRelation);

            // Every existing child row starts in this table as a deletion candidate, keyed by its
            // row ID. Hashtable.Add throws ArgumentException on a duplicate key, so the row IDs
            // must be unique.
            Hashtable playItemInfoHashtable = new Hashtable();
            foreach(DataRow refPlayItemInfoRow in refPlayItemInfoRows) {
                playItemInfoHashtable.Add(refPlayItemInfoRow["RefPlayItemInfoID"] , refPlayItemInfoRow);
            }
            foreach(DbRefPlayItemInfo refPlayItemInfo in clipInfo.GetRefPlayItemInfoList()) {
                bool isContained = false;
                foreach(DataRow refPlayItemInfoRow in refPlayItemInfoRows) {
                    // A row matches on the triple of play list, play item and angle. The casts
                    // unbox, so they throw InvalidCastException if a column holds DBNull or its
                    // type is not exactly long or int.
                    if ( (long)refPlayItemInfoRow["PlayListId"] == refPlayItemInfo.GetPlayListId() &&
                        (long)refPlayItemInfoRow["PlayItemId"] == refPlayItemInfo.GetPlayItemId() &&
                        (int)refPlayItemInfoRow["AngleID"] == refPlayItemInfo.GetAngleId() ) {

                            // A matched row is taken out of the deletion candidates, so it
                            // survives the sweep below.
                            playItemInfoHashtable.Remove(refPlayItemInfoRow["RefPlayItemInfoID"]);
                            isContained = true;
                            // Only the first matching row is claimed. A second row with the same
                            // triple stays a candidate and is deleted, which leaves a single row
                            // per triple.
                            break;
                    }
                }
                if (!isContained) {
                    DataRow newRow = refPlayItemInfosTable.NewRow();
                    UpdateRowOfRefPlayItemInfos(newRow , refPlayItemInfo , clipInfo.GetId());
                    if (newRow.RowState == DataRowState.Detached) {
                        refPlayItemInfosTable.Rows.Add(newRow);
                    }
                }
            }
            // Deletion runs only after every listed reference has been matched. Deleting inside
            // the loop would drop rows that a later entry still matches.
            foreach(DataRow hashedRow in playItemInfoHashtable.Values) {
                hashedRow.Delete();
            }

            // RefSubPlayItemInfosToClipInfosRelationをマージ
            Hashtable subPlayItemInfoHashtable = new Hashtable();
            // The same merge is repeated for sub play items, keyed on play list, sub path and sub
            // play item. The variable is reused, but from here on it holds the sub play item child
            // rows.
            refPlayItemInfoRows			= row.GetChildRows(m_dataSet.RefSubPlayItemInfosToOwnerClipInfoRelation);
            foreach(DataRow refPlayItemInfoRow in refPlayItemInfoRows) {
                subPlayItemInfoHashtable.Add(refPlayItemInfoRow["RefSubPlayItemInfoID"] , refPlayItemInfoRow);
            }
            foreach(DbRefSubPlayItemInfo refSubPlayItemInfo in clipInfo.GetRefSubPlayItemInfoList()) {
                bool isContained = false;
                foreach(DataRow refPlayItemInfoRow in refPlayItemInfoRows) {
                    if ( (long)refPlayItemInfoRow["PlayListId"] == refSubPlayItemInfo.GetPlayListId() &&
                        (long)refPlayItemInfoRow["SubPathId"] == refSubPlayItemInfo.GetSubPathId() &&
                        (long)refPlayItemInfoRow["SubPlayItemId"] == refSubPlayItemInfo.GetSubPlayItemId() ) {

                            subPlayItemInfoHashtable.Remove(refPlayItemInfoRow["RefSubPlayItemInfoID"]);
                            isContained = true;
                            break;
                    }
                }
                if (!isContained) {
                    DataRow newRow = refSubPlayItemInfosTable.NewRow();
                    UpdateRowOfRefSubPlayItemInfos(newRow , refSubPlayItemInfo , clipInfo.GetId());
                    if (newRow.RowState == DataRowState.Detached) {
                        refSubPlayItemInfosTable.Rows.Add(newRow);
                    }
                }
            }
            // Sub play item rows that no entry claimed are removed here. For a row never
            // committed, Delete detaches it outright; otherwise the row is marked Deleted until
            // changes are accepted.
            foreach(DataRow hashedRow in subPlayItemInfoHashtable.Values) {
                hashedRow.Delete();
            }
        }
        
        /// <summary>
        /// DbRefPlayItemInfo内容から行に値を設定する。
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="refPlayItemInfo">The ref play item info.</param>
        /// <param name="clipInfoId">The clip info id.</param>
        protected void UpdateRowOfRefPlayItemInfos(DataRow row , DbRefPlayItemInfo refPlayItemInfo , long clipInfoId) {
            // This sets only the owner link and the key triple. Any other column keeps its default
            // or its previous value.
            row["OwnerID"]			= clipInfoId;
            row["PlayListId"]       = refPlayItemInfo.GetPlayListId();
            row["PlayItemId"]       = refPlayItemInfo.GetPlayItemId();
            row["AngleID"]			= refPlayItemInfo.GetAngleId();
        }

        /// <summary>
        /// DbRefSubPlayItemInfo内容から行に値を設定する。
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="refSubPlayItemInfo">The ref sub play item info.</param>
        /// <param name="clipInfoId">The clip info id.</param>
        protected void UpdateRowOfRefSubPlayItemInfos(DataRow row , DbRefSubPlayItemInfo refSubPlayItemInfo , long clipInfoId) {
            // This sets only the owner link and the key triple for a sub play item.
            row["OwnerID"]			= clipInfoId;
            row["PlayListId"]       = refSubPlayItemInfo.GetPlayListId();
            row["SubPathId"]        = refSubPlayItemInfo.GetSubPathId();
            row["SubPlayItemId"]    = refSubPlayItemInfo.GetSubPlayItemId();
        }

        /// <summary>
        /// Adds the row of ref play item infos.
        /// </summary>
        /// <param name="clipInfoId">The clip info id.</param>
        /// <param name="playListId">The play list id.</param>
        /// <param name="playItemId">The play item id.</param>
        /// <param name="angleId">The angle id.</param>
        /// <returns></returns>
        protected bool AddRowOfRefPlayItemInfos(long clipInfoId , long playListId , long playItemId , int angleId) {
            bool ret = false;
            DataRow addRow = null;

            // ID,属性値で、既に登録されているかチェック
            ArrayList refPlayItemInfoRows			=  SelectDataRows(m_dataSet.RefPlayItemInfoTable , "OwnerID" , clipInfoId);
            foreach(DataRow refPlayItemInfoRow in refPlayItemInfoRows) {
                // Equals compares the boxed cell by type as well as value. For example,
                // 5L.Equals((object)5) is false, so PlayListId and PlayItemId must be stored as
                // long, and AngleID as int, for a match to be found.
                if (playListId.Equals(refPlayItemInfoRow["PlayListId"]) && playItemId.Equals(refPlayItemInfoRow["PlayItemId"]) && angleId.Equals(refPlayItemInfoRow["AngleID"])) {
                    // 追加データ行が見つかったので終了
                    addRow = refPlayItemInfoRow;
                    break;
                }
            }
            // 見つからなかった場合、新たに生成
            if (addRow == null) {
                addRow = m_dataSet.RefPlayItemInfoTable.NewRow();
                addRow["OwnerID"] = clipInfoId;
                addRow["PlayListId"]       = playListId;
                addRow["PlayItemId"]       = playItemId;
                addRow["AngleID"]       = angleId;

                // データ行を追加
                m_dataSet.RefPlayItemInfoTable.Rows.Add(addRow);
                // True means a new row was added. False means the reference was already present.
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Adds the row of ref subplay item infos.
        /// </summary>
        /// <param name="clipInfoId">The clip info id.</param>
        /// <param name="playListId">The play list id.</param>
        /// <param name="subPathId">The sub path id.</param>
        /// <param name="subPlayItemId">The sub play item id.</param>
        /// <returns></returns>
        protected bool AddRowOfRefSubPlayItemInfos(long clipInfoId , long playListId , long subPathId , long subPlayItemId) {
            bool ret = false;
            DataRow addRow = null;

            // ID,属性値で、既に登録されているかチェック
            ArrayList refSubPlayItemInfoRows			=  SelectDataRows(m_dataSet.RefSubPlayItemInfoTable , "OwnerID" , clipInfoId);
            foreach(DataRow refSubPlayItemInfoRow in refSubPlayItemInfoRows) {
                // Same type-sensitive matching as for play items. All three values must be stored
                // as long.
                if (playListId.Equals(refSubPlayItemInfoRow["PlayListId"]) && subPathId.Equals(refSubPlayItemInfoRow["SubPathId"]) && subPlayItemId.Equals(refSubPlayItemInfoRow["SubPlayItemId"])) {
                    // 追加データ行が見つかったので終了
                    addRow = refSubPlayItemInfoRow;
                    break;
                }
            }
            // 見つからなかった場合、新たに生成
            if (addRow == null) {
                addRow = m_dataSet.RefSubPlayItemInfoTable.NewRow();
                addRow["OwnerID"] = clipInfoId;
                addRow["PlayListId"] = playListId;
                addRow["SubPathId"] = subPathId;
                addRow["SubPlayItemId"] = subPlayItemId;

                // データ行を追加
                m_dataSet.RefSubPlayItemInfoTable.Rows.Add(addRow);
                ret = true;
            }

            return ret;
        }
        /// <summary>
        /// Removes the row of ref play item infos.
        /// </summary>
        /// <param name="clipInfoId">The clip info id.</param>
        /// <param name="playListId">The play list id.</param>
        /// <param name="playItemId">The play item id.</param>
        /// <param name="angleId">The angle id.</param>
        /// <returns></returns>
        protected bool RemoveRowOfRefPlayItemInfos(long clipInfoId , long playListId , long playItemId , int angleId) {
            bool ret = false;

            DataRow targetRow = null;
            // 指定のClipInfoから指定のRefPlayItemInfoを削除
            ArrayList refPlayItemInfoRows			=  SelectDataRows(m_dataSet.RefPlayItemInfoTable , "OwnerID" , clipInfoId);
            // Only the first row under this clip that matches the triple is removed. A duplicate
            // row with the same triple would remain.
            foreach(DataRow refPlayItemInfoRow in refPlayItemInfoRows) {
                if (playListId.Equals(refPlayItemInfoRow["PlayListId"]) && playItemId.Equals(refPlayItemInfoRow["PlayItemId"]) && angleId.Equals(refPlayItemInfoRow["AngleID"])) {
                    // 削除データ行が見つかったので終了
                    targetRow = refPlayItemInfoRow;
                    break;
                }
            }
            // 見つかった場合、データ実態を削除
            if (targetRow != null) {
                // False is returned when nothing matched, so removing an absent reference is not
                // an error.
                targetRow.Delete();
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Removes the row of ref subplay item infos.
        /// </summary>
        /// <param name="clipInfoId">The clip info id.</param>
        /// <param name="playListId">The play list id.</param>
        /// <param name="subPathId">The sub path id.</param>
        /// <param name="subPlayItemId">The sub play item id.</param>
        /// <returns></returns>
        protected bool RemoveRowOfRefSubPlayItemInfos(long clipInfoId , long playListId , long subPathId , long subPlayItemId) {
            bool ret = false;

            DataRow targetRow = null;
            // 指定のClipInfoから指定のRefSubPlayItemInfoを削除
            ArrayList refSubPlayItemInfoRows			=  SelectDataRows(m_dataSet.RefSubPlayItemInfoTable , "OwnerID" , clipInfoId);
            // Same first-match rule for sub play items: one matching row at most is removed per
            // call.
            foreach(DataRow refSubPlayItemInfoRow in refSubPlayItemInfoRows) {
                if (playListId.Equals(refSubPlayItemInfoRow["PlayListId"]) && subPathId.Equals(refSubPlayItemInfoRow["SubPathId"]) && subPlayItemId.Equals(refSubPlayItemInfoRow["SubPlayItemId"])) {
                    // 削除データ行が見つかったので終了
                    targetRow = refSubPlayItemInfoRow;
                    break;
                }
            }
            // 見つかった場合、データ実態を削除
            if (targetRow != null) {
                // For a row added but never committed, Delete detaches it entirely. Otherwise the
                // row is marked Deleted.
                targetRow.Delete();
                ret = true;
            }

            return ret;
        }


        /// <summary>
        /// ClipStreamInfoをデータセットクリップストリーム情報テーブルを更新する。
        /// </summary>
        /// <param name="clipStreamInfo">The clip stream info.</param>
        /// <returns></returns>
        protected long UpdateRowOfClipStreamInfos(DbClipStreamInfo clipStreamInfo) {
            DataTable clipStreamTable		= m_dataSet.ClipStreamInfoTable;
            // A new row is always created here, never looked up, so each call stands for a new
            // stream info entry.
            DataRow newRow = clipStreamTable.NewRow();
            UpdateRowOfClipStream(newRow , clipStreamInfo);
            if (newRow.RowState == DataRowState.Detached) {
                clipStreamTable.Rows.Add(newRow);
            }

            // The returned ID is read from the row after its fields are filled. The unboxing cast
            // requires StreamInfoID to be a non-null long at this point.
            return (long)newRow["StreamInfoID"];
        }

        /// <summary>
        /// Updates the row of clip stream time info.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="streamTimeInfo">The stream time info.</param>
        /// <returns></returns>
        protected long UpdateRowOfClipStreamTimeInfo(DataRow row , DbStreamTimeInfo streamTimeInfo) {
            // The caller supplies the row; this method writes only the three timing columns into
            // it.
            DataTable dataTable		= m_dataSet.ClipStreamInfoTable;
            UpdateRowOfClipStreamTimeInfoCore(row , streamTimeInfo);
            if (row.RowState == DataRowState.Detached) {
                dataTable.Rows.Add(row);
            }

            // StreamInfoID must already hold a long, or the unboxing cast throws.
            return (long)row["StreamInfoID"];
        }

        /// <summary>
        /// Updates the row of clip stream time info core.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="stInfo">The stream time info.</param>
        protected void UpdateRowOfClipStreamTimeInfoCore(DataRow row , DbStreamTimeInfo stInfo) {
            // Each timing value is written only when its flag is set; otherwise DBNull is stored.
            // Because of this, a cleared flag also wipes a value written earlier, rather than
            // leaving it.
            if (stInfo.IsOffsetFlg()) {
                row["Offset"]			= stInfo.GetOffset();
            }
            else {
                row["Offset"]			= DBNull.Value;
            }
            if (stInfo.IsDurationFlg()) {
                row["Duration"]			= stInfo.GetDuration();
            }
            else {
                row["Duration"]			= DBNull.Value;
            }
            if (stInfo.IsOffsetFromVideoFlg()) {
                row["OffsetFromVideo"]			= stInfo.GetOffsetFromVideo();
            }
            else {
                row["OffsetFromVideo"]			= DBNull.Value;
            }

            return;
        }

        /// <summary>
        /// 指定のIDのStreamInfoのDataRowに値をセットする
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="clipStreamInfo">The clip stream info.</param>
        private void UpdateRowOfClipStream(DataRow row , DbClipStreamInfo clipStreamInfo) {

            // Each optional field maps its flag to either the value or DBNull, so the row always
            // mirrors the object's current flags.
            if (clipStreamInfo.IsParentObjectIdFlg()) {
                row["ParentObjectID"]			= clipStreamInfo.GetParentObjectId();
            }
            else {
                row["ParentObjectID"]			= DBNull.Value;
            }
            if (clipStreamInfo.IsClipStreamTypeFlg()) {
                row["ClipStreamType"]			= clipStreamInfo.GetClipStreamType();
            }
            else {
                row["ClipStreamType"]			= DBNull.Value;
            }
            if (clipStreamInfo.IsStreamAssetIdFlg()) {
                row["StreamAssetId"]			= clipStreamInfo.GetStreamAssetId();
            }
            else {
                row["StreamAssetId"]			= DBNull.Value;
            }
            if (clipStreamInfo.IsStreamObjectTypeFlg()) {
                row["StreamObjectType"]			= clipStreamInfo.GetStreamObjectType();
            }
            else {
                row["StreamObjectType"]			= DBNull.Value;
            }
            // The timing part repeats the same flag-to-DBNull rule. GetStreamTimeInfo must not
            // return null, because its flags are read at once.
            DbStreamTimeInfo stInfo = clipStreamInfo.GetStreamTimeInfo();
            if (stInfo.IsOffsetFlg()) {
                row["Offset"]			= stInfo.GetOffset();
            }
            else {
                row["Offset"]			= DBNull.Value;
            }
            if (stInfo.IsDurationFlg()) {
                row["Duration"]			= stInfo.GetDuration();
            }
            else {
                row["Duration"]			= DBNull.Value;
            }
            if (stInfo.IsOffsetFromVideoFlg()) {
                row["OffsetFromVideo"]			= stInfo.GetOffsetFromVideo();
            }
            else {
                row["OffsetFromVideo"]			= DBNull.Value;
            }

        }

        /// <summary>
        /// Sets the db coeff to data set.
        /// </summary>
        /// <param name="coeff">The coeff.</param>
        protected void SetDbCoeffToDataSet(DbDownMixCoefficient coeff) {
            // The shared base data is written first, then the coefficient tables.
            SetDbDataObjectBaseToDataSet(coeff);
            SetDbCoeffToDataSetCore(coeff);
        }

        /// <summary>
        /// Sets the db coeff to data set core.
        /// </summary>
        /// <param name="coeff">The coeff.</param>
        protected void SetDbCoeffToDataSetCore(DbDownMixCoefficient coeff) {
            DataTable coeffsTable			= m_dataSet.CoeffsTable;

            // Rows.Find requires the table to have a primary key. The coefficient ID is the key,
            // so each coefficient keeps one row.
            DataRow row = coeffsTable.Rows.Find(coeff.GetId());

            // 新規作成の場合
            if (row == null) {
                row			= coeffsTable.NewRow();
                // The ID is set only on creation, so an existing row keeps its key.
                row["ID"]   = coeff.GetId();
            }

            // Coeffのメンバをセット
            UpdateRowOfCoeffs(row , coeff);

            if (row.RowState == DataRowState.Detached) {
                coeffsTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Updates the row of coeffs.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="coeff">The coeff.</param>
        protected void UpdateRowOfCoeffs(DataRow row , DbDownMixCoefficient coeff) {
            // CoeffEntriesToOwnerCoeffRelationをマージ
            DataRow[] coeffEntryRows			= row.GetChildRows(m_dataSet.CoeffEntriesToOwnerCoeffRelation);

            // Existing entry rows are keyed by their Order value and matched by list position.
            // Entry N of the object reuses the row whose Order equals N.
            Hashtable coeffEntryHashtable = new Hashtable();
            foreach(DataRow coeffEntryRow in coeffEntryRows) {
                // Hashtable.Add throws ArgumentException if two entry rows of one coefficient
                // share an Order value.
                coeffEntryHashtable.Add(coeffEntryRow["Order"] , coeffEntryRow);
            }
            DataRow coeffEntryRowToUpdate;
            object checkObject;
            int index = 0;
            foreach(DbCoefficientEntry coeffEntry in coeff.GetCoefficientEntryList()) {
                coeffEntryRowToUpdate = null;

                // The lookup key is a boxed int. It finds a row only if the Order column itself
                // holds an int, because a boxed long with the same value is a different key.
                checkObject = coeffEntryHashtable[index];
                // ハッシュテーブルに存在 ⇒ 更新するのでハッシュテーブルから削除して、更新対象行をセットしておく
                if (checkObject != null) {
                    coeffEntryRowToUpdate = (DataRow)checkObject;
                    // A reused row is removed from the candidates, so it is not deleted below.
                    coeffEntryHashtable.Remove(index);
                }

                // A null row tells the callee to create a new one. The position is also written as
                // the new Order, so the positions stay 0, 1, 2 and so on.
                UpdateRowOfCoeffEntries(coeffEntryRowToUpdate , coeffEntry , coeff.GetId() , index);

                ++index;
            }

            // ハッシュテーブルに残った行は逆参照しないものなので、消す
            foreach(DataRow deleteRow in coeffEntryHashtable.Values) {
                // Entries beyond the current list length are removed. For example, a list
                // shrinking from 4 to 2 entries deletes the rows with Order 2 and 3.
                DeleteRowOfCoeffEntry(deleteRow);
            }
        }

        /// <summary>
        /// Updates the row of coeff entries.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="coeffEntry">The coeff entry.</param>
        /// <param name="ownerId">The owner id.</param>
        /// <param name="order">The order.</param>
        protected void UpdateRowOfCoeffEntries(DataRow row , DbCoefficientEntry coeffEntry , long ownerId , int order) {
            DataTable dataTable				= m_dataSet.CoeffEntriesTable;
            DataRow[] coeffInfoRows = null;
            // A new entry row has no children yet, so only an existing row needs its coefficient
            // info rows collected for merging.
            if (row == null) {
                row			= dataTable.NewRow();
            }
            else {
                // 子要素のCoeffInfoRowTableも取得しておく
                coeffInfoRows			= row.GetChildRows(m_dataSet.CoeffInfosToOwnerCoeffEntryRelation);
            }
            row["RefToStreamIndex"]			= coeffEntry.GetRefToStreamIndex();
            row["OwnerID"]			= ownerId;
            row["Order"]			= order;
            if (row.RowState == DataRowState.Detached) {
                dataTable.Rows.Add(row);
            }

            // CoeffInfoの更新
            long coeffEntryId = (long)row["CoeffEntryID"];

            Hashtable coeffInfoHashmap = new Hashtable();
            if (coeffInfoRows != null) {
                foreach(DataRow coeffEntryRow in coeffInfoRows) {
                    // Info rows are keyed by Order, with the same int-key rule and duplicate-key
                    // exception as the entry rows.
                    coeffInfoHashmap.Add(coeffEntryRow["Order"] , coeffEntryRow);
                }
            }
            DataRow coeffInfoRowToUpdate;
            object coeffInfoCheckObject;
            int coeffIndex = 0;
            foreach(DbCoefficientInfo coeffInfo in coeffEntry.GetCoefficientInfoList()) {
                coeffInfoRowToUpdate = null;

                // Info N of this entry reuses the existing row whose Order equals N.
                coeffInfoCheckObject = coeffInfoHashmap[coeffIndex];
                // ハッシュテーブルに存在 ⇒ 更新するのでハッシュテーブルから削除して、更新対象行をセットしておく
                if (coeffInfoCheckObject != null) {
                    coeffInfoRowToUpdate = (DataRow)coeffInfoCheckObject;
                    coeffInfoHashmap.Remove(coeffIndex);
                }

                UpdateRowOfCoeffInfos(coeffInfoRowToUpdate , coeffInfo , coeffEntryId , coeffIndex);

                ++coeffIndex;
            }

            // ハッシュテーブルに残った行は逆参照しないものなので、消す
            foreach(DataRow deleteRow in coeffInfoHashmap.Values) {
                // Info rows beyond the new list length are deleted. Their own children are not
                // visited here.
                deleteRow.Delete();
            }

        }

        /// <summary>
        /// Updates the row of coeff infos.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="coeffInfo">The coeff info.</param>
        /// <param name="ownerId">The owner id.</param>
        /// <param name="order">The order.</param>
        protected void UpdateRowOfCoeffInfos(DataRow row , DbCoefficientInfo coeffInfo , long ownerId , int order) {
            DataTable dataTable				= m_dataSet.CoeffInfosTable;
            // A null row means the position had no existing row, so a fresh one is created.
            if (row == null) {
                row			= dataTable.NewRow();
            }
            row["MixPhaseLeft"]			= coeffInfo.GetMixPhaseLeft();
            row["MixPhaseRight"]			= coeffInfo.GetMixPhaseRight();
            row["DownMixCoeffLeft"]			= coeffInfo.GetDownMixCoefficientLeft();
            row["DownMixCoeffRight"]			= coeffInfo.GetDownMixCoefficientRight();
            // The owner and order are rewritten even on a reused row, so the row always reflects
            // its current entry and position.
            row["OwnerID"]			= ownerId;
            row["Order"]			= order;
            if (row.RowState == DataRowState.Detached) {
                dataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Sets the db first playback to data set.
        /// </summary>
        /// <param name="fpb">The fpb.</param>
        protected void SetDbFirstPlaybackToDataSet(DbFirstPlayback fpb) {
            SetDbDataObjectBaseToDataSet(fpb);
            SetDbFirstplaybackToDataSetCore(fpb);
        }

        /// <summary>
        /// Sets the db top menu to data set.
        /// </summary>
        /// <param name="top">The top.</param>
        protected void SetDbTopMenuToDataSet(DbTopMenu top) {
            SetDbDataObjectBaseToDataSet(top);
            SetDbTopMenuToDataSetCore(top);
        }

        /// <summary>
        /// FirstPlaybackをデータセットに設定する
        /// </summary>
        /// <param name="scenario">The Index.</param>
        protected void SetDbFirstplaybackToDataSetCore(ScenarioBase scenario) {
            DataTable dataTable				= m_dataSet.FirstPlaybacksTable;

            // The first playback row holds only its ID here. The other index fields are stored in
            // IndexBases under the same ID.
            DataRow row = dataTable.Rows.Find(scenario.GetId());

            // 新規作成の場合
            if (row == null) {
                row			= dataTable.NewRow();
                row["ID"]	= scenario.GetId();
            }

            // The shared index row is written under the same ID, so the two tables stay paired by
            // ID.
            SetDbIndexBaseToDataSetCore(scenario);

            if (row.RowState == DataRowState.Detached) {
                dataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// TopMenuをデータセットに設定する
        /// </summary>
        /// <param name="scenario">The Index.</param>
        protected void SetDbTopMenuToDataSetCore(ScenarioBase scenario) {
            DataTable dataTable				= m_dataSet.TopMenusTable;

            // The top menu row also holds only its ID, with its fields stored in IndexBases.
            DataRow row = dataTable.Rows.Find(scenario.GetId());

            // 新規作成の場合
            if (row == null) {
                row			= dataTable.NewRow();
                row["ID"]	= scenario.GetId();
            }

            SetDbIndexBaseToDataSetCore(scenario);

            if (row.RowState == DataRowState.Detached) {
                dataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Sets the db index base to data set core.
        /// </summary>
        /// <param name="scenario">The scenario.</param>
        protected void SetDbIndexBaseToDataSetCore(ScenarioBase scenario) {
            DataTable dataTable = m_dataSet.IndexBasesTable;
            DataRow row = dataTable.Rows.Find(scenario.GetId());
            // ID and BDID are written only when the row is created. A later call never moves an
            // existing index row to another BD.
            if (row == null) {
                row			= dataTable.NewRow();
                row["ID"]	= scenario.GetId();
                row["BDID"]	= scenario.GetBdId();
            }

            UpdateRowOfIndexBases(row , scenario);

            if (row.RowState == DataRowState.Detached) {
                dataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Updates the row of index bases.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="scenario">The scenario.</param>
        protected void UpdateRowOfIndexBases(DataRow row , ScenarioBase scenario) {
            // MOID becomes DBNull when the reference flag is clear, so clearing the flag removes
            // any reference stored earlier.
            row["MOID"]	= (scenario.IsMoIdRefFlg() ? (object)scenario.GetMoIdRef() : DBNull.Value );
            row["IndexObjectType"]	= scenario.GetIndexObjectType();
            row["HdmvTitlePlaybackType"]	= scenario.GetHdmvTitlePlaybackType();
            row["BdjTitlePlaybackType"]	= scenario.GetBdjTitlePlaybackType();
        }
        /// <summary>
        /// Sets the db title to data set.
        /// </summary>
        /// <param name="title">The title.</param>
        protected void SetDbTitleToDataSet(DbTitle title) {
            SetDbDataObjectBaseToDataSet(title);
            SetDbTitleToDataSetCore(title);
        }

        /// <summary>
        /// Sets the db title to data set core.
        /// </summary>
        /// <param name="title">The title.</param>
        protected void SetDbTitleToDataSetCore(DbTitle title) {
            DataTable titlesTable			= m_dataSet.TitlesTable;

            // Titles are found by ID, so repeated calls update one row instead of adding
            // duplicates.
            DataRow row = titlesTable.Rows.Find(title.GetId());

            // 新規作成の場合
            if (row == null) {
                row			= titlesTable.NewRow();
                row["ID"]   = title.GetId();
            }

            // TitleBDListをセット
            UpdateRowOfTitles(row , title);
            // The BDID table is rebuilt on every call, for titles as for movie objects.
            SetTitleBDIDsTable(title , row);

            if (row.RowState == DataRowState.Detached) {
                titlesTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Updates the row of titles.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="title">The title.</param>
        protected void UpdateRowOfTitles(DataRow row , DbTitle title) {
            row["TitlePlaybackType"]			= title.GetTitlePlaybackType();
            // Only the first element of the access type array is stored. When the flag is clear
            // the column is not touched and keeps its previous value.
            if (title.IsTitleAccessTypeFlg()) {
                row["TitleAccessType"]			= title.GetTitleAccessType()[0];
            }
            // Unlike TitleAccessType, the movie object reference is reset to DBNull when its flag
            // is clear.
            row["TitleMobjIdRef"]			= (title.IsTitleMobjIdRefFlg() ? (object)title.GetTitleMobjIdRef() : DBNull.Value );
            row["IndexObjectType"]			= title.GetIndexObjectType();
        }

        /// <summary>
        /// Sets the db movie object to data set.
        /// </summary>
        /// <param name="movieObject">The movie object.</param>
        protected void SetDbMovieObjectToDataSet(DbMovieObject movieObject) {
            SetDbDataObjectBaseToDataSet(movieObject);
            SetDbMovieObjectToDataSetCore(movieObject);
        }

        /// <summary>
        /// Sets the db movie object to data set core.
        /// </summary>
        /// <param name="movieObject">The movie object.</param>
        protected void SetDbMovieObjectToDataSetCore(DbMovieObject movieObject) {
            DataTable movieTable			= m_dataSet.MovieObjectsTable;

            DataRow row = movieTable.Rows.Find(movieObject.GetId());

            // 新規作成の場合
            if (row == null) {
                row			= movieTable.NewRow();
                row["ID"]   = movieObject.GetId();
            }

            // MovieObjectのメンバをセット
            UpdateRowOfMovieObjects(row , movieObject);
            // As for titles, the BDID row is written on every call, so a new number is kept.
            SetMovieObjectBDIDsTable(movieObject , row);

            if (row.RowState == DataRowState.Detached) {
                movieTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Updates the row of movie objects.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="movieObject">The movie object.</param>
        protected void UpdateRowOfMovieObjects(DataRow row , DbMovieObject movieObject) {
            row["ResumeIntentionFlag"]			= movieObject.GetResumeIntentionFlag();
            row["MenuCallMask"]			= movieObject.GetMenuCallMask();
            row["TitleSearchMask"]			= movieObject.GetTitleSearchMask();
            // When the flag is clear, CmdListId is left as it was, not nulled.
            if (movieObject.IsCmdListIdFlg()) {
                row["CmdListId"]			= movieObject.GetCmdListId();
            }
        }

        /// <summary>
        /// Sets the db cmd list to data set.
        /// </summary>
        /// <param name="cmdList">The cmd list.</param>
        protected void SetDbCmdListToDataSet(CmdList cmdList) {
            SetDbDataObjectBaseToDataSet(cmdList);
            SetDbCmdListToDataSetCore(cmdList);
        }

        /// <summary>
        /// Sets the db cmd list to data set core.
        /// </summary>
        /// <param name="cmdList">The cmd list.</param>
        protected void SetDbCmdListToDataSetCore(CmdList cmdList) {
            DataTable commandListsTable			= m_dataSet.NaviCmdListsTable;

            // Command lists are keyed by ID, with one row per list.
            DataRow row = commandListsTable.Rows.Find(cmdList.GetId());

            // 新規作成の場合
            if (row == null) {
                row			= commandListsTable.NewRow();
                row["ID"]   = cmdList.GetId();
                // The new row is attached to the table before the child rows are rebuilt. This way
                // the parent row is already in the table while the label and command rows for this
                // owner are written.
                commandListsTable.Rows.Add(row);
            }

            // CmdListのメンバをセット
            UpdateRowOfCmdLists(row , cmdList);

            // This covers a row that is still detached after the update; such a row is attached
            // here.
            if (row.RowState == DataRowState.Detached) {
                commandListsTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Updates the row of cmd lists.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="cmdList">The cmd list.</param>
        protected void UpdateRowOfCmdLists(DataRow row , CmdList cmdList) {
            // The getter name is used as declared.
            row["MovieOrButton"]			= cmdList.GetMovieOrBurron();
            // LabelList
            #region LabelListのマージ処理
            foreach(DataRow deleteRow in row.GetChildRows(m_dataSet.LabelInfoToNaviCmdListRelation)) {
                // The label info is deleted by ID before its link row is deleted, while the link
                // row can still be read.
                DeleteDbLabelInfoFromDataSetByID((long)deleteRow["LabelInfoID"]);
                deleteRow.Delete();
            }

            ArrayList subLinkList = new ArrayList();
            foreach(LabelInfo labelInfo in cmdList.GetLabelInfoList()) {
                // Each label gets a new row. The new IDs are collected in list order.
                subLinkList.Add(SetDbLabelInfoToDataSet(labelInfo));
            }
            // The link rows for this owner are set from the ID list. Their position in the list
            // gives the stored order.
            UpdateOrders(m_dataSet.LabelInfoToNaviCmdListTable , subLinkList , "OwnerID" , cmdList.GetId());
            #endregion

            // NaviCmdList
            #region NaviCmdListのマージ処理
            foreach(DataRow deleteRow in row.GetChildRows(m_dataSet.NaviCmdsToNaviCmdListRelation)) {
                DeleteDbNaviCmdFromDataSetByID((long)deleteRow["NaviCmdID"]);
                deleteRow.Delete();
            }

            subLinkList = new ArrayList();
            foreach(Cmd cmd in cmdList.GetCmdList()) {
                // Each command gets a new row, and its ID is kept in list order.
                subLinkList.Add(SetDbNaviCmdToDataSet(cmd));
            }
            UpdateOrders(m_dataSet.NaviCmdsToNaviCmdListTable , subLinkList , "OwnerID" , cmdList.GetId());
            #endregion
        }

        /// <summary>
        /// Sets the db label info to data set.
        /// </summary>
        /// <param name="info">The info.</param>
        protected long SetDbLabelInfoToDataSet(LabelInfo info) {
            return SetDbLabelInfoToDataSetCore(info);
        }

        /// <summary>
        /// Sets the db label info to data set core.
        /// </summary>
        /// <param name="info">The info.</param>
        protected long SetDbLabelInfoToDataSetCore(LabelInfo info) {
            DataTable infoTable			= m_dataSet.LabelInfosTable;

            // A new label info row is created on every call, never looked up. This is why the
            // command list deletes the old label info rows first.
            DataRow row = infoTable.NewRow();

            // LabelInfoのメンバをセット
            UpdateRowOfLabelInfos(row , info);

            if (row.RowState == DataRowState.Detached) {
                infoTable.Rows.Add(row);
            }

            // The new LabelInfoID is returned so the caller can build the ordered link rows.
            return (long)row["LabelInfoID"];
        }

        /// <summary>
        /// Updates the row of label infos.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="info">The info.</param>
        protected void UpdateRowOfLabelInfos(DataRow row , LabelInfo info) {
            ConvertStringToRowValue(row , "Name" , info.GetName());
            // When the flag is clear, CommandID is left at the new row's default value.
            if (info.IsCommandIdFlg()) {
                row["CommandID"] = info.GetCommandId();
            }
        }

        /// <summary>
        /// Sets the db nav cmd to data set.
        /// </summary>
        /// <param name="cmd">The cmd.</param>
        protected long SetDbNaviCmdToDataSet(Cmd cmd) {
            return SetDbNaviCmdToDataSetCore(cmd);
        }

        /// <summary>
        /// Sets the db nav cmd to data set core.
        /// </summary>
        /// <param name="cmd">The cmd.</param>
        protected long SetDbNaviCmdToDataSetCore(Cmd cmd) {
            DataTable naviCmdTable			= m_dataSet.NaviCmdsTable;

            // A new command row is created on every call, matching the full rebuild done in
            // UpdateRowOfCmdLists.
            DataRow row = naviCmdTable.NewRow();

            // NaviCmdのメンバをセット
            UpdateRowOfNaviCmds(row , cmd);

            if (row.RowState == DataRowState.Detached) {
                naviCmdTable.Rows.Add(row);
            }

            return (long)row["NaviCmdID"];
        }

        /// <summary>
        /// Updates the row of nav cmds.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="cmd">The cmd.</param>
        protected void UpdateRowOfNaviCmds(DataRow row , Cmd cmd) {
            ConvertStringToRowValue(row , "OperationCode" , cmd.GetOperationCode());
        }

        /// <summary>
        /// Sets the db nav register to data set.
        /// </summary>
        /// <param name="naviRegister">The nav register.</param>
        protected void SetDbNaviRegisterToDataSet(DbNaviRegister naviRegister) {
            SetDbNaviRegisterToDataSetCore(naviRegister);
        }

        /// <summary>
        /// Sets the db nav register to data set core.
        /// </summary>
        /// <param name="naviRegister">The nav register.</param>
        protected void SetDbNaviRegisterToDataSetCore(DbNaviRegister naviRegister) {
            DataTable naviRegisterTable			= m_dataSet.NaviRegistersTable;

            // Registers are keyed by NaviRegisterID, which is set only when the row is created.
            DataRow row = naviRegisterTable.Rows.Find(naviRegister.GetId());

            // 新規作成の場合
            if (row == null) {
                row			    = naviRegisterTable.NewRow();
                row["NaviRegisterID"] = naviRegister.GetId();
            }


            // NaviRegisterをセット
            UpdateRowOfNaviRegisters(row , naviRegister);

            if (row.RowState == DataRowState.Detached) {
                naviRegisterTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Updates the row of nav registers.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="naviRegister">The nav register.</param>
        protected void UpdateRowOfNaviRegisters(DataRow row , DbNaviRegister naviRegister) {
            ConvertStringToRowValue(row , "Name" , naviRegister.GetName());
            ConvertStringToRowValue(row , "Explanation" , naviRegister.GetExplanation());
        }

        /// <summary>
        /// Sets the db mux info to data set.
        /// </summary>
        /// <param name="muxInfo">The mux info.</param>
        protected void SetDbMuxInfoToDataSet(DbMuxInfo muxInfo) {
            SetDbMuxInfoToDataSetCore(muxInfo);
        }

        /// <summary>
        /// Sets the db mux info to data set core.
        /// </summary>
        /// <param name="muxInfo">The mux info.</param>
        protected void SetDbMuxInfoToDataSetCore(DbMuxInfo muxInfo) {
            DataTable muxInfoTable			= m_dataSet.MuxInfoTable;

            DataRow row = null;

            // The mux info table is treated as holding a single row. The first row is always the
            // one used, and any other rows are ignored.
            if (muxInfoTable.Rows.Count == 0) {
                row = muxInfoTable.NewRow();
            }
            else {
                row = muxInfoTable.Rows[0];
            }

            // MuxInfoのメンバをセット
            UpdateRowOfMuxInfo(row , muxInfo);

            if (row.RowState == DataRowState.Detached) {
                muxInfoTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Updates the row of mux info.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="muxInfo">The mux info.</param>
        protected void UpdateRowOfMuxInfo(DataRow row , DbMuxInfo muxInfo) {
            row["MessageLevel"] = muxInfo.GetMessageLevel();
            row["OutputRootFolder"] = muxInfo.GetOutputRootFolder();
            row["DiskImageFolder"] = muxInfo.GetDiskImageFolder();
            row["MuxProcessingType"] = muxInfo.GetMuxProcessingType();
            row["KeepSameAngleExtentSize"] = muxInfo.GetKeepSameAngleExtentSize();
            row["DisableFSProcessing"] = muxInfo.GetDisableFSProcessing();
            row["EsOutputFolder"] = muxInfo.GetEsOutputFolder();
            row["MuxOutputType"] = muxInfo.GetMuxOutputType();
            row["CmfOutputType"] = muxInfo.GetCmfOutputType();
            row["LastOutputDiscType"] = muxInfo.GetLastOutputDiscType();

            // サブオブジェクトのFsOutputFiles情報をセットする
            this.SetDbFsOutputFilesToDataSet(muxInfo.GetFsOutputFiles());

            // サブオブジェクトのMuxResult情報をセットする
            DbMuxResultStruct muxResultInfo;
            // Results occupy fixed slots 0 and 1, and the slot number is used as the
            // MuxResultInfoID key. A null slot deletes any stored row for that slot.
            for (int i = 0; i < 2; ++i) {
                muxResultInfo = muxInfo.MuxResultList[i];

                if (muxResultInfo != null) {
                    this.SetDbMuxResultInfoToDataSet(muxResultInfo , i);
                }
                else {
                    // Rows.Find(i) looks up the slot number as the primary key value. A slot that
                    // has no row is simply skipped.
                    DataRow existingRow = m_dataSet.MuxResultInfoTable.Rows.Find(i);
                    if (existingRow != null) {
                        existingRow.Delete();
                    }
                }
            }


            // DataSetから入力ファイル情報を削除する
            foreach (DataRow existingRow in m_dataSet.RequestTsFilesTable.Select()) {
                existingRow.Delete();
            }

            foreach (DataRow existingRow in m_dataSet.RequestCLPIFilesTable.Select()) {
                existingRow.Delete();
            }

            foreach (DataRow existingRow in m_dataSet.RequestMPLSFilesTable.Select()) {
                existingRow.Delete();
            }

            foreach (DataRow existingRow in m_dataSet.RequestFSFilesTable.Select()) {
                existingRow.Delete();
            }

            foreach (DataRow existingRow in m_dataSet.RequestEsPathsTable.Select()) {
                existingRow.Delete();
            }
            // Request slots are 0 and 1, keyed like the results. A null slot deletes its request
            // row, and its file tables stay empty after the clearing above.
            for (int i = 0; i < 2; ++i) {
                #region サブオブジェクトのMuxRequest情報をセットする
                DbMuxRequestStruct muxRequestInfo = muxInfo.MuxRequestList[i];

                if (muxRequestInfo != null) {
                    this.SetDbMuxRequestInfoToDataSet(muxRequestInfo , i);
                }
                else {
                    DataRow existingRow = m_dataSet.MuxRequestInfoTable.Rows.Find(i);
                    if (existingRow != null) {
                        existingRow.Delete();
                    }
                    // With no request for this slot, there is nothing to write into the per-slot
                    // file tables.
                    continue;
                }
                #endregion

                #region サブオブジェクトのRequestTSFiles情報をセットする
                // Each file list is optional. A null list leaves that slot's table empty, because
                // the table was already cleared.
                if (muxRequestInfo.GetRequestTSFiles() != null) {
                    this.SetDbRequestTSFilesToDataSet(muxRequestInfo.GetRequestTSFiles() , i);
                }
                #endregion

                #region サブオブジェクトのRequestCLPIFiles情報をセットする
                if (muxRequestInfo.GetRequestClpiFiles() != null) {
                    this.SetDbRequestCLPIFilesToDataSet(muxRequestInfo.GetRequestClpiFiles() , i);
                }
                #endregion

                #region サブオブジェクトのRequestMPLSFiles情報をセットする
                if (muxRequestInfo.GetRequestMplsFiles() != null) {
                    this.SetDbRequestMPLSFilesToDataSet(muxRequestInfo.GetRequestMplsFiles() , i);
                }
                #endregion

                #region サブオブジェクトのRequestFSFiles情報をセットする
                if (muxRequestInfo.GetRequestFsFiles() != null) {
                    this.SetDbRequestFSFilesToDataSet(muxRequestInfo.GetRequestFsFiles() , i);
                }
                #endregion

                #region サブオブジェクトのRequestEsPaths情報をセットする
                if (muxRequestInfo.GetRequestESPaths() != null) {
                    this.SetDbRequestEsPathsToDataSet(muxRequestInfo.GetRequestESPaths() , i);
                }
                #endregion
            }

            #region サブオブジェクトのCompletedFiles情報をセットする

            // DataSetから出力完了済ファイル情報を削除する
            foreach (DataRow existingRow in m_dataSet.CompletedFilesTable.Select()) {
                existingRow.Delete();
            }

            if (muxInfo.GetCompletedFiles() != null) {
                this.SetDbCompletedFilesToDataSet(muxInfo.GetCompletedFiles());
            }
            #endregion
        }

        /// <summary>
        /// Sets the db mux result info to data set.
        /// </summary>
        /// <param name="muxResultInfo">The mux result info.</param>
        /// <param name="order">The order.</param>
        protected void SetDbMuxResultInfoToDataSet(DbMuxResultStruct muxResultInfo , int order) {
            SetDbMuxResultInfoToDataSetCore(muxResultInfo , order);
        }

        /// <summary>
        /// Sets the db mux result info to data set core.
        /// </summary>
        /// <param name="muxResultInfo">The mux result info.</param>
        /// <param name="order">The order.</param>
        protected void SetDbMuxResultInfoToDataSetCore(DbMuxResultStruct muxResultInfo , int order) {
            DataTable muxResultInfoTable			= m_dataSet.MuxResultInfoTable;

            DataRow row = null;

            // muxResultInfoTableのPrimaryKeyより、該当する行があったかをチェックする
            DataRow checkRow = muxResultInfoTable.Rows.Find(order);

            // あった場合には該当する行を取得する
            if (checkRow != null) {
                row = checkRow;
            }
            else {
                // なかった場合、新規生成する
                row = muxResultInfoTable.NewRow();
            }

            // MuxResultInfoのメンバをセットする
            UpdateRowOfMuxResultInfo(row , muxResultInfo , order);


            if (row.RowState == DataRowState.Detached) {
                muxResultInfoTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Updates the row of mux result info.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="muxResultInfo">The mux result info.</param>
        /// <param name="order">The order.</param>
        protected void UpdateRowOfMuxResultInfo(DataRow row , DbMuxResultStruct muxResultInfo , int order) {
            // The key column is rewritten with the slot number, which keeps a found row consistent
            // with the key used to find it.
            row["MuxResultInfoID"] = order;
            row["IsDoneDB"] = muxResultInfo.GetIsDoneDB();
            row["IsDoneFS"] = muxResultInfo.GetIsDoneFS();
            row["IsDoneTS"] = muxResultInfo.GetIsDoneTS();
            row["IsSetKeepSameExtentSize"] = muxResultInfo.GetIsSetKeepSameExtentSize();
        }

        /// <summary>
        /// Sets the db mux request info to data set.
        /// </summary>
        /// <param name="muxRequestInfo">The mux request info.</param>
        /// <param name="order">The order.</param>
        protected void SetDbMuxRequestInfoToDataSet(DbMuxRequestStruct muxRequestInfo , int order) {
            SetDbMuxRequestInfoToDataSetCore(muxRequestInfo , order);
        }

        /// <summary>
        /// Sets the db mux request info to data set core.
        /// </summary>
        /// <param name="muxRequestInfo">The mux Request info.</param>
        /// <param name="order">The order.</param>
        protected void SetDbMuxRequestInfoToDataSetCore(DbMuxRequestStruct muxRequestInfo , int order) {
            DataTable muxRequestInfoTable			= m_dataSet.MuxRequestInfoTable;

            DataRow row = null;

            // muxRequestInfoTableのPrimaryKeyより、該当する行があったかをチェックする
            DataRow checkRow = muxRequestInfoTable.Rows.Find(order);

            // あった場合には該当する行を取得する
            if (checkRow != null) {
                row = checkRow;
            }
            else {
                // なかった場合、新規生成する
                row = muxRequestInfoTable.NewRow();
            }

            // MuxRequestInfoのメンバをセットする
            UpdateRowOfMuxRequestInfo(row , muxRequestInfo , order);


            if (row.RowState == DataRowState.Detached) {
                muxRequestInfoTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Updates the row of mux request info.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="muxRequestInfo">The mux request info.</param>
        /// <param name="order">The order.</param>
        protected void UpdateRowOfMuxRequestInfo(DataRow row , DbMuxRequestStruct muxRequestInfo , int order) {
            // The key column is the slot number, 0 or 1.
            row["MuxRequestInfoID"] = order;
            row["MuxServer"] = muxRequestInfo.GetMuxServer();
            row["MuxRequestID"] = muxRequestInfo.GetMuxRequestID();
            row["RequestTSProcess"] = muxRequestInfo.GetRequestTSProcess();
            row["RequestIndexProcess"] = muxRequestInfo.GetRequestIndexProcess();
            row["RequestMOProcess"] = muxRequestInfo.GetRequestMoProcess();
            row["RequestMPLSProcess"] = muxRequestInfo.GetRequestMplsProcess();
            row["RequestCLPIProcess"] = muxRequestInfo.GetRequestClpiProcess();
            row["KeepSameExtentSize"] = muxRequestInfo.GetRequestKeepSameExtentSize();
            row["RequestFSProcess"] = muxRequestInfo.GetRequestFSProcess();
        }

        /// <summary>
        /// Sets the db fs output files to data set.
        /// </summary>
        /// <param name="fsOutputFiles">The FsOutputFiles.</param>
        protected void SetDbFsOutputFilesToDataSet(FsOutputFiles fsOutputFiles) {
            SetDbFsOutputFilesToDataSetCore(fsOutputFiles);
        }
    }
}
