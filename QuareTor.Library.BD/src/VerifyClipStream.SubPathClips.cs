/*
 * Checks sub play item timing and sync start PTS, and verifies the clips that play items and sub
 * paths reference, including a pairing rule for 192 kHz LPCM primary audio. Every check follows
 * the same pattern set by m_option. In Interrupt mode the first failure's code is returned at
 * once. Otherwise SetErrorCode records the code against the object's type and ID and checking
 * continues. Clips are resolved through GetClipInfo and play lists through m_prjMng, and the clip
 * checks then dispatch on the clip's application type to the per-type Verify methods.
 */
using System;
using System.Collections;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Environment;
using QuareTor.Library;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.UI.Log;
using QuareTor.Xml.MetadataMaker;

namespace QuareTor.Library.BD
{
	public partial class VerifyClipStream : VerifyBase
	{
		#region Verify SubPlayItem In/Out time API

		/// <summary>
		/// Maps each result that ClipStreamLib reports for the sub play item's IN/OUT times and
		/// sync start PTS to a verifier code. It then adds a duration check for in-mux synchronous
		/// PiP sub paths.
		/// </summary>
		private AuthAppResult VerifySetSubPlayItemInOutTime(PlayList playList, SubPlayItem subPlayItem)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// check subPlayItem's In/Out time and SyncStartPTS
			ArrayList resultList =
				ClipStreamLib.IsSetSubPlayItemInOutTime(
																						playList,
																						subPlayItem,
																						subPlayItem.SubPlayItem_IN_time,
																						subPlayItem.SubPlayItem_OUT_time,
																						subPlayItem.Sync_start_PTS_of_PlayItem,
																						m_prjMng);
			// A null list skips the mapping loop, but the in-mux PiP check below still runs.
			if (resultList != null)
			{
				for (int i = 0; i < resultList.Count; i++)
				{
					ClipStreamLib.SetInOutResult callResult = (ClipStreamLib.SetInOutResult)resultList[i];
					// In non-Interrupt mode every failing entry is recorded, and result.Code ends
					// up holding the last one mapped. A value with no case below leaves
					// result.Code as it was.
					if (callResult != ClipStreamLib.SetInOutResult.Success)
					{
						switch (callResult)
						{
							// Error_MoreThanTime and Error_OutOfRange both produce the same
							// MoreThanTime code.
							case ClipStreamLib.SetInOutResult.Error_MoreThanTime:
								result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_MoreThanTime;
								break;
							case ClipStreamLib.SetInOutResult.Error_OutOfRange:
								result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_MoreThanTime;
								break;
							case ClipStreamLib.SetInOutResult.Warning_OutOfRangeSPIMultiAngle:
								result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_OutOfRangeSPIMultiAngle;
								break;
							case ClipStreamLib.SetInOutResult.Warning_OverOutTimeSyncSPI:
								result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_OverOutTimeSyncSPI;
								break;
							case ClipStreamLib.SetInOutResult.Warning_PreSPIOutTimeIsClipEndTime:
								result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_PreSPIOutTimeIsClipEndTime;
								break;
							case ClipStreamLib.SetInOutResult.Warning_ConnectionSPIInTimeIsClipStartTime:
								result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_ConnectionSPIInTimeIsClipStartTime;
								break;
							case ClipStreamLib.SetInOutResult.Warning_SPISyncStartPtsOfPlayItemIsPIInTime:
								result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_SPISyncStartPtsOfPlayItemIsPIInTime;
								break;
							case ClipStreamLib.SetInOutResult.Warning_ConnectionSPIPlayingIntervalLessThan3Sec:
								result.Code = AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemPlayingIntervalLessThan3Sec;
								break;
							case ClipStreamLib.SetInOutResult.Warning_SubPlayItemHasTimeGapIsLessThan3Sec:
								result.Code = AuthAppResultCode.VRFY_GapTimeOfPrevAndCurentSubPlayItem_Is_below_3Second;
								break;
							case ClipStreamLib.SetInOutResult.Warning_SubPlayItemHasTimeOverlap:
								result.Code = AuthAppResultCode.VRFY_ThereISOverlapBetweenPrevSubPlayItemAndCurentSubPlayItem;
								break;
							case ClipStreamLib.SetInOutResult.Warning_SubPlayItemHasNoTimeGapIsNonSeamless:
								result.Code = AuthAppResultCode.VRFY_SubPlayItemIsNotSPConnectionConditon;
								break;
							case ClipStreamLib.SetInOutResult.Warning_MultiSubPlayItemHasNoTimeGapIsSeamlessConcatenated:
								result.Code = AuthAppResultCode.VRFY_MultiSubPlayItemNoInterval_Is_SeamlessConcatenated;
								break;
							case ClipStreamLib.SetInOutResult.Error_SyncStartPTSIsOverTheOUT_timeOfPlayItem:
								result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidSyncStartPTS_OverTheOUT_timeOfPlayItem;
								break;
							case ClipStreamLib.SetInOutResult.Error_SyncStartPTSIsUnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem:
								result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidSyncStartPTS_UnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem;
								break;
							case ClipStreamLib.SetInOutResult.Error_SyncStartPTSIsOverTheSyncStartPTSofPlayItemOfNextSubPlayItem:
								result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidSyncStartPTS_OverTheSyncStartPTSofPlayItemOfNextSubPlayItem;
								break;
						}

						if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
						{
							return result;
						}
						else
						{
							SetErrorCode(ObjectType.SubPlayItem,
								subPlayItem.ID, result.Code);
						}
					}
				}
			}

			SubPath subPath = playList.GetSubPathByID(subPlayItem.ParentObjectID);
			// The in-mux check sets result.Code without calling SetErrorCode, so in either mode it
			// reaches the caller only through the return value. It also overwrites any code left
			// by the loop above.
			if (subPath != null && subPath.SubPathType == SubPathType.InMux_Sync_PiP)
			{
				// The play item is located by index, using Sync_PlayItem_id as the index.
				PlayItem playItem = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
				if (playItem != null)
				{
					if (!playItem.Is_multi_angle)
					{
						result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_SPIByInMuxIsMultiAnglePI;
					}
					else if (playItem.OUT_time - playItem.IN_time != subPlayItem.SubPlayItem_OUT_time - subPlayItem.SubPlayItem_IN_time)
					{
						result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidINOUTtime_SPIByInMuxIsMultiAnglePI;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Validates a positive Sync_start_PTS_of_PlayItem. It must sit on a synchronous sub path
		/// type and must be earlier than the next sub play item's PTS when both sync to the same
		/// play item; otherwise it must be within the synced play item's duration.
		/// </summary>
		private AuthAppResult CheckSubPlayItemSyncStartPTS(PlayList playList, SubPath subPath, SubPlayItem subPlayItem)
		{
			// Starts as Error so that an early return at a missing play item reports failure.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// A PTS of 0 skips every check and returns Success.
			if (0 < subPlayItem.Sync_start_PTS_of_PlayItem)
			{
				// check is a sync type
				if (subPath.SubPathType != SubPathType.TextST &&
						subPath.SubPathType != SubPathType.OutOfMux_Sync_PiP_MoreES &&
						subPath.SubPathType != SubPathType.InMux_Sync_PiP)
				{
					result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidSyncStartPTS_SubPlayItemIsNotSynchronized;
					if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					{
						return result;
					}
					else
					{
						SetErrorCode(ObjectType.SubPlayItem,
							subPlayItem.ID, result.Code);
					}
				}

				// If the sync play item index does not resolve, the check returns Error in either
				// mode, skipping the remaining checks.
				PlayItem playItem = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
				// This can follow a non-synchronized error already recorded by SetErrorCode, in
				// which case both that record and the Error return apply.
				if (playItem == null)
				{
					return result;
				}

				// The neighbour is found by position in the sub path, so only the immediately
				// following sub play item is compared.
				int subPlayItemIdx = subPath.GetSubPlayItemIdxByID(subPlayItem.ID);

				SubPlayItem nextSubPlayItem = subPath.GetSubPlayItemByIdx(subPlayItemIdx + 1);
				if (nextSubPlayItem != null)
				{
					// When the next sub play item shares the same play item, only strict ordering
					// is checked and the duration check is skipped. For example, PTS 500 followed
					// by 500 fails.
					if (subPlayItem.Sync_PlayItem_id == nextSubPlayItem.Sync_PlayItem_id)
					{
						if (subPlayItem.Sync_start_PTS_of_PlayItem >= nextSubPlayItem.Sync_start_PTS_of_PlayItem)
						{
							result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidSyncStartPTS_OverTheSyncStartPTSofPlayItemOfNextSubPlayItem;
							if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
							{
								return result;
							}
							else
							{
								SetErrorCode(ObjectType.SubPlayItem,
									subPlayItem.ID, result.Code);
							}
						}
					}
					else
					{
						// check the Sync_start_PTS is over play time of playItem
						if (subPlayItem.Sync_start_PTS_of_PlayItem >= playItem.OUT_time - playItem.IN_time)
						{
							result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidSyncStartPTS_OverTheOUT_timeOfPlayItem;
							if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
							{
								return result;
							}
							else
							{
								SetErrorCode(ObjectType.SubPlayItem,
									subPlayItem.ID, result.Code);
							}
						}
					}
				}
				else
				{
					// check the Sync_start_PTS is over play time of playItem
					if (subPlayItem.Sync_start_PTS_of_PlayItem >= playItem.OUT_time - playItem.IN_time)
					{
						result.Code = AuthAppResultCode.VRFY_SubPlayItem_InvalidSyncStartPTS_OverTheOUT_timeOfPlayItem;
						if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
						{
							return result;
						}
						else
						{
							SetErrorCode(ObjectType.SubPlayItem,
								subPlayItem.ID, result.Code);
						}
					}
				}
			}

			// In non-Interrupt mode the method reaches this point even after recording errors, so
			// it reports Success; failures are visible only through SetErrorCode.
			result.Code = AuthAppResultCode.Success;

			return result;
		}
		#endregion

		#region Verify Declations API

		/// <summary>
		/// Verifies a play item's clip by application type. Through the ref counters it tallies how
		/// many play items use BrowsableSlideshow clips versus any other type, so the caller can
		/// compare the totals across calls.
		/// </summary>
		private AuthAppResult VerifyClipInPlayItem(PlayItem playItem, ref UInt32 browsableCnt, ref UInt32 otherTypeCnt)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// check Clip in playItem
			if (!playItem.HasClip)
			{
				result.Code = AuthAppResultCode.VRFY_ConectCond_PlayItemHasNotClip;
				if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					return result;
				}
				else
				{
					// In non-Interrupt mode a missing clip is neither recorded nor counted; the
					// method simply returns Success.
					return new AuthAppResult(AuthAppResultCode.Success);
				}
			}

			// get QuareTor Clip
			ClipInfo clip = GetClipInfo(playItem.ClipInfoID);

			// The counters are bumped before dispatch, so a clip with an invalid application type
			// still adds to otherTypeCnt.
			if (clip.ApplicationType == ClipInfo.ApplicationTypes.BrowsableSlideshow)
			{
				browsableCnt = browsableCnt + 1;
			} else {
				otherTypeCnt = otherTypeCnt + 1;
			}
			
			switch (clip.ApplicationType)
			{
				case ClipInfo.ApplicationTypes.MovieApplication:
					result = VerifyMovieApplication(clip);
					break;
				case ClipInfo.ApplicationTypes.TimebaseSlideshow:
					result = VerifyTimebaseSlideshow(clip);
					break;
				case ClipInfo.ApplicationTypes.BrowsableSlideshow:
					result = VerifyBrowsableSlideshow(clip);
					break;
				default:
					if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					{
						result.Code = AuthAppResultCode.VRFY_InvalidApplicationType;
						return result;
					}
					else
					{
						// Here result keeps its initial Success, so the method returns Success
						// after recording the error.
						SetErrorCode(ObjectType.ClipInfo,
							clip.ID, AuthAppResultCode.VRFY_InvalidApplicationType);
					}
					break;
			}

			return result;
		}

		/// <summary>
		/// Requires that any 192 kHz LPCM primary audio stream in the clip is accompanied by
		/// another primary audio stream at 48 kHz or 96 kHz.
		/// </summary>
		private AuthAppResult VerifyLPCMStreamInClip(ClipInfo clipInfo)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			if (clipInfo.PrimaryAudioStreamNum == 0)
			{
				return result;
			}

			ArrayList primaryAudioStreamInfoArray = clipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);
			for (int i = 0; i < primaryAudioStreamInfoArray.Count; i++)
			{
				ClipStreamInfo clipStreamInfo = (ClipStreamInfo)primaryAudioStreamInfoArray[i];
				AudioAsset audioAsset = (AudioAsset)clipStreamInfo.StreamAsset;
				if (audioAsset.CodingType == CodingType.Audio_Wave && audioAsset.SamplingFrequency == 192000)
				{
					// The companion's coding type is not checked, only its sampling frequency.
					for (int j = 0; j < primaryAudioStreamInfoArray.Count; j++)
					{
						if (i == j) continue;

						ClipStreamInfo clipStreamInfo2 = (ClipStreamInfo)primaryAudioStreamInfoArray[j];
						AudioAsset audioAsset2 = (AudioAsset)clipStreamInfo2.StreamAsset;
						if (audioAsset2 == null)
						{
							// A stream with no asset ends the search, so the 192 kHz stream is
							// then reported as unaccompanied.
							break;
						}

						if (audioAsset2.SamplingFrequency == 48000 || audioAsset2.SamplingFrequency == 96000)
						{
							// Finding one companion ends the whole check, so later primary audio
							// streams are not examined. For example, streams [LPCM 192k, 48k]
							// pass, while [LPCM 192k, LPCM 192k] fail; in non-Interrupt mode the
							// latter is recorded once per 192 kHz stream.
							return result;
						}
					}

					if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					{
						result.Code = AuthAppResultCode.VRFY_InvalidAudioInClip;
						return result;
					}
					else
					{
						SetErrorCode(ObjectType.ClipInfo,
							clipInfo.ID, AuthAppResultCode.VRFY_InvalidAudioInClip);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Dispatches to the type-specific sub path check and reports
		/// VRFY_Mismatch_SpiAppType_SubPathType when that check returns false. Any sub path type
		/// not listed counts as a failure.
		/// </summary>
		private AuthAppResult VerifySubPath(PlayList playList, SubPath subPath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			bool verifyResult;
			switch (subPath.SubPathType)
			{
				case SubPathType.PrimaryAudioForBrowsableSlideShow:
					verifyResult = VerifySubPathTypeForPrimaryAudioForBrowsableSlideShow(playList, subPath);
					break;
				case SubPathType.IGMenu:
					verifyResult = VerifySubPathTypeForIGMenu(playList, subPath);
					break;
				case SubPathType.TextST:
					verifyResult = VerifySubPathTypeForTextST(playList, subPath);
					break;
				case SubPathType.OutOfMux_Sync_PiP_MoreES:
					verifyResult = VerifySubPathTypeForOutOfMux_Sync_PiP_MoreES(playList, subPath);
					break;
				case SubPathType.OutOfMux_ASync_PiP:
					verifyResult = VerifySubPathTypeForOutOfMux_ASync_PiP(playList, subPath);
					break;
				case SubPathType.InMux_Sync_PiP:
					verifyResult = VerifySubPathTypeForInMux_Sync_PiP(playList, subPath);
					break;
				default:
					verifyResult = false;
					break;
			}

			if (!verifyResult)
			{
				if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					result.Code = AuthAppResultCode.VRFY_Mismatch_SpiAppType_SubPathType;
					return result;
				}
				else
				{
					SetErrorCode(ObjectType.SubPath,
						subPath.ID, AuthAppResultCode.VRFY_Mismatch_SpiAppType_SubPathType);
				}
			}

			return result;
		}

		/// <summary>
		/// Checks every sub play item's clip, plus any extra clip entries, against the clip of the
		/// play item it syncs to. It then verifies each clip by application type. In Interrupt
		/// mode the first failing clip's result is returned.
		/// </summary>
		private AuthAppResult VerifyClipInSubPath(SubPath subPath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// The play list is fetched from the project manager using the sub path's parent ID,
			// and sync play item indexes are resolved in it.
			PlayList playList = (PlayList)m_prjMng.GetPlayList(subPath.ParentObjectID);

			for (int j = 0; j < subPath.Number_of_SubPlayItems; j++)
			{
				SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(j);

				PlayItem playItem = playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
				// If the sync play item index does not resolve, the check returns Error in either
				// mode, as CheckSubPlayItemSyncStartPTS does.
				if (playItem == null)
				{
					return new AuthAppResult(AuthAppResultCode.Error);
				}
				ClipInfo playItemClip = GetClipInfo(playItem.ClipInfoID);
				ClipInfo clip = GetClipInfo(subPlayItem.ClipInfoID);

				// check ES Attribute in SubPlayItemClip and playItem Clip
				result = CheckESAssetAttribute(clip, playItemClip);
				// An ES attribute mismatch is returned immediately in both modes, unlike the
				// application-type failures below.
				if (result.Code != AuthAppResultCode.Success)
				{
					return result;
				}

				switch (clip.ApplicationType)
				{
					case ClipInfo.ApplicationTypes.MovieApplication:
						result = VerifyMovieApplication(clip);
						break;
					case ClipInfo.ApplicationTypes.TimebaseSlideshow:
						result = VerifyTimebaseSlideshow(clip);
						break;
					case ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow:
						result = VerifyMusicForBrowsableSlideShow(clip);
						break;
					case ClipInfo.ApplicationTypes.PopupMenu:
						result = VerifyPopupMenu(clip);
						break;
					case ClipInfo.ApplicationTypes.TextSubtitle:
						result = VerifyTextSubtitle(clip);
						break;
					case ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath:
						result = VerifyOneOrMoreElementaryStreamsPath(clip);
						break;
					default:
						// In this branch result still holds the Success from
						// CheckESAssetAttribute.
						if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
						{
							result.Code = AuthAppResultCode.VRFY_InvalidApplicationType;
							return result;
						}
						else
						{
							SetErrorCode(ObjectType.ClipInfo,
								clip.ID, AuthAppResultCode.VRFY_InvalidApplicationType);
						}
						break;
				}
				// In non-Interrupt mode a failing result is carried forward and may be overwritten
				// by later checks; the method returns whatever the last check produced.
				if (result.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				{
					return result;
				}

				// multi clip entry
				if (subPlayItem.IsMultiClipEntries)
				{
					// The loop runs Number_of_Clip_entries - 1 times. For example, 3 clip entries
					// visit indexes 0 and 1.
					for (int multiClipIdx = 0; multiClipIdx < subPlayItem.Number_of_Clip_entries - 1; multiClipIdx++)
					{
						ClipInfo multiClip = GetClipInfo(subPlayItem.GetMultiClipEntriesByIdx(multiClipIdx).ClipInfoID);
						// check ES Attribute in SubPlayItemClip and playItem Clip
						result = CheckESAssetAttribute(multiClip, playItemClip);
						if (result.Code != AuthAppResultCode.Success)
						{
							return result;
						}

						// Extra clip entries may only be PopupMenu or TextSubtitle clips.
						if (ClipInfo.ApplicationTypes.PopupMenu == multiClip.ApplicationType)
						{
							result = VerifyPopupMenu(multiClip);
						}
						else if (ClipInfo.ApplicationTypes.TextSubtitle == multiClip.ApplicationType)
						{
							result = VerifyTextSubtitle(multiClip);
						}
						else
						{
							if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
							{
								result.Code = AuthAppResultCode.VRFY_InvalidApplicationType;
								return result;
							}
							else
							{
								// The error is recorded against the sub play item's own clip ID,
								// not the extra entry's.
								SetErrorCode(ObjectType.ClipInfo,
									clip.ID, AuthAppResultCode.VRFY_InvalidApplicationType);
							}
						}
						if (result.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
						{
							return result;
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Applies the 192 kHz LPCM pairing rule across sub paths. Only the first sub play item of
		/// each sub path is looked at, and only clips of type MusicForBrowsableSlideShow take part.
		/// </summary>
		private AuthAppResult VerifyLPCMStreamInSubPath(PlayList playList)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			for (int i = 0; i < playList.Number_of_SubPaths; i++)
			{
				SubPath subPath = playList.GetSubPathByIdx(i);
				// A null sub path or an empty first sub play item ends the whole check with
				// Success, so later sub paths are not examined.
				if (subPath == null)
				{
					return result;
				}

				SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(0);
				if (subPlayItem == null)
				{
					return result;
				}

				ClipInfo clip = GetClipInfo(subPlayItem.ClipInfoID);
				if (clip.ApplicationType == ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow)
				{
					ArrayList primaryAudioStreamInfoArray = clip.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);
					for (int j = 0; j < primaryAudioStreamInfoArray.Count; j++)
					{
						ClipStreamInfo clipStreamInfo = (ClipStreamInfo)primaryAudioStreamInfoArray[j];
						AudioAsset audioAsset = (AudioAsset)clipStreamInfo.StreamAsset;
						if (audioAsset.CodingType == CodingType.Audio_Wave && audioAsset.SamplingFrequency == 192000)
						{
							// The companion must come from a different sub path whose first clip
							// is also MusicForBrowsableSlideShow. Sub paths without a first sub
							// play item are skipped here rather than ending the check.
							for (int j2 = 0; j2 < playList.Number_of_SubPaths; j2++)
							{
								if (j2 == i) continue;

								SubPath subPath2 = playList.GetSubPathByIdx(j2);
								SubPlayItem subPlayItem2 = subPath2.GetSubPlayItemByIdx(0);
								if (subPlayItem2 == null) continue;

								ClipInfo clip2 = GetClipInfo(subPlayItem2.ClipInfoID);

								if (clip2.ApplicationType != ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow)
								{
									continue;
								}

								ArrayList clipStreamInfoArray3 = clip2.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);
								for (int j3 = 0; j3 < clipStreamInfoArray3.Count; j3++)
								{
									ClipStreamInfo clipStreamInfo3 = (ClipStreamInfo)clipStreamInfoArray3[j3];
									AudioAsset audioAsset3 = (AudioAsset)clipStreamInfo3.StreamAsset;
									if (audioAsset3.SamplingFrequency == 48000 || audioAsset3.SamplingFrequency == 96000)
									{
										// Any 48 kHz or 96 kHz primary audio in such a clip
										// satisfies the rule for the entire play list and returns
										// at once.
										return result;
									}
								}
							}

							if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
							{
								result.Code = AuthAppResultCode.VRFY_InvalidAudioInSubPath;
								return result;
							}
							else
							{
								// The error is recorded against the play list, not the sub path or
								// clip.
								SetErrorCode(ObjectType.PlayList,
									playList.ID, AuthAppResultCode.VRFY_InvalidAudioInSubPath);
							}
						}
					}
				}
			}

			return result;
		}
		#endregion
	}
}
