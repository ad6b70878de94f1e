/*
 * Edits the stream registrations, sub-play-item in/out times and play item in/out times of a play
 * list for the stream editor engine. Streams are added to or removed from the STN tables of play
 * items on behalf of a sub play item, either only in its sync play item or, for certain sub-path
 * types, in every play item of the list. Each change records the affected play item or sub play
 * item index in a PlayListUpdateInfo, fetched per play list ID. Most helpers start from an Error
 * result and log before returning early. The one public entry point clears that update info,
 * applies a sub play item's new times and then writes the play list to the database.
 */
using System;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Client.ProjectManager;
using QuareTor.Environment;
using QuareTor.Objects;
using QuareTor.Library.BD;
using QuareTor.Library;
using QuareTor.UI.Log;
using QuareTor.Objects.BD;
using QuareTor.Resource;
using QuareTor.UI.Common;

namespace QuareTor.Engine.Stream
{
	public partial class StreamEditorEngine : IEngineControlIF
	{
		#region AddStreamToRefSubPlayItem
		/// <summary>
		/// Registers a secondary audio stream from the sub play item in the STN table of the sync
		/// play item and marks that play item as updated. The result is Error if the sub path or
		/// clip index cannot be found, or if the table insert fails.
		/// </summary>
		private AuthAppResult AddSecondaryAudioStreamToRefSubPlayItem(ref QuareTor.Objects.BD.PlayList playList,ref QuareTor.Objects.BD.SubPath subPath,ref SubPlayItem subPlayItem, ref PlayItem syncPlayItem, ClipStreamInfo clipStreamInfo, ClipInfo clipInfo)
		{
			// Update info is keyed by the play list ID. Every successful or attempted change below
			// is recorded here.
			PlayListUpdateInfo updateInfo = this.GetPlayListUpdateInfo( playList.ID );
            // Starts as Error so that every early return below reports failure unless a branch
            // sets Success.
            AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

            // For sub-path types that are permitted to sync to a play item, only the first sub
            // play item in its sync play item registers streams. Any later one returns Success
            // without touching a table.
            if ( StreamLimitInfo.IsPermitedOfSyncToPlayItem( subPath.SubPathType ) && false == StreamCommon.IsFirstSubPlayItemInSyncPlayItem( subPath, subPlayItem ) )
            {
                retResult.Code = AuthAppResultCode.Success;
                return retResult;
            }

            ushort streamPID = clipInfo.GetStreamPID( clipStreamInfo );
            
            // The index is cast to ushort for the STN entry, so the -1 not-found case must be
            // rejected first.
            int subPathIdx = playList.GetSubPathIndex( subPath.ID );
            if ( -1 == subPathIdx )
            {
                LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
                return retResult;
            }

            // InMux_Sync_PiP sub-paths use the overload without a clip index, so the clip lookup is
            // skipped for them.
            if ( SubPathType.InMux_Sync_PiP != subPath.SubPathType)
            {
                // GetClipIndex returns a ushort, and the code treats 65535, the largest ushort, as
                // clip not found.
                ushort clipIdx = subPlayItem.GetClipIndex( clipInfo.ID );
                if(clipIdx == 65535){
                    LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
                    return retResult;
                }
                retResult = syncPlayItem.AddStreamToSTN_tableFromSubPlayItem(StreamType.SecondaryAudio, subPlayItem.ID, streamPID, (ushort)subPathIdx, clipIdx, clipStreamInfo);
            }else{
                retResult = syncPlayItem.AddStreamToSTN_tableFromSubPlayItem(StreamType.SecondaryAudio, subPlayItem.ID, streamPID, (ushort)subPathIdx, clipStreamInfo);
            }

            // A failed insert is logged here, but execution continues. The sync play item index is
            // still recorded, and the failing result is what gets returned.
            if(retResult.Code != AuthAppResultCode.Success){
                LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
            }
            // Sync_PlayItem_id is used directly as the play item index in the update info.
            updateInfo.AddPlayItemIdx(subPlayItem.Sync_PlayItem_id);
            
			return retResult;
		}
		/// <summary>
		/// Adds a secondary video stream for a sub play item and then calls AddPiPRefToSubPlayItem,
		/// whose result becomes the final result. It takes one of two paths. For a later sub play
		/// item of a sync-permitted sub-path type, nothing is inserted; the PiP reference is added
		/// only if the stream is already in use by this sub play item. Otherwise the stream is
		/// inserted into one or all STN tables before the PiP reference is added.
		/// </summary>
		private AuthAppResult AddSecondaryVideoStreamToRefSubPlayItem(ref QuareTor.Objects.BD.PlayList playList, ref QuareTor.Objects.BD.SubPath subPath, ref SubPlayItem subPlayItem, ref PlayItem syncPlayItem, ClipStreamInfo clipStreamInfo , ClipInfo clipInfo)
		{
            PlayListUpdateInfo updateInfo = this.GetPlayListUpdateInfo( playList.ID );
            AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

            if ( StreamLimitInfo.IsPermitedOfSyncToPlayItem( subPath.SubPathType ) && false == StreamCommon.IsFirstSubPlayItemInSyncPlayItem( subPath, subPlayItem ) )
            {
                // Looks up the position of the stream within the clip's secondary video streams by
                // asset ID. -1 means it is absent.
                int clipStreamIdx = clipInfo.GetStreamIdx( ClipStreamType.SecondaryVideo, clipStreamInfo.StreamAssetID );
                if ( -1 == clipStreamIdx )
                {
                    LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
                    return retResult;
                }
                // The returned list holds one inner ArrayList per ClipStreamType. A missing list,
                // or fewer than six entries, is treated as an error.
                ArrayList usedStreamList = ClipStreamLib.GetUsedStreamList( m_pmng, subPlayItem, 0 );
                if ( null == usedStreamList || 6 > usedStreamList.Count )
                {
                    LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
                    return retResult;
                }
                // The inner list holds the clip stream indexes of the secondary video streams in
                // use by this sub play item.
                ArrayList secondaryVideoList = (ArrayList)usedStreamList[(int)ClipStreamType.SecondaryVideo];
                // If the stream is not in use, this returns Success and skips
                // AddPiPRefToSubPlayItem entirely. If it is in use, control falls through to add
                // the PiP reference without inserting anything into a table.
                if ( -1 == secondaryVideoList.IndexOf( clipStreamIdx ) )
                {
                    retResult.Code = AuthAppResultCode.Success;
                    return retResult;
                }
            }
            else
            {
                ushort streamPID = clipInfo.GetStreamPID( clipStreamInfo );
                
                int subPathIdx = playList.GetSubPathIndex( subPath.ID );
                if ( -1 == subPathIdx )
                {
                    LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
                    return retResult;
                }

                // InMux_Sync_PiP uses the overload without a clip index, as in the secondary audio
                // case.
                if ( SubPathType.InMux_Sync_PiP != subPath.SubPathType)
                {
                    ushort clipIdx = subPlayItem.GetClipIndex( clipInfo.ID );
                    if(clipIdx == 65535){
                        LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
                        return retResult;
                    }
                    if ( SubPathType.OutOfMux_ASync_PiP == subPath.SubPathType)
                    {
                        // An OutOfMux_ASync_PiP sub-path registers the stream in the table of every play item,
                        // not just the sync one, and each one is recorded as changed. An Error
                        // result stops the loop with the earlier items already modified.
                        for(int i=0;i<playList.Number_of_PlayItems;i++)
                        {
                            PlayItem playItem = playList.GetPlayItemByIdx( i );
                            if ( null == playItem )
                            {
                                LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
                                return retResult;
                            }
                            // Secondary video is registered in the table under the SecondaryVideo stream
                            // type.
                            retResult = playItem.AddStreamToSTN_tableFromSubPlayItem( StreamType.SecondaryVideo, subPlayItem.ID, streamPID, (ushort)subPathIdx, clipIdx, clipStreamInfo );
                            if ( AuthAppResultCode.Error == retResult.Code )
                            {
                                LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
                                return retResult;
                            }
                            updateInfo.AddPlayItemIdx( i );
                        }
                        // Results other than Error from individual play items are not treated as
                        // failures, so the loop result is forced to Success here.
                        retResult.Code = AuthAppResultCode.Success;
                    }
                    else
                    {
                        // Every other sub-path type inserts into the sync play item only.
                        retResult = syncPlayItem.AddStreamToSTN_tableFromSubPlayItem( StreamType.SecondaryVideo, subPlayItem.ID, streamPID, (ushort)subPathIdx, clipIdx, clipStreamInfo );
                        updateInfo.AddPlayItemIdx( subPlayItem.Sync_PlayItem_id );
                    }
                }
                else
                {
                    retResult = syncPlayItem.AddStreamToSTN_tableFromSubPlayItem( StreamType.SecondaryVideo, subPlayItem.ID, streamPID, (ushort)subPathIdx, clipStreamInfo );
                    updateInfo.AddPlayItemIdx( subPlayItem.Sync_PlayItem_id );
                }

                // Any non-Success result from the branches above stops here, so the PiP reference
                // is never added for a stream that failed to register.
                if ( AuthAppResultCode.Success != retResult.Code )
                {
                    LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
                    return retResult;
                }
            }

            // Reached either after a successful registration or when a later sub play item already
            // uses the stream.
            retResult = AddPiPRefToSubPlayItem( ref playList, syncPlayItem, subPath, subPlayItem, clipStreamInfo, clipInfo  );

			return retResult;
		}
		#endregion

		#region RemoveStreamToRefSubPlayItem
		/// <summary>
		/// Removes a primary audio entry that belongs to this sub play item. For a browsable slide
		/// show audio sub path, it is removed from every play item; otherwise only from the sync
		/// play item.
		/// </summary>
		private AuthAppResult RemovePrimaryAudioStreamToRefSubPlayItem(ref QuareTor.Objects.BD.PlayList playList, ref QuareTor.Objects.BD.SubPath subPath,ref SubPlayItem subPlayItem, ref PlayItem syncPlayItem, ClipStreamInfo clipStreamInfo)
		{
			// The update info is keyed by the sub path's parent object ID. The dialog method below
			// uses the same ID to fetch the owning play list.
			PlayListUpdateInfo updateInfo = this.GetPlayListUpdateInfo( subPath.ParentObjectID );
            AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

            if ( StreamLimitInfo.IsPermitedOfSyncToPlayItem( subPath.SubPathType ) && false == StreamCommon.IsFirstSubPlayItemInSyncPlayItem( subPath, subPlayItem ) )
            {
                retResult.Code = AuthAppResultCode.Success;
                return retResult;
            }

            // PrimaryAudioForBrowsableSlideShow is handled across all play items. An Error from
            // one item returns without logging, and earlier items stay changed.
            if ( SubPathType.PrimaryAudioForBrowsableSlideShow == subPath.SubPathType)
            {
                for(int i=0;i<playList.Number_of_PlayItems;i++)
                {
                    PlayItem playItem = playList.GetPlayItemByIdx( i );
                    if ( null == playItem )
                    {
                        LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
                        return retResult;
                    }
                    retResult = playItem.RemoveStreamInSTN_tableFromSubPlayItem( StreamType.PrimaryAudio, subPlayItem.ID, clipStreamInfo );

                    if ( AuthAppResultCode.Error == retResult.Code )
                    {
                        return retResult;
                    }
                    updateInfo.AddPlayItemIdx( i );
                }
                // Non-Error codes from individual items do not count as failure, so after the loop
                // the result becomes Success. With zero play items the loop does nothing and this
                // still yields Success.
                retResult.Code = AuthAppResultCode.Success;
            }
            else
            {
                // The result of the removal is returned as is. The sync play item index is
                // recorded whatever that result is.
                retResult = syncPlayItem.RemoveStreamInSTN_tableFromSubPlayItem( StreamType.PrimaryAudio, subPlayItem.ID, clipStreamInfo );
                updateInfo.AddPlayItemIdx( subPlayItem.Sync_PlayItem_id );
            }
			return retResult;
		}
		/// <summary>
		/// Removes a PG entry of this sub play item from the sync play item's table. PG and TextST
		/// share the PG_TextST stream type, so this does the same table operation as
		/// RemoveTextSTStreamToRefSubPlayItem.
		/// </summary>
		private AuthAppResult RemovePGStreamToRefSubPlayItem(ref QuareTor.Objects.BD.SubPath subPath, ref SubPlayItem subPlayItem, ref PlayItem syncPlayItem, ClipStreamInfo clipStreamInfo)
		{
			PlayListUpdateInfo updateInfo = this.GetPlayListUpdateInfo( subPath.ParentObjectID );
            AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

            
            if ( StreamLimitInfo.IsPermitedOfSyncToPlayItem( subPath.SubPathType ) && false == StreamCommon.IsFirstSubPlayItemInSyncPlayItem( subPath, subPlayItem ) )
            {
                retResult.Code = AuthAppResultCode.Success;
                return retResult;
            }

            retResult = syncPlayItem.RemoveStreamInSTN_tableFromSubPlayItem( StreamType.PG_TextST, subPlayItem.ID, clipStreamInfo );
            updateInfo.AddPlayItemIdx( subPlayItem.Sync_PlayItem_id );

			return retResult;
		}

		/// <summary>
		/// Removes an IG entry of this sub play item. For an IGMenu sub path it is removed from
		/// every play item, otherwise only from the sync play item. Here the update info is keyed
		/// by the play list ID rather than the sub path's parent ID.
		/// </summary>
		private AuthAppResult RemoveIGStreamToRefSubPlayItem(ref QuareTor.Objects.BD.PlayList playList, ref QuareTor.Objects.BD.SubPath subPath,ref SubPlayItem subPlayItem, ref PlayItem syncPlayItem, ClipStreamInfo clipStreamInfo)
		{
			PlayListUpdateInfo updateInfo = this.GetPlayListUpdateInfo( playList.ID );
            AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

            if ( StreamLimitInfo.IsPermitedOfSyncToPlayItem( subPath.SubPathType ) && false == StreamCommon.IsFirstSubPlayItemInSyncPlayItem( subPath, subPlayItem ) )
            {
                retResult.Code = AuthAppResultCode.Success;
                return retResult;
            }

            // An Error from any play item stops the loop unlogged, leaving earlier items changed.
            // The loop otherwise ends in Success.
            if ( SubPathType.IGMenu == subPath.SubPathType)
            {
                for(int i=0;i<playList.Number_of_PlayItems;i++)
                {
                    PlayItem playItem = playList.GetPlayItemByIdx( i );
                    if ( null == playItem )
                    {
                        LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
                        return retResult;
                    }
                    retResult = playItem.RemoveStreamInSTN_tableFromSubPlayItem( StreamType.IG, subPlayItem.ID, clipStreamInfo );
                    
                    if ( AuthAppResultCode.Error == retResult.Code )
                    {
                        return retResult;
                    }
                    updateInfo.AddPlayItemIdx( i );
                }
                retResult.Code = AuthAppResultCode.Success;
            }
            else
            {
                retResult = syncPlayItem.RemoveStreamInSTN_tableFromSubPlayItem( StreamType.IG, subPlayItem.ID, clipStreamInfo );
                updateInfo.AddPlayItemIdx( subPlayItem.Sync_PlayItem_id );
            }
			return retResult;
		}
		/// <summary>
		/// Removes a TextST entry from the sync play item under the shared PG_TextST stream type,
		/// applying the same first-sub-play-item guard as the other removals.
		/// </summary>
		private AuthAppResult RemoveTextSTStreamToRefSubPlayItem(ref QuareTor.Objects.BD.SubPath subPath, ref SubPlayItem subPlayItem, ref PlayItem syncPlayItem, ClipStreamInfo clipStreamInfo)
		{
			PlayListUpdateInfo updateInfo = this.GetPlayListUpdateInfo( subPath.ParentObjectID );
            AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

            
            if ( StreamLimitInfo.IsPermitedOfSyncToPlayItem( subPath.SubPathType ) && false == StreamCommon.IsFirstSubPlayItemInSyncPlayItem( subPath, subPlayItem ) )
            {
                retResult.Code = AuthAppResultCode.Success;
                return retResult;
            }

            retResult = syncPlayItem.RemoveStreamInSTN_tableFromSubPlayItem( StreamType.PG_TextST, subPlayItem.ID, clipStreamInfo );
            updateInfo.AddPlayItemIdx( subPlayItem.Sync_PlayItem_id );

			return retResult;
		}
		/// <summary>
		/// Removes a secondary audio entry from the sync play item only, with no sub-path type that
		/// spans all play items.
		/// </summary>
		private AuthAppResult RemoveSecondaryAudioStreamToRefSubPlayItem(ref QuareTor.Objects.BD.SubPath subPath, ref SubPlayItem subPlayItem, ref PlayItem syncPlayItem, ClipStreamInfo clipStreamInfo)
		{
			PlayListUpdateInfo updateInfo = this.GetPlayListUpdateInfo( subPath.ParentObjectID );
            AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

            if ( StreamLimitInfo.IsPermitedOfSyncToPlayItem( subPath.SubPathType ) && false == StreamCommon.IsFirstSubPlayItemInSyncPlayItem( subPath, subPlayItem ) )
            {
                retResult.Code = AuthAppResultCode.Success;
                return retResult;
            }
            retResult = syncPlayItem.RemoveStreamInSTN_tableFromSubPlayItem( StreamType.SecondaryAudio, subPlayItem.ID, clipStreamInfo );
            updateInfo.AddPlayItemIdx( subPlayItem.Sync_PlayItem_id );

			return retResult;
		}
		/// <summary>
		/// Removes a secondary video stream: first its PiP reference, then its STN entries. The
		/// order differs from the add path, where the PiP reference comes last. The PiP removal
		/// runs before the first-sub-play-item guard, so later sub play items of sync-permitted
		/// types still drop their PiP reference even though they own no table entry.
		/// </summary>
		private AuthAppResult RemoveSecondaryVideoStreamToRefSubPlayItem(QuareTor.Objects.BD.PlayList playList, ref QuareTor.Objects.BD.SubPath subPath, ref SubPlayItem subPlayItem, ref PlayItem syncPlayItem, ClipStreamInfo clipStreamInfo, ClipInfo clipInfo)
		{
			PlayListUpdateInfo updateInfo = this.GetPlayListUpdateInfo( subPath.ParentObjectID );
            AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

            // A failed PiP removal returns at once, before any STN table is touched.
            retResult = RemovePiPRefToSubPlayItem( ref playList, syncPlayItem, subPath, subPlayItem, clipStreamInfo, clipInfo  );
            if ( AuthAppResultCode.Success != retResult.Code )
            {
                return retResult;
            }

            if ( StreamLimitInfo.IsPermitedOfSyncToPlayItem( subPath.SubPathType ) && false == StreamCommon.IsFirstSubPlayItemInSyncPlayItem( subPath, subPlayItem ) )
            {
                retResult.Code = AuthAppResultCode.Success;
                return retResult;
            }

            // Mirrors the add path: OutOfMux_ASync_PiP secondary video was registered in every play item, so it
            // is removed from every one of them.
            if ( SubPathType.OutOfMux_ASync_PiP == subPath.SubPathType)
            {
                for(int i=0;i<playList.Number_of_PlayItems;i++)
                {
                    PlayItem playItem = playList.GetPlayItemByIdx( i );
                    if ( null == playItem )
                    {
                        LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
                        return retResult;
                    }
                    retResult = playItem.RemoveStreamInSTN_tableFromSubPlayItem( StreamType.SecondaryVideo, subPlayItem.ID, clipStreamInfo );

                    if ( AuthAppResultCode.Error == retResult.Code )
                    {
                        return retResult;
                    }
                    updateInfo.AddPlayItemIdx( i );
                }
                retResult.Code = AuthAppResultCode.Success;
            }
            else
            {
                retResult = syncPlayItem.RemoveStreamInSTN_tableFromSubPlayItem( StreamType.SecondaryVideo, subPlayItem.ID, clipStreamInfo );
                updateInfo.AddPlayItemIdx( subPlayItem.Sync_PlayItem_id );
            }
			return retResult;
		}
		#endregion

		/**
		 * @fn int GetPLMarkIdx(QuareTor.Objects.BD.PlayList playList, int playItemIdx)
		 * @brief ＰｌａｙＬｉｓｔマーク位置を求める。
		 * @return マーク位置 <= playList.Number_of_PlayList_marks（エラー時は -1）
		 */
		private int GetPLMarkIdx(QuareTor.Objects.BD.PlayList playList, int playItemIdx)
		{
			int i = 0;
			// Returns the index of the first mark that refers to a play item after playItemIdx, or
			// the mark count if there is none. For example, marks referring to play items 0, 0, 1,
			// 2 with playItemIdx 1 give 3. Marks at indexes 0 to 2 refer to items not greater than
			// 1, and index 3 refers to item 2, so the loop breaks there. With no marks it returns
			// 0.
			for(; i<playList.Number_of_PlayList_marks ; i++)
			{
				QuareTor.Objects.BD.PlayList.PlayListMarkData curData = playList.GetPlayListMarkDataByIdx( i );
				// A missing mark entry makes the whole lookup fail with -1 instead of a position.
				if ( null == curData )
				{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					return -1;
				}
				if ( playItemIdx < curData.Ref_to_PlayItem_id )
				{
					break;
				}
			}
			return i;
		}

		#region IN/OUT time setting
		/// <summary>
		/// Recomputes a play item's IN/OUT from the selected stream indexes when the play item uses
		/// this clip. It then updates the play list marks, the async PiP references and the sync
		/// start PTS of sub play items, in that order. A play item that uses another clip returns
		/// Success unchanged.
		/// </summary>
		private AuthAppResult SetPlayItemInOutTime(ref QuareTor.Objects.BD.PlayList playList, ref PlayItem playItem, ClipInfo clipInfo, ArrayList selIdxListList, ArrayList removedPLMarkArray)
		{
            AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

			if ( playItem.ClipInfoID == clipInfo.ID )
			{
                PlayListUpdateInfo updateInfo = this.GetPlayListUpdateInfo( playList.ID );

				// The old times are kept because UpdatePLMark and the sync-start correction both
				// need the old and the new range.
				uint oldINTime = playItem.IN_time;
				uint oldOUTTime = playItem.OUT_time;
				// The new times are written before the dependent updates run. An early return
				// below therefore leaves them in place on the play item.
				playItem.IN_time = ClipStreamLib.GetPlayItemINTime(clipInfo, selIdxListList);
				playItem.OUT_time = ClipStreamLib.GetPlayItemOUTTime(clipInfo, selIdxListList);

                // The index is taken up front and recorded only after every step has succeeded.
                int playItemIdx = playList.GetPlayItemIndex( playItem.ID );

				retResult = this.UpdatePLMark(oldINTime, oldOUTTime, ref playList, ref playItem, clipInfo, removedPLMarkArray);
				if ( AuthAppResultCode.Success != retResult.Code )
				{
					return retResult;
				}

                retResult = UpdateAsyncPiPRefToPlayItem( ref playList, playItem );
                if ( AuthAppResultCode.Success != retResult.Code )
				{
					return retResult;
				}

				System.Collections.ArrayList removedSubPlayItemList = new System.Collections.ArrayList();
				// The correction fills removedSubPlayItemList with the sub play items whose start
				// falls outside the new range.
				retResult = CorrectSyncStartPTSofPlayItemCausedByPlayItemUpdate( playList, playItem, oldINTime, oldOUTTime, ref removedSubPlayItemList );

                if ( AuthAppResultCode.Success != retResult.Code )
                {
                    // On failure, each affected sub play item is logged by ID and name before the
                    // failing result is returned.
                    if ( 0 < removedSubPlayItemList.Count )
                    {
                        foreach(SubPlayItem subPlayItem in removedSubPlayItemList )
                        {
                            LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_InvalidPlayItemInOutTime_SubPlayItemStartIsOutOfRange, subPlayItem.ID, subPlayItem.Name );
                        }
                    }
                    return retResult;
                }

				// Both durations are unsigned differences, so 0 means a cleared range such as the
				// 0/0 set by ClearPlayItemInOutTime. For example, changing 1000..5000 to
				// 1200..5000 warns. Moving from 0..0 to any range does not warn, and neither does
				// clearing a range.
				if ( 0 != (oldOUTTime - oldINTime) && 0 != ( playItem.OUT_time - playItem.IN_time ) )
				{
					if ( oldINTime != playItem.IN_time || oldOUTTime != playItem.OUT_time )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_ChangePlayItemInOutBackToTheInitialSetting );
					}
				}
                updateInfo.AddPlayItemIdx( playItemIdx );
            }
			else
			{
                retResult.Code = AuthAppResultCode.Success;
            }
            return retResult;
		}
        /// <summary>
        /// Resets the play item's IN and OUT to 0 and resets the first play list mark time to
        /// match. This happens only for angle 0; any other angle returns Success unchanged.
        /// </summary>
        private AuthAppResult ClearPlayItemInOutTime(int angleIdx, ref QuareTor.Objects.BD.PlayList playList, ref PlayItem playItem)
		{
            AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );
            if ( 0 == angleIdx )
			{
                PlayListUpdateInfo updateInfo = this.GetPlayListUpdateInfo( playList.ID );

				playItem.IN_time = 0;
				playItem.OUT_time = 0;

			    // A failure here is logged, but the play item index is still recorded and the
			    // failing result is returned.
			    retResult = SetFirstPlayListMarkTime( ref playList, playItem );

                if ( AuthAppResultCode.Success != retResult.Code )
                {
                    LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
                }

                int playItemIdx = playList.GetPlayItemIndex( playItem.ID );
                updateInfo.AddPlayItemIdx( playItemIdx );
            }else{
                retResult.Code = AuthAppResultCode.Success;
            }
			return retResult;
		}
		/// <summary>
		/// Recomputes a sub play item's IN/OUT from the selected stream indexes. The IN time is
		/// derived against the sync play item and sub path, and the OUT time against the clip used
		/// by the sync play item. It then records the sub play item as updated.
		/// </summary>
		private AuthAppResult SetSubPlayItemInOutTime(QuareTor.Objects.BD.PlayList playList, PlayItem syncPlayItem , SubPath subPath, ClipInfo clipInfo, ref SubPlayItem subPlayItem, ArrayList selIdxListList)
		{
			AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );
			// Only acts when the given clip is the sub-item's first clip (index 0). Every other
			// case, including a clip that is not found, returns Success without changes.
			if ( 0 == subPlayItem.GetClipIndex( clipInfo.ID ) )
			{
                PlayListUpdateInfo updateInfo = this.GetPlayListUpdateInfo( playList.ID );

				// The sync play item's clip is the reference for the OUT time calculation. If it
				// cannot be found, Error is returned without logging.
				ClipInfo refClipInfo = (ClipInfo)m_pmng.GetClipInfo( syncPlayItem.ClipInfoID );
				if ( null == refClipInfo )
				{
					return retResult;
				}

				// The old IN is kept only to decide whether the async PiP references need
				// refreshing.
				uint oldINTime = subPlayItem.SubPlayItem_IN_time;
				subPlayItem.SubPlayItem_IN_time = ClipStreamLib.GetSubPlayItemINTime(syncPlayItem, subPath, subPlayItem, clipInfo, selIdxListList);
				subPlayItem.SubPlayItem_OUT_time = ClipStreamLib.GetSubPlayItemOUTTime(subPlayItem, clipInfo, refClipInfo, selIdxListList);

				// An empty or reversed range is logged with the sub play item's ID and name and
				// returns Error. The new times have already been written to the sub play item by
				// then.
				if(subPlayItem.SubPlayItem_IN_time >= subPlayItem.SubPlayItem_OUT_time){
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_InvalidSubPlayItemInOutTime_SubPlayItemIsInvalid, subPlayItem.ID, subPlayItem.Name );
					return retResult;
				}

		        // Async PiP references are refreshed only for OutOfMux_ASync_PiP and only when the
		        // IN time actually moved. A change to OUT alone does not trigger the refresh.
		        if (SubPathType.OutOfMux_ASync_PiP == subPath.SubPathType)
		        {
		        	if(oldINTime != subPlayItem.SubPlayItem_IN_time)
		        	{
				        retResult = UpdateAsyncPiPRefToSubPath(ref playList, syncPlayItem, subPath, subPlayItem);
				        if ( AuthAppResultCode.Success != retResult.Code )
				        {
					        return retResult;
				        }
		        	}
		        }

				int subPathIdx = playList.GetSubPathIndex( subPath.ID );
				int subPlayItemIdx = subPath.GetSubPlayItemIdxByID( subPlayItem.ID );

                updateInfo.AddSubPlayItemIdx( subPathIdx, subPlayItemIdx );
            }
            // The result is always Success once this point is reached, including when a failed
            // refresh above was not returned.
            retResult.Code = AuthAppResultCode.Success;
            return retResult;
		}

		/// <summary>
		/// Applies IN/OUT times entered in a dialog to a sub play item and writes the play list to
		/// the database. It returns Error if the sub path, play list or sub play item cannot be
		/// resolved, or if the times are rejected. Otherwise it returns the result of the time
		/// update or the database write.
		/// </summary>
		public AuthAppResult SetSubPlayItemInOutTimeByDialog(IAssetObject subPlayItemInfo, uint inTime, uint outTime)
		{
            AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );            
    
			// The sub path is first resolved through the project manager from the asset's parent
			// ID. Its parent ID then identifies the play list.
			QuareTor.Objects.BD.SubPath subPath = (QuareTor.Objects.BD.SubPath)m_pmng.GetSubPath( subPlayItemInfo.ParentObjectID );
			if ( null == subPath )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}
			QuareTor.Objects.BD.PlayList playList = this.GetPlayListProc( subPath.ParentObjectID );
			if ( null == playList )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}

			// The sub path is looked up again inside the fetched play list. That instance, and the
			// sub play item taken from it, are what get edited and written by DBUpdate_PlayList.
			subPath = playList.GetSubPathByID( subPath.ID );
			if ( null == subPath )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}
			SubPlayItem _subPlayItem = subPath.GetSubPlayItemByID( subPlayItemInfo.ID );
			if ( null == _subPlayItem )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}

			// A rejection by CanSetSubPlayItemInOutTime returns Error with no log entry here.
			if ( false == StreamCheckRoutine.CanSetSubPlayItemInOutTime( playList, _subPlayItem, inTime, outTime, m_pmng ) )
			{
				return retResult;
			}
			
			this.ClearPlayListUpdateInfo();//ダイアログでOKが押されているのでここで更新を行う場合はUPDATE情報を消している

			// The update info is cleared before this call, so only the changes made by this edit
			// are recorded.
			retResult = SetSubPlayItemInOutTimeByInTimeChange( ref playList, ref subPath, ref _subPlayItem, inTime, outTime );
			if ( AuthAppResultCode.Success != retResult.Code )
			{
				return retResult;
			}
			// A failed database write is logged, and its result is returned with the in-memory
			// play list already changed.
			retResult = this.DBUpdate_PlayList( playList,false );
			if ( AuthAppResultCode.Success != retResult.Code )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
			}
			return retResult;
		}
		#endregion
	}
}
