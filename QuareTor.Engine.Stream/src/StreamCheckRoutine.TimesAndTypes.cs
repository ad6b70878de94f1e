/*
 * Validation helpers for editing a play list. They decide whether a TextST stream can be removed,
 * whether a clip's stream timing may be set or has changed, and whether a sub path type fits both
 * the main path's clips and the play list's other sub paths. They also check play-back type, UO
 * mask and play item connection condition values. Private checks return a bool: several write an
 * error to the result log before returning false, while IsAllowedToChangeClipStreamTimeInf and
 * CheckSubPathAboutApptypeOfMainPath return false silently. The public Chk methods return an
 * AuthAppResult, and ChkPlayItemConnectCondition writes the requested condition into the target
 * play item only while CheckConnectCondition runs.
 */
using System.Collections;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream
{
	public partial class StreamCheckRoutine
	{

		/// <summary>
		/// Decides whether a TextST stream may be removed for one of five edit types. It looks up
		/// the stream in the clip, then the play item that the sub play item syncs to, then the
		/// stream's index in that play item's STN table. It refuses when the stream or play item is
		/// not found, when a secondary video stream references that index (logging a message
		/// specific to the edit type), or when the edit type is none of the five handled.
		/// </summary>
		private static bool IsAllowedToRemoveTextSTESForRefSubPlayItem(PlayList refPlayList, SubPlayItem refSubPlayItem, ClipInfo clipInfo,
			TextSTAsset textStAsset, ProjectMng pmg, EditType editType)
		{
			// Starts false so that a missing stream, a missing play item or an unhandled edit type
			// all fall through to a refusal.
			bool blnResult = false;

			ClipStreamInfo textStStreamInfo = clipInfo.GetClipStreamInfo(ClipStreamType.TextST, textStAsset.ID);
			if (null != textStStreamInfo)
			{
				// Sync_PlayItem_id is cast to int and used as a position in the play list, so the
				// lookup is by index rather than by ID.
				PlayItem refPlayItem = refPlayList.GetPlayItemByIdx((int)refSubPlayItem.Sync_PlayItem_id);
				if (null != refPlayItem)
				{
					// The reference checks below work on this STN index, searched among PG/TextST
					// entries that belong to this sub play item.
					int textStStreamIdxInSTNTable = refPlayItem.GetStreamIdxInSTN_table(StreamType.PG_TextST, ObjectType.SubPlayItem, refSubPlayItem.ID, textStStreamInfo);

					// The sub path, sub play item and clip removals pass ClipStreamLib the object
					// type and ID of what is being removed; the clip-removal and selection-removal
					// cases ask the play item directly with only the index.
					if (EditType.RemoveSubPathFromPlayList == editType)
					{
						// ÇPÅD Main Path Ç "Other" Ç® ÇÊÇ— "PiP" Ç» 2ndVideo Sub Path Çç›èúÇ∑ÇÈèÍçá
						if (ClipStreamLib.IsReferencedPgTextStBySecVideo(refPlayItem, textStStreamIdxInSTNTable, ObjectType.SubPath, refSubPlayItem.ParentObjectID, pmg))
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSubPathTextSt_RefBySecVideo,
								textStAsset.Name, clipInfo.Name);
						}
						else
						{
							blnResult = true;
						}
					}
					else if (EditType.RemoveSubPlayItemFromSubPath == editType)
					{
						// ÇPÅD Main Path Ç® ÇÊÇ— "Other" Ç "PiP" Ç» 2ndVideo SubPlayItem Çç›èúÇ∑ÇÈèÍçá
						if (ClipStreamLib.IsReferencedPgTextStBySecVideo(refPlayItem, textStStreamIdxInSTNTable, ObjectType.SubPlayItem, refSubPlayItem.ID, pmg))
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSubPlayItemTextSt_RefBySecVideo,
								textStAsset.Name, clipInfo.Name);
						}
						else
						{
							blnResult = true;
						}
					}
					else if (EditType.RemoveClipFromSubPlayItem == editType)
					{
						// ÇPÅD Main Path Ç® ÇÊÇ— "Other" Ç "PiP" Ç» 2ndVideo SubPlayItem Çç›èúÇ∑ÇÈèÍçá
						if (refPlayItem.IsReferencedPgTextStBySecVideo(textStStreamIdxInSTNTable))
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveClipFromSubPlayItemTextSt_RefBySecVideo,
								textStAsset.Name);
						}
						else
						{
							blnResult = true;
						}
					}
					else if (EditType.RemoveESFromClip == editType)
					{
						// ÇPÅD Main Path Ç® ÇÊÇ— "Other" Ç "PiP" Ç» 2ndVideo SubPlayItem Çç›èúÇ∑ÇÈèÍçá
						if (ClipStreamLib.IsReferencedPgTextStBySecVideo(refPlayItem, textStStreamIdxInSTNTable, ObjectType.ClipInfo, clipInfo.ID, pmg))
						{
							// Unlike the other branches, this message takes no asset or clip name.
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveTextStFromClip_RefBySecVideo);
						}
						else
						{
							blnResult = true;
						}
					}
					else if (EditType.RemoveSelectionFromSubPlayItem == editType)
					{
						// 3)Main Path Ç® ÇÊÇ— "Other" Ç® ÇÊÇ— "PiP" Ç» 2ndAudio SubPlayItem Çç›èúÇ∑ÇÈèÍçá
						if (refPlayItem.IsReferencedPgTextStBySecVideo(textStStreamIdxInSTNTable))
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveTextStFromSubPlayItem_RefBySecAudio,
								textStAsset.Name);
						}
						else
						{
							blnResult = true;
						}
					}
				}
			}
			return blnResult;
		}

		/// <summary>
		/// Clips used by no play item, and secondary audio or secondary video streams, pass without
		/// any check. Otherwise every play item that references the clip must allow the new ES
		/// time, and the first refusal ends the loop.
		/// </summary>
		private static bool IsAllowedToSetESTimeForRefParentItem(ClipInfo clipInfo, ClipStreamType clipStreamType, AbstractAsset abstractAsset, ProjectMng pmg)
		{
			if (true == clipInfo.IsUsedByPlayItem && ClipStreamType.SecondaryAudio != clipStreamType && ClipStreamType.SecondaryVideo != clipStreamType)
			{
				ArrayList allPlayItemRefs = clipInfo.AllPlayItemRefs;
				// Each element of the ArrayList is cast to RefPlayItemInfo by the foreach.
				foreach (ClipInfo.RefPlayItemInfo refPlayItemInfo in allPlayItemRefs)
				{
					if (false == StreamCheckRoutine.IsAllowedToSetESTimeForRefPlayItem(clipInfo, refPlayItemInfo, abstractAsset, pmg))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Resolves the reference to its play list and then its play item through the project
		/// manager; either lookup failing is logged as an application error and refuses. Only
		/// assets whose coding type maps to Video are checked further, and any other stream type is
		/// allowed.
		/// </summary>
		private static bool IsAllowedToSetESTimeForRefPlayItem(ClipInfo clipInfo, ClipInfo.RefPlayItemInfo refPlayItemInfo,
			AbstractAsset asset, ProjectMng pmg)
		{
			PlayList refPlayList = (PlayList)pmg.GetPlayList(refPlayItemInfo.PlayListID);
			if (null == refPlayList)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}
			PlayItem refPlayItem = refPlayList.GetPlayItemByID(refPlayItemInfo.PlayItemID);
			if (null == refPlayItem)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			// The angle stored in the reference selects which main-path video angle the sub play
			// item relation check examines.
			int videoAngleIdx = refPlayItemInfo.AngleID;
			if (ClipStreamType.Video == ClipInfo.GetStreamType(asset.CodingType, false))
			{

				bool blnIsAllowed = StreamCheckRoutine.CanEditMainPathVideoAboutSpiRelation(refPlayList, refPlayItem, videoAngleIdx,
					EditType.SetESTime);
				if (false == blnIsAllowed)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Reports whether replacing oldStreamAssetObj with streamAssetObj changes the clip
		/// stream's time information, with the comparison chosen by stream type. Both assets are
		/// cast to the class that the stream type implies. Stream types without a case report no
		/// change.
		/// </summary>
		private static bool IsClipStreamTimeInfChanged(ClipStreamType clipStreamType, AbstractAsset streamAssetObj,
			AbstractAsset oldStreamAssetObj, ClipStreamInfo clipStreamInfo)
		{
			// Start and end slots filled through ref parameters by the IG and TextST helpers; only
			// their differences are compared.
			ulong nowStreamStartTime = 0;
			ulong nowStreamEndTime = 0;
			ulong oldStreamStartTime = 0;
			ulong oldStreamEndTime = 0;

			// Streamä«É}ÉlÅ[ÉWÇ…ÅAéQè∆í noopîzóŒ NullPointerException
			if (oldStreamAssetObj == null)
			{
				// A missing previous asset counts as a change without looking at the new asset.
				return true;
			}

			switch (clipStreamType)
			{
				// For video, any non-zero stored offset, a stored duration different from the new
				// asset's, a different start PTS, or a different duration between the old and new
				// assets counts as a change.
				case ClipStreamType.Video:
				case ClipStreamType.SecondaryVideo:
					{
						VideoAsset oldVideo = (VideoAsset)oldStreamAssetObj;
						VideoAsset nowVideo = (VideoAsset)streamAssetObj;
						// Each asset's own frame-rate code picks its timecode mode, so both start
						// timecodes are converted to PTS before comparing; equal PTS from
						// different frame rates counts as unchanged.
						TCFrameMode oldTcFrameMode = ClipStreamLib.VideoFrameRateToTCFrameMode(oldVideo.FrameRateCode);
						TCFrameMode nowTcFrameMode = ClipStreamLib.VideoFrameRateToTCFrameMode(nowVideo.FrameRateCode);

						// Offset
						if (0 != clipStreamInfo.TimeInf.Offset)
						{
							return true;
						}
						// Duration
						if (clipStreamInfo.TimeInf.Duration != nowVideo.Duration)
						{
							return true;
						}
						// IN_time
						if (TimeConverter.TimeCodeToPTS(oldVideo.DataStartTime, oldTcFrameMode, oldVideo.IsDropFrame) != TimeConverter.TimeCodeToPTS(nowVideo.DataStartTime, nowTcFrameMode, nowVideo.IsDropFrame))
						{
							return true;
						}
						// OUT_time
						if (oldVideo.Duration != nowVideo.Duration)
						{
							return true;
						}

						break;
					}
				// Audio has no start-time comparison; only the offset, the stored duration and the
				// old-versus-new duration are checked.
				case ClipStreamType.PrimaryAudio:
				case ClipStreamType.SecondaryAudio:
					{
						AudioAsset oldAudio = (AudioAsset)oldStreamAssetObj;
						AudioAsset nowAudio = (AudioAsset)streamAssetObj;

						// Offset
						if (0 != clipStreamInfo.TimeInf.Offset)
						{
							return true;
						}
						// Duration
						if (clipStreamInfo.TimeInf.Duration != nowAudio.duration)
						{
							return true;
						}
						// OUT_time
						if (oldAudio.duration != nowAudio.duration)
						{
							return true;
						}

						break;
					}
				// IG and TextST compare only lengths (end minus start), so a shift that keeps the
				// length is not a change. Example: old 100..400 and new 250..550 both give 300, so
				// this case reports no change.
				case ClipStreamType.IG:
					{
						IGAsset oldIg = (IGAsset)oldStreamAssetObj;
						IGAsset nowIg = (IGAsset)streamAssetObj;

						// Duration
						ClipStreamLib.GetIGStartEndTime(oldIg, ref oldStreamStartTime, ref oldStreamEndTime);
						ClipStreamLib.GetIGStartEndTime(nowIg, ref nowStreamStartTime, ref nowStreamEndTime);

						if ((nowStreamEndTime - nowStreamStartTime) != (oldStreamEndTime - oldStreamStartTime))
						{
							return true;
						}

						break;
					}
				// PG compares EndTime minus StartTime of the old and new assets directly, with no
				// helper.
				case ClipStreamType.PG:
					{
						PGAsset pgAsset = (PGAsset)oldStreamAssetObj;
						PGAsset newPgAsset = (PGAsset)streamAssetObj;

						if ((pgAsset.EndTime - pgAsset.StartTime) != (newPgAsset.EndTime - newPgAsset.StartTime))
						{
							return true;
						}
						break;
					}

				case ClipStreamType.TextST:
					{
						// Duration
						TextSTAsset textSTAsset = (TextSTAsset)oldStreamAssetObj;
						TextSTAsset newTextSTAsset = (TextSTAsset)streamAssetObj;

						ClipStreamLib.GetTextSTStartEndTime(textSTAsset, ref oldStreamStartTime, ref oldStreamEndTime);
						ClipStreamLib.GetTextSTStartEndTime(newTextSTAsset, ref nowStreamStartTime, ref nowStreamEndTime);

						if ((nowStreamEndTime - nowStreamStartTime) != (oldStreamEndTime - oldStreamStartTime))
						{
							return true;
						}
						break;
					}
			}
			// Also reached for stream types that have no case above.
			return false;
		}

		/// <summary>
		/// Refuses a stream whose computed length is zero; any other value is allowed. Video, audio
		/// and IG use as casts, so an asset of another class skips the test and is allowed, while
		/// PG and TextST use direct casts. Stream types without a case are allowed.
		/// </summary>
		private static bool IsAllowedToChangeClipStreamTimeInf(ClipStreamType clipStreamType, AbstractAsset streamAssetObj)
		{
			bool blnIsAllowed = true;
			ulong streamStartTime = 0;
			ulong streamEndTime = 0;

			switch (clipStreamType)
			{
				case ClipStreamType.Video:
				case ClipStreamType.SecondaryVideo:
					VideoAsset videoAssetObj = streamAssetObj as VideoAsset;
					if (null != videoAssetObj)
					{
						TCFrameMode tcFrameMode = ClipStreamLib.VideoFrameRateToTCFrameMode(videoAssetObj.FrameRateCode);
						streamStartTime = TimeConverter.TimeCodeToPTS(videoAssetObj.DataStartTime, tcFrameMode, videoAssetObj.IsDropFrame);
						// End is start plus Duration, so the test below amounts to Duration being
						// 0. Example: start 90000 and Duration 0 give a difference of 0 and a
						// refusal.
						streamEndTime = streamStartTime + (videoAssetObj.Duration);
						if (0 == (streamEndTime - streamStartTime))
						{
							blnIsAllowed = false;
						}
					}
					break;

				case ClipStreamType.PrimaryAudio:
				case ClipStreamType.SecondaryAudio:
					AudioAsset audioAssetObj = streamAssetObj as AudioAsset;
					if (null != audioAssetObj)
					{
						streamStartTime = audioAssetObj.DataStartTime;
						streamEndTime = streamStartTime + (audioAssetObj.duration);
						if (0 == (streamEndTime - streamStartTime))
						{
							blnIsAllowed = false;
						}
					}
					break;

				case ClipStreamType.IG:
					IGAsset igAssetObj = streamAssetObj as IGAsset;
					if (null != igAssetObj)
					{
						ClipStreamLib.GetIGStartEndTime(igAssetObj, ref streamStartTime, ref streamEndTime);
						// With unsigned values, 0 >= difference holds only when the difference is
						// exactly zero.
						if (0 >= (streamEndTime - streamStartTime))
						{
							blnIsAllowed = false;
						}
					}
					break;

				case ClipStreamType.PG:
					PGAsset pgAssetObj = (PGAsset)streamAssetObj;
					if (0 == (pgAssetObj.EndTime - pgAssetObj.StartTime))
					{
						blnIsAllowed = false;
					}
					break;

				case ClipStreamType.TextST:
					TextSTAsset textSTAssetObj = (TextSTAsset)streamAssetObj;
					ClipStreamLib.GetTextSTStartEndTime(textSTAssetObj, ref streamStartTime, ref streamEndTime);
					if (0 == (streamEndTime - streamStartTime))
					{
						blnIsAllowed = false;
					}
					break;
			}

			return blnIsAllowed;
		}

		/// <summary>
		/// Walks every play item and checks that the application type of its clip fits the sub path
		/// type being added. The first mismatch is logged with the play item ID and name and the
		/// two types as integers, and the method refuses. Play items whose clip cannot be found are
		/// skipped, and sub path types with no branch pass.
		/// </summary>
		private static bool CheckMainPathAboutSubPathType(PlayList playList, SubPathType subPathType, int syncPlayItemIdx,
			ClipInfo clipInfo, ProjectMng pmg)
		{
			for (int s = 0; s < playList.Number_of_PlayItems; s++)
			{
				PlayItem playItem = playList.GetPlayItemByIdx(s);
				ClipInfo usedClipInfo = ClipStreamLib.GetClipInfo(playItem, 0, pmg);
				if (null != usedClipInfo)
				{
					// In-mux PiP needs a movie application clip on every play item.
					if (SubPathType.InMux_Sync_PiP == subPathType)
					{
						if (ClipInfo.ApplicationTypes.MovieApplication != usedClipInfo.ApplicationType)
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddSubPath_MismatchBetweenMainTypeAndSubType,
								playItem.ID, playItem.Name, (int)usedClipInfo.ApplicationType, (int)subPathType);
							return false;
						}
					}
					else if (SubPathType.IGMenu == subPathType)
					{
						// An IG menu sub path accepts movie and both browsable slideshow types;
						// the tests below then refuse a main clip that already has an IG stream in
						// use.
						if ((ClipInfo.ApplicationTypes.MovieApplication != usedClipInfo.ApplicationType)
							&& (ClipInfo.ApplicationTypes.BrowsableSlideshow != usedClipInfo.ApplicationType)
							&& (ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow != usedClipInfo.ApplicationType))
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddSubPath_MismatchBetweenMainTypeAndSubType,
								playItem.ID, playItem.Name, (int)usedClipInfo.ApplicationType, (int)subPathType);
							return false;
						}

						// For movie clips with IG streams, element 3 of the used stream list is
						// read as the IG assets this play item uses, and any entry refuses.
						if ((ClipInfo.ApplicationTypes.MovieApplication == usedClipInfo.ApplicationType) && (usedClipInfo.IGStreamNum >= 1))
						{
							ArrayList usedClipLists = ClipStreamLib.GetUsedStreamList(pmg, playItem);
							if (null == usedClipLists)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
								return false;
							}
							ArrayList igAssetList = (ArrayList)usedClipLists[3];
							if (igAssetList.Count >= 1)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddSubPath_MainBrowsableClipHasIgStream);
								return false;
							}
						}
						// The same test runs for any application type with an IG stream, using its
						// own message; for the browsable slideshow types it is the only IG test
						// applied.
						if (usedClipInfo.IGStreamNum >= 1)
						{
							ArrayList igUsedClipLists = ClipStreamLib.GetUsedStreamList(pmg, playItem);
							if (null == igUsedClipLists)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
								return false;
							}
							ArrayList gigAssetList = (ArrayList)igUsedClipLists[3];
							if (gigAssetList.Count >= 1)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddSubPath_MainClipHasIgStream);
								return false;
							}
						}
					}
					else if ((SubPathType.OutOfMux_Sync_PiP_MoreES == subPathType)
						|| (SubPathType.OutOfMux_Sync_PiP_MoreES == subPathType)
						|| (SubPathType.OutOfMux_Sync_PiP_MoreES == subPathType))
					{
						// Out-of-mux PiP sub paths are accepted only over browsable slideshow
						// clips or their music type.
						if ((ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow != usedClipInfo.ApplicationType)
							&& (ClipInfo.ApplicationTypes.BrowsableSlideshow != usedClipInfo.ApplicationType))
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddSubPath_MismatchBetweenMainTypeAndSubType,
								playItem.ID, playItem.Name, (int)usedClipInfo.ApplicationType, (int)subPathType);
							return false;
						}
					}
					else if (SubPathType.SecondaryAudioForLocalStrage == subPathType)
					{
						// Local-storage secondary audio keeps the same application type rule. On
						// the play item at syncPlayItemIdx, the clip being added must be the clip
						// that play item uses. A null clipInfo skips that comparison.
						if ((ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow != usedClipInfo.ApplicationType)
							&& (ClipInfo.ApplicationTypes.BrowsableSlideshow != usedClipInfo.ApplicationType))
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddSubPath_MismatchBetweenMainTypeAndSubType,
								playItem.ID, playItem.Name, (int)usedClipInfo.ApplicationType, (int)subPathType);
							return false;
						}
						if ((null != clipInfo) && (s == syncPlayItemIdx) && (clipInfo.ID != usedClipInfo.ID))
						{
							LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddClipToSubPlayItem_SubClipIsNotSameMainClip);
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Adding an IG menu sub path is refused when an existing out-of-mux PiP or local-storage
		/// secondary audio sub path has a sub play item whose clip has at least one IG stream. A
		/// null sub path refuses for any added type, and a null sub play item refuses in the IG
		/// menu case; both are logged as application errors.
		/// </summary>
		private static bool CheckOtherSubPathAboutSubPathType(PlayList playList, SubPathType addSubPathType, ProjectMng pmg)
		{
			for (int s = 0; s < playList.Number_of_SubPaths; s++)
			{
				SubPath subPath = playList.GetSubPathByIdx(s);
				if (null == subPath)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					return false;
				}
				if (SubPathType.IGMenu == addSubPathType)
				{
					if ((SubPathType.OutOfMux_Sync_PiP_MoreES == subPath.SubPathType) || (SubPathType.OutOfMux_Sync_PiP_MoreES == subPath.SubPathType)
						|| (SubPathType.SecondaryAudioForLocalStrage == subPath.SubPathType))
					{
						for (int x = 0; x < subPath.Number_of_SubPlayItems; x++)
						{
							SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(x);
							if (null == subPlayItem)
							{
								LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
								return false;
							}
							// Sub play items without a clip are skipped; the clip is fetched from
							// the project manager by its ID.
							if (subPlayItem.HasClip)
							{
								ClipInfo subPathClipInfo = (ClipInfo)pmg.GetClipInfo(subPlayItem.ClipInfoID);
								if (subPathClipInfo.IGStreamNum >= 1)
								{
									LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotAddSubPath_OtherSubPathHasIgStream, subPath.ID, subPath.Name);
									return false;
								}
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Checks, without logging, that existing sub paths fit a main path application type. A
		/// movie allows only in-mux PiP and IG menu sub paths, and the two browsable slideshow
		/// types forbid in-mux PiP. Other application types and null sub paths pass.
		/// </summary>
		private static bool CheckSubPathAboutApptypeOfMainPath(PlayList playList, ClipInfo.ApplicationTypes appType)
		{
			for (int s = 0; s < playList.Number_of_SubPaths; s++)
			{
				SubPath subPath = playList.GetSubPathByIdx(s);
				if (null != subPath)
				{
					if (ClipInfo.ApplicationTypes.MovieApplication == appType)
					{
						if ((SubPathType.InMux_Sync_PiP != subPath.SubPathType) && (SubPathType.IGMenu != subPath.SubPathType))
						{
							return false;
						}
					}
					else if ((ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow == appType) || (ClipInfo.ApplicationTypes.BrowsableSlideshow == appType))
					{
						if (SubPathType.InMux_Sync_PiP == subPath.SubPathType)
						{
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Accepts sequential, shuffle and random play back; any other value is logged and returns
		/// an Error result.
		/// </summary>
		public static AuthAppResult ChkPlayListPlayBackType(PlayListPlaybackType playBackType)
		{
			// The result starts as Success and is changed only in the fall-through branch.
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
			if (PlayListPlaybackType.Sequential == playBackType)
			{
				return ret;
			}
			else if (PlayListPlaybackType.Shuffle == playBackType)
			{
				return ret;
			}
			else if (PlayListPlaybackType.Shuffle == playBackType)
			{
				return ret;
			}
			else if (PlayListPlaybackType.Random == playBackType)
			{
				return ret;
			}
			else
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_InvalidPlayBackType);
				ret.Code = AuthAppResultCode.Error;
				return ret;
			}
		}

		/// <summary>
		/// Rejects a UO mask that has any bit set within the fixed bit mask, logging the offending
		/// value; otherwise returns Success. Example: a mask of 0 always passes.
		/// </summary>
		public static AuthAppResult ChkUoMask(ulong uoMask)
		{
			// Starts as Error so that the early return after logging needs no extra assignment.
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			// MUIÅ~Title ID Ç›í∑(RFUïîï™Ç©Çç≈â∫à íu)
			if ((uoMask & 0xC2400200BFFFFFFFUL) != 0)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_InvalidUOMaskTable,
					uoMask);
				return ret;
			}

			ret.Code = AuthAppResultCode.Success;
			return ret;
		}

		/// <summary>Ω∂Ω˚ÿ™ø≈ÇÃô∫hé(PlayListÇÊäÖò}0åé…IÉ∆Jå=?ff9)ÿ</summary>
		/// <param name="playList">IÉ∆Jìﬁø(ì¡çoóp)</param>
		/// <param name="playItemIdx">Playì¡ó…≈f¡‹òYÇÕ‚çﬁC:)</param>
		/// <param name="connectCondition">Ω∂Ω˚ÿ™ø≈ÇÃô∫h</param>
		/// <param name="pmg">pmg(ì¡çoóp)</param>
		/// <returns>AuthAppResult</returns>
		public static AuthAppResult ChkPlayItemConnectCondition(PlayList playList, int playItemIdx, ConnectionCondition connectCondition, ProjectMng pmg)
		{
			// Returns Error for a missing target or previous play item, or for a first play item
			// given any condition other than NotSeamless.
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
			PlayItem playItemTarget = playList.GetPlayItemByIdx(playItemIdx);
			if (null == playItemTarget)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				ret.Code = AuthAppResultCode.Error;
				return ret;
			}

			// The first play item may only take the NotSeamless condition; any other value is
			// rejected, and it has no previous item to check.
			if ((0 == playItemIdx) && (ConnectionCondition.NotSeamless != connectCondition))
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ConnectionCondition_FirstPlayItem);
				ret.Code = AuthAppResultCode.Error;
				return ret;
			}

			// A first play item that reaches this point has NotSeamless and is accepted here,
			// before the previous-item lookup would use index -1.
			if (0 == playItemIdx)
			{
				return ret;
			}

			PlayItem beforePlayItemTarget = playList.GetPlayItemByIdx(playItemIdx - 1);
			if (null == beforePlayItemTarget)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				ret.Code = AuthAppResultCode.Error;
				return ret;
			}

			// 2)ê⁄ë±ëOÇÃPlayItemÇÃèÛë‘ï€ë∂ÇµÇƒñﬂÇ∑
			ConnectionCondition connectCondition_bkup = playItemTarget.Connection_condition;

			// CheckConnectCondition receives the play item rather than the condition value, so the
			// requested value is written in first. The saved value is put back on both outcomes,
			// which leaves the play list as it was.
			playItemTarget.Connection_condition = connectCondition;

			// A failed check is logged as a warning about the relation between the two connected
			// play items.
			if (CheckConnectCondition(playList, playItemTarget, beforePlayItemTarget, playItemIdx, pmg).Code != AuthAppResultCode.Success)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_PlayItemConnectionRelationship);
				playItemTarget.Connection_condition = connectCondition_bkup;
				return ret;
			}

			// 5)èÛë‘ï€ë∂Çç^å≥Ç…ñﬂÇ∑
			playItemTarget.Connection_condition = connectCondition_bkup;
			ret.Code = AuthAppResultCode.Success;
			return ret;
		}
	}
}
