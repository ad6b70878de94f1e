/*
 * Validates stream-editing requests on playlists, sub paths and sub play items before they are
 * applied, returning true to allow the edit and false to reject it. Every rejection first writes
 * an error to the result log window, and problems that don't block the edit are logged as warnings
 * while the method still returns true. The public checks handle selecting elementary streams in a
 * sub play item, combining audio, PG or textST streams with primary audio or secondary video,
 * repeating a sub path, and adding an elementary stream to a clip. Private helpers check a clip
 * added to a sub play item against its synchronised play item and neighbouring sub play items, and
 * guard main path video edits that sub play items depend on.
 */
using System;
using System.Collections;

using QuareTor;
using QuareTor.UI.Log;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Client.ProjectManager;
using QuareTor.Resource;
using QuareTor.Engine.Stream;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Common;
using QuareTor.Common.Error;

namespace QuareTor.Engine.Stream {
	/// <summary>
	/// Check routines for stream editing
	/// </summary>
	public partial class StreamCheckRoutine {

		/// <summary>
		/// Check EVENT for setting clips in a subplayitem
		/// </summary>
		public static bool CanSelectESInSubPlayItem(PlayList playList, SubPath subPath, SubPlayItem subPlayItem, ClipInfo clipInfo,
			ArrayList selIdxListList, ArrayList addSelIdxListList, ArrayList orgSelIdxListList, ProjectMng pmng) {

			// Any missing argument is treated as an internal application error rather than a user
			// mistake.
			if (playList == null || subPath == null || subPlayItem == null || clipInfo == null || selIdxListList == null || addSelIdxListList == null
				|| orgSelIdxListList == null || pmng == null) {

				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			// The sub-check order matters: general selection permission, then composition, then
			// removal of streams used elsewhere; the first failure stops the check, so later
			// helpers can rely on earlier ones having passed.
			if (!IsAllowedToSelectStreamInSubPlayItem(clipInfo, playList, subPath, subPlayItem, addSelIdxListList, pmng)) {

				return false;
			}

			if (!IsAllowedToSelectStreamInSubPlayItemsAboutComposition(subPath, subPlayItem, selIdxListList, pmng)) {

				return false;
			}

			//Cannot remove stream what is used by other subpath
			if (!IsAllowedToRemoveSelectedStreamFromSubPlayItem(playList, subPath, subPlayItem, clipInfo, orgSelIdxListList, pmng)) {

				return false;
			}

			// The STN_table limit is checked against the play item that this sub play item syncs
			// to, found by its Sync_PlayItem_id index; a missing play item is an application
			// error.
			PlayItem playItem = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
			if (playItem == null) {

				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			//Check used stream number in STN_table of playItem associated with subPlayItem to see whether the number of stream selected in subPlayItem will exceed the limit
			for (int i = 0; i <= 6; i++) {

				ArrayList addSelIdxList = (ArrayList)addSelIdxListList[i];
				// A stream type with nothing newly added cannot push the table over its limit, so
				// it is skipped.
				if (addSelIdxList == null || addSelIdxList.Count == 0) {

					continue;
				}

				ArrayList orgSelIdxList = (ArrayList)orgSelIdxListList[i];
				// The limit helper gets both the added and the original selection counts; when the
				// original list for a type is null, the limit check for that type is skipped.
				if (orgSelIdxList != null && IsReachedMaxLimitOfStreamInSTN_table(playItem, (ClipStreamType)i,
					(ushort)addSelIdxList.Count, (ushort)orgSelIdxList.Count)) {

					LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
						ErrMsg.ErrStr_CannotUpdateEsSelectionInSubPlayItem_MaxStreamInStnTable, playItem.ID, playItem.Name);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Check EVENT for enabling primary audio stream mixing with secondary audio stream
		/// </summary>
		public static bool CanSetMixingPriAudioStreamWithSecAudio(PlayItem playItem, 
			CombInfo_SecAudio_PriAudio priAudioCombInfo, ArrayList priAudioStreamIdxList) {

			if (playItem == null || priAudioCombInfo == null || priAudioStreamIdxList == null) {

				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			int priAudioStreamIdx;
			for (int i = 0; i < priAudioStreamIdxList.Count; i++) {

				// Each index must be below the play item's primary audio entry count; for example,
				// with 3 entries, index 3 fails.
				priAudioStreamIdx = (int)priAudioStreamIdxList[i];
				if (playItem.Number_of_primary_audio_stream_entries <= priAudioStreamIdx) {

					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}
			}

			// Only the number of selected indices is checked against the combination limit, not
			// which streams they are.
			if (IsReachedMaxLimitOfCombStreamInSTN_table(StreamType.PrimaryAudio, (ushort)priAudioStreamIdxList.Count)) {

				LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
					ErrMsg.ErrStr_CannotMixSecAudio_MaxStream, playItem.ID, playItem.Name);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Check EVENT for enabling secondary video stream mixing with secondary audio stream
		/// </summary>
		public static bool CanSetCombinationSecondaryAudioStreamWithSecVideo(PlayItem playItem,
			PlayItemStreamInf_SecVideo secVideoInfo, ArrayList secAudioStreamIdxList) {

			if (playItem == null || secVideoInfo == null || secAudioStreamIdxList == null) {

				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			int secAudioStreamIdx;
			PlayItemStreamInf_SecAudio secAudioInfo;
			for (int i = 0; i < secAudioStreamIdxList.Count; i++) {

				// An index at or beyond the secondary audio entry count is rejected before the
				// STN_table lookup, so the lookup only receives in-range indices.
				secAudioStreamIdx = (int)secAudioStreamIdxList[i];
				if (playItem.Number_of_secondary_audio_stream_entries <= secAudioStreamIdx) {

					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				secAudioInfo = playItem.GetSecondaryAudioStreamFromSTN_table(secAudioStreamIdx);
				if (secAudioInfo == null) {

					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				//If assets are not from same clip, warning dialog is displayed
				if (secVideoInfo.StreamParentClipID != secAudioInfo.StreamParentClipID) {
					// Streams from different parent clips are only warned about; the loop goes on
					// and the method can still return true.
					LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
						ErrMsg.ErrStr_CannotCombSecVideo_SecAudioIsNotInSameClip, secAudioInfo.StreamID, secVideoInfo.StreamID);
				}
			}

			// The count check runs after all per-stream checks, so an out-of-range index is
			// reported before a limit overflow.
			if (IsReachedMaxLimitOfCombStreamInSTN_table(StreamType.SecondaryAudio, (ushort)secAudioStreamIdxList.Count)) {

				LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
					ErrMsg.ErrStr_CannotCombSecVideo_MaxSecAudioStream, playItem.ID, playItem.Name);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Check EVENT for enabling secondary video stream mixing with PG streams or textST stream
		/// </summary>
		public static bool CanSetCombinationPG_textSTStreamWithSecVideo(PlayItem playItem, 
			CombInfo_SecVideo_PGTextSTForPiP pgTextSTCombInfo, ArrayList pgTextSTStreamIdxList) {

			if (playItem == null || pgTextSTCombInfo == null || pgTextSTStreamIdxList == null) {

				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			int pgTextSTStreamIdx;
			for (int i = 0; i < pgTextSTStreamIdxList.Count; i++) {

				pgTextSTStreamIdx = (int)pgTextSTStreamIdxList[i];
				// Same bound check as the audio variants, against the PG/textST entry count of the
				// play item.
				if (playItem.Number_of_PG_textST_stream_entries <= pgTextSTStreamIdx) {

					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}
			}

			if (IsReachedMaxLimitOfCombStreamInSTN_table(StreamType.PG_TextST, (ushort)pgTextSTStreamIdxList.Count)) {

				LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
					ErrMsg.ErrStr_CannotCombSecVideo_MaxPgTextSTStream, playItem.ID, playItem.Name);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Check EVENT for adding clip to subplayitem
		/// </summary>
		private static bool CanAddClip_AboutSubPlayItemPresentationTime(PlayList playList, SubPath subPath,
			SubPlayItem subPlayItem, ClipInfo clipInfo, StreamCommon.SubPlayItemSyncInf spiSyncInf, PlayItem syncPlayItem,
			ArrayList selIdxListList, ProjectMng pmg) {

			// The out frame mode is not read again here; the frame mode used below comes from the
			// sync clip's video asset instead.
			TCFrameMode tcFrameMode;
			ulong clipDurationBySelectESList = ClipStreamLib.GetClipTimeBySelectES(clipInfo, selIdxListList, true, out tcFrameMode);
			// A selection with zero duration can't be placed on the timeline at all, so this is a
			// hard error.
			if (clipDurationBySelectESList == 0) {

				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddClipToSubPlayItem_DurationIsZero);
				return false;
			}

			ClipInfo syncClipInfo = pmg.GetClipInfo(syncPlayItem.ClipInfoID) as ClipInfo;
			// Without the sync play item's clip no frame rate or IN time can be derived, so the
			// check fails without its own log entry.
			if (syncClipInfo == null) {
				return false;
			}

			ClipStreamInfo refClipStreamInfo;
			// Only these four application types get the unit conversion below; for any other type
			// the raw duration from the first call is used.
			if (clipInfo.ApplicationType == ClipInfo.ApplicationTypes.MovieApplication || clipInfo.ApplicationType == ClipInfo.ApplicationTypes.TimebaseSlideshow ||
				clipInfo.ApplicationType == ClipInfo.ApplicationTypes.ChapterMovie || clipInfo.ApplicationType == ClipInfo.ApplicationTypes.Karaoke) {

				ConvertTime streamDuration = ClipStreamLib.GetClipTimeBySelectES(clipInfo, selIdxListList, true, out refClipStreamInfo);
				if (refClipStreamInfo != null) {

					// Conversion happens only when the reference stream is video or IG.
					if (refClipStreamInfo.ClipStreamType == ClipStreamType.Video || refClipStreamInfo.ClipStreamType == ClipStreamType.IG) {

						if (syncClipInfo != null && syncClipInfo.HasVideoStream) {
							// When the sync clip has video, its frame rate sets the ConvertTime
							// frame mode, so the duration is re-expressed in the sync video's
							// timing.
							streamDuration = new ConvertTime(ClipStreamLib.VideoFrameRateToTCFrameMode(((VideoAsset)syncClipInfo.VideoStream.StreamAsset).FrameRateCode));
						}

						// Assigning PTS and reading PTSClock turns the selected-stream duration
						// into the value compared with play item times below.
						streamDuration.PTS = clipDurationBySelectESList;
						clipDurationBySelectESList = streamDuration.PTSClock;
					}
				}
			}

			// The span used for the end-of-sub-play-item checks is half the derived duration, e.g.
			// 90000 becomes 45000.
			ulong clipDurationBySelectESListMax = (clipDurationBySelectESList / 2);

			//Get time of clip accompany with syncPlayItem
			ArrayList playItemUsedStreamInfoList;
			// Only for this sub path type is the span shortened further by the offset into the
			// sync play item plus how far that play item's IN_time lies past the clip's IN time
			// for the streams it uses.
			if (subPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES) {

				playItemUsedStreamInfoList = ClipStreamLib.GetUsedStreamList(pmg, syncPlayItem);
				clipDurationBySelectESListMax = (clipDurationBySelectESListMax
					- (spiSyncInf.OffsetFromSyncfPlayItem + (syncPlayItem.IN_time - ClipStreamLib.GetPlayItemINTime(syncClipInfo, playItemUsedStreamInfoList))));
			}

			// A sub play item must start strictly before the sync play item ends; with IN_time
			// 1000, offset 500 and OUT_time 1500, the start equals OUT_time and the add fails.
			if ((syncPlayItem.IN_time + spiSyncInf.OffsetFromSyncfPlayItem) >= syncPlayItem.OUT_time) {
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
					ErrMsg.ErrStr_CannotAddClipToSubPlayItem_SpiInMoreThanPiOut);
				return false;
			}

			//Display warning if synced subPlayItem time is outside of PlayItem
			if ((syncPlayItem.IN_time + spiSyncInf.OffsetFromSyncfPlayItem + clipDurationBySelectESListMax) > syncPlayItem.OUT_time
				&& subPath.SubPathType != SubPathType.OutOfMux_ASync_PiP) {
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
					ErrMsg.ErrStr_CannotAddClipToSubPlayItem_SpiOutMoreThanPiOut);
			}

			// Connection-condition mismatches are reported as warnings only; a result code not
			// listed below is ignored and the add still proceeds.
			AuthAppResult result = ClipStreamLib.CheckSpConnectionWithSyncPlayItem(subPlayItem, subPath, syncPlayItem, playList);
			if (!result.IsResultSuccess) {

				if (result.Code == AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemSyncNonSeamlessPlayItemIsSeamless) {

					LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
						ErrMsg.ErrStr_SpConnectionCondition_SubPlayItemSyncNonSeamlessPlayItemIsSeamless);

				} else if (result.Code == AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemSyncSeamlessPlayItemIsNotSeamless) {

					LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
						ErrMsg.ErrStr_SpConnectionCondition_SubPlayItemSyncSeamlessPlayItemIsNotSeamless);

				} else if (result.Code == AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemSyncSeamlessConcatenatedPlayItemIsNotSeamlessConcatenated) {

					LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
						ErrMsg.ErrStr_SpConnectionCondition_SubPlayItemSyncSeamlessConcatenatedPlayItemIsNotSeamlessConcatenated);
				}
			}

			// The position of the edited sub play item is found so that the gap and seamless
			// checks below apply only to the entry directly before it.
			int spIdx = subPath.GetSubPlayItemIdxByID(subPlayItem.ID);
			SubPlayItem spiToCheck;
			for (int i = 0; i < subPath.Number_of_SubPlayItems; i++) {

				spiToCheck = subPath.GetSubPlayItemByIdx(i);
				if (spiToCheck == null) {

					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				// The sub play item being edited and entries without a clip take no part in
				// ordering, overlap or gap checks.
				if (spiToCheck.ID == subPlayItem.ID || !spiToCheck.HasClip) {
					continue;
				}

				// Entries synced to an earlier play item are compared only when they sit
				// immediately before the edited one.
				if (spiToCheck.Sync_PlayItem_id < spiSyncInf.SyncPlayItemIdx) {

					if (i == spIdx - 1) {

						// The earlier entry's end is its sync start plus its own length; with sync
						// start 1000, IN 0 and OUT 9000 it ends at 10000.
						ulong prevSpiEndTime = (spiToCheck.Sync_start_PTS_of_PlayItem + (spiToCheck.SubPlayItem_OUT_time - spiToCheck.SubPlayItem_IN_time));
						ulong currentSpiStartTime = spiSyncInf.OffsetFromSyncfPlayItem;
						PlayItem playItem = playList.GetPlayItemByIdx((int)spiToCheck.Sync_PlayItem_id);
						if (playItem != null) {
							// The new start is the offset plus the length of the earlier entry's
							// play item; offset 2000 plus a 9000-long play item gives 11000, a gap
							// of 1000 from the previous end.
							currentSpiStartTime += (playItem.OUT_time - playItem.IN_time);
						}
						// A positive gap below 135000 draws the Gap3Sec warning, and an end past
						// the new start draws an overlap warning; neither rejects the add.
						if (prevSpiEndTime < currentSpiStartTime && (currentSpiStartTime - prevSpiEndTime) < 135000) {

							LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
								ErrMsg.ErrStr_CannotAddClipToSubPlayItem_Gap3Sec, spiToCheck.ID, spiToCheck.Name, subPlayItem.ID, subPlayItem.Name);

						} else if (prevSpiEndTime > currentSpiStartTime) {

							LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
								ErrMsg.ErrStr_CannotAddClipToSubPlayItem_OverlapSubPlayItem,
								subPlayItem.ID, subPlayItem.Name, spiToCheck.ID, spiToCheck.Name);
						}
					}

				} else {

					// A sub play item listed before the edited one must not sync to a later play
					// item, so this order break is a hard error.
					if (spiToCheck.Sync_PlayItem_id > spiSyncInf.SyncPlayItemIdx) {

						LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
							ErrMsg.ErrStr_CannotAddClipToSubPlayItem_SyncPiIdLessThanPrevious, spiToCheck.ID, spiToCheck.Name);
						return false;

					} else {	//Sync_PlayItem_id of current subPlayItem and spiToCheck is same

						// Within the same play item, start times must strictly ascend; an existing
						// entry starting at or after the new offset rejects the add.
						if (spiToCheck.Sync_start_PTS_of_PlayItem >= spiSyncInf.OffsetFromSyncfPlayItem) {

							LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
								ErrMsg.ErrStr_CannotAddClipToSubPlayItem_InTimeLessThanPrevious, spiToCheck.ID, spiToCheck.Name);
							return false;
						}

						ulong curSpiStartTime = spiSyncInf.OffsetFromSyncfPlayItem;
						// The new entry's range runs from its offset over the shortened span; e.g.
						// offset 5000 with span 3000 covers 5000 to 8000.
						ulong curSpiEndTime = (spiSyncInf.OffsetFromSyncfPlayItem + clipDurationBySelectESListMax);
						ulong tempSpiStartTime = spiToCheck.Sync_start_PTS_of_PlayItem;
						ulong tempSpiEndTime = (spiToCheck.Sync_start_PTS_of_PlayItem + (spiToCheck.SubPlayItem_OUT_time - spiToCheck.SubPlayItem_IN_time));

						//If IN_time or OUT_time of adding subPlayItem is in time range of other subPlayItem, warning dialog is displayed
						if ((curSpiStartTime >= tempSpiStartTime && curSpiStartTime < tempSpiEndTime)
							|| (curSpiEndTime > tempSpiStartTime && curSpiEndTime <= tempSpiEndTime)) {
							LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
								ErrMsg.ErrStr_CannotAddClipToSubPlayItem_OverlapSubPlayItem,
								subPlayItem.ID, subPlayItem.Name, spiToCheck.ID, spiToCheck.Name);

						} else if (i == (spIdx - 1)) {

							// Gap and connection checks apply only to the entry directly before
							// the edited one and only when no overlap was found.
							if (tempSpiEndTime < curSpiStartTime && (curSpiStartTime - tempSpiEndTime) < 135000) {

								LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
									ErrMsg.ErrStr_CannotAddClipToSubPlayItem_Gap3Sec, spiToCheck.ID, spiToCheck.Name, subPlayItem.ID, subPlayItem.Name);
							}

							//If correct setting of SP_connection_condition is not done, log warning
							if ((tempSpiEndTime == curSpiStartTime && subPlayItem.Sp_Connection_Condition != SpConnectionCondition.SeamlessConcatenated)
								|| (tempSpiEndTime != curSpiStartTime && subPlayItem.Sp_Connection_Condition == SpConnectionCondition.SeamlessConcatenated)) {

								LogCtrl.OutPut(LogWindowType.Result, LogType.Warning,
									ErrMsg.ErrStr_Invalid_SubPlayItemHasNoTimeGapIsSeamlessConcatenated);
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Check EVENT for setting whether sub path is repeated or not
		/// </summary>
		public static bool CanSetRepeateSubPath(SubPath subPath, bool is_repeat_SubPath) {

			// Turning repeat off always passes.
			if (!is_repeat_SubPath) {
				return true;
			}

			// Only sub paths for browsable slideshow primary audio may repeat; any other type is
			// rejected.
			if (is_repeat_SubPath && subPath.SubPathType != SubPathType.PrimaryAudioForBrowsableSlideShow) {

				LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
					ErrMsg.ErrStr_CannotSetRepeatSubPath);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Check EVENT for editing main path video of playlist about relation with spi
		/// </summary>
		private static bool CanEditMainPathVideoAboutSpiRelation(PlayList refPlayList, PlayItem refPlayItem, int refAngleIdx, EditType editType) {

			// Only angle 0 is guarded; edits to other angles pass without checking sub play items.
			if (refAngleIdx != 0) {
				return true;
			}

			int refPlayItemIdx = refPlayList.GetPlayItemIndex(refPlayItem.ID);
			SubPath subPath;
			SubPlayItem spItem = null;
			// Every sub play item of every sub path is scanned, and the first dependent one found
			// rejects the edit.
			for (int idx1 = 0; idx1 < refPlayList.Number_of_SubPaths; idx1++) {

				subPath = refPlayList.GetSubPathByIdx(idx1);
				if (subPath == null || subPath.Number_of_SubPlayItems == 0) {
					continue;
				}

				for (int idx2 = 0; idx2 < subPath.Number_of_SubPlayItems; idx2++) {

					spItem = subPath.GetSubPlayItemByIdx(idx2);
					if (spItem == null) {
						continue;
					}

					//If subpath type where sync ref to play item
					if (StreamLimitInfo.IsPermitedOfSyncToPlayItem(subPath.SubPathType)) {

						if (spItem.HasClip && refPlayItemIdx == (int)spItem.Sync_PlayItem_id) {

							string logStr = null;

							// The message is chosen from the edit type so the log names the
							// operation that was refused.
							if (editType == EditType.RemoveClipFromPlayItem) {
								logStr = ErrMsg.ErrStr_CannotRemoveClipFromPlayItem_SyncBySubPlayItem;
							} else if (editType == EditType.RemoveESFromClip) {
								logStr = ErrMsg.ErrStr_CannotRemoveVideoFromClip_SyncBySubPlayItem;
							} else if (editType == EditType.SetESTime) {
								logStr = ErrMsg.ErrStr_CannotSetVideoTimeInClip_SyncBySubPlayItem;
							} else if (editType == EditType.RemoveSelectionFromPlayItem) {
								logStr = ErrMsg.ErrStr_CannotRemoveVideoFromPlayItem_SyncBySubPlayItem;
							} else if (editType == EditType.UpdateObjTimeWithUpdatingAsset) {
								logStr = ErrMsg.ErrStr_CannotReplaceVideoInClip_SyncBySubPlayItem;
							} else if (editType == EditType.ChangePLMarkDuration) {
								logStr = ErrMsg.ErrStr_CannotChangePLMarkDuration_SyncBySubPlayItem;
							}

							LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
								logStr, refPlayItem.ID, refPlayItem.Name, refPlayList.ID, refPlayList.Name, spItem.ID, spItem.Name);
							return false;
						}

					} else {

						//If subpath type where not sync to play item, first play item is referred
						if (spItem.HasClip && refPlayItemIdx == 0) {

							string logStr = null;

							if (editType == EditType.RemoveClipFromPlayItem) {
								logStr = ErrMsg.ErrStr_CannotRemoveClipFromPlayItem_RefBySubPlayItem;
							} else if (editType == EditType.RemoveESFromClip) {
								logStr = ErrMsg.ErrStr_CannotRemoveVideoFromClip_RefBySubPlayItem;
							} else if (editType == EditType.SetESTime) {
								logStr = ErrMsg.ErrStr_CannotSetVideoTimeInClip_RefBySubPlayItem;
							} else if (editType == EditType.RemoveSelectionFromPlayItem) {
								logStr = ErrMsg.ErrStr_CannotRemoveVideoFromPlayItem_RefBySubPlayItem;
							} else if (editType == EditType.UpdateObjTimeWithUpdatingAsset) {
								logStr = ErrMsg.ErrStr_CannotReplaceVideoInClip_RefBySubPlayItem;
							} else if (editType == EditType.ChangePLMarkDuration) {
								logStr = ErrMsg.ErrStr_CannotChangePLMarkDuration_RefBySubPlayItem;
							}

							LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
								logStr, refPlayItem.ID, refPlayItem.Name, refPlayList.ID, refPlayList.Name, spItem.ID, spItem.Name);
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Check EVENT for adding ES to clip
		/// </summary>
		public static bool IsAllowedESToAddToClip(AbstractAsset abstractAsset, ClipStreamType clipStreamType) {

			//Check stream codingType/streamType is correct or not
			if (clipStreamType < ClipStreamType.Video || clipStreamType > ClipStreamType.EndStreamType) {

				LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
					ErrMsg.ErrStr_CannotAddEsToClip_AssetCodingTypeIsInvalid);
				return false;
			}

			//Check start time and end time of stream
			ulong scrStart = 0;
			ulong scrEnd = 0;
			if (abstractAsset is VideoAsset) {

				VideoAsset videoAsset = abstractAsset as VideoAsset;

				//Check frame rate preset and selected asset
				bool isSecondVideo = (clipStreamType == ClipStreamType.SecondaryVideo ? true : false);
				if (!IsAllowedVideoESToAddToClip(videoAsset, isSecondVideo)) {
					return false;
				}

				TCFrameMode tcFrameMode = ClipStreamLib.VideoFrameRateToTCFrameMode(videoAsset.FrameRateCode);
				// Video start is stored as a timecode, so it is converted to PTS using the asset's
				// frame mode and drop-frame flag before its duration is added.
				scrStart = TimeConverter.TimeCodeToPTS(videoAsset.DataStartTime, tcFrameMode, videoAsset.IsDropFrame);
				scrEnd = scrStart + videoAsset.Duration;

			} else if (abstractAsset is AudioAsset) {

				AudioAsset audioAsset = abstractAsset as AudioAsset;

				//Check sample rate and selected asset
				if (!IsAllowedAudioESToAddToClip(audioAsset)) {
					return false;
				}

				// Audio start and duration are used directly, without timecode conversion.
				scrStart = audioAsset.DataStartTime;
				scrEnd = scrStart + audioAsset.duration;

			} else if (abstractAsset is PGAsset) {

				PGAsset pgAsset = abstractAsset as PGAsset;

				//Check stream width and height
				if (!IsAllowedPGESToAddToClip(pgAsset)) {
					return false;
				}

				scrStart = pgAsset.StartTime;
				scrEnd = pgAsset.EndTime;

			} else if (abstractAsset is IGAsset) {

				IGAsset igAsset = abstractAsset as IGAsset;

				//Check stream width and height
				if (!IsAllowedIGESToAddToClip(igAsset)) {
					return false;
				}

				ClipStreamLib.GetIGStartEndTime(igAsset, ref scrStart, ref scrEnd);

				//If the start time and end time of IG is 0 and showing frame of asset is 1, end time is started time +2
				if (scrStart >= scrEnd) {
					scrEnd = scrStart + 2;
				}

			} else if (abstractAsset is TextSTAsset) {

				TextSTAsset textSTAsset = abstractAsset as TextSTAsset;

				//Check stream width and height
				if (!IsAllowedTextSTESToAddToClip(textSTAsset)) {
					return false;
				}

				ClipStreamLib.GetTextSTStartEndTime(textSTAsset, ref scrStart, ref scrEnd);

			} else {

				// An asset of any other class can't be placed in a clip and is treated as an
				// application error.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			// Reversed and zero-length ranges get separate messages; for other asset types these
			// checks reject any ES with no positive duration.
			if (scrStart > scrEnd) {

				LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
					ErrMsg.ErrStr_CannotAddEsToClip_StartTimeIsMoreThanEndTime);
				return false;
			}

			if (scrStart == scrEnd) {

				LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
					ErrMsg.ErrStr_CannotAddEsToClip_DurationIsZero);
				return false;
			}

			return true;
		}
	}
}
