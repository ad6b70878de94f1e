using System;
using System.Collections;

using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.UI.Log;
using QuareTor.Common.Error;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Library.Mui;

namespace QuareTor.Engine.Stream
{
	public partial class StreamEditorEngine
	{
		#region Asset import に関する エンジン制御情報処理

		/// <summary>
		/// Visible Slide Show用のPlayListMarkの登録を行います。
		/// 動画像アセットのVisible Slide Show区間の内、指定のClipInfoの再生範囲に
		/// 存在するものを対象に、動画像の先頭をPlayListMarkとして登録します。
		/// </summary>
		/// <param name="playList">対象のPlayList。参照渡し。登録したPlayListMarkを
		///     反映するために参照渡しとしています。</param>
		/// <param name="playItemIdx">対象のPlayList#.mpls中のPlayItemのインデックス。
		///     基本的に動画像アセットのClipInfoが使用されているPlayItemである必要が
		///     あります。</param>
		/// <param name="clipInfo">PlayItemで使用されているClipInfo。</param>
		/// <param name="videoAsset">参照元の動画像アセット。</param>
		/// <returns>Visible Slide Show区間すべてにPlayListMarkを登録できれば
		///     AuthAppResultCode.Success、そうでなければAuthAppResultCode.ERRORを返します。</returns>
		private AuthAppResult AssetProc_AddPLMarkForBrowsableSlideShow(ref PlayList playList, int playItemIdx, ClipInfo clipInfo, VideoAsset videoAsset)
		{
			// 将来的な拡張のため戻り値はstring型ではなくAuthAppResult型とした
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			// PlayListに対する更新情報を取得
			PlayListUpdateInfo plui = this.GetPlayListUpdateInfo(playList.ID);


			// 登録するPLMarkの位置を取得
			int plMarkIdx = this.GetPLMarkIdx(playList, playItemIdx);

			// 仮想アセットであれば処理を終了
			if (videoAsset.IsVirtual == true)
			{
				// A virtual asset gets no marks and counts as success, although the update info
				// and mark index were already fetched above.
				ret.Code = AuthAppResultCode.Success;
				return ret;
			}

			// 追加するマークのタイムスタンプを取得
			ArrayList markList = videoAsset.GetBrowsingUnitInfo();
			// A null browsing-unit list is reported as a format error; ret still holds Error at
			// this point.
			if (markList == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_InvalidBrowsingUnitFormat);
				return ret;
			}

			// PlayItemを取得
			PlayItem playItem = playList.GetPlayItemByIdx(playItemIdx);
			// If no PlayItem is found at playItemIdx, the method logs and returns Error before any
			// mark is added.
			if (playItem == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			// 動画像アセットの中間点
			uint midPos = (uint)((clipInfo.VideoStream.TimeInf.StartTime + clipInfo.VideoStream.TimeInf.Offset + clipInfo.VideoStream.TimeInf.Duration) / 2ul);

			// midPos is (StartTime + Offset + Duration) / 2, cast to uint; for example, start 0,
			// offset 0 and duration 1800000 give 900000. One ConvertTime is reused so each PTS
			// from markList can be read back as a SystemTimeClock.
			ConvertTime currentVideoCt = new ConvertTime(0, Library.BD.ClipStreamLib.VideoFrameRateToTCFrameMode(videoAsset.FrameRateCode));
			// The loop runs backwards so RemoveAt(i) never shifts entries not yet visited. It
			// keeps only timestamps t with IN_time <= t < OUT_time and t < midPos.
			for (int i = markList.Count - 1; i >= 0; i--)
			{
				// Each entry is unboxed as ulong, so markList must hold boxed ulong values or the
				// cast throws.
				currentVideoCt.PTSClock = (ulong)markList[i];
				if ((currentVideoCt.SystemTimeClock < playItem.IN_time) ||
				    (currentVideoCt.SystemTimeClock >= playItem.OUT_time) ||
				    (currentVideoCt.SystemTimeClock >= midPos))
				{
					markList.RemoveAt(i);
				}
			}

			// 最初のマークは、DBの仕様上 自動で作られているので、作らずに飛ばす
			int startIdx = 0;
			// Only the first PlayItem carries the automatically created mark 0. Only markList[0]
			// is compared with it; if its system time equals that mark's timestamp, it is skipped
			// through startIdx = 1.
			if (playItemIdx == 0)
			{
				PlayList.PlayListMarkData plMark = playList.GetPlayListMarkDataByIdx(0);
				// If mark 0 is missing for the first PlayItem, the playlist is not in the expected
				// state, so the method returns Error.
				if (plMark == null)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return ret;
				}
				ConvertTime ct = new ConvertTime(0, Library.BD.ClipStreamLib.VideoFrameRateToTCFrameMode(videoAsset.FrameRateCode));
				if (markList.Count > 0)
				{
					ct.PTSClock = (ulong)markList[0];
					if(plMark.Mark_time_stamp == ct.SystemTimeClock)
					{
						startIdx = 1;
					}
				}
			}

			// プレイリストマーク個数制限に達していたら終了
			if (playList.IsAddOK_PlMark(plMarkIdx, (markList.Count - startIdx)) == false)
			{
				// The limit is checked once for the whole batch of (Count - startIdx) marks before
				// any insert, so going over the limit adds nothing. A later failure inside the
				// loop still keeps the marks already inserted.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_MaxPlayListMark);
				return ret;
			}

			// マーク対象を全て探したら終わり
			for (int j = startIdx; j < markList.Count; j++)
			{
				// Each mark gets a fresh instance from m_pmng; a null result stops the loop and
				// returns Error.
				PlayList.PlayListMarkData plMark;
				
				// PlayListMark情報のインスタンスを取得
				plMark = (PlayList.PlayListMarkData)m_pmng.NewPLMark();
				if (plMark == null)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return ret;
				}
				// Every mark is an EntryMark tied to this PlayItem index, with Entry_ES_PID set to
				// UInt16.MaxValue and Duration 0. Its timestamp is the converted system time of
				// the browsing-unit PTS.
				plMark.Mark_Type = MarkType.EntryMark;
				plMark.Ref_to_PlayItem_id = playItemIdx;
				
				// マークの追加と取得
				ConvertTime ct = new ConvertTime(0, Library.BD.ClipStreamLib.VideoFrameRateToTCFrameMode(videoAsset.FrameRateCode));
				ct.PTSClock = (ulong)markList[j];
				plMark.Mark_time_stamp = ct.SystemTimeClock;
				plMark.Entry_ES_PID = UInt16.MaxValue;
				plMark.Duration = 0;
				plMark.ParentObjectID = playList.ID;
				// The mark is inserted at plMarkIdx and the update info records that index.
				// plMarkIdx then moves up by one, so the marks stay in ascending order after the
				// existing ones.
				if (playList.AddPlayListMark(plMarkIdx, plMark).Code != AuthAppResultCode.Success)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return ret;
				}

				// 更新情報に登録
				plui.InsertPlayListMarkIdxWithValueCorrection(plMarkIdx);

				// 更新情報を更新して、次のマークを追加
				plMarkIdx++;
			}
			
			// Success is also returned when no timestamp passed the filter and nothing was added.
			ret.Code = AuthAppResultCode.Success;
			return ret;
		}

		/// <summary>
		/// Timebase Slide Show用のPlayListMarkの登録を行います。
		/// 動画像アセットのTimebase Slide Show区間の内、指定のClipInfoの再生範囲に
		/// 存在するものを対象に、動画像の先頭をPlayListMarkとして登録します。
		/// </summary>
		/// <param name="playList">対象のPlayList。参照渡し。登録したPlayListMarkを
		///     反映するために参照渡しとしています。</param>
		/// <param name="playItemIdx">対象のPlayList#.mpls中のPlayItemのインデックス。
		///     基本的に動画像アセットのClipInfoが使用されているPlayItemである必要が
		///     あります。</param>
		/// <param name="clipInfo">PlayItemで使用されているClipInfo。</param>
		/// <param name="videoAsset">参照元の動画像アセット。</param>
		/// <returns>Timebase Slide Show区間すべてにPlayListMarkを登録できれば
		///     AuthAppResultCode.Success、そうでなければAuthAppResultCode.ERRORを返します。</returns>
		private AuthAppResult AssetProc_AddPLMarkForTimebaseSiledShow(ref PlayList playList, int playItemIdx, ClipInfo clipInfo, VideoAsset videoAsset)
		{
			// 将来的な拡張のため戻り値はstring型ではなくAuthAppResult型とした
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			// PlayListに対する更新情報を取得
			PlayListUpdateInfo plui = this.GetPlayListUpdateInfo(playList.ID);


			// 登録するPLMarkの位置を取得
			int plMarkIdx = this.GetPLMarkIdx(playList, playItemIdx);

			// 仮想アセットであれば処理を終了
			if (videoAsset.IsVirtual == true)
			{
				// As in the browsing variant, a virtual asset adds no marks and returns success.
				ret.Code = AuthAppResultCode.Success;
				return ret;
			}

			// PlayItemを取得
			PlayItem playItem = playList.GetPlayItemByIdx(playItemIdx);
			if (playItem == null)
			{
				// Without a PlayItem at playItemIdx, there is no IN/OUT range to bound the
				// I-picture walk.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			// 動画像アセットの中間点
			uint midPos = (uint)((clipInfo.VideoStream.TimeInf.StartTime + clipInfo.VideoStream.TimeInf.Offset + clipInfo.VideoStream.TimeInf.Duration) / 2ul);
			ConvertTime ct = new ConvertTime(playItem.IN_time, Library.BD.ClipStreamLib.VideoFrameRateToTCFrameMode(videoAsset.FrameRateCode));
			do
			{
				// On the first PlayItem, a position exactly at IN_time already has the automatic
				// mark 0, so this branch deliberately does nothing.
				if ((playItemIdx == 0) && (ct.SystemTimeClock == playItem.IN_time))
				{
					// 最初のマークは、DBの仕様上 自動で作られているので、作らずに飛ばす
				}
				else if ((ct.SystemTimeClock >= playItem.IN_time) && (ct.SystemTimeClock < playItem.OUT_time) && (ct.SystemTimeClock < midPos))
				{
					// プレイリストマーク個数制限に達していたら終了
					if (playList.IsAddOK_PlMark(plMarkIdx) == false)
					{
						// Unlike the browsing variant, the limit is checked before each mark.
						// Hitting it returns Error but keeps the marks added in earlier passes.
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_MaxPlayListMark);
						return ret;
					}

					// Pictures outside [IN_time, OUT_time) or at or beyond midPos skip this block
					// but still advance the walk.
					PlayList.PlayListMarkData plMark;
					
					// PlayListMark情報のインスタンスを取得
					plMark = (PlayList.PlayListMarkData)m_pmng.NewPLMark();
					if (plMark == null)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return ret;
					}
					plMark.Mark_Type = MarkType.EntryMark;
					plMark.Ref_to_PlayItem_id = playItemIdx;
					plMark.Mark_time_stamp = ct.SystemTimeClock;
					plMark.Entry_ES_PID = UInt16.MaxValue;
					plMark.Duration = 0;
					plMark.ParentObjectID = playList.ID;
					if (playList.AddPlayListMark(plMarkIdx, plMark).Code != AuthAppResultCode.Success)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return ret;
					}

					// 更新情報に登録
					plui.InsertPlayListMarkIdxWithValueCorrection(plMarkIdx);

					// 更新情報を更新して、次のマークを追加
					plMarkIdx++;
				}

				// 次へ
				ct = videoAsset.FindPicture(PictureSearchMode.Mode_Next, PictureType.PictureType_I, ct.PTSClock);
			} while (ct != null);

			// This is reached only after the I-picture walk runs out.
			ret.Code = AuthAppResultCode.Success;
			return ret;
		}

		/// <summary>
		/// ClipInfoのPrimaryAudioStreamに登録されたPrimaryAudioStreamとSecondaryAudioプレイアイテムの主音声のcombination関係を修正する
		/// </summary>
		/// <param name="secAudioStreamInfo">修正を行うPlayItemStreamInf_SecAudioのインスタンス</param>
		/// <param name="priAudioStreamIdxList">コンバイン情報の再解釈を行うPrimaryAudioStreamIndex</param>
		/// <returns>常にAuthAppResultCode.OKを返す</returns>
		private AuthAppResult AssetProc_SetMixingPriAudioStreamWithSecAudio(PlayItemStreamInf_SecAudio secAudioStreamInfo, ArrayList priAudioStreamIdxList)
		{
			//アイテムを一度全て削除する
			secAudioStreamInfo.ClearPriAudioIdRef();

			//主音声のコンバインに登録する
			for (int i = 0; i < priAudioStreamIdxList.Count; i++)
			{
				// Each entry is unboxed as int and then narrowed to ushort, so the list must hold
				// boxed int values.
				ushort id = (ushort)((int)priAudioStreamIdxList[i]);
				secAudioStreamInfo.AddPriAudioIdRefToCombInfoPriAudio(id);
			}
			// Existing references are cleared first, so the result mirrors the list exactly; an
			// empty list leaves none.
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// ClipInfoのSecondaryAudioStreamに登録されたSecondaryAudioStreamとPublicPiPプレイアイテムの副映像のcombination関係を修正する
		/// </summary>
		/// <param name="secVideoStreamInfo">修正を行うPlayItemStreamInf_SecVideoのインスタンス</param>
		/// <param name="secAudioStreamIdxList">コンバイン情報の再解釈を行うSecondaryAudioStreamIndex</param>
		/// <returns>常にAuthAppResultCode.OKを返す</returns>
		private AuthAppResult AssetProc_SetCombinationSecAudioStreamWithSecVideo(PlayItemStreamInf_SecVideo secVideoStreamInfo, ArrayList secAudioStreamIdxList)
		{
			//アイテムを一度全て削除する
			secVideoStreamInfo.ClearSecAudioIdRef();

			//副音声のコンバインに登録する
			for (int i = 0; i < secAudioStreamIdxList.Count; i++)
			{
				// As with primary audio, entries must be boxed ints; each one becomes a ushort
				// secondary-audio reference.
				ushort id = (ushort)((int)secAudioStreamIdxList[i]);
				secVideoStreamInfo.AddSecAudioIdRefToCombInfoPiPAudio(id);
			}
			// The previous set was cleared above, so repeated calls do not pile up references.
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// ClipInfoのPG/TextSTStreamとPublicPiPプレイアイテムの副映像のcombination関係を修正する
		/// </summary>
		/// <param name="secVideoStreamInfo">修正を行うPlayItemStreamInf_SecVideoのインスタンス</param>
		/// <param name="pgTextSTStreamIdxList">コンバイン情報の再解釈を行うPG/TextSTStreamIndex</param>
		/// <returns>常にAuthAppResultCode.OKを返す</returns>
		private AuthAppResult AssetProc_SetCombinationPG_TextSTStreamWithSecVideo(PlayItemStreamInf_SecVideo secVideoStreamInfo, ArrayList pgTextSTStreamIdxList)
		{
			//アイテムを一度全て削除する
			secVideoStreamInfo.ClearPGTextSTIdRef();

			//PG/TextSTのコンバインに登録する
			for (int i = 0; i < pgTextSTStreamIdxList.Count; i++)
			{
				// Each index is narrowed to ushort and added as a PG/TextST reference for
				// picture-in-picture.
				ushort id = (ushort)((int)pgTextSTStreamIdxList[i]);
				secVideoStreamInfo.AddPGTextSTIdRefForPiP(id);
			}
			// Like its two siblings, this cannot report failure.
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// クリップに アセットを追加する
		/// </summary>
		private AuthAppResult AddESToClipInfo(
			ClipInfo clipInfo,
			AbstractAsset asset,
			ClipStreamType clipStreamType
			)
		{
			// ret starts as Error but is replaced by the result of AddStream.
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			// クリップにアセットを追加
			ClipStreamInfo csInfo = new ClipStreamInfo(clipStreamType, clipInfo.ID, asset.ID, ClipInfo.GetObjectType(clipStreamType), asset);
			// The stream info links the clip ID and asset ID with an object type derived from the
			// stream type. AddStream's own result is returned unchanged when it is not Success.
			ret = clipInfo.AddStream(csInfo);
			if (ret.Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return ret;
			}

			// Forces Success after AddStream has already reported it.
			ret.Code = AuthAppResultCode.Success;
			return ret;
		}

		/// <summary>
		/// プレイリストからの参照がない場合は何もしない
		/// 参照している場合は プレイリスト内の プレイアイテム で使われているか
		///  チェックして、使われている場合は そのプレイアイテムにアセットを追加します。
		/// 必要に応じて InTime/OutTime も変更します。
		/// </summary>
		private AuthAppResult AddClipStreamInfoToAllRefPlayList(
			ClipInfo clipInfo,
			ClipStreamType clipStreamType,
			int streamIdx,
			out ArrayList updatedPlayListArray
			)
		{
			// updatedPlayListArray is always assigned, so callers get an empty list on the
			// earliest return.
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
			updatedPlayListArray = new ArrayList();

			#region Clip 参照 Playlist 更新ループ

			//この ClipInfo を参照する プレイリスト ループ
			if ((clipInfo.IsUsedByPlayItem) &&
				(clipStreamType != ClipStreamType.TextST) && 
				(clipStreamType != ClipStreamType.IG))
			{
				// TextST and IG streams skip the PlayItem pass; only the SubPlayItem pass below
				// can handle them.
				foreach(ClipInfo.RefPlayItemInfo playItemRef in clipInfo.AllPlayItemRefs)
				{
					// プレイリストに対する更新情報を取得
					PlayListUpdateInfo plui = this.GetPlayListUpdateInfo(playItemRef.PlayListID);

					//追加する ClipStreamInfo を取得
					ClipStreamInfo streamInfo = clipInfo.GetClipStreamInfo(clipStreamType, streamIdx);

					// プレイリストを取得（違えば取得）
					PlayList playList = GetPlayListInArray(playItemRef.PlayListID, updatedPlayListArray);
					if (playList == null)
					{
						// A playlist already edited for an earlier reference is taken from
						// updatedPlayListArray, so its changes build up. Otherwise a fresh copy is
						// loaded.
						playList = GetPlayListProc(playItemRef.PlayListID);
						if (playList == null)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return ret;
						}
					}

					// プレイアイテムを取得
					PlayItem playItem = playList.GetPlayItemByID(playItemRef.PlayItemID);
					if (playItem == null)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						return ret;
					}

					// プレイアイテムにアセットを追加
					ret = AddClipStreamInfoToRefPlayItem(streamInfo, clipInfo, ref playList, playItemRef.PlayItemID, playItemRef.AngleID);
					// Only the Error code aborts here; any other non-Success code lets processing
					// go on.
					if (ret.Code == AuthAppResultCode.Error)
					{
						return ret;
					}

					// 追加後の使用ストリームリストを取得
					ArrayList usedList = Library.BD.ClipStreamLib.GetUsedStreamList(playItem, clipInfo);
					// The used-stream list is computed after the add, so it already includes the
					// new stream.
					if (usedList == null)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						ret.Code = AuthAppResultCode.Error;
						return ret;
					}
					//差し替えられたストリームのリスト
					ArrayList swapList = new ArrayList();

					// IN/OUT_time の調整
					if ((clipStreamType == ClipStreamType.Video) ||
					    (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.TextSubtitle))
					{
						// IN/OUT times are adjusted unless the clip is a TextSubtitle application
						// and the stream is not video. swapList goes in empty and is not read
						// afterwards.
						ret = SetPlayItemInOutTime(ref playList, ref playItem, clipInfo, usedList, swapList);
						if (ret.Code == AuthAppResultCode.Error)
						{
							return ret;
						}
					}

					// プレイリスト更新情報を登録
					this.SetPlayListToArray(playList, updatedPlayListArray);

					// アングル情報をセット
					if (playItem.Is_seamless_angle_change == true)
					{
						// Audio-difference flags are recomputed only for PlayItems that allow
						// seamless angle change.
						ret = SetIsDifferentAudios(playItem,clipInfo);
						if (ret.Code != AuthAppResultCode.Success) 
						{
							return ret;
						}
					}

					// 再生アイテムが存在するインデックスを更新情報に登録
					int playItemIdx = playList.GetPlayItemIndex(playItemRef.PlayItemID);
					// The PlayItem's index is recorded so the update info knows which items
					// changed.
					plui.AddPlayItemIdx(playItemIdx);

				}
			}


			//ここから　SubPlayItem 変更分

			// この ClipInfo を参照する プレイリスト内 SubPlayItem ループ
			if ((clipInfo.IsUsedBySubPlayItem) &&
				(clipStreamType != ClipStreamType.Video))
			{
				// Video streams skip the SubPlayItem pass.
				foreach (ClipInfo.RefSubPlayItemInfo spiRef in clipInfo.AllSubPlayItemRefs)
				{
					// プレイリストに対する更新情報を取得
					PlayListUpdateInfo plui = this.GetPlayListUpdateInfo(spiRef.PlayListID);

					//追加する ClipStreamInfo を取得
					ClipStreamInfo streamInfo = clipInfo.GetClipStreamInfo(clipStreamType, streamIdx);

					// プレイリストを取得（違えば取得）
					PlayList playList = GetPlayListInArray(spiRef.PlayListID, updatedPlayListArray);
					if (playList == null)
					{
						playList = GetPlayListProc(spiRef.PlayListID);
						if (playList == null)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							ret.Code = AuthAppResultCode.Error;
							return ret;
						}
					}


					// SubPlayItemにアセットを追加
					ret = AddClipStreamInfoToRefSubPlayItem(streamInfo, clipInfo, ref playList, spiRef.SubPathID, spiRef.SubPlayItemID);
					// As above, only the Error code stops processing.
					if (ret.Code == AuthAppResultCode.Error)
					{
						return ret;
					}

					// アセット追加された SubPath を引っ張る
					SubPath subPath = playList.GetSubPathByID(spiRef.SubPathID);
					if (subPath == null)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						ret.Code = AuthAppResultCode.Error;
						return ret;
					}

					// アセット追加された SubPlayItem を引っ張る
					SubPlayItem subPlayItem = subPath.GetSubPlayItemByID(spiRef.SubPlayItemID);
					if (subPlayItem == null)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						ret.Code = AuthAppResultCode.Error;
						return ret;
					}

					// 明示的な同期PlayItem（＝アセット追加処理ターゲット クリップ の SubPlayItem）の同期PlayItem を引っ張る
					PlayItem playItem = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
					// Sync_PlayItem_id is used as a PlayItem index, not an ID.
					if (playItem == null)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						ret.Code = AuthAppResultCode.Error;
						return ret;
					}

					// InTime/OutTime 変更の為の情報として、
					// 明示的な同期PlayItem に対して通常付いている SubPlayItem（＝player的に繋がってるスト
					// リームが集まってるクリップのもの）を引っ張りだす
					ArrayList usedList = null;
					// When this SubPlayItem is the first one synced to its PlayItem, the used
					// streams come from this clip. Otherwise they come from the clip of that first
					// SubPlayItem.
					if (subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID) == 0)
					{
						//明示的な同期PlayItem に対して最初に付いている SubPlayItem（＝アセット追加処理ターゲット
						//クリップ の SubPlayItem）場合は、今編集している ( ClipInfo の使用ストリーム

						// リスト を獲得
						usedList = Library.BD.ClipStreamLib.GetUsedStreamList(subPath, subPlayItem, playItem, clipInfo);
					}
					else
					{
						//明示的な同期PlayItem に対して最初に付いている SubPlayItem ではない場合
						//編集ターゲットはこの明示的な同期PlayItem に対して最初に付いている SubPlayItem参照とする

						long targetSPI_ID = subPath.GetSubPlayItemIDByIdxSameSyncPI((int)subPlayItem.Sync_PlayItem_id, 0);
						// The first SubPlayItem synced to this PlayItem (position 0) is the one
						// whose streams decide the used list.
						SubPlayItem targetSubPlayItem = subPath.GetSubPlayItemByID(targetSPI_ID);
						if (targetSubPlayItem == null)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return ret;
						}
						// That SubPlayItem's ClipInfo is looked up through m_pmng by its
						// ClipInfoID.
						ClipInfo targetClipInfo = (ClipInfo)this.m_pmng.GetClipInfo(targetSubPlayItem.ClipInfoID);
						if (targetClipInfo == null)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							return ret;
						}
						
						// 獲得 clipInfo の使用ストリーム リスト を獲得
						usedList = Library.BD.ClipStreamLib.GetUsedStreamList(subPath, targetSubPlayItem, playItem, targetClipInfo);
					}
					// リストが null なら エラー返す
					if (usedList == null)
					{
						LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						ret.Code = AuthAppResultCode.Error;
						return ret;
					}

					// 獲得 リスト を使って
					// 今回(アセット追加した) 編集の ClipInfo でセットしなおし
					ret = SetSubPlayItemInOutTime(playList, playItem, subPath, clipInfo, ref subPlayItem, usedList);
					// The edited SubPlayItem's IN/OUT times are reset from the used list gathered
					// above.
					if (ret.Code == AuthAppResultCode.Error)
					{
						return ret;
					}

					// (アセット追加した) ファイル時刻 追っかけがあって いたら そちらも パラメータ 変更する
					// ( subPath が Asynchronous / Synchronous 連結のredundant な方のパラメータ 調整) （＝ファイル時刻 追っかけのある SubPlayItem）
					if ((subPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES) ||
					    (subPath.SubPathType == SubPathType.TextST))
					{
						// For OutOfMux_Sync_PiP_MoreES and TextST subpaths, and only when the
						// edited item is first for its sync PlayItem, the following items synced
						// to the same PlayItem are retimed too. Each uses its own ClipInfo with
						// the shared usedList.
						if (subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID) == 0)
						{
							// The scan starts right after the edited SubPlayItem.
							for (int subCounter = subPath.GetSubPlayItemIdxByID(subPlayItem.ID)+1; subCounter < subPath.Number_of_SubPlayItems; subCounter++)
							{
								SubPlayItem checkSubPlayItem = subPath.GetSubPlayItemByIdx((int)subCounter);

								if (checkSubPlayItem == null)
								{
									LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
									ret.Code = AuthAppResultCode.Error;
									return ret;
								}

								// Items with the same sync PlayItem are retimed in place through
								// the ref argument.
								if (checkSubPlayItem.Sync_PlayItem_id == subPlayItem.Sync_PlayItem_id)
								{
									ClipInfo targetClipInfo = (ClipInfo)this.m_pmng.GetClipInfo(checkSubPlayItem.ClipInfoID);
									
									if (targetClipInfo == null)
									{
										LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
										ret.Code = AuthAppResultCode.Error;
										return ret;
									}

									// 新規の ClipInfo で パラメータ変更処理お願いする（ファイル時刻 追っかけ側の処置進めてね！
									ret = SetSubPlayItemInOutTime(playList, playItem, subPath, targetClipInfo, ref checkSubPlayItem, usedList);
									if (ret.Code == AuthAppResultCode.Error)
									{
										return ret;
									}
								}
								else if (checkSubPlayItem.Sync_PlayItem_id > subPlayItem.Sync_PlayItem_id)
								{
									// Stopping at the first larger Sync_PlayItem_id relies on
									// SubPlayItems being ordered by sync PlayItem.
									break;
								}
							}
							
						}
					}
					// プレイリスト更新情報を登録
					this.SetPlayListToArray(playList, updatedPlayListArray);
				}
			}
			#endregion

			// Success is also returned when the clip is referenced by no PlayItem or SubPlayItem,
			// leaving updatedPlayListArray empty.
			ret.Code = AuthAppResultCode.Success;
			return ret;
		}
		#endregion

	}
}
