/*
 * Decides whether an elementary-stream edit on a clip may go ahead by checking the PlayList items
 * that reference the clip. The clip-level add and remove checks walk the clip's PlayItem and
 * SubPlayItem back-references, resolve each through the ProjectMng, and pass the resolved item to
 * a per-item check; the first refusal ends the walk. Per-item checks dispatch on the clip stream
 * type to STN-table limit tests and to rules about secondary audio or secondary video referring to
 * a stream. Most refusals are also reported through LogCtrl to the Result window. Several helpers
 * iterate stream types by casting integers 0 through ClipStreamType.SecondaryVideo, relying on
 * that enum's numeric order.
 */
using System;
using System.Collections;

using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream
{
	/// <summary>
	/// StreamCheckRoutine is a general route class in order to check if a stream action can be executed or not.
	/// All of the methods are static, because it does not need any instance variable. 
	/// </summary>
	public partial class StreamCheckRoutine
	{
		#region Check Methods

		/// <summary>
		/// If the max limit number of STNs which BD-ROM platform supports
		/// is exceeded, this method will return true.
		/// </summary>
		/// <param name="playItem">PlayItem to test</param>
		/// <param name="clipStreamType">Stream type of clip</param>
		/// <param name="addStreamsNum">Number of streams to add</param>
		/// <param name="removeStreamsNum">Number of streams to remove</param>
		/// <returns>True if the max limit of the STN table is exceeded.</returns>
		private static bool IsReachedMaxLimitOfStreamInSTN_table(
			PlayItem playItem,
			ClipStreamType clipStreamType,
			UInt16 addStreamsNum,			
			UInt16 removeStreamsNum)
		{
			// The counts are UInt16, but the sum below is computed as int, so removing more
			// streams than exist gives a negative value instead of wrapping. Each stream type
			// selects the matching entry count of the PlayItem's STN table and its platform limit;
			// PG and TextST share one count and one limit.
			UInt16 nNumOfStnTable;
			UInt16 nMaxStreamsInStnTableConst;
			switch (clipStreamType)
			{
				case ClipStreamType.Video:
					nNumOfStnTable = playItem.Number_of_video_stream_entries;
					nMaxStreamsInStnTableConst = StreamLimitInfo.MaxNumOfVideoInSTNTable;
					break;
				case ClipStreamType.PrimaryAudio:
					nNumOfStnTable = playItem.Number_of_primary_audio_stream_entries;
					nMaxStreamsInStnTableConst = StreamLimitInfo.MaxNumOfPrimaryAudioInSTNTable;
					break;
				case ClipStreamType.PG:
				case ClipStreamType.TextST:
					nNumOfStnTable = playItem.Number_of_PG_textST_stream_entries;
					nMaxStreamsInStnTableConst = StreamLimitInfo.MaxNumOfPGTextSTInSTNTable;
					break;
				case ClipStreamType.IG:
					nNumOfStnTable = playItem.Number_of_IG_stream_entries;
					nMaxStreamsInStnTableConst = StreamLimitInfo.MaxNumOfIGInSTNTable;
					break;
				case ClipStreamType.SecondaryAudio:
					nNumOfStnTable = playItem.Number_of_secondary_audio_stream_entries;
					nMaxStreamsInStnTableConst = StreamLimitInfo.MaxNumOfSecondaryAudioInSTNTable;
					break;
				case ClipStreamType.SecondaryVideo:
					nNumOfStnTable = playItem.Numbre_of_secondary_video_stream_entries;
					nMaxStreamsInStnTableConst = StreamLimitInfo.MaxNumOfSecondaryVideoInSTNTable;
					break;
				// Any other stream type is reported as over the limit, so callers refuse it.
				default:
					return true;
			}

			// Example: 5 current entries, 2 added and 1 removed give 6; with a limit of 6 this is
			// not over, with a limit of 5 it is.
			if (nNumOfStnTable + addStreamsNum - removeStreamsNum > nMaxStreamsInStnTableConst)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// If the max limit number of Combinational STN which BD-ROM platform supports
		/// is exceeded, this method will return true.
		/// </summary>
		/// <param name="streamType">Stream type in STN table</param>
		/// <param name="addStreamsNum">Number of streams to add</param>
		/// <returns>True if the max limit of the combinations is exceeded.</returns>
		private static bool IsReachedMaxLimitOfCombStreamInSTN_table(
			StreamType streamType,
			UInt16 addStreamsNum)
		{
			// Only the number of streams being added is compared with the limit; entries already
			// in the table are not counted.
			UInt16 nMaxStreamsInStnTableConst;
			switch (streamType)
			{
				case StreamType.PrimaryAudio:
					nMaxStreamsInStnTableConst = StreamLimitInfo.MaxNumOfMixingPrimaryAudioInSTNTable;
					break;
				case StreamType.PG_TextST:
					nMaxStreamsInStnTableConst = StreamLimitInfo.MaxNumOfPiPPGTextSTInSTNTable;
					break;
				case StreamType.SecondaryAudio:
					nMaxStreamsInStnTableConst = StreamLimitInfo.MaxNumOfPiPSecondaryAudioInSTNTable;
					break;
				// Stream types without a combination limit count as over the limit.
				default:
					return true;

			}

			if (addStreamsNum > nMaxStreamsInStnTableConst)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// If same elementary stream already exist in clip, this method will return true
		/// </summary>
		/// <returns>True if the stream asset already exists in the clip.</returns>
		private static bool IsExistSameESInClip(
			ClipInfo clipInfo,
			ClipStreamType clipStreamType,
			long streamAssetID)
		{
			// Identity is the StreamAssetID, so the same asset is found whatever its position in
			// the clip's list for that stream type.
			ArrayList clipStreamInfoArray =
				clipInfo.GetClipStreamInfoArrayByStreamType(clipStreamType);
			foreach (ClipStreamInfo clipStreamInfo in clipStreamInfoArray)
			{
				if (clipStreamInfo.StreamAssetID == streamAssetID)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Tells whether a clip of the given application type may carry a stream of the given type.
		/// Movie and time-based slideshow clips accept every type but TextST, a browsable slideshow
		/// accepts only Video, PG and IG, and OneSubpath accepts all; unlisted application types
		/// match nothing.
		/// </summary>
		private static bool IsMatchAppTypeAndStreamType(
			ClipInfo.ApplicationTypes appType,
			ClipStreamType clipStreamType)
		{
			bool isMatch = false;
			switch (appType)
			{
				case ClipInfo.ApplicationTypes.MovieApplication:
					if (clipStreamType == ClipStreamType.Video ||
						clipStreamType == ClipStreamType.PrimaryAudio ||
						clipStreamType == ClipStreamType.PG ||
						clipStreamType == ClipStreamType.IG ||
						clipStreamType == ClipStreamType.SecondaryAudio ||
						clipStreamType == ClipStreamType.SecondaryVideo)
					{
						isMatch = true;
					}
					break;
				case ClipInfo.ApplicationTypes.TimebaseSlideshow:
					if (clipStreamType == ClipStreamType.Video ||
						clipStreamType == ClipStreamType.PrimaryAudio ||
						clipStreamType == ClipStreamType.PG ||
						clipStreamType == ClipStreamType.IG ||
						clipStreamType == ClipStreamType.SecondaryAudio ||
						clipStreamType == ClipStreamType.SecondaryVideo)
					{
						isMatch = true;
					}
					break;
				case ClipInfo.ApplicationTypes.BrowsableSlideshow:
					if (clipStreamType == ClipStreamType.Video ||
						clipStreamType == ClipStreamType.PG ||
						clipStreamType == ClipStreamType.IG)
					{
						isMatch = true;
					}
					break;
				// The music, popup-menu and text-subtitle application types each accept exactly
				// one stream type.
				case ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow:
					if (clipStreamType == ClipStreamType.PrimaryAudio)
					{
						isMatch = true;
					}
					break;
				case ClipInfo.ApplicationTypes.PopupMenu:
					if (clipStreamType == ClipStreamType.IG)
					{
						isMatch = true;
					}
					break;
				case ClipInfo.ApplicationTypes.TextSubtitle:
					if (clipStreamType == ClipStreamType.TextST)
					{
						isMatch = true;
					}
					break;
				// Clips of this application type may carry anything but Video and TextST.
				case ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath:
					if (clipStreamType == ClipStreamType.PrimaryAudio ||
						clipStreamType == ClipStreamType.SecondaryAudio ||
						clipStreamType == ClipStreamType.SecondaryVideo ||
						clipStreamType == ClipStreamType.PG ||
						clipStreamType == ClipStreamType.IG)
					{
						isMatch = true;
					}
					break;
				case ClipInfo.ApplicationTypes.OneSubpath:
					isMatch = true;
					break;
				default:
					break;
			}

			return isMatch;
		}

		/// <summary>
		/// Same test as IsMatchAppTypeAndStreamType, keyed by SubPath type: each single-purpose
		/// SubPath accepts only its own stream type, the three PiP SubPath types accept all but
		/// Video and TextST, and the reserved or unlisted types match nothing.
		/// </summary>
		private static bool IsMatchSubPathTypeAndStreamType(
			SubPathType subPathType,
			ClipStreamType clipStreamType)
		{
			bool isMatch = false;
			switch (subPathType)
			{
				case SubPathType.PrimaryAudioForBrowsableSlideShow:
					if (clipStreamType == ClipStreamType.PrimaryAudio)
					{
						isMatch = true;
					}
					break;
				case SubPathType.IGMenu:
					if (clipStreamType == ClipStreamType.IG)
					{
						isMatch = true;
					}
					break;
				case SubPathType.TextST:
					if (clipStreamType == ClipStreamType.TextST)
					{
						isMatch = true;
					}
					break;
				case SubPathType.OutOfMux_ASync_PiP:
				case SubPathType.InMux_Sync_PiP:
				case SubPathType.OutOfMux_Sync_PiP_MoreES:
					if (clipStreamType == ClipStreamType.PrimaryAudio ||
						clipStreamType == ClipStreamType.PG ||
						clipStreamType == ClipStreamType.IG ||
						clipStreamType == ClipStreamType.SecondaryAudio ||
						clipStreamType == ClipStreamType.SecondaryVideo)
					{
						isMatch = true;
					}
					break;
				case SubPathType.reserved1:
				case SubPathType.reserved2:
					break;
			}

			return isMatch;
		}

		/// <summary>
		/// Counts selected streams that the clip can still supply. selIdxListList holds one list
		/// per stream type, indexed by the enum value; a null list or a missing clip array is
		/// skipped. Within a list the scan runs from the end and stops at the first selected index
		/// below the clip's stream count, adding that entry's position plus one. Example:
		/// selections [0, 2, 5] against a clip with 3 streams skip 5, stop at 2 in position 1, and
		/// add 2.
		/// </summary>
		private static int GetSelectedStreamNum(ArrayList selIdxListList, ClipInfo clipInfo)
		{
			int selNum = 0;
			for (int listIdx = 0; listIdx <= (int)ClipStreamType.SecondaryVideo; listIdx++)
			{
				ArrayList selIdxList = (ArrayList)selIdxListList[listIdx];
				if (selIdxList == null)
				{
					continue;
				}

				ArrayList clipStreamInfoArray =
					clipInfo.GetClipStreamInfoArrayByStreamType((ClipStreamType)listIdx);
				if (clipStreamInfoArray == null)
				{
					continue;
				}

				if (selIdxList.Count == 0 && clipStreamInfoArray.Count == 0)
				{
					continue;
				}

				for (int selIdxIdx = selIdxList.Count - 1; selIdxIdx >= 0; selIdxIdx--)
				{
					int idx = (int)selIdxList[selIdxIdx];
					if (idx < clipStreamInfoArray.Count)
					{
						selNum += selIdxIdx + 1;
						break;
					}
				}
			}
			return selNum;
		}

		/// <summary>
		/// Classifies a PlayList as browsable slideshow or not. A SubPath for browsable-slideshow
		/// audio decides at once; otherwise the first PlayItem that has a clip decides through
		/// IsBrowsableSlidShowPlayItem, and items without a clip are passed over. A null PlayList
		/// or PlayItem logs an application error and gives Unknown, as does a list with no
		/// clip-bearing item.
		/// </summary>
		private static PlayListType GetPlayListType(PlayList playList, ProjectMng pmg)
		{
			if (playList == null)
			{
				LogCtrl.OutPut(
					LogWindowType.Result,
					LogType.Error,
					ErrMsg.ErrStr_ApplicationError);
				return PlayListType.Unknown;
			}

			for (int i = 0; i < playList.Number_of_SubPaths; i++)
			{
				SubPath subPath = playList.GetSubPathByIdx(i);
				if (subPath.SubPathType == SubPathType.PrimaryAudioForBrowsableSlideShow)
				{
					return PlayListType.BrowsableSlidshow;
				}
			}

			PlayItem playItem = null;
			for (int i = 0; i < playList.Number_of_PlayItems; i++)
			{
				playItem = playList.GetPlayItemByIdx(i);
				if (playItem == null)
				{
					LogCtrl.OutPut(
						LogWindowType.Result,
						LogType.Error,
						ErrMsg.ErrStr_ApplicationError);
					return PlayListType.Unknown;
				}
				if (!playItem.HasClip)
				{
					continue;
				}
				else
				{
					if (IsBrowsableSlidShowPlayItem(playItem, pmg))
					{
						return PlayListType.BrowsableSlidshow;
					}
					else
					{
						return PlayListType.NotBrowsableSlidshow;
					}
				}
			}

			return PlayListType.Unknown;
		}

		/// <summary>
		/// A PlayItem counts as browsable slideshow only when it is not multi-angle and has a clip
		/// whose application type is BrowsableSlideshow; only the clip of angle 0 is looked up.
		/// </summary>
		private static bool IsBrowsableSlidShowPlayItem(PlayItem playItem, ProjectMng pmg)
		{
			if (playItem == null)
			{
				LogCtrl.OutPut(
					LogWindowType.Result,
					LogType.Error,
					ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			// Any nonzero angle count or the multi-angle flag disqualifies the item.
			if (playItem.Number_of_angles >= 1 || playItem.Is_multi_angle)
			{
				return false;
			}

			if (!playItem.HasClip)
			{
				return false;
			}

			ClipInfo clipInfo = ClipStreamLib.GetClipInfo(playItem, 0, pmg);
			if (clipInfo == null)
			{
				LogCtrl.OutPut(
					LogWindowType.Result,
					LogType.Error,
					ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			if (clipInfo.ApplicationType !=
				ClipInfo.ApplicationTypes.BrowsableSlideshow)
			{
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// True when the two clips use the same coding types, compared stream type by stream type
		/// and position by position. Only the first min(count1, count2) streams of each type are
		/// compared, so extra streams on either side and null entries are ignored, and two clips
		/// with no streams compare equal. Either clip null gives false.
		/// </summary>
		private static bool IsCompareClipComposition(
			ClipInfo clipInfo1,
			ClipInfo clipInfo2)
		{
			if (clipInfo1 == null ||
				clipInfo2 == null)
			{
				return false;
			}

			for (int streamTypeIdx = 0; streamTypeIdx <= (int)ClipStreamType.SecondaryVideo; streamTypeIdx++)
			{
				ArrayList clipStreamInfos1 =
					clipInfo1.GetClipStreamInfoArrayByStreamType((ClipStreamType)streamTypeIdx);

				ArrayList clipStreamInfos2 =
					clipInfo2.GetClipStreamInfoArrayByStreamType((ClipStreamType)streamTypeIdx);

				int compMinCount = 0;
				if (clipStreamInfos1.Count <= clipStreamInfos2.Count)
				{
					compMinCount = clipStreamInfos1.Count;
				}
				else
				{
					compMinCount = clipStreamInfos2.Count;
				}

				for (int streamIdx = 0; streamIdx < compMinCount; streamIdx++)
				{
					ClipStreamInfo cpClipStreamInfo1 =
						(ClipStreamInfo)clipStreamInfos1[streamIdx];

					ClipStreamInfo cpClipStreamInfo2 =
						(ClipStreamInfo)clipStreamInfos2[streamIdx];

					if (cpClipStreamInfo1 != null && cpClipStreamInfo2 != null)
					{
						if (cpClipStreamInfo1.CodingTypeOfStreamAsset !=
							cpClipStreamInfo2.CodingTypeOfStreamAsset)
						{
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Checks an elementary-stream addition against every item that references the clip,
		/// stopping at the first refusal. PlayItem references are checked except for secondary
		/// audio and secondary video, and SubPlayItem references except for Video. References whose
		/// PlayList, SubPath or item no longer resolves are passed over rather than refused.
		/// </summary>
		private static bool IsAllowedToAddESForRefParentItem(ClipInfo clipInfo,
			ClipStreamType clipStreamType,
			int clipStreamIdx,
			AbstractAsset abstractAsset,
			ProjectMng pmg)
		{
			bool isAllowed;

			if (clipInfo.IsUsedByPlayItem &&
				clipStreamType != ClipStreamType.SecondaryAudio &&
				clipStreamType != ClipStreamType.SecondaryVideo)
			{
				PlayList refPlayList = null;
				foreach (ClipInfo.RefPlayItemInfo refPlayItemInfo
							in clipInfo.AllPlayItemRefs)
				{
					// The last fetched PlayList is kept, so consecutive references into the same
					// PlayList fetch it once; references to alternating PlayLists fetch it again
					// each time.
					if (refPlayList == null ||
						refPlayList.ID != refPlayItemInfo.PlayListID)
					{
						refPlayList =
							(PlayList)pmg.GetPlayList(refPlayItemInfo.PlayListID);
					}

					if (refPlayList != null)
					{
						PlayItem refPlayItem = refPlayList.GetPlayItemByID(
							refPlayItemInfo.PlayItemID);

						if (refPlayItem != null)
						{
							isAllowed = IsAllowedToAddESForRefPlayItem(refPlayList,
								refPlayItem,
								clipInfo,
								refPlayItemInfo.AngleID,
								abstractAsset,
								clipStreamType,
								pmg);
							if (!isAllowed)
							{
								return false;
							}
						}
					}
				}
			}

			if (clipInfo.IsUsedBySubPlayItem &&
				clipStreamType != ClipStreamType.Video)
			{
				PlayList refPlayList = null;
				foreach (ClipInfo.RefSubPlayItemInfo refSubPlayItemInfo
							in clipInfo.AllSubPlayItemRefs)
				{
					if (refPlayList == null ||
						refSubPlayItemInfo.PlayListID != refPlayList.ID)
					{
						refPlayList =
							(PlayList)pmg.GetPlayList(refSubPlayItemInfo.PlayListID);
					}

					if (refPlayList != null)
					{
						SubPath refSubPath = refPlayList.GetSubPathByID(
							refSubPlayItemInfo.SubPathID);

						if (refSubPath != null)
						{
							SubPlayItem refSubPlayItem =
								refSubPath.GetSubPlayItemByID(
									refSubPlayItemInfo.SubPlayItemID);

							if (refSubPlayItem != null)
							{
								// -1 is passed in the angle position for SubPlayItem references,
								// and clipStreamIdx is forwarded only on this path.
								isAllowed = IsAllowedToAddESForRefSubPlayItem(clipInfo,
									refPlayList,
									refSubPath,
									refSubPlayItem,
									-1,
									abstractAsset,
									clipStreamType,
									clipStreamIdx,
									pmg);
								if (!isAllowed)
								{
									return false;
								}
							} // if (refSubPlayItem != null)
						} // if (refSubPath != null)
					} // if (refPlayList != null)
				} // foreach (ClipInfo.RefSubPlayItemInfo refSubPlayItemInfo
				// in clipInfo.AllSubPlayItemRefs)
			} // if (clipInfo.IsUsedBySubPlayItem &&
			// clipStreamType != ClipStreamType.Video)

			return true;
		}


		/// <summary>
		/// Checks whether every stream of the clip may be removed from the given SubPlayItem.
		/// Unlike the add checks it does not stop at the first refusal: each stream of each type is
		/// checked, so every blocking stream gets its own log message, and the result is false if
		/// any was refused. Video and secondary video need no check here, and IG has no case, so IG
		/// streams pass.
		/// </summary>
		private static bool IsAllowedToRemoveClipFromSubPlayItem(
			PlayList playList,
			SubPath subPath,
			SubPlayItem subPlayItem,
			ClipInfo clipInfo,
			ProjectMng pmg,
			EditType editType)
		{
			bool isAllowed = true;
			for (int streamTypeIdx = 0;
				 streamTypeIdx <= (int)ClipStreamType.SecondaryVideo;
				 streamTypeIdx++)
			{
				ArrayList clipStreamInfoArray =
					clipInfo.GetClipStreamInfoArrayByStreamType((ClipStreamType)streamTypeIdx);
				// A stream type without a list is treated as an internal error and refuses at
				// once.
				if (clipStreamInfoArray == null)
				{
					LogCtrl.OutPut(
						LogWindowType.Result,
						LogType.Error,
						ErrMsg.ErrStr_ApplicationError);
					return false;
				}
				if (clipStreamInfoArray.Count == 0)
				{
					continue;
				}

				switch ((ClipStreamType)streamTypeIdx)
				{
					case ClipStreamType.Video:
					case ClipStreamType.SecondaryVideo:
						// Nothing to do.
						break;
					case ClipStreamType.PrimaryAudio:
						foreach (ClipStreamInfo clipStreamInfo
							in clipStreamInfoArray)
						{
							// The StreamAsset is cast to the asset class of this stream type;
							// primary and secondary audio both go through the same audio check.
							if (!IsAllowedToRemoveAudioESForRefSubPlayItem(
								playList,
								subPlayItem,
								clipInfo,
								(AudioAsset)clipStreamInfo.StreamAsset,
								pmg,
								editType))
							{
								isAllowed = false;
							}
						}
						break;
					case ClipStreamType.PG:
						foreach (ClipStreamInfo clipStreamInfo
							in clipStreamInfoArray)
						{
							if (!IsAllowedToRemovePGESForRefSubPlayItem(
								playList,
								subPlayItem,
								clipInfo,
								(PGAsset)clipStreamInfo.StreamAsset,
								pmg,
								editType))
							{
								isAllowed = false;
							}
						}
						break;
					case ClipStreamType.TextST:
						foreach (ClipStreamInfo clipStreamInfo
							in clipStreamInfoArray)
						{
							if (!IsAllowedToRemoveTextSTESForRefSubPlayItem(
								playList,
								subPlayItem,
								clipInfo,
								(TextSTAsset)clipStreamInfo.StreamAsset,
								pmg,
								editType))
							{
								isAllowed = false;
							}
						}
						break;
					case ClipStreamType.SecondaryAudio:
						foreach (ClipStreamInfo clipStreamInfo
							in clipStreamInfoArray)
						{
							if (!IsAllowedToRemoveAudioESForRefSubPlayItem(
								playList,
								subPlayItem,
								clipInfo,
								(AudioAsset)clipStreamInfo.StreamAsset,
								pmg,
								editType))
							{
								isAllowed = false;
							}
						}
						break;
				}
			}

			return isAllowed;
		}

		/// <summary>
		/// Checks an elementary-stream removal against every PlayItem and SubPlayItem that
		/// references the clip, returning false at the first refusal. Unlike the add path there is
		/// no stream-type filter, and resolving each reference is left to the per-item methods.
		/// </summary>
		private static bool IsAllowedToRemoveESForRefParentItem(
			ClipInfo clipInfo,
			ClipStreamType clipStreamType,
			AbstractAsset abstractAsset,
			ProjectMng pmg)
		{
			bool isAllowed;

			if (clipInfo.IsUsedByPlayItem)
			{
				// isSecVideo is handed on because the per-PlayItem check re-derives the stream
				// type from the asset with StreamCommon.GetStreamType, which takes this flag.
				bool isSecVideo = false;
				if (clipStreamType == ClipStreamType.SecondaryVideo)
				{
					isSecVideo = true;
				}
				foreach (ClipInfo.RefPlayItemInfo refPlayItemInfo
							in clipInfo.AllPlayItemRefs)
				{
					isAllowed = IsAllowedToRemoveESForRefPlayItem(clipInfo,
						refPlayItemInfo,
						abstractAsset,
						isSecVideo,
						pmg);
					if (!isAllowed)
					{
						return false;
					}
				}
			}

			if (clipInfo.IsUsedBySubPlayItem)
			{
				foreach (ClipInfo.RefSubPlayItemInfo refSubPlayItemInfo
							in clipInfo.AllSubPlayItemRefs)
				{
					isAllowed = IsAllowedToRemoveESForRefSubPlayItem(clipInfo,
						refSubPlayItemInfo,
						clipStreamType,
						abstractAsset,
						pmg);
					if (!isAllowed)
					{
						return false;
					}
				}
			}

			return true;
		}


		/// <summary>
		/// Checks adding one stream to one referencing PlayItem. On angle 0 the STN-table limit is
		/// tested first; then the stream type picks the rule: Video, primary audio and IG have
		/// their own checks, PG, secondary audio and secondary video are allowed, and TextST is
		/// logged as an application error and refused. A stream type with no case is refused.
		/// </summary>
		private static bool IsAllowedToAddESForRefPlayItem(
			PlayList refPlayList,
			PlayItem refPlayItem,
			ClipInfo clipInfo,
			int refAngleIdx,
			AbstractAsset abstractAsset,
			ClipStreamType clipStreamType,
			ProjectMng pmg)
		{
			bool isAllowed = false;

			if (refAngleIdx == 0)
			{
				// Each PlayItem has its own STN table in each angle.
				// But it also shares some of video data with multiple angles. 
				// Therefore, checking an Angle 0 is enough to test most of rules.
				isAllowed = IsReachedMaxLimitOfStreamInSTN_table(
					refPlayItem, clipStreamType);
				// Here a true value means the limit was reached, so the error names the PlayItem
				// by ID and name and the addition is refused.
				if (isAllowed)
				{
					LogCtrl.OutPut(
						LogWindowType.Result,
						LogType.Error,
						ErrMsg.ErrStr_CannotAddEsToClip_MaxStreamInStnTable,
						refPlayItem.ID,
						refPlayItem.Name);
					return false;
				}
			}

			switch (clipStreamType)
			{
				case ClipStreamType.Video:
					isAllowed = IsAllowedToAddVideoESForRefPlayItem(
						clipInfo,
						refPlayList,
						refPlayItem,
						refAngleIdx,
						(VideoAsset)abstractAsset,
						pmg);
					break;
				case ClipStreamType.PrimaryAudio:
					isAllowed = IsAllowedToAddAudioESForRefPlayItem(
						clipInfo,
						refPlayList,
						refPlayItem,
						refAngleIdx,
						(AudioAsset)abstractAsset,
						pmg);
					break;
				case ClipStreamType.PG:
					isAllowed = true;
					break;
				case ClipStreamType.IG:
					isAllowed = IsAllowedToAddIGESForRefPlayItem(
						clipInfo,
						refPlayList,
						refPlayItem,
						refAngleIdx,
						(IGAsset)abstractAsset,
						pmg);
					break;
				case ClipStreamType.TextST:
					LogCtrl.OutPut(
						LogWindowType.Result,
						LogType.Error,
						ErrMsg.ErrStr_ApplicationError);
					break;
				case ClipStreamType.SecondaryAudio:
				case ClipStreamType.SecondaryVideo:
					isAllowed = true;
					break;
			}

			return isAllowed;
		}

		/// <summary>
		/// Checks removing one stream from one referencing PlayItem. Unlike the add path, a
		/// PlayList or PlayItem that cannot be resolved logs an application error and refuses. The
		/// stream type is derived from the asset; Video, primary audio and PG are checked with the
		/// edit type fixed to RemoveESFromClip, which selects the clip-level error messages, and
		/// other types are allowed.
		/// </summary>
		private static bool IsAllowedToRemoveESForRefPlayItem(
			ClipInfo clipInfo,
			ClipInfo.RefPlayItemInfo refPlayItemInfo,
			AbstractAsset abstractAsset,
			bool isSecVideo,
			ProjectMng pmg)
		{
			PlayList refPlayList = (PlayList)pmg.GetPlayList(refPlayItemInfo.PlayListID);
			if (refPlayList == null)
			{
				LogCtrl.OutPut(
					LogWindowType.Result,
					LogType.Error,
					ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			PlayItem refPlayItem = refPlayList.GetPlayItemByID(refPlayItemInfo.PlayItemID);
			if (refPlayItem == null)
			{
				LogCtrl.OutPut(
					LogWindowType.Result,
					LogType.Error,
					ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			int refAngleIdx = refPlayItemInfo.AngleID;
			ClipStreamType refClipStreamType = StreamCommon.GetStreamType(abstractAsset, isSecVideo);

			bool isAllowed = false;
			switch (refClipStreamType)
			{
				case ClipStreamType.Video:
					isAllowed = IsAllowedToRemoveVideoESForRefPlayItem(
						refPlayList,
						refPlayItem,
						refAngleIdx,
						EditType.RemoveESFromClip);
					break;
				case ClipStreamType.PrimaryAudio:
					isAllowed = IsAllowedToRemoveAudioESForRefPlayItem(
						clipInfo,
						refPlayItem,
						(AudioAsset)abstractAsset,
						EditType.RemoveESFromClip);
					break;
				case ClipStreamType.PG:
					isAllowed = IsAllowedToRemovePGESForRefPlayItem(
						clipInfo,
						refPlayItem,
						(PGAsset)abstractAsset,
						EditType.RemoveESFromClip);
					break;
				case ClipStreamType.IG:
				case ClipStreamType.TextST:
				case ClipStreamType.SecondaryAudio:
				case ClipStreamType.SecondaryVideo:
					isAllowed = true;
					break;
			}

			return isAllowed;
		}

		#endregion

		#region Check Methods for PlayItem among VideoAsset

		/// <summary>
		/// Video removal is governed only by CanEditMainPathVideoAboutSpiRelation for the given
		/// PlayList, PlayItem, angle and edit type; its result is returned unchanged.
		/// </summary>
		private static bool IsAllowedToRemoveVideoESForRefPlayItem(
			PlayList refPlayList,
			PlayItem refPlayItem,
			int refAngleIdx,
			EditType editType)
		{
			bool isAllowed = true;

			isAllowed = CanEditMainPathVideoAboutSpiRelation(
				refPlayList,
				refPlayItem,
				refAngleIdx,
				editType);
			if (!isAllowed)
			{
				return false;
			}

			return isAllowed;
		}

		#endregion

		#region Check Methods for PlayItem among AudioAsset

		/// <summary>
		/// Allows removing a primary audio stream only when no secondary audio in the PlayItem's
		/// STN table refers to it. The stream's STN index is found from the clip's stream info for
		/// this asset and then tested with IsReferencedPriAudioBySecAudio. An asset that does not
		/// resolve to primary audio, or for which the clip has no stream info, is refused without a
		/// message.
		/// </summary>
		private static bool IsAllowedToRemoveAudioESForRefPlayItem(
			ClipInfo clipInfo,
			PlayItem refPlayItem,
			AudioAsset audioAsset,
			EditType editType)
		{
			bool isAllowed = false;

			ClipStreamType clipStreamType =
				StreamCommon.GetStreamType(audioAsset, false);

			if (clipStreamType == ClipStreamType.PrimaryAudio)
			{
				ClipStreamInfo clipStreamInfo =
					clipInfo.GetClipStreamInfo(
						ClipStreamType.PrimaryAudio,
						audioAsset.ID);
				if (clipStreamInfo != null)
				{
					int streamIdx = refPlayItem.GetStreamIdxInSTN_table(
						StreamType.PrimaryAudio,
						ObjectType.PlayItem,
						refPlayItem.ID,
						clipStreamInfo);
					if (refPlayItem.IsReferencedPriAudioBySecAudio(streamIdx))
					{
						
						// The message depends on the edit type: removal from the clip gets a
						// general message, removal of a PlayItem selection names the asset, and
						// any other edit type is refused silently.
						if (editType == EditType.RemoveESFromClip)
						{
							LogCtrl.OutPut(
								LogWindowType.Result,
								LogType.Error,
								ErrMsg.ErrStr_CannotRemovePriAudioFromClip_RefBySecAudio);
						}
						else if (editType == EditType.RemoveSelectionFromPlayItem)
						{
							LogCtrl.OutPut(
								LogWindowType.Result,
								LogType.Error,
								ErrMsg.ErrStr_CannotRemovePriAudioFromPlayItem_RefBySecAudio,
								audioAsset.Name);
						}
					}
					else
					{
						isAllowed = true;
					}
				}
			}

			return isAllowed;
		}

		#endregion

		#region Check Methods for PlayItem among PGAsset

		/// <summary>
		/// Same pattern as the audio check: a PG stream may be removed only when no secondary video
		/// in the PlayItem's STN table refers to its PG/TextST entry, and a PG asset without stream
		/// info in the clip is refused without a message.
		/// </summary>
		private static bool IsAllowedToRemovePGESForRefPlayItem(
			ClipInfo clipInfo,
			PlayItem refPlayItem,
			PGAsset pgAsset,
			EditType editType)
		{
			bool isAllowed = false;

			ClipStreamInfo clipStreamInfo =
				clipInfo.GetClipStreamInfo(
					ClipStreamType.PG, pgAsset.ID);
			if (clipStreamInfo != null)
			{
				int streamIdx = refPlayItem.GetStreamIdxInSTN_table(
					StreamType.PG_TextST,
					ObjectType.PlayItem,
					refPlayItem.ID,
					clipStreamInfo);
				if (refPlayItem.IsReferencedPgTextStBySecVideo(streamIdx))
				{
					// As in the audio check, only the two removal edit types log a message; any
					// other edit type refuses silently.
					if (editType == EditType.RemoveESFromClip)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_CannotRemovePgFromClip_RefBySecVideo);
					} else if (editType == EditType.RemoveSelectionFromPlayItem)
					{
						LogCtrl.OutPut(
							LogWindowType.Result,
							LogType.Error,
							ErrMsg.ErrStr_CannotRemovePgFromPlayItem_RefBySecVideo,
							pgAsset.Name);
					}
				}
				else
				{
					isAllowed = true;
				}
			}

			return isAllowed;
		}


		#endregion
	} // End of class.
}
