/*
 * Runs the checks made before stream edits and reports every problem through LogCtrl as it is
 * found. Removing clips first collects the sub play items that reference those clips. It then
 * withdraws any reserved play item whose referencing sub play items are not all being removed,
 * rewriting the caller's lists and tables in place. A second path walks a clip's streams by type
 * and collects the IDs that secondary audio and secondary video entries in a play item's STN table
 * tie to those streams; what is collected depends on the edit type. Separate entry points decide
 * whether an elementary stream may leave a clip and whether play item in/out times are acceptable.
 */
using System;
using System.Collections;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Library.Mui;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream
{
    /// <summary>
    /// ストリーム関連について編集や変換の際のチェックルーチン
    /// </summary>
    public partial class StreamCheckRoutine
    {
        /// <summary>
        /// クリップ削除によってサブプレイアイテムを削除する場合のデータ準備
        /// </summary>
        /// <param name="clipInfoTable">[in] 全てのクリップ情報</param>
        /// <param name="clipInfoList">[in] 全てのクリップ情報リスト</param>
        /// <param name="playListTable">[in] 全てのプレイリスト</param>
        /// <param name="playListList">[in] 全てのプレイリストリスト</param>
        /// <param name="clipInfoIDList">[in] 操作対象のクリップ情報 のリスト</param>
        /// <param name="subPlayItemIDList">[out] 操作対象のサブプレイアイテムのIDリスト</param>
        /// <param name="subPlayItemList">[out] 操作対象のサブプレイアイテムのリスト</param>
        /// <returns>true : 正常  false : 異常発生</returns>
        private static bool AddDataForRemoveSubPlayItemByRemovingClip(
        Hashtable clipInfoTable, ArrayList clipInfoList,
        Hashtable playListTable, ArrayList playListList,
        ArrayList clipInfoIDList, ref ArrayList subPlayItemIDList, ref ArrayList subPlayItemList)
        {
            // Each clip ID is resolved through clipInfoTable, which maps an ID to an index into
            // clipInfoList. An ID missing from the table stops the whole preparation with an
            // application error and false. Anything already added to the two output lists stays
            // there.
            for (int i = 0; i < clipInfoIDList.Count; i++) {
                long tmpClipInfoId = (long)clipInfoIDList[i];
                if (!clipInfoTable.ContainsKey(tmpClipInfoId)) {
                    LogCtrl.OutPut(LogWindowType.Result,
                         LogType.Error,
                         ErrMsg.ErrStr_ApplicationError);
                    return false;
                }

                int cipInfoIndexInTable = (int)clipInfoTable[tmpClipInfoId];
                ClipInfo tmpClipInfo = (ClipInfo)clipInfoList[cipInfoIndexInTable];

                // Only clips referenced by sub play items contribute. Each reference names a play
                // list, a sub path inside it and a sub play item inside that, and they are
                // resolved in that order.
                if (tmpClipInfo.IsUsedBySubPlayItem) {
                    for (int j = 0; j < tmpClipInfo.AllSubPlayItemRefs.Count; j++) {
                        ClipInfo.RefSubPlayItemInfo tmpRefItem = (ClipInfo.RefSubPlayItemInfo)tmpClipInfo.AllSubPlayItemRefs[j];

                        // playListTable works like clipInfoTable: it maps a play list ID to an
                        // index into playListList.
                        int playListIndex = (int)playListTable[tmpRefItem.PlayListID];
                        PlayList playList = (PlayList)playListList[playListIndex];

                        // A reference whose sub path or sub play item can no longer be found is
                        // treated as an application error, and the method returns false at once.
                        SubPath subpath = playList.GetSubPathByID(tmpRefItem.SubPathID);
                        if (null == subpath) {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                            return false;
                        }

                        SubPlayItem subPlayItem = subpath.GetSubPlayItemByID(tmpRefItem.SubPlayItemID);
                        if (null == subPlayItem) {
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                            return false;
                        }

                        // A sub play item is collected only when
                        // IsAllowedToRemoveClipFromSubPlayItem accepts it for the full target clip
                        // list. The Contains check adds each ID and its object together and only
                        // once, so the two output lists stay parallel. For example, two target
                        // clips both referenced by sub play item 42 give one entry for 42.
                        if (IsAllowedToRemoveClipFromSubPlayItem(subPlayItem, clipInfoIDList)) {
                            if (!subPlayItemIDList.Contains(subPlayItem.ID)) {
                                subPlayItemIDList.Add(subPlayItem.ID);
                                subPlayItemList.Add(subPlayItem);
                            }
                        }
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// クリップ削除によってプライマリオーディオ同期プレイアイテムを操作できるか調べる
        /// </summary>
        /// <param name="unremovableObjTable">[in] 削除不可オブジェクトのテーブル</param>
        /// <param name="subPlayItemIDList">[in] 操作対象のサブプレイアイテムのIDリスト</param>
        /// <param name="reserveSyncSpiIDTable">プライマリオーディオ同期プレイアイテムを参照するサブプレイアイテムのリスト Keyはプレイアイテムのオブジェクトid</param>
        /// <param name="reserveIDList">プライマリオーディオ同期プレイアイテムのリスト</param>
        /// <param name="clipInfoIDList">[inout] 操作対象のクリップ情報 のリスト</param>
        /// <param name="pmng">[in] プロジェクト管理クラス</param>
        /// <returns>正常：true エラー：false</returns>
        private static bool CanRemoveClipFromPlayItemSyncBySubPlayItem(
        Hashtable unremovableObjTable, ArrayList subPlayItemIDList, Hashtable reserveSyncSpiIDTable,
        ref ArrayList reserveIDList, ref ArrayList clipInfoIDList, ProjectMng pmng)
        {
            // Each reserved play item ID that has entries in reserveSyncSpiIDTable is kept only if
            // every sub play item referring to it is already in subPlayItemIDList. IDs with no
            // entry in the table are left untouched.
            for (int i = 0; i < reserveIDList.Count; i++) {
                long id = (long)reserveIDList[i];

                if (reserveSyncSpiIDTable.ContainsKey(id)) {
                    ArrayList refIdList = (ArrayList)reserveSyncSpiIDTable[id];
                    // When some referring sub play items are not being removed,
                    // IsContainedRemoveObjectID narrows refIdList to just those. The detail lines
                    // logged below therefore name only the sub play items that block the removal,
                    // not every referrer.
                    if (!IsContainedRemoveObjectID(subPlayItemIDList, ref refIdList)) {
                        string playItemName = pmng.GetObjectName(id);
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                            ErrMsg.ErrStr_CannotRemoveClipFromPlayItem_Sync_or_RefBySubPlayItem, id, playItemName);

                        LogCtrl.OutPut(LogWindowType.Result, LogType.Info,
                            ErrMsg.ErrStr_Common_FollowingMessage);

                        for (int j = 0; j < refIdList.Count; j++) {
                            long tmpId = (long)refIdList[j];
                            string tmpName = pmng.GetObjectName(tmpId);
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Info,
                                ErrMsg.ErrStr_CannotRemoveClipFromPlayItem_Sync_or_RefBySubPlayItem_SubPlayItemInfo,
                                tmpId, tmpName);
                        }

                        // The blocked play item's ID is taken out of the clip target list and
                        // recorded in unremovableObjTable as a PlayItem. Hashtable.Add requires
                        // that the ID is not already a key there.
                        int index = clipInfoIDList.IndexOf(id);
                        clipInfoIDList.RemoveAt(index);
                        unremovableObjTable.Add(id, ObjectType.PlayItem);

                        // The entry is dropped from both reserveIDList and the reference table.
                        // Decrementing i makes the next pass read the element that shifted into
                        // this slot. For example, with [10, 20, 30], removing 10 at i = 0 sets i
                        // to -1, so 20 is read next at index 0 and not skipped.
                        reserveIDList.RemoveAt(i);
                        reserveSyncSpiIDTable.Remove(id);
                        i--;
                    }
                }
            }

            // Once the loop finishes the method returns true. A blocked play item is reported
            // through the log, the two lists and unremovableObjTable, not through the return
            // value.
            return true;
        }

        /// <summary>
        /// IDが含まれているかどうか調べる
        /// </summary>
        /// <param name="idList">[in] ID リスト</param>
        /// <param name="refIDList">[inout] 操作対象IDのリスト</param>
        /// <returns>すべて含まれている : true 含まれていないIDあり : false</returns>
        private static bool IsContainedRemoveObjectID(
        ArrayList idList, ref ArrayList refIDList)
        {
            // Collects every ID from refIDList that is absent from idList. For example, with
            // idList [1, 2] and refIDList [1, 3, 4], the method returns false and refIDList
            // becomes [3, 4]. An empty refIDList returns true and stays as it is.
            bool ret = true;
            ArrayList containedList = new ArrayList();
            for (int i = 0; i < refIDList.Count; i++) {
                long spId = (long)refIDList[i];
                if (!idList.Contains(spId)) {
                    ret = false;
                    containedList.Add(spId);
                }
            }

            // Only when something is missing is the caller's variable pointed at the new list. The
            // list object passed in is never modified, so a table that still holds it keeps the
            // full set of IDs.
            if (0 < containedList.Count) {
                refIDList = containedList;
            }

            return ret;
        }

        /// <summary>
        /// サブプレイアイテムが関連しているオブジェクトのIDを取得
        /// </summary>
        /// <param name="editType">[in] 編集種別</param>
        /// <param name="playItem">[in] プレイアイテム</param>
        /// <param name="subPlayItem">[in] サブプレイアイテム</param>
        /// <param name="clipInfo">[in] クリップ情報</param>
        /// <param name="refParentIdList">[inout] 参照先のオブジェクトのIDリスト</param>
        /// <param name="pmng">[in] プロジェクト管理クラス</param>
        /// <returns>エラー情報</returns>
        private static AuthAppResult GetTargetObjectReferToSubPlayItem(
        EditType editType, PlayItem playItem, SubPlayItem subPlayItem, ClipInfo clipInfo,
        ref ArrayList refParentIdList, ProjectMng pmng)
        {
            // Visits every ClipStreamType whose integer value lies from Video to IG inclusive. If
            // the clip returns a null stream array for any of those types, the method logs an
            // application error and returns an Error result. Stream types that have no streams are
            // skipped.
            AuthAppResult authRes = new AuthAppResult(AuthAppResultCode.Success);
            for (int i = (int)ClipStreamType.Video; i <= (int)ClipStreamType.IG; i++) {
                ArrayList streamInfoArray = clipInfo.GetClipStreamInfoArrayByStreamType((ClipStreamType)i);
                if (null == streamInfoArray) {
                    LogCtrl.OutPut(LogWindowType.Result,
                         LogType.Error,
                         ErrMsg.ErrStr_ApplicationError);
                    authRes.Code = AuthAppResultCode.Error;
                    return authRes;
                }

                if (0 == streamInfoArray.Count)
                    continue;

                // Video and IG streams add nothing. Primary audio streams are matched against
                // secondary audio entries, while PG/TextST and secondary audio streams are matched
                // against secondary video entries. The first failing helper result is logged and
                // returned. Otherwise the result of the last helper call is returned, or the
                // initial Success if none ran.
                switch ((ClipStreamType)i) {
                    case ClipStreamType.Video:
                    case ClipStreamType.IG:
                        continue;
                    case ClipStreamType.PrimaryAudio:
                        for (int j = 0; j < streamInfoArray.Count; j++) {
                            ClipStreamInfo tmpClipStreamInfo = (ClipStreamInfo)streamInfoArray[j];
                            authRes = GetSecAudioParentReferToPriAudio(
                                editType, playItem, subPlayItem, tmpClipStreamInfo,
                                ref refParentIdList, pmng);
                            if (AuthAppResultCode.Success != authRes.Code) {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                    ErrMsg.ErrStr_ApplicationError);
                                return authRes;
                            }
                        }
                        break;
                    case ClipStreamType.PG:
                    case ClipStreamType.TextST:
                        for (int j = 0; j < streamInfoArray.Count; j++) {
                            ClipStreamInfo tmpClipStreamInfo = (ClipStreamInfo)streamInfoArray[j];
                            authRes = GetSecVideoParentReferToPGTextST(
                                editType, playItem, subPlayItem, tmpClipStreamInfo,
                                ref refParentIdList, pmng);
                            if (AuthAppResultCode.Success != authRes.Code) {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                    ErrMsg.ErrStr_ApplicationError);
                                return authRes;
                            }
                        }
                        break;
                    case ClipStreamType.SecondaryAudio:
                        for (int j = 0; j < streamInfoArray.Count; j++) {
                            ClipStreamInfo tmpClipStreamInfo = (ClipStreamInfo)streamInfoArray[j];
                            authRes = GetSecVideoParentReferToSecAudio(
                                editType, playItem, subPlayItem, tmpClipStreamInfo,
                                ref refParentIdList, pmng);
                            if (AuthAppResultCode.Success != authRes.Code) {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                    ErrMsg.ErrStr_ApplicationError);
                                return authRes;
                            }
                        }
                        break;
                }
            }

            return authRes;
        }

        /// <summary>
        /// クリップ情報が関連しているセカンダリオーディオストリームIDを取得
        /// </summary>
        /// <param name="editType">[in] 編集種別</param>
        /// <param name="playItem">[in] プレイアイテム</param>
        /// <param name="subPlayItem">[in] サブプレイアイテム</param>
        /// <param name="clipStreamInfo">[in] クリップ情報ストリーム情報</param>
        /// <param name="parentIdList">[inout] 該当セカンダリオーディオストリームIDリスト</param>
        /// <param name="pmng">[in] プロジェクト管理クラス</param>
        /// <returns>エラー情報</returns>
        private static AuthAppResult GetSecAudioParentReferToPriAudio(
        EditType editType, PlayItem playItem, SubPlayItem subPlayItem,
        ClipStreamInfo clipStreamInfo, ref ArrayList parentIdList, ProjectMng pmng)
        {
            // Finds this clip stream's index among the play item's primary audio STN entries for
            // the given sub play item. It then scans every secondary audio entry and picks those
            // whose primary audio references include that index, cast to ushort for the
            // comparison.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            int secAudioIdRef = playItem.GetStreamIdxInSTN_table(StreamType.PrimaryAudio,
                subPlayItem.ObjectType, subPlayItem.ID, clipStreamInfo);

            for (int i = 0; i < playItem.Number_of_secondary_audio_stream_entries; i++) {
                PlayItemStreamInf_SecAudio secAudio = playItem.GetSecondaryAudioStreamFromSTN_table(i);
                if (null != secAudio && secAudio.IsPriAudioIdRefContained((ushort)secAudioIdRef)) {
                    long tmpParentId = -1;
                    // The edit type decides which ID is collected for a matching entry. Removing a
                    // sub path collects the parent of the entry's parent object through
                    // pmng.GetParentID, and a failed lookup is an error. Removing a sub play item
                    // collects the parent object ID itself, and removing a clip collects the
                    // stream's parent clip ID. Any other edit type is an error, returned on the
                    // first matching entry.
                    if (EditType.RemoveSubPathFromPlayList == editType) {
                        if (!pmng.GetParentID(secAudio.ParentObjectID, out tmpParentId)) {
                            result.Code = AuthAppResultCode.Error;
                            return result;
                        }
                    } else if (EditType.RemoveSubPlayItemFromSubPath == editType) {
                        tmpParentId = secAudio.ParentObjectID;
                    } else if (EditType.RemoveClipFromSubPlayItem == editType) {
                        tmpParentId = secAudio.StreamParentClipID;
                    } else {
                        result.Code = AuthAppResultCode.Error;
                        return result;
                    }

                    // The Contains check keeps parentIdList free of duplicates, both across
                    // entries and across the repeated calls made for a clip's streams.
                    if (!parentIdList.Contains(tmpParentId)) {
                        parentIdList.Add(tmpParentId);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// クリップ情報が関連しているプレインテラクティブグラフィックッス/テキストSTストリームIDを取得
        /// </summary>
        /// <param name="editType">[in] 編集種別</param>
        /// <param name="playItem">[in] プレイアイテム</param>
        /// <param name="subPlayItem">[in] サブプレイアイテム</param>
        /// <param name="clipStreamInfo">[in] クリップ情報ストリーム情報</param>
        /// <param name="parentIdList">[inout] 該当プレインテラクティブグラフィックッス/テキストSTストリームIDリスト</param>
        /// <param name="pmng">[in] プロジェクト管理クラス</param>
        /// <returns>エラー情報</returns>
        private static AuthAppResult GetSecVideoParentReferToPGTextST(
        EditType editType, PlayItem playItem, SubPlayItem subPlayItem,
        ClipStreamInfo clipStreamInfo, ref ArrayList parentIdList, ProjectMng pmng)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            // Works like GetSecAudioParentReferToPriAudio, but takes the stream's PG/TextST index
            // and scans the secondary video entries for PG/TextST references to it.
            int pgTextSTIdRef = playItem.GetStreamIdxInSTN_table(StreamType.PG_TextST,
                subPlayItem.ObjectType, subPlayItem.ID, clipStreamInfo);

            for (int i = 0; i < playItem.Numbre_of_secondary_video_stream_entries; i++) {
                PlayItemStreamInf_SecVideo secVideo = playItem.GetSecondaryVideoStreamFromSTN_table(i);
                if (null != secVideo && secVideo.IsPGTextSTIdRefContained((ushort)pgTextSTIdRef)) {
                    long tmpParentId = -1;
                    // The same three edit types choose the collected ID as in the secondary audio
                    // helper, here read from the secondary video entry.
                    if (EditType.RemoveSubPathFromPlayList == editType) {
                        if (!pmng.GetParentID(secVideo.ParentObjectID, out tmpParentId)) {
                            result.Code = AuthAppResultCode.Error;
                            return result;
                        }
                    } else if (EditType.RemoveSubPlayItemFromSubPath == editType) {
                        tmpParentId = secVideo.ParentObjectID;
                    } else if (EditType.RemoveClipFromSubPlayItem == editType) {
                        tmpParentId = secVideo.StreamParentClipID;
                    } else {
                        result.Code = AuthAppResultCode.Error;
                        return result;
                    }

                    if (!parentIdList.Contains(tmpParentId)) {
                        parentIdList.Add(tmpParentId);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// クリップ情報のセカンダリオーディオストリームを参照しているセカンダリビデオストリームの親IDを取得
        /// </summary>
        /// <param name="editType">[in] 編集種別</param>
        /// <param name="playItem">[in] プレイアイテム</param>
        /// <param name="subPlayItem">[in] サブプレイアイテム</param>
        /// <param name="clipStreamInfo">[in] クリップ情報ストリーム情報</param>
        /// <param name="parentIdList">[inout] 該当セカンダリビデオストリームの親IDリスト</param>
        /// <param name="pmng">[in] プロジェクト管理クラス</param>
        /// <returns>エラー情報</returns>
        private static AuthAppResult GetSecVideoParentReferToSecAudio(
        EditType editType, PlayItem playItem, SubPlayItem subPlayItem,
        ClipStreamInfo clipStreamInfo, ref ArrayList parentIdList, ProjectMng pmng)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            // Takes the stream's index among the secondary audio STN entries, then looks for
            // secondary video entries that reference that secondary audio index.
            int secondaryAudioIdRef = playItem.GetStreamIdxInSTN_table(
                StreamType.SecondaryAudio, subPlayItem.ObjectType, subPlayItem.ID, clipStreamInfo);

            for (int i = 0; i < playItem.Numbre_of_secondary_video_stream_entries; i++) {
                PlayItemStreamInf_SecVideo secVideo = playItem.GetSecondaryVideoStreamFromSTN_table(i);
                if (null != secVideo && secVideo.IsSecAudioIdRefContained((ushort)secondaryAudioIdRef)) {
                    long tmpParentId = -1;
                    // For a sub path removal, a GetParentID failure ends the scan with an Error
                    // result. Any IDs already added to parentIdList remain there.
                    if (EditType.RemoveSubPathFromPlayList == editType) {
                        if (!pmng.GetParentID(secVideo.ParentObjectID, out tmpParentId)) {
                            result.Code = AuthAppResultCode.Error;
                            return result;
                        }
                    } else if (EditType.RemoveSubPlayItemFromSubPath == editType) {
                        tmpParentId = secVideo.ParentObjectID;
                    } else if (EditType.RemoveClipFromSubPlayItem == editType) {
                        tmpParentId = secVideo.StreamParentClipID;
                    } else {
                        result.Code = AuthAppResultCode.Error;
                        return result;
                    }

                    if (!parentIdList.Contains(tmpParentId)) {
                        parentIdList.Add(tmpParentId);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// ES削除可能かどうか調べる
        /// </summary>
        /// <param name="asset">[in] アセットオブジェクト</param>
        /// <param name="clipInfo">[in] クリップ情報</param>
        /// <param name="clipStreamType">[in] クリップストリーム種別</param>
        /// <param name="streamIndex">[in] インデックス番号</param>
        /// <param name="pmg">[in] プロジェクト管理クラス</param>
        /// <returns>削除可能 : true 削除不可 : false</returns>
        public static bool CanRemoveESFromClip(IAssetObject asset, ClipInfo clipInfo,
            ClipStreamType clipStreamType, int streamIndex, ProjectMng pmg)
        {
            // A null clipInfo or pmg, or an asset that is not an AbstractAsset, is an application
            // error. A null asset also fails the is test, so the trailing null check adds nothing
            // new.
            if (null == clipInfo ||
                !(asset is AbstractAsset) ||
                null == pmg || null == asset) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                    ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            AbstractAsset srcAsset = (AbstractAsset)asset;

            // The requested stream type and index must exist in the clip; asking for a missing
            // stream is treated as an application error, not as "cannot remove".
            if (false == clipInfo.HasStream(clipStreamType, streamIndex)) {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                    ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            // Only a clip that is in use needs its referencing parents checked. The stream of an
            // unused clip can be removed once it is known to exist. For a used clip, the answer is
            // whatever IsAllowedToRemoveESForRefParentItem returns.
            if (clipInfo.IsUsed) {
                bool tmpRes = IsAllowedToRemoveESForRefParentItem(clipInfo,
                    clipStreamType, srcAsset, pmg);
                if (!tmpRes) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Asks ClipStreamLib.IsSetPlayItemInOutTime for a list of results and turns each one into
        /// a log message. Error results make the method return false, while warnings are logged and
        /// leave it true. For example, [Warning_IsNotIpicture, Error_OutOfRange,
        /// Warning_PrePIOutTimeIsGop] logs the warning and the error, returns false and never logs
        /// the third item.
        /// </summary>
        public static bool CanSetPlayItemInOutTime(PlayList playList, PlayItem playItem,
        uint inTime, uint outTime, ProjectMng pmg)
        {
            bool ret = true;
            ArrayList setResList = ClipStreamLib.IsSetPlayItemInOutTime(playList, playItem, inTime, outTime, pmg);
            foreach (ClipStreamLib.SetInOutResult tmpEvent in setResList) {
                // Success means this check passed, so nothing is logged for it.
                if (ClipStreamLib.SetInOutResult.Success != tmpEvent) {
                    // The first four cases are errors that clear ret. Every other named case is
                    // logged as a warning only.
                    switch (tmpEvent) {
                        case ClipStreamLib.SetInOutResult.Error_MoreThanTime:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                    ErrMsg.ErrStr_InvalidPlayItemInTime_InTimeIsMoreThanOutTime);
                            ret = false;
                            break;
                        case ClipStreamLib.SetInOutResult.Error_OutOfRange:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                    ErrMsg.ErrStr_InvalidPlayItemTimeIsOutOfARangeOfClipTime);
                            ret = false;
                            break;
                        case ClipStreamLib.SetInOutResult.Error_OutOfRangeSyncSubPI:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                    ErrMsg.ErrStr_InvalidPlayItemTimeIsOutOfARangeOfSubPlayItemTime);
                            ret = false;
                            break;
                        case ClipStreamLib.SetInOutResult.Error_OutOfRangeVideoTime:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                    ErrMsg.ErrStr_InvalidPlayItemInTimeIsOutOfRangeOfVideoTime);
                            ret = false;
                            break;
                        case ClipStreamLib.SetInOutResult.Warning_OverOutTimeSyncSPI:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                                    ErrMsg.ErrStr_InvalidSubPlayItemTimeIsOutOfARangeOfSyncPlayItemTime);
                            break;
                        case ClipStreamLib.SetInOutResult.Warning_IsNotIpicture:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                                    ErrMsg.ErrStr_InvalidPlayItemTimeIsNotIpicture);
                            break;
                        case ClipStreamLib.SetInOutResult.Warning_OutOfRangeAllVideo:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                                    ErrMsg.ErrStr_InvalidPlayItemTimeIsOutOfARangeOfAllAngleTime);
                            break;
                        case ClipStreamLib.SetInOutResult.Warning_ConnectionPIInTimeIsClipStartTime:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                                    ErrMsg.ErrStr_InvalidConnectionPlayItemInTimeIsClipStartTime);
                            break;
                        case ClipStreamLib.SetInOutResult.Warning_ConnectionPIInTimeIsGop:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                                    ErrMsg.ErrStr_InvalidConnectionPlayItemInTimeIsGOP);
                            break;
                        case ClipStreamLib.SetInOutResult.Warning_ConnectionPIOfMaltiAngleInTimeIsAllVideoStartTime:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                                    ErrMsg.ErrStr_InvalidConnectionPlayItemOfMaltiAngleIsAllAngleTime);
                            break;
                        case ClipStreamLib.SetInOutResult.Warning_PrePIOutTimeIsClipEndTime:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                                    ErrMsg.ErrStr_InvalidPrePlayItemOutTimeIsClipEndTime);
                            break;
                        case ClipStreamLib.SetInOutResult.Warning_PrePIOutTimeIsGop:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                                    ErrMsg.ErrStr_InvalidPrePlayItemOutTimeIsGOP);
                            break;
                        case ClipStreamLib.SetInOutResult.Warning_PrePIOfMaltiAngleInTimeIsAllVideoEnfTime:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                                    ErrMsg.ErrStr_InvalidPrePlayItemOfMaltiAngleIsAllAngleTime);
                            break;
                        case ClipStreamLib.SetInOutResult.Warning_PrePIOrConnectionPIIsNotMaltiAngle:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                                    ErrMsg.ErrStr_InvalidPreOrConnectionPlayItemIsNotMaltiAngle);
                            break;
                        case ClipStreamLib.SetInOutResult.Warning_OutOfRangeVideoTimeForAngle:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                                    ErrMsg.ErrStr_InvalidPlayItemInTimeIsOutOfRangeOfVideoTimeForAngle);
                            break;
                        // This warning is the only message that carries arguments, the play item's
                        // ID and name.
                        case ClipStreamLib.SetInOutResult.Warning_ConnectionPIPlayingIntervalLessThan3Sec:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
                                    ErrMsg.ErrStr_ConnectionCondition_LessThan3Sec,
                                    playItem.ID, playItem.Name);
                            break;
                        // A result value not named above is logged as an application error, but
                        // ret is not cleared, so on its own it does not make the method return
                        // false.
                        default:
                            LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                    ErrMsg.ErrStr_ApplicationError);
                            break;
                    }
                }
                // Checking after each result stops the loop at the first error. Warnings that come
                // earlier in the list are still logged, and those after it are not.
                if (!ret)
                    break;
            }

            return ret;
        }
    }
}
