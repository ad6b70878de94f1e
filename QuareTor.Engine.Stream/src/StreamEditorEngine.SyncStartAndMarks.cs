/*
 * Keeps a playlist's time-dependent data consistent after an edit: sub play item IN/OUT times and
 * sync start points, the sync start points of sub play items tied to a resized play item, playlist
 * marks, the different-audios flag, and clip-info references to a play item. Most routines fetch
 * the playlist's PlayListUpdateInfo by ID and record the indexes of every sub play item or mark
 * they change. SetSyncStartPTS is the public entry: it clears that update info, checks, applies
 * the change, checks the resulting IN/OUT times again, and only then writes the playlist with
 * DBUpdate_PlayList. The mark routines walk marks from last to first and never remove mark 0; they
 * move it to the play item's IN time instead.
 */
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Library;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.UI.Log;
using QuareTor.Client.ProjectManager;
using QuareTor.Library.BD;
using QuareTor.Library.Mui;

namespace QuareTor.Engine.Stream
{
	public partial class StreamEditorEngine:IEngineControlIF
	{
		/// <summary>
		/// Writes new IN/OUT times into a sub play item. For OutOfMux_Sync_PiP_MoreES it first
		/// shifts Sync_start_PTS_of_PlayItem by the same amount the IN time moves. For example, IN
		/// 1000 becoming 900 lowers the sync start by 100. The difference is always taken as larger
		/// minus smaller so the uint subtraction does not wrap.
		/// </summary>
		private AuthAppResult SetSubPlayItemInOutTimeByInTimeChange(ref PlayList playList, ref SubPath subPath, ref SubPlayItem subPlayItem,
																  uint inTime, uint outTime)
		{
			AuthAppResult	ret = new AuthAppResult(AuthAppResultCode.Success);

			PlayListUpdateInfo  playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

			// Captured before the overwrite below, because the reference update further down runs
			// only if the IN time really changed.
			uint oldSubPlayItemInTime  = subPlayItem.SubPlayItem_IN_time;

			if(subPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES)
			{
				if(subPlayItem.SubPlayItem_IN_time != inTime)
				{
					if(subPlayItem.SubPlayItem_IN_time > inTime)
						subPlayItem.Sync_start_PTS_of_PlayItem -= subPlayItem.SubPlayItem_IN_time - inTime;
					else
						subPlayItem.Sync_start_PTS_of_PlayItem += inTime - subPlayItem.SubPlayItem_IN_time;
					
					LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ChangeSubPlayItemSyncStartPTS, subPlayItem.ID, subPlayItem.Name);
				}
			}

			subPlayItem.SubPlayItem_IN_time	 = inTime;
			subPlayItem.SubPlayItem_OUT_time = outTime;

			// When only OUT changed, the PiP references are left alone, but the sub play item is
			// still recorded in the update info below.
			if(oldSubPlayItemInTime != subPlayItem.SubPlayItem_IN_time)
			{
				// Sync_PlayItem_id is used directly as a play item index. A missing play item
				// aborts with Error after the new times have already been written.
				PlayItem		syncPlayItem = playList.GetPlayItemByIdx((int) subPlayItem.Sync_PlayItem_id);
				if(syncPlayItem == null)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					ret.Code = AuthAppResultCode.Error;
					return ret;
				}

				// Async PiP refreshes its reference on the sub path side, and sync PiP with more
				// ES refreshes it on the play item side. Other sub path types need no reference
				// update here.
				if(subPath.SubPathType == SubPathType.OutOfMux_ASync_PiP)
				{

					ret = UpdateAsyncPiPRefToSubPath(ref playList, syncPlayItem, subPath, subPlayItem); 
					if(ret.Code != AuthAppResultCode.Success)
						return ret;
				}
				else if(subPath.SubPathType ==  SubPathType.OutOfMux_Sync_PiP_MoreES)
				{
					ret = UpdateSyncPiPRefToPlayItem(ref playList, syncPlayItem, subPath, subPlayItem);
					if(ret.Code != AuthAppResultCode.Success)
						return ret;
				}
			}

			// Indexes, not IDs, go into the update info, so they reflect positions in the playlist
			// as it stands now.
			int subPathIdx = playList.GetSubPathIndex(subPath.ID);
			int subPlayItemIdx = subPath.GetSubPlayItemIdxByID(subPlayItem.ID); 

			playListUpdateInfo.AddSubPlayItemIdx(subPathIdx, subPlayItemIdx);

			return ret;

		}

		public AuthAppResult SetSyncStartPTS(IAssetObject subPlayItemInfo, uint syncStartPTS)
		{
			// Starts as Error so every early return below reports failure without setting the code
			// again.
			AuthAppResult	ret = new AuthAppResult(AuthAppResultCode.Error);

			//clear playlist update info
			ClearPlayListUpdateInfo();
		
			if(subPlayItemInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			//get sub path using subplayitem reference(parent id)
			SubPath	subPath = (SubPath)m_pmng.GetSubPath(subPlayItemInfo.ParentObjectID);

			if(subPath == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			GetPlayListUpdateInfo(subPath.ParentObjectID);

			//get play list
			PlayList		UpdatedPlayList = GetPlayListProc(subPath.ParentObjectID);
			if(UpdatedPlayList == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
	
			// The sub path is looked up again inside the playlist returned by GetPlayListProc. All
			// later edits then land on the objects that DBUpdate_PlayList writes, not on the
			// project manager's copy.
			subPath = UpdatedPlayList.GetSubPathByID(subPath.ID);
			if(subPath == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
	
			//get sub playitem
			SubPlayItem  subPlayItem = subPath.GetSubPlayItemByID(subPlayItemInfo.ID);
			if(subPlayItem == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			// The requested value is validated before anything is modified. A rejection returns
			// the initial Error result.
			if(!StreamCheckRoutine.CanSetSyncStartPTS(UpdatedPlayList, subPath, subPlayItem, syncStartPTS, m_pmng))
				return ret;

			// After this call ret holds SUCCESS, so a failed in/out check in the next step sets
			// the error code before returning without saving the playlist.
			ret = AssetProc_SetSyncStartPTS(UpdatedPlayList, subPath, subPlayItem, syncStartPTS);
			if(ret.Code != AuthAppResultCode.Success)
				return ret;

			//사용자가 설정한 SyncStartPTS가 오류를 발생시킬 때...
			if(!StreamCheckRoutine.CanSetSubPlayItemInOutTime(UpdatedPlayList, subPlayItem, subPlayItem.SubPlayItem_IN_time, subPlayItem.SubPlayItem_OUT_time, m_pmng))
			{
				ret.Code = AuthAppResultCode.Error;
				return ret;
			}
				
			// The playlist is persisted only after both checks pass, and the save result is
			// returned as is.
			ret = DBUpdate_PlayList(UpdatedPlayList, false);
			if(ret.Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);

			}
			return ret;
		}

		/// <summary>
		/// After a play item's IN/OUT times change, shifts the sync start point of every sub play
		/// item synced to it so each stays at the same absolute time. Sub play items whose sync
		/// point falls outside the new range go into subPlayItemList and the result becomes
		/// VRFY_PlayItem_InvalidINOUTtime_OutOfRangeSyncSubPI.
		/// </summary>
		private AuthAppResult CorrectSyncStartPTSofPlayItemCausedByPlayItemUpdate(PlayList playList, PlayItem playItem, uint oldPiInTime, 
																			uint oldPiOutTime, ref ArrayList subPlayItemList)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);

			PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

			// Holds adjusted sub play items so they can be logged together, but only if the whole
			// pass ends in Success.
			ArrayList updatedSubPlayItemArrays = new ArrayList();
			
			// This playlist position is compared with each sub play item's Sync_PlayItem_id, which
			// refers to play items by index.
			int altenativePlayItemIdx = playList.GetPlayItemIndex(playItem.ID);

			//search subpath and because this alternative playitem is synchronized to many subpath, we must search all subpath
			for(int subpathIdx = 0; subpathIdx < playList.Number_of_SubPaths;subpathIdx++)
			{
				SubPath subPath = playList.GetSubPathByIdx(subpathIdx);

				if(subPath == null)
				{
					ret.Code = AuthAppResultCode.Error;
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return ret;
				}


				// Only these three sub path types carry a sync start relative to a play item.
				// Other sub paths are skipped.
				if(subPath.SubPathType == SubPathType.TextST ||
					subPath.SubPathType == SubPathType.InMux_Sync_PiP ||
					subPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES)
				{
					//search subplayitem
					long subPlayItemId = subPath.GetSubPlayItemIDByIdxSameSyncPI(altenativePlayItemIdx, 0);

					//if can't search subplayitem (there is no subplaylyitem which is refereneing alternative playitem.)
					if(-1 == subPlayItemId)
						continue;

					// The scan starts at the first sub play item synced to this play item and runs
					// forward from there.
					int	 beginSubPlayItemIdx = subPath.GetSubPlayItemIdxByID(subPlayItemId);

					//subplayitem 갯수만큼 반복한다.
					for(int subPlayItemIdx = beginSubPlayItemIdx; subPlayItemIdx < subPath.Number_of_SubPlayItems; subPlayItemIdx++)
					{
						SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(subPlayItemIdx);
						if(subPlayItem == null)
						{
							ret.Code = AuthAppResultCode.Error;
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return ret;
						}

						// Stops at the first sub play item synced to a later play item. Any
						// entries after it in this sub path are not examined.
						if(altenativePlayItemIdx < subPlayItem.Sync_PlayItem_id)
							break;

						// The absolute sync point is oldPiInTime plus the relative sync start. If
						// the IN time moved later, a sync point before the new IN is out of range.
						// For example, old IN 1000, new IN 3000 and sync start 1500 give 2500,
						// which is below 3000. Such an item is listed, left unshifted, and the
						// result code becomes the out-of-range code.
						if(oldPiInTime < playItem.IN_time)
						{
							if(oldPiInTime + subPlayItem.Sync_start_PTS_of_PlayItem < playItem.IN_time)
							{
								subPlayItemList.Add(subPlayItem);
								ret.Code = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_OutOfRangeSyncSubPI;
								continue;
							}
						}
						{
							// If the OUT time moved earlier, a sync point at or after the new OUT
							// time is out of range. It is computed from the old IN time, like the
							// check above.
							if(oldPiOutTime > playItem.OUT_time)
							{
								if(oldPiInTime + subPlayItem.Sync_start_PTS_of_PlayItem >= playItem.OUT_time)
								{
									subPlayItemList.Add(subPlayItem);
									ret.Code = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_OutOfRangeSyncSubPI;
									continue;
								}
							}
						}

						// The relative sync start is rebased so the absolute sync point stays put.
						// With old IN 1000, new IN 3000 and sync start 2500, the new value is 500,
						// so 3000 + 500 still equals 1000 + 2500.
						if(oldPiInTime > playItem.IN_time)
						{
							subPlayItem.Sync_start_PTS_of_PlayItem += oldPiInTime - playItem.IN_time;
						}
						else if(oldPiInTime < playItem.IN_time)
						{
							subPlayItem.Sync_start_PTS_of_PlayItem -= playItem.IN_time - oldPiInTime;
						}

						// After the first out-of-range item, later valid items are still shifted
						// and recorded in the update info, but they are no longer queued for
						// logging.
						if(ret.Code == AuthAppResultCode.Success)
						{
							updatedSubPlayItemArrays.Add(subPlayItem);
						}

						playListUpdateInfo.AddSubPlayItemIdx(subpathIdx, subPlayItemIdx);
					}
				}
			}

			// The info log lists the changed items only when no sub play item was out of range.
			if(ret.Code == AuthAppResultCode.Success)
			{
				foreach(SubPlayItem subPlayItem in updatedSubPlayItemArrays)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Info, 
								   ErrMsg.ErrStr_ChangeSubPlayItemSyncStartPTS, 
								   subPlayItem.ID, subPlayItem.Name);
				}
			}

			return ret;
		}

		/// <summary>
		/// Rebuilds playlist marks for one play item after its IN/OUT times change. The route
		/// depends on whether the play item has video and on the video type of the clip's first
		/// video stream. Marks removed from a movie or audio-only play item are appended to
		/// removedPLMarkArray.
		/// </summary>
		private AuthAppResult UpdatePLMark(uint oldInTime, uint oldOutTime, ref PlayList playList, ref PlayItem playItem, ClipInfo clipInfo, ArrayList removedPLMarkArray)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			int playItemIdx = playList.GetPlayItemIndex(playItem.ID); 

			// With no video stream entries, every mark of this play item is removed except mark 0,
			// which is moved to the IN time.
			if(playItem.Number_of_video_stream_entries == 0)		//audio only
			{
				ret = AssetProc_RemoveAllPLMark(ref playList, playItemIdx, removedPLMarkArray);
				if(ret.Code != AuthAppResultCode.Success)
					return ret;
			}
			else
			{
				// Only the clip's first video stream decides the video type used below.
				ClipStreamInfo clipStreamInfo = clipInfo.GetClipStreamInfo(ClipStreamType.Video, 0);
			
				if(clipStreamInfo == null)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return ret;
				}
				
				//case 1: clip is playitem.
				if(oldOutTime - oldInTime == 0)
				{
					//case 1-1: clip has only one playitem.
					ret = SetFirstPlayListMarkTime(ref playList, playItem);
					if(ret.Code != AuthAppResultCode.Success)
						return ret;	

					if(VideoType.VideoType_TimebaseSlideShow == ((VideoAsset)clipStreamInfo.StreamAsset).VideoType)
					{
						ret = AssetProc_AddPLMarkForTimebaseSiledShow(ref playList, playItemIdx, clipInfo, (VideoAsset)clipStreamInfo.StreamAsset); 
					}
					else if(VideoType.VideoType_BrowsableSlideShow == ((VideoAsset)clipStreamInfo.StreamAsset).VideoType)
					{
						ret = AssetProc_AddPLMarkForBrowsableSlideShow(ref playList, playItemIdx, clipInfo, (VideoAsset)clipStreamInfo.StreamAsset);
					}
					else if(VideoType.VideoType_Movie != ((VideoAsset)clipStreamInfo.StreamAsset).VideoType)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						ret.Code = AuthAppResultCode.Error;
						return ret;
					}
				}
				else // case 1-2: clip has one or more playitem
				{
					//case 1-2-1: movie
					if(VideoType.VideoType_Movie == ((VideoAsset)clipStreamInfo.StreamAsset).VideoType)
					{
						// 변경전 playitem time 범위 이내의 현재 mark 들을 모두 제거.
						ret = AssetProc_UpdatePLMarkForMovie(ref playList, playItemIdx, removedPLMarkArray);
					}
					//case 1-2-2: time based slide show
					else if(VideoType.VideoType_TimebaseSlideShow == ((VideoAsset)clipStreamInfo.StreamAsset).VideoType)
					{
						// A time-based slide show drops its old marks and has them regenerated by
						// the add routine.
						ret = AssetProc_UpdatePLMarkForTimebasedSlideshow(ref playList, playItemIdx, clipInfo, (VideoAsset)clipStreamInfo.StreamAsset);
					}
					//case 1-2-3: browsable slide show
					else if(VideoType.VideoType_BrowsableSlideShow == ((VideoAsset)clipStreamInfo.StreamAsset).VideoType)
					{
						ret = AssetProc_UpdatePLMarkForBrowsableSlideshow(ref playList, playItemIdx, clipInfo, (VideoAsset)clipStreamInfo.StreamAsset);
					}
					else
					{
						// ret still holds its initial Error here, since nothing in this branch has
						// assigned it.
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return ret;
					}
				}
			}
			
			return ret;
		}
		/// <summary>
		/// Marks are walked from last to first, so removing one by index only shifts entries that
		/// have already been visited. A mark of this play item is removed if it lies outside [IN,
		/// OUT), or if it sits exactly at IN on play item 0. Mark 0 is never removed; it is set to
		/// the IN time instead.
		/// </summary>
		private AuthAppResult AssetProc_UpdatePLMarkForMovie(ref PlayList playList, int playItemIdx, ArrayList removedPLMarkArray)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
			PlayListUpdateInfo  playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

			PlayItem				playItem = playList.GetPlayItemByIdx(playItemIdx);

			for(int PLMarkIdx = playList.Number_of_PlayList_marks - 1 ; PLMarkIdx >= 0; PLMarkIdx-- )
			{
				PlayList.PlayListMarkData playListMark = playList.GetPlayListMarkDataByIdx(PLMarkIdx);

				if(playListMark.Ref_to_PlayItem_id == playItemIdx)
				{
					if(PLMarkIdx != 0)
					{
						if(playListMark.Mark_time_stamp < playItem.IN_time || playListMark.Mark_time_stamp >= playItem.OUT_time ||
									(playItemIdx == 0 && playListMark.Mark_time_stamp == playItem.IN_time))
						{
							// The mark is removed from the playlist first and then from the
							// project manager. If the second removal fails, the playlist change
							// has already happened.
							if(playList.RemovePlayListMarkByIdx(PLMarkIdx).Code != AuthAppResultCode.Success)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
								return ret;
							}							

							if(m_pmng.RemovePLMark(playListMark).Code != AuthAppResultCode.Success)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
								return ret;
							}
							removedPLMarkArray.Add(playListMark);
						}
							
					}
					else
					{
						playListMark.Mark_time_stamp = playItem.IN_time;
						playListUpdateInfo.AddPlayListMarkIdx(PLMarkIdx);
					}
				}
				else if(playListMark.Ref_to_PlayItem_id < playItemIdx)
				{
					break;
				}
			}
			ret.Code = AuthAppResultCode.Success;
			return ret;
		}
		/// <summary>
		/// Removes every mark of this play item except mark 0, then regenerates the time-based
		/// slide-show marks. It has no early break, so the whole mark list is scanned, and removed
		/// marks are not reported to the caller.
		/// </summary>
		private AuthAppResult AssetProc_UpdatePLMarkForTimebasedSlideshow(ref PlayList playList, int playItemIdx, ClipInfo clipInfo, VideoAsset videoAsset)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
			PlayListUpdateInfo  playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

			PlayItem		playItem = playList.GetPlayItemByIdx(playItemIdx);

			// 변경전 playitem time 범위 이내의 현재 mark 들을 모두 제거.
			for(int PLMarkIdx = playList.Number_of_PlayList_marks - 1 ; PLMarkIdx >= 0; PLMarkIdx-- )
			{
				PlayList.PlayListMarkData playListMark = playList.GetPlayListMarkDataByIdx(PLMarkIdx);

				if(playListMark.Ref_to_PlayItem_id == playItemIdx)
				{
					if(PLMarkIdx != 0)
					{
						if(playList.RemovePlayListMarkByIdx(PLMarkIdx).Code != AuthAppResultCode.Success)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return ret;
						}							

						if(m_pmng.RemovePLMark(playListMark).Code != AuthAppResultCode.Success)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return ret;
						}
					}
					else
					{
						playListMark.Mark_time_stamp = playItem.IN_time;
						playListUpdateInfo.AddPlayListMarkIdx(PLMarkIdx);
					}
				}
			}
			// The result of the add routine becomes the method's result, including a failure.
			ret = AssetProc_AddPLMarkForTimebaseSiledShow(ref playList, playItemIdx, clipInfo, videoAsset); 

			return ret;
		}
		/// <summary>
		/// Mirrors the time-based version for browsable slide shows: it clears the play item's
		/// marks other than mark 0, moves mark 0 to IN, and regenerates the marks through
		/// AssetProc_AddPLMarkForBrowsableSlideShow.
		/// </summary>
		private AuthAppResult AssetProc_UpdatePLMarkForBrowsableSlideshow(ref PlayList playList, int playItemIdx, ClipInfo clipInfo, VideoAsset videoAsset)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
			PlayListUpdateInfo  playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

			PlayItem		playItem = playList.GetPlayItemByIdx(playItemIdx);

			// 변경전 playitem time 범위 이내의 현재 mark 들을 모두 제거.
			for(int PLMarkIdx = playList.Number_of_PlayList_marks - 1 ; PLMarkIdx >= 0; PLMarkIdx-- )
			{
				PlayList.PlayListMarkData playListMark = playList.GetPlayListMarkDataByIdx(PLMarkIdx);
				if(playListMark.Ref_to_PlayItem_id == playItemIdx)
				{
					if(PLMarkIdx != 0)
					{
						if(playList.RemovePlayListMarkByIdx(PLMarkIdx).Code != AuthAppResultCode.Success)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return ret;
						}							

						if(m_pmng.RemovePLMark(playListMark).Code != AuthAppResultCode.Success)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return ret;
						}
					}
					else 
					{
						playListMark.Mark_time_stamp = playItem.IN_time;
						playListUpdateInfo.AddPlayListMarkIdx(PLMarkIdx);
					}
				}
			}

			ret = AssetProc_AddPLMarkForBrowsableSlideShow(ref playList, playItemIdx, clipInfo, videoAsset);

			return ret;
			
		}
		/// <summary>
		/// Like the movie routine but with no time test: every mark of this play item except mark 0
		/// is removed and added to removedPLMarkArray. The scan also ends at the first mark of an
		/// earlier play item.
		/// </summary>
		private AuthAppResult AssetProc_RemoveAllPLMark(ref PlayList playList, int playItemIdx, ArrayList removedPLMarkArray)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
			PlayListUpdateInfo  playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

			PlayItem				playItem = playList.GetPlayItemByIdx(playItemIdx);

			for(int PLMarkIdx = playList.Number_of_PlayList_marks - 1 ; PLMarkIdx >= 0; PLMarkIdx-- )
			{
				PlayList.PlayListMarkData playListMark = playList.GetPlayListMarkDataByIdx(PLMarkIdx);

				if(playListMark.Ref_to_PlayItem_id == playItemIdx)
				{
					if(PLMarkIdx != 0)
					{
						//remove playlistmark
						if(playList.RemovePlayListMarkByIdx(PLMarkIdx).Code != AuthAppResultCode.Success)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return ret;
						}							

						if(m_pmng.RemovePLMark(playListMark).Code != AuthAppResultCode.Success)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return ret;
						}
						removedPLMarkArray.Add(playListMark);

					}
					else
					{
						playListMark.Mark_time_stamp = playItem.IN_time;
						playListUpdateInfo.AddPlayListMarkIdx(PLMarkIdx);
					}
				}
				else if(playListMark.Ref_to_PlayItem_id < playItemIdx)
				{
					break;
				}
			}
			ret.Code = AuthAppResultCode.Success;
			return ret;
		}

		/// <summary>
		/// Does something only when the play item is first in the playlist: mark 0 is set to its IN
		/// time and recorded in the update info. Otherwise nothing changes, and the result is
		/// Success either way.
		/// </summary>
		private AuthAppResult SetFirstPlayListMarkTime(ref PlayList playList, PlayItem playItem)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			if(playList.GetPlayItemIndex(playItem.ID) == 0)
			{
				PlayListUpdateInfo  playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

				PlayList.PlayListMarkData playListMark = playList.GetPlayListMarkDataByIdx(0);
				playListMark.Mark_time_stamp = playItem.IN_time;
	
				playListUpdateInfo.AddPlayListMarkIdx(0); 
			}

			ret.Code = AuthAppResultCode.Success;
			return ret;
		}

		/// <summary>
		/// Recomputes Is_different_audios through StreamCheckRoutine. The flag is written only when
		/// the check succeeds; otherwise the check's own result is returned.
		/// </summary>
		private AuthAppResult SetIsDifferentAudios(PlayItem playItem)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			bool isDifferentAudios;
			ret = StreamCheckRoutine.ChkPlayItemIsDifferentAudios(playItem, m_pmng, out isDifferentAudios);
			if(ret.Code != AuthAppResultCode.Success)
				return ret;

			playItem.Is_different_audios = isDifferentAudios;

			ret.Code = AuthAppResultCode.Success;
			return ret;
		}
		/// <summary>
		/// Same as the overload above, but the check is given the clip info the caller already
		/// holds.
		/// </summary>
		private AuthAppResult SetIsDifferentAudios(PlayItem playItem, ClipInfo clipInfo)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			bool isDifferentAudios;
			ret = StreamCheckRoutine.ChkPlayItemIsDifferentAudios(playItem, clipInfo, m_pmng, out isDifferentAudios);
			
			if(ret.Code != AuthAppResultCode.Success)
				return ret;

			playItem.Is_different_audios = isDifferentAudios;

			ret.Code = AuthAppResultCode.Success;
			return ret;
		}
		/// <summary>
		/// Removes this play item's reference from clip infos, both in the clip info object and in
		/// the project manager. idx 0 clears the main clip and every angle from 1 through
		/// Number_of_angles inclusive. Any other idx clears that one clip and then calls
		/// RemoveAngle on the play item. A clip info that cannot be found is skipped without error.
		/// </summary>
		private AuthAppResult RemoveClipInfoFromPlayItem(PlayItem playItem, int idx)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			if(idx == 0)
			{
				//erase playItem reference in clipinfo
				ClipInfo clipInfo = ClipStreamLib.GetClipInfo(playItem, 0, m_pmng);
				if(clipInfo != null)
				{
					clipInfo.RemovePlayItemRef(playItem.ParentObjectID, playItem.ID, 0);

					//RemovePlayItemRef will erase playitemid with same streamangleid
					ret = m_pmng.RemovePlayItemRefOfClipInfo(clipInfo.ID, playItem.ParentObjectID, playItem.ID, 0);
					if(ret.IsResultSuccess == false)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return ret;
					}
				}

				// The loop bound is inclusive, so a play item with Number_of_angles = 2 looks up
				// angles 1 and 2, besides angle 0 above.
				for(int i = 1; i <= playItem.Number_of_angles; i++)
				{
					clipInfo = ClipStreamLib.GetClipInfo(playItem, i, m_pmng);
					if(clipInfo != null)
					{
						clipInfo.RemovePlayItemRef(playItem.ParentObjectID, playItem.ID, i);

						ret = m_pmng.RemovePlayItemRefOfClipInfo(clipInfo.ID, playItem.ParentObjectID, playItem.ID, i);
						if(ret.IsResultSuccess == false)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return ret;
						}

					}
				}
			}
			else
			{
				ClipInfo	clipInfo = ClipStreamLib.GetClipInfo(playItem, idx, m_pmng);
				if(clipInfo != null)
				{
					clipInfo.RemovePlayItemRef(playItem.ParentObjectID, playItem.ID, idx);

					ret = m_pmng.RemovePlayItemRefOfClipInfo(clipInfo.ID, playItem.ParentObjectID, playItem.ID, idx);

					if(ret.IsResultSuccess == false)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return ret;
					}
	
				}
				
				// This runs even when no clip info was found for idx, so the play item's angle
				// count changes regardless.
				if(playItem.RemoveAngle().Code != AuthAppResultCode.Success)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					ret.Code = AuthAppResultCode.Error;
					return ret;
				}
	
			}
			// Success is set explicitly because ret may still hold its initial Error when no clip
			// info was found.
			ret.Code = AuthAppResultCode.Success;
			return ret;
		}

	}

}
