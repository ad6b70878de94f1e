/*
 * Keeps a playlist's picture-in-picture metadata consistent with edits to its play items and sub
 * play items, and adds down-mix settings to a clip. Insert and remove handlers shift, add or drop
 * PiP block headers by play item index. Three update handlers retime compositions through
 * UpdatePiPTimeStamp after an IN time or sync start changes. They take the old value from the
 * object m_pmng returns for the same ID and the new one from the passed object, and write to the
 * database only when a header changed. GetPiPRefSecondaryVideoIdx resolves which STN_table
 * secondary video entry a sub play item's stream occupies.
 */
using System;
using System.Collections;

using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Engine;
using QuareTor.Library.BD;
using QuareTor.UI.Log;
using QuareTor.Common.Error;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Library.Mui;
using QuareTor.Library;

namespace QuareTor.Engine.Stream
{
	/// <summary>
	/// StreamEditorEngine の概要の説明です。
	/// </summary>
	public partial class StreamEditorEngine : IEngineControlIF
	{
		/// <summary>
		/// Returns the STN_table index of the secondary video stream described by clipStreamInfo,
		/// or -1 after logging an error. For the two sync PiP sub path types, a sub play item that
		/// is not first among those sharing its sync play item is resolved through the first one.
		/// </summary>
		private int GetPiPRefSecondaryVideoIdx(PlayItem playItem, SubPath subPath, SubPlayItem subPlayItem, ClipStreamInfo clipStreamInfo, ClipInfo clipInfo)
		{
			// Every failure path logs an application error and returns this same -1, so callers
			// cannot tell which lookup failed.
			const int DEFAULT_VIDEO_STREAM_IDX = -1;
			int outASecondaryVideoIdx = DEFAULT_VIDEO_STREAM_IDX;
			long useSubPlayItemID = subPlayItem.ID;
			ClipStreamInfo useClipStreamInfo = clipStreamInfo;

			// For any other sub path type the passed sub play item ID and stream info go unchanged
			// to the STN_table lookup.
			if((SubPathType.OutOfMux_Sync_PiP_MoreES == subPath.SubPathType) || (SubPathType.InMux_Sync_PiP == subPath.SubPathType))
			{
				// A nonzero index means this item is not first in its sync play item group. For
				// example, with three items sharing one Sync_PlayItem_id at indices 0, 1 and 2,
				// the item at index 2 is looked up through the one at index 0.
				if(0 != subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID))
				{
					useSubPlayItemID = subPath.GetSubPlayItemIDByIdxSameSyncPI((int)subPlayItem.Sync_PlayItem_id, 0);
					if(-1 == useSubPlayItemID)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return DEFAULT_VIDEO_STREAM_IDX;
					}
					SubPlayItem orgSubPlayItem =  subPath.GetSubPlayItemByID(useSubPlayItemID);
					if(null == orgSubPlayItem)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return DEFAULT_VIDEO_STREAM_IDX;
					}

					// Only the clip at position 0 of the first sub play item is used.
					long orgClipInfoID = orgSubPlayItem.GetClipID(0);
					if(-1 == orgClipInfoID)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return DEFAULT_VIDEO_STREAM_IDX;
					}

					ClipInfo orgClipInfo = (ClipInfo)m_pmng.GetClipInfo(orgClipInfoID);
					if(null == orgClipInfo)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return DEFAULT_VIDEO_STREAM_IDX;
					}

					// The PID is read from the passed clipInfo, not from orgClipInfo. A result of
					// 0 means no PID was found there, so a secondary video stream of the first sub
					// play item is used instead.
					ushort clipStreamPID = clipInfo.GetStreamPID(clipStreamInfo);
					if(0 == clipStreamPID)
					{
						ArrayList listUseItem = ClipStreamLib.GetUsedStreamList(m_pmng, orgSubPlayItem, 0);
						if(null == listUseItem)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return DEFAULT_VIDEO_STREAM_IDX;
						}
						
						// The used-stream list is indexed by ClipStreamType; its secondary video
						// entry is a list of stream indices.
						ArrayList apSecondaryVideo = (ArrayList)listUseItem[(int)ClipStreamType.SecondaryVideo];
						if(0 == apSecondaryVideo.Count)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return DEFAULT_VIDEO_STREAM_IDX;
						}
						// The last used index is taken: with used indices [0, 2], index 2 is used.
						int clipStreamPIDIdx = (int)apSecondaryVideo[apSecondaryVideo.Count -1];

						clipStreamPID = orgClipInfo.GetStreamPID(Objects.BD.ClipStreamType.SecondaryVideo, clipStreamPIDIdx);
						if(0 == clipStreamPID)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return DEFAULT_VIDEO_STREAM_IDX;
						}
					}

					// The stream info must come from orgClipInfo so that it matches
					// useSubPlayItemID in the STN_table lookup below.
					useClipStreamInfo = orgClipInfo.GetClipStreamInfo(clipStreamPID);
					if(null == useClipStreamInfo)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return DEFAULT_VIDEO_STREAM_IDX;
					}

				}
			}
			outASecondaryVideoIdx = playItem.GetStreamIdxInSTN_table(StreamType.SecondaryVideo, ObjectType.SubPlayItem, useSubPlayItemID, useClipStreamInfo);
			if(-1 == outASecondaryVideoIdx)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return DEFAULT_VIDEO_STREAM_IDX;
			}

			return outASecondaryVideoIdx;
		}

		/// <summary>
		/// Handles insertion of playItem into playList: PiP header references at or after its index
		/// move up by one, and Reserved headers for the new item are added. A playlist without PiP
		/// metadata returns Success with no change.
		/// </summary>
		private AuthAppResult AddPiPRefToPlayItem(ref PlayList playList, PlayItem playItem)
		{
			AuthAppResult rt = new AuthAppResult(AuthAppResultCode.Error);
			if((null == playList) || (null == playItem))
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				rt.Code = AuthAppResultCode.Error;
				return rt;
			}

			// Missing or non-PiP extension data is not an error, since there are no references to
			// keep in step.
			ExtensionData extensionData = playList.ExtensionData;
			if(null == extensionData)
			{
				rt.Code = AuthAppResultCode.Success;
				return rt;
			}
			if(ObjectType.PipMetadata != extensionData.ObjectType)
			{
				rt.Code = AuthAppResultCode.Success;
				return rt;
			}

			PipMetadata pipMetadata = (PipMetadata)extensionData;
			if(null == pipMetadata)
			{
				rt.Code = AuthAppResultCode.Success;
				return rt;
			}

			int playItemIdx = playList.GetPlayItemIndex(playItem.ID);

			// With playItemIdx 2, headers referencing 1, 2 and 3 end up referencing 1, 3 and 4, so
			// no existing header refers to index 2 afterwards.
			int pipBlockHeaderNum = pipMetadata.NumOfPiPBlockHeaderEntries - 1;
			for(int i = pipBlockHeaderNum; 0 <= i; i--)
			{
				PipMetadata.PipBlockHeader pipBlockHeader = pipMetadata.GetPiPInfoByIdx(i);
				if(playItemIdx <= pipBlockHeader.RefToPlayItemId)
				{
					pipBlockHeader.RefToPlayItemId ++;
				}
			}
			// newID numbers the added headers 0, 1, 2 in the order they are created.
			int newID = 0;
			for(int i = 0; i < pipMetadata.NumOfPiPBlockHeaderEntries; i++)
			{
				PipMetadata.PipBlockHeader pipBlockHeader = pipMetadata.GetPiPInfoByIdx(i);
				// Only the leading run of headers that reference play item 0 is examined. When
				// playItemIdx is 0, the shift above has already moved every such header to 1, so
				// nothing is added.
				if(0 != pipBlockHeader.RefToPlayItemId)
				{
					break;
				}
				// Example: playItemIdx 2, headers [ref 0 async, ref 0 sync-to-play-item, ref 3]
				// become [0, 0, 4]; only the first qualifies, adding one Reserved header built
				// from (2, 0).
				if(PipTimelineType.SyncPip_RefToTimeline_PlayItem != pipBlockHeader.PipTimelineType)
				{
					PipMetadata.PipBlockHeader newPipBlockHeader = new PipMetadata.PipBlockHeader(playItemIdx, newID);
					newPipBlockHeader.PipTimelineType = PipTimelineType.Reserved;
					rt = pipMetadata.AddPiPRef(newPipBlockHeader);
					if(false == rt.IsResultSuccess)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						rt.Code = AuthAppResultCode.Error;
						return rt;
					}
					newID ++;
				}
			}

			// The metadata is written back once both passes finish, and that write's result is
			// what the caller receives.
			rt = DBUpdate_PipMetadata(pipMetadata);
			if(false == rt.IsResultSuccess)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
			}

			return rt;
		}

		/// <summary>
		/// Handles removal of playItem: headers referring to its index are dropped and later
		/// references move down by one. When no header remains, the whole PiP metadata is removed.
		/// </summary>
		private AuthAppResult RemovePiPRefToPlayItem(ref PlayList playList, PlayItem playItem)
		{
			// The result starts as Error, so the null-input path returns Error without setting the
			// code.
			AuthAppResult rt = new AuthAppResult(AuthAppResultCode.Error);
			if((null == playList) || (null == playItem))
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return rt;
			}

			ExtensionData extensionData = playList.ExtensionData;
			if(null == extensionData)
			{
				rt.Code = AuthAppResultCode.Success;
				return rt;
			}
			if(ObjectType.PipMetadata != extensionData.ObjectType)
			{
				rt.Code = AuthAppResultCode.Success;
				return rt;
			}

			PipMetadata pipMetadata = (PipMetadata)extensionData;
			if(null == pipMetadata)
			{
				rt.Code = AuthAppResultCode.Success;
				return rt;
			}

			int playItemIdx = playList.GetPlayItemIndex(playItem.ID);

			int pipBlockHeaderNum = pipMetadata.NumOfPiPBlockHeaderEntries - 1;
			// Walking from the last header down keeps a removal from shifting a header not yet
			// visited. Example: playItemIdx 2 and refs [1, 2, 2, 3] leave [1, 2], the 3 becoming
			// 2.
			for(int i = pipBlockHeaderNum; 0 <= i; i--)
			{
				PipMetadata.PipBlockHeader pipBlockHeader = pipMetadata.GetPiPInfoByIdx(i);
				if(playItemIdx == pipBlockHeader.RefToPlayItemId)
				{
					pipMetadata.RemovePiPRef(pipBlockHeader);
				}
				else if(playItemIdx < pipBlockHeader.RefToPlayItemId)
				{
					pipBlockHeader.RefToPlayItemId --;
				}
			}

			// ExtensionData is cleared only after m_pmng removes the metadata successfully, so a
			// failed removal leaves the playlist still pointing at it.
			if(0 == pipMetadata.NumOfPiPBlockHeaderEntries)
			{
				rt = m_pmng.RemovePipMetadata(pipMetadata);
				if(true == rt.IsResultSuccess)
				{
					playList.ExtensionData = null;
				}
			}
			else
			{
				rt = DBUpdate_PipMetadata(pipMetadata);
				if(false == rt.IsResultSuccess)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				}
			}

			return rt;
		}

		/// <summary>
		/// Retimes sync PiP compositions anchored to playItem's timeline after the sync start of
		/// subPlayItem changes. It touches only headers for this play item whose secondary video
		/// stream belongs to the sub play item group.
		/// </summary>
		private AuthAppResult UpdateSyncPiPRefToPlayItem(ref PlayList playList, PlayItem playItem, SubPath subPath, SubPlayItem subPlayItem)
		{
			AuthAppResult rt = new AuthAppResult(AuthAppResultCode.Success);
			if((null == playList) || (null == playItem))
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				rt.Code = AuthAppResultCode.Error;
				return rt;
			}

			ExtensionData extensionData = playList.ExtensionData;
			if(null == extensionData)
			{
				return rt;
			}
			if(ObjectType.PipMetadata != extensionData.ObjectType)
			{
				return rt;
			}

			PipMetadata pipMetadata = (PipMetadata)extensionData;
			if(null == pipMetadata)
			{
				return rt;
			}

			SubPlayItem refSubPlayItem = null;
			// Sync compositions are tied to the first sub play item of the group sharing the same
			// sync play item, so its clip and streams are used for matching.
			if(0 == subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID))
			{
				refSubPlayItem = subPlayItem;
			}
			else
			{
				long orgSubPlayItemId = subPath.GetSubPlayItemIDByIdxSameSyncPI((int)subPlayItem.Sync_PlayItem_id, 0);
				refSubPlayItem =  subPath.GetSubPlayItemByID(orgSubPlayItemId);
				if(null == refSubPlayItem)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					rt.Code = AuthAppResultCode.Error;
					return rt;
				}
			}

			ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(refSubPlayItem.ClipInfoID);
			if(null == clipInfo)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				rt.Code = AuthAppResultCode.Error;
				return rt;
			}

			//２次ビデオストリームの情報を取得
			ArrayList arrUseItem = ClipStreamLib.GetUsedStreamList(subPath, refSubPlayItem, playItem, clipInfo);
			if(null == arrUseItem)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				rt.Code = AuthAppResultCode.Error;
				return rt;
			}
			// The entries are stream indices within clipInfo; each is turned into its STN_table
			// index so it can be compared with RefToSecVideoStreamId.
			ArrayList arrUseSecondaryVideoStreamPID = (ArrayList)arrUseItem[(int)ClipStreamType.SecondaryVideo];
			// No secondary video in use means no header can match, so this returns Success without
			// a database write.
			if(0 == arrUseSecondaryVideoStreamPID.Count)
			{
				return rt;
			}
			ArrayList arrUseSecondaryVideoStreamRefID = new ArrayList();
			for(int i = 0; i < arrUseSecondaryVideoStreamPID.Count; i++)
			{
				int secondaryVideoStreamPID_Idx = (int)arrUseSecondaryVideoStreamPID[i];
				ClipStreamInfo secondaryVideoStream = clipInfo.GetClipStreamInfo(Objects.BD.ClipStreamType.SecondaryVideo, secondaryVideoStreamPID_Idx);
				if(null == secondaryVideoStream)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					rt.Code = AuthAppResultCode.Error;
					return rt;
				}
				int secondaryVideoStreamRefID = playItem.GetStreamIdxInSTN_table(StreamType.SecondaryVideo, ObjectType.SubPlayItem, refSubPlayItem.ID, secondaryVideoStream);
				arrUseSecondaryVideoStreamRefID.Add(secondaryVideoStreamRefID);
			}

			int playItemIdx = playList.GetPlayItemIndex(playItem.ID);

			// The object m_pmng returns for this ID supplies the old sync start; the passed
			// subPlayItem supplies the new one.
			SubPlayItem orgSubPlayItem = (SubPlayItem)m_pmng.GetSubPlayItem(subPlayItem.ID);
			if(null == orgSubPlayItem)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				rt.Code = AuthAppResultCode.Error;
				return rt;
			}

			// Both stamps are play item IN time plus the sync start offset: IN_time 1000 with old
			// offset 500 and new offset 800 gives 1500 and 1800. The sums are uint and wrap on
			// overflow.
			uint orgSyncPISyncTimeBase = playItem.IN_time + orgSubPlayItem.Sync_start_PTS_of_PlayItem;
			uint afterSyncPISyncTimeBase = playItem.IN_time + subPlayItem.Sync_start_PTS_of_PlayItem;

			bool bIsUpdated = false;
			for(int i = 0; i < pipMetadata.NumOfPiPBlockHeaderEntries; i++)
			{
				PipMetadata.PipBlockHeader pipBlockHeader = pipMetadata.GetPiPInfoByIdx(i);
				if(null == pipBlockHeader)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					rt.Code = AuthAppResultCode.Error;
					return rt;
				}
				if((playItemIdx == pipBlockHeader.RefToPlayItemId) && arrUseSecondaryVideoStreamRefID.Contains(pipBlockHeader.RefToSecVideoStreamId) && (PipTimelineType.SyncPip_RefToTimeline_PlayItem == pipBlockHeader.PipTimelineType))
				{
					// A failure returns at once, so headers already changed earlier in this loop
					// stay changed in memory without being written to the database.
					rt = UpdatePiPTimeStamp(pipBlockHeader, orgSyncPISyncTimeBase, afterSyncPISyncTimeBase, playList.ID, ref bIsUpdated);
					if(AuthAppResultCode.Success != rt.Code)
					{
						return rt;
					}
				}
			}
			// The write happens only when UpdatePiPTimeStamp reported a change for at least one
			// header.
			if(bIsUpdated)
			{
				rt = DBUpdate_PipMetadata(pipMetadata);
			}
			return rt;
		}

		/// <summary>
		/// Retimes async PiP compositions that run on a sub path timeline after subPlayItem's IN
		/// time changes. Unlike the sync case it uses subPlayItem itself, not the first of its
		/// group, and ignores which play item a header refers to.
		/// </summary>
		private AuthAppResult UpdateAsyncPiPRefToSubPath(ref PlayList playList, PlayItem playItem, SubPath subPath, SubPlayItem subPlayItem)
		{
			AuthAppResult rt = new AuthAppResult(AuthAppResultCode.Success);
			if((null == playList) || (null == playItem))
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				rt.Code = AuthAppResultCode.Error;
				return rt;
			}

			ExtensionData extensionData = playList.ExtensionData;
			if(null == extensionData)
			{
				return rt;
			}
			if(ObjectType.PipMetadata != extensionData.ObjectType)
			{
				return rt;
			}

			PipMetadata pipMetadata = (PipMetadata)extensionData;
			if(null == pipMetadata)
			{
				return rt;
			}

			ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(subPlayItem.ClipInfoID);
			if(null == clipInfo)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				rt.Code = AuthAppResultCode.Error;
				return rt;
			}
			//２次ビデオストリームの情報を取得
			ArrayList arrUseItem = ClipStreamLib.GetUsedStreamList(subPath, subPlayItem, playItem, clipInfo);
			if(null == arrUseItem)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				rt.Code = AuthAppResultCode.Error;
				return rt;
			}
			ArrayList arrUseSecondaryVideoStreamPID = (ArrayList)arrUseItem[(int)ClipStreamType.SecondaryVideo];
			if(0 == arrUseSecondaryVideoStreamPID.Count)
			{
				return rt;
			}
			ArrayList arrUseSecondaryVideoStreamRefID = new ArrayList();
			for(int i = 0; i < arrUseSecondaryVideoStreamPID.Count; i++)
			{
				int secondaryVideoStreamPID_Idx = (int)arrUseSecondaryVideoStreamPID[i];
				ClipStreamInfo secondaryVideoStream = clipInfo.GetClipStreamInfo(Objects.BD.ClipStreamType.SecondaryVideo, secondaryVideoStreamPID_Idx);
				if(null == secondaryVideoStream)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					rt.Code = AuthAppResultCode.Error;
					return rt;
				}
				int secondaryVideoStreamRefID = playItem.GetStreamIdxInSTN_table(StreamType.SecondaryVideo, ObjectType.SubPlayItem, subPlayItem.ID, secondaryVideoStream);
				arrUseSecondaryVideoStreamRefID.Add(secondaryVideoStreamRefID);
			}

			SubPlayItem orgSubPlayItem = (SubPlayItem)m_pmng.GetSubPlayItem(subPlayItem.ID);
			if(null == orgSubPlayItem)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				rt.Code = AuthAppResultCode.Error;
				return rt;
			}

			bool bIsUpdated = false;
			for(int i = 0; i < pipMetadata.NumOfPiPBlockHeaderEntries; i++)
			{
				PipMetadata.PipBlockHeader pipBlockHeader = pipMetadata.GetPiPInfoByIdx(i);
				if(null == pipBlockHeader)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					rt.Code = AuthAppResultCode.Error;
					return rt;
				}
				if(arrUseSecondaryVideoStreamRefID.Contains(pipBlockHeader.RefToSecVideoStreamId) 
					&& (PipTimelineType.AsyncPip_RefToTimeline_SubPath == pipBlockHeader.PipTimelineType))
				{
					// The old and new stamps are the sub play item IN times from the m_pmng copy
					// and from the passed object.
					rt = UpdatePiPTimeStamp(pipBlockHeader, orgSubPlayItem.SubPlayItem_IN_time, subPlayItem.SubPlayItem_IN_time, playList.ID, ref bIsUpdated);
					if(AuthAppResultCode.Success != rt.Code)
					{
						return rt;
					}
				}
			}
			if(bIsUpdated)
			{
				rt = DBUpdate_PipMetadata(pipMetadata);
			}
			return rt;
		}

		/// <summary>
		/// Retimes async PiP compositions on playItem's own timeline after its IN time changes, for
		/// headers that reference this play item's index.
		/// </summary>
		private AuthAppResult UpdateAsyncPiPRefToPlayItem(ref PlayList playList, PlayItem playItem)
		{
			AuthAppResult rt = new AuthAppResult(AuthAppResultCode.Success);
			if((null == playList) || (null == playItem))
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				rt.Code = AuthAppResultCode.Error;
				return rt;
			}

			ExtensionData extensionData = playList.ExtensionData;
			if(null == extensionData)
			{
				return rt;
			}
			if(ObjectType.PipMetadata != extensionData.ObjectType)
			{
				return rt;
			}

			PipMetadata pipMetadata = (PipMetadata)extensionData;
			if(null == pipMetadata)
			{
				return rt;
			}

			int playItemIdx = playList.GetPlayItemIndex(playItem.ID);

			// The m_pmng copy gives the old IN time and the passed playItem the new one.
			PlayItem orgPlayItem = (PlayItem)m_pmng.GetPlayItem(playItem.ID);
			if(null == orgPlayItem)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				rt.Code = AuthAppResultCode.Error;
				return rt;
			}

			bool bIsUpdated = false;
			for(int i = 0; i < pipMetadata.NumOfPiPBlockHeaderEntries; i++)
			{
				PipMetadata.PipBlockHeader pipBlockHeader = pipMetadata.GetPiPInfoByIdx(i);
				if(null == pipBlockHeader)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					rt.Code = AuthAppResultCode.Error;
					return rt;
				}
				if((playItemIdx == pipBlockHeader.RefToPlayItemId) && (PipTimelineType.AsyncPip_RefToTimeline_PlayItem == pipBlockHeader.PipTimelineType))
				{
					rt = UpdatePiPTimeStamp(pipBlockHeader, orgPlayItem.IN_time, playItem.IN_time, playList.ID, ref bIsUpdated);
					if(AuthAppResultCode.Success != rt.Code)
					{
						return rt;
					}
				}
			}
			if(bIsUpdated)
			{
				rt = DBUpdate_PipMetadata(pipMetadata);
			}
			return rt;
		}

		/// <summary>
		/// Moves the composition stamped at timeStamp to newTimeStamp in one PiP block header. The
		/// walk runs from the last entry down so that a removal never shifts an entry still to be
		/// visited. isUpdate is only ever set to true, so one flag collects the headers of a loop;
		/// if no composition sits at timeStamp, nothing changes and isUpdate is left as it was.
		/// Any other composition stamped before newTimeStamp is dropped; entries at or after it are
		/// kept.
		/// </summary>
		private AuthAppResult UpdatePiPTimeStamp(PipMetadata.PipBlockHeader refPipHeader, uint timeStamp, uint newTimeStamp, long playListId, ref bool isUpdate)
		{
			AuthAppResult rt = new AuthAppResult(AuthAppResultCode.Success);
			
			// Unless the header already holds a composition at timeStamp, no entry is pruned or
			// moved.
			if(null == refPipHeader.GetPiPComposition(timeStamp))
			{
				return rt;
			}

			for(int j = (refPipHeader.NumOfPiPBlockDataEntries - 1); 0 <= j; j--)
			{
				PipMetadata.PipBlockHeader.PipBlockData PipComposition = refPipHeader.GetPiPCompositionByIdx(j);
				if(null == PipComposition)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					rt.Code = AuthAppResultCode.Error;
					return rt;
				}

				// Entries other than the matched one are removed when stamped before newTimeStamp.
				// If timeStamp equals newTimeStamp, the matched entry fits neither branch, the
				// walk does not stop there, and every other entry below newTimeStamp is removed.
				if(PipComposition.PiPTimeStamp != timeStamp)
				{
					// Example: timeStamp 1000, newTimeStamp 5000, entries [1000, 3000, 8000]: 8000
					// is kept, 3000 is removed, and 1000 becomes 5000, leaving [5000, 8000].
					if(PipComposition.PiPTimeStamp < newTimeStamp)
					{
						rt = refPipHeader.RemovePiPTimeStamp(PipComposition.PiPTimeStamp);
						if(AuthAppResultCode.Success != rt.Code)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return rt;
						}
						isUpdate = true;
					}
					continue;
				}
				else if(PipComposition.PiPTimeStamp != newTimeStamp)
				{
					// If newTimeStamp is free, the matched entry is retimed in place. Otherwise it
					// is removed and the entry already at newTimeStamp stands in its place.
					if(null == refPipHeader.GetPiPComposition(newTimeStamp))
					{
						PipComposition.PiPTimeStamp = newTimeStamp;

						// The spacing check needs a later entry, so a retimed last entry is never
						// checked.
						if(((j+1) < refPipHeader.NumOfPiPBlockDataEntries))
						{
							PipMetadata.PipBlockHeader.PipBlockData nxtPipComposition = refPipHeader.GetPiPCompositionByIdx(j+1);
							if(null == nxtPipComposition)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
								rt.Code = AuthAppResultCode.Error;
								return rt;
							}
							// A spacing below 45000 only logs a warning and the result stays
							// Success. The subtraction is uint, so a later entry with a smaller
							// stamp wraps to a huge value and raises no warning: 90000 minus
							// 100000 gives 4294957296.
							if(45000u > (nxtPipComposition.PiPTimeStamp - PipComposition.PiPTimeStamp))
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_InvalidPiPTimeStampInterval, new object[]{playListId});
							}
							else if(0 < j)
							{
								// The gap to the previous entry is checked only when the gap to
								// the next one passed, so at most one warning is logged per call.
								// In the worked example, 8000 minus 5000 is 3000, which warns and
								// skips this check.
								PipMetadata.PipBlockHeader.PipBlockData prePipComposition = refPipHeader.GetPiPCompositionByIdx(j-1);
								if(null == prePipComposition)
								{
									LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
									rt.Code = AuthAppResultCode.Error;
									return rt;
								}
								if(45000u > (PipComposition.PiPTimeStamp - prePipComposition.PiPTimeStamp))
								{
									LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_InvalidPiPTimeStampInterval, new object[]{playListId});
								}
							}
						}
					}
					else
					{
						rt = refPipHeader.RemovePiPTimeStamp(PipComposition.PiPTimeStamp);
						if(AuthAppResultCode.Success != rt.Code)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return rt;
						}
					}
					isUpdate = true;
					// Ending here means entries with a lower index than the matched one are never
					// compared with newTimeStamp and are not pruned.
					break;
				}
			}

			return rt;
		}

		/// <summary>
		/// クリップにダウンミキシング設定を追加する。<br/>
		/// ここで設定される情報はＧＵＩ上で選択された再生リストに限定されることがない。<br/>
		/// </summary>
		/// <param name="clipInfoId">追加対象のクリップID</param>
		/// <param name="entry">追加するダウンミキシング設定情報</param>
		/// <returns>処理結果</returns>
		public AuthAppResult AddDownMixingSettingToClip(long clipInfoId, DownMixCoefficient.CoefficientEntry entry)
		{
			// Starts as Error so a missing clip returns failure.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(clipInfoId);
			if (null == clipInfo)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			bool isNeedDbUpdate = false;
			// The overload edits the clip in memory and sets isNeedDbUpdate when something
			// changed. A failure there is logged with the down-mix specific message.
			result = this.AddDownMixingSettingToClip(ref clipInfo, entry, ref isNeedDbUpdate);
			if (false == result.IsResultSuccess)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_FailedAddDownMixCoefficientInfo);
				return result;
			}

			// The database write is skipped when the overload reported no change; a write failure
			// is logged and its result returned.
			if (isNeedDbUpdate)
			{
				result = this.DBUpdate_ClipInfo(clipInfo, false);
				if (false == result.IsResultSuccess)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				}
			}

			return result;
		}
	}	
}
