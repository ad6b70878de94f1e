/*
 * Edits Blu-ray style playlists held by the project manager m_pmng. It detaches sub play items
 * from their clips, renumbers STN-table sub path references around a removed sub path, applies new
 * play item IN/OUT times, and keeps PiP metadata in step with sub path changes. Changes are made
 * on the in-memory playlist and its objects first and written to the project database at the end.
 * Play items touched by an edit are recorded in the playlist's update info.
 * SetPlayItemInOutTimeByDialog clears that info after validation and before editing, so the record
 * covers only the current edit.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Library.BD;
using QuareTor.Resource;
using QuareTor.Objects.BD;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream
{
	public partial class StreamEditorEngine : IEngineControlIF
	{
		/// <summary>
		/// Detaches the sub play item from every clip it references. The primary clip (ClipInfoID)
		/// goes first, then each multi-clip entry. Each clip is updated twice: the ClipInfo
		/// object's own reference list, and the project manager's record of it. The first failure
		/// stops the walk and is returned, so clips already handled stay detached.
		/// </summary>
		private AuthAppResult RemoveClipInfoFromSubPlayItem(PlayList playList, SubPlayItem subPlayItem, int idx)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// The sync play item must exist even when there is no clip to detach. If it is
			// missing, Error is returned before any clip is touched.
			PlayItem playItem = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
			if (playItem == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// A sub play item without a clip has nothing to detach and falls through to Success.
			if (subPlayItem.HasClip == true)
			{
				ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(subPlayItem.ClipInfoID);
				if (clipInfo == null)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return result;
				}

				// Remove subPlayItem reference on ClipInfo;
				result = clipInfo.RemoveSubPlayItemRef(playList.ID, subPlayItem.ParentObjectID, subPlayItem.ID);
				if (result.IsResultSuccess == false)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return result;
				}

				// The same reference is also removed through the project manager, keyed by clip,
				// playlist, parent sub path and sub play item IDs.
				result = m_pmng.RemoveSubPlayItemRefOfClipInfo(clipInfo.ID, playList.ID, subPlayItem.ParentObjectID, subPlayItem.ID);
				if (result.IsResultSuccess == false)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return result;
				}

				// Number_of_Clip_entries counts the primary clip as well, so the multi-clip
				// entries run from 0 to count-2. For example, a count of 3 gives i = 2 and 1,
				// which reads entries 1 and 0. A count of 1 or less skips the loop.
				for (int i = subPlayItem.Number_of_Clip_entries - 1; i >= 1; i--)
				{
					SubPlayItem.MultiClipEntries ment = subPlayItem.GetMultiClipEntriesByIdx(i - 1);
					if (ment == null)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						// result still holds the previous call's Success, so the code must be
						// reset to Error explicitly.
						result.Code = AuthAppResultCode.Error;
						return result;
					}
					clipInfo = (ClipInfo)m_pmng.GetClipInfo(ment.ClipInfoID);
					if (clipInfo == null)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						result.Code = AuthAppResultCode.Error;
						return result;
					}
					result = clipInfo.RemoveSubPlayItemRef(playList.ID, subPlayItem.ParentObjectID, subPlayItem.ID);
					if (result.IsResultSuccess == false)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}
					result = m_pmng.RemoveSubPlayItemRefOfClipInfo(clipInfo.ID, playList.ID, subPlayItem.ParentObjectID, subPlayItem.ID);
					if (result.IsResultSuccess == false)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}
				}
			}
			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// Sub path IDs in STN-table entries are positions in the playlist's sub path list. This
		/// walks every stream entry of every play item and lowers by one each reference that points
		/// past the given sub path's index. The last-index check treats Number_of_SubPaths as still
		/// counting subPath.
		/// </summary>
		private AuthAppResult CorrectRefToSubPathIdCausedBySubPathRemoved(PlayList playList, SubPath subPath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

			int idx = playList.GetSubPathIndex(subPath.ID);
			// Example with 4 sub paths and the one at index 1 going away: references 2 and 3
			// become 1 and 2. Reference 1 is not changed, because the test is strictly greater.
			// When the sub path is the last one, no index lies above it and nothing changes.
			if (idx != playList.Number_of_SubPaths - 1)
			{
				for (int i = 0; i < playList.Number_of_PlayItems; i++)
				{
					bool isUpdated = false;

					PlayItem playItem = playList.GetPlayItemByIdx(i);
					if (playItem == null)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}

					// Loops over the StreamType values from Video to PG_TextST by their integer
					// values. Every value in that numeric range is visited.
					for (int streamType = (int)StreamType.Video; streamType <= (int)StreamType.PG_TextST; streamType++)
					{
						int n_StreamEntry = playItem.GetStreamNum((StreamType)streamType);
						for (int j = 0; j < n_StreamEntry; j++)
						{
							PlayItemStreamInf streamInf = playItem.GetStreamFromSTN_table((StreamType)streamType, j);
							if (streamInf == null)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
								return result;
							}
							ushort refToSubPath = streamInf.StreamEntryType_SubPathId;
							// Entries whose sub path field is 0xFFFF are skipped. Only entry types
							// 2 and 3 carry a ref_to_SubPath_id to adjust.
							if (refToSubPath != 0xFFFF)
							{
								if (refToSubPath > (ushort)idx)
								{
									if (streamInf.StreamEntry.EntryType == StreamEntryType.UsedBySubPath)
									{
										// The entry info is read, decremented and assigned back
										// through the property. This way the change reaches the
										// stream entry even if the property hands out a copy.
										StreamEntry.Type2 type2 = streamInf.StreamEntry.Type2Inf;
										type2.ref_to_SubPath_id--;
										streamInf.StreamEntry.Type2Inf = type2;
										isUpdated = true;
									}
									else if (streamInf.StreamEntry.EntryType == StreamEntryType.UsedBySubPathInMux)
									{
										StreamEntry.Type3 type3 = streamInf.StreamEntry.Type3Inf;
										type3.ref_to_SubPath_id--;
										streamInf.StreamEntry.Type3Inf = type3;
										isUpdated = true;
									}
								}
							}
						}
					}
					// Only play items that had at least one reference adjusted are added to the
					// playlist update info.
					if (isUpdated == true)
					{
						playListUpdateInfo.AddPlayItemIdx(i);
					}
				}
			}
			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// Public entry for an IN/OUT time change. StreamCheckRoutine validates the new times
		/// before anything is modified. A rejected request returns Error without logging here and
		/// leaves the earlier update info untouched. After the in-memory edit succeeds, the whole
		/// playlist is written to the database.
		/// </summary>
		public AuthAppResult SetPlayItemInOutTimeByDialog(IAssetObject playItemInfo, uint inTime, uint outTime)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			PlayList playList = GetPlayListProc(playItemInfo.ParentObjectID);
			if (playList == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			PlayItem playItem = playList.GetPlayItemByID(playItemInfo.ID);
			if (playItem == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			if (StreamCheckRoutine.CanSetPlayItemInOutTime(playList, playItem, inTime, outTime, this.m_pmng) == false)
			{
				return result;
			}

			// Clear
			ClearPlayListUpdateInfo();

			// Process tmp playlist
			result = SetPlayItemInOutTimeByInTimeChange(ref playList, ref playItem, inTime, outTime);
			if (result.Code != AuthAppResultCode.Success)
			{
				return result;
			}

			// Reflect update of reference to playlist into database of project.
			result = DBUpdate_PlayList(playList, false);
			if (result.Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
			}

			return result;
		}

		/// <summary>
		/// The new times are written onto the play item at once. The old values are kept because
		/// the playlist mark update and the sync-start correction both need the before and after
		/// times. The steps run in order: marks, then async PiP references, then the update-info
		/// record and sync-start PTS correction. The first failing step's result is returned.
		/// </summary>
		private AuthAppResult SetPlayItemInOutTimeByInTimeChange(ref PlayList playList, ref PlayItem playItem, uint inTime, uint outTime)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo(playList.ID);

			uint oldIN_time = playItem.IN_time;
			uint oldOUT_time = playItem.OUT_time;
			playItem.IN_time = inTime;
			playItem.OUT_time = outTime;

			ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(playItem.ClipInfoID);
			if (clipInfo == null)
			{
				result.Code = AuthAppResultCode.Error;
				return result;
			}

			// UpdatePLMark fills this list with the playlist marks that are reported below as
			// removed automatically.
			ArrayList targetPLmarkForRemove = new ArrayList();

			result = UpdatePLMark(oldIN_time, oldOUT_time, ref playList, ref playItem, clipInfo, targetPLmarkForRemove);
			if (result.Code != AuthAppResultCode.Success)
			{
				return result;
			}

			result = UpdateAsyncPiPRefToPlayItem(ref playList, playItem);
			if (result.Code != AuthAppResultCode.Success)
			{
				return result;
			}

			int idx = playList.GetPlayItemIndex(playItem.ID);
			// One warning is logged for the whole batch. It is followed by one info line per
			// removed mark, giving its ID, name and parent object ID.
			if (0 < targetPLmarkForRemove.Count)
			{
				LogCtrl.OutPut(
					LogWindowType.Result,
					LogType.Warning,
					ErrMsg.ErrStr_RemovePlmkAuto_RefPlayItemTimeChanged);

				foreach (PlayList.PlayListMarkData plmk in targetPLmarkForRemove)
				{
					LogCtrl.OutPut(
						LogWindowType.Result,
						LogType.Info,
						ErrMsg.ErrStr_RemovePlmkAuto_PlmkInfo,
						plmk.ID, plmk.Name, plmk.ParentObjectID);
				}
			}

			// The edited play item's index is recorded whether or not any marks were removed.
			playListUpdateInfo.AddPlayItemIdx(idx);

			ArrayList updatedPlayItemIdx = new ArrayList();

			// The old IN/OUT times are passed so the new ones can be compared against them. The
			// result of this call becomes the method's result.
			result = CorrectSyncStartPTSofPlayItemCausedByPlayItemUpdate(
				playList,
				playItem,
				oldIN_time,
				oldOUT_time,
				ref updatedPlayItemIdx);

			return result;
		}


		/// <summary>
		/// Saves the PiP metadata and flags its parent playlist as updated. It then checks every
		/// pair of neighbouring play items for a PiP luma keying mismatch across the connection. A
		/// null argument returns Error. If the playlist has two or more play items, the returned
		/// code is that of the last pair check. Earlier database outcomes then show only in the
		/// log.
		/// </summary>
		public AuthAppResult UpdatePipMetadata(PipMetadata pipMeta)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			if (pipMeta != null)
			{
				// Save to database
				result = DBUpdate_PipMetadata(pipMeta);
				if (result.IsResultSuccess)
				{
					result = DBUpdate_UpdateFlag(pipMeta.ParentObjectID, ObjectType.PlayList, true);
					if (result.IsResultSuccess == false)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					}
				}
				else
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				}

				PlayList playList = (PlayList)m_pmng.GetPlayList(pipMeta.ParentObjectID);
				if (playList == null)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				// For three play items the pairs checked are (0,1) and (1,2). A luma keying
				// mismatch is only a warning, and it names the later play item of the pair.
				if (1 < playList.Number_of_PlayItems)
				{
					for (int i = 1; i < playList.Number_of_PlayItems; i++)
					{
						PlayItem playItem1 = playList.GetPlayItemByIdx(i - 1);
						if (playItem1 == null)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							result.Code = AuthAppResultCode.Error;
							return result;
						}

						PlayItem playItem2 = playList.GetPlayItemByIdx(i);
						if (playItem2 == null)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							result.Code = AuthAppResultCode.Error;
							return result;
						}

						result = ClipStreamLib.CheckPipMetadataBetweenPlayItemsConnectedSeamless(
							playList,
							playItem1,
							playItem2);

						if (result.Code == AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_LumaKeying_OfPiP)
						{
							LogCtrl.OutPut(
								LogWindowType.Result,
								LogType.Warning,
								ErrMsg.ErrStr_ConnectionCondition_LumaKeyingMismatch,
								playItem2.ID, playItem2.Name);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Accepts either the PipMetadata object itself or any asset whose ID the project manager
		/// maps to PiP metadata. If neither yields metadata, Error is returned without logging. A
		/// successful removal flags the parent playlist as updated.
		/// </summary>
		public AuthAppResult RemovePipMetadata(IAssetObject iAsset)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// Get PipMetadata Information
			if (iAsset != null)
			{
				PipMetadata pipMeta = null;
				if (iAsset is PipMetadata)
				{
					pipMeta = (PipMetadata)iAsset;
				}
				else
				{
					object obj = m_pmng.GetPipMetadata(iAsset.ID);
					if (obj != null)
					{
						pipMeta = (PipMetadata)obj;
					}
				}

				if (pipMeta != null)
				{
					// Remove PipMetaData from database.
					result = m_pmng.RemovePipMetadata(pipMeta);
					if (result.IsResultSuccess)
					{
						result = DBUpdate_UpdateFlag(pipMeta.ParentObjectID, ObjectType.PlayList, true);
						if (result.IsResultSuccess == false)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						}
					}
					else
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Registers the PiP streams a new sub play item brings into the playlist's PiP metadata.
		/// If the playlist has no extension data yet, new metadata is created and attached. If the
		/// extension data is of another type, Success is returned and nothing changes. The metadata
		/// goes to the database only after all in-memory edits succeed.
		/// </summary>
		private AuthAppResult AddPiPRefToSubPlayItem(ref PlayList playList, PlayItem playItem, SubPath subPath, SubPlayItem subPlayItem, ClipStreamInfo clipStreamInfo, ClipInfo clipInfo)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			if (playList == null || playItem == null || subPath == null || subPlayItem == null || clipStreamInfo == null || clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// Get PipMetadata Information
			PipMetadata pipMeta = null;
			if (playList.ExtensionData == null)
			{
				pipMeta = (PipMetadata)m_pmng.NewPipMetadata();
				pipMeta.ParentObjectID = playList.ID;
				playList.ExtensionData = (ExtensionData)pipMeta;
			}
			else if (ObjectType.PipMetadata != playList.ExtensionData.ObjectType)
			{
				result.Code = AuthAppResultCode.Success;
				return result;
			}
			else
			{
				pipMeta = (PipMetadata)playList.ExtensionData;
				if (pipMeta == null)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return result;
				}
			}

			int SecondaryVideoStreamIdx;
			// Synchronous PiP: each header is keyed by sync play item and secondary video stream
			// index.
			if (SubPathType.OutOfMux_Sync_PiP_MoreES == subPath.SubPathType || SubPathType.InMux_Sync_PiP == subPath.SubPathType)
			{
				SecondaryVideoStreamIdx = GetPiPRefSecondaryVideoIdx(playItem, subPath, subPlayItem, clipStreamInfo, clipInfo);
				if (-1 == SecondaryVideoStreamIdx)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return result;
				}

				// In case a synchronous secondary sub path contains two or more secondary streams of the same type
				// Correct reference InSyncPlayItem stream id
				if (subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID) == 0)
				{
					for (int e = pipMeta.NumOfPiPBlockHeaderEntries - 1; 0 <= e; e--)
					{
						PipMetadata.PipBlockHeader pipBlockheader = pipMeta.GetPiPInfoByIdx(e);
						if (pipBlockheader.RefToPlayItemId == subPlayItem.Sync_PlayItem_id
							&& SecondaryVideoStreamIdx <= pipBlockheader.RefToSecVideoStreamId)
						{
							pipBlockheader.RefToSecVideoStreamId += 1;
						}
					}
				}

				pipMeta.AddPiPRef((int)subPlayItem.Sync_PlayItem_id, SecondaryVideoStreamIdx);
				PipMetadata.PipBlockHeader pipBlock = pipMeta.GetPiPInfo((int)subPlayItem.Sync_PlayItem_id, SecondaryVideoStreamIdx);
				pipBlock.PipTimelineType = PipTimelineType.SyncPip_RefToTimeline_PlayItem;
				// The first timestamp is the play item's IN_time plus the sub play item's sync
				// start PTS. For example, IN_time 90000 and offset 45000 give 135000.
				result = pipBlock.AddPiPTimeStamp(playItem.IN_time + subPlayItem.Sync_start_PTS_of_PlayItem);
				if (result.IsResultSuccess == false)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return result;
				}
			}
			else if (SubPathType.OutOfMux_ASync_PiP == subPath.SubPathType)
			{
				// Asynchronous PiP applies to every play item. Each existing header is shifted up
				// when its index is at or above the new stream's index for its own play item.
				// RefToPlayItemId is used as a play item index here.
				for (int i = pipMeta.NumOfPiPBlockHeaderEntries - 1; 0 <= i; i--)
				{
					PipMetadata.PipBlockHeader pipBlock = pipMeta.GetPiPInfoByIdx(i);
					PlayItem playItem2 = playList.GetPlayItemByIdx(pipBlock.RefToPlayItemId);
					SecondaryVideoStreamIdx = GetPiPRefSecondaryVideoIdx(playItem2, subPath, subPlayItem, clipStreamInfo, clipInfo);
					if (-1 == SecondaryVideoStreamIdx)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}
					if (SecondaryVideoStreamIdx <= pipBlock.RefToSecVideoStreamId)
					{
						pipBlock.RefToSecVideoStreamId += 1;
					}
				}

				// Then one header per play item is added, marked with the Reserved timeline type,
				// carrying that play item's index and secondary video index.
				for (int i = 0; i < playList.Number_of_PlayItems; i++)
				{
					PlayItem playItem2 = playList.GetPlayItemByIdx(i);
					SecondaryVideoStreamIdx = GetPiPRefSecondaryVideoIdx(playItem2, subPath, subPlayItem, clipStreamInfo, clipInfo);
					if (-1 == SecondaryVideoStreamIdx)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}
					PipMetadata.PipBlockHeader pipBlockheader = new PipMetadata.PipBlockHeader(i, SecondaryVideoStreamIdx);
					pipBlockheader.PipTimelineType = PipTimelineType.Reserved;
					result = pipMeta.AddPiPRef(pipBlockheader);
					if (result.IsResultSuccess == false)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}
				}
			}
			else
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			result = DBUpdate_PipMetadata(pipMeta);

			if (result.IsResultSuccess == false)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
			}

			return result;
		}

		/// <summary>
		/// Reverses AddPiPRefToSubPlayItem for a sub play item being removed. Missing or non-PiP
		/// extension data counts as nothing to undo and returns Success. When no headers remain
		/// afterwards, the metadata is removed from the project and detached from the playlist.
		/// Otherwise it is saved.
		/// </summary>
		private AuthAppResult RemovePiPRefToSubPlayItem(ref PlayList playList, PlayItem playItem, SubPath subPath, SubPlayItem subPlayItem, ClipStreamInfo clipStreamInfo, ClipInfo clipInfo)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			if (playList == null || playItem == null || subPath == null || subPlayItem == null || clipStreamInfo == null || clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// Get PipMetadata Information
			int SecondaryVideoStreamIdx;
			ExtensionData pipExtData = playList.ExtensionData;
			if (pipExtData == null)
			{
				result.Code = AuthAppResultCode.Success;
				return result;
			}

			if (ObjectType.PipMetadata != pipExtData.ObjectType)
			{
				result.Code = AuthAppResultCode.Success;
				return result;
			}

			PipMetadata pipMeta = (PipMetadata)pipExtData;
			if (pipMeta == null)
			{
				result.Code = AuthAppResultCode.Success;
				return result;
			}

			if (SubPathType.OutOfMux_Sync_PiP_MoreES == subPath.SubPathType || SubPathType.InMux_Sync_PiP == subPath.SubPathType)
			{
				SecondaryVideoStreamIdx = GetPiPRefSecondaryVideoIdx(playItem, subPath, subPlayItem, clipStreamInfo, clipInfo);
				if (-1 == SecondaryVideoStreamIdx)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return result;
				}

				// In case a synchronous secondary sub path contains two or more secondary streams of the same type
				// Correct reference InSyncPlayItem stream id
				if (subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID) == 0)
				{
					result = pipMeta.RemovePiPRef((int)subPlayItem.Sync_PlayItem_id, SecondaryVideoStreamIdx);
					if (result.IsResultSuccess == false)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}
					for (int i = 0; i < pipMeta.NumOfPiPBlockHeaderEntries; i++)
					{
						PipMetadata.PipBlockHeader pipBlockheader = pipMeta.GetPiPInfoByIdx(i);
						if (pipBlockheader.RefToPlayItemId == subPlayItem.Sync_PlayItem_id
							&& SecondaryVideoStreamIdx < pipBlockheader.RefToSecVideoStreamId)
						{
							pipBlockheader.RefToSecVideoStreamId -= 1;
						}
					}
				}
				else
				{
					// A later sub play item for the same sync play item leaves the header in
					// place. Only the timestamps from its own SubPlayItem_IN_time up to the play
					// item's OUT_time are dropped. The walk runs backwards so removals do not
					// shift entries not yet visited.
					PipMetadata.PipBlockHeader header = pipMeta.GetPiPInfo((int)subPlayItem.Sync_PlayItem_id, SecondaryVideoStreamIdx);
					for (int i = header.NumOfPiPBlockDataEntries - 1; 0 <= i; i--)
					{
						PipMetadata.PipBlockHeader.PipBlockData blockData = header.GetPiPCompositionByIdx(i);
						if (subPlayItem.SubPlayItem_IN_time <= blockData.PiPTimeStamp && blockData.PiPTimeStamp <= playItem.OUT_time)
						{
							header.RemovePiPTimeStamp(blockData.PiPTimeStamp);
						}
					}
				}
			}
			else if (SubPathType.OutOfMux_ASync_PiP == subPath.SubPathType)
			{
				// Asynchronous PiP: the header for each play item and its secondary video index is
				// removed where one exists. Afterwards, the remaining headers above the removed
				// index are shifted down.
				for (int i = 0; i < playList.Number_of_PlayItems; i++)
				{
					PlayItem playItem2 = playList.GetPlayItemByIdx(i);
					SecondaryVideoStreamIdx = GetPiPRefSecondaryVideoIdx(playItem2, subPath, subPlayItem, clipStreamInfo, clipInfo);
					if (-1 == SecondaryVideoStreamIdx)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}

					PipMetadata.PipBlockHeader pipBlockheader = pipMeta.GetPiPInfo(i, SecondaryVideoStreamIdx);
					if (pipBlockheader != null)
					{
						result = pipMeta.RemovePiPRef(i, SecondaryVideoStreamIdx);
						if (result.IsResultSuccess == false)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return result;
						}
					}
				}

				for (int i = 0; i < pipMeta.NumOfPiPBlockHeaderEntries; i++)
				{
					PipMetadata.PipBlockHeader pipBlock = pipMeta.GetPiPInfoByIdx(i);
					PlayItem playItem2 = playList.GetPlayItemByIdx(pipBlock.RefToPlayItemId);
					SecondaryVideoStreamIdx = GetPiPRefSecondaryVideoIdx(playItem2, subPath, subPlayItem, clipStreamInfo, clipInfo);
					if (-1 == SecondaryVideoStreamIdx)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}
					if (SecondaryVideoStreamIdx < pipBlock.RefToSecVideoStreamId)
					{
						pipBlock.RefToSecVideoStreamId -= 1;
					}
				}
			}
			else
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// ExtensionData is cleared only when the project manager removal succeeds. On failure
			// the playlist keeps its now-empty metadata.
			if (pipMeta.NumOfPiPBlockHeaderEntries == 0)
			{
				result = m_pmng.RemovePipMetadata(pipMeta);
				if (result.IsResultSuccess)
				{
					playList.ExtensionData = null;
				}
				else
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				}
			}
			else
			{
				result = DBUpdate_PipMetadata(pipMeta);
				if (result.IsResultSuccess == false)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				}
			}

			return result;
		}
	}
}
