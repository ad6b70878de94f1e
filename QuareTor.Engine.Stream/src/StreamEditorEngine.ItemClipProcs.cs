/*
 * Attaches clips to and detaches them from play items (main clip or angle) and sub play items, and
 * recalculates times for clips and play list marks. The add methods register the clip reference in
 * the ClipInfo and attach the clip. They then add each selected stream through the per-stream
 * loops, set in/out times and record the touched index in the play list's PlayListUpdateInfo; the
 * remove methods run the same steps in reverse. Every stream loop reads selIdxListList as seven
 * lists of stream indexes, one per ClipStreamType value 0 to 6. Most lookup failures log an
 * application error and return a result whose code is still Error.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.UI.Log;
using QuareTor.Resource;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Library;
using QuareTor.Library.BD;

namespace QuareTor.Engine.Stream
{
	/// <summary>
	/// StreamEditorEngine の アセット処理制御を定義します。
	/// </summary>
	public partial class StreamEditorEngine
	{
		/// <summary>
		/// 指定のクリップ情報を参照するPLmk情報群の時間の再計算を行います。
		/// </summary>
		/// <param name="clipInfo">更新するクリップ情報オブジェクト</param>
		/// <param name="clipStreamType">更新するクリップ情報オブジェクトのストリーム種別</param>
		/// <param name="streamAssetId">更新するクリップ情報オブジェクトのストリームアセットID</param>
		/// <param name="offset">アセット情報の Time Stamp Offset ( メルクマール 90kHz 単位)</param>
		/// <param name="duration">ストリームの時間の長さ (メルクマール 90kHz 単位)</param>
		/// <param name="updatedPlayListArray">更新されたプレイリストの格納配列</param>
		/// <returns>処理結果</returns>
		private AuthAppResult AssetProc_UpdateObjTimeWithUpdatingAsset(
			ClipInfo clipInfo,
			ClipStreamType clipStreamType,
			long streamAssetId,
			UInt64 offset,
			UInt64 duration,
			ref ArrayList updatedPlayListArray)
		{
			// The result starts as Error so each early return reports failure; only the end of the
			// method sets Success.
			AuthAppResult rslt = new AuthAppResult( AuthAppResultCode.Error );

			// Because the array is passed by ref, a null argument is replaced here and the caller
			// receives the new list filled by the steps below.
			if ( updatedPlayListArray == null )
			{
				updatedPlayListArray = new ArrayList();
			}

			// The stream is looked up by type and asset ID; if none matches, the method returns
			// Error without logging and nothing is changed.
			ClipStreamInfo csInf = clipInfo.GetClipStreamInfo( clipStreamType, streamAssetId );
			if ( csInf == null )
			{
				return rslt;
			}
			// Only offset and duration are replaced; the stream's current OffsetFromVideo is
			// passed back unchanged.
			csInf.InitTimeInfo( offset, duration, csInf.TimeInf.OffsetFromVideo );

			// in/out 時刻等の初期化
			if ( clipInfo.IsUsed )
			{
				// Only a clip referenced by play items needs its new stream times pushed into
				// those play lists, and each play list changed there is collected in
				// updatedPlayListArray.
				rslt = this.ReflectESTimeToAllRefPlayList( clipInfo, clipStreamType, ref updatedPlayListArray );
				if ( rslt.Code != AuthAppResultCode.Success )
				{
					return rslt;
				}
			}

			// PLmk情報群の時間処理
			if ( clipInfo.IsUsed && clipStreamType == ClipStreamType.Video )
			{
				// The I-picture check on play list marks is done only for video streams of a used
				// clip, once per play item reference held by the clip.
				foreach ( ClipInfo.RefPlayItemInfo playItemRef in clipInfo.AllPlayItemRefs )
				{
					GetPlayListUpdateInfo( playItemRef.PlayListID );

					// マルチアングル対象外の場合は
					// PlayItemRef を参照する PlayItem 情報群の再計算を行います。
					PlayList playListRef;
					PlayItem playItemRef_;
					// Only references with AngleID 0 (the main clip) are checked; angle references
					// are passed over.
					if ( playItemRef.AngleID == 0 )
					{
						// The copy already in updatedPlayListArray is preferred, so the marks are
						// checked against the play list that was just updated; the manager lookup
						// is the fallback.
						playListRef = GetPlayListInArray( playItemRef.PlayListID, updatedPlayListArray );
						if ( playListRef == null )
						{
							playListRef = GetPlayListProc( playItemRef.PlayListID );
							if ( playListRef == null )
							{
								// A missing play list stops the whole method with Error; a missing
								// play item below only skips that reference.
								LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
								return rslt;
							}
						}

						playItemRef_ = playListRef.GetPlayItemByID( playItemRef.PlayItemID );
						if ( playItemRef_ == null )
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
							continue;
						}
						// Marks point at play items by index in the play list, not by ID, so the
						// index is needed for the comparison below.
						int playItemIdx = playListRef.GetPlayItemIndex(playItemRef.PlayItemID);

						// The cast requires the clip's video stream asset to be a VideoAsset; only
						// movie video gets the mark check.
						VideoAsset videoAsset = (VideoAsset)clipInfo.VideoStream.StreamAsset;
						if ( videoAsset.VideoType == VideoType.VideoType_Movie )
						{
							// Marks are walked from last to index 1; mark 0 is never examined
							// because the loop stops at 0. With 5 marks the indexes 4, 3, 2, 1 are
							// visited.
							for ( int playlistmarkidx = (int)(playListRef.Number_of_PlayList_marks) - 1; playlistmarkidx > 0; playlistmarkidx-- )
							{
								PlayList.PlayListMarkData playlistmarkdata = playListRef.GetPlayListMarkDataByIdx(playlistmarkidx);
								// The walk relies on marks being ordered by play item index: marks
								// for this play item are checked, and the first mark that refers
								// to an earlier play item ends the walk.
								if (playlistmarkdata.Ref_to_PlayItem_id == playItemIdx)
								{
									// A null result from the I-picture check ends the method with
									// Error; the stream times set above stay as they are.
									ConvertTime errMarkTime = StreamCheckRoutine.CheckPLMarkIsIPicture(playlistmarkdata,playlistmarkdata.Mark_time_stamp, m_pmng);
									if (errMarkTime == null)
									{
										return rslt;
									}
								}
								else if (playlistmarkdata.Ref_to_PlayItem_id < playItemIdx)
								{
									break;
								}
							}
						}
					}
				}
			}

			// Reached only when no check failed, including the case where the clip is unused and
			// only the stream times were reset.
			rslt.Code = AuthAppResultCode.Success;

			return rslt;
		}

		/// <summary>
		/// プレイアイテムにクリップを追加する処理を行います。
		/// </summary>
		/// <param name="playList">プレイリストインスタンス</param>
		/// <param name="playItemID">追加するプレイアイテムのID</param>
		/// <param name="angleIdx">追加するアングルのインデックス (0 始まり)</param>
		/// <param name="clipInfo">追加するクリップ情報</param>
		/// <param name="selIdxListList">StreamType 毎の選択インデックスリスト配列</param>
		/// <returns>処理結果</returns>
		private AuthAppResult AssetProc_AddClipToPlayItem(
			PlayList playList,
			long playItemID,
			int angleIdx,
			ClipInfo clipInfo,
			ArrayList selIdxListList )
		{
			// Starts as Error; from the stream step onward the result of each called step is
			// returned as is.
			AuthAppResult rslt = new AuthAppResult( AuthAppResultCode.Error );

			// プレイリスト更新情報取得
			PlayListUpdateInfo playListUpdInf = this.GetPlayListUpdateInfo( playList.ID );


			// プレイアイテム取得 (参照の redundant を避けるためインスタンスを取得します)
			int tgtPlayItemIdx = playList.GetPlayItemIndex( playItemID );
			// The index is kept because it serves the neighbour checks below and the update record
			// at the end.
			PlayItem tgtPlayItem = playList.GetPlayItemByIdx( tgtPlayItemIdx );
			// The reference is stored as parent ID, play item ID and angle index, the same triple
			// that the remove path passes to RemovePlayItemRef.
			clipInfo.AddPlayItemRef( tgtPlayItem.ParentObjectID, tgtPlayItem.ID, angleIdx );

			// プレイアイテムの Angle 処理
			if ( angleIdx == 0 )
			{
				// Main Clip 追加時
				tgtPlayItem.AddClip( clipInfo.ID );
			}
			else
			{
				// Angle Clip 追加時
				if ( tgtPlayItem.AddAngle( 0, clipInfo.ID ).Code != AuthAppResultCode.Success )
				{
					// When AddAngle fails, nothing else is attached, but the reference registered
					// above stays in the ClipInfo.
					LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
					return rslt;
				}
				// Adding any angle clip turns the play item into a multi-angle item.
				if ( tgtPlayItem.Is_multi_angle == false )
				{
					tgtPlayItem.Is_multi_angle = true;
				}

				// With seamless angle change on, the different-audio setting is recalculated with
				// the new clip taken into account.
				if ( tgtPlayItem.Is_seamless_angle_change )
				{
					if ( SetIsDifferentAudios( tgtPlayItem, clipInfo ).Code != AuthAppResultCode.Success )
					{
						return rslt;
					}
				}

				// angleIdx 0 is the main clip, so angles use slot angleIdx - 1; angleIdx 2 goes
				// into angle slot 1.
				int alePlayItemidx = (int)(angleIdx) - 1;
				if ( tgtPlayItem.GetAngle( alePlayItemidx ) == null )
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
					return rslt;
				}
				tgtPlayItem.GetAngle( alePlayItemidx ).AddClip( clipInfo.ID );

				// MultiAngle 不整合評価
				bool existError = false;
				// Both neighbours are checked for a consistent multi-angle structure, each passed
				// as (later item, earlier item); a neighbour is checked only when one comes back.
				PlayItem preTgtPlayItem = playList.GetPlayItemByIdx( tgtPlayItemIdx - 1 );
				if ( preTgtPlayItem != null )
				{
					if ( ClipStreamLib.CheckConnectionMultiAngleStructure( tgtPlayItem, preTgtPlayItem, playList ).IsResultSuccess == false )
					{
						existError = true;
					}
				}

				PlayItem sufTgtPlayItem = playList.GetPlayItemByIdx( tgtPlayItemIdx + 1 );
				if ( sufTgtPlayItem != null )
				{
					if ( ClipStreamLib.CheckConnectionMultiAngleStructure( sufTgtPlayItem, tgtPlayItem, playList ).IsResultSuccess == false )
					{
						existError = true;
					}
				}

				// A structure mismatch only logs a warning; the angle stays added and processing
				// continues.
				if ( existError )
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_InvalidPreOrConnectionPlayItemIsNotMaltiAngle );
				}
			}

			// 現在選択しているストリームを PlayItem へ追加
			rslt = this.AssetProc_AddSelectedStreamToPlayItem(
				playList,
				tgtPlayItem,
				angleIdx,
				clipInfo,
				selIdxListList );
			// Streams are added only after the clip is attached, and the in/out times below are
			// set only after the streams are in place.
			if ( rslt.IsResultSuccess == false )
			{
				return rslt;
			}


			// An empty list is passed for SetPlayItemInOutTime to fill, and it is not read
			// afterwards.
			ArrayList tmpInfo = new ArrayList();
			rslt = SetPlayItemInOutTime( ref playList, ref tgtPlayItem, clipInfo, selIdxListList, tmpInfo );

			if ( rslt.IsResultSuccess == false )
			{
				return rslt;
			}

			// プレイリスト更新情報登録
			playListUpdInf.AddPlayItemIdx( tgtPlayItemIdx );

			// The result returned is the one from SetPlayItemInOutTime, so its code is whatever
			// that step reported when it did not fail.
			return rslt;
		}

		/// <summary>
		/// プレイアイテムに、選択したストリームを追加する処理を行います。
		/// </summary>
		/// <param name="playList">プレイリストインスタンス</param>
		/// <param name="playItem">プレイアイテムインスタンス</param>
		/// <param name="angleIdx">追加するアングルのインデックス</param>
		/// <param name="clipInfo">クリップ情報インスタンス</param>
		/// <param name="selIdxListList">StreamType 毎の選択インデックスリスト配列</param>
		/// <returns>処理結果</returns>
		private AuthAppResult AssetProc_AddSelectedStreamToPlayItem(
			PlayList playList,
			PlayItem playItem,
			int angleIdx,
			ClipInfo clipInfo,
			ArrayList selIdxListList )
		{
			// Starts as Success, so when nothing is selected or nothing matches, the result is
			// Success.
			AuthAppResult rslt = new AuthAppResult( AuthAppResultCode.Success );

			// Each index i is cast to ClipStreamType, so selIdxListList must hold at least seven
			// entries; a null or empty entry means no selection for that type.
			for ( int i = 0; i <= 6; i++ )
			{
				ArrayList selIdxList = (ArrayList)selIdxListList[i];
				if ( selIdxList == null || selIdxList.Count == 0 )
				{
					continue;
				}

				// 追加するストリームインスタンス取得
				ClipStreamType streamType = (ClipStreamType)i;
				ArrayList clipStreamList = clipInfo.GetClipStreamInfoArrayByStreamType( streamType );
				if ( clipStreamList == null || clipStreamList.Count == 0 )
				{
					continue;
				}

				// ストリーム単位で追加処理を行います
				for ( int j = 0; j < selIdxList.Count; j++ )
				{
					// A selected index at or past the number of streams of that type is skipped
					// without a message.
					int tgtStreamIdx = (int)(selIdxList[j]);
					if ( tgtStreamIdx >= clipStreamList.Count )
					{
						continue;
					}
					ClipStreamInfo csInf = (ClipStreamInfo)clipStreamList[tgtStreamIdx];
					rslt = this.AddClipStreamInfoToRefPlayItem( csInf, clipInfo, ref playList, playItem.ID, angleIdx );
					// Only an Error code stops the loop; any other code lets it continue, and the
					// last stream's result is returned.
					if( (int)(rslt.Code) == (int)(AuthAppResultCode.Error) )
					{
						return rslt;
					}
				} // End of for j;
			} // End of for i;

			return rslt;
		}

		/// <summary>
		/// プレイアイテムからクリップを削除する処理を行います。
		/// </summary>
		/// <param name="playList">プレイリストインスタンス</param>
		/// <param name="playItemID">削除するプレイアイテムのID</param>
		/// <param name="angleIdx">削除するアングルのインデックス (0 始まり)</param>
		/// <param name="clipInfo">削除するクリップ情報</param>
		/// <param name="selIdxListList">StreamType 毎の選択インデックスリスト配列</param>
		/// <param name="updateClipInfoList">更新されたクリップ情報のリスト</param>
		/// <returns>処理結果</returns>
		private AuthAppResult AssetProc_RemoveClipFromPlayItem(
			PlayList playList,
			long playItemID,
			int angleIdx,
			ClipInfo clipInfo,
			ArrayList selIdxListList,
			ref ArrayList updateClipInfoList )
		{
			// Starts as Error; only the end of the method sets Success.
			AuthAppResult rslt = new AuthAppResult( AuthAppResultCode.Error );


			// プレイリスト更新情報取得
			PlayListUpdateInfo playListUpdInf = this.GetPlayListUpdateInfo( playList.ID );


			// プレイアイテム取得 (参照の redundant を避けるためインスタンスを取得します)
			PlayItem playItem = playList.GetPlayItemByID( playItemID );
			// The play item is looked up by ID here; its index is looked up again at the end,
			// after marks may have been removed.
			if ( playItem == null )
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
				return rslt;
			}

			// In/out times for this angle are cleared before any stream or reference is removed.
			rslt = this.ClearPlayItemInOutTime( angleIdx, ref playList, ref playItem );
			if ( (int)(rslt.Code) == (int)(AuthAppResultCode.Error) )
			{
				return rslt;
			}

			// 現在選択しているストリームを PlayItem から削除
			rslt = this.AssetProc_RemoveSelectedStreamFromPlayItem(
				playList,
				playItemID,
				angleIdx,
				clipInfo,
				selIdxListList );
			// As elsewhere in this method, only an Error code aborts; other non-success codes
			// continue.
			if ( (int)(rslt.Code) == (int)(AuthAppResultCode.Error) )
			{
				return rslt;
			}

			// 参照情報を削除する前に 参照していた PlayItem 等の情報を保持
			clipInfo.RemovePlayItemRef( playItem.ParentObjectID, playItem.ID, angleIdx );


			// PlayItem 情報で保持している ParentJmpList 以外の情報を利用する
			// 全参照情報反映
			rslt = this.RefreshRefPlayItemInfoForAngleRemoved( playItem, angleIdx, ref updateClipInfoList );
			// Uses the play item state after the reference was removed to refresh the remaining
			// references, and adds the clips it changes to updateClipInfoList.
			if ( (int)(rslt.Code) == (int)(AuthAppResultCode.Error) )
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
				return rslt;
			}


			// プレイアイテムの Angle 処理
			if ( angleIdx == 0 )
			{
				// Main Clip の削除を伴う場合
				playItem.RemoveClip();

				// プレイリストマークを占有するプレイアイテムから
				// メインクリップを削除したとき、プレイリストマークにもつながりを
				// つけておくのはおかしいであろう。つながりを切る。
				ArrayList removedPlmList = new ArrayList();
				// RemoveClip leaves the play item in the list, so its index is still valid for
				// comparing with the marks' Ref_to_PlayItem_id.
				int playItemIdx = playList.GetPlayItemIndex( playItem.ID );

				// Walks marks from last to first, and here index 0 is included. With marks
				// [0:item0, 1:item1, 2:item1, 3:item2] and playItemIdx 1, mark 3 is passed over,
				// marks 2 and 1 are removed, and the walk stops at mark 0.
				for ( int i = playList.Number_of_PlayList_marks - 1; i >= 0; i-- )
				{
					PlayList.PlayListMarkData markData = playList.GetPlayListMarkDataByIdx( i );

					// The walk ends early at the first mark that refers to an earlier play item,
					// which requires marks to be ordered by play item index.
					if ( markData.Ref_to_PlayItem_id == playItemIdx )
					{
						// プレイリストマークを占有するプレイアイテムとwみなす
						if (i != 0)
						{
							// 削除対象が最初のプレイリストマークの場合はいじらない
							// playlist.RemovePlayListMarkByIdxでエラーコードが返却されるので
							// フロー制御はも１つ外側でおこなう

							rslt = playList.RemovePlayListMarkByIdx( i );
							if (rslt.Code != AuthAppResultCode.Success)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
								return rslt;
							}

							// A removed mark must also be taken out of the manager held in m_pmng;
							// a failure there returns after the play list has already dropped it.
							rslt = m_pmng.RemovePLMark( markData );
							if ( rslt.Code != AuthAppResultCode.Success )
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
								return rslt;
							}

							// Removed marks are collected so they can be listed in the log after
							// the walk.
							removedPlmList.Add( markData );
						}
						else
						{
							// Mark 0 is kept and its time stamp zeroed, and its index is recorded
							// so the play list update includes the change.
							markData.Mark_time_stamp = 0;
							playListUpdInf.AddPlayListMarkIdx( i );
						}
					}
					else if ( markData.Ref_to_PlayItem_id < playItemIdx )
					{
						// 参照を保持するならば逆順で見ていくので、早期に終了可能。
						break;
					}
				}
				// One warning is logged, followed by one line per removed mark showing its ID,
				// Name and ParentObjectID.
				if ( removedPlmList.Count > 0 )
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_RemovePlmkAuto_RefClipRemoved );
					foreach ( PlayList.PlayListMarkData data in removedPlmList )
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Normal, ErrMsg.ErrStr_RemovePlmkAuto_PlmkInfo, data.ID, data.Name, data.ParentObjectID );
					}
				}

			}
			else
			{
				// Angle Clip の削除を伴う場合
				playItem.RemoveAngle( angleIdx - 1 );
				// When the last angle is gone, multi-angle is switched off; seamless angle change
				// is switched off too, and the different-audio setting is recalculated without a
				// clip argument.
				if ( playItem.Number_of_angles == 0 )
				{
					playItem.Is_multi_angle = false;
					if ( playItem.Is_seamless_angle_change )
					{
						playItem.Is_seamless_angle_change = false;
						rslt = this.SetIsDifferentAudios( playItem );
						if ( rslt.Code != AuthAppResultCode.Success )
						{
							return rslt;
						}
					}
				}
			}

			// The index is looked up again by ID for the update record.
			int tgtPlayItemIdx = playList.GetPlayItemIndex( playItemID );

			// プレイリスト更新情報登録
			playListUpdInf.AddPlayItemIdx( tgtPlayItemIdx );

			// Overrides whatever code the last step left, so reaching this point always reports
			// Success.
			rslt.Code = AuthAppResultCode.Success;
			return rslt;
		}

		/// <summary>
		/// プレイアイテムから、選択したストリームを削除する処理を行います。
		/// </summary>
		/// <param name="playList">プレイリストインスタンス</param>
		/// <param name="playItemID">削除するプレイアイテムのID</param>
		/// <param name="angleIdx">削除するアングルのインデックス</param>
		/// <param name="clipInfo">クリップ情報インスタンス</param>
		/// <param name="selIdxListList">StreamType 毎の選択インデックスリスト配列</param>
		/// <returns>処理結果</returns>
		private AuthAppResult AssetProc_RemoveSelectedStreamFromPlayItem(
			PlayList playList,
			long playItemID,
			int angleIdx,
			ClipInfo clipInfo,
			ArrayList selIdxListList )
		{
			// Starts as Error and is set to Success only after both loops; unlike the add loops,
			// any code other than Success from a single stream removal stops here with Error.
			AuthAppResult rslt = new AuthAppResult( AuthAppResultCode.Error );

			for ( int i = 0; i <= 6; i++ )
			{
				ArrayList selIdxList = (ArrayList)selIdxListList[i];
				if ( selIdxList == null || selIdxList.Count == 0 )
				{
					continue;
				}

				// 削除するストリームインスタンス取得
				ClipStreamType streamType = (ClipStreamType)i;
				ArrayList clipStreamList = clipInfo.GetClipStreamInfoArrayByStreamType( streamType );
				if ( clipStreamList == null || clipStreamList.Count == 0 )
				{
					continue;
				}

				// ストリーム単位で削除処理を行います
				for ( int j = 0; j < selIdxList.Count; j++ )
				{
					int tgtStreamIdx = (int)(selIdxList[j]);
					if ( tgtStreamIdx >= clipStreamList.Count )
					{
						continue;
					}
					// Selected indexes past the stream count were skipped above; each remaining
					// stream is removed from the referencing play item for this angle.
					ClipStreamInfo csInf = (ClipStreamInfo)clipStreamList[tgtStreamIdx];

					// SetSelectSegment() 内の選択範囲内に幅が無いストリーム
					// 選択可能判定プロシージャで除外したストリームは NO Check
					if ( this.RemoveClipStreamInfoToRefPlayItem( csInf, ref playList, playItemID, angleIdx ).Code
						!= AuthAppResultCode.Success )
					{
						return rslt;
					}

				} // End of for j;

			} // End of for i;

			rslt.Code = AuthAppResultCode.Success;
			return rslt;
		}

		/// <summary>
		/// サブパスにクリップを追加する処理を行います。
		/// </summary>
		/// <param name="playList">プレイリストインスタンス</param>
		/// <param name="subPathID">追加するサブパスID</param>
		/// <param name="subPlayItemID">追加するサブプレイアイテムID</param>
		/// <param name="clipInfo">追加するクリップ情報</param>
		/// <param name="subPlayItemSyncInf">サブパスの情報</param>
		/// <param name="selIdxListList">StreamType 毎の選択インデックスリスト配列</param>
		/// <returns>処理結果</returns>
		private AuthAppResult AssetProc_AddClipToSubPlayItem(
			PlayList playList,
			long subPathID,
			long subPlayItemID,
			ClipInfo clipInfo,
			StreamCommon.SubPlayItemSyncInf subPlayItemSyncInf,
			ArrayList selIdxListList )
		{
			// Starts as Error; only the end of the method sets Success.
			AuthAppResult rslt = new AuthAppResult( AuthAppResultCode.Error );

			// プレイリスト更新情報取得
			PlayListUpdateInfo playListUpdInf = this.GetPlayListUpdateInfo( playList.ID );

			// サブプレイアイテム取得 (参照の redundant を避けるためインスタンスを取得します)
			SubPath tgtSubPath = playList.GetSubPathByID( subPathID );
			if ( tgtSubPath == null )
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
				return rslt;
			}

			SubPlayItem tgtSubPlayItem = tgtSubPath.GetSubPlayItemByID( subPlayItemID );
			if ( tgtSubPlayItem == null )
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
				return rslt;
			}

			// Without sync information, play item index 0 is used as the sync play item.
			int syncPlayItemIdx = 0;
			if ( subPlayItemSyncInf != null )
			{
				syncPlayItemIdx = subPlayItemSyncInf.SyncPlayItemIdx;
			}

			// 時刻を合わせたIN_TIMEととOUT_TIMEの計算に音声情報も含めたため
			// 追加後に時刻情報を再計算する必要がでてきた。どの時点で再計算するかは
			// 処理速度との兼ね合いで今後変更する可能性があるため、
			// 暫定的に再計算必要性評価とIN_TIMEとOUT_TIME計算を1つにまとめる。
			PlayItem syncPlayItem = playList.GetPlayItemByIdx( syncPlayItemIdx );
			// The sync play item must exist even when no sync is set, because
			// SetSubPlayItemInOutTime below takes it as an argument.
			if ( syncPlayItem == null )
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
				return rslt;
			}

			// クリップ設定
			if ( !tgtSubPlayItem.HasClip )
			{
				// メインクリップ情報登録
				clipInfo.AddSubPlayItemRef( playList.ID, tgtSubPath.ID, tgtSubPlayItem.ID );
				// A sub play item without a clip receives this clip as its main clip.
				tgtSubPlayItem.AddClip( clipInfo.ID );

				// 同期プレイアイテム設定
				if ( StreamLimitInfo.IsPermitedOfSyncToPlayItem( tgtSubPath.SubPathType ) )
				{
					// Sync fields are set only when the sub path type permits sync to a play item
					// and sync information was given.
					if ( subPlayItemSyncInf != null )
					{
						// Sync_PlayItem_id stores the play item index cast to ushort, and the
						// remove path reads it back as an index.
						tgtSubPlayItem.Sync_PlayItem_id = (ushort)(subPlayItemSyncInf.SyncPlayItemIdx);
						// The sync play item's clip must exist and have a video stream, and the
						// play item must have video entry 0 in its STN table; otherwise the method
						// returns Error with the clip already attached.
						ClipInfo syncPIClipINf = (ClipInfo)m_pmng.GetClipInfo( syncPlayItem.ClipInfoID );
						if ( ( syncPIClipINf == null )
							|| ( syncPIClipINf.HasVideoStream == false ) )
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
							return rslt;
						}
						if ( syncPlayItem.GetVideoStreamFromSTN_table(0) == null )
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
							return rslt;
						}
						tgtSubPlayItem.Sync_start_PTS_of_PlayItem = subPlayItemSyncInf.OffsetFromSyncfPlayItem;
					}
				}
			}
			else // サブプレイアイテムにクリップ情報が存在している場合
			{
				// An existing main clip stays in place, and the new clip goes into the multi clip
				// entries.
				clipInfo.AddSubPlayItemRef( playList.ID, tgtSubPath.ID, tgtSubPlayItem.ID );
				byte clipEntryIdx = 0; // 常に Main に追加
				if ( tgtSubPlayItem.AddMultiClipEntry( clipEntryIdx, clipInfo.ID ).Code
					!= AuthAppResultCode.Success )
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
					return rslt;
				}

				// The multi-clip flag is set once the first extra entry is added.
				if ( tgtSubPlayItem.IsMultiClipEntries == false )
				{
					tgtSubPlayItem.IsMultiClipEntries = true;
				}

			}

			// 現在選択しているストリームを SubPlayItem へ追加
			if ( this.SetSubPlayItemInOutTime(playList, syncPlayItem, tgtSubPath, clipInfo, ref tgtSubPlayItem, selIdxListList ).Code
				!= AuthAppResultCode.Success )
			{
				return rslt;
			}

			// Here in/out times are set before the streams are added, which is the reverse of the
			// order used for play items.
			if ( this.AssetProc_AddSelectedStreamToSubPlayItem(
				playList,
				tgtSubPath,
				tgtSubPlayItem,
				clipInfo,
				selIdxListList ).Code != AuthAppResultCode.Success )
			{
				return rslt;
			}

			// The sub path and sub play item indexes are recorded so the play list update covers
			// this sub play item.
			int subPathIdx = playList.GetSubPathIndex( subPathID );
			int subPlayItemIdx = tgtSubPath.GetSubPlayItemIdxByID( subPlayItemID );
			playListUpdInf.AddSubPlayItemIdx( subPathIdx, subPlayItemIdx );

			rslt.Code = AuthAppResultCode.Success;
			return rslt;
		}

		/// <summary>
		/// サブプレイアイテムに、選択したストリームを追加する処理を行います。
		/// </summary>
		/// <param name="playList">プレイリストインスタンス</param>
		/// <param name="subPath">サブパスインスタンス</param>
		/// <param name="subPlayItem">サブプレイインスタンス</param>
		/// <param name="clipInfo">クリップ情報インスタンス</param>
		/// <param name="selIdxListList">アセット種別ごとの選択インデックスリスト配列</param>
		/// <returns>処理結果</returns>
		private AuthAppResult AssetProc_AddSelectedStreamToSubPlayItem(
			PlayList playList,
			SubPath subPath,
			SubPlayItem subPlayItem,
			ClipInfo clipInfo,
			ArrayList selIdxListList )
		{
			// ここでの Check を行わない理由
			// コールを行う元で処理しているため
			AuthAppResult rslt = new AuthAppResult( AuthAppResultCode.Success );

			// Starts as Success; as in the play item version, a selected index past the stream
			// count is skipped, and only an Error code stops the loop.
			for ( int i = 0; i <= 6; i++ )
			{
				ArrayList selIdxList = (ArrayList)selIdxListList[i];
				if ( selIdxList == null || selIdxList.Count == 0 )
				{
					continue;
				}

				// 追加するストリームインスタンス取得
				ClipStreamType streamType = (ClipStreamType)i;
				ArrayList clipStreamList = clipInfo.GetClipStreamInfoArrayByStreamType( streamType );
				if ( clipStreamList == null || clipStreamList.Count == 0 )
				{
					continue;
				}

				// ストリーム単位で追加処理を行います
				for ( int j = 0; j < selIdxList.Count; j++ )
				{
					int tgtStreamIdx = (int)(selIdxList[j]);
					if ( tgtStreamIdx >= clipStreamList.Count )
					{
						continue;
					}
					ClipStreamInfo csInf = (ClipStreamInfo)clipStreamList[tgtStreamIdx];

					rslt = this.AddClipStreamInfoToRefSubPlayItem( csInf, clipInfo, ref playList, subPath.ID, subPlayItem.ID );
					if ( (int)(rslt.Code) == (int)(AuthAppResultCode.Error) )
					{
						return rslt;
					}
				} // End of for j;
			} // End of for i;

			return rslt;
		}

		/// <summary>
		/// サブプレイアイテムからクリップを削除する処理を行います。
		/// </summary>
		/// <param name="playList">プレイリストインスタンス</param>
		/// <param name="subPathID">削除するサブパスID</param>
		/// <param name="subPlayItemID">削除するサプレイアイテムID</param>
		/// <param name="clipInfo">削除するクリップ情報</param>
		/// <param name="selIdxListList">StreamType 毎の選択インデックスリスト配列</param>
		/// <returns>処理結果</returns>
		private AuthAppResult AssetProc_RemoveClipFromSubPlayItem(
			PlayList playList,
			long subPathID,
			long subPlayItemID,
			ClipInfo clipInfo,
			ArrayList selIdxListList )
		{
			// Starts as Error; only the end of the method sets Success.
			AuthAppResult rslt = new AuthAppResult( AuthAppResultCode.Error );

			// プレイリスト更新情報取得
			PlayListUpdateInfo playListUpdInf = this.GetPlayListUpdateInfo( playList.ID );

			// サブプレイアイテム取得 (参照の redundant を避けるためインスタンスを取得します)
			SubPath tgtSubPath = playList.GetSubPathByID( subPathID );
			if ( tgtSubPath == null )
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
				return rslt;
			}

			SubPlayItem tgtSubPlayItem = tgtSubPath.GetSubPlayItemByID( subPlayItemID );
			if ( tgtSubPlayItem == null )
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
				return rslt;
			}

			// 現在選択しているストリームを SubPlayItem から削除
			rslt = this.AssetProc_RemoveSelectedStreamFromSubPlayItem(
				playList,
				subPathID,
				subPlayItemID,
				clipInfo,
				selIdxListList );
			// Streams are removed first, while the sub play item still holds the clip.
			if ( (int)(rslt.Code) == (int)(AuthAppResultCode.Error) )
			{
				return rslt;
			}

			// Times are zeroed before the clip is detached and recomputed below if another clip
			// stays; for syncable types the sync fields are zeroed only when no other clip stays.
			tgtSubPlayItem.SubPlayItem_IN_time = 0;
			tgtSubPlayItem.SubPlayItem_OUT_time = 0;

			// With other clip entries still present, the sync fields are kept, because the times
			// are recomputed below against the same sync play item.
			if ( StreamLimitInfo.IsPermitedOfSyncToPlayItem( tgtSubPath.SubPathType )
				&& tgtSubPlayItem.IsMultiClipEntries == false )
			{
				tgtSubPlayItem.Sync_PlayItem_id = 0;
				tgtSubPlayItem.Sync_start_PTS_of_PlayItem = 0;
			}

			// クリップ情報で保持している参照を取得済みの SubPlayItem 情報を利用して
			// 破棄する (全ストリーム破棄したクリップによる）
			//-- サブパスの参照を破棄する
			clipInfo.RemoveSubPlayItemRef( playList.ID, tgtSubPath.ID, tgtSubPlayItem.ID );

			// メインクリップでの扱いか可変クリップでの扱いか 判定して各処理フローで分ける
			if ( StreamCommon.HasClipInfoInSubPlayItemMainClip( tgtSubPlayItem, clipInfo.ID ) )
			{
				// メインクリップの削除を伴う場合
				rslt = tgtSubPlayItem.RemoveClip();

				// Removing the main clip is followed by promoting an entry when the sub play item
				// has multi clip entries.
				if ( (int)(rslt.Code) == (int)(AuthAppResultCode.Error) )
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
					return rslt;
				}

				// MultiClip情報が存在している場合 => Main Clip の削除で Main Clip Entry を
				// 削除したため、サブプレイアイテムの  MultiClipEntry[0] を Main にして
				// MultiClip Entry を一つずつ詰める
				if ( tgtSubPlayItem.IsMultiClipEntries )
				{
					// Entry 0 is read before it is removed: its clip becomes the new main clip,
					// and the remaining entries move up by one.
					SubPlayItem.MultiClipEntries tgtMultiClipInf = tgtSubPlayItem.GetMultiClipEntriesByIdx( 0 );
					tgtSubPlayItem.AddClip( tgtMultiClipInf.ClipInfoID );

					rslt = tgtSubPlayItem.RemoveMultiClipEntryByIdx( 0 );

					if ( (int)(rslt.Code) == (int)(AuthAppResultCode.Error) )
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
						return rslt;
					}

					// 時刻を合わせたIN_TIMEととOUT_TIMEの計算に音声情報も含めたので
					// MultiClipの削除による時刻調整を行う。

					ClipInfo tgtClipInf = (ClipInfo)m_pmng.GetClipInfo( tgtSubPlayItem.ClipInfoID );
					// tgtClipInf is the clip that is now the main clip, and the times are
					// recomputed from it.
					if ( tgtClipInf == null )
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
						rslt.Code = AuthAppResultCode.Error;
						return rslt;
					}

					// Sync_PlayItem_id is read as a play item index, matching how the add path
					// stored it.
					PlayItem syncPlayItem = playList.GetPlayItemByIdx((int)( tgtSubPlayItem.Sync_PlayItem_id ) );
					if ( syncPlayItem == null )
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
						rslt.Code = AuthAppResultCode.Error;
						return rslt;
					}

					// 現在選択しているストリームを SubPlayItem へ存在するストリームから計算
					selIdxListList = ClipStreamLib.GetUsedStreamList( tgtSubPath, tgtSubPlayItem, syncPlayItem, tgtClipInf );
					// The selection is rebuilt from the streams still in use, replacing the
					// caller's list inside this method only, since the parameter is not passed by
					// ref.
					if ( selIdxListList == null )
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
						rslt.Code = AuthAppResultCode.Error;
						return rslt;
					}

					rslt = this.SetSubPlayItemInOutTime(playList, syncPlayItem, tgtSubPath, tgtClipInf, ref tgtSubPlayItem, selIdxListList );
					if ( (int)(rslt.Code) == (int)(AuthAppResultCode.Error) )
					{
						return rslt;
					}


				} // if HasMultiClipInfo
			}
			else if ( StreamCommon.HasClipInfoInSubPlayItemMultiClipEntries( tgtSubPlayItem, clipInfo.ID ) )
			{
				// The entry matching this clip's ID is removed; the main clip stays, so the times
				// are recomputed from it.
				rslt = tgtSubPlayItem.RemoveMultiClipEntryByClipInfoID( clipInfo.ID );
				if ( (int)(rslt.Code) == (int)(AuthAppResultCode.Error) )
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
					return rslt;
				}

				// 時刻を合わせたIN_TIMEととOUT_TIMEの計算に音声情報も含めたので
				// MultiClipの削除による時刻調整を行う。

				ClipInfo tgtClipInf = (ClipInfo)m_pmng.GetClipInfo( tgtSubPlayItem.ClipInfoID );
				if ( tgtClipInf == null )
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
					rslt.Code = AuthAppResultCode.Error;
					return rslt;
				}

				PlayItem syncPlayItem = playList.GetPlayItemByIdx((int)( tgtSubPlayItem.Sync_PlayItem_id ) );
				if ( syncPlayItem == null )
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
					rslt.Code = AuthAppResultCode.Error;
					return rslt;
				}

				// 現在選択しているストリームを SubPlayItem へ存在するストリームから計算
				selIdxListList = ClipStreamLib.GetUsedStreamList( tgtSubPath, tgtSubPlayItem, syncPlayItem, tgtClipInf );
				if ( selIdxListList == null )
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
					rslt.Code = AuthAppResultCode.Error;
					return rslt;
				}

				rslt = this.SetSubPlayItemInOutTime(playList, syncPlayItem, tgtSubPath, tgtClipInf, ref tgtSubPlayItem, selIdxListList );
				if ( (int)(rslt.Code) == (int)(AuthAppResultCode.Error) )
				{
					return rslt;
				}
			}
			else
			{
				// A clip found in neither the main slot nor the entries gives Error; by then its
				// streams, times and reference have already been removed.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_ApplicationError );
				rslt.Code = AuthAppResultCode.Error;
				return rslt;
			}


			// With fewer than 2 clip entries left the flag is cleared; a main clip plus one entry,
			// with the entry removed, leaves 1.
			if ( tgtSubPlayItem.Number_of_Clip_entries < 2 )
			{
				tgtSubPlayItem.IsMultiClipEntries = false;
			}

			// The indexes are looked up by ID and recorded for the play list update.
			int subPathIdx = playList.GetSubPathIndex( subPathID );
			int subPlayItemIdx = tgtSubPath.GetSubPlayItemIdxByID( subPlayItemID );
			playListUpdInf.AddSubPlayItemIdx( subPathIdx, subPlayItemIdx );

			rslt.Code = AuthAppResultCode.Success;
			return rslt;
		}

		/// <summary>
		/// サブプレイアイテムから、選択したストリームを削除する処理を行います。
		/// </summary>
		/// <param name="playList">プレイリストインスタンス</param>
		/// <param name="subPathID">削除するサブパスID</param>
		/// <param name="subPlayItemID">削除するサブプレイアイテムID</param>
		/// <param name="clipInfo">クリップ情報インスタンス</param>
		/// <param name="selIdxListList">StreamType 毎の選択インデックスリスト配列</param>
		/// <returns>処理結果</returns>
		private AuthAppResult AssetProc_RemoveSelectedStreamFromSubPlayItem(
			PlayList playList,
			long subPathID,
			long subPlayItemID,
			ClipInfo clipInfo,
			ArrayList selIdxListList )
		{
			// ここでの Check を行わない理由 フロー上 Check 済みのため
			AuthAppResult rslt = new AuthAppResult( AuthAppResultCode.Success );

			// Starts as Success; a selected index past the stream count is skipped, and each
			// stream is removed from the referencing sub play item.
			for ( int i = 0; i <= 6; i++ )
			{
				ArrayList selIdxList = (ArrayList)selIdxListList[i];
				if ( selIdxList == null || selIdxList.Count == 0 )
				{
					continue;
				}

				// 削除するストリームインスタンス取得
				ClipStreamType streamType = (ClipStreamType)i;
				ArrayList clipStreamList = clipInfo.GetClipStreamInfoArrayByStreamType( streamType );
				if ( clipStreamList == null || clipStreamList.Count == 0 )
				{
					continue;
				}

				// ストリーム単位で削除処理を行います
				for ( int j = 0; j < selIdxList.Count; j++ )
				{
					int tgtStreamIdx = (int)(selIdxList[j]);
					if ( tgtStreamIdx >= clipStreamList.Count )
					{
						continue;
					}
					ClipStreamInfo csInf = (ClipStreamInfo)clipStreamList[tgtStreamIdx];

					// Only an Error code stops the loop, and the last stream's result is returned.
					rslt = this.RemoveClipStreamInfoToRefSubPlayItem( clipInfo, csInf, ref playList, subPathID, subPlayItemID );
					if ( (int)(rslt.Code) == (int)(AuthAppResultCode.Error) )
					{
						return rslt;
					}
				} // End of for j;
			} // End of for i;

			return rslt;
		}
	}
}
