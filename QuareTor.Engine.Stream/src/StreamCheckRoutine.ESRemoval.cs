/*
 * Decides whether elementary streams may be removed from clips, and whether removing child objects
 * of a PG stream still fits the clips that use that stream. A stream's clip references are
 * followed into playlists, sub paths, sub play items and play items. Each hit in a play item's STN
 * table is checked against the streams that mix with or link to it, and those streams must
 * themselves be in the caller's per-type clip stream tables and not yet marked unremovable. The
 * caller-owned unremovableObjTable, keyed by object ID with the object type as value, is both read
 * and filled here, so later checks see earlier rejections. Errors go to the result log window, and
 * several checks report their verdict through that table or a ref parameter rather than through
 * the return value.
 */
using System;
using System.Collections;

using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Library.BD;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream
{
	public partial class StreamCheckRoutine
	{
		
		/// <summary>
		/// Returns true when the stream may leave the clip: a clip that is not used passes at once,
		/// otherwise sub play item references are checked first and play item references only if
		/// those pass. Each reference kind covers its own stream types, so SecondaryAudio and
		/// TextST are checked only against sub play items and Video only against play items; a type
		/// in neither list passes unchanged.
		/// </summary>
		private static bool IsAllowedToRemoveESFromClip(Hashtable unremovableObjTable, ArrayList clipStreamTableList,
			AbstractAsset streamAsset, ClipInfo clipInfo, ClipStreamType clipStreamType, ProjectMng pmng)
		{
			// Any missing argument or an Unknown stream type is logged as an application error and
			// refuses removal.
			if (null == streamAsset || null == clipInfo || ClipStreamType.Unknown == clipStreamType ||
				null == pmng)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			bool result = true;

			if (true == clipInfo.IsUsed)
			{
				// The stream must be registered in the clip under this type; without its
				// ClipStreamInfo there is nothing to trace references from.
				ClipStreamInfo clipStreamInfo = clipInfo.GetClipStreamInfo(clipStreamType, streamAsset.ID);
				if (null == clipStreamInfo)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				if (true == clipInfo.IsUsedBySubPlayItem)
				{
					switch (clipStreamType)
					{
						case ClipStreamType.PrimaryAudio:
						case ClipStreamType.PG:
						case ClipStreamType.TextST:
						case ClipStreamType.SecondaryAudio:
							result = IsAllowedToRemoveESForRefSubPlayItem(unremovableObjTable,
								clipStreamTableList, clipInfo, clipStreamInfo, pmng);
							break;
						default:
							break;
					}

					// A refusal against sub play items ends the check here, so the play item pass
					// cannot set result back to true.
					if (false == result)
					{
						return false;
					}
				}

				if (true == clipInfo.IsUsedByPlayItem)
				{
					switch (clipStreamType)
					{
						case ClipStreamType.Video:
						case ClipStreamType.PrimaryAudio:
						case ClipStreamType.PG:
							result = IsAllowedToRemoveESForRefPlayItem(unremovableObjTable,
								clipStreamTableList, clipInfo, clipStreamInfo, pmng);
							break;
						default:
							break;
					}
				}
			}

			return result;
		}

		#region IsAllowedToRemoveESForRefSubPlayItem
		/// <summary>
		/// Walks every sub play item that plays the clip and, for each one whose sync play item
		/// lists the stream in its STN table, requires that all streams depending on it can go as
		/// well. Every lookup along the chain of playlist, sub path, sub play item and play item
		/// must succeed, or the whole check fails with an application error.
		/// </summary>
		private static bool IsAllowedToRemoveESForRefSubPlayItem(Hashtable unremovableObjTable,
			ArrayList clipStreamTableList, ClipInfo clipInfo, ClipStreamInfo clipStreamInfo, ProjectMng pmng)
		{
			for (int i = 0; i < clipInfo.AllSubPlayItemRefs.Count; i++)
			{
				ClipInfo.RefSubPlayItemInfo refSubPlayItemInfo = 
					(ClipInfo.RefSubPlayItemInfo)clipInfo.AllSubPlayItemRefs[i];

				PlayList playList = (PlayList)pmng.GetPlayList(refSubPlayItemInfo.PlayListID);
				if (null == playList)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				SubPath subPath = playList.GetSubPathByID(refSubPlayItemInfo.SubPathID);
				if (null == subPath)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				SubPlayItem subPlayItem = subPath.GetSubPlayItemByID(refSubPlayItemInfo.SubPlayItemID);
				if (null == subPlayItem)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				// Sync_PlayItem_id is passed as an index into the playlist's play items, not as an
				// ID.
				PlayItem refPlayItem = playList.GetPlayItemByIdx(subPlayItem.Sync_PlayItem_id);
				if (null == refPlayItem)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				StreamType streamType = ClipStreamLib.GetStreamType(clipStreamInfo.ClipStreamType);
				if (StreamType.Unknown == streamType)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				// The stream is looked up in the play item's STN table under the sub play item's
				// own object type and ID; -1 means that play item does not register it, so this
				// reference is skipped.
				int streamIdxInSTN_table = refPlayItem.GetStreamIdxInSTN_table(streamType,
					subPlayItem.ObjectType, subPlayItem.ID, clipStreamInfo);
				if (-1 != streamIdxInSTN_table)
				{
					// サブパスのエレメンタリストリームを参照するリストを取得する
					ArrayList refList = null;
					Hashtable refTable = null;
					string errStr = null;
					// Primary audio is checked against the secondary audio mixed with it,
					// secondary audio against the secondary video linked to it, and PG or TextST
					// against the secondary video linked to them. The matching table and message
					// are chosen together, so the report names the right relation.
					switch (clipStreamInfo.ClipStreamType)
					{
						case ClipStreamType.PrimaryAudio:
							refList = refPlayItem.GetMixingSecAudioWithPriAudio(streamIdxInSTN_table);
							if (null == refList)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
								return false;
							}
							refTable = (Hashtable)clipStreamTableList[(int)ClipStreamType.SecondaryAudio];
							errStr = ErrMsg.ErrStr_CannotRemovePriAudioFromClip_RefBySecAudio_Info;
							break;
						case ClipStreamType.SecondaryAudio:
							refList = refPlayItem.GetLinkingSecVideoToSecAudio(streamIdxInSTN_table);
							if (null == refList)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
								return false;
							}
							refTable = (Hashtable)clipStreamTableList[(int)ClipStreamType.SecondaryVideo];
							errStr = ErrMsg.ErrStr_CannotRemoveSecAudioFromClip_RefBySecVideo_Info;
							break;
						case ClipStreamType.PG:
						case ClipStreamType.TextST:
							refList = refPlayItem.GetLinkingSecVideoToPG_TextST(streamIdxInSTN_table);
							if (null == refList)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
								return false;
							}
							refTable = (Hashtable)clipStreamTableList[(int)ClipStreamType.SecondaryVideo];
							if (ClipStreamType.PG == clipStreamInfo.ClipStreamType)
							{
								errStr = ErrMsg.ErrStr_CannotRemovePgFromClip_RefBySecVideo_Info;
							}
							else
							{
								errStr = ErrMsg.ErrStr_CannotRemoveTextStFromClip_RefBySecVideo_Info;
							}
							break;
						default:
							// Any other type returns true for the whole method at the first
							// registered entry, without visiting later references.
							return true;
					}

					if (false == IsAllowedToRemoveReferencedES(unremovableObjTable, refTable,
						refList, clipStreamInfo, errStr, pmng))
					{
						return false;
					}
				}
			}

			return true;
		}
		#endregion

		#region IsAllowedToRemoveESForRefPlayItem
		/// <summary>
		/// Main path counterpart: each play item that uses the clip is found by ID and, when its
		/// STN table registers the stream, checked by type. Video is passed to the angle-aware
		/// video check with this reference's angle, while primary audio and PG go through the same
		/// referenced-stream check as sub paths.
		/// </summary>
		private static bool IsAllowedToRemoveESForRefPlayItem(Hashtable unremovableObjTable,
			ArrayList clipStreamTableList, ClipInfo clipInfo, ClipStreamInfo clipStreamInfo, ProjectMng pmng)
		{
			bool result = true;

			for (int i = 0; i < clipInfo.AllPlayItemRefs.Count; i++)
			{
				ClipInfo.RefPlayItemInfo refPlayItemInfo = (ClipInfo.RefPlayItemInfo)clipInfo.AllPlayItemRefs[i];

				PlayList playList = (PlayList)pmng.GetPlayList(refPlayItemInfo.PlayListID);
				if (null == playList)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				PlayItem targetPI = playList.GetPlayItemByID(refPlayItemInfo.PlayItemID);
				if (null == targetPI)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				StreamType streamType = ClipStreamLib.GetStreamType(clipStreamInfo.ClipStreamType);
				if (StreamType.Unknown == streamType)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				// Here the play item's own object type and ID identify the main path entry in its
				// STN table.
				int streamIdxInSTN_table = targetPI.GetStreamIdxInSTN_table(
					streamType, targetPI.ObjectType, targetPI.ID, clipStreamInfo);
				if (-1 != streamIdxInSTN_table)
				{
					// メインパスのエレメンタリストリームを参照するリストを取得する
					ArrayList refList = null;
					Hashtable refTable = null;
					string errStr = null;
					switch (clipStreamInfo.ClipStreamType)
					{
						case ClipStreamType.Video:
							result = IsAllowedToRemoveVideoESForRefPlayItem(playList, targetPI,
								refPlayItemInfo.AngleID, EditType.RemoveESFromClip);
							break;
						case ClipStreamType.PrimaryAudio:
							refList = targetPI.GetMixingSecAudioWithPriAudio(streamIdxInSTN_table);
							if (null == refList)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
								return false;
							}
							refTable = (Hashtable)clipStreamTableList[(int)ClipStreamType.SecondaryAudio];
							errStr = ErrMsg.ErrStr_CannotRemovePriAudioFromClip_RefBySecAudio_Info;
							result = IsAllowedToRemoveReferencedES(unremovableObjTable, refTable,
								refList, clipStreamInfo, errStr, pmng);
							break;
						case ClipStreamType.PG:
							refList = targetPI.GetLinkingSecVideoToPG_TextST(streamIdxInSTN_table);
							if (null == refList)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
								return false;
							}
							refTable = (Hashtable)clipStreamTableList[(int)ClipStreamType.SecondaryVideo];
							errStr = ErrMsg.ErrStr_CannotRemovePgFromClip_RefBySecVideo_Info;
							result = IsAllowedToRemoveReferencedES(unremovableObjTable, refTable,
								refList, clipStreamInfo, errStr, pmng);
							break;
						default:
							// Types other than Video, PrimaryAudio and PG end the method with true
							// at the first registered entry.
							return true;
					}

					// Each case sets result, so checking it here stops at the first play item that
					// refuses.
					if (false == result)
					{
						return false;
					}
				}
			}

			return true;
		}
		#endregion

		#region IsAllowedToRemoveReferencedES
		/// <summary>
		/// Passes only when every referencing stream in the list is present in clipStreamTable and
		/// absent from unremovableObjTable; an empty list passes. For example, if primary audio is
		/// mixed with secondary audio streams 5 and 7 and stream 7 is already unremovable, the loop
		/// stops at 7, and the message names stream 7 and its object name next to the stream being
		/// removed.
		/// </summary>
		private static bool IsAllowedToRemoveReferencedES(Hashtable unremovableObjTable,
			Hashtable clipStreamTable, ArrayList playItemStreamInfList, ClipStreamInfo clipStreamInfo,
			string errStr, ProjectMng pmng)
		{
			bool result = true;

			PlayItemStreamInf streamInf = null;
			if (0 < playItemStreamInfList.Count)
			{
				for (int i = 0; i < playItemStreamInfList.Count; i++)
				{
					streamInf = (PlayItemStreamInf)playItemStreamInfList[i];

					if (true == clipStreamTable.ContainsKey(streamInf.StreamID))
					{
						if (false == unremovableObjTable.ContainsKey(streamInf.StreamID))
						{
							continue;
						}
						else
						{
							result = false;
							break;
						}
					}
					else
					{
						// A referencing stream that is not in the table fails the check just as an
						// unremovable one does.
						result = false;
						break;
					}
				}
			}

			// streamInf still holds the entry the loop stopped on, which is how the blocking
			// stream is named in the message.
			if (false == result)
			{
				string refESName = pmng.GetObjectName(streamInf.StreamID);
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, errStr,
					clipStreamInfo.StreamAssetID, ((AbstractAsset)clipStreamInfo.StreamAsset).Name, streamInf.StreamID, refESName);
			}

			return result;
		}
		#endregion

		#region IsAllowedToRemoveESFromClipInSubPlayItem
		/// <summary>
		/// Marks a clip's streams as unremovable when removing them would leave a sub play item
		/// with none of that clip's streams in use. It returns false only when a lookup fails;
		/// otherwise its verdict is written into unremovableObjTable. clipStreamListList and
		/// clipStreamTableList are indexed by ClipStreamType, and each table maps a stream asset ID
		/// to the list of clip indices it was selected in, which is matched against
		/// clipInfoListIdx.
		/// </summary>
		private static bool IsAllowedToRemoveESFromClipInSubPlayItem(ClipInfo clipInfo, int clipInfoListIdx,
			ArrayList clipStreamListList, ArrayList clipStreamTableList,
			Hashtable unremovableObjTable, ProjectMng pmng)
		{
			bool result = true;
			ClipInfo currentClipInfo = null;

			// クリップ中のストリーム数が0の場合には、メッセージを出して処理を抜ける
			if (false == clipInfo.HasAnyStream)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
					ErrMsg.ErrStr_CannotRemoveEsFromClip_NoEsInClipOfSubPlayItem,
					clipInfo.ID, clipInfo.Name);
				result = false;
			}

			// For a clip with no streams, the project's current ClipInfo for the same ID is
			// reloaded and every stream it records from Video to SecondaryVideo is marked
			// unremovable. IDs already present are skipped, because Hashtable.Add rejects
			// duplicate keys, and the method still returns true.
			if (false == result)
			{
				currentClipInfo = (ClipInfo)pmng.GetClipInfo(clipInfo.ID);

				for (int i = (int)ClipStreamType.Video; i <= (int)ClipStreamType.SecondaryVideo; i++)
				{
					ArrayList clipStreamInfoList = currentClipInfo.GetClipStreamInfoArrayByStreamType((ClipStreamType)i);
					if (null == clipStreamInfoList)
					{
						return false;
					}

					for (int j = 0; j < clipStreamInfoList.Count; j++)
					{
						ClipStreamInfo clipStreamInfo = (ClipStreamInfo)clipStreamInfoList[j];

						if (false == unremovableObjTable.ContainsKey(clipStreamInfo.StreamAssetID))
						{
							unremovableObjTable.Add(clipStreamInfo.StreamAssetID,
								clipStreamInfo.StreamObjectType);
						}
					}
				}

				return true;
			}

			PlayList targetPlayList = null;
			SubPath subPath = null;
			SubPlayItem targetSubPI = null;

			// Playlist, sub path and sub play item are fetched again only when the reference's ID
			// differs from the cached one, so consecutive references to the same objects reuse the
			// previous lookup.
			for (int i = 0; i < clipInfo.AllSubPlayItemRefs.Count; i++)
			{
				ClipInfo.RefSubPlayItemInfo refSubPlayItemInfo = (ClipInfo.RefSubPlayItemInfo)clipInfo.AllSubPlayItemRefs[i];

				if (null == targetPlayList)
				{
					targetPlayList = (PlayList)pmng.GetPlayList(refSubPlayItemInfo.PlayListID);
				}
				else
				{
					if (refSubPlayItemInfo.PlayListID != targetPlayList.ID)
					{
						targetPlayList = (PlayList)pmng.GetPlayList(refSubPlayItemInfo.PlayListID);
					}
				}
				if (null == targetPlayList)
				{
					return false;
				}

				if (null == subPath)
				{
					subPath = targetPlayList.GetSubPathByID(refSubPlayItemInfo.SubPathID);
				}
				else
				{
					if (refSubPlayItemInfo.SubPathID != subPath.ID)
					{
						subPath = targetPlayList.GetSubPathByID(refSubPlayItemInfo.SubPathID);
					}
				}
				if (null == subPath)
				{
					return false;
				}

				if (null == targetSubPI)
				{
					targetSubPI = subPath.GetSubPlayItemByID(refSubPlayItemInfo.SubPlayItemID);
				}
				else
				{
					if (refSubPlayItemInfo.SubPlayItemID != targetSubPI.ID)
					{
						targetSubPI = subPath.GetSubPlayItemByID(refSubPlayItemInfo.SubPlayItemID);
					}
				}
				if (null == targetSubPI)
				{
					return false;
				}

				// The clip's position inside the sub play item is needed because the used stream
				// list is taken per clip index; -1 means the clip is not there.
				int clipIdx = targetSubPI.GetClipIndex(clipInfo.ID);
				if (-1 == clipIdx)
				{
					return false;
				}

				// usedESList holds one list per ClipStreamType with the stream indices the sub
				// play item uses from this clip; the loops below remove entries from these lists
				// in place.
				ArrayList usedESList = ClipStreamLib.GetUsedStreamList(pmng, targetSubPI, clipIdx);

				ArrayList sameStreamAssetList = new ArrayList();

				for (int j = (int)ClipStreamType.Video; j <= (int)ClipStreamType.SecondaryVideo; j++)
				{
					ArrayList streamList = (ArrayList)clipStreamListList[j];
					Hashtable streamTable = (Hashtable)clipStreamTableList[j];

					ArrayList used = (ArrayList)usedESList[j];

					for (int k = 0; k < streamList.Count; k++)
					{
						AbstractAsset streamAsset = (AbstractAsset)streamList[k];

						// Only streams that are not yet unremovable and were selected for this
						// very clip index are treated as removed from the clip.
						if (false == unremovableObjTable.ContainsKey(streamAsset.ID))
						{
							ArrayList clipInfoIdxList = (ArrayList)streamTable[streamAsset.ID];

							if (true == clipInfoIdxList.Contains(clipInfoListIdx))
							{
								if (null == currentClipInfo)
								{
									currentClipInfo = (ClipInfo)pmng.GetClipInfo(clipInfo.ID);
									if (null == currentClipInfo)
									{
										return false;
									}
								}

								// 対象のプレイアイテムと同期アウトプレイアイテムのストリームの数を取得する
								int refIdx = subPath.GetSubPlayItemIdxSameSyncPI(targetSubPI.ID);
								// 同期アウトプレイアイテムの場合には、そのストリーム数より大きい番号のストリームを除去する
								if (0 != refIdx)
								{
									// When refIdx is not 0, used indices at or beyond the clip's
									// stream count for this type are dropped. The loop walks
									// backwards so RemoveAt does not shift entries it has not yet
									// visited. For example, with 2 PG streams in the clip and used
									// = [0, 1, 3], index 3 is dropped, and removing the selected
									// stream at index 1 then leaves [0].
									for (int l = used.Count - 1; 0 <= l; l--)
									{
										int idx = (int)used[l];

										int clipStreamNum = currentClipInfo.GetStreamNum((ClipStreamType)j);
										if (clipStreamNum <= idx)
										{
											used.RemoveAt(l);
										}
									}
								}

								// The stream's index within the clip is what used holds; a stream
								// that is not in use leaves used as it is but is still collected
								// below.
								int streamInfoIdx = currentClipInfo.GetStreamIdx((ClipStreamType)j, streamAsset.ID);
								if (-1 == streamInfoIdx)
								{
									return false;
								}
								int idxInUsed = used.IndexOf(streamInfoIdx);
								if (-1 != idxInUsed)
								{
									used.RemoveAt(idxInUsed);
								}

								sameStreamAssetList.Add(streamAsset);
							}
						}
					}
				}

				// If nothing would remain in use for this sub play item, every stream collected
				// for this reference becomes unremovable and no further references are examined.
				if (false == IsAllowedRemoveSelectedESFromClipInSubPlayItem(clipInfo, targetSubPI, usedESList))
				{
					for (int j = 0; j < sameStreamAssetList.Count; j++)
					{
						AbstractAsset streamAsset = (AbstractAsset)sameStreamAssetList[j];

						unremovableObjTable.Add(streamAsset.ID, streamAsset.ObjectType);
					}

					break;
				}
			}

			return true;
		}
		#endregion

		#region IsAllowedRemoveSelectedESFromClipInSubPlayItem
		/// <summary>
		/// Counts the indices left across all types from Video to SecondaryVideo. A total of zero
		/// is logged with the clip and the sub play item and returns false, meaning the selected
		/// removal would leave the sub play item with nothing in use.
		/// </summary>
		private static bool IsAllowedRemoveSelectedESFromClipInSubPlayItem(
			ClipInfo clipInfo, SubPlayItem subPlayItem, ArrayList selIdxListList)
		{
			int selESNum = 0;
			for (int i = (int)ClipStreamType.Video; i <= (int)ClipStreamType.SecondaryVideo; i++)
			{
				ArrayList selIdxList = (ArrayList)selIdxListList[i];
				selESNum += selIdxList.Count;
			}
			if (0 == selESNum)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
					ErrMsg.ErrStr_CannotRemoveEsFromClip_NoSelectionEsInClipOfSubPlayItem_Info,
					clipInfo.ID, clipInfo.Name, subPlayItem.ID, subPlayItem.Name);
				return false;
			}

			return true;
		}
		#endregion

		/// <summary>
		/// Builds the parent graphic stream as it would be after removing the chosen child objects,
		/// then checks whether every clip that references it can take the new timing. RemoveObjList
		/// must hold exactly one parent of type PG, IG or TextST, and Param must be a Hashtable
		/// that maps its object ID to a list of child ObjectInfo entries. Returns false on bad
		/// input or when nothing was removed. Otherwise it returns true and either sets streamAsset
		/// to the rebuilt parent or, if a clip refuses, marks the parent and each child unremovable
		/// and leaves streamAsset unchanged.
		/// </summary>
		public static bool CanUpdateObjTimeWithRemovingChildGraphicStream(
			RemoveObjectData removeObjectData, Hashtable unremovableObjTable, ref AbstractAsset streamAsset,
			ProjectMng pmng)
		{
			if (null == removeObjectData || null == unremovableObjTable || null == pmng)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			// For example, a list holding two parents is rejected just as an empty one is.
			if (0 == removeObjectData.RemoveObjList.Count || 1 < removeObjectData.RemoveObjList.Count)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			// 親となるストリームの特定
			ObjectInfo parentObject = (ObjectInfo)removeObjectData.RemoveObjList[0];
			if (ObjectType.PG != parentObject.ObjectType && ObjectType.IG != parentObject.ObjectType &&
				ObjectType.TextST != parentObject.ObjectType)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}
			// parentAsset is the stored parent as it stands; it is passed on below next to the
			// rebuilt one.
			AbstractAsset parentAsset = (AbstractAsset)pmng.GetAsset(parentObject.ObjectID, parentObject.ObjectType);
			if (null == parentAsset)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			ArrayList childrenList = (ArrayList)((Hashtable)removeObjectData.Param)[parentObject.ObjectID];
			if (null == childrenList || 0 == childrenList.Count)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			// 新しい親ストリームを作る
			AbstractAsset newParentStream = null;
			bool isEffective = false;

			// Each branch fills newParentStream through its ref argument and reports whether any
			// removal took effect.
			if (ObjectType.PG == parentObject.ObjectType)
			{
				isEffective = UpdatePGStream(parentObject, childrenList, ref newParentStream, pmng);
			}
			else if (ObjectType.IG == parentObject.ObjectType)
			{
				isEffective = UpdateIGStream(parentObject, childrenList, ref newParentStream, pmng);
			}
			else if (ObjectType.TextST == parentObject.ObjectType)
			{
				isEffective = UpdateTextSTStream(parentObject, childrenList, ref newParentStream, pmng);
			}
			else
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			if (false == isEffective)
			{
				// 何もない
				return false;
			}

			// 新しい親ストリームに対して、設定可能かどうか
			ArrayList streamClipInfoList = pmng.GetClipInfoByReferenceId(newParentStream.ID);
			if (null == streamClipInfoList)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}
			ClipStreamType clipStreamType = ClipInfo.GetStreamType(newParentStream.ObjectType, false);
			if (ClipStreamType.Unknown == clipStreamType)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			// All clips that reference the rebuilt stream's ID are checked, and the first one that
			// cannot accept it decides the outcome.
			for (int i = 0; i < streamClipInfoList.Count; i++)
			{
				ClipInfo clipInfo = (ClipInfo)streamClipInfoList[i];
				if (false == CanUpdateObjTimeWithUpdatingAsset(clipInfo, clipStreamType,
					newParentStream, parentAsset, pmng))
				{
					// The refusal is recorded only in the table, so the true returned below means
					// the check ran, not that the update is allowed.
					unremovableObjTable.Add(newParentStream.ID, newParentStream.ObjectType);

					for (int j = 0; j < childrenList.Count; j++)
					{
						ObjectInfo childObject = (ObjectInfo)childrenList[j];
						unremovableObjTable.Add(childObject.ObjectID, childObject.ObjectType);
					}

					return true;

				}
			}

			// The caller receives the rebuilt parent only when every referencing clip accepted it.
			streamAsset = newParentStream;
			return true;
		}

		#region UpdatePGStream
		/// <summary>
		/// Removes each listed PGEpoch or PGDisplaySet from a PG stream instance obtained from the
		/// project. If a removal took effect, it marks that instance virtual and recomputes its
		/// start and end time before handing it out through parentStream.
		/// </summary>
		private static bool UpdatePGStream(ObjectInfo parentObject, ArrayList childGraphicStreamList,
			ref AbstractAsset parentStream, ProjectMng pmng)
		{
			// 親ストリームの取得
			PGAsset pgStream = (PGAsset)pmng.GetAssetWithInstance(
				parentObject.ObjectID, parentObject.ObjectType, 2);
			if (null == pgStream)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			bool isEffective = false;
			// isEffective is overwritten by each attempted removal, so it reflects the last one.
			// For example, children [epoch A, epoch B] where A is removed and B is not leave it
			// false, and a display set whose epoch is not found leaves it unchanged.
			for (int i = 0; i < childGraphicStreamList.Count; i++)
			{
				ObjectInfo childObject = (ObjectInfo)childGraphicStreamList[i];
				if (ObjectType.PGEpoch == childObject.ObjectType)
				{
					if (true == pgStream.RemoveEpochByAssetID(childObject.ObjectID))
					{
						isEffective = true;
					}
					else
					{
						isEffective = false;
					}
				}
				else if (ObjectType.PGDisplaySet == childObject.ObjectType)
				{
					// 削除対象の取得
					PGDisplaySet displaySet = (PGDisplaySet)pmng.GetAsset(childObject.ObjectID, childObject.ObjectType);
					if (null == displaySet)
					{
						// A display set that cannot be loaded stops the loop and keeps the outcome
						// of the removals made so far.
						break;
					}

					// A display set is removed from the epoch whose ID matches its ParentObjectID.
					for (int j = 0; j < pgStream.NumberOfEpochs; j++)
					{
						PGEpoch epoch = (PGEpoch)pgStream.Epochs[j];
						if (epoch.ID == displaySet.ParentObjectID)
						{
							if (true == epoch.RemoveDisplaySetByAssetID(childObject.ObjectID))
							{
								isEffective = true;
							}
							else
							{
								isEffective = false;
							}
						}
					}
				}
			}

			if (true == isEffective)
			{
				// 親ストリームの時間に関しての情報更新
				pgStream.IsVirtual = true;
				// The stream is flagged virtual before its time range is recomputed; a failed
				// recompute returns false and leaves parentStream unset.
				if (false == pgStream.UpdateStartEndTime())
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				parentStream = pgStream;
			}
			else
			{
				// When nothing was removed, an application error is logged and false is returned,
				// with parentStream left as it was.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
			}

			return isEffective;
		}
		#endregion
	}
}
