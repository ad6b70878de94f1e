/*
 * Pastes and adds BD authoring assets into the stream editor engine: folders, playlists, play
 * items, sub paths, sub play items, UO mask tables and clips. Most methods check a limit through
 * StreamCheckRoutine or StreamLimitInfo, insert the object into its parent playlist or sub path,
 * note the changed indices in the parent playlist's PlayListUpdateInfo, and then write through the
 * DBUpdate_* methods. Playlist and clip pastes also create their BD files. A failure logs an error
 * to the result log and returns at once, so steps already done stay in place. PastePlayList and
 * PasteSubPath call PasteSubPlayItem once for each sub play item they carry.
 */
using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;

using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;

using QuareTor.Client.ProjectManager;

using QuareTor.Library.BD;

using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream
{
    /// <summary>
    /// ストリーム編集エンジンの制御インターフェース
    /// </summary>
    public partial class StreamEditorEngine : IEngineControlIF
    {
        #region Remove PlayListMark from PlayItem
        /// <summary>
        /// Removes the playlist marks that refer to the play item at index playItemIdx, while
        /// keeping a leading mark at index 0 as long as the playlist still has play items. Pass one
        /// collects the matching mark indices in ascending order. Pass two handles them from last
        /// to first. A null mark logs an error and returns Error. An exception is logged and the
        /// result is returned as it stands.
        /// </summary>
        private AuthAppResult RemovePlayListMarkFromPlayItem(PlayList playList, int playItemIdx)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // Sized to the mark count, the most matches possible. Only the first removeNum entries
            // are filled.
            int[] removelist  = new int[playList.Number_of_PlayList_marks];

            int removeNum = 0;

            // Mark 0 is recorded in this playlist's update info when its timestamp is rewritten.
            PlayListUpdateInfo plUpdInfo = GetPlayListUpdateInfo(playList.ID);

            try
            {
                // This pass only collects indices, because removing marks while scanning would
                // shift the marks not yet visited.
                for (int i = 0; i < playList.Number_of_PlayList_marks; i++)
                {
                    PlayList.PlayListMarkData plMarkInfo = playList.GetPlayListMarkDataByIdx(i);

                    if (plMarkInfo == null)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);

                        result.Code = AuthAppResultCode.Error;

                        return result;
                    }

                    // check PlayItem ID
                    if (playItemIdx == plMarkInfo.Ref_to_PlayItem_id)
                    {
                        // Example: if marks 3 and 5 refer to playItemIdx, removelist becomes [3,
                        // 5] and removeNum becomes 2.
                        removelist[removeNum++] = i;
                    }
                }

                if (removeNum != 0)
                {
                    // Going from the last match down means removing index 5 before index 3, so
                    // index 3 still points at the intended mark.
                    for (int i = removeNum; i > 0; i--)
                    {
                        // 複数 or 先頭以外は納得行くように削除可能
                        if (removelist[i - 1] != 0 || playList.Number_of_PlayItems == 0)
                        {
                            // A mark not at index 0 is removed, and so is any mark once the
                            // playlist has no play items. The mark data is read before
                            // RemovePlayListMarkByIdx so the same object can be passed to
                            // RemovePLMark.
                            PlayList.PlayListMarkData plMarkInfo = playList.GetPlayListMarkDataByIdx(removelist[i - 1]);

                            if (plMarkInfo == null)
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);

                                result.Code = AuthAppResultCode.Error;

                                return result;
                            }

                            // StreamControlGroup.RemovePlayListMarkFromPlayItem
                            playList.RemovePlayListMarkByIdx(removelist[i - 1]);

                            // The mark has already left the playlist here, so a failure in the
                            // project manager returns Error with the playlist changed.
                            if (m_pmng.RemovePLMark(plMarkInfo).Code != AuthAppResultCode.Success)
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);

                                result.Code = AuthAppResultCode.Error;

                                return result;
                            }
                        }
                        else
                        {
                            // StreamEditorControlGroup.RemovePlayListMarkFromPlayItem
                            // 残りのマークが先頭のマークの場合は移動して先頭に持って行く
                            PlayList.PlayListMarkData temp0 = playList.GetPlayListMarkDataByIdx(0);
                            // temp1 is null when mark 0 is the only mark, and the timestamp
                            // comparison is then skipped.
                            PlayList.PlayListMarkData temp1 = playList.GetPlayListMarkDataByIdx(1);

                            // When mark 1 sits at the same timestamp as mark 0, mark 1 is removed
                            // instead and mark 0 survives. Index 0 is the smallest entry and is
                            // visited last, so the break skips nothing.
                            if (temp1 != null && temp1.Mark_time_stamp == temp0.Mark_time_stamp)
                            {
                                playList.RemovePlayListMarkByIdx(1);

                                if (m_pmng.RemovePLMark(temp1).Code != AuthAppResultCode.Success)
                                {
                                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);

                                    result.Code = AuthAppResultCode.Error;

                                    return result;
                                }
                                break;
                            }

                            // Otherwise mark 0 stays and is moved to the IN time of the current
                            // first play item, and index 0 is queued for the database update.
                            PlayItem playItem = playList.GetPlayItemByIdx(0);

                            temp0.Mark_time_stamp = playItem.IN_time;
                            plUpdInfo.AddPlayListMarkIdx(0);
                        }
                    }
                }
            }
            catch (Exception)
            { LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError); }

            removelist = null;

            return result;
        }
        #endregion

        #region Paste Folder
        /// <summary>
        /// folderID is never assigned here, so the caller's value comes back as it went in.
        /// </summary>
        public AuthAppResult PasteFolder(QuareTor.Objects.Asset.Folder folder, ref long folderID)
        {
            return this.PasteFolder(folder);
        }

        public AuthAppResult PasteFolder(QuareTor.Objects.Asset.Folder folder)
        {
            // A folder paste only writes the folder record. The result is returned on both paths,
            // and the error is logged only on failure.
            AuthAppResult result = this.DBUpdate_Folder(folder);

            if (result.Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }
            return result;
        }
        #endregion


        #region Paste PlayList
        public AuthAppResult PastePlayList(PlayList playList, Boolean isSameApp)
        {
            // The result starts as Error, so every early return reports failure until the explicit
            // Success at the end.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Check the rest BD capacity...
            if (m_pmng.GetNumberOfPlayLists() >= StreamLimitInfo.MaxNumOfPlayList)
            {
                // The paste is refused once the current count reaches MaxNumOfPlayList. Example:
                // with a limit of N and N playlists present, nothing is written.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_MaxPlayList);

                return result;
            }

            // The pasted playlist gets a fresh BD number from the project manager instead of
            // keeping the one it carried.
            playList.BDID = (int)m_pmng.GetNewId(NumberingType.PlayListBDID);

            // The flag is set before the database write so that the stored record carries it.
            playList.IsUsedContent = true;

            // The database record is written before the MPLS file is created. If file creation
            // then fails, the record remains.
            if (DBUpdate_PlayList(playList, true).Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                
                return result;
            }

            // The file creation result replaces the Error result. When there are no sub paths,
            // this is the value that reaches the final Success assignment.
            result = this.BDFile_AddMPLSFile(playList); 

            if (!result.IsResultSuccess)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_FailedCreateMPLSFile);
                return result;
            }

            // Each sub play item is pasted at its position j within its own sub path. The first
            // failure stops the loop, and sub play items pasted earlier are kept.
            for (int i = 0; i < playList.Number_of_SubPaths; i++)
            {
                SubPath subPath = playList.GetSubPathByIdx(i);

                for (int j = 0; j < subPath.Number_of_SubPlayItems; j++)
                {
                    SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(j);

                    result = this.PasteSubPlayItem(subPlayItem, j);
               
                    if (!result.IsResultSuccess)
                    {
                        return result;
                    }
                }
            }

            // Success is set explicitly because result may still hold a value from the file step
            // when the loops did not run.
            result.Code = AuthAppResultCode.Success;

            return result;
        }
        #endregion

        #region Paste PlayItem
        public AuthAppResult PastePlayItem(PlayItem playItem, Boolean isSameApp)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Update info is cleared before the parent's info is fetched, so the indices recorded
            // below belong to this paste.
            this.ClearPlayListUpdateInfo();

            PlayListUpdateInfo dbInfo = GetPlayListUpdateInfo(playItem.ParentObjectID);
            PlayList playList = GetPlayListProc(playItem.ParentObjectID);

            if (playList == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // The insert position passed is the current count, which means an append. A refusal
            // returns Error without logging here.
            Boolean bResult = StreamCheckRoutine.CanAddPlayItem(playList, playList.Number_of_PlayItems);

            // Check the limit
            if (!bResult)
            {
                return result;
            }

            // macOSよりplaylistのplayitemリストの最後に追加
            // plm_Toはmacは参照無し
            if (playList.AddPlayItem((int)playList.Number_of_PlayItems, playItem).Code != AuthAppResultCode.Success)
            {
                // The play item is appended at index Number_of_PlayItems, after every existing
                // item.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // After the append, the new item's index is count minus one. Example: with 3 items
            // before the paste it is index 3.
            dbInfo.AddPlayItemIdx(playList.Number_of_PlayItems - 1);

            PlayList.PlayListMarkData plMarkInfo;

            // Add PlayListMark
            if (playList.Number_of_PlayItems == 1)
            {
                // mac では plm_NForm が seekできなかったと思うので代替処理
                plMarkInfo = (PlayList.PlayListMarkData)m_pmng.NewPLMark();

                if (plMarkInfo == null)
                {
                    // This branch runs when the pasted item is the playlist's only play item. A
                    // fresh entry mark is created for it, and returning here leaves the play item
                    // already appended.
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    // 先頭の作成に失敗
                    return result;
                }

                // The new leading mark refers to play item 0 at timestamp 0 and is inserted at
                // mark index 0.
                plMarkInfo.Mark_Type = MarkType.EntryMark;
                plMarkInfo.Ref_to_PlayItem_id = 0;
                plMarkInfo.Mark_time_stamp = 0;
                plMarkInfo.Entry_ES_PID = 0xFFFF;
                plMarkInfo.Duration = 0;
                plMarkInfo.ParentObjectID = playList.ID;

                // playlistのmarkリストの先頭に追加
                // PlayItemのin_timeで設定
                if (playList.AddPlayListMark(0, plMarkInfo).Code != AuthAppResultCode.Success)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return result;
                }

                // The first play item of a playlist is set to NotSeamless.
                playItem.Connection_condition = ConnectionCondition.NotSeamless;
            }
            else
            {
                //先頭のmarkのin_timeをplaylist先頭のタイムスタンプにのせかえ
                plMarkInfo = playList.GetPlayListMarkDataByIdx(0);

                if (plMarkInfo == null)
                {
                    // The playlist already had play items, so the existing mark 0 is reused
                    // instead of creating a new one.
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return result;
                }

                // Leading mark takes the first play item's IN time; this runs whenever the playlist
                // already had play items.
                plMarkInfo.Mark_time_stamp = playList.GetPlayItemByIdx(0).IN_time;
                // Both branches leave mark 0 owned by this playlist. The line below records index
                // 0 as changed in either case.
                plMarkInfo.ParentObjectID = playList.ID;
            }

            dbInfo.AddPlayListMarkIdx(0);
            // tmarkポインタ書き換え
            int k = 1;
            // Walks from mark 1 until GetPlayListMarkDataByIdx returns null past the end. A mark
            // whose Ref_to_PlayItem_id is at least the new count is incremented and recorded.
            // Example: with 4 items after the paste, a reference of 4 becomes 5 and a reference of
            // 2 is left as is.
            while ((plMarkInfo = playList.GetPlayListMarkDataByIdx(k)) != null)
            {
                if (playList.Number_of_PlayItems <= plMarkInfo.Ref_to_PlayItem_id)
                {
                    plMarkInfo.Ref_to_PlayItem_id++;
                    dbInfo.AddPlayListMarkIdx(k);
                }
                k++;
            }

            // update the stnTables.
            result = UpdateSTN_tableOfAddedPlayItem(playList, playItem);

            // An STN table update failure returns its own result without logging here.
            if (result.Code != AuthAppResultCode.Success)
            {
                return result;
            }
            // macosには無いエンジン追加処理。マニュアル走行
            if (!AddPiPRefToPlayItem(ref playList, playItem).IsResultSuccess)
            {
                // Whatever code AddPiPRefToPlayItem returned, the result reports Error.
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // A single playlist write at the end persists the appended item, the mark changes and
            // the STN updates made above.
            result = DBUpdate_PlayList(playList, false);

            if (result.Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
            }

            return result;
        }
        #endregion

        #region Paste SubPath
        public AuthAppResult PasteSubPath(SubPath subPath)
        {
            // The result stays Error until the explicit Success, including when a sub play item
            // paste fails.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // いつものStreamControl:paste::ClearPlayListUpdateInfo()
            ClearPlayListUpdateInfo();

            PlayListUpdateInfo dbInfo = GetPlayListUpdateInfo(subPath.ParentObjectID);
            PlayList playList = GetPlayListProc(subPath.ParentObjectID);

            if (playList == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // The sub path is always appended after the existing ones.
            int subPathIdx = playList.Number_of_SubPaths;

            // The sub path type and the project manager are passed so the check can apply
            // type-specific limits.
            Boolean bResult = StreamCheckRoutine.CanAddSubPath(playList, subPathIdx, subPath.SubPathType, this.m_pmng);

            if (!bResult)
            {
                return result;
            }

            if (playList.AddSubPath(subPathIdx, subPath).Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // Records the new sub path's index for the database update.
            dbInfo.AddSubPathIdx(subPathIdx);

            // The playlist is written before its sub play items are pasted. PasteSubPlayItem
            // writes each sub play item and the sub path itself.
            if (DBUpdate_PlayList(playList, false).Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            for (int i = 0; i < subPath.Number_of_SubPlayItems; i++)
            {
                SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(i);
                // Each sub play item keeps its position i within the pasted sub path.
                if (this.PasteSubPlayItem(subPlayItem, i).Code != AuthAppResultCode.Success)
                {
                    return result;
                }
            }

            result.Code = AuthAppResultCode.Success;
            return result;
        }
        #endregion

        #region Paste SubPlayItem
        /// <summary>
        /// SubPlayItemデータの挿入
        /// </summary>
        public AuthAppResult PasteSubPlayItem(SubPlayItem subPlayItem, int subPlayItemIdx)
        {
            // The sub path is looked up through the project manager by the sub play item's
            // ParentObjectID, and its own ParentObjectID then leads to the playlist.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            SubPath subPath = (SubPath)m_pmng.GetSubPath(subPlayItem.ParentObjectID);

            if (subPath == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            PlayList playList = GetPlayListProc(subPath.ParentObjectID);

            if (playList == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            StreamLimitInfo.LimitsForSubPathType limitInfo = StreamLimitInfo.GetLimitsForSubPathType(subPath.SubPathType);

            // SubPlayItem上限チェック
            if (subPath.Number_of_SubPlayItems > limitInfo.MaxNumOfSubPlayItem)
            {
                // The count is taken before insertion and compared with >. Example: with a limit
                // of 8, eight existing sub play items pass and nine are refused.
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_MaxSubPlayItem);
                return result;
            }

            // SubPlayItemに同期する親PlayItemが見つからないと訳判らなくなるからゲージ取らない
            PlayItem playItem = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);

            // Sync_PlayItem_id is used as an index into the playlist's play items. If no item is
            // there, the paste stops before anything is inserted.
            if (playItem == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // SubPlayItemデータの挿入
            if (subPath.AddSubPlayItem(subPlayItemIdx, subPlayItem).Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // The sub play item row is written first, then the sub path row. If the sub path write
            // fails, the sub play item insertion and its row remain.
            if (DBUpdate_SubPlayItem(subPlayItem).Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            result = DBUpdate_SubPath(subPath);

            if (result.Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
            }

            return result;
        }
        #endregion

        #region Paste UOMask
        public AuthAppResult PasteUOMask(IAssetObject parentObjectInfo, UOMaskTable uoMask)
        {
            // Parent types other than PlayItem and PlayList fall through to default and return
            // Error without logging.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            switch (parentObjectInfo.ObjectType)
            {
                case ObjectType.PlayItem:
                    // The target is loaded by the mask's own ParentObjectID, not by
                    // parentObjectInfo's ID, and the mask then replaces its table.
                    PlayItem dbPlayItem = (PlayItem)m_pmng.GetPlayItem(uoMask.ParentObjectID);
                    dbPlayItem.UO_mask_table = uoMask;

                    result = DBUpdate_PlayItem(dbPlayItem);

                    if (result.Code != AuthAppResultCode.Success)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    }
                    break;
                case ObjectType.PlayList:
                    // For a playlist parent, the playlist is resolved through GetPlayListProc and
                    // written with the false flag, as other updates here are.
                    PlayList dbPlayList = GetPlayListProc(uoMask.ParentObjectID);
                    dbPlayList.UO_mask_table = uoMask;

                    result = DBUpdate_PlayList(dbPlayList, false);

                    if (result.Code != AuthAppResultCode.Success)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    }
                    break;
                default:
                    break;
            }

            return result;
        }
        #endregion

        #region Paste Clip
        public AuthAppResult AddClipToPlayItemForPaste(IAssetObject playItemAsset, int angleIndex, IAssetObject clipInfoAsset, ArrayList selIdxListList)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Update info is cleared before the parent playlist's info is fetched.
            this.ClearPlayListUpdateInfo();

            PlayItem playItem = null;

            if (playItemAsset == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // dbInfo is keyed on the asset's ParentObjectID before the play item itself is
            // resolved.
            PlayListUpdateInfo dbInfo = GetPlayListUpdateInfo(playItemAsset.ParentObjectID);

            // A PlayItem instance is used directly. Any other asset is resolved through the
            // project manager by its ID.
            if (playItemAsset is PlayItem)
            {
                playItem = playItemAsset as PlayItem;
            }
            else
            {
                playItem = (PlayItem)m_pmng.GetPlayItem(playItemAsset.ID);
            }

            if (playItem == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // For angle 0 the caller must supply the stream selection list. For any other angle,
            // that list is replaced by the streams the play item already uses.
            if (angleIndex == 0)
            {
                // default stream angle
                if (selIdxListList == null)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return result;
                }
            }
            else
            {
                // except default stream angle
                selIdxListList = ClipStreamLib.GetUsedStreamList(m_pmng, playItem);

                if (selIdxListList == null)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return result;
                }
            }

            PlayList playList = GetPlayListProc(playItem.ParentObjectID);

            if (playList == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            ClipInfo clip = null;

            if (clipInfoAsset is ClipInfo)
            {
                clip = clipInfoAsset as ClipInfo;
            }
            else
            {
                clip = (ClipInfo)m_pmng.GetClipInfo(clipInfoAsset.ID);
            }

            if (clip == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // A refusal from the check returns Error without logging here.
            if (!StreamCheckRoutine.CanAddClipToPlayItem(playList, playItem, angleIndex, clip, selIdxListList, this.m_pmng))
            {
                return result;
            }

            // The playlist's own copy of the play item is taken by index, and that index is reused
            // after the clip is added.
            int playItemIndex = playList.GetPlayItemIndex(playItem.ID);
            PlayItem dbPlayItem = playList.GetPlayItemByIdx(playItemIndex);

            if (dbPlayItem == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }
            // StreamControlAddRoutine.AssetAddProc_AddClipToPlayItem
            // PlayItem IN/OUTTime 更新
            // Addの前にIN/OUTはずす(Story3.10.1→3.10.2の改訂のテストで発覚した不具合 20090603)
            // TestSet0036/3.10.4参照
            uint dbInTime = dbPlayItem.IN_time;
            uint dbOutTime = dbPlayItem.OUT_time;

            // The subtraction is on uint values, so only equal IN and OUT give zero. For angle 0
            // with differing times, IN and OUT are cleared before the add. Example: with IN 100
            // and OUT 500 the difference is 400, so both are set to 0 and the saved 100 and 500
            // are passed on after the add.
            if (((dbOutTime - dbInTime) != 0) && (angleIndex == 0))
            {
                dbPlayItem.IN_time = 0;
                dbPlayItem.OUT_time = 0;
            }

            result = this.AssetProc_AddClipToPlayItem(playList, playItem.ID, angleIndex, clip, selIdxListList);

            if (result.Code != AuthAppResultCode.Success)
            {
                return result;
            }

            // Addの後にIN/OUT設定(Story3.10.1→3.10.2の改訂のテストで発覚した不具合 20090603)
            // TestSet0036/3.10.4参照
            if (((dbOutTime - dbInTime) != 0) && (angleIndex == 0))
            {
                // The play item is read again at the saved index instead of reusing the reference
                // taken before the add.
                dbPlayItem = playList.GetPlayItemByIdx(playItemIndex);
                if (dbPlayItem == null)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return result;
                }
                result = this.SetPlayItemInOutTimeByInTimeChange(ref playList, ref dbPlayItem, dbInTime, dbOutTime);

                if (result.Code != AuthAppResultCode.Success)
                {
                    return result;
                }
            }

            // StreamControlAddRoutine.AssetAddProc_updateClipInfo
            result = this.m_pmng.AddPlayItemRefOfClipInfo(clip.ID, playList.ID, playItem.ID, angleIndex);

            // The clip's reference to this playlist, play item and angle is recorded only after
            // the add and the IN/OUT step succeed.
            if (result.Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // The final playlist write persists the added clip and any IN/OUT change.
            result = DBUpdate_PlayList(playList, false);

            if (result.Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
            }

            return result;
        }
        #endregion

        #region Paste Clip
        public AuthAppResult PasteClip(ClipInfo clipInfo)
        {
            // Steps run in order: limit check, new BD number, database write, clip information
            // file, M2TS file. The first failure returns, and earlier steps stay done.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            if (!StreamCheckRoutine.CanAddClip(m_pmng))
            {
                return result;
            }

            // Like a pasted playlist, the clip is given a fresh BD number before it is stored.
            clipInfo.BDID = (int)m_pmng.GetNewId(NumberingType.ClipInfoBDID);
            clipInfo.IsUsedContent = true;

            result = DBUpdate_ClipInfo(clipInfo, false);

            if (result.Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            result = this.BDFile_AddClipInfomationFile(clipInfo);

            if (result.Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_FailedCreateClipFile);
                return result;
            }

            result = this.BDFile_AddM2TSFile(clipInfo);

            if (result.Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_FailedCreateM2TSFile);
                return result;
            }

            // The M2TS step already succeeded, so this only makes the success code explicit.
            result.Code = AuthAppResultCode.Success;
            return result;
        }

        public AuthAppResult AddClip(long folderID, ref long clipId)
        {
            // Unlike PasteClip, the clip is created here by AssetProc_AddClip in the given folder
            // instead of being passed in.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            if (!StreamCheckRoutine.CanAddClip(this.m_pmng))
            {
                return result;
            }

            ClipInfo clip = null;
            result = this.AssetProc_AddClip(folderID, out clip);

            if (result.Code != AuthAppResultCode.Success)
            {
                return result;
            }

            result = DBUpdate_ClipInfo(clip, false);

            if (result.Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            result = this.BDFile_AddClipInfomationFile(clip);

            if (result.Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_FailedCreateClipFile);
                return result;
            }

            result = this.BDFile_AddM2TSFile(clip);

            if (result.Code != AuthAppResultCode.Success)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_FailedCreateM2TSFile);
                return result;
            }

            // clipId is written only after every step succeeds. On failure the caller's value is
            // unchanged.
            clipId = clip.ID;

            result.Code = AuthAppResultCode.Success;
            return result;
        }
        #endregion

        #region Rename Clip
        public AuthAppResult RenameClip(IAssetObject objectInfo, string clipName)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // The clip is resolved by the asset's ID through the project manager, not taken from
            // objectInfo itself.
            ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(objectInfo.ID);

            if (clipInfo == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return result;
            }

            // The new name is set on the clip object before the database write validates it, so a
            // rejected name still sits on that object.
            clipInfo.Name = clipName;

            result = DBUpdate_ClipInfo(clipInfo, false);

            // Too-long and duplicate names get their own log messages. Any other failure code is
            // returned without a log entry here.
            if(result.Code == AuthAppResultCode.NameErrorTooLong)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameTooLong);                
            }
            else if (result.Code == AuthAppResultCode.NameErrorSameName)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameAlreadyExists);
            }
            return result;
        }
        #endregion

    }
}
