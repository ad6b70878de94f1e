/*
 * Removes stream-editor objects from the project and keeps clips and playlists consistent with the
 * removal. It handles empty folders, elementary streams dropped from clips, whole playlists and
 * single PlayItems, and it also updates time data on clips whose PG, IG or TextST stream asset
 * changed. Each method works through the project manager m_pmng, logs failures to the result
 * window and stops at the first failing step, returning an AuthAppResult. Objects that must stay
 * are recorded in m_removeObjMng.UnremovableObjTbl; the folder step fills it and the stream step
 * reads it to skip those assets. Removed or changed objects are appended to the caller's bc lists,
 * and DB writes pass false for rollback, so records already written stay written when a later step
 * fails.
 */
using System;
using System.Collections;
using System.IO;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;

using QuareTor.UI.Log;

using QuareTor.Client.ProjectManager;


using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;

using QuareTor.Library.BD;




namespace QuareTor.Engine.Stream
{
	/// <summary>
	/// StreamEditorEngine の概要の説明です。
	/// </summary>
	public partial class StreamEditorEngine : IEngineControlIF
	{
		#region Asset系処理

		/// <summary>
		/// StreamFolder Removeの処理をします。
		/// </summary>
		AuthAppResult AssetProc_RemoveStreamFolder(ArrayList removeObjectInfoList, ref ArrayList removeAssetBcInfoList)
		{
			// 戻り値の初期化
			AuthAppResult retc = new AuthAppResult(AuthAppResultCode.Success);

			// A null list is an error, while an empty list returns Success. The list is walked
			// from the end, and only entries whose ObjectType is Folder are handled here; every
			// other entry is skipped.
			if(null == removeObjectInfoList)
			{
				LogCtrl.OutPut(
					LogWindowType.Result,
					LogType.Error,
					ErrMsg.ErrStr_ApplicationError
				);
				retc.Code = AuthAppResultCode.Error;	// その他
				return retc;
			}

			for(int i = removeObjectInfoList.Count - 1; 0 <= i; i--)
			{
				IAssetObject removeObjInfo = (IAssetObject)removeObjectInfoList[i];

				// ストリームフォルダ削除コマンド処理
				if(ObjectType.Folder == removeObjInfo.ObjectType)
				{
					// Children are looked up in the stream editor's tree. A null result counts as
					// a failure, while an empty list means the folder may be removed.
					ArrayList childList = m_pmng.GetChildObjects(EditorType.StreamEditor, removeObjInfo.ID);
					if(null == childList)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_ApplicationError
						);
						retc.Code = AuthAppResultCode.Error;	// その他
						return retc;
					}

					// A folder that still holds objects is not removed. Its ID is recorded as
					// unremovable and an error is logged, but the loop goes on with the remaining
					// entries, so the method can still return Success.
					if(0 < childList.Count)
					{
						m_removeObjMng.UnremovableObjTbl.Add(removeObjInfo.ID, removeObjInfo.ObjectType);
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_CannotRemoveFolder_ContainObjects, removeObjInfo.ID, removeObjInfo.Name
						);
					}
					else
					{
						// retc takes the result of the removal. Only after a successful removal is
						// the folder added to the caller's removal list.
						retc = m_pmng.RemoveFolder(removeObjInfo.ID);
						if(AuthAppResultCode.Success != retc.Code)
						{
							LogCtrl.OutPut(
								LogWindowType.Result,
								LogType.Error,
								ErrMsg.ErrStr_ApplicationError
							);
							retc.Code = AuthAppResultCode.Error;	// その他
							return retc;
						}

						SetRemoveBcList(removeObjInfo, removeAssetBcInfoList);
					}
				}
			}

			return retc;
		}


		/// <summary>
		/// 参照データのみを単体削除するassetの処理を記述します。
		/// （ESを削除する処理）
		/// </summary>
		/// <param name="clipInfoList">参照データを持つ</param>
		/// <param name="updateBcInfoList">更新した資源一覧</param>
		AuthAppResult AssetProc_RemoveESFromClip(ArrayList clipInfoList, ref ArrayList updateBcInfoList)
		{
			// retc starts as Error and is set to Success only at the end, so every early return
			// reports a failure code. Each entry of clipInfoList is an edited clip, compared
			// against the stored copy fetched by the same ID. Streams present in the stored copy
			// but missing from the edited one are the ones that get removed.
			AuthAppResult retc = new AuthAppResult(AuthAppResultCode.Error);

			// プレイリスト更新情報リストの事前クリア
			ClearPlayListUpdateInfo();

			ArrayList updatePlayListList = new ArrayList();

			// bcCount records how long the update list was before the current clip. If the list
			// has grown after the stream loop, this clip lost at least one stream and must be
			// written back.
			int bcCount = updateBcInfoList.Count;

			for(int clipIdx = 0; clipIdx < clipInfoList.Count; clipIdx++)
			{
				ClipInfo info = (ClipInfo)clipInfoList[clipIdx];
				ClipInfo dbClipInfo = (ClipInfo)m_pmng.GetClipInfo(info.ID);
				if(null == dbClipInfo)
				{
					LogCtrl.OutPut(
						LogWindowType.Result,
						LogType.Error,
						ErrMsg.ErrStr_ApplicationError
					);
					retc.Code = AuthAppResultCode.Error;
					return retc;	// その他
				}

				// 追加削除対象Clipの各埋め込みStreamのストリーム本数チェック
				for(ClipStreamType strType = ClipStreamType.Video; strType <= ClipStreamType.EndStreamType; strType++)
				{
					// 埋め込みStreamの本数
					int infoStrNum = info.GetStreamNum(strType);
					int dbInfoStrNum = dbClipInfo.GetStreamNum(strType);

					// A negative stream count from either copy is treated as an error.
					if(0 > infoStrNum || 0 > dbInfoStrNum)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_ApplicationError
						);
						retc.Code = AuthAppResultCode.Error;
						return retc;	// その他
					}

					// 追加削除対象Clipの埋め込みStreamが本数が異なるかチェック
					if(infoStrNum != dbInfoStrNum)
					{
						// Every stream type from Video through EndStreamType is visited, but only
						// types whose counts differ between the edited and stored copies are
						// examined further. Types with equal counts are left untouched.
						ClipStreamInfo clipStrInfo = null;

						// The stored copy's array for this type supplies both the candidate
						// streams and the index strIdx that the callees receive.
						ArrayList dbStreamArray = dbClipInfo.GetClipStreamInfoArrayByStreamType(strType);
						if(null == dbStreamArray)
						{
							LogCtrl.OutPut(
								LogWindowType.Result,
								LogType.Error,
								ErrMsg.ErrStr_ApplicationError
							);
							retc.Code = AuthAppResultCode.Error;
							return retc;	// その他
						}

						// 今回削除対象のストリームのみのチェック対象とする時は、ストリームの本数を”比較”でなく”アクセス”でチェックします。
						if(0 == infoStrNum)
						{
							// 逆順でアクセス。インデックス保持のためfor文を使用
							for(int strIdx = dbStreamArray.Count - 1; 0 <= strIdx; strIdx--)
							{
								// When the edited clip has no streams of this type left, every
								// stored stream of the type is removed, except assets recorded as
								// unremovable. The loop runs from the highest index down. If a
								// callee removes entries by index, the lower indices still to be
								// visited keep pointing at the same streams.
								clipStrInfo = (ClipStreamInfo)dbStreamArray[strIdx];

								if(m_removeObjMng.UnremovableObjTbl.ContainsKey(clipStrInfo.StreamAssetID))
								{
									continue;
								}

								// For each removed stream the order is as follows. First, the
								// clip's optional data tied to the stream is cleared. Then, if the
								// clip is in use, the stream is dropped from every playlist that
								// references it, and those playlists are collected in
								// updatePlayListList. Finally, the change is recorded in
								// updateBcInfoList.
								retc = AssetProc_RemoveESOptionalDataFromClip(info, clipStrInfo, strIdx);
								if(retc.Code != AuthAppResultCode.Success)
								{
									return retc;
								}

								if(info.IsUsed)
								{
									retc = RemoveClipStreamInfoToAllRefPlayList(info, clipStrInfo, strIdx, ref updatePlayListList);
									if(retc.Code != AuthAppResultCode.Success)
									{
										return retc;
									}
								}

								// 更新対象リストへの追加
								SetRemoveEsFromClipBcList(info, (IAssetObject)clipStrInfo.StreamAsset, strIdx, strType, updateBcInfoList);
							}
						}
						else	// 今回削除対象のストリームのみのチェック対象とする時は、ストリームの本数を”比較”でなく”アクセス”でチェックします。
						{
							// 逆順でアクセス。インデックス保持のためfor文を使用
							for(int strIdx = dbStreamArray.Count - 1; 0 <= strIdx; strIdx--)
							{
								clipStrInfo = (ClipStreamInfo)dbStreamArray[strIdx];

								// ChiperInfo内に対応するストリームが存在するかチェック
								ClipStreamInfo checkClipStrInfo = info.GetClipStreamInfo(strType, clipStrInfo.StreamAssetID);

								// A stored stream whose asset ID is still found in the edited clip
								// is kept. For example, stored PG streams A, B and C against
								// edited PG stream B give counts 1 and 3. C at index 2 and A at
								// index 0 are removed, and B is skipped.
								if(null != checkClipStrInfo)
								{
									continue;
								}
								else if(m_removeObjMng.UnremovableObjTbl.ContainsKey(clipStrInfo.StreamAssetID))
								{
									// 削除不可テーブルに存在する時は飛ばす。
									continue;
								}

								retc = AssetProc_RemoveESOptionalDataFromClip(info, clipStrInfo, strIdx);
								if(retc.Code != AuthAppResultCode.Success)
								{
									return retc;
								}

								if(info.IsUsed)
								{
									retc = RemoveClipStreamInfoToAllRefPlayList(info, clipStrInfo, strIdx, ref updatePlayListList);
									if(retc.Code != AuthAppResultCode.Success)
									{
										return retc;
									}
								}

								// 更新対象リストへの追加
								SetRemoveEsFromClipBcList(info, (IAssetObject)clipStrInfo.StreamAsset, strIdx, strType, updateBcInfoList);
							}
						}

					}

				}

				// Only a clip that lost at least one stream is written to the database, followed
				// by the playlists collected for it. The playlist list is then cleared and bcCount
				// moved up, so the next clip starts fresh.
				if(bcCount < updateBcInfoList.Count)
				{
					// DB反映
					retc = DBUpdate_ClipInfo(info, false);	// Rollback無し
					if(retc.Code != AuthAppResultCode.Success)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_ApplicationError
						);
						return retc;
					}

					if(null != updatePlayListList && 0 != updatePlayListList.Count)
					{
						foreach(PlayList pl in updatePlayListList)
						{
							retc = DBUpdate_PlayList(pl, false);	// Rollback無し
							if(retc.Code != AuthAppResultCode.Success)
							{
								LogCtrl.OutPut(
									LogWindowType.Result,
									LogType.Error,
									ErrMsg.ErrStr_ApplicationError
								);
								return retc;
							}
						}
						updatePlayListList.Clear();
					}
					bcCount = updateBcInfoList.Count;
				}
			}

			// Reaching here means every clip was processed. An empty clipInfoList also ends here
			// with Success.
			retc.Code = AuthAppResultCode.Success;
			return retc;
		}


		/// <summary>
		/// 再生オプション情報のうち、削除に伴って不要になった項目を削除します。
		/// </summary>
		/// <param name="clipInfo">親のClip</param>
		/// <param name="clipStreamInfo">削除するStream情報</param>
		/// <param name="clipStreamIdx">Clip内でのStreamインデックス</param>
		AuthAppResult AssetProc_RemoveESOptionalDataFromClip(ClipInfo clipInfo, ClipStreamInfo clipStreamInfo, int clipStreamIdx)
		{
			// Two kinds of follow-up are done here. A DTS audio stream has its down-mix entry
			// cleared. A removed Video or PrimaryAudio stream triggers a refresh of the down-mix
			// references. Other stream types return Success with no change.
			AuthAppResult retc = new AuthAppResult(AuthAppResultCode.Error);

			// audio_stream_idの取得
			if(((AbstractAsset)clipStreamInfo.StreamAsset).CodingType == CodingType.Audio_DTS
			&& null != clipInfo.ExtensionData)
			{
				// DownMixing係数
				DownMixCoefficient downMixCoef = (DownMixCoefficient)clipInfo.ExtensionData;	// （DTS-HDコーディングの時はExtensionDataに格納される）

				// The down-mix entry is keyed by the stream's position among all streams, counting
				// video streams first. With one video stream and clipStreamIdx 2, the key is 3.
				// The cast throws if a non-null ExtensionData holds some other type.
				DownMixCoefficient.CoefficientEntry ceTargetEntry = downMixCoef.GetCoefficientEntry((byte)(clipInfo.VideoStreamNum + clipStreamIdx));

				if(null != ceTargetEntry)
				{
					bool isClear = false;
					retc = RemoveDownMixingSettingFromClip(ref clipInfo, ceTargetEntry, ref isClear);
					if(retc.Code != AuthAppResultCode.Success)
					{
						return retc;
					}
				}
			}

			// Videoストリームの削除の時は、削除後の繰り上がりに対する処理を実施
			if(ClipStreamType.Video == clipStreamInfo.ClipStreamType)
			{
				// 全ストリームのOffsetFromVideo を 0  に変更する
				for(int sti = (int)ClipStreamType.PrimaryAudio; sti <= (int)ClipStreamType.IG; sti++)
				{
					// When a video stream is removed, every stream from PrimaryAudio through IG,
					// in enum order, with a non-zero OffsetFromVideo is reset to 0. Types whose
					// array is null are skipped. After that, the down-mix references are refreshed
					// from index 0.
					ArrayList streamArray = clipInfo.GetClipStreamInfoArrayByStreamType((ClipStreamType)sti);
					if(null != streamArray)
					{
						foreach(ClipStreamInfo csInfo in streamArray)
						{
							if(0 != csInfo.TimeInf.OffsetFromVideo)
							{
								csInfo.SetOffsetFromVideo(0);
							}
						}
					}
				}

				// DownMixing係数の要領調整
				retc = RefreshDownMixingRefToStreamIndex(clipInfo, 0, false);
				if(retc.Code != AuthAppResultCode.Success)
				{
					LogCtrl.OutPut(
						LogWindowType.Result,
						LogType.Error,
						ErrMsg.ErrStr_ApplicationError
					);
					return retc;
				}
			}
			else if(ClipStreamType.PrimaryAudio == clipStreamInfo.ClipStreamType)
			{
				// DownMixing係数の要領調整
				retc = RefreshDownMixingRefToStreamIndex(clipInfo, (clipInfo.VideoStreamNum + clipStreamIdx), false);
				// The refresh above starts at the removed audio stream's combined index,
				// VideoStreamNum plus clipStreamIdx, which is the same key used for the DTS
				// lookup.
				if(retc.Code != AuthAppResultCode.Success)
				{
					LogCtrl.OutPut(
						LogWindowType.Result,
						LogType.Error,
						ErrMsg.ErrStr_ApplicationError
					);
					return retc;
				}
			}

			retc.Code = AuthAppResultCode.Success;
			return retc;
		}


		/// <summary>
		/// 資源の更新を伝って、
		/// 削除系
		/// 親オブジェクトの時間情報処理をします。
		/// </summary>
		AuthAppResult AssetProc_UpdateObjTimeWithRemovingChildGraphicStream(AbstractAsset updatedStreamAsset, ref ArrayList updateBcInfoList)
		{
			// retc starts as Error, so each early return here reports Error unless it passes on a
			// callee's own result.
			AuthAppResult retc = new AuthAppResult(AuthAppResultCode.Error);

			// Only PG, IG and TextST stream assets are accepted here, and any other type
			// is rejected as an error.
			if(ObjectType.PG != updatedStreamAsset.ObjectType
			&& ObjectType.IG != updatedStreamAsset.ObjectType
			&& ObjectType.TextST != updatedStreamAsset.ObjectType
				)
			{
				LogCtrl.OutPut(
					LogWindowType.Result,
					LogType.Error,
					ErrMsg.ErrStr_ApplicationError
				);
				return retc;
			}

			// DB上の更新されていた方のパラメータを取得
			AbstractAsset dbStreamAsset = (AbstractAsset)m_pmng.GetAsset(updatedStreamAsset.ID, updatedStreamAsset.ObjectType);
			// The stored copy is fetched by ID and type before anything changes. It is later given
			// to the check routine alongside the updated asset.
			if(null == dbStreamAsset)
			{
				LogCtrl.OutPut(
					LogWindowType.Result,
					LogType.Error,
					ErrMsg.ErrStr_ApplicationError
				);
				return retc;
			}

			// プレイリスト更新情報リストの事前クリア
			ClearPlayListUpdateInfo();

			// 参照するClipInfo（のデータベース上のデータ）を取得する
			ArrayList clipInfoArray = m_pmng.GetClipInfoByReferenceId(updatedStreamAsset.ID);
			// An asset that no clip references is an error, not a no-op.
			if(null == clipInfoArray || 0 == clipInfoArray.Count)
			{
				LogCtrl.OutPut(
					LogWindowType.Result,
					LogType.Error,
					ErrMsg.ErrStr_ApplicationError
				);
				return retc;
			}

			ClipStreamType targetType = ClipInfo.GetStreamType(updatedStreamAsset.ObjectType, false);
			// Num from GetStreamType means the object type maps to no clip stream type.
			if(ClipStreamType.Num == targetType)
			{
				LogCtrl.OutPut(
					LogWindowType.Result,
					LogType.Error,
					ErrMsg.ErrStr_ApplicationError
				);
				return retc;
			}

			// The new duration is computed once from the updated asset and reused for every clip
			// that holds the stream.
			ulong newStreamDuration = ClipStreamLib.GetStreamDuration((IAssetObject)updatedStreamAsset);

			for(int i = 0; i < clipInfoArray.Count; i++)
			{
				// updatePlayListList starts as null for each clip. The time update may fill it
				// with playlists that are written for that clip only.
				ArrayList updatePlayListList = null;

				ClipInfo clipInfo = (ClipInfo)clipInfoArray[i];

				// clipStreamInfoの取得
				if(null != clipInfo.GetClipStreamInfo(targetType, updatedStreamAsset.ID))
				{
					// A failed check returns Error at once, leaving clips written by earlier
					// iterations in the database.
					if(!StreamCheckRoutine.CanUpdateObjTimeWithUpdatingAsset(clipInfo, targetType, updatedStreamAsset, dbStreamAsset, m_pmng))
					{
						retc.Code = AuthAppResultCode.Error;
						return retc;
					}

					retc = AssetProc_UpdateObjTimeWithUpdatingAsset(clipInfo, targetType, updatedStreamAsset.ID, 0, newStreamDuration, ref updatePlayListList);
					if(retc.Code != AuthAppResultCode.Success)
					{
						return retc;
					}
				}

				// 更新対象Asset情報に追加（DB更新無し）
				if(0 == i)
				{
					// The asset itself is added to the update list once, on the first clip,
					// whether or not that clip holds the stream.
					SetReplaceBcList(updatedStreamAsset, updateBcInfoList);
				}

				// DB反映
				retc = DBUpdate_ClipInfo(clipInfo, false);	// Rollback無し
				// Every referencing clip is written back, including one in which the stream lookup
				// above found nothing.
				if(retc.Code != AuthAppResultCode.Success)
				{
					LogCtrl.OutPut(
						LogWindowType.Result,
						LogType.Error,
						ErrMsg.ErrStr_ApplicationError
					);
					return retc;
				}

				if(null != updatePlayListList && 0 != updatePlayListList.Count)
				{
					foreach(PlayList pl in updatePlayListList)
					{
						retc = DBUpdate_PlayList(pl, false);	// Rollback無し
						if(retc.Code != AuthAppResultCode.Success)
						{
							LogCtrl.OutPut(
								LogWindowType.Result,
								LogType.Error,
								ErrMsg.ErrStr_ApplicationError
							);
							return retc;
						}
					}
				}
			}

			retc.Code = AuthAppResultCode.Success;
			return retc;
		}


		#endregion

		#region PlayList系処理
		/// <summary>
		/// PlayList単体のremoveに対する処理を記述します。
		/// （PlayList削除の処理）
		/// 関連するPlayItem、StreamExplorer内のClipInfo、シナリオとの整合を取る
		/// 参照のないPlayItem、ClipInfoは、削除不可に登録があるときは、登録し、問題がない時は削除を実施
		/// 参照の残るリストは、ミュートーブルなオブジェクト情報として、updateBCリストに追加し処理を終える
		/// </summary>
		/// <param name="playListList">削除対象の一覧</param>
		AuthAppResult AssetProc_RemovePlayList(ArrayList playListList, ref ArrayList removeAssetBcInfoList)
		{
			// 戻り値の初期化
			AuthAppResult retc = new AuthAppResult(AuthAppResultCode.Success);


			// Each playlist's dependents are removed first: PlayItems with their clip links,
			// SubPaths with their SubPlayItems, marks, and any PiP metadata. Only then is the
			// playlist itself queued for removal, processed, and its MPLS file deleted. An empty
			// list returns Success.
			for(int plIdx = 0; plIdx < playListList.Count; plIdx++)
			{
				PlayList pl = (PlayList)playListList[plIdx];

				// まず、関連するオブジェクトを削除する。
				// PlayItem系
				for(int i = 0; i < pl.Number_of_PlayItems; i++)
				{
					PlayItem playItem = pl.GetPlayItemByIdx(i);
					if(null == playItem)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_ApplicationError
							);
						retc.Code = AuthAppResultCode.Error;
						return retc;
					}

					// The clip link of each PlayItem is released before the PlayItem is removed
					// from the project manager.
					retc = RemoveClipInfoFromPlayItem(playItem, 0);	// インデックスは固定値0
					if(retc.Code != AuthAppResultCode.Success)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_ApplicationError
							);
						return retc;
					}

					retc = m_pmng.RemovePlayItem(playItem);
					if(retc.Code != AuthAppResultCode.Success)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_ApplicationError
							);
						return retc;
					}
				}

				// SubPath系
				for(int i = 0; i < pl.Number_of_SubPaths; i++)
				{
					SubPath subPath = pl.GetSubPathByIdx(i);

					if(null == subPath)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_ApplicationError
							);
						retc.Code = AuthAppResultCode.Error;
						return retc;
					}

					// SubPlayItem系
					for(int j = 0; j < subPath.Number_of_SubPlayItems; j++)
					{
						SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(j);
						if(null == subPlayItem)
						{
							LogCtrl.OutPut(
								LogWindowType.Result,
								LogType.Error,
								ErrMsg.ErrStr_ApplicationError
								);
							retc.Code = AuthAppResultCode.Error;
							return retc;
						}

						// Each SubPlayItem is passed along with its position j within its SubPath.
						retc = RemoveClipInfoFromSubPlayItem(pl, subPlayItem, j);
						if(retc.Code != AuthAppResultCode.Success)
						{
							LogCtrl.OutPut(
								LogWindowType.Result,
								LogType.Error,
								ErrMsg.ErrStr_ApplicationError
								);
							return retc;
						}
					}

					retc = m_pmng.RemoveSubPath(subPath);
					if(retc.Code != AuthAppResultCode.Success)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_ApplicationError
							);
						return retc;
					}
				}

				// PlayListMark系
				for(int i = 0; i < pl.Number_of_PlayList_marks; i++)
				{
					// Here every mark from index 0 upward is removed, whereas the PlayItem removal
					// skips mark 0 when it adjusts references.
					PlayList.PlayListMarkData plMarkData = pl.GetPlayListMarkDataByIdx(i);
					if(null == plMarkData)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_ApplicationError
							);
						retc.Code = AuthAppResultCode.Error;
						return retc;
					}

					retc = m_pmng.RemovePLMark(plMarkData);
					if(retc.Code != AuthAppResultCode.Success)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_ApplicationError
							);
						return retc;
					}
				}

				// PiPMetadata、存在チェックして削除
				PipMetadata pipMetaData = (PipMetadata)pl.ExtensionData;
				// ExtensionData is cast to PipMetadata. A null value means the playlist has no PiP
				// data.
				if(null != pipMetaData)
				{
					retc = m_pmng.RemovePipMetadata(pipMetaData);
					if(retc.Code != AuthAppResultCode.Success)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_ApplicationError
							);
						return retc;
					}
				}


				// 最後に、プレイリストの情報を処理、アセット側を更新対象に追加して終わる。

				// 削除対象資源情報に追加
				SetRemoveBcList(pl, removeAssetBcInfoList);


				// PlayList削除に伴う処理
				retc = RemovePlayListProc(pl);
				// The playlist is added to the removal list before RemovePlayListProc runs, so it
				// stays listed even if that step fails and the method returns.
				if(retc.Code != AuthAppResultCode.Success)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return retc;
				}


				// 実MPLSの削除
				retc = BDFile_RemoveMPLSFile(pl);
				// Failing to delete the MPLS file only logs a dedicated message and does not stop
				// the loop. retc keeps that failure code, so it is returned only if this was the
				// last playlist processed.
				if(retc.Code != AuthAppResultCode.Success)
				{
					LogCtrl.OutPut(
						LogWindowType.Result,
						LogType.Error,
						ErrMsg.ErrStr_FailedRemoveMPLSFile
						);
				}
			}

			return retc;
		}


		/// <summary>
		/// PlayItem単体のremoveに対する処理を記述します。
		/// （PlayItem削除の処理）
		/// </summary>
		/// <param name="playListList">削除対象が属するplayListの一覧</param>
		/// <param name="playItemIdxListList">削除対象のインデックス一覧</param>
		AuthAppResult AssetProc_RemovePlayItem(ArrayList playListList, ArrayList playItemIdxListList, ref ArrayList removeAssetBcInfoList)
		{
			// 戻り値の初期化
			AuthAppResult retc = new AuthAppResult(AuthAppResultCode.Success);

			// playListList and playItemIdxListList are parallel: entry n of the second is the list
			// of PlayItem indices to remove from playlist n. Unequal counts are an error.
			if(playListList.Count != playItemIdxListList.Count)
			{
				LogCtrl.OutPut(
					LogWindowType.Result,
					LogType.Error,
					ErrMsg.ErrStr_ApplicationError
				);
				retc.Code = AuthAppResultCode.Error;
				return retc;
			}

			// プレイリスト更新情報リストの事前クリア
			ClearPlayListUpdateInfo();


			// Seamless確認用のリストを作成 
			// StreamEditorでSeamless接続確認するのは、playItemの要素のみ
			ArrayList seamlessCheckPlayItemIDListList = new ArrayList();

			// 削除の本処理
			int removePlayItemToStreamEditorCount = removeAssetBcInfoList.Count;
			// The length of removeAssetBcInfoList is recorded first. Growth after the loop shows
			// whether any PlayItem was actually removed.
			for(int plIdx = 0; plIdx < playListList.Count; plIdx++)
			{
				PlayList pl = (PlayList)playListList[plIdx];

				// 更新されるPlayListUpdateInfoの取得
				PlayListUpdateInfo plInf = GetPlayListUpdateInfo(pl.ID);

				// インデックスリストの逆順アクセス
				ArrayList removeIdxList = (ArrayList)playItemIdxListList[plIdx];

				// SeamlessConnection確認用のPlayItemIDリスト作成
				ArrayList sciplayItemIDList = new ArrayList();
				// The seamless-check IDs are gathered before any removal, so the indices still
				// refer to the playlist as it was.
				retc = GetPlayItemIDListForSeamlessConnectionCheck(pl, removeIdxList, ref sciplayItemIDList);
				if(retc.Code != AuthAppResultCode.Success)
				{
					return retc;
				}
				seamlessCheckPlayItemIDListList.Add(sciplayItemIDList);

				// Indices are taken from the end of the list. For an ascending list, removing the
				// highest index first leaves the lower ones naming the same PlayItems, since each
				// removal moves only later items down by one, as the mark adjustment below
				// reflects.
				for(int itemIdx = removeIdxList.Count - 1; 0 <= itemIdx; itemIdx--)
				{
					// For each index the steps run in this order: update PiP and SubPath
					// references, remove the PlayItem from the playlist and from the project
					// manager, remove and re-point marks, release the clip link, and queue the
					// PlayItem. The reference updates come first, while the index still names the
					// item being removed.
					int removePlayItemIndex = (int)removeIdxList[itemIdx];

					// まず、関連するオブジェクトを削除する。　-> playItem
					PlayItem playItem = pl.GetPlayItemByIdx(removePlayItemIndex);


					// プレイリスト系処理
					// PiPRefの更新（単なるflagの書き換えは除く）
					retc = RemovePiPRefToPlayItem(ref pl, playItem);
					if(retc.Code != AuthAppResultCode.Success)
					{
						return retc;
					}


					// SubPlayItemRefの更新
					retc = UpdateSubPathSyncPlayItemID(pl, removePlayItemIndex, EditType.RemovePlayItemFromPlayList);
					if(retc.Code != AuthAppResultCode.Success)
					{
						return retc;
					}

					// PlayItemの削除
					retc = pl.RemovePlayItemByID(playItem.ID);
					if(retc.Code != AuthAppResultCode.Success)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_ApplicationError
							);
						return retc;
					}

					retc = m_pmng.RemovePlayItem(playItem);
					if(retc.Code != AuthAppResultCode.Success)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_ApplicationError
							);
						return retc;
					}


					// PlayListMarkの削除
					retc = RemovePlayListMarkFromPlayItem(pl, removePlayItemIndex);
					if(retc.Code != AuthAppResultCode.Success)
					{
						return retc;
					}

					// PlayListMarkの参照先PlayItemインデックスを再調整
					for(int markIdx = 1; markIdx < pl.Number_of_PlayList_marks; markIdx++)	// 0番目は不使用情報
					{
						PlayList.PlayListMarkData markData = pl.GetPlayListMarkDataByIdx(markIdx);
						if(null == markData)
						{
							LogCtrl.OutPut(
								LogWindowType.Result,
								LogType.Error,
								ErrMsg.ErrStr_ApplicationError
								);
							retc.Code = AuthAppResultCode.Error;
							return retc;
						}

						// 削除対象の要素のindexよりも後の場合は、調整する。
						if(removePlayItemIndex <= markData.Ref_to_PlayItem_id)
						{
							// Any mark at or after the removed index moves down by one, and its
							// mark index is recorded in plInf. For example, removing index 2 turns
							// a mark on PlayItem 3 into 2 and leaves a mark on PlayItem 1
							// unchanged.
							markData.Ref_to_PlayItem_id--;
							plInf.AddPlayListMarkIdx(markIdx);
						}
					}

					// StreamExplorerのClipInfoの整合をする
					retc = RemoveClipInfoFromPlayItem(playItem, 0);		// インデックスは固定値0
					if(retc.Code != AuthAppResultCode.Success)
					{
						return retc;
					}

					// 削除対象資源情報に追加
					SetRemoveBcList(playItem, removeAssetBcInfoList);
				}
			}


			if(playListList.Count != seamlessCheckPlayItemIDListList.Count)
			{
				LogCtrl.OutPut(
					LogWindowType.Result,
					LogType.Error,
					ErrMsg.ErrStr_ApplicationError
				);
				retc.Code = AuthAppResultCode.Error;
				return retc;
			}

			// The playlists are written and checked only when at least one PlayItem was queued for
			// removal. Each playlist is written before its seamless check, and a failed check
			// returns Error without undoing that write.
			if(removePlayItemToStreamEditorCount < removeAssetBcInfoList.Count)
			{
				for(int plIdx = 0; plIdx < playListList.Count; plIdx++)
				{
					PlayList pl = (PlayList)playListList[plIdx];

					retc = DBUpdate_PlayList(pl, false);	// Rollback無し
					if(retc.Code != AuthAppResultCode.Success)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_ApplicationError
							);
						return retc;
					}

					ArrayList sciplayItemIDList = (ArrayList)seamlessCheckPlayItemIDListList[plIdx];
					if(false == StreamCheckRoutine.CheckSeamlessConnectionForRemovePlayItem(pl, sciplayItemIDList, m_pmng))
					{
						retc.Code = AuthAppResultCode.Error;
						return retc;
					}
				}
			}


			return retc;
		}


		/// <summary>
		/// 削除対象リストから、SeamlessConnection確認で必要なPlayItemIDのリストを作成します。
		/// </summary>
		/// <param name="playList">対象PlayList</param>
		/// <param name="removePlayItemIdxList">削除対象リスト</param>
		/// <param name="playItemIdList">確認するPlayItemIDリスト</param>
		/// <returns>処理結果</returns>
		AuthAppResult GetPlayItemIDListForSeamlessConnectionCheck(PlayList playList, ArrayList removePlayItemIdxList, ref ArrayList playItemIdList)
		{
			// 戻り値の初期化
			AuthAppResult retc = new AuthAppResult(AuthAppResultCode.Success);

			// For each removal index, the ID of the following PlayItem is collected when the
			// removal creates a new join. That happens when the index is above 0, the next index
			// is not also being removed, and the index is not the last one. For example, with five
			// PlayItems and indices 1 and 2, index 1 adds nothing because 2 is also removed, and
			// index 2 adds the ID of PlayItem 3. Index 0 never adds anything.
			for(int i = 0; i < removePlayItemIdxList.Count; i++)
			{
				int playItemIdx = (int)removePlayItemIdxList[i];
				// 最後の要素の場合は終了
				if(playItemIdx == playList.Number_of_PlayItems - 1)
				{
					// Reaching the last PlayItem ends the scan, so any entries after it in the
					// list are not looked at.
					break;
				}

				// 先頭・接続必要のあるFrom
				// また、直後の要素が削除対象の場合はチェック不要 -> この場合は、先頭のチェックだけで十分
				if(0 < playItemIdx && false == removePlayItemIdxList.Contains(playItemIdx + 1))
				{
					PlayItem pi = playList.GetPlayItemByIdx(playItemIdx + 1);
					if(null == pi)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_ApplicationError
							);
						// A missing next PlayItem sets Error and stops the scan, returning the IDs
						// gathered so far.
						retc.Code = AuthAppResultCode.Error;
						break;
					}

					playItemIdList.Add(pi.ID);
				}
			}

			return retc;
		}


        #endregion


	}

}
