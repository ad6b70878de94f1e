/*===================================================================*/
/*                                                                   */
/*                        StreamEditorEngine.cs                      */
/*                                                                   */
/*===================================================================*/
using System;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Environment;
using QuareTor.Resource;
using QuareTor.Objects.BD;
using QuareTor.Client.ProjectManager;
using QuareTor.Engine;
using QuareTor.Library.BD;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream
{
	public partial class StreamEditorEngine : IEngineControlIF
	{
		#region AssetProc Method

		/// <summary>
		/// PlayItemのClipInfoを削除する
		/// </summary>
		/// <param name="playItemAsset">PlayItemのアセット（IPlayItemAssetまたはIInterleavedPlayItemAssetのインスタンス）</param>
		/// <param name="angleIndex">angle index (0〜)</param>
		/// <param name="clipInfoID">削除するClipInfoのID</param>
		/// <returns>正常時：AuthAppResult.Code=0</returns>
		public AuthAppResult RemoveClipFromPlayItem(IAssetObject playItemAsset, int angleIndex, long clipInfoID)
		{
			AuthAppResult ret=new AuthAppResult(AuthAppResultCode.Error);  

			// Starts as Error so that each early return below reports failure. It is replaced only
			// by the results of the edit step and the database writes.
			ClearPlayListUpdateInfo();

			// The shared playlist-update state is cleared before this null check, so every exit
			// path, including the early error returns, runs after the clear.
			if(playItemAsset == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			// The playlist is the asset's parent object. Update info is gathered for it before the
			// playlist is loaded and edited below.
			GetPlayListUpdateInfo(playItemAsset.ParentObjectID);
			PlayList playListInfo = this.GetPlayListProc(playItemAsset.ParentObjectID);
			if(playListInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			// The play item is looked up inside the loaded playlist by the asset's ID, so an asset
			// whose ID is not in that playlist fails here.
			PlayItem playItem = playListInfo.GetPlayItemByID(playItemAsset.ID);
			if(playItem == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			// The cast comes before the null check, so a null from the manager passes through the
			// cast and is caught here.
			ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(clipInfoID);
			if(clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			// Snapshot of the streams the play item uses before the edit. It is handed to the
			// removal step unchanged.
			ArrayList usedStreamList = ClipStreamLib.GetUsedStreamList(m_pmng, playItem);
			if(usedStreamList == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			#region  除去条件チェック
			// The check routine does its own reporting. On a refusal, this method returns the
			// Error result without logging again.
			bool ok = StreamCheckRoutine.CanRemoveClipFromPlayItem(playListInfo, playItem, angleIndex, clipInfo,m_pmng);
			if( !ok )
			{
				return ret;
			}
			#endregion  除去条件チェック
			
			// Filled by the removal step with ClipInfo objects whose sub-play-item references were
			// affected, so each one can be saved after the main ClipInfo.
			ArrayList refferedSubPlayItemList = new ArrayList();

			// Edit PlayListObject
			ret = AssetProc_RemoveClipFromPlayItem(playListInfo, playItem.ID, angleIndex, clipInfo, usedStreamList, ref refferedSubPlayItemList);
			// On failure nothing has been written to the database yet, and the edit step's own
			// result is returned.
			if(ret.Code != AuthAppResultCode.Success)
			{
				return ret;
			}

			// Update Database:ClipInfo
			ret = this.DBUpdate_ClipInfo(clipInfo, false);
			// The order of writes is the removed clip's ClipInfo, then each referenced ClipInfo,
			// then the playlist. A failure at any write returns at once and leaves the earlier
			// writes in place.
			if(ret.Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			// Update Database:ClipInfo of Removed SubPlayItem Ref
			foreach(ClipInfo tmp_clipInfo in refferedSubPlayItemList)
			{
				// ClipInfo objects are saved in the order the removal step added them to the list.
				ret = this.DBUpdate_ClipInfo(tmp_clipInfo, false);
				if(ret.Code != AuthAppResultCode.Success)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return ret;
				}
			}
			// The playlist is written only after every ClipInfo write succeeded. Its result,
			// success or not, is what the caller gets.
			ret = this.DBUpdate_PlayList(playListInfo, false);
			if(ret.Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
			}
			return ret;
		}

        /// <summary>
        /// ストリーム全選択処理
        /// </summary>
        /// <param name="playItemInfo"></param>
        /// <param name="clipInfoId"></param>
        /// <param name="selIdxListList"></param>
        /// <returns></returns>
		public AuthAppResult SelectESInPlayItem(IAssetObject playItemInfo, long clipInfoId, ArrayList selIdxListList)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error); 

			// Clears the shared update state before validating arguments, as
			// RemoveClipFromPlayItem does.
			ClearPlayListUpdateInfo();

			if(playItemInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			GetPlayListUpdateInfo(playItemInfo.ParentObjectID);
			// The selection is checked only after update info has been gathered for the parent
			// playlist.
			if(selIdxListList == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);;
				return ret;
			}

			PlayList playListInfo = this.GetPlayListProc(playItemInfo.ParentObjectID);
			if(playListInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			PlayItem playItem = playListInfo.GetPlayItemByID(playItemInfo.ID);
			if(playItem == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			// The play item's current selection as per-type lists, in the same shape as
			// selIdxListList. It is modified in place by the filtering below.
			ArrayList usedStreamList = ClipStreamLib.GetUsedStreamList(m_pmng, playItem);
			if(usedStreamList == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			// Update SelectStreamIdxList：既に含まれている場合は、オリジナルからも選択リストからも除去
			ArrayList selIdxListList_filtered = new ArrayList();
			// Clones each of the first seven inner lists, so the filtering below does not change
			// the caller's selection. selIdxListList must hold at least seven non-null ArrayLists,
			// or the indexing or Clone call throws.
			for(int sti=0; sti<7; sti++)
			{
				ArrayList selIdxList = (ArrayList)selIdxListList[sti];
				ArrayList selIdxList_cloned = (ArrayList)selIdxList.Clone();
				selIdxListList_filtered.Add(selIdxList_cloned);
			}
			// Afterwards usedStreamList holds only streams used now but not selected, which are
			// removed. The filtered copy holds only newly selected streams, which are added.
			// Example: used {1,2,3} and selected {2,3,4} give used {1} and filtered {4}.
			if(this.GetUpdateSelectStreamIdxList(usedStreamList, selIdxListList_filtered).Code !=  AuthAppResultCode.Success)
			{
				return ret;
			}

			// The clip comes from the play item's own ClipInfoID, not from the clipInfoId
			// argument.
			ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(playItem.ClipInfoID);	// ClipInfo取得
			if(clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			#region 全選択条件チェック
			// The check receives the caller's full selection as well as both difference lists.
			if( !StreamCheckRoutine.CanSelectESInPlayItem(playListInfo, playItem, clipInfo, selIdxListList, selIdxListList_filtered, usedStreamList,m_pmng) )
			{
				return ret;
			}
			#endregion 全選択条件チェック

			// Edit PlayListObject
			ret = this.AssetProc_AddSelectedStreamToPlayItem(playListInfo, playItem, 0, clipInfo, selIdxListList_filtered);
			// New streams are added before deselected ones are removed. Both steps work on angle
			// index 0.
			if(-1 == (int)ret.Code)
			{
				return ret;
			}
			// usedStreamList now holds only the deselected streams, so only those are removed.
			ret = this.AssetProc_RemoveSelectedStreamFromPlayItem(playListInfo, playItem.ID, 0, clipInfo, usedStreamList);
			if(ret.Code != AuthAppResultCode.Success)
			{
				return ret;
			}

			// 削除後の、入出力時間の修正
			ArrayList removedPMList = new ArrayList();
			// In/out times are recomputed when the first type list gains or loses streams, or when
			// the clip is not a seamless-angle clip. A seamless-angle clip with no change in that
			// first list keeps its times.
			if(((ArrayList)selIdxListList_filtered[0]).Count > 0 ||
				((ArrayList)usedStreamList[0]).Count > 0 ||
				clipInfo.ApplicationType != ClipInfo.ApplicationTypes.SeamlessAngle)
			{
				// Passes the caller's full selection, not the difference lists. Playlist marks
				// dropped by the recomputation are collected into removedPMList.
				ret = this.SetPlayItemInOutTime(ref playListInfo, ref playItem, clipInfo, selIdxListList, removedPMList);
				if(ret.Code != AuthAppResultCode.Success)
				{
					return ret;
				}
			}

			// 除去したプレイリストマークを表示
			if(removedPMList.Count > 0)
			{
				// One summary line is logged, then one line for each removed mark with its ID,
				// name and parent object ID.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_RemovePlmkAuto_RefVideoSelectionRemoved);
				foreach(PlayList.PlayListMarkData plMarkInfo in removedPMList)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Normal, ErrMsg.ErrStr_RemovePlmkAuto_PlmkInfo, plMarkInfo.ID, plMarkInfo.Name, plMarkInfo.ParentObjectID);
				}
			}

			// Update Database
			ret = this.DBUpdate_PlayList(playListInfo, false);
			// Only the playlist is saved here. No ClipInfo write happens on this path.
			if(ret.Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
			}
			return ret;
		}

		/// <summary>
		/// 更新用にストリームリスト調整を行う。
		/// </summary>
		/// <param name="orgSelIdxListList">更新前のストリーム選択情報(7*n)</param>
		/// <param name="selIdxListList">更新情報（Revision用の場合は上位互換削除で合成されたもの、Unify用の場合はユーザーが選択したもの）</param>
		/// <returns>結果</returns>
		private AuthAppResult GetUpdateSelectStreamIdxList(ArrayList orgSelIdxListList, ArrayList selIdxListList)
		{
			// Both arguments are edited in place, and only null outer lists give Error.
			if(orgSelIdxListList == null || selIdxListList == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return new AuthAppResult(AuthAppResultCode.Error);
			}

			// Only the first seven entries of each outer list are read. Either outer list having
			// fewer than seven entries throws.
			for(int sti=0; sti<7; sti++)
			{
				ArrayList selIdxList = (ArrayList)orgSelIdxListList[sti];
				ArrayList selIdxList_for_compare = (ArrayList)selIdxListList[sti];

				// A null inner list in either argument leaves that stream type untouched.
				if(selIdxList != null && selIdxList_for_compare != null)
				{
					// Walks backward so that removing from selIdxList does not shift entries not
					// yet visited.
					for(int i=selIdxList.Count-1; i>=0; i--)
					{
						// Entries must be boxed ints, since any other type throws on this cast.
						int strId = (int)selIdxList[i];
						if(selIdxList_for_compare.Contains(strId))
						{
							// ArrayList.Remove compares boxed ints by value and drops only the
							// first match. A stream ID listed twice in one list therefore loses
							// one copy per pass.
							selIdxList.Remove(strId);
							selIdxList_for_compare.Remove(strId);
						}
					}
				}
			}
			// Once both outer lists are non-null, the result is always Success.
			return (new AuthAppResult(AuthAppResultCode.Success));
		}

		/// <summary>
		/// Sub-PlayItemにClipを追加する。
		/// </summary>
		///<param name="playListID">ID of PlayList</param>
		/// <param name="subPathIndex">subPathIndex：SubPlayItemを含んだSubPathのインデックス</param>
		/// <param name="subPlayItemAsset">ISubPlayItemAssetのインスタンス</param>
		/// <param name="clipInfoID">追加するClipInfoのID</param>
		/// <param name="selIdxListList">収録ストリーム選択情報</param>
		/// <returns>正常時：AuthAppResult.Code=0</returns>
		public AuthAppResult AddClipToSubPlayItem(long playListID, int subPathIndex, IAssetObject subPlayItemAsset, long clipInfoID, ArrayList selIdxListList)
		{
			AuthAppResult ret=new AuthAppResult(AuthAppResultCode.Error); 

			if(subPlayItemAsset == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			// Passing null sync info leaves the sub play item's existing sync play item index in
			// place.
			ret = AddClipToSubPlayItem(playListID, subPathIndex, subPlayItemAsset.ID, clipInfoID, null, selIdxListList);

			return ret;
		}

		/// <summary>
		/// Sub-PlayItemにClipを追加する。
		/// </summary>
		///<param name="playListID">ID of PlayList</param>
		/// <param name="subPathIndex">subPathIndex：SubPlayItemを含んだSubPathのインデックス</param>
		/// <param name="subPlayItemAsset">ISubPlayItemAssetのインスタンス</param>
		/// <param name="clipInfoID">追加するClipInfoのID</param>
		/// <param name="syncPlayItemIdx">PlayListにおけるSync-PlayItemのインデックス</param>
		/// <param name="offsetFromRefPlayItem">Sync-PlayItemにおける再生開始点のタイムコード値</param>
		/// <param name="selIdxListList">収録ストリーム選択情報</param>
		/// <returns>正常時：AuthAppResult.Code=0</returns>
		public AuthAppResult AddClipToSubPlayItem(long playListID, int subPathIndex, IAssetObject subPlayItemAsset, long clipInfoID, int syncPlayItemIdx, uint offsetFromRefPlayItem, ArrayList selIdxListList)
		{
			AuthAppResult ret=new AuthAppResult(AuthAppResultCode.Error); 

			if(subPlayItemAsset == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			// The index is narrowed to ushort, so a value outside the ushort range does not pass
			// through unchanged.
			StreamCommon.SubPlayItemSyncInf syncInfo = new StreamCommon.SubPlayItemSyncInf((ushort)syncPlayItemIdx, offsetFromRefPlayItem);

			ret = AddClipToSubPlayItem(playListID, subPathIndex, subPlayItemAsset.ID, clipInfoID, syncInfo, selIdxListList);

			return ret;
		}

		/// <summary>
		/// Sub-PlayItemにClipを追加する。
		/// </summary>
		///<param name="playListID">ID of PlayList</param>
		/// <param name="subPathIndex">subPathIndex：SubPlayItemを含んだSubPathのインデックス</param>
		/// <param name="subPlayItemID">Sub-PlayItemのアセットID</param>
		/// <param name="clipInfoID">追加するClipInfoのID</param>
		/// <param name="subPlayItemSyncInf">Sync-PlayItemのインデックスと再生開始点の情報</param>
		/// <param name="selIdxListList">収録ストリーム選択情報</param>
		/// <returns>正常時：AuthAppResult.Code=0</returns>
		private AuthAppResult AddClipToSubPlayItem(long playListID, int subPathIndex, long subPlayItemID, long clipInfoID, StreamCommon.SubPlayItemSyncInf subPlayItemSyncInf, ArrayList selIdxListList)
		{
			AuthAppResult ret=new AuthAppResult(AuthAppResultCode.Error); 

			// Unlike the other entry points, update info here is keyed directly on the playListID
			// argument.
			ClearPlayListUpdateInfo();
			GetPlayListUpdateInfo(playListID);

			PlayList playListInfo = this.GetPlayListProc(playListID);
			if(playListInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			// The sub path is found by its index in the playlist, and the sub play item by ID
			// within that sub path.
			SubPath subPath = (SubPath)playListInfo.GetSubPathByIdx(subPathIndex);
			if(subPath == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			SubPlayItem subPlayItem = (SubPlayItem)subPath.GetSubPlayItemByID(subPlayItemID);
			if(subPlayItem == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			// The new sync index is written onto the loaded sub play item before the lookup below,
			// so the lookup and all later checks use the new index.
			if(subPlayItemSyncInf != null)
			{
				subPlayItem.Sync_PlayItem_id = subPlayItemSyncInf.SyncPlayItemIdx;
			}
			// The sync play item is found by index, not by ID.
			PlayItem syncPlayItem = (PlayItem)playListInfo.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
			if(syncPlayItem == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(clipInfoID);	// ClipInfo取得
			if(clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			// PGは、同一のSync-PlayItemのSubPlayItemの場合、
			if(subPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES || subPath.SubPathType == SubPathType.InMux_Sync_PiP)
			{
				// For these two sub-path types, a sub play item that is not the first one sharing
				// its sync play item takes the stream selection of that first one. The caller's
				// selIdxListList is then replaced.
				int idxSameSPISPI = subPath.GetSubPlayItemIdxSameSyncPI(subPlayItemID);
				if(idxSameSPISPI > 0)
				{
					// Index 0 selects the first sub play item with this sync play item. Its clip
					// at index 0 supplies the used-stream lists.
					long spiId = subPath.GetSubPlayItemIDByIdxSameSyncPI((int)subPlayItem.Sync_PlayItem_id, 0);
					SubPlayItem refSPI = subPath.GetSubPlayItemByID(spiId);
					if(refSPI == null)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return ret;
					}
					selIdxListList = ClipStreamLib.GetUsedStreamList(m_pmng, refSPI, 0);	// 先頭クリップの収録ストリーム選択状態を取得
					if(selIdxListList == null)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return ret;
					}
				}
				else if(selIdxListList == null)
				{
					// The first sub play item for a sync play item, and every other sub-path type,
					// require the caller to supply a selection.
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return ret;
				}
			}
			else if(selIdxListList == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);;
				return ret;
			}

			#region  追加条件チェック
			// subPlayItemSyncInf may be null here, when the call came through the overload without
			// sync data.
			bool check = StreamCheckRoutine.CanAddClipToSubPlayItem(playListInfo, subPath, subPlayItem, clipInfo, subPlayItemSyncInf, selIdxListList,m_pmng);
			if(!check)
			{
				return ret;
			}
			#endregion  追加条件チェック
			
			// Add Clip to SubPlayItem
			ret = this.AssetProc_AddClipToSubPlayItem(playListInfo, subPath.ID, subPlayItem.ID, clipInfo, subPlayItemSyncInf, selIdxListList);
			// If the edit fails, no clip reference or database write has been made yet.
			if(ret.Code != AuthAppResultCode.Success)
			{
				return ret;
			}

			// Set Playlist ID/Subpath ID/SubPlayItem ID to ClipInfo：上位互換の場合では削除時にClipが既に破棄されている場合があるので、先に登録しておく
			ret = m_pmng.AddSubPlayItemRefOfClipInfo(clipInfo.ID, playListInfo.ID, subPath.ID, subPlayItem.ID);
			if(ret.Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			// Update Database
			ret = this.DBUpdate_PlayList(playListInfo, false);
			// Only the playlist is saved through DBUpdate_PlayList. The clip side is recorded
			// through the manager's reference call above.
			if(ret.Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
			}
			return ret;
		}

		/// <summary>
		/// Sub-PlayItemのClipInfoを削除する
		/// </summary>
		/// <param name="subPlayItemAsset">Sub-PlayItemのアセット（ISubPlayItemAssetのインスタンス）</param>
		/// <param name="clipInfoID">削除するClipInfoのID</param>
		/// <returns>正常時：AuthAppResult.Code=0</returns>
		public AuthAppResult RemoveClipFromSubPlayItem(IAssetObject subPlayItemAsset, long clipInfoID)
		{
			AuthAppResult ret=new AuthAppResult(AuthAppResultCode.Error); 

			ClearPlayListUpdateInfo();

			if(subPlayItemAsset == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			// Walks up the hierarchy instead of taking IDs from arguments: the sub play item's
			// parent is the sub path, and the sub path's parent is the playlist.
			SubPlayItem subPlayItem = (SubPlayItem)m_pmng.GetSubPlayItem(subPlayItemAsset.ID);
			if(subPlayItem == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			long subPathID = subPlayItem.ParentObjectID;
			SubPath subPath = (SubPath)m_pmng.GetSubPath(subPathID);
			if(subPath == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			long playListID = subPath.ParentObjectID;
			PlayList playListInfo = this.GetPlayListProc(playListID);
			if(playListInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			// Update info is gathered only after the playlist loads successfully.
			GetPlayListUpdateInfo(playListID);
			ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(clipInfoID);
			if(clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			// The clip's position within the sub play item, used to read that one clip's stream
			// usage.
			int clipIdx = subPlayItem.GetClipIndex(clipInfoID);
			ArrayList usedStreamList = ClipStreamLib.GetUsedStreamList(m_pmng, subPlayItem, clipIdx);
			if(usedStreamList == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			#region  除去条件チェック
			bool check = StreamCheckRoutine.CanRemoveClipFromSubPlayItem(playListInfo, subPath, subPlayItem, clipInfo,m_pmng);
			if( !check )
			{
				return ret;
			}
			#endregion  除去条件チェック
			
			// On failure nothing has been saved, and the edit step's result is returned.
			ret = this.AssetProc_RemoveClipFromSubPlayItem(playListInfo, subPath.ID, subPlayItem.ID, clipInfo, usedStreamList);
			if(ret.Code != AuthAppResultCode.Success)
			{
				return ret;
			}
			// The ClipInfo is saved before the playlist. A failed ClipInfo write skips the
			// playlist write.
			ret = this.DBUpdate_ClipInfo(clipInfo, false);
			if(ret.Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			ret = this.DBUpdate_PlayList(playListInfo, false);
			if(ret.Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
			}
			return ret;
		}

		/// <summary>
		/// Sub-PlayItem7ストリーム全選択処理
		/// </summary>
		/// <param name="playListID">プレイリストID</param>
		/// <param name="subPathIdx">サブパスインデックス</param>
		/// <param name="subPlayItemInfo">サブプレイアイテムID</param>
		/// <param name="clipInfoID">クリップID</param>
		/// <param name="selIdxListList">ストリーム選択情報</param>
		/// <returns></returns>
		public AuthAppResult SelectESInSubPlayItem(long playListID, int subPathIdx, IAssetObject subPlayItemInfo, long clipInfoID, ArrayList selIdxListList)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error); 

			ClearPlayListUpdateInfo();
			// Here update info is gathered before the argument checks, unlike SelectESInPlayItem.
			GetPlayListUpdateInfo(playListID);

			if(subPlayItemInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			if(selIdxListList == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);;
				return ret;
			}

			PlayList playListInfo = this.GetPlayListProc(playListID);
			if(playListInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			SubPath subPath = (SubPath)playListInfo.GetSubPathByIdx(subPathIdx);
			if(subPath == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			SubPlayItem subPlayItem = (SubPlayItem)subPath.GetSubPlayItemByID(subPlayItemInfo.ID);
			if(subPlayItem == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(clipInfoID);
			if(clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			int clipIdx = subPlayItem.GetClipIndex(clipInfoID);
			ArrayList usedStreamList = ClipStreamLib.GetUsedStreamList(m_pmng, subPlayItem, clipIdx);
			if(usedStreamList == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}
			// A selection with no stream in any list is refused with its own message instead of
			// the generic error.
			if(StreamCheckRoutine.IsSelectedStreamInSTN_table(selIdxListList) == false)	// Main/Subどちらかは選択されている
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotUpdateEsSelectionInSubPlayItem_NoEsSelection);
				return ret;
			}

			// Update SelectStreamIdxList：既に含まれている場合は、オリジナルからも選択リストからも除去
			ArrayList selIdxListList_filtered = new ArrayList();
			// Same cloning as in SelectESInPlayItem, so the caller's selection survives the
			// filtering. The same seven-list requirement applies.
			for(int sti=0; sti<7; sti++)
			{
				ArrayList selIdxList = (ArrayList)selIdxListList[sti];
				ArrayList selIdxList_cloned = (ArrayList)selIdxList.Clone();
				selIdxListList_filtered.Add(selIdxList_cloned);
			}
			// Same difference step: usedStreamList keeps only deselected streams and the filtered
			// copy keeps only new ones.
			if(this.GetUpdateSelectStreamIdxList(usedStreamList, selIdxListList_filtered).Code !=  AuthAppResultCode.Success)
			{
				return ret;
			}

			// Check 1: ストリーム選択範囲チェック
			#region
			if( !StreamCheckRoutine.CanSelectESInSubPlayItem(playListInfo, subPath, subPlayItem, clipInfo, selIdxListList, selIdxListList_filtered, usedStreamList, m_pmng) )
			{
				return ret;
			}
			#endregion

			// Edit PlayListObject
			ret = this.AssetProc_AddSelectedStreamToSubPlayItem(playListInfo, subPath, subPlayItem, clipInfo, selIdxListList_filtered);
			// Adds new streams before removing deselected ones. Either failure returns before any
			// time recomputation.
			if(ret.Code != AuthAppResultCode.Success)
			{
				return ret;
			}
			ret = this.AssetProc_RemoveSelectedStreamFromSubPlayItem(playListInfo, subPath.ID, subPlayItem.ID, clipInfo, usedStreamList);
			if(ret.Code != AuthAppResultCode.Success)
			{
				return ret;
			}

			// The sync play item is looked up by the sub play item's stored index.
			PlayItem syncPlayItem = (PlayItem)playListInfo.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
			if(syncPlayItem == null)
			{
				ret.Code = AuthAppResultCode.Error;
				return ret;
			}
			// Recomputes this sub play item's in/out times from the caller's full selection.
			ret = this.SetSubPlayItemInOutTime(playListInfo, syncPlayItem, subPath, clipInfo, ref subPlayItem, selIdxListList);
			if(ret.Code != AuthAppResultCode.Success)
			{
				return ret;
			}


			// PGは、同一のSync-PlayItemのSubPlayItemの場合、入出力時間を修正する。
			if(subPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES || subPath.SubPathType == SubPathType.InMux_Sync_PiP)
			{
				// Follow-up only runs when this sub play item is the first one for its sync play
				// item. Otherwise later items are left alone.
				if(subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID) == 0)	// 先頭じゃないなら・・無視
				{
					// Scans the sub play items after this one and stops at the first with a larger
					// sync index. Example: sync indices [2,2,2,3] with item 0 edited update items
					// 1 and 2, then stop at item 3.
					for(int spi_idx = subPath.GetSubPlayItemIdxByID(subPlayItem.ID) + 1; spi_idx < subPath.Number_of_SubPlayItems; spi_idx++)
					{
						SubPlayItem tmpSubPlayItem = (SubPlayItem)subPath.GetSubPlayItemByIdx(spi_idx);
						if(tmpSubPlayItem == null)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							ret.Code = AuthAppResultCode.Error;
							return ret;
						}
						if(tmpSubPlayItem.Sync_PlayItem_id == subPlayItem.Sync_PlayItem_id)
						{
							ClipInfo tmpClipInfo = (ClipInfo)m_pmng.GetClipInfo(tmpSubPlayItem.ClipInfoID);  // ClipInfo取得
							if(tmpClipInfo == null)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
								ret.Code = AuthAppResultCode.Error;
								return ret;
							}

							// Each following item keeps its own ClipInfo but is given the caller's
							// selection.
							ret = this.SetSubPlayItemInOutTime(playListInfo, syncPlayItem, subPath, tmpClipInfo, ref tmpSubPlayItem, selIdxListList);
							if((int)ret.Code == -1)
							{
								return ret;
							}
						}
						else if(tmpSubPlayItem.Sync_PlayItem_id > subPlayItem.Sync_PlayItem_id)
						{	// 走査終了
							break;
						}
					}
				}
			}

			// Update Database
			ret = this.DBUpdate_PlayList(playListInfo, false);
			// The playlist is saved once, after this item and any following items have been
			// updated.
			if(ret.Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
			}
			return ret;
		}
		#endregion AssetProc Method

    }
}
