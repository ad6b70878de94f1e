/*
 * Removes playlist marks, sub-paths and sub-play-items from playlists, deleting each from both the
 * PlayList object and the project manager m_pmng and recording it in the caller's
 * removeAssetBcInfoList through SetRemoveBcList. Each removal routine takes a playlist list and a
 * parallel list of per-playlist index or ID lists, resets the update info with
 * ClearPlayListUpdateInfo, then calls GetPlayListUpdateInfo before working on each playlist.
 * Indices are processed from last to first, so positions still waiting to be removed stay valid.
 * Playlists are written back with DBUpdate_PlayList only when the recorded list grew.
 * Sub-play-item removal first detaches every clip through AssetProc_RemoveMultiClipInSubPlayItem
 * and, after the write-back, runs a seamless-connection check on the surviving neighbours.
 */
using System;
using System.IO;
using System.Collections;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Client.ProjectManager;
using QuareTor.Resource;
using LogCtrl = QuareTor.UI.Log.LogCtrl;
using LogWindowType = QuareTor.UI.Log.LogWindowType;
using LogType = QuareTor.UI.Log.LogType;

namespace QuareTor.Engine.Stream
{
    public partial class StreamEditorEngine : IEngineControlIF
    {
		/// <summary>
		/// plMarkIdxListList[i] holds the mark indices for playListList[i]; the mark loop walks
		/// each list backwards, so the indices are expected in ascending order. The first failure
		/// returns at once, and removals already made stay in place.
		/// </summary>
		private AuthAppResult AssetProc_RemovePlayListMark(ArrayList playListList, ArrayList plMarkIdxListList, ref ArrayList removeAssetBcInfoList)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// The two lists are paired by position, so a length mismatch is rejected before
			// anything is changed.
			if(playListList.Count != plMarkIdxListList.Count)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				result.Code = AuthAppResultCode.Error;
				return result;
			}

			ClearPlayListUpdateInfo();

			// This count is taken before any playlist is processed, so growth of the list below
			// shows that this call removed something.
			int bcInfoListCnt = removeAssetBcInfoList.Count;

			for(int pIdx = 0; pIdx < playListList.Count; pIdx ++)
			{
				PlayList pl = (PlayList)playListList[pIdx];

				GetPlayListUpdateInfo(pl.ID);

				ArrayList plMarkIdxList = (ArrayList)plMarkIdxListList[pIdx];

				// Walking backwards means that removing mark 5 before mark 2 leaves index 2
				// pointing at the same mark.
				for(int plmIdx = plMarkIdxList.Count - 1; 0 <= plmIdx; plmIdx --)
				{
					int index = (int)plMarkIdxList[plmIdx];

					PlayList.PlayListMarkData plMarkData = pl.GetPlayListMarkDataByIdx(index);
					if(null == plMarkData)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					// The mark is dropped from the playlist object first and then from the project
					// manager, and it is recorded only after both succeed.
					result = pl.RemovePlayListMarkByID(plMarkData.ID);
					if(AuthAppResultCode.Success != result.Code)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}

					result = m_pmng.RemovePLMark(plMarkData);
					if(AuthAppResultCode.Success != result.Code)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}

					SetRemoveBcList(plMarkData, removeAssetBcInfoList);
				}
			}

			// Every playlist in the call is rewritten when any removal happened, including
			// playlists whose own index list was empty.
			if(bcInfoListCnt < removeAssetBcInfoList.Count)
			{
				for(int pIdx = 0; pIdx < playListList.Count; pIdx ++)
				{
					PlayList pl = (PlayList)playListList[pIdx];
					result = DBUpdate_PlayList(pl, false);
					if(AuthAppResultCode.Success != result.Code)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}

				}
			}

			return result;
		}


		/// <summary>
		/// subPathIdxListList[i] gives the sub-path indices to remove from playListList[i]. Each
		/// sub-path is emptied in four steps: clip info is released from every sub-play-item, those
		/// items are removed, references to the sub-path's ID are corrected, and then the sub-path
		/// itself is deleted.
		/// </summary>
		private AuthAppResult AssetProc_RemoveSubPath(ArrayList playListList, ArrayList subPathIdxListList, ref ArrayList removeAssetBcInfoList)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			if(playListList.Count != subPathIdxListList.Count)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				result.Code = AuthAppResultCode.Error;
				return result;
			}

			ClearPlayListUpdateInfo();

			int bcInfoListCnt = removeAssetBcInfoList.Count;

			for(int pIdx = 0; pIdx < playListList.Count; pIdx ++)
			{
				PlayList pl = (PlayList)playListList[pIdx];

				GetPlayListUpdateInfo(pl.ID);

				ArrayList subPathIdxList = (ArrayList)subPathIdxListList[pIdx];

				// Walking backwards keeps the lower indices valid while later sub-paths are
				// removed.
				for(int spIdx = subPathIdxList.Count - 1; 0 <= spIdx; spIdx --)
				{
					int index = (int)subPathIdxList[spIdx];

					SubPath subPath = pl.GetSubPathByIdx(index);
					if(null == subPath)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					// Clip info is released in a forward pass while every sub-play-item is still
					// present, so spiIdx still matches the item's position when
					// RemoveClipInfoFromSubPlayItem receives it.
					for(int spiIdx = 0; spiIdx < subPath.Number_of_SubPlayItems; spiIdx ++)
					{
						SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(spiIdx);
						if(null == subPlayItem)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							result.Code = AuthAppResultCode.Error;
							return result;
						}

						result = RemoveClipInfoFromSubPlayItem(pl, subPlayItem, spiIdx);
						if(AuthAppResultCode.Success != result.Code)
						{
							return result;
						}
					}

					// Removal runs from the last item to the first, so each remaining index still
					// names the same item.
					for(int spiIdx = subPath.Number_of_SubPlayItems - 1; 0 <= spiIdx; spiIdx --)
					{
						result = RemoveSubPlayItemByIdx(pl, subPath, spiIdx);
						if(AuthAppResultCode.Success != result.Code)
						{
							return result;
						}
					}


					// References to the sub-path are corrected while it is still attached to the
					// playlist, before RemoveSubPathByID detaches it.
					result = CorrectRefToSubPathIdCausedBySubPathRemoved(pl, subPath);
					if(AuthAppResultCode.Success != result.Code)
					{
						return result;
					}

					result = pl.RemoveSubPathByID(subPath.ID);
					if(AuthAppResultCode.Success != result.Code)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}

					result = m_pmng.RemoveSubPath(subPath);
					if(AuthAppResultCode.Success != result.Code)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}

					SetRemoveBcList(subPath, removeAssetBcInfoList);
				}
			}

			if(bcInfoListCnt < removeAssetBcInfoList.Count)
			{
				for(int pIdx = 0; pIdx < playListList.Count; pIdx ++)
				{
					PlayList pl = (PlayList)playListList[pIdx];
					result = DBUpdate_PlayList(pl, false);
					if(AuthAppResultCode.Success != result.Code)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}
				}
			}

			return result;
		}


		/// <summary>
		/// Takes sub-play-item IDs rather than indices. For each playlist it groups the IDs by
		/// owning sub-path, computes the neighbours that need a seamless-connection check, removes
		/// the items, and rewrites the playlist. Unlike the other routines, it writes back and
		/// checks each playlist before moving on to the next one.
		/// </summary>
		private AuthAppResult AssetProc_RemoveSubPlayItem(ArrayList playListList, ArrayList subPlayItemIDListList, ref ArrayList removeAssetBcInfoList)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			if(playListList.Count != subPlayItemIDListList.Count)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				result.Code = AuthAppResultCode.Error;
				return result;
			}

			ClearPlayListUpdateInfo();

			int bcInfoListCnt = removeAssetBcInfoList.Count;

			for(int pIdx = 0; pIdx < playListList.Count; pIdx ++)
			{
				PlayList pl = (PlayList)playListList[pIdx];

				GetPlayListUpdateInfo(pl.ID);

				ArrayList subPlayItemIDList = (ArrayList)subPlayItemIDListList[pIdx];

				SubPath subPath = null;
				// subPathList and removeSubPlayItemIdxListList are parallel: entry k of the second
				// list holds the indices to remove from sub-path k.
				ArrayList subPathList = new ArrayList();
				ArrayList removeSubPlayItemIdxListList = new ArrayList();

				for(int spiIdx = 0; spiIdx < subPlayItemIDList.Count; spiIdx ++)
				{
					int index = -1;
					SubPlayItem subPlayItem = null;
					ArrayList removeSubPlayItemIdxList = null;
					long subPlayItemID = (long)subPlayItemIDList[spiIdx];

					// The ID is first looked up in sub-paths that are already collected, which
					// saves asking the project manager for its parent again.
					for(int spIdx = 0; spIdx < subPathList.Count; spIdx ++)
					{
						subPath = (SubPath)subPathList[spIdx];
						subPlayItem = subPath.GetSubPlayItemByID(subPlayItemID);
						if(null != subPlayItem)
						{
							index = subPath.GetSubPlayItemIdxByID(subPlayItemID);
							if(-1 == index)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
								result.Code = AuthAppResultCode.Error;
								return result;
							}

							removeSubPlayItemIdxList = (ArrayList)removeSubPlayItemIdxListList[spIdx];
							// ArrayList.Contains compares the boxed ints by value, so an ID given
							// twice adds its index only once.
							if(true == removeSubPlayItemIdxList.Contains(index))
							{
								break;
							}
							removeSubPlayItemIdxList.Add(index);
							break;
						}
					}

					// No collected sub-path owns this ID, so its parent sub-path is found through
					// m_pmng and opens a new group that starts with this index.
					if(null == subPlayItem)
					{
						long subPathID = 0;
						if(m_pmng.GetParentID(subPlayItemID, out subPathID) == false)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							result.Code = AuthAppResultCode.Error;
							return result;
						}

						subPath = pl.GetSubPathByID(subPathID);
						if(null == subPath)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							result.Code = AuthAppResultCode.Error;
							return result;
						}
						subPathList.Add(subPath);

						index = subPath.GetSubPlayItemIdxByID(subPlayItemID);
						if(-1 == index)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							result.Code = AuthAppResultCode.Error;
							return result;
						}
						removeSubPlayItemIdxList = new ArrayList();
						removeSubPlayItemIdxList.Add(index);
						removeSubPlayItemIdxListList.Add(removeSubPlayItemIdxList);
					}
				}


				// The neighbours are gathered before anything is removed, because removal shifts
				// indices and would make index + 1 point at a different item.
				ArrayList subPlayItemIdListForSeamlessConnectionCheckList = new ArrayList();

				for(int sIdx = 0; sIdx < subPathList.Count; sIdx ++)
				{
					ArrayList removeSubPlayItemIdxList = (ArrayList)removeSubPlayItemIdxListList[sIdx];
					// Sorting ascending is required by
					// GetSubPlayItemIDListForSeamlessConnectionCheck, and by the backward removal
					// loop below. For example, IDs given as positions 3 and 1 become [1, 3], so
					// item 3 is removed before item 1.
					removeSubPlayItemIdxList.Sort();

					subPath = (SubPath)subPathList[sIdx];

					ArrayList subPlayItemIdListForSeamlessConnectionCheck = new ArrayList();
					result = GetSubPlayItemIDListForSeamlessConnectionCheck(subPath, removeSubPlayItemIdxList, ref subPlayItemIdListForSeamlessConnectionCheck);
					if(AuthAppResultCode.Success != result.Code)
					{
						return result;
					}

					subPlayItemIdListForSeamlessConnectionCheckList.Add(subPlayItemIdListForSeamlessConnectionCheck);
				}

				for(int sIdx = 0; sIdx < subPathList.Count; sIdx ++)
				{
					subPath = (SubPath)subPathList[sIdx];
					ArrayList removeSubPlayItemIdxList = (ArrayList)removeSubPlayItemIdxListList[sIdx];
					for(int spiIdx = removeSubPlayItemIdxList.Count - 1; 0 <= spiIdx; spiIdx --)
					{
						int index = (int)removeSubPlayItemIdxList[spiIdx];

						SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(index);
						if(null == subPlayItem)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							result.Code = AuthAppResultCode.Error;
							return result;
						}

						// The item's clips are detached while it is still in the sub-path, and
						// only then is the item removed from the sub-path and the project manager.
						result = AssetProc_RemoveMultiClipInSubPlayItem(pl, subPath, subPlayItem);
						if(AuthAppResultCode.Success != result.Code)
						{
							return result;
						}

						result = subPath.RemoveSubPlayItemByIdx(index);
						if(AuthAppResultCode.Success != result.Code)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return result;
						}

						result = m_pmng.RemoveSubPlayItem(subPlayItem);
						if(AuthAppResultCode.Success != result.Code)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return result;
						}

						SetRemoveBcList(subPlayItem, removeAssetBcInfoList);
					}
				}

				// Compared with the count taken before the first playlist, so a later playlist is
				// also rewritten and checked once any earlier playlist removed something.
				if(bcInfoListCnt < removeAssetBcInfoList.Count)
				{

					result = DBUpdate_PlayList(pl, false);
					if(AuthAppResultCode.Success != result.Code)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}

					for(int sIdx = 0; sIdx < subPathList.Count; sIdx ++)
					{
						subPath = (SubPath)subPathList[sIdx];
						ArrayList subPlayItemIdListForSeamlessConnectionCheck = (ArrayList)subPlayItemIdListForSeamlessConnectionCheckList[sIdx];
						// The neighbour IDs collected before removal are now checked against the
						// shortened sub-path; a failure gives an error result with no log entry
						// here.
						if(false == StreamCheckRoutine.CheckSeamlessConnectionForRemoveSubPlayItem(subPath, subPlayItemIdListForSeamlessConnectionCheck, m_pmng))
						{
							result.Code = AuthAppResultCode.Error;
							return result;
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Expects removeSubPlayItemIdxList sorted ascending. For each removed index it adds the ID
		/// of the next item when that item survives, skipping index 0 and stopping at the last
		/// item. Example with five items and indices [1, 2, 4]: index 1 is skipped because 2 is
		/// also removed, index 2 adds the ID of item 3, and index 4 is the last item, so the loop
		/// stops.
		/// </summary>
		private AuthAppResult GetSubPlayItemIDListForSeamlessConnectionCheck(SubPath subPath, ArrayList removeSubPlayItemIdxList, ref ArrayList subPlayItemIdList)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			for(int spiIdx = 0; spiIdx < removeSubPlayItemIdxList.Count; spiIdx ++)
			{
				int index = (int)removeSubPlayItemIdxList[spiIdx];

				// With ascending input, no index after the last item can follow, so the loop ends
				// here instead of continuing.
				if(index == subPath.Number_of_SubPlayItems - 1)
				{
					break;
				}
				if(0 < index && 
					false == removeSubPlayItemIdxList.Contains(index + 1))
				{
					SubPlayItem nextSubPlayItem = subPath.GetSubPlayItemByIdx(index + 1);
					if(null == nextSubPlayItem)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						result.Code = AuthAppResultCode.Error;
						// The loop breaks and the error result is returned; IDs already added stay
						// in subPlayItemIdList.
						break;
					}

					subPlayItemIdList.Add(nextSubPlayItem.ID);
				}
			}

			return result;
		}

		/// <summary>
		/// Detaches every clip entry of the sub-play-item. Each detached clip's ClipInfo is written
		/// through DBUpdate_ClipInfo, and the item's main clip, read from subPlayItem.ClipInfoID,
		/// is handled last with stream index 0.
		/// </summary>
		private AuthAppResult AssetProc_RemoveMultiClipInSubPlayItem(PlayList playList, SubPath subPath, SubPlayItem subPlayItem)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			ClipInfo ci = null;
			ArrayList usedStreamList = null;

			// The idx-- at the end of the body cancels the loop's idx++, so each pass works on
			// entry 0. The condition is read again on every pass, so the loop runs until
			// Number_of_Clip_entries falls to 1.
			for(int idx = 0; idx < subPlayItem.Number_of_Clip_entries - 1; idx ++)
			{
				SubPlayItem.MultiClipEntries mclp = subPlayItem.GetMultiClipEntriesByIdx(idx);
				if(null == mclp)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				ci = (ClipInfo)m_pmng.GetClipInfo(mclp.ClipInfoID);
				if(null == ci)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				usedStreamList = ClipStreamLib.GetUsedStreamList(m_pmng, subPlayItem, idx);
				if(null == usedStreamList)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				result = AssetProc_RemoveClipFromSubPlayItem(playList, subPath.ID, subPlayItem.ID, ci, usedStreamList);
				if(AuthAppResultCode.Success != result.Code)
				{
					return result;
				}

				result = DBUpdate_ClipInfo(ci, false);
				if(AuthAppResultCode.Success != result.Code)
				{
					return result;
				}
				idx --;
			}

			// An item with no main clip left after the loop is treated as an error.
			if(false == subPlayItem.HasClip)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				result.Code = AuthAppResultCode.Error;
				return result;
			}

			ci = (ClipInfo)m_pmng.GetClipInfo(subPlayItem.ClipInfoID);
			if(null == ci)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				result.Code = AuthAppResultCode.Error;
				return result;
			}

			usedStreamList = ClipStreamLib.GetUsedStreamList(m_pmng, subPlayItem, 0);
			if(null == usedStreamList)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				result.Code = AuthAppResultCode.Error;
				return result;
			}

			result = AssetProc_RemoveClipFromSubPlayItem(playList, subPath.ID, subPlayItem.ID, ci, usedStreamList);
			if(AuthAppResultCode.Success != result.Code)
			{
				return result;
			}

			result = DBUpdate_ClipInfo(ci, false);
			if(AuthAppResultCode.Success != result.Code)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
			}

			return result;
		}


		/// <summary>
		/// Takes sub-play-item objects, sorts their IDs into per-playlist lists that line up with
		/// playListList, and passes them to AssetProc_RemoveSubPlayItem.
		/// </summary>
		private AuthAppResult AssetProc_RemoveSubPlayItemByRemovingClip(ArrayList playListList, ArrayList subPlayItemList, ref ArrayList removeAssetBcInfoList)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			ArrayList spiIDListList = new ArrayList();

			// One empty list is created for each playlist, so playlists with no items still keep
			// their positions in the parallel lists.
			for(int pIdx = 0; pIdx < playListList.Count; pIdx ++)
			{
				ArrayList spiIDList = new ArrayList();
				spiIDListList.Add(spiIDList);
			}

			for(int spiIdx  = 0; spiIdx < subPlayItemList.Count; spiIdx ++)
			{
				SubPlayItem spi = (SubPlayItem)subPlayItemList[spiIdx];

				SubPath sp = null;
				ArrayList spiIDList = null;
				// The item is assigned to the first playlist that owns a sub-path with the item's
				// ParentObjectID.
				for(int pIdx = 0; pIdx < playListList.Count; pIdx ++)
				{
					PlayList pl = (PlayList)playListList[pIdx];
					sp = pl.GetSubPathByID(spi.ParentObjectID);
					if(null != sp)
					{
						spiIDList = (ArrayList)spiIDListList[pIdx];
						break;
					}
				}

				if(null == sp)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				// AssetProc_RemoveSubPlayItem unboxes each entry with (long), so the entries here
				// must be boxed long values.
				spiIDList.Add(spi.ID);
			}

			result = AssetProc_RemoveSubPlayItem(playListList, spiIDListList, ref removeAssetBcInfoList);

			return result;
		}
	}
}
