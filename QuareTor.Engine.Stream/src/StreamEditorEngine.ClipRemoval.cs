/*
 * Removes clips from the play items and sub play items that use them, deletes clips from the
 * database and disk, and also handles renaming, adding and moving playlists.
 * AssetProc_RemoveClipFromItem groups the clips by the item that references them and sorts each
 * group by the clip's position in that item. It then hands the groups to the sub play item pass
 * and then the play item pass. Both passes remove clips from the highest position down and update
 * each clip record. Each removal, replacement or change is recorded as an ObjectInfo entry in a
 * caller-supplied list, and the playlist update state is cleared before each operation and
 * registered per playlist.
 */
using System;
using System.IO;
using System.Collections;

// QuareTor
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Client;
using QuareTor.Client.ProjectManager;
using QuareTor.UI.Log;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Library.BD;

namespace QuareTor.Engine.Stream
{
	public partial class StreamEditorEngine : IEngineControlIF
	{
		#region アセット処理
		#region プレイリスト削除

		/// <summary>
		/// Detaches every clip in clipInfoList from the items that reference it, skipping
		/// references held by sub play items in subPlayItemList. New change entries are appended to
		/// updateBcInfoList. Returns Error on the first item or playlist that cannot be resolved or
		/// updated.
		/// </summary>
		AuthAppResult AssetProc_RemoveClipFromItem(ArrayList playListList, ArrayList clipInfoList, ArrayList subPlayItemList, ref ArrayList updateBcInfoList)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// playItemIDList and piClipIdxListList are parallel: entry n of the second is the list
			// of clipInfoList indices whose clips are used by the play item whose ID is entry n of
			// the first; the sub play item pair works the same way.
			ArrayList playItemIDList = new ArrayList();
			ArrayList subPlayItemIDList = new ArrayList();
			ArrayList piClipIdxListList = new ArrayList();
			ArrayList spiClipIdxListList = new ArrayList();

			for (int i = 0; i < clipInfoList.Count; i++)
			{
				ClipInfo clipInfo = (ClipInfo)clipInfoList[i];

				// drop after removed Clip.
				if (clipInfo.IsUsedByPlayItem)
				{
					for (int j = 0; j < clipInfo.AllPlayItemRefs.Count; j++)
					{
						ClipInfo.RefPlayItemInfo playItemRefInfo = (ClipInfo.RefPlayItemInfo)clipInfo.AllPlayItemRefs[j];
						ArrayList playItemClipInfoListList = null;

						// A clip referenced by several play items is added to the group of each;
						// an item referenced by several clips gets one group that collects all of
						// their indices.
						if (playItemIDList.Contains(playItemRefInfo.PlayItemID))
						{
							int index = playItemIDList.IndexOf(playItemRefInfo.PlayItemID);
							playItemClipInfoListList = (ArrayList)piClipIdxListList[index];
						}
						else
						{
							playItemIDList.Add(playItemRefInfo.PlayItemID);
							playItemClipInfoListList = new ArrayList();
							piClipIdxListList.Add(playItemClipInfoListList);
						}

						playItemClipInfoListList.Add(i);
					}
				}

				if (clipInfo.IsUsedBySubPlayItem)
				{
					for (int j = 0; j < clipInfo.AllSubPlayItemRefs.Count; j++)
					{
						ClipInfo.RefSubPlayItemInfo subPlayItemRefInfo = (ClipInfo.RefSubPlayItemInfo)clipInfo.AllSubPlayItemRefs[j];

						// 削除するSubPlayItemに含まれている参照は避ける
						if (0 < subPlayItemList.Count)
						{
							// References to sub play items that are themselves being deleted are
							// not grouped, since those items are removed along with their clips.
							int ng;
							for (ng = 0; ng < subPlayItemList.Count; ng++)
							{
								SubPlayItem subPlayItem = (SubPlayItem)subPlayItemList[ng];

								if (subPlayItemRefInfo.SubPlayItemID == subPlayItem.ID)
								{
									break;
								}
							}
							// ng stops short of the count only when the inner loop hit break,
							// meaning the referenced sub play item is in the deletion list.
							if (ng < subPlayItemList.Count) continue;
						}

						ArrayList spiClipInfoListList = null;
						if (subPlayItemIDList.Contains(subPlayItemRefInfo.SubPlayItemID))
						{
							int index = subPlayItemIDList.IndexOf(subPlayItemRefInfo.SubPlayItemID);
							spiClipInfoListList = (ArrayList)spiClipIdxListList[index];
						}
						else
						{
							subPlayItemIDList.Add(subPlayItemRefInfo.SubPlayItemID);
							spiClipInfoListList = new ArrayList();
							spiClipIdxListList.Add(spiClipInfoListList);
						}

						spiClipInfoListList.Add(i);
					}
				}
			}

			// PlayItem
			for (int i = 0; i < piClipIdxListList.Count; i++)
			{
				long playItemID = (long)playItemIDList[i];
				PlayItem playItem = null;
				// Takes the first playlist that contains the ID; an ID found in no playlist aborts
				// the whole operation before anything is changed.
				for (int j = 0; j < playListList.Count; j++)
				{
					PlayList playList = (PlayList)playListList[j];
					playItem = playList.GetPlayItemByID(playItemID);
					if (null != playItem)
					{
						break;
					}
				}

				if (null == playItem)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				ArrayList piClipInfoListList = (ArrayList)piClipIdxListList[i];
				ArrayList updateClipIndexList = new ArrayList();
				ArrayList clipIndexList = new ArrayList();
				for (int j = 0; j < piClipInfoListList.Count; j++)
				{
					int index = (int)piClipInfoListList[j];
					ClipInfo clipInfo = (ClipInfo)clipInfoList[index];
					int clipIndex = playItem.GetClipIndex(clipInfo.ID);

					// Insertion sort by position in the item, keeping the clipInfoList index
					// beside each position. Example: clipInfoList indices 0 and 2 at item
					// positions 4 and 1 give clipIndexList [1, 4] and updateClipIndexList [2, 0].
					int k;
					for (k = 0; k < clipIndexList.Count; k++)
					{
						if (clipIndex < (int)clipIndexList[k])
						{
							clipIndexList.Insert(k, clipIndex);
							updateClipIndexList.Insert(k, index);
							break;
						}
					}

					// k reaches the count only when no stored position is larger, so the new entry
					// goes last; equal positions keep their arrival order.
					if (k == clipIndexList.Count)
					{
						clipIndexList.Add(clipIndex);
						updateClipIndexList.Add(index);
					}
				}
				// The unsorted group is replaced in place by the sorted one, so the removal passes
				// can walk it from the end.
				piClipIdxListList.RemoveAt(i);
				piClipIdxListList.Insert(i, updateClipIndexList);
			}

			// SubPlayItem
			for (int i = 0; i < spiClipIdxListList.Count; i++)
			{
				long spiID = (long)subPlayItemIDList[i];
				SubPlayItem subPlayItem = null;
				for (int j = 0; j < playListList.Count; j++)
				{
					PlayList playList = (PlayList)playListList[j];
					long parentID = 0;
					// A sub play item whose parent ID cannot be resolved fails the whole
					// operation, even if a later playlist would have held it.
					if (!m_pmng.GetParentID(spiID, out parentID))
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						result.Code = AuthAppResultCode.Error;
						return result;
					}
					SubPath subPath = playList.GetSubPathByID(parentID);
					if (null != subPath)
					{
						subPlayItem = subPath.GetSubPlayItemByID(spiID);
						if (null != subPlayItem)
						{
							break;
						}
					}
				}

				if (null == subPlayItem)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				ArrayList spiClipInfoListList = (ArrayList)spiClipIdxListList[i];
				ArrayList updateClipIndexList = new ArrayList();
				ArrayList clipIndexList = new ArrayList();
				for (int j = 0; j < spiClipInfoListList.Count; j++)
				{
					int index = (int)spiClipInfoListList[j];
					ClipInfo clipInfo = (ClipInfo)clipInfoList[index];
					int clipIndex = subPlayItem.GetClipIndex(clipInfo.ID);

					int k;
					for (k = 0; k < clipIndexList.Count; k++)
					{
						if (clipIndex < (int)clipIndexList[k])
						{
							clipIndexList.Insert(k, clipIndex);
							updateClipIndexList.Insert(k, index);
							break;
						}
					}

					if (k == clipIndexList.Count)
					{
						clipIndexList.Add(clipIndex);
						updateClipIndexList.Add(index);
					}
				}
				spiClipIdxListList.RemoveAt(i);
				spiClipIdxListList.Insert(i, updateClipIndexList);
			}

			// The count before any removal lets the final step tell whether either pass added a
			// change entry.
			int startIndex = updateBcInfoList.Count;

			// Both passes register playlists with GetPlayListUpdateInfo, so the update state is
			// reset once here before either runs.
			ClearPlayListUpdateInfo();

			// subPlayItemについて
			if (0 < subPlayItemIDList.Count)
			{
				// Sub play items are processed before play items; a failure here returns before
				// any play item is touched, but sub play item changes already written stay in
				// place.
				result = AssetProc_RemoveClipFromSubPlayItem(playListList, clipInfoList, subPlayItemIDList, spiClipIdxListList, ref updateBcInfoList);
				if (result.Code != AuthAppResultCode.Success)
				{
					return result;
				}
			}

			if (0 < playItemIDList.Count)
			{
				ArrayList updateClipInfoList = new ArrayList();
				result = AssetProc_RemoveClipFromPlayItem(playListList, clipInfoList, playItemIDList, piClipIdxListList, ref updateClipInfoList, ref updateBcInfoList);
				if (result.Code != AuthAppResultCode.Success)
				{
					return result;
				}
			}

			// Playlists are rewritten only if at least one change entry was added. Every playlist
			// passed in is written, not just the affected ones, and the loop stops at the first
			// failure and returns that result.
			if (startIndex < updateBcInfoList.Count)
			{
				for (int i = 0; i < playListList.Count; i++)
				{
					PlayList playList = (PlayList)playListList[i];
					result = DBUpdate_PlayList(playList, false);
					if (result.Code != AuthAppResultCode.Success)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Removes each grouped clip from its sub play item, updates the clip record and adds one
		/// change entry per clip.
		/// </summary>
		AuthAppResult AssetProc_RemoveClipFromSubPlayItem(ArrayList playListList, ArrayList clipInfoList, ArrayList subPlayItemIDList, ArrayList spiClipIdxListList, ref ArrayList updateBcInfoList)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			for (int i = 0; i < subPlayItemIDList.Count; i++)
			{
				long spiID = (long)subPlayItemIDList[i];
				ArrayList spiClipIndexList = (ArrayList)spiClipIdxListList[i];

				PlayList playList = null;
				SubPath subPath = null;
				// Walking the sorted group from the end removes the highest position first, so the
				// positions of clips still waiting stay valid; for positions [1, 4], position 4
				// goes first.
				for (int j = spiClipIndexList.Count - 1; 0 <= j; j--)
				{
					int index = (int)spiClipIndexList[j];
					ClipInfo clipInfo = (ClipInfo)clipInfoList[index];

					// The playlist and sub path are resolved once per sub play item, from the
					// reference of the first clip processed, and reused for the rest of the group.
					if (null == playList)
					{
						long playListID = -1;
						long subPathID = -1;
						for (int k = 0; k < clipInfo.AllSubPlayItemRefs.Count; k++)
						{
							ClipInfo.RefSubPlayItemInfo subPlayItemRefInfo = (ClipInfo.RefSubPlayItemInfo)clipInfo.AllSubPlayItemRefs[k];
							if (spiID == subPlayItemRefInfo.SubPlayItemID)
							{
								playListID = subPlayItemRefInfo.PlayListID;
								subPathID = subPlayItemRefInfo.SubPathID;
								break;
							}
						}

						// -1 marks that no reference of this clip points at the sub play item.
						if ((-1 == playListID) || (-1 == subPathID))
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							result.Code = AuthAppResultCode.Error;
							return result;
						}

						for (int k = 0; k < playListList.Count; k++)
						{
							playList = (PlayList)playListList[k];
							if (playListID == playList.ID)
							{
								subPath = playList.GetSubPathByID(subPathID);
								if (null == subPath)
								{
									LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
									result.Code = AuthAppResultCode.Error;
									return result;
								}
								GetPlayListUpdateInfo(playList.ID);
								break;
							}
						}
						// This also covers a playlist ID matching no playlist, because subPath
						// stays null when the search loop ends without a match.
						if (null == subPath)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							result.Code = AuthAppResultCode.Error;
							return result;
						}
					}

					// The sub play item is looked up again for each clip so that its clip position
					// reflects the removals already made.
					SubPlayItem subPlayItem = subPath.GetSubPlayItemByID(spiID);
					if (null == subPlayItem)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						result.Code = AuthAppResultCode.Error;
						return result;
					}
					int spiIndex = subPlayItem.GetClipIndex(clipInfo.ID);

					// A null stream list is treated as a failure; the list is passed unchanged to
					// the single-clip removal.
					ArrayList unuseStreamList = ClipStreamLib.GetUsedStreamList(m_pmng, subPlayItem, spiIndex);
					if (null == unuseStreamList)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					result = AssetProc_RemoveClipFromSubPlayItem(playList, subPath.ID, spiID, clipInfo, unuseStreamList);
					if (result.Code != AuthAppResultCode.Success)
					{
						return result;
					}

					result = DBUpdate_ClipInfo(clipInfo, false);
					if (result.Code != AuthAppResultCode.Success)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}
					// The change entry records the clip's position as it was before this removal.
					SetRemoveClipFromItemBcList(subPlayItem, clipInfo, spiIndex, updateBcInfoList);
				}
			}

			return result;
		}

		/// <summary>
		/// Removes each grouped clip from its play item, updates the clip record and any clips
		/// reported by the single-clip removal, and adds one change entry per clip.
		/// </summary>
		AuthAppResult AssetProc_RemoveClipFromPlayItem(ArrayList playListList, ArrayList clipInfoList, ArrayList playItemIDList, ArrayList piClipIdxListList, ref ArrayList updateClipInfoList, ref ArrayList updateBcInfoList)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			for (int i = 0; i < playItemIDList.Count; i++)
			{
				long playItemID = (long)playItemIDList[i];
				ArrayList piClipIndexList = (ArrayList)piClipIdxListList[i];

				PlayList playList = null;
				for (int j = piClipIndexList.Count - 1; 0 <= j; j--)
				{
					int index = (int)piClipIndexList[j];
					ClipInfo clipInfo = (ClipInfo)clipInfoList[index];

					if (null == playList)
					{
						long playListID = -1;
						for (int k = 0; k < clipInfo.AllPlayItemRefs.Count; k++)
						{
							ClipInfo.RefPlayItemInfo playItemRefInfo = (ClipInfo.RefPlayItemInfo)clipInfo.AllPlayItemRefs[k];
							if (playItemID == playItemRefInfo.PlayItemID)
							{
								playListID = playItemRefInfo.PlayListID;
								break;
							}
						}

						// -1 marks that no reference of this clip points at the play item.
						if (-1 == playListID)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							result.Code = AuthAppResultCode.Error;
							return result;
						}

						int l;
						for (l = 0; l < playListList.Count; l++)
						{
							playList = (PlayList)playListList[l];
							if (playListID == playList.ID)
							{
								GetPlayListUpdateInfo(playList.ID);
								break;
							}
						}
						// l equal to the count means no playlist has the referenced ID; playList
						// then holds the last playlist checked, so this test must run before it is
						// used.
						if (l == playListList.Count)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							result.Code = AuthAppResultCode.Error;
							return result;
						}
					}

					PlayItem playItem = playList.GetPlayItemByID(playItemID);
					if (null == playItem)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						result.Code = AuthAppResultCode.Error;
						return result;
					}
					int pIndex = playItem.GetClipIndex(clipInfo.ID);

					// Unlike the sub play item pass, the stream list here is taken from the whole
					// play item, without a clip position.
					ArrayList unuseStreamList = ClipStreamLib.GetUsedStreamList(m_pmng, playItem);
					if (null == unuseStreamList)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					result = AssetProc_RemoveClipFromPlayItem(playList, playItem.ID, pIndex, clipInfo, unuseStreamList, ref updateClipInfoList);
					if (result.Code != AuthAppResultCode.Success)
					{
						return result;
					}

					result = DBUpdate_ClipInfo(clipInfo, false);
					if (result.Code != AuthAppResultCode.Success)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return result;
					}

					// updateClipInfoList is shared by every clip and item in this call, so this
					// writes every clip the single-clip removal has added so far, not only those
					// from this clip.
					for (int k = 0; k < updateClipInfoList.Count; k++)
					{
						ClipInfo updateClipInfo = (ClipInfo)updateClipInfoList[k];
						result = DBUpdate_ClipInfo(updateClipInfo, false);
						if (result.Code != AuthAppResultCode.Success)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return result;
						}
					}

					SetRemoveClipFromItemBcList(playItem, clipInfo, pIndex, updateBcInfoList);
				}
			}

			return result;
		}

		/// <summary>
		/// Deletes each clip's database record, clip information file and M2TS file in that order,
		/// then adds a removal entry. It stops at the first failure; clips handled before it stay
		/// deleted and keep their entries.
		/// </summary>
		AuthAppResult AssetProc_RemoveClip(ArrayList clipInfoList, ref ArrayList removeAssetBcInfoList)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			for (int i = 0; i < clipInfoList.Count; i++)
			{
				ClipInfo clipInfo = (ClipInfo)clipInfoList[i];

				// Clip情報をDBから削除
				result = DBRemove_ClipInfo(clipInfo);
				if (result.Code != AuthAppResultCode.Success)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return result;
				}

				// Clip情報ファイル削除
				result = BDFile_RemoveClipInfomationFile(clipInfo);
				if (result.Code != AuthAppResultCode.Success)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_FailedRemoveClipFile);
					return result;
				}

				// 実体ファイル削除
				result = BDFile_RemoveM2TSFile(clipInfo);
				if (result.Code != AuthAppResultCode.Success)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_FailedRemoveM2TSFile);
					return result;
				}

				// The removal entry is added only after all three deletions for this clip succeed.
				this.SetRemoveBcList(clipInfo, removeAssetBcInfoList);
			}

			return result;
		}

		/// <summary>
		/// Resolves every object ID to its clip before deleting anything, so one unknown ID fails
		/// the call with no clip removed.
		/// </summary>
		AuthAppResult AssetProc_RemoveClip(RemoveObjectData removeObjectData, ref ArrayList removeAssetBcInfoList)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			ArrayList clipInfoList = new ArrayList();

			for (int i = 0; i < removeObjectData.RemoveObjList.Count; i++)
			{
				ObjectInfo obj = (ObjectInfo)removeObjectData.RemoveObjList[i];
				ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(obj.ObjectID);
				if (null == clipInfo)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_FailedRemoveM2TSFile);
					result.Code = AuthAppResultCode.Error;
					return result;
				}
				clipInfoList.Add(clipInfo);
			}

			result = AssetProc_RemoveClip(clipInfoList, ref removeAssetBcInfoList);

			return result;
		}

		#endregion

		#region BDMV
		/// 2005.10.21  削除するクリップを通知
		private void SetRemoveBcList(IAssetObject objectInfo, ArrayList removeBcInfoList)
		{
			// A removal entry carries only the object type and ID.
			ObjectInfo obj = new ObjectInfo(objectInfo.ObjectType, objectInfo.ID);
			removeBcInfoList.Add(obj);
		}

		/// 2005.10.21  削除するクリップを入れ替えるクリップを通知
		private void SetReplaceBcList(IAssetObject objectInfo, ArrayList updateBcInfoList)
		{
			// A replacement entry is marked Changed with the tag "Replace" and a Param of 0.
			BCEventParams bcEventParams = new BCEventParams(BCEventReason.Changed, "Replace");
			bcEventParams.Param = 0;

			ObjectInfo obj = new ObjectInfo(objectInfo.ObjectType, objectInfo.ID);
			obj.Param = bcEventParams;
			updateBcInfoList.Add(obj);
		}

		/// 2005.10.24  クリップからストリームを削除することを通知
		private void SetRemoveEsFromClipBcList(IAssetObject objectInfo, IAssetObject streamInfo, int streamIdx, ClipStreamType clipStreamType, ArrayList updateBcInfoList)
		{
			// The entry nests three levels: the clip object holds the event, the event holds the
			// stream object, and the stream object holds the stream index. Secondary video and
			// secondary audio get their own tag; all other stream types get an untagged event.
			ObjectInfo streamObject = new ObjectInfo(streamInfo.ObjectType, streamInfo.ID);
			streamObject.Param = streamIdx;

			BCEventParams bcEventParams;
			if (ClipStreamType.SecondaryVideo == clipStreamType)
			{
				bcEventParams = new BCEventParams(BCEventReason.Changed, "SecondaryVideo");
			}
			else if (ClipStreamType.SecondaryAudio == clipStreamType)
			{
				bcEventParams = new BCEventParams(BCEventReason.Changed, "SecondaryAudio");
			}
			else
			{
				bcEventParams = new BCEventParams(BCEventReason.Changed);
			}
			bcEventParams.Param = streamObject;

			ObjectInfo updateClipInfo = new ObjectInfo(objectInfo.ObjectType, objectInfo.ID);
			updateClipInfo.Param = bcEventParams;

			updateBcInfoList.Add(updateClipInfo);
		}

		/// 2005.10.21  クリップをプレイアイテムから削除することを通知
		private void SetRemoveClipFromItemBcList(IAssetObject objectInfo, IAssetObject clipInfoInfo, int angleIdx, ArrayList updateBcInfoList)
		{
			// The entry nests three levels: the item object holds a Changed event, and the event
			// holds the clip object, whose Param is the index passed in; both removal passes pass
			// the clip's position in the item.
			ObjectInfo updateClipInfo = new ObjectInfo(clipInfoInfo.ObjectType, clipInfoInfo.ID);
			updateClipInfo.Param = angleIdx;
			BCEventParams bcEventParams = new BCEventParams(BCEventReason.Changed);
			bcEventParams.Param = updateClipInfo;

			ObjectInfo obj = new ObjectInfo(objectInfo.ObjectType, objectInfo.ID);
			obj.Param = bcEventParams;
			updateBcInfoList.Add(obj);
		}
		#endregion

		#region 名前変更

		public AuthAppResult RenameObject(IAssetObject objectInfo, String name)
		{
			// Starts as Error, so an object type with no rename handler returns a failure.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			switch (objectInfo.ObjectType)
			{
				case ObjectType.PlayList:
					result = RenamePlayList(objectInfo, name);
					break;

				case ObjectType.PlayItem:
					result = RenamePlayItem(objectInfo, name);
					break;

				case ObjectType.PlayListMarkData:
					result = RenamePlMark(objectInfo, name);
					break;

				case ObjectType.SubPath:
					result = RenameSubPath(objectInfo, name);
					break;

				case ObjectType.SubPlayItem:
					result = RenameSubPlayItem(objectInfo, name);
					break;

				case ObjectType.ClipInfo:
					result = RenameClip(objectInfo, name);
					break;

				default:
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					break;
			}

			// Only the same-name and too-long codes get their own messages; other failures from
			// the handlers are returned without a further log here.
			if (!result.IsResultSuccess)
			{
				if (result.Code == AuthAppResultCode.NameErrorSameName)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameAlreadyExists);
				}
				else if (result.Code == AuthAppResultCode.NameErrorTooLong)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameTooLong);
				}
			}

			return result;
		}
		#endregion

		#region プレイリストの追加
		/// <summary>
		/// Creates a playlist in the folder, writes it to the database and creates its MPLS file,
		/// then adds a first play item. playListId is set once the database write succeeds, and
		/// playItemId is set by AddPlayItem.
		/// </summary>
		public AuthAppResult AddPlayList(long folderID, int bdid, ref long playListId, ref long playItemId)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			ClearPlayListUpdateInfo();

			// チェック
			if (!StreamCheckRoutine.CanAddPlayList(m_pmng))
			{
				// A playlist that cannot be added returns Error without logging anything.
				return result;
			}

			PlayList playList = null;

			// 追加
			result = AssetProc_AddPlayList(folderID, bdid, out playList);
			if (result.Code != AuthAppResultCode.Success)
			{
				return result;
			}
			// The new playlist is registered only after it exists, since its ID is assigned by the
			// creation step.
			GetPlayListUpdateInfo(playList.ID);

			// リストに追加
			result = DBUpdate_PlayList(playList, false);
			if (result.Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			playListId = playList.ID;

			// PlayListファイル作成
			result = BDFile_AddMPLSFile(playList);
			// A failed MPLS file is logged but does not stop the method; the result is replaced by
			// the play item result, so the caller cannot see this failure.
			if (result.Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_FailedCreateMPLSFile);
			}

			// プレイアイテムを追加
			result = AddPlayItem(playList.ID, 0, ref playItemId);

			return result;
		}
		#endregion

		#region プレイリストの移動
		/// <summary>
		/// Moves a playlist into another folder, rejecting the move when the destination already
		/// holds an object with the same name.
		/// </summary>
		public AuthAppResult MovePlayList(long playListID, long dstParentFolderID)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			ClearPlayListUpdateInfo();
			GetPlayListUpdateInfo(playListID);

			// プレイリストを取得
			PlayList playList = GetPlayListProc(playListID);
			if (null == playList)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// The folder is changed before the name check so that the check compares against the
			// destination; on rejection the in-memory playlist keeps the new folder ID.
			playList.ParentFolderID = dstParentFolderID;

			// 同名のIDが重ならないかチェック
			result = m_pmng.ContainsSameNameObjectInFolder(playList, dstParentFolderID);
			if (result.Code != AuthAppResultCode.Success)
			{
				if (result.Code == AuthAppResultCode.NameErrorSameName)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameAlreadyExists);
				}
				else
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				}
				return result;
			}

			// Listの再構築
			result = DBUpdate_PlayList(playList, false);


			// The database write can report a same-name error too, which gets the same message as
			// the earlier check.
			if (!result.IsResultSuccess)
			{
				if (result.Code == AuthAppResultCode.NameErrorSameName)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameAlreadyExists);
				}
				else
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				}
			}
			return result;
		}
		#endregion

		#endregion
	}
}
