/*
 * Changes how long a playlist mark's span lasts by editing the MUI/XUI/VES index files of the
 * mark's video asset, then carries the change into the asset's end timecode, every clip that
 * references the asset, and the playlists those clips update. It also adds and renames subpaths,
 * sub play items and playlist marks. ChangePLMarkDuration first resolves the chain playlist → mark
 * → play item → clip → video stream → asset and computes a signed delta. It then shifts the MUI
 * units in memory and backs up the three index files with BackupMuiXuiVesFile before writing. From
 * then on, each failure calls RestoreMuiXuiVesFile, and success deletes the backup. The add and
 * rename methods fetch objects through m_pmng, change them and persist them with the DBUpdate_*
 * methods.
 */
namespace QuareTor.Engine.Stream
{
	using System;
	using System.Collections;
	using System.IO;

	using QuareTor.Objects.BD;

	using QuareTor.Common.Error;
	using QuareTor.Common.Interface;
	using QuareTor.Client.ProjectManager;

	using QuareTor.Library;
	using QuareTor.Library.BD;
	using QuareTor.Library.Mui;

	using QuareTor.Objects.Asset;

	using QuareTor.UI.Log;

	/// <summary>
	/// ストリームに関する処理
	/// </summary>
	public partial class StreamEditorEngine : IEngineControlIF
	{
		//-----------------------------------
		#region Public Method
		//-----------------------------------
		/// <summary>
		/// PLMARK を再調整
		/// </summary>
		/// <param name="playListID">PlayListID</param>
		/// <param name="plmarkIdx">PLMARK index</param>
		/// <param name="plmarkIdxInPi">PLITEM内の PLMARK index</param>
		/// <param name="duration">変更後 Durationを90kHzに丸めてDoubleして渡す</param>
		/// <param name="newPlmarkID">新たに生成されるPLMARKのID</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult ChangePLMarkDuration(long playListID, int plmarkIdx, int plmarkIdxInPi, ulong duration, out long newPlmarkID)
		{
			// The result starts as Error, so every early return reports failure unless a later
			// call overwrites it.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// The playlist update info is cleared and rebuilt for this playlist before anything
			// changes; AddSubPath does the same, but AddSubPlayItem does not.
			ClearPlayListUpdateInfo();
			GetPlayListUpdateInfo(playListID);

			// The out value must be assigned before the first return, so every failure path leaves
			// it at -1; it gets a real ID only after all updates succeed.
			newPlmarkID = -1;

			// duration
			if (duration == 0)
			{
				// A zero duration is rejected before any lookup or file access.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeDuration_InvalidDuration, 0);
				return result;
			}

			// リスト取得
			PlayList playlist = this.GetPlayListProc(playListID);
			if (playlist == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// PLMARK取得
			PlayList.PlayListMarkData plmDataCur = playlist.GetPlayListMarkDataByIdx(plmarkIdx);
			if (plmDataCur == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// PLMARK の PlayItem を取得
			PlayItem playItem = playlist.GetPlayItemByIdx(plmDataCur.Ref_to_PlayItem_id);
			if (playItem == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// PLMARK の PlayItem の Clip を取得
			ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(playItem.ClipInfoID);
			if (clipInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NoClipInPlayItem);
				return result;
			}

			// Clip の 映像ストリーム情報を取得
			ClipStreamInfo videoClipStreamInfo = clipInfo.GetClipStreamInfo(ClipStreamType.Video, 0);
			if (videoClipStreamInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NoVideoInClip);
				return result;
			}

			// 映像アセット取得
			VideoAsset videoAsset = (VideoAsset)videoClipStreamInfo.StreamAsset;

			// A virtual video asset is refused here, before the index files are opened or copied.
			if (videoAsset.IsVirtual)
			{	// 映像アセットが仮想アセットの場合
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeDuration_VideoIsVirtualAsset);
				return result;
			}

			// ベースのPLMARKのPTS時刻と次のPLMARKのPTS時刻との差を求める。ただし、
			// クリップが PlayList の前後関係でアクセスされている場合、クリップの OUT_time または recording duration を越える差となることがある。
			// クリップが２回以上アクセスされているPLAYLISTにおいて、最後のPLMARKにおいてこの現象が起こる。
			PlayList.PlayListMarkData plmDataNext = playlist.GetPlayListMarkDataByIdx(plmarkIdx + 1);
			// The mark's current span, in 90 kHz ticks. Mark_time_stamp is doubled in every
			// expression, so marks are held at half that clock; for example, marks at 45000 and
			// 90000 give (90000 - 45000) * 2 = 90000 ticks.
			ulong delta_pts90;
			// The next mark bounds the span only when it belongs to the same play item. Otherwise
			// the span runs from this mark to the end of the clip's video stream or to the play
			// item's OUT_time.
			if (plmDataNext != null && plmDataNext.Ref_to_PlayItem_id == plmDataCur.Ref_to_PlayItem_id)
			{
				delta_pts90 = (plmDataNext.Mark_time_stamp - plmDataCur.Mark_time_stamp) * 2;
			}
			else
			{
				// The stop time of the clip's first video stream is its start plus offset plus
				// duration.
				ulong plmarkStopPTS45 = videoClipStreamInfo.TimeInf.StartTime + videoClipStreamInfo.TimeInf.Offset + videoClipStreamInfo.TimeInf.Duration;

				// The smaller of the stream stop and OUT_time * 2 is used as the end; for example,
				// OUT_time 450000 compares as 900000.
				if (plmarkStopPTS45 < playItem.OUT_time * 2)
				{
					delta_pts90 = plmarkStopPTS45 - plmDataCur.Mark_time_stamp * 2;
				}
				else
				{
					delta_pts90 = playItem.OUT_time * 2 - plmDataCur.Mark_time_stamp * 2;
				}
			}

			// Both operands are cast to long before subtracting, so a shorter requested duration
			// yields a negative delta instead of wrapping as unsigned. For example, a request of
			// 180000 against a span of 90000 gives +90000.
			long delta = (long)duration - (long)delta_pts90;

			// MUI/XUIファイル情報を開く
			MuiXuiVesInfo muiFileInfo = new MuiXuiVesInfo(videoAsset.FilePath);
			// MuiXuiのMUI単位IDからMUI単位情報を取得
			UnitInfo muiUnitInfo = muiFileInfo.GetMUIUnitInfoFromUnitNo(0);

			// MUI unit 0's PTS is used below as the base offset into the index. The MuiXuiVesInfo
			// opened above is disposed on every exit path from here on.
			if (muiUnitInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotSetEsTimeInClip_FailedCheckMuiUnit);
				// MUI/XUIファイルを閉じる
				if (muiFileInfo != null)
				{ muiFileInfo.Dispose(); }
				return result;
			}

			// ベースのPLMARKのPICTURE開始 PTS 時刻を取得
			ulong basePts90 = GetNextIPicturePTS(videoAsset, plmDataCur.Mark_time_stamp * 2);
			// Zero is GetNextIPicturePTS's "not found" value, returned when no later picture is
			// found or the video type is neither movie nor browsable slideshow.
			if (basePts90 == 0)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeDuration_LastPictureInVideo);
				// MUI/XUIファイルを閉じる
				if (muiFileInfo != null)
				{ muiFileInfo.Dispose(); }
				return result;
			}

			// 映像アセットのフレームレートコードからTCのフレームモード取得
			TCFrameMode tcFrameMode = ClipStreamLib.VideoFrameRateToTCFrameMode(videoAsset.FrameRateCode);

			// 映像アセットのTCから90kHz表記のPTSを取得
			ulong startPts90 = TimeConverter.TimeCodeToPTS(videoAsset.DataStartTime, tcFrameMode, videoAsset.IsDropFrame);

			// ベースのPLMARKのPICTURE開始 PTS 時刻の 90Khz表記のPTS クロックを45Khz表記のPTS クロックに変換するためにＰＴＳクロックをセットする
			ConvertTime ctStart45 = new ConvertTime(tcFrameMode);
			// The picture's PTS is made relative to the asset's start timecode, then unit 0's PTS
			// is added, so the I-picture unit can be located inside the MUI index.
			ctStart45.PTSClock = basePts90 - startPts90;
			// 45Khz表記のPTS
			ulong muiPts45 = ctStart45.PTS + (ulong)muiUnitInfo.PTS;

			// MUI/XUIファイルのptsから対象となるMUI単位番号を取得
			int muiUnitNo = muiFileInfo.GetMUIUnitNoFromPts(muiPts45, MuiXuiVesInfo.Frametype.FR_I);

			// Durationの変更量をフレーム数に変換するためにPTSクロックをセットする
			ConvertTime ctDelta = new ConvertTime(tcFrameMode);
			// The magnitude of delta is converted to a whole frame count and the sign is restored
			// afterwards, so lengthening shifts forward and shortening shifts back.
			ctDelta.PTSClock = (ulong)Math.Abs(delta);
			int shiftFrame = ctDelta.TotalFrame * Math.Sign(delta);

			// 開始時刻から次のIピクチャのMUI単位をフレーム数でシフトする
			if (!muiFileInfo.ShiftTime(muiUnitNo, shiftFrame))
			{
				// The backup has not been taken yet on this path, so it only disposes and returns.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeDuration_FailedShiftTime);
				// MUI/XUIファイルを閉じる
				if (muiFileInfo != null)
				{ muiFileInfo.Dispose(); }
				return result;
			}

			// バックアップ後、MUI/XUIファイルを更新
			string muiFilePathWithoutExt = Path.GetDirectoryName(videoAsset.FilePath) + "\\" + Path.GetFileNameWithoutExtension(videoAsset.FilePath);

			// MUI/XUIファイル群のバックアップを取得（ファイル名だけを返す）
			string muiFileBackUpPath = BackupMuiXuiVesFile(muiFilePathWithoutExt);
			// A null backup path means copying failed, and BackupMuiXuiVesFile has already logged
			// it, so the index files are untouched and only the reader is disposed.
			if (muiFileBackUpPath == null)
			{
				// MUI/XUIファイルを閉じる
				if (muiFileInfo != null)
				{ muiFileInfo.Dispose(); }
				return result;
			}

			// MUI/XUIファイルを更新する
			if (!muiFileInfo.WriteFile(muiFilePathWithoutExt + ".ves"))
			{
				// The backup is moved back over the edited files before the error is logged.
				RestoreMuiXuiVesFile(muiFilePathWithoutExt, muiFileBackUpPath);
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeDuration_FailedUpdateMuiXuiVesFile);
				// MUI/XUIファイルを閉じる
				if (muiFileInfo != null)
				{ muiFileInfo.Dispose(); }
				return result;
			}

			// 映像アセットの終了TCを更新
			long apts45 = (long)(TimeConverter.TimeCodeToPTS(videoAsset.DataEndTime, tcFrameMode, videoAsset.IsDropFrame));
			apts45 += delta;		// 変更したDuration分だけ加算する
			videoAsset.DataEndTime = TimeConverter.PTSToTimeCode((ulong)(apts45), tcFrameMode, videoAsset.IsDropFrame);

			// 映像アセットのサイズと更新日時を取得
			videoAsset.SetLastWriteTime(videoAsset.FilePath);

			// 映像アセットのDB更新
			result = m_pmng.SetAsset(videoAsset);
			// From here on, a failure restores the index files, but the in-memory DataEndTime set
			// above keeps its new value.
			if (result.Code != AuthAppResultCode.Success)
			{
				RestoreMuiXuiVesFile(muiFilePathWithoutExt, muiFileBackUpPath);
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				// MUI/XUIファイルを閉じる
				if (muiFileInfo != null)
				{ muiFileInfo.Dispose(); }
				return result;
			}

			// 更新する映像アセットに紐付いているClipを取得し、PLAYLISTを更新する
			ArrayList linkedClipInfosAll = m_pmng.GetClipInfoByReferenceId(videoAsset.ID);

			// No referencing clip counts as failure. The code is forced back to Error because
			// result currently holds the Success from SetAsset.
			if (linkedClipInfosAll == null || linkedClipInfosAll.Count == 0)
			{
				RestoreMuiXuiVesFile(muiFilePathWithoutExt, muiFileBackUpPath);
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				result.Code = AuthAppResultCode.Error;
				// MUI/XUIファイルを閉じる
				if (muiFileInfo != null)
				{
					muiFileInfo.Dispose();
				}
				return result;
			}

			// For each clip that references this asset, the primary and secondary video streams
			// backed by it each get their duration moved by delta. A stream is changed only after
			// its check passes, and the playlists it touches are collected. A failure in a later
			// clip restores the files, but clips and playlists saved in earlier iterations stay
			// saved.
			foreach (ClipInfo linkedClipInfo in linkedClipInfosAll)
			{
				// This is reset for each clip, so only the playlists touched through this clip are
				// saved at the end of the iteration.
				ArrayList updatedPlaylists = null;
				ClipStreamInfo targetClipStreamInfo;
				long tempDurationPTS_STC0, tempDurationPTS_STC6;

				// PLMARK が参照するSTC = 0 または１ の ClipInfo の場合 String_to_primaryAudio の天秤にかけるのは２つの映像アセットのうち１つのみ
				targetClipStreamInfo = linkedClipInfo.GetClipStreamInfo(ClipStreamType.Video, videoAsset.ID);
				if (targetClipStreamInfo != null)
				{
					// The new stream duration is the old one plus delta; for example, 900000 with
					// delta +90000 gives 990000, which is then passed on as ulong.
					tempDurationPTS_STC0 = (long)targetClipStreamInfo.TimeInf.Duration + delta;

					// ClipInfo の指定映像ストリームの Duration を更新できるかどうか
					// ただし、ClipのVideoStreamは絞り込まれている場合でも変更を許可
					if (!StreamCheckRoutine.CanUpdateObjTimeWithUpdatingPLMarkDuration(linkedClipInfo, ClipStreamType.Video, videoAsset, (ulong)(tempDurationPTS_STC0), m_pmng))
					{
						RestoreMuiXuiVesFile(muiFilePathWithoutExt, muiFileBackUpPath);
						// The code is set to Error explicitly because result may still hold an
						// earlier Success.
						result.Code = AuthAppResultCode.Error;
						// MUI/XUIファイルを閉じる
						if (muiFileInfo != null)
						{
							muiFileInfo.Dispose();
						}
						return result;
					}

					result = AssetProc_UpdateObjTimeWithUpdatingAsset(linkedClipInfo, ClipStreamType.Video, videoAsset.ID, targetClipStreamInfo.TimeInf.Offset, (ulong)tempDurationPTS_STC0, ref updatedPlaylists);
					if (result.Code != AuthAppResultCode.Success)
					{
						RestoreMuiXuiVesFile(muiFilePathWithoutExt, muiFileBackUpPath);
						// MUI/XUIファイルを閉じる
						if (muiFileInfo != null)
						{ muiFileInfo.Dispose(); }
						return result;
					}
				}

				// PLMARK が参照するSTC = 6 の ClipInfo の場合 String_to_primaryView_Video の天秤にかけるのは３つの映像アセットのうち２つまでで、残りの１つは比較対象にならない。
				targetClipStreamInfo = linkedClipInfo.GetClipStreamInfo(ClipStreamType.SecondaryVideo, videoAsset.ID);
				// The same check and update are applied to a secondary video stream backed by the
				// same asset, if this clip has one.
				if (targetClipStreamInfo != null)
				{
					tempDurationPTS_STC6 = (long)targetClipStreamInfo.TimeInf.Duration + delta;

					// ClipInfo の指定映像ストリームの Duration を更新できるかどうか
					// ただし、ClipのVideoStreamは絞り込まれている場合でも変更を許可
					if (!StreamCheckRoutine.CanUpdateObjTimeWithUpdatingPLMarkDuration(linkedClipInfo, ClipStreamType.SecondaryVideo, videoAsset, (ulong)(tempDurationPTS_STC6), m_pmng))
					{
						RestoreMuiXuiVesFile(muiFilePathWithoutExt, muiFileBackUpPath);
						// As in the primary branch, result is forced to Error because it may still
						// hold Success from the update above.
						result.Code = AuthAppResultCode.Error;
						// MUI/XUIファイルを閉じる
						if (muiFileInfo != null)
						{
							muiFileInfo.Dispose();
						}
						return result;
					}

					result = AssetProc_UpdateObjTimeWithUpdatingAsset(linkedClipInfo, ClipStreamType.SecondaryVideo, videoAsset.ID, targetClipStreamInfo.TimeInf.Offset, (ulong)tempDurationPTS_STC6, ref updatedPlaylists);
					if (result.Code != AuthAppResultCode.Success)
					{
						RestoreMuiXuiVesFile(muiFilePathWithoutExt, muiFileBackUpPath);
						// MUI/XUIファイルを閉じる
						if (muiFileInfo != null)
						{ muiFileInfo.Dispose(); }
						return result;
					}
				}

				// The clip is saved once, after both of its streams have been updated.
				result = DBUpdate_ClipInfo(linkedClipInfo, false);
				if (result.Code != AuthAppResultCode.Success)
				{
					RestoreMuiXuiVesFile(muiFilePathWithoutExt, muiFileBackUpPath);
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					// MUI/XUIファイルを閉じる
					if (muiFileInfo != null)
					{ muiFileInfo.Dispose(); }
					return result;
				}

				// These are the playlists the stream updates reported as changed; each is saved in
				// turn.
				if (updatedPlaylists != null && updatedPlaylists.Count != 0)
				{
					foreach (PlayList pl in updatedPlaylists)
					{
						result = DBUpdate_PlayList(pl, false);
						if (result.Code != AuthAppResultCode.Success)
						{
							RestoreMuiXuiVesFile(muiFilePathWithoutExt, muiFileBackUpPath);
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
							// MUI/XUIファイルを閉じる
							if (muiFileInfo != null)
							{ muiFileInfo.Dispose(); }
							return result;
						}
					}
				}
			}

			//成功時はＭＵＩ・ＸＵＩのバックアップ削除
			DeleteMuiXuiVesFile(muiFileBackUpPath);

			//プレイリストIDとインデックスより、PLMARKIDを取得
			newPlmarkID = m_pmng.GetPlmarkIDFromIndex(playListID, plmarkIdx);

			// The mark ID is looked up again by playlist and index after the updates, and Success
			// is set explicitly before the reader is disposed.
			result.Code = AuthAppResultCode.Success;
			// MUI/XUIファイルを閉じる
			if (muiFileInfo != null)
			{ muiFileInfo.Dispose(); }
			return result;
		}

		#endregion		//------->>> Public Method <<<-------

		//-----------------------------------
		#region private Method
		//-----------------------------------
		ulong GetNextIPicturePTS(QuareTor.Objects.Asset.VideoAsset videoAsset, ulong pts)
		{
			// Zero is returned when nothing is found, and the caller treats it as failure.
			ulong nextPts = 0;

			if (videoAsset.VideoType == VideoType.VideoType_Movie)
			{
				ConvertTime tcNextIPic = videoAsset.FindPicture(PictureSearchMode.Mode_Next, PictureType.PictureType_I, pts);
				if (tcNextIPic != null)
				{
					nextPts = tcNextIPic.PTSClock;
				}
			}
			else if (videoAsset.VideoType == VideoType.VideoType_BrowsableSlideShow)
			{
				// For browsable slideshows, the first browsing-unit PTS in list order that is
				// strictly greater than pts is returned.
				ArrayList al = videoAsset.GetBrowsingUnitInfo();
				if (al != null)
				{
					// Each element is unboxed as ulong, so an element of any other type would
					// throw InvalidCastException.
					foreach (ulong ptsX in al)
					{
						if (ptsX > pts)
						{
							nextPts = ptsX;
							break;
						}
					}
				}
			}

			return nextPts;
		}

		//------------------------------------------------------------
		// MUIファイル群のバックアップ処理
		//------------------------------------------------------------
		#region MUIファイル群のバックアップ処理
		/// <summary>
		/// MUI/XUI/VESファイルを削除します。
		/// </summary>
		/// <param name="filePathWithoutExt">ベースファイル名（拡張子なし）</param>
		void DeleteMuiXuiVesFile(string filePathWithoutExt)
		{
			// The three files are deleted in a fixed order. File.Delete does not throw for a
			// missing file, but any other exception stops the remaining deletes and is only
			// logged.
			try
			{
				File.Delete(filePathWithoutExt + ".ves");
				File.Delete(filePathWithoutExt + ".mui");
				File.Delete(filePathWithoutExt + ".xui");
			}
			catch
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeDuration_FailedUpdateMuiXuiVesFile);
			}
		}
		/// <summary>
		/// MUI/XUI/VESファイルを移動します。
		/// </summary>
		/// <param name="srcFilePathWithoutExt">移動元ベースファイル名（拡張子なし）</param>
		/// <param name="dstFilePathWithoutExt">移動先ベースファイル名（拡張子なし）</param>
		void MoveMuiXuiVesFile(string srcFilePathWithoutExt, string dstFilePathWithoutExt)
		{
			// ファイル移動
			try
			{
				//ves
				File.Move(srcFilePathWithoutExt + ".ves", dstFilePathWithoutExt + ".ves");
				//mui
				File.Move(srcFilePathWithoutExt + ".mui", dstFilePathWithoutExt + ".mui");
				//xui
				File.Move(srcFilePathWithoutExt + ".xui", dstFilePathWithoutExt + ".xui");
			}
			catch
			{
				// A failure partway leaves the earlier files moved and the later ones at the
				// source; it is only logged and not rethrown.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeDuration_FailedUpdateMuiXuiVesFile);
			}
		}
		/// <summary>
		/// MUI/XUI/VESファイルをバックアップします。
		/// </summary>
		/// <param name="filePathWithoutExt">バックアップしたいファイル名（拡張子なし）</param>
		/// <returns>バックアップしたファイル名（拡張子なし）</returns>
		string BackupMuiXuiVesFile(string filePathWithoutExt)
		{
			// Each pass takes a system temp file name, strips its extension and uses that base for
			// the three backup copies. It loops until none of the three target names exists, and
			// returns null if any exception occurs.
			string newPathWithoutExt = null;
			ArrayList fileNameList = new ArrayList();

			try 
			{
				while (newPathWithoutExt == null)
				{
					// バックアップ用一時ファイル名取得（ファイル名のみ返す）
					string file = Path.GetTempFileName();
					// The backup base is the temp file's path without its extension, so the copies
					// sit next to the temp file under .ves, .mui and .xui.
					string temppath = Path.GetDirectoryName(file) + "\\" + Path.GetFileNameWithoutExtension(file);
					if (!File.Exists(temppath + ".ves") && !File.Exists(temppath + ".mui") && !File.Exists(temppath + ".xui"))
					{
						// ファイルコピー
						File.Copy(filePathWithoutExt + ".ves", temppath + ".ves");
						File.Copy(filePathWithoutExt + ".mui", temppath + ".mui");
						File.Copy(filePathWithoutExt + ".xui", temppath + ".xui");
						newPathWithoutExt = temppath;
					}
					// Every temp file created, including the one whose base name was accepted, is
					// recorded so the finally block deletes it; the backups use other extensions
					// and survive.
					fileNameList.Add(file);
				}
			}
			catch
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotChangeDuration_FailedUpdateMuiXuiVesFile);
			}
			finally
			{
				// This runs on success and failure alike, so no temp placeholder files are left
				// behind.
				foreach (string file in fileNameList)
				{
					File.Delete(file);
				}
			}

			return newPathWithoutExt;
		}

		/// <summary>
		/// MUI/XUI/VESファイルをリストアします。
		/// </summary>
		/// <param name="restorePathWithoutExt">リストアしたいファイル名（拡張子なし）</param>
		/// <param name="backupPathWithoutExt">リストア時に使用するバックファイル名（拡張子なし）</param>
		void RestoreMuiXuiVesFile(string restorePathWithoutExt, string backupPathWithoutExt)
		{
			try
			{
				// The edited files are deleted first because File.Move cannot overwrite an
				// existing destination. Both helpers log their own errors, and the outer catch
				// swallows anything else.
				DeleteMuiXuiVesFile(restorePathWithoutExt);
				MoveMuiXuiVesFile(backupPathWithoutExt, restorePathWithoutExt);
			}
			catch
			{
			}
		}
		#endregion

		#endregion		//------->>> private Method <<<-------

		#region  PMLMark の操作
		/// <summary>
		/// プレイリストのPMLMarkに名称を付与する。
		/// </summary>
		/// <param name="objectInfo">プレイリストのPMLMarkのObjectInfo</param>
		/// <param name="plMarkName">名称</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult RenamePlMark(IAssetObject objectInfo, string plMarkName)
		{
			// If the fetched object is not a PlayListMarkData, nothing is renamed and Error is
			// returned.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// IAssetObject から PLMARK の実体を取得する
			object plMarkAsset = m_pmng.GetPLMark(objectInfo.ID);

			if (plMarkAsset == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// 成功したなら、その実態により PMLMark のリネーム
			if (plMarkAsset is PlayList.PlayListMarkData)
			{
				PlayList.PlayListMarkData plMark = (PlayList.PlayListMarkData)plMarkAsset;

				plMark.Name = plMarkName;

				result = this.DBUpdate_PlayListMark(plMark);
				// Code -201 is logged as a name that is too long and -200 as a duplicate name; any
				// other failure code is returned without a message here.
				if ((int)result.Code == -201)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameTooLong);
				}
				else if ((int)result.Code == -200)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameAlreadyExists);
				}
			}
			return result;
		}
		#endregion

		#region  SubPath の操作
		/// <summary>
		/// サブパスを追加
		/// </summary>
		/// <param name="playListID">親となるPlayList</param>
		/// <param name="subPathIdx">親となるPlayList内のサブパスの順位置</param>
		/// <param name="subPathId">追加したサブパスのID</param>
		/// <param name="subPathType">サブパスの種類</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult AddSubPath(long playListID, int subPathIdx, ref long subPathId, SubPathType subPathType)
		{
			// Both the local result and the update info for this playlist are used below; the
			// update info records the insertion index.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			this.ClearPlayListUpdateInfo();
			PlayListUpdateInfo plUpdateInfo = this.GetPlayListUpdateInfo(playListID);

			// 親のプレイリストを取得
			PlayList pl = this.GetPlayListProc(playListID);
			if (pl == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// 追加可能チェック
			bool canAdd = StreamCheckRoutine.CanAddSubPath(pl, subPathIdx, subPathType, m_pmng);
			// A refused addition returns Error without logging anything in this method.
			if (! canAdd)
			{
				return result;
			}

			// サブパスクラスを新規作成
			SubPath subPathInfo = (SubPath)m_pmng.NewSubPath();
			if (subPathInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// Sub_path_id 初期設定
			// この時点の init_id は下位に 0xFF が代入されているため、他の有効な値と衝突していない。
			// よって、親のListのindex番目に挿入されてもかまわない。
			subPathId = subPathInfo.ID;

			// ＤＢ更新用の情報を新規に作ったものに初期化
			subPathInfo.ParentObjectID = pl.ID;
			// The new subpath is linked to its parent playlist and given its type before it is
			// inserted at subPathIdx.
			subPathInfo.SubPathType = subPathType;
			// 親Listに、たった今新規に作ったサブパスを挿入
			if (pl.AddSubPath(subPathIdx, subPathInfo).Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}
			// The index is recorded only after the insertion has succeeded.
			plUpdateInfo.AddSubPathIdx(subPathIdx);

			// ＤＢ更新
			result = this.DBUpdate_PlayList(pl, false);
			// Only the playlist is saved; the new subpath object itself is not passed to a
			// DBUpdate call here.
			if (result.Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
			}

			return result;
		}

		/// <summary>
		/// サブパスに名称を付与する。
		/// </summary>
		/// <param name="objectInfo">サブパスの情報</param>
		/// <param name="subPathName">名称</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult RenameSubPath(IAssetObject objectInfo, string subPathName)
		{
			// If the fetched object is not a SubPath, nothing is renamed and Error is returned.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// IAssetObject からサブパスの実体を取得する
			object subPathAsset = m_pmng.GetSubPath(objectInfo.ID);

			if (subPathAsset == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// 成功したなら、その実態によりサブパスのリネーム
			if (subPathAsset is SubPath)
			{
				SubPath subPath = (SubPath)subPathAsset;

				subPath.Name = subPathName;

				result = this.DBUpdate_SubPath(subPath);
				// Codes -201 and -200 get the name-too-long and name-exists messages; other
				// failures pass through silently.
				if ((int)result.Code == -201)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameTooLong);
				}
				else if ((int)result.Code == -200)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameAlreadyExists);
				}
			}
			return result;
		}
		#endregion

		#region  SubPlayItem の操作
		/// <summary>
		/// サブプレイアイテムを追加
		/// </summary>
		/// <param name="playListID">親となるPlayList</param>
		/// <param name="subPathId">親となるサブパス</param>
		/// <param name="subPlayItemIdx">親となるサブパスのSubPlayItemに対する順位置</param>
		/// <param name="subPlayItemId">追加したサブプレイアイテムのID</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult AddSubPlayItem(long playListID, long subPathId, int subPlayItemIdx, ref long subPlayItemId)
		{
			// Unlike AddSubPath, this method does not clear or rebuild the playlist update info.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// 親のプレイリストを取得
			PlayList pl = this.GetPlayListProc(playListID);
			if (pl == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// The subpath is looked up by ID within this playlist, so an ID belonging to another
			// playlist is not found.
			SubPath interestSubPath = pl.GetSubPathByID(subPathId);
			if (interestSubPath == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// 追加可能チェック
			bool canAdd = StreamCheckRoutine.CanAddSubPlayItem(pl, interestSubPath, subPlayItemIdx, m_pmng);
			if (! canAdd)
			{
				return result;
			}

			// サブプレイアイテムクラスを新規作成
			SubPlayItem subPlayItemInfo = (SubPlayItem)m_pmng.NewSubPlayItem();
			if (subPlayItemInfo == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// SubPlayItem_id 初期設定
			// この時点の init_id は下位に 0xFF が代入されているため、他の有効な値と衝突していない。
			// よって、親のListのindex番目に挿入されてもかまわない。
			subPlayItemId = subPlayItemInfo.ID;

			// ＤＢ更新用の情報を新規に作ったものに初期化
			subPlayItemInfo.ParentObjectID = interestSubPath.ID;
			// The sync play item index comes from the newly created object's current value, and
			// that play item must exist in this playlist or the addition fails.
			int syncPlayItemIdx = (int)subPlayItemInfo.Sync_PlayItem_id;
			PlayItem syncPlayItem = pl.GetPlayItemByIdx(syncPlayItemIdx);
			if (syncPlayItem == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}
			subPlayItemInfo.Ref_to_STC_id = 0;			// Sync_PlayItem_id参照のClipInfoが映像ストリームを２本以上持っている場合は、未サポートなので、最初に見つかったものに決め打ち

			// Insertion happens only after the sync play item check, so a failed check leaves the
			// subpath unchanged.
			if (interestSubPath.AddSubPlayItem(subPlayItemIdx, subPlayItemInfo).Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// The sub play item is saved before its subpath, and a failure here returns Error
			// without saving the subpath.
			if (this.DBUpdate_SubPlayItem(subPlayItemInfo).Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}
			// そのサブパスがサブプレイアイテムを１つも保持していない状態から保持する状態になり、strm_path_derection の情報が正確になるため DB更新
			result = this.DBUpdate_SubPath(interestSubPath);
			if (result.Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
			}
			return result;
		}

		/// <summary>
		/// サブプレイアイテムに名称を付与する。
		/// </summary>
		/// <param name="objectInfo">サブプレイアイテムの情報</param>
		/// <param name="subPlayItemName">名称</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult RenameSubPlayItem(IAssetObject objectInfo, string subPlayItemName)
		{
			// If the fetched object is not a SubPlayItem, nothing is renamed and Error is
			// returned.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// IAssetObject からサブプレイアイテムの実体を取得する
			object subPlayItemAsset = m_pmng.GetSubPlayItem(objectInfo.ID);

			if (subPlayItemAsset == null)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return result;
			}

			// 成功したなら、その実態によりサブプレイアイテムのリネーム
			if (subPlayItemAsset is SubPlayItem)
			{
				SubPlayItem subpItem = (SubPlayItem)subPlayItemAsset;

				subpItem.Name = subPlayItemName;

				result = this.DBUpdate_SubPlayItem(subpItem);
				// As with the other rename methods, -201 and -200 are mapped to name messages and
				// the DB result is returned unchanged.
				if ((int)result.Code == -201)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameTooLong);
				}
				else if ((int)result.Code == -200)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NameAlreadyExists);
				}
			}
			return result;
		}
		#endregion
	}
}
