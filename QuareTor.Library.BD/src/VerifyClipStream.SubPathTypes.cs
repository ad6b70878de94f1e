/*
 * Checks Blu-ray clips and sub paths against stream limits and pairing rules. Every check follows
 * one pattern driven by m_option. In Interrupt mode the first violation found becomes the returned
 * code, or a false return. Otherwise the code is attached to the offending object through
 * SetErrorCode and checking goes on, so a zero result then only means nothing stopped the run. The
 * sub-path checkers return whether a sub path's structure fits its declared type, and each
 * matching sub play item is passed to VerifySubPlayItem. VerifyAllSubPath picks a per-type routine
 * from the type of the play list's first sub path.
 */
using System.Collections;
using System.IO;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Library.EncDec;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects.Layout;

namespace QuareTor.Library.BD
{
	public partial class VerifyClipStream : VerifyBase
	{
		
		#region Verify
		/// <summary>
		/// Validates a clip that carries text subtitles. The checks run in order: a text subtitle
		/// stream is present, fonts are present, font and subtitle file sizes, stream counts, and
		/// recording rate. A result code of 0 means no stopping error was found.
		/// </summary>
		private AuthAppResult VerifyTextSubtitle(ClipInfo clipInfo)
		{
			AuthAppResult authAppResult = new AuthAppResult((AuthAppResultCode)0);
			// The list can be empty; the loops below then do nothing, and sortedList stays null,
			// so the font size loop is skipped too.
			ArrayList arrayList = clipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.TextST);
			if (arrayList.Count == 0)
			{
				if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					authAppResult.Code = AuthAppResultCode.VRFY_TextSTIsNotFound;
					return authAppResult;
				}
				SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_TextSTIsNotFound);
			}
			// flag becomes true at the first subtitle stream whose font list, read after
			// MakeFontList, is not empty. Only that list's fonts are size-checked below, because
			// the loop breaks there.
			bool flag = false;
			SortedList sortedList = null;
			TextSTFontList textSTFontList = new TextSTFontList(m_prjMng);
			foreach (ClipStreamInfo item in arrayList)
			{
				textSTFontList.MakeFontList((TextSTAsset)(object)item.StreamAsset);
				sortedList = textSTFontList.FontAssetArray;
				if (sortedList.Count != 0)
				{
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					authAppResult.Code = AuthAppResultCode.VRFY_FontFileIsNotFound;
					return authAppResult;
				}
				SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_FontFileIsNotFound);
			}
			// Fonts without a file path are skipped, since there is nothing on disk to measure.
			for (int i = 0; sortedList != null && i < sortedList.Count; i++)
			{
				FontAsset fontAsset = (FontAsset)sortedList.GetByIndex(i);
				if (((AbstractAsset)fontAsset).FilePath == null)
				{
					continue;
				}
				FileInfo fileInfo = new FileInfo(((AbstractAsset)fontAsset).FilePath);
				// Two thresholds apply. Above MaxSizeOfFontFile is an error that can stop the run.
				// Above only MinimumFPBBufferSize is a warning that is always recorded and never
				// returned, so a font between the two limits yields just the warning.
				if (fileInfo.Length > StreamLimitInfo.MaxSizeOfFontFile)
				{
					if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					{
						authAppResult.Code = AuthAppResultCode.VRFY_TooLargeFontFile;
						return authAppResult;
					}
					SetErrorCode(ObjectType.Font, ((AbstractAsset)fontAsset).ID, AuthAppResultCode.VRFY_TooLargeFontFile);
				}
				else if (fileInfo.Length > StreamLimitInfo.MinimumFPBBufferSize)
				{
					SetErrorCode(ObjectType.Font, ((AbstractAsset)fontAsset).ID, AuthAppResultCode.VRFY_WARNING_FPBBufferMayBeOverFlow);
				}
			}
			// Each text subtitle stream file is measured separately, and streams with no file path
			// are not checked.
			foreach (ClipStreamInfo item2 in arrayList)
			{
				TextSTAsset textSTAsset = (TextSTAsset)(object)item2.StreamAsset;
				if (((AbstractAsset)textSTAsset).FilePath != null)
				{
					FileInfo fileInfo2 = new FileInfo(((AbstractAsset)textSTAsset).FilePath);
					if (fileInfo2.Length > StreamLimitInfo.MaxSizeOfTextSTESFile)
					{
						if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
						{
							authAppResult.Code = AuthAppResultCode.VRFY_TooLargeTextSTESFile;
							return authAppResult;
						}
						SetErrorCode(ObjectType.TextST, ((AbstractAsset)textSTAsset).ID, AuthAppResultCode.VRFY_TooLargeTextSTESFile);
					}
				}
			}
			int primaryAudioStreamNum = clipInfo.PrimaryAudioStreamNum;
			int secondaryAudioStreamNum = clipInfo.SecondaryAudioStreamNum;
			int iGStreamNum = clipInfo.IGStreamNum;
			int textSTStreamNum = clipInfo.TextSTStreamNum;
			// A text subtitle clip may hold no audio and no IG streams, and at most one text
			// subtitle stream. For example, one TextST passes, but two TextST streams, or one
			// TextST plus one primary audio stream, gives VRFY_TooManyESFiles.
			if (primaryAudioStreamNum > 0 || secondaryAudioStreamNum > 0 || iGStreamNum > 0 || textSTStreamNum > 1)
			{
				if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					authAppResult.Code = AuthAppResultCode.VRFY_TooManyESFiles;
					return authAppResult;
				}
				SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_TooManyESFiles);
			}
			// The allowed rate depends on both the clip's application type and the disc type in
			// m_layoutDiscType.
			if (clipInfo.TSRecordingRate > StreamLimitInfo.GetMaxValTSRecordingRate(clipInfo.ApplicationType, m_layoutDiscType))
			{
				if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					authAppResult.Code = AuthAppResultCode.VRFY_TooHighTSRecordingRate;
					return authAppResult;
				}
				SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_TooHighTSRecordingRate);
			}
			return authAppResult;
		}
		
		/// <summary>
		/// Validates a clip referenced as an elementary-stream path: it must have some stream, stay
		/// within per-type stream counts and the recording rate, and must not contain multiplexed
		/// IG display sets.
		/// </summary>
		private AuthAppResult VerifyOneOrMoreElementaryStreamsPath(ClipInfo clipInfo)
		{
			AuthAppResult authAppResult = new AuthAppResult((AuthAppResultCode)0);
			if (!clipInfo.HasAnyStream)
			{
				if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					authAppResult.Code = AuthAppResultCode.VRFY_ESIsNotFound;
					return authAppResult;
				}
				SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_ESIsNotFound);
			}
			int primaryAudioStreamNum = clipInfo.PrimaryAudioStreamNum;
			int secondaryAudioStreamNum = clipInfo.SecondaryAudioStreamNum;
			int pGStreamNum = clipInfo.PGStreamNum;
			int iGStreamNum = clipInfo.IGStreamNum;
			int textSTStreamNum = clipInfo.TextSTStreamNum;
			// Up to 32 streams each of primary audio, secondary audio, PG and IG are accepted, and
			// no text subtitle at all. For example, 32 PG streams pass, but 33, or a single TextST
			// stream, gives VRFY_TooManyESFiles.
			if (primaryAudioStreamNum > 32 || secondaryAudioStreamNum > 32 || pGStreamNum > 32 || iGStreamNum > 32 || textSTStreamNum > 0)
			{
				if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					authAppResult.Code = AuthAppResultCode.VRFY_TooManyESFiles;
					return authAppResult;
				}
				SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_TooManyESFiles);
			}
			if (clipInfo.TSRecordingRate > StreamLimitInfo.GetMaxValTSRecordingRate(clipInfo.ApplicationType, m_layoutDiscType))
			{
				if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					authAppResult.Code = AuthAppResultCode.VRFY_TooHighTSRecordingRate;
					return authAppResult;
				}
				SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_TooHighTSRecordingRate);
			}
			// Walks every IG stream, then each epoch, then each display set. Any display set using
			// the multiplexed stream model is flagged by its own ID.
			ArrayList arrayList = clipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.IG);
			foreach (ClipStreamInfo item in arrayList)
			{
				IGAsset iGAsset = (IGAsset)(object)item.StreamAsset;
				ArrayList epochs = ((GraphBaseAsset)iGAsset).Epochs;
				foreach (IGEpoch item2 in epochs)
				{
					ArrayList displaySets = ((IGPGEpoch)item2).DisplaySets;
					foreach (IGDisplaySet item3 in displaySets)
					{
						if (item3.StreamModel == StreamModelType.Multiplexed)
						{
							if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
							{
								authAppResult.Code = AuthAppResultCode.VRFY_IGIsMultiplexed;
								return authAppResult;
							}
							SetErrorCode(ObjectType.IGDisplaySet, ((AbstractAsset)item3).ID, AuthAppResultCode.VRFY_IGIsMultiplexed);
						}
					}
				}
			}
			return authAppResult;
		}
		
		/// <summary>
		/// Returns true only when the sub path matches the browsable-slideshow audio layout. That
		/// means one single-clip sub play item synced to play item 0 at PTS 0, whose clip is music
		/// for a browsable slideshow, while play item 0's clip is a browsable slideshow.
		/// </summary>
		private bool VerifySubPathTypeForPrimaryAudioForBrowsableSlideShow(PlayList playList, SubPath subPath)
		{
			if (subPath.Number_of_SubPlayItems != 1)
			{
				return false;
			}
			SubPlayItem subPlayItemByIdx = (SubPlayItem)subPath.GetSubPlayItemByIdx(0);
			if (subPlayItemByIdx == null)
			{
				return false;
			}
			if (subPlayItemByIdx.IsMultiClipEntries)
			{
				return false;
			}
			// Sync must be exactly play item 0 at start PTS 0. A sub play item synced anywhere
			// else disqualifies the sub path.
			if (subPlayItemByIdx.Sync_PlayItem_id != 0 || subPlayItemByIdx.Sync_start_PTS_of_PlayItem != 0)
			{
				return false;
			}
			if (!subPlayItemByIdx.HasClip)
			{
				return false;
			}
			ClipInfo clipInfo = GetClipInfo(subPlayItemByIdx.ClipInfoID);
			if (clipInfo == null)
			{
				return false;
			}
			if (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow)
			{
				return false;
			}
			// The main path is judged only by its first play item, which is separate from the sub
			// play item's own clip checked above.
			PlayItem playItemByIdx = playList.GetPlayItemByIdx(0);
			if (playItemByIdx == null)
			{
				return false;
			}
			clipInfo = GetClipInfo(playItemByIdx.ClipInfoID);
			if (clipInfo == null)
			{
				return false;
			}
			if (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.BrowsableSlideshow)
			{
				return false;
			}
			// Structural checks have passed, so the sub play item's detailed result decides the
			// answer only in Interrupt mode. Otherwise any errors were already recorded and true
			// is returned.
			AuthAppResult authAppResult = VerifySubPlayItem(playList, subPath, subPlayItemByIdx, 0);
			if (authAppResult.Code != 0 && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Returns true for a pop-up IG menu sub path: one non-repeating sub play item synced to
		/// play item 0 at PTS 0, whose clip is a pop-up menu, on a main path whose first clip is a
		/// movie or a slideshow.
		/// </summary>
		private bool VerifySubPathTypeForIGMenu(PlayList playList, SubPath subPath)
		{
			if (subPath.Number_of_SubPlayItems != 1)
			{
				return false;
			}
			if (subPath.IsRepeatSubPath)
			{
				return false;
			}
			SubPlayItem subPlayItemByIdx = (SubPlayItem)subPath.GetSubPlayItemByIdx(0);
			if (subPlayItemByIdx == null)
			{
				return false;
			}
			if (subPlayItemByIdx.Sync_PlayItem_id != 0 || subPlayItemByIdx.Sync_start_PTS_of_PlayItem != 0)
			{
				return false;
			}
			if (!subPlayItemByIdx.HasClip)
			{
				return false;
			}
			ClipInfo clipInfo = GetClipInfo(subPlayItemByIdx.ClipInfoID);
			if (clipInfo == null)
			{
				return false;
			}
			if (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.PopupMenu)
			{
				return false;
			}
			PlayItem playItemByIdx = playList.GetPlayItemByIdx(0);
			if (playItemByIdx == null)
			{
				return false;
			}
			clipInfo = GetClipInfo(playItemByIdx.ClipInfoID);
			if (clipInfo == null)
			{
				return false;
			}
			// Unlike the text subtitle and PiP checks, a browsable slideshow main clip is also
			// accepted here.
			if (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.MovieApplication && clipInfo.ApplicationType != ClipInfo.ApplicationTypes.TimebaseSlideshow && clipInfo.ApplicationType != ClipInfo.ApplicationTypes.BrowsableSlideshow)
			{
				return false;
			}
			AuthAppResult authAppResult = VerifySubPlayItem(playList, subPath, subPlayItemByIdx, 0);
			if (authAppResult.Code != 0 && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Returns true for a text subtitle sub path: one non-repeating sub play item with a text
		/// subtitle clip, in a play list whose playback is not random or shuffle.
		/// </summary>
		private bool VerifySubPathTypeForTextST(PlayList playList, SubPath subPath)
		{
			if (subPath.Number_of_SubPlayItems != 1)
			{
				return false;
			}
			if (subPath.IsRepeatSubPath)
			{
				return false;
			}
			SubPlayItem subPlayItemByIdx = (SubPlayItem)subPath.GetSubPlayItemByIdx(0);
			if (subPlayItemByIdx == null)
			{
				return false;
			}
			if (!subPlayItemByIdx.HasClip)
			{
				return false;
			}
			ClipInfo clipInfo = GetClipInfo(subPlayItemByIdx.ClipInfoID);
			if (clipInfo == null)
			{
				return false;
			}
			if (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.TextSubtitle)
			{
				return false;
			}
			if (playList.PlayList_playback_type == PlayListPlaybackType.Random || playList.PlayList_playback_type == PlayListPlaybackType.Shuffle)
			{
				return false;
			}
			// Here the sync target is whatever play item Sync_PlayItem_id names, not always play
			// item 0. A missing index returns false.
			PlayItem playItemByIdx = playList.GetPlayItemByIdx((int)subPlayItemByIdx.Sync_PlayItem_id);
			if (playItemByIdx == null)
			{
				return false;
			}
			clipInfo = GetClipInfo(playItemByIdx.ClipInfoID);
			if (clipInfo == null)
			{
				return false;
			}
			if (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.MovieApplication && clipInfo.ApplicationType != ClipInfo.ApplicationTypes.TimebaseSlideshow)
			{
				return false;
			}
			AuthAppResult authAppResult = VerifySubPlayItem(playList, subPath, subPlayItemByIdx, 0);
			if (authAppResult.Code != 0 && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Returns true when every sub play item, counted within the type's allowed range,
		/// references an elementary-stream-path clip and is synced to a play item whose clip is a
		/// movie or a time-based slideshow.
		/// </summary>
		private bool VerifySubPathTypeForOutOfMux_Sync_PiP_MoreES(PlayList playList, SubPath subPath)
		{
			// The allowed count comes from StreamLimitInfo for this sub path's type, so the bounds
			// differ from the fixed count of 1 used by the other checkers.
			if (subPath.Number_of_SubPlayItems < StreamLimitInfo.MinNumOfSubPlayItem(subPath.SubPathType) || subPath.Number_of_SubPlayItems > StreamLimitInfo.MaxNumOfSubPlayItem(subPath.SubPathType))
			{
				return false;
			}
			if (subPath.IsRepeatSubPath)
			{
				return false;
			}
			for (int i = 0; i < subPath.Number_of_SubPlayItems; i++)
			{
				SubPlayItem subPlayItemByIdx = (SubPlayItem)subPath.GetSubPlayItemByIdx(i);
				if (subPlayItemByIdx == null)
				{
					return false;
				}
				if (subPlayItemByIdx.IsMultiClipEntries)
				{
					return false;
				}
				if (!subPlayItemByIdx.HasClip)
				{
					return false;
				}
				ClipInfo clipInfo = GetClipInfo(subPlayItemByIdx.ClipInfoID);
				if (clipInfo == null)
				{
					return false;
				}
				if (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath)
				{
					return false;
				}
				// Each sub play item is checked against its own sync play item, and the first
				// failing item ends the whole check with false.
				PlayItem playItemByIdx = playList.GetPlayItemByIdx((int)subPlayItemByIdx.Sync_PlayItem_id);
				if (playItemByIdx == null)
				{
					return false;
				}
				clipInfo = GetClipInfo(playItemByIdx.ClipInfoID);
				if (clipInfo == null)
				{
					return false;
				}
				if (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.MovieApplication && clipInfo.ApplicationType != ClipInfo.ApplicationTypes.TimebaseSlideshow)
				{
					return false;
				}
				// Passing the loop index lets VerifySubPlayItem compare this item with the one
				// before it.
				AuthAppResult authAppResult = VerifySubPlayItem(playList, subPath, subPlayItemByIdx, i);
				if (authAppResult.Code != 0 && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Returns true for an asynchronous PiP sub path: one single-clip sub play item synced to
		/// play item 0 at PTS 0, pointing at an elementary-stream-path clip. Every play item in the
		/// list must also reference it.
		/// </summary>
		private bool VerifySubPathTypeForOutOfMux_ASync_PiP(PlayList playList, SubPath subPath)
		{
			if (subPath.Number_of_SubPlayItems != 1)
			{
				return false;
			}
			if (subPath.IsRepeatSubPath)
			{
				return false;
			}
			SubPlayItem subPlayItemByIdx = (SubPlayItem)subPath.GetSubPlayItemByIdx(0);
			if (subPlayItemByIdx == null)
			{
				return false;
			}
			if (subPlayItemByIdx.IsMultiClipEntries)
			{
				return false;
			}
			if (subPlayItemByIdx.Sync_PlayItem_id != 0 || subPlayItemByIdx.Sync_start_PTS_of_PlayItem != 0)
			{
				return false;
			}
			if (!subPlayItemByIdx.HasClip)
			{
				return false;
			}
			ClipInfo clipInfo = GetClipInfo(subPlayItemByIdx.ClipInfoID);
			if (clipInfo == null)
			{
				return false;
			}
			if (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath)
			{
				return false;
			}
			PlayItem playItemByIdx = playList.GetPlayItemByIdx(0);
			if (playItemByIdx == null)
			{
				return false;
			}
			clipInfo = GetClipInfo(playItemByIdx.ClipInfoID);
			if (clipInfo == null)
			{
				return false;
			}
			if (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.MovieApplication && clipInfo.ApplicationType != ClipInfo.ApplicationTypes.TimebaseSlideshow)
			{
				return false;
			}
			// Every play item must have a secondary video STN entry whose parent is this sub play
			// item. For example, with three play items where only the second lacks such an entry,
			// the result is false.
			for (int i = 0; i < playList.Number_of_PlayItems; i++)
			{
				bool flag = false;
				PlayItem playItemByIdx2 = playList.GetPlayItemByIdx(i);
				if (playItemByIdx2 == null)
				{
					return false;
				}
				// A play item with zero secondary video entries leaves flag false and fails the
				// check, and a null entry fails at once.
				for (int j = 0; j < playItemByIdx2.Numbre_of_secondary_video_stream_entries; j++)
				{
					PlayItemStreamInf_SecVideo secondaryVideoStreamFromSTN_table = (PlayItemStreamInf_SecVideo)playItemByIdx2.GetSecondaryVideoStreamFromSTN_table(j);
					if (secondaryVideoStreamFromSTN_table == null)
					{
						return false;
					}
					if (secondaryVideoStreamFromSTN_table.ParentObjectID == subPlayItemByIdx.ID)
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					return false;
				}
			}
			AuthAppResult authAppResult = VerifySubPlayItem(playList, subPath, subPlayItemByIdx, 0);
			if (authAppResult.Code != 0 && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Returns true when each sub play item, counted within the type's range, has a movie or
		/// time-based slideshow clip, is synced to a similar play item, and is referenced from that
		/// play item's secondary video entries as used by the play item.
		/// </summary>
		private bool VerifySubPathTypeForInMux_Sync_PiP(PlayList playList, SubPath subPath)
		{
			if (subPath.Number_of_SubPlayItems < StreamLimitInfo.MinNumOfSubPlayItem(subPath.SubPathType) || subPath.Number_of_SubPlayItems > StreamLimitInfo.MaxNumOfSubPlayItem(subPath.SubPathType))
			{
				return false;
			}
			if (subPath.IsRepeatSubPath)
			{
				return false;
			}
			for (int i = 0; i < subPath.Number_of_SubPlayItems; i++)
			{
				SubPlayItem subPlayItemByIdx = (SubPlayItem)subPath.GetSubPlayItemByIdx(i);
				if (subPlayItemByIdx == null)
				{
					return false;
				}
				if (subPlayItemByIdx.IsMultiClipEntries)
				{
					return false;
				}
				if (!subPlayItemByIdx.HasClip)
				{
					return false;
				}
				ClipInfo clipInfo = GetClipInfo(subPlayItemByIdx.ClipInfoID);
				if (clipInfo == null)
				{
					return false;
				}
				// In this type the sub play item's own clip must be a movie or a time-based
				// slideshow, not an elementary-stream-path clip.
				if (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.MovieApplication && clipInfo.ApplicationType != ClipInfo.ApplicationTypes.TimebaseSlideshow)
				{
					return false;
				}
				PlayItem playItemByIdx = playList.GetPlayItemByIdx((int)subPlayItemByIdx.Sync_PlayItem_id);
				if (playItemByIdx == null)
				{
					return false;
				}
				clipInfo = GetClipInfo(playItemByIdx.ClipInfoID);
				if (clipInfo == null)
				{
					return false;
				}
				if (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.MovieApplication && clipInfo.ApplicationType != ClipInfo.ApplicationTypes.TimebaseSlideshow)
				{
					return false;
				}
				// All secondary video entries of the sync play item are scanned, not just the
				// first match. Every entry whose parent is this sub play item must be of type
				// UsedByPlayItem, and at least one must exist.
				bool flag = false;
				for (int i2 = 0; i2 < playItemByIdx.Numbre_of_secondary_video_stream_entries; i2++)
				{
					PlayItemStreamInf_SecVideo secondaryVideoStreamFromSTN_table = (PlayItemStreamInf_SecVideo)playItemByIdx.GetSecondaryVideoStreamFromSTN_table(i2);
					if (secondaryVideoStreamFromSTN_table == null)
					{
						return false;
					}
					if (secondaryVideoStreamFromSTN_table.ParentObjectID == subPlayItemByIdx.ID)
					{
						// continue keeps scanning after a good match, so a later entry for the
						// same sub play item with another entry type still returns false.
						if (secondaryVideoStreamFromSTN_table.StreamEntry.EntryType == StreamEntryType.UsedByPlayItem)
						{
							flag = true;
							continue;
						}
						return false;
					}
				}
				if (!flag)
				{
					return false;
				}
				AuthAppResult authAppResult = VerifySubPlayItem(playList, subPath, subPlayItemByIdx, i);
				if (authAppResult.Code != 0 && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Checks one sub play item in order: its sync play item exists and has a clip with video,
		/// sync play item IDs do not decrease from the previous sub play item, then the sync start
		/// PTS, the in/out times and the connection condition. In non-Interrupt mode the first
		/// three failures are recorded and a zero result is returned. Otherwise the result of the
		/// last step that ran is returned.
		/// </summary>
		private AuthAppResult VerifySubPlayItem(PlayList playList, SubPath subPath, SubPlayItem subPlayItem, int subPlayItemIdx)
		{
			AuthAppResult authAppResult = new AuthAppResult((AuthAppResultCode)0);
			PlayItem playItemByIdx = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
			if (playItemByIdx == null || !playItemByIdx.HasClip)
			{
				authAppResult.Code = AuthAppResultCode.VRFY_SyncPlayItemOfSubPlayItemIsNotFound;
				if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					return authAppResult;
				}
				 SetErrorCode(ObjectType.SubPlayItem, subPlayItem.ID, authAppResult.Code);
				return new AuthAppResult((AuthAppResultCode)0);
			}
			ClipInfo clipInfo = GetClipInfo(playItemByIdx.ClipInfoID);
			if (clipInfo == null || !clipInfo.HasVideoStream)
			{
				authAppResult.Code = AuthAppResultCode.VRFY_SyncPlayItemOfSubPlayItemIsNotFound;
				if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					return authAppResult;
				}
				 SetErrorCode(ObjectType.SubPlayItem, subPlayItem.ID, authAppResult.Code);
				return new AuthAppResult((AuthAppResultCode)0);
			}
			SubPlayItem subPlayItem2 = null;
			// Index 0 has no predecessor, so subPlayItem2 stays null, and the connection check at
			// the end is skipped for it.
			if (0 < subPlayItemIdx)
			{
				subPlayItem2 = (SubPlayItem)subPath.GetSubPlayItemByIdx(subPlayItemIdx - 1);
				// Sync targets must not go backwards along the sub path. For example, items synced
				// to play items 0, 2 and 1 fail at the third item, because 1 is less than 2.
				if (subPlayItem.Sync_PlayItem_id < subPlayItem2.Sync_PlayItem_id)
				{
					authAppResult.Code = AuthAppResultCode.VRFY_PrevSubPlayItem_IN_timeIsOverSubPlayItem_IN_time;
					if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					{
						return authAppResult;
					}
					SetErrorCode(ObjectType.SubPlayItem, subPlayItem.ID, authAppResult.Code);
					return new AuthAppResult((AuthAppResultCode)0);
				}
			}
			// In Interrupt mode the result of a failing step is returned, and later steps do not
			// run.
			authAppResult = CheckSubPlayItemSyncStartPTS(playList, subPath, subPlayItem);
			if (authAppResult.Code != 0 && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				return authAppResult;
			authAppResult = VerifySetSubPlayItemInOutTime(playList, subPlayItem);
			if (authAppResult.Code != 0 && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				return authAppResult;
			// The connection between consecutive sub play items is checked only when this item
			// declares a seamless condition and has a predecessor.
			if (SpConnectionCondition.NotSeamless != subPlayItem.Sp_Connection_Condition && subPlayItem2 != null)
			{
				authAppResult = CheckSpConnectConditionBetweenAVStreams(playList, subPath, subPlayItem, subPlayItem2, subPlayItemIdx);
			}
			return authAppResult;
		}
		
		/// <summary>
		/// Dispatches on the type of the first sub path only. That type selects the routine that
		/// validates the play list's sub paths as a whole.
		/// </summary>
		private AuthAppResult VerifyAllSubPath(PlayList playList)
		{
			AuthAppResult authAppResult = new AuthAppResult((AuthAppResultCode)0);
			// Only two of the per-type routines take this flag, which tells whether any play item
			// already carries an IG stream of its own.
			bool playItemIgFlag = IsIGExistInPlayList(playList);
			// A play list with no sub path at index 0 passes with code 0.
			SubPath subPathByIdx = playList.GetSubPathByIdx(0);
			if (subPathByIdx == null)
			{
				return authAppResult;
			}
			switch (subPathByIdx.SubPathType)
			{
			case SubPathType.PrimaryAudioForBrowsableSlideShow:
				authAppResult = VerifyAllSubPathPrimaryAudioForBrowsableSlideShow(playList, playItemIgFlag);
				break;
			case SubPathType.IGMenu:
				authAppResult = VerifyAllSubPathIGMenu(playList, playItemIgFlag);
				break;
			case SubPathType.TextST:
				authAppResult = VerifyAllSubPathTextST(playList);
				break;
			case SubPathType.OutOfMux_Sync_PiP_MoreES:
				authAppResult = VerifyAllSubPathOutOfMux_Sync_PiP_MoreES(playList);
				break;
			case SubPathType.OutOfMux_ASync_PiP:
				authAppResult = VerifyAllSubPathOutOfMux_ASync_PiP(playList);
				break;
			case SubPathType.InMux_Sync_PiP:
				authAppResult = VerifyAllSubPathInMux_Sync_PiP(playList);
				break;
			// A first sub path of any other type is flagged as invalid on that sub path.
			default:
				if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					authAppResult.Code = AuthAppResultCode.VRFY_InvalidSubPath;
					return authAppResult;
				}
				SetErrorCode(ObjectType.SubPath, subPathByIdx.ID, AuthAppResultCode.VRFY_InvalidSubPath);
				break;
			}
			return authAppResult;
		}
		
		/// <summary>
		/// Returns true as soon as any play item's IG STN entry has a ClipStreamInfo as its parent.
		/// A null play item ends the scan with false, so play items after it are not examined.
		/// </summary>
		private bool IsIGExistInPlayList(PlayList playList)
		{
			for (int i = 0; i < playList.Number_of_PlayItems; i++)
			{
				PlayItem playItemByIdx = playList.GetPlayItemByIdx(i);
				if (playItemByIdx == null)
				{
					return false;
				}
				for (int j = 0; j < playItemByIdx.Number_of_IG_stream_entries; j++)
				{
					PlayItemStreamInf iGStreamFromSTN_table = (PlayItemStreamInf)playItemByIdx.GetIGStreamFromSTN_table(j);
					if (iGStreamFromSTN_table != null && iGStreamFromSTN_table.ParentObjectType == ObjectType.ClipStreamInfo)
					{
						return true;
					}
				}
			}	
			return false;
		}
		
		/// <summary>
		/// Checks what may sit beside a browsable-slideshow audio sub path. More sub paths of the
		/// same type are always accepted. Without IG in the play items, only an IG menu sub path is
		/// allowed in addition. With IG in the play items, no other type is allowed.
		/// </summary>
		private AuthAppResult VerifyAllSubPathPrimaryAudioForBrowsableSlideShow(PlayList playList, bool playItemIgFlag)
		{
			AuthAppResult authAppResult = new AuthAppResult((AuthAppResultCode)0);
			// Starts at 1 because index 0 is the sub path whose type chose this routine. Errors
			// here are recorded against the play list, not the sub path.
			for (int i = 1; i < playList.Number_of_SubPaths; i++)
			{
				SubPath subPathByIdx = playList.GetSubPathByIdx(i);
				if (subPathByIdx == null)
				{
					if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					{
						authAppResult.Code = AuthAppResultCode.VRFY_InvalidSubPath;
						return authAppResult;
					}
					SetErrorCode(ObjectType.PlayList, playList.ID, AuthAppResultCode.VRFY_InvalidSubPath);
					continue;
				}
				if (subPathByIdx.SubPathType == SubPathType.PrimaryAudioForBrowsableSlideShow)
				{
					continue;
				}
				else if (!playItemIgFlag)
				{
					// With no IG carried by play items, an IG menu sub path passes silently, and
					// any other type is an error.
					if (subPathByIdx.SubPathType != SubPathType.IGMenu)
					{
						if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
						{
							authAppResult.Code = AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpBssAudio_NotAllowedOtherSpExceptSpIGMenu;
							return authAppResult;
						}
						SetErrorCode(ObjectType.PlayList, playList.ID, AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpBssAudio_NotAllowedOtherSpExceptSpIGMenu);
					}
				}
				else
				{
					// Play items already carry IG, so even an IG menu sub path is rejected here.
					if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					{
						authAppResult.Code = AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpBssAudioAndPlayItemIG_NotAllowedOtherSp;
						return authAppResult;
					}
					SetErrorCode(ObjectType.PlayList, playList.ID, AuthAppResultCode.VRFY_InvalidPlayList_ThereIsSpBssAudioAndPlayItemIG_NotAllowedOtherSp);
				}
			}
			return authAppResult;
		}
		#endregion
	}
}
