/*
 * Edits the stream model of an authoring project: it links secondary audio to primary audio
 * streams, links secondary audio and PG_TextST streams to a secondary video stream, creates play
 * lists, play items and clips, adds and removes elementary streams in a clip, and sets stream
 * timing and sync PTS values. The two public methods walk from a sub play item through m_pmng to
 * its sub path, its play list and its synchronized play item. They check the requested index lists
 * with StreamCheckRoutine, apply the change through an AssetProc_ helper, and only then write the
 * play item with DBUpdate_PlayItem. The private AssetProc_ helpers start from an Error result and
 * set Success only at the end. Several of them record changed indices in the PlayListUpdateInfo
 * returned by GetPlayListUpdateInfo. Clip-level changes reach play lists only when the clip's
 * IsUsed is true, and the affected play lists come back through updatedPlayListArray.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Client.ProjectManager;
using QuareTor.UI.Log;
using QuareTor.Library.BD;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Library.Mui;
using QuareTor.Resource;
using System.IO;

namespace QuareTor.Engine.Stream
{
    public partial class StreamEditorEngine : IEngineControlIF{
        
        /// <summary>
        /// PrimaryAudioストリーム内のCombinationにChannel音声を設定する
        /// </summary>
        /// <param name="subPlayItemInfo">
        /// SubPlayItemのAssetObject
        /// </param>
        /// <param name="secAudioStreamIdx">
        /// SecondaryAudioストリームのインデックス
        /// </param>
        /// <param name="priAudioStreamIdxList">
        /// PrimaryAudioストリームのインデックスリスト
        /// </param>
        public AuthAppResult SetMixingPriAudioStreamWithSecAudio(IAssetObject subPlayItemInfo,
                                                                 int secAudioStreamIdx,
                                                                 ArrayList priAudioStreamIdxList){
            // The result starts as Error, so every early return below reports failure without
            // further setup. Only a downstream call's result can replace it.
            AuthAppResult authResult = new AuthAppResult(AuthAppResultCode.Error);
            authResult.Code = AuthAppResultCode.Error;

            if(subPlayItemInfo == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }
            if(priAudioStreamIdxList == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            // The method resolves a chain of owners, each step from the one before: the sub play
            // item by asset ID, its sub path by ParentObjectID, the play list by the sub path's
            // ParentObjectID, then the play item it syncs to. A null at any step logs and stops
            // before anything is modified.
            SubPlayItem subPlayItem = (SubPlayItem)m_pmng.GetSubPlayItem(subPlayItemInfo.ID);
            if(subPlayItem == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            SubPath subPath = (SubPath)m_pmng.GetSubPath(subPlayItem.ParentObjectID);
            if(subPath == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            PlayList playList = GetPlayListProc(subPath.ParentObjectID);
            if(playList == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            // Sync_PlayItem_id is used as a position in the play list's item order, not as an
            // object ID, so it is cast to int and passed to GetPlayItemByIdx.
            PlayItem playItem = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
            if(playItem == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            // secAudioStreamIdx selects the SecondaryAudio entry in this play item's STN table.
            // The cast expects that entry to be a PlayItemStreamInf_SecAudio.
            PlayItemStreamInf_SecAudio secAudioStream = (PlayItemStreamInf_SecAudio)playItem.GetStreamFromSTN_table(StreamType.SecondaryAudio, secAudioStreamIdx);
            if(secAudioStream == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            // An empty index list skips validation and is still passed on to the setter below.
            // Only non-empty lists are checked against the existing primary audio combination
            // info.
            if(0 < priAudioStreamIdxList.Count){
                // A rejected combination returns Error without writing to the log, unlike the
                // lookup failures above.
                if(!StreamCheckRoutine.CanSetMixingPriAudioStreamWithSecAudio(playItem, secAudioStream.CombInfoPriAudio, priAudioStreamIdxList)){
                    //Primary Audio streamに対して割り当て不可能なSecondary Audio streamである
                    return authResult;
                }
            }

            // The helper's result replaces the Error default. On any non-Success code it is
            // returned as is, and the play item is not written to the database.
            authResult = this.AssetProc_SetMixingPriAudioStreamWithSecAudio(secAudioStream, priAudioStreamIdxList);
            if(authResult.Code != AuthAppResultCode.Success){
                return authResult;
            }

            // The play item is written only after the in-memory change has succeeded. If the write
            // fails, the failure is logged and returned, and the in-memory change is not rolled
            // back here.
            authResult = this.DBUpdate_PlayItem(playItem);
            if(authResult.Code != AuthAppResultCode.Success){
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
            }

            return authResult;
        }

        /// <summary>
        /// SecondaryVideoのCombinationにSecondaryAudio、PG_TextSTを紐付ける
        /// </summary>
        /// <param name="subPlayItemInfo">対象SubPlayItemosのAssetObject</param>
        /// <param name="secVideoStreamIdx">紐付け先SecondaryVideoストリームのインデックス</param>
        /// <param name="secAudioStreamIdxList">SecondaryAudioストリームのインデックスリスト</param>
        /// <param name="pgTextSTStreamIdxList">PG_TextSTストリームのインデックスリスト</param>
        public AuthAppResult SetCombinationStreamWithSecVideo(IAssetObject subPlayItemInfo,
                                                              int secVideoStreamIdx,
                                                              ArrayList secAudioStreamIdxList,
                                                              ArrayList pgTextSTStreamIdxList){
            // The result starts as Error so each early return reports failure. The lookup chain
            // below matches SetMixingPriAudioStreamWithSecAudio, but the STN table lookup targets
            // the SecondaryVideo stream.
            AuthAppResult authResult = new AuthAppResult(AuthAppResultCode.Error);
            authResult.Code = AuthAppResultCode.Error;

            if(subPlayItemInfo == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }
            if(secAudioStreamIdxList == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }
            if(pgTextSTStreamIdxList == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            // The method resolves the sub play item, its sub path, its play list and its
            // synchronized play item in that order. Any null step logs and returns before the
            // model is touched.
            SubPlayItem subPlayItem = (SubPlayItem)m_pmng.GetSubPlayItem(subPlayItemInfo.ID);
            if(subPlayItem == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            SubPath subPath = (SubPath)m_pmng.GetSubPath(subPlayItem.ParentObjectID);
            if(subPath == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            PlayList playList = GetPlayListProc(subPath.ParentObjectID);
            if(playList == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            PlayItem playItem = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
            if(playItem == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            // secVideoStreamIdx selects the SecondaryVideo entry in the play item's STN table.
            // Both index lists below are attached to this one stream object.
            PlayItemStreamInf_SecVideo secVideoStream = (PlayItemStreamInf_SecVideo)playItem.GetStreamFromSTN_table(StreamType.SecondaryVideo, secVideoStreamIdx);
            if(secVideoStream == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            // Both lists are validated before either is applied. A rejected PG_TextST list
            // therefore leaves the secondary audio combination untouched. An empty list skips its
            // own check.
            if(0 < secAudioStreamIdxList.Count){
                if(!StreamCheckRoutine.CanSetCombinationSecondaryAudioStreamWithSecVideo(playItem, secVideoStream, secAudioStreamIdxList)){
                    //Secondary Video streamに対して割り当て不可能なSecondary Audio streamである
                    return authResult;
                }
            }
            // The PG_TextST check is made against the stream's CombInfoPiPTextST. The secondary
            // audio check above receives the whole stream object instead.
            if(0 < pgTextSTStreamIdxList.Count){
                if(!StreamCheckRoutine.CanSetCombinationPG_textSTStreamWithSecVideo(playItem, secVideoStream.CombInfoPiPTextST, pgTextSTStreamIdxList)){
                    //Secondary Video streamに対して割り当て不可能なPG_txtST　streamである
                    return authResult;
                }
            }

            // Secondary audio is applied before PG_TextST. If the PG_TextST step fails, the audio
            // change has already been made in memory and the database update is skipped.
            authResult = this.AssetProc_SetCombinationSecAudioStreamWithSecVideo(secVideoStream, secAudioStreamIdxList);
            if(authResult.Code != AuthAppResultCode.Success){
                return authResult;
            }

            authResult = this.AssetProc_SetCombinationPG_TextSTStreamWithSecVideo(secVideoStream, pgTextSTStreamIdxList);
            if(authResult.Code != AuthAppResultCode.Success){
                return authResult;
            }

            // The database write happens only after both combination updates succeed. A failed
            // write is logged and its result returned.
            authResult = this.DBUpdate_PlayItem(playItem);
            if(authResult.Code != AuthAppResultCode.Success){
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
            }

            return authResult;
        }

        /// <summary>
        /// Creates a play list for the given bdid through m_pmng and places it under
        /// parentFolderID. On failure the out parameter stays null and Error is returned.
        /// </summary>
        private AuthAppResult AssetProc_AddPlayList(long parentFolderID, int bdid, out PlayList playList){
            AuthAppResult authResult = new AuthAppResult(AuthAppResultCode.Error);
            authResult.Code = AuthAppResultCode.Error;

            playList = null;
            playList = (PlayList)this.m_pmng.NewPlayList(bdid, true);
            if(playList == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }
            playList.ParentFolderID = parentFolderID;

            authResult.Code = AuthAppResultCode.Success;
            return authResult;
        }
        /// <summary>
        /// Inserts a new play item at playItemIdx. It shifts play list marks that point at or past
        /// that position and keeps an entry mark on the first item. It then updates sub path sync
        /// references and the new item's STN table. Each changed mark or item index is recorded in
        /// the play list's update info.
        /// </summary>
        private AuthAppResult AssetProc_AddPlayItem(ref PlayList playList, int playItemIdx, out PlayItem playItem){
            AuthAppResult authResult = new AuthAppResult(AuthAppResultCode.Error);
            authResult.Code = AuthAppResultCode.Error;
            // The update info is fetched before any change, so every index touched below can be
            // recorded in it.
            PlayListUpdateInfo plUpdateInfo = this.GetPlayListUpdateInfo(playList.ID);

            playItem = null;
            playItem = (PlayItem)this.m_pmng.NewPlayItem();
            if(playItem == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }
            // The new item is inserted at playItemIdx. Items already at or after that position
            // follow it.
            if(playList.AddPlayItem(playItemIdx, playItem).Code != AuthAppResultCode.Success){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }
            plUpdateInfo.AddPlayItemIdx(playItemIdx);

            // Add PlayMark
            int i = 1;
            // The loop starts at mark 1 and stops at the first missing index. Mark 0 is handled
            // separately below. Each mark whose Ref_to_PlayItem_id is at or past the insertion
            // point shifts up by one. For example, inserting at 2 moves a mark on item 3 to item 4
            // and leaves a mark on item 1 alone.
            PlayList.PlayListMarkData plMark;
            while((plMark = playList.GetPlayListMarkDataByIdx(i)) != null){
                if(playItemIdx <= plMark.Ref_to_PlayItem_id){
                    plMark.Ref_to_PlayItem_id++;
                    plUpdateInfo.AddPlayListMarkIdx(i);
                }
                i++;
            }
            // Clipの先頭にAddする場合
            if(playItemIdx == 0){
                // A count of 1 after the insert means the list had no items before. A fresh entry
                // mark is therefore created at index 0, pointing at item 0 and stamped with the
                // new item's IN time.
                if(playList.Number_of_PlayItems == 1){
                    //リストの最初のアイテム
                    plMark = (PlayList.PlayListMarkData)m_pmng.NewPLMark();
                    if(plMark == null){
                        //予期せぬエラー
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return authResult;
                    }
                    plMark.Mark_Type = MarkType.EntryMark;
                    plMark.Ref_to_PlayItem_id = 0;
                    plMark.Mark_time_stamp = playItem.IN_time;
                    // The PID and duration values here are the ones also used for the slideshow
                    // entry mark further down.
                    plMark.Entry_ES_PID = 0xFFFF;
                    plMark.Duration = 0x00000000;
                    plMark.ParentObjectID = playList.ID;
                    if(playList.AddPlayListMark(0, plMark).Code != AuthAppResultCode.Success){
                        //予期せぬエラー
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return authResult;
                    }
                    plUpdateInfo.AddPlayListMarkIdx(0);
                    //最初のPlayItemの場合、SetSeamlessBrlingにより、NoSeamlessConnectionが設定される
                    playItem.Connection_condition = ConnectionCondition.NotSeamless;
                }else{
                    // The list already had items, so the existing mark 0 is kept. Because the
                    // shift loop began at 1, its Ref_to_PlayItem_id is still 0 and now points at
                    // the new first item. Only its time stamp is moved to the new item's IN time.
                    plMark = playList.GetPlayListMarkDataByIdx(0);
                    if(plMark == null){
                        //予期せぬエラー
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return authResult;
                    }
                    plMark.Mark_time_stamp = playItem.IN_time;
                    plMark.ParentObjectID = playList.ID;
                    plUpdateInfo.AddPlayListMarkIdx(0);

                    // After the insert, the former first item sits at index 1. Mark 0 has just
                    // moved off it, so it may need its own entry mark.
                    PlayItem secondPlItem = playList.GetPlayItemByIdx(1);
                    if(secondPlItem != null){

                        ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(secondPlItem.ClipInfoID);
                        // Only a clip that has a video stream whose asset is a time-based or
                        // browsable slideshow gets the extra mark. Any other clip, or a missing
                        // clip, leaves the marks as they are.
                        if((clipInfo != null) && (clipInfo.HasVideoStream)){
                            VideoAsset videoAsset = (VideoAsset)clipInfo.VideoStream.StreamAsset;
                            if((videoAsset.VideoType == VideoType.VideoType_TimebaseSlideShow) ||
                               (videoAsset.VideoType == VideoType.VideoType_BrowsableSlideShow)){

                                // If no mark can be created, the extra mark is simply skipped, and
                                // the insert still continues.
                                plMark = (PlayList.PlayListMarkData)m_pmng.NewPLMark();
                                if(plMark != null){
                                    plMark.Mark_Type = MarkType.EntryMark;
                                    plMark.Ref_to_PlayItem_id = 1;
                                    plMark.Mark_time_stamp = secondPlItem.IN_time;
                                    plMark.Entry_ES_PID = 0xFFFF;
                                    plMark.Duration = 0x00000000;
                                    plMark.ParentObjectID = playList.ID;
                                    //既存の[0]はフラグ設定準備にて変更されているので、[1]に設定する
                                    playList.AddPlayListMark(1, plMark);
                                    // The insert variant is used here instead of
                                    // AddPlayListMarkIdx, because a mark was added at index 1
                                    // rather than changed in place.
                                    plUpdateInfo.InsertPlayListMarkIdxWithValueCorrection(1);
                                }

                            }
                        }
                    }
                }
            }

            // The new item is tied to its play list and given STC id 0 before the sub path and STN
            // table updates, which read the play list and the item.
            playItem.ParentObjectID = playList.ID;
            playItem.Ref_to_STC_id = 0x0000;
            // Sub path sync play item references are adjusted for the inserted index. A failure
            // returns Error without logging here.
            if(this.UpdateSubPathSyncPlayItemID(playList, playItemIdx, EditType.AddPlayItemToPlayList).Code != AuthAppResultCode.Success){
                return authResult;
            }
            // The STN table update's result becomes the method's result, so a failure there is
            // reported even though the item and marks are already in place.
            authResult = this.UpdateSTN_tableOfAddedPlayItem(playList, playItem);

            return authResult;
        }
        /// <summary>
        /// Creates a clip info object through m_pmng and assigns it to parentFolderID. The out
        /// value is null when creation fails.
        /// </summary>
        private AuthAppResult AssetProc_AddClip(long parentFolderID, out ClipInfo clipInfo){
            AuthAppResult authResult = new AuthAppResult(AuthAppResultCode.Error);
            authResult.Code = AuthAppResultCode.Error;

            clipInfo = null;
            clipInfo = (ClipInfo)this.m_pmng.NewClipInfo();
            if(clipInfo == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }
            clipInfo.ParentFolderID = parentFolderID;

            authResult.Code = AuthAppResultCode.Success;
            return authResult;
        }
        /// <summary>
        /// Moving a clip only changes its parent folder. Nothing else is checked, so the result is
        /// always Success.
        /// </summary>
        private AuthAppResult AssetProc_MoveClip(ref ClipInfo clipinfo, long dstParentFolderID){
            AuthAppResult authResult = new AuthAppResult(AuthAppResultCode.Error);
            authResult.Code = AuthAppResultCode.Error;

            //移動後の親フォルダを設定
            clipinfo.ParentFolderID = dstParentFolderID;

            authResult.Code = AuthAppResultCode.Success;
            return authResult;
        }
        /// <summary>
        /// Sets the clip's application type directly. No check is made and the result is always
        /// Success.
        /// </summary>
        private AuthAppResult AssetProc_SetApplicationType(ref ClipInfo clipInfo, ClipInfo.ApplicationTypes appType){
            AuthAppResult authResult = new AuthAppResult(AuthAppResultCode.Error);
            authResult.Code = AuthAppResultCode.Error;

            clipInfo.ApplicationType = appType;

            authResult.Code = AuthAppResultCode.Success;
            return authResult;
        }
        /// <summary>
        /// Adds an asset as an elementary stream of the given type to the clip, then refreshes
        /// downmix references for audio. If play lists reference the clip, the new stream is also
        /// added to them.
        /// </summary>
        private AuthAppResult AssetProc_AddESToClip(ClipInfo clipInfo, IAssetObject asset, ClipStreamType clipStreamType, out ArrayList updatedPlayListArray){
            AuthAppResult authResult = new AuthAppResult(AuthAppResultCode.Error);
            authResult.Code = AuthAppResultCode.Error;
            // This stays null when the clip is unused or a step fails. It is filled only by the
            // play list propagation call.
            updatedPlayListArray = null;

            //Clipにストリーム追加
            authResult = AddESToClipInfo(clipInfo, (AbstractAsset)asset, clipStreamType);
            if(authResult.Code != AuthAppResultCode.Success){ return authResult; }

            // The stream's index is looked up by asset ID after the insertion, so it reflects the
            // stream's final position within its type.
            int streamIdx = clipInfo.GetStreamIdx(clipStreamType, asset.ID);

            //ダウンミックスの再設定
            if(clipStreamType == ClipStreamType.PrimaryAudio){
                // A new primary audio stream refreshes downmix references from index 0. A
                // secondary audio stream refreshes from its combined index: the video stream count
                // plus its own index. For example, 1 video stream and secondary index 2 give 3.
                authResult = this.RefreshDownMixingRefToStreamIndex(clipInfo, 0, false);
                if(authResult.Code != AuthAppResultCode.Success){
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return authResult;
                }
            }else if(clipStreamType == ClipStreamType.SecondaryAudio){
                authResult = this.RefreshDownMixingRefToStreamIndex(clipInfo, clipInfo.VideoStreamNum + streamIdx, false);
                if(authResult.Code != AuthAppResultCode.Success){
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return authResult;
                }
            }

            // Play lists are updated only when the clip is referenced. An unreferenced clip
            // returns Success with a null updatedPlayListArray.
            if(clipInfo.IsUsed){
                //PlayListからの参照がある場合
                authResult = this.AddClipStreamInfoToAllRefPlayList(clipInfo, clipStreamType, streamIdx, out updatedPlayListArray);
                if(authResult.Code != AuthAppResultCode.Success){
                    return authResult;
                }
            }

            authResult.Code = AuthAppResultCode.Success;
            return authResult;
        }
        /// <summary>
        /// Removes one elementary stream from the clip. It then drops its DTS downmix entry, resets
        /// video offsets when primary audio goes, refreshes downmix references, and removes the
        /// stream from every referencing play list.
        /// </summary>
        private AuthAppResult AssetProc_RemoveESFromClip(ref ClipInfo clipInfo, IAssetObject asset, ClipStreamType clipStreamType, int streamIndex, ref ArrayList updatedPlayListArray){
            AuthAppResult authResult = new AuthAppResult(AuthAppResultCode.Error);
            authResult.Code = AuthAppResultCode.Error;

            // The stream info is captured before removal because it is still needed afterwards,
            // when the stream is removed from referencing play lists.
            ClipStreamInfo clipStreamInfo = clipInfo.GetClipStreamInfo(clipStreamType, streamIndex);
            if(clipStreamInfo == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }
            authResult = clipInfo.RemoveStream(clipStreamType, streamIndex);
            if(authResult.Code != AuthAppResultCode.Success){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            // Only DTS assets in a clip that has extension data can carry a downmix entry. The
            // entry is keyed by the video stream count plus the stream index, cast to byte. For
            // example, 1 video stream and audio index 0 give key 1.
            if((((AbstractAsset)asset).CodingType == CodingType.Audio_DTS) && (clipInfo.ExtensionData != null)){
                DownMixCoefficient dmCoeffT = (DownMixCoefficient)clipInfo.ExtensionData;
                DownMixCoefficient.CoefficientEntry dmCoeffEntry = dmCoeffT.GetCoefficientEntry((byte)(clipInfo.VideoStreamNum + streamIndex));
                if(dmCoeffEntry != null){
                    bool removedFlag = false;
                    //ダウミ設定を削除
                    authResult = this.RemoveDownMixingSettingFromClip(ref clipInfo, dmCoeffEntry, ref removedFlag);
                    if(authResult.Code != AuthAppResultCode.Success){
                        return authResult;
                    }
                }
            }

            // When a primary audio stream is removed, every stream of ClipStreamType values 1
            // through 3 that has a non-zero OffsetFromVideo is reset to 0.
            if(clipStreamType == ClipStreamType.PrimaryAudio){
                for(int i = 1; i <= 3; i++){
                    ArrayList esArray = clipInfo.GetClipStreamInfoArrayByStreamType((ClipStreamType)i);
                    if(esArray != null){
                        foreach(ClipStreamInfo clipES in esArray){
                            if(clipES.TimeInf.OffsetFromVideo != 0){
                                clipES.SetOffsetFromVideo(0);
                            }
                        }
                    }
                }

                //ダウンミックスの再設定
                authResult = this.RefreshDownMixingRefToStreamIndex(clipInfo, 0, false);
                if(authResult.Code != AuthAppResultCode.Success){
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return authResult;
                }
            }else if(clipStreamType == ClipStreamType.SecondaryAudio){
                //ダウンミックスの再設定
                authResult = this.RefreshDownMixingRefToStreamIndex(clipInfo, clipInfo.VideoStreamNum + streamIndex, false);
                if(authResult.Code != AuthAppResultCode.Success){
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return authResult;
                }
            }

            // Play lists are changed only when the clip is referenced. The stream info captured
            // before removal identifies what to drop from them.
            if(clipInfo.IsUsed){
                //PlayListからの参照がある場合
                authResult = this.RemoveClipStreamInfoToAllRefPlayList(clipInfo, clipStreamInfo, streamIndex, ref updatedPlayListArray);
                if(authResult.Code != AuthAppResultCode.Success){
                    return authResult;
                }
            }

            authResult.Code = AuthAppResultCode.Success;
            return authResult;
        }
        /// <summary>
        /// Sets a stream's offset and then its duration in the clip. When the clip is referenced,
        /// the new timing is pushed to every referencing play list.
        /// </summary>
        private AuthAppResult AssetProc_SetEsTimeToStreamInClip(ref ClipInfo clipInfo, ClipStreamType streamType, int streamIdx, ulong offset, ulong duration, out ArrayList updatedPlayListArray){
            AuthAppResult authResult = new AuthAppResult(AuthAppResultCode.Error);
            authResult.Code = AuthAppResultCode.Error;
            // A fresh empty list is returned even when nothing is propagated, so callers never
            // receive null from this method.
            updatedPlayListArray = new ArrayList();

            authResult = clipInfo.SetOffset(streamType, streamIdx, offset);
            if(authResult.Code != AuthAppResultCode.Success){
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }
            authResult = clipInfo.SetDuration(streamType, streamIdx, duration);
            if(authResult.Code != AuthAppResultCode.Success){
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            if(clipInfo.IsUsed){
                //PlayListからの参照がある場合
                authResult = this.ReflectESTimeToAllRefPlayList(clipInfo, streamType, ref updatedPlayListArray);
                // Only an Error code aborts here. Any other non-Success code from the propagation
                // is replaced by Success below.
                if(authResult.Code == AuthAppResultCode.Error) { return authResult; }
            }

            authResult.Code = AuthAppResultCode.Success;
            return authResult;
        }

        /// <summary>
        /// Sets a stream's offset from video in the clip and, when the clip is referenced, pushes
        /// the timing to referencing play lists.
        /// </summary>
        private AuthAppResult AssetProc_SetEsOffsetTimeFromVideo(ref ClipInfo clipInfo, ClipStreamType streamType, int streamIdx, ulong offsetFromVideo, out ArrayList updatedPlayListArray){
            AuthAppResult authResult = new AuthAppResult(AuthAppResultCode.Error);
            authResult.Code = AuthAppResultCode.Error;
            updatedPlayListArray = new ArrayList();

            authResult = clipInfo.SetOffsetFromVideo(streamType, streamIdx, offsetFromVideo);
            if(authResult.Code != AuthAppResultCode.Success){
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            if(clipInfo.IsUsed){
                //PlayListからの参照がある場合
                authResult = this.ReflectESTimeToAllRefPlayList(clipInfo, streamType, ref updatedPlayListArray);
                // As in the offset and duration setter, only an Error code stops here. Other codes
                // end as Success.
                if(authResult.Code == AuthAppResultCode.Error) { return authResult; }
            }

            authResult.Code = AuthAppResultCode.Success;
            return authResult;
        }
        /// <summary>
        /// Stores a sub play item's sync start PTS, and for in-mux synchronous PiP sub paths also
        /// derives its IN time. It then updates the PiP reference to the synchronized play item and
        /// records the sub play item's position in the update info.
        /// </summary>
        private AuthAppResult AssetProc_SetSyncStartPTS(PlayList playList, SubPath subPath, SubPlayItem subPlayItem, uint syncStartPTS){
            AuthAppResult authResult = new AuthAppResult(AuthAppResultCode.Error);
            authResult.Code = AuthAppResultCode.Error;

            PlayListUpdateInfo plUpdateInfo = this.GetPlayListUpdateInfo(playList.ID);

            // The synchronized play item is found by position, using Sync_PlayItem_id as the
            // index. A missing item logs and stops before the PTS is stored.
            PlayItem playItem = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
            if(playItem == null){
                //予期せぬエラー
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
                return authResult;
            }

            subPlayItem.Sync_start_PTS_of_PlayItem = syncStartPTS;
            // Only for InMux_Sync_PiP sub paths is the sub play item IN time derived from the sync point.
            // For example, a play item IN time of 1000 and a sync PTS of 200 give 1200.
            if(SubPathType.InMux_Sync_PiP == subPath.SubPathType){
                subPlayItem.SubPlayItem_IN_time = playItem.IN_time + subPlayItem.Sync_start_PTS_of_PlayItem;
            }
            // This runs after the PTS and IN time are set, so the reference update sees the new
            // values.
            authResult = this.UpdateSyncPiPRefToPlayItem(ref playList, playItem, subPath, subPlayItem);
            if(authResult.Code != AuthAppResultCode.Success){
                return authResult;
            }

            //変更箇所を追加
            int subPathIdx = playList.GetSubPathIndex(subPath.ID);
            // The sub path's index in the play list and the sub play item's index in the sub path
            // together identify the changed entry for the update info.
            int subPlayItemIdx = subPath.GetSubPlayItemIdxByID(subPlayItem.ID);
            plUpdateInfo.AddSubPlayItemIdx(subPathIdx, subPlayItemIdx);

            authResult.Code = AuthAppResultCode.Success;
            return authResult;
        }
    }
}
