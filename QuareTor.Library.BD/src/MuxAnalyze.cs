/*
 * Checks an authoring project's playlists and clips before multiplexing and returns an
 * AuthAppResult whose Code names the first problem found and whose Message names the objects
 * involved. MuxMoviePlayListCheck walks each playlist. For every play item it checks whether
 * multi-angle clips are shared, and for each seamless connection it checks how the previous item's
 * clip ends and how the current one starts. Sub-paths get the same check for their seamless sub
 * play items. The clip checks open elementary stream files through MUIVESInfo to read unit PTS
 * values, durations and GOP flags, and dispose them before returning. When every playlist passes,
 * unused clips are rejected, and SetMuxAnalyzeErrorMessage turns a failing result into a localized
 * message.
 */
using System;
using System.Collections;

using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.UI.Log;
using QuareTor.Common;
using QuareTor.Library.EncDec;
using QuareTor.Library.Mui;
using QuareTor.Resource;
using MUI;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// Holds no state: the constructor does nothing and every method is static.
	/// </summary>
	public class MuxAnalyze
	{
		public MuxAnalyze()
		{
		}

		#region public method
		/// <summary>
		/// Stops at the first failure, so a result reports only one problem. Per playlist the order
		/// is play items (angle sharing, then seamless pairs), then sub-paths. Seamless checks look
		/// clips up in clipList by ClipInfoID, while angle checks go through prjMng. Only when all
		/// playlists pass is MuxClipListCheck run, so an unused clip is reported after every
		/// connection is valid.
		/// </summary>
		public static AuthAppResult MuxMoviePlayListCheck(SortedList playListList, SortedList clipList, ProjectMng prjMng)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			

			// Playlists are visited in the SortedList's key order, which fixes which failure is
			// reported first.
			foreach(System.Collections.DictionaryEntry entry in playListList)
			{
				PlayList playList = (PlayList)entry.Value;

				// A null item at an index below Number_of_PlayItems fails as a plain Error with no
				// message.
				for(int piIdx = 0; piIdx < playList.Number_of_PlayItems; piIdx++)
				{
					PlayItem currentPI = playList.GetPlayItemByIdx(piIdx);
					if(currentPI == null)
					{
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					// Only items with a nonzero angle count take the sharing check, and it runs
					// before the same item's seamless check.
					if(currentPI.Number_of_angles != 0)
					{
						result = CheckClipShareForMultiAngle(currentPI, prjMng);
						if(result.Code != AuthAppResultCode.Success)
						{
							return result;
						}
					}

					// A seamless clean-break connection ties the end of the previous item's clip
					// to the start of this one. Both sides are checked, the previous item first.
					// The first play item has no previous item, whatever the playback type.
					if(currentPI.Connection_condition == ConnectionCondition.Seamless)
					{
						if(piIdx != 0)
						{
							PlayItem previousPI = playList.GetPlayItemByIdx(piIdx - 1);
							ClipInfo previousClip = (ClipInfo)clipList[previousPI.ClipInfoID];
							result = CheckPreviousPlayItemAndClip(playList, previousPI, previousClip);
							if(result.Code != AuthAppResultCode.Success)
							{
								return result;
							}

							// The current item's IN side is examined only after the previous
							// item's OUT side has passed.
							ClipInfo currentClip = (ClipInfo)clipList[currentPI.ClipInfoID];
							result = CheckCurrentPlayItemAndClip(playList, currentPI, currentClip);
							if(result.Code != AuthAppResultCode.Success)
							{
								return result;
							}
						}
					}
				}

				// Sub-paths of a playlist are examined only after all of its play items pass.
				for(int spiIdx = 0; spiIdx < playList.Number_of_SubPaths; spiIdx++)
				{
					SubPath subPath = playList.GetSubPathByIdx(spiIdx);
					for (int i = 0; i < subPath.Number_of_SubPlayItems; i++)
					{
						SubPlayItem currentSPI = subPath.GetSubPlayItemByIdx(i);
						// Index 0 has no predecessor, so it is skipped even when marked seamless,
						// as on the main path.
						if(i != 0 && currentSPI.Sp_Connection_Condition == SpConnectionCondition.Seamless)
						{
							SubPlayItem previousSPI = subPath.GetSubPlayItemByIdx(i - 1);
							ClipInfo previousClip = (ClipInfo)clipList[previousSPI.ClipInfoID];

							// The previous sub play item's Sync_PlayItem_id selects the main-path
							// play item it is synchronized with. That item's clip supplies the
							// video timeline the sub clip's end is measured against.
							PlayItem mainPlayItem = playList.GetPlayItemByIdx((int)previousSPI.Sync_PlayItem_id);
							ClipInfo mainPathClip = (ClipInfo)clipList[mainPlayItem.ClipInfoID];
							result = CheckPreviousSubPlayItemAndClip(playList, subPath, previousSPI, previousClip, mainPathClip);
							if(result.Code != AuthAppResultCode.Success)
							{
								return result;
							}

							ClipInfo currentClip = (ClipInfo)clipList[currentSPI.ClipInfoID];
							result = CheckCurrentSubPlayItemAndClip(playList, subPath, currentSPI, currentClip);
							if(result.Code != AuthAppResultCode.Success)
							{
								return result;
							}
						}
					}
				}
			}

			return MuxClipListCheck(clipList);
		}

		/// <summary>
		/// Fails with ClipIsShareInMultiAngle in three cases: the item's own clip is referenced by
		/// more than one play item, an angle clip is referenced by a play item other than this one,
		/// or an angle clip is referenced by any sub play item. A null own clip skips the first
		/// test instead of failing. A missing angle or angle clip gives a bare Error.
		/// </summary>
		public static AuthAppResult CheckClipShareForMultiAngle(PlayItem playItem, ProjectMng prjMng)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// Multiangleで共有されているケースはそれ以上確認しない
			ClipInfo clip = (ClipInfo)prjMng.GetClipInfo(playItem.ClipInfoID);
			if(clip != null)
			{
				if(clip.AllPlayItemRefs.Count > 1)
				{
					result.Code = AuthAppResultCode.ClipIsShareInMultiAngle;
					result.Message = string.Format("Clip: {0}", clip.Name);
					return result;
				}
			}
			


			for(int angleIdx = 0; angleIdx < playItem.Number_of_angles; angleIdx++)
			{
				PlayItem.Angle angle = playItem.GetAngle(angleIdx);
				if(angle == null)
				{
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				ClipInfo angleClip = (ClipInfo)prjMng.GetClipInfo(angle.ClipInfoID);
				if(angleClip == null)
				{
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				ArrayList refPIs = angleClip.AllPlayItemRefs;
				// Each reference must match this item's ParentObjectID as playlist and its ID. For
				// example, refs {(PL1,PI2)} pass when checked from PL1/PI2 but fail from PL1/PI3.
				foreach(ClipInfo.RefPlayItemInfo refPI in refPIs)
				{
					if((refPI.PlayListID != playItem.ParentObjectID) || (refPI.PlayItemID != playItem.ID))
					{
						result.Code = AuthAppResultCode.ClipIsShareInMultiAngle;
						result.Message = string.Format("Clip: {0}", angleClip.Name);
						return result;
					}
				}

				// Any sub play item reference to an angle clip fails, even one from the same
				// playlist.
				ArrayList refSPIs = angleClip.AllSubPlayItemRefs;
				if(refSPIs.Count != 0)
				{
					result.Code = AuthAppResultCode.ClipIsShareInMultiAngle;
					result.Message = string.Format("Clip: {0}", angleClip.Name);
					return result;
				}
			}

			return result;
		}

		/// <summary>
		/// Reports the first clip whose IsUsed is false, with its name in Message; an empty list
		/// succeeds.
		/// </summary>
		public static AuthAppResult MuxClipListCheck(SortedList clipList)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			
			foreach(System.Collections.DictionaryEntry entry in clipList)
			{
				ClipInfo clip = (ClipInfo)entry.Value;
				if(!clip.IsUsed)
				{
					result.Code = AuthAppResultCode.ClipInfoIsNotUse;
					result.Message = string.Format("Clip: {0}", clip.Name);
					return result;
				}
			}

			return result;
		}
		#endregion

		#region PlayItem, SubPlayItem, Clip check
		/// <summary>
		/// Checks the outgoing side of a seamless connection. First the clip's streams must break
		/// cleanly at the video end, then OUT_time must equal the clip's PresentationEndTime. The
		/// ES name goes into the message only for ClipIsNotCleanBreak, the only code for which
		/// CheckPreviousClip sets esName.
		/// </summary>
		private static AuthAppResult CheckPreviousPlayItemAndClip(PlayList playList, PlayItem previousPI, ClipInfo previousClip)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			string errorMsg;

			string esName = "";

			result = CheckPreviousClip(previousClip, ref esName);
			if(result.Code != AuthAppResultCode.Success)
			{
				if(result.Code == AuthAppResultCode.ClipIsNotCleanBreak)
				{
					errorMsg = string.Format("PlayList: {0}, PlayItem: {1}, Clip: {2}, ES: {3}", playList.Name, previousPI.Name, previousClip.Name, esName);
				}
				else
				{
					errorMsg = string.Format("PlayList: {0}, PlayItem: {1}, Clip: {2}", playList.Name, previousPI.Name, previousClip.Name);
				}
				result.Message = errorMsg;
				return result;
			}

			// Exact equality: an OUT_time short of the clip end fails just as one past it does.
			if(previousPI.OUT_time != previousClip.PresentationEndTime)
			{
				result.Code = AuthAppResultCode.OUTtimeDoesNotPointClipLastUnit;
				errorMsg = string.Format("PlayList: {0}, PlayItem : {1}, Clip: {2}", playList.Name, previousPI.Name, previousClip.Name);
				result.Message = errorMsg;
				return result;
			}

			return result;
		}

		/// <summary>
		/// Checks the incoming side: IN_time must equal the clip's PresentationStartTime, then each
		/// video must open on a proper start picture. Both failures get the same playlist/item/clip
		/// message, and Code tells them apart.
		/// </summary>
		private static AuthAppResult CheckCurrentPlayItemAndClip(PlayList playList, PlayItem currentPI, ClipInfo currentClip)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			if(currentPI.IN_time != currentClip.PresentationStartTime)
			{
				result.Code = AuthAppResultCode.INtimeDoesNotPointClipFirstUnit;
				string errorMsg = string.Format("PlayList: {0}, PlayItem : {1}, Clip: {2}", playList.Name, currentPI.Name, currentClip.Name);
				result.Message = errorMsg;
				return result;
			}

			result = CheckCurrentClip(currentClip);
			if(result.Code != AuthAppResultCode.Success)
			{
				string errorMsg = string.Format("PlayList: {0}, PlayItem : {1}, Clip: {2}", playList.Name, currentPI.Name, currentClip.Name);
				result.Message = errorMsg;
			}

			return result;
		}

		/// <summary>
		/// Uses the primary video's duration as the end point and tests streams in order: primary
		/// audio, PG, IG, secondary audio, then the video's own sequence end. The first failing
		/// stream's asset name comes back through esName. The video MUIVESInfo stays open across
		/// all loops and is disposed on each return path.
		/// </summary>
		private static AuthAppResult CheckPreviousClip(ClipInfo previousClip, ref string esName)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);


			VideoAsset videoAsset = (VideoAsset)previousClip.VideoStream.StreamAsset;
			MUIVESInfo tsVideoInfo = new MUIVESInfo(videoAsset.FilePath);
			long videoDuration = tsVideoInfo.Duration;

			for(int i = 0; i < previousClip.PrimaryAudioStreamNum; i++)
			{
				ClipStreamInfo audio = previousClip.GetClipStreamInfo(ClipStreamType.PrimaryAudio, i);
				if(audio != null)
				{
					MUIVESInfo tsAudioInfo = new MUIVESInfo(((AbstractAsset)audio.StreamAsset).FilePath);
					// Both the last and the second-to-last units are read, so at least two are
					// needed; streams with fewer units pass unchecked.
					if(1 < tsAudioInfo.UnitCount)
					{
						MUIUnitInfo unit = tsAudioInfo.GetUnitInfo(tsAudioInfo.UnitCount - 1);
						MUIUnitInfo prevUnit = tsAudioInfo.GetUnitInfo(tsAudioInfo.UnitCount - 2);

						// Unit PTS values are moved onto the video timeline by subtracting
						// StartPTS and adding the offset. A clean break needs prevPTS <=
						// videoDuration <= lastPTS. Example: with duration 9000 and offset 0,
						// units at 8000 and 9100 pass, while 9050 and 9100 fail.
						long offsetFromVideo = (long)audio.TimeInf.OffsetFromVideo;
						long lastPTS = offsetFromVideo + (unit.PTS - tsAudioInfo.StartPTS);
						long prevPTS = offsetFromVideo + (prevUnit.PTS - tsAudioInfo.StartPTS);

						if((prevPTS > videoDuration) || (lastPTS < videoDuration))
						{	
							result.Code = AuthAppResultCode.ClipIsNotCleanBreak;
							esName = ((AbstractAsset)audio.StreamAsset).Name;
							if(tsVideoInfo != null)
							{
								tsVideoInfo.Dispose();
							}
							if(tsAudioInfo != null)
							{
								tsAudioInfo.Dispose();
							}

							return result;
						}
					}
					if(tsAudioInfo != null)
					{
						tsAudioInfo.Dispose();
					}
				}
			}

			for(int i = 0; i < previousClip.PGStreamNum; i++)
			{
				ClipStreamInfo pg = previousClip.GetClipStreamInfo(ClipStreamType.PG, i);
				if(pg != null)
				{
					PGAsset pgAsset = (PGAsset)pg.StreamAsset;

					// For PG, the end of the stream is taken as the decode start of its last
					// composition object.
					ulong lastCompositionObjectDecodeStartTime = ExternalAdjustTimeLib.GetPGDurationPTS(pgAsset);
					long offsetFromVideo ;
					// A nonzero StreamPresentationStartTime gives the offset as that time minus
					// twice the clip's PresentationStartTime; 180000 with a clip start of 90000
					// gives 0. Otherwise the stored OffsetFromVideo is converted using the video's
					// frame rate code.
					if( 0 != pgAsset.StreamPresentationStartTime )
					{
						offsetFromVideo = (long)pgAsset.StreamPresentationStartTime - (previousClip.PresentationStartTime * 2L);
					}
					else
					{
						offsetFromVideo = (long)ExternalAdjustTimeLib.ConvertActualPTS(pg.TimeInf.OffsetFromVideo, videoAsset.FrameRateCode);
					}
					long lastPTS = offsetFromVideo + (long)lastCompositionObjectDecodeStartTime;

					// The PG must finish strictly before the video ends. Reaching the duration
					// already fails, and unlike audio there is no lower bound.
					if(lastPTS >= videoDuration)
					{
						result.Code = AuthAppResultCode.ClipIsNotCleanBreak;
						esName = ((AbstractAsset)pg.StreamAsset).Name;
						if(tsVideoInfo != null)
						{
							tsVideoInfo.Dispose();
						}
						
						return result;
					}
				}
			}

			for(int i = 0; i < previousClip.IGStreamNum; i++)
			{
				ClipStreamInfo ig = previousClip.GetClipStreamInfo(ClipStreamType.IG, i);
				if(ig != null)
				{
					IGAsset igAsset = (IGAsset)ig.StreamAsset;

					// For IG, the span from the first to the last ICS plays the role of PG's last
					// decode time and must also stay strictly below the video duration.
					ulong diffFromFirstICSToLastICS = ExternalAdjustTimeLib.GetIGDiffFromFirstICSToLastICS(igAsset);
					long offsetFromVideo ;
					if( 0 != igAsset.StreamPresentationStartTime )
					{
						offsetFromVideo = (long)igAsset.StreamPresentationStartTime - (previousClip.PresentationStartTime * 2L);
					}
					else
					{
						offsetFromVideo = (long)ExternalAdjustTimeLib.ConvertActualPTS(ig.TimeInf.OffsetFromVideo, videoAsset.FrameRateCode);
					}
					long lastPTS = offsetFromVideo + (long)diffFromFirstICSToLastICS;

					if(lastPTS >= videoDuration)
					{
						result.Code = AuthAppResultCode.ClipIsNotCleanBreak;
						esName = ((AbstractAsset)ig.StreamAsset).Name;
						if(tsVideoInfo != null)
						{
							tsVideoInfo.Dispose();
						}
						
						return result;
					}
				}
			}

			// Secondary audio is held only to the lower bound: its second-to-last unit must not
			// start after the video end, while its last unit may end anywhere.
			for(int i = 0; i < previousClip.SecondaryAudioStreamNum; i++)
			{
				ClipStreamInfo audio = previousClip.GetClipStreamInfo(ClipStreamType.SecondaryAudio, i);
				if(audio != null)
				{
					MUIVESInfo tsAudioInfo = new MUIVESInfo(((AbstractAsset)audio.StreamAsset).FilePath);
					if(1 < tsAudioInfo.UnitCount)
					{
						MUIUnitInfo prevUnit = tsAudioInfo.GetUnitInfo(tsAudioInfo.UnitCount - 2);

						long offsetFromVideo = (long)audio.TimeInf.OffsetFromVideo;
						long prevPTS = offsetFromVideo + (prevUnit.PTS - tsAudioInfo.StartPTS);

						if(prevPTS > videoDuration)
						{	
							result.Code = AuthAppResultCode.ClipIsNotCleanBreak;
							esName = ((AbstractAsset)audio.StreamAsset).Name;
							if(tsVideoInfo != null)
							{
								tsVideoInfo.Dispose();
							}
							if(tsAudioInfo != null)
							{
								tsAudioInfo.Dispose();
							}
							
							return result;
						}
					}
					if(tsAudioInfo != null)
					{
						tsAudioInfo.Dispose();
					}
				}
			}

			if(previousClip.VideoStream != null)
			{
				// The video's second-to-last unit, not its last, must carry the SequenceEnd flag.
				MUIUnitInfo prevUnit = tsVideoInfo.GetUnitInfo(tsVideoInfo.UnitCount - 2);
				if(!prevUnit.SequenceEnd)
				{
					result.Code = AuthAppResultCode.TS1VideoDoesNotTerminateSequenceEndCode;
					if(tsVideoInfo != null)
					{
						tsVideoInfo.Dispose();
					}
					return result;
				}
			}
			
			if(tsVideoInfo != null)
			{
				tsVideoInfo.Dispose();
			}

			return result;
		}

		/// <summary>
		/// Checks the primary video when VideoStreamNum is positive, then each non-null secondary
		/// video, and stops at the first failure. A clip with no video succeeds.
		/// </summary>
		private static AuthAppResult CheckCurrentClip(ClipInfo currentClip)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			if(currentClip.VideoStreamNum > 0)
			{
				VideoAsset videoAsset = (VideoAsset)currentClip.VideoStream.StreamAsset;
				result = CheckVideoStartParam(videoAsset);
				if(result.Code != AuthAppResultCode.Success)
				{
					return result;
				}
			}

			for(int i = 0; i < currentClip.SecondaryVideoStreamNum; i++)
			{
				ClipStreamInfo secondVideo = currentClip.GetClipStreamInfo(ClipStreamType.SecondaryVideo, i);
				if(secondVideo != null)
				{
					result = CheckVideoStartParam((VideoAsset)secondVideo.StreamAsset);
					if(result.Code != AuthAppResultCode.Success)
					{
						return result;
					}
				}
			}
			
			return result;
		}

		private static AuthAppResult CheckVideoStartParam(VideoAsset video)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);	

			MUIVESInfo tsVideoInfo = new MUIVESInfo(video.FilePath);	
			switch(video.CodingType)
			{
				case CodingType.Video_MPEG2:
				{
					MUIUnitInfo unit = tsVideoInfo.GetUnitInfo(0);
					if((unit == null) || (!unit.ClosedGOP) || (MUIFrameType.FR_I != unit.Type))
					{
						result.Code = AuthAppResultCode.TS2VideoDoesNotStartSequenceHeaderAndIPicture;
						if(tsVideoInfo != null)
						{
							tsVideoInfo.Dispose();
						}
						return result;
					}
					else if(!unit.ClosedGOP)
					{
						result.Code = AuthAppResultCode.TS2VideoDoesNotStartClosedGOP;
						if(tsVideoInfo != null)
						{
							tsVideoInfo.Dispose();
						}
						return result;
					}
					
					// The second unit must be a P picture; any other type, or a one-unit stream,
					// fails with the start-picture code.
					unit = tsVideoInfo.GetUnitInfo(1);
					if((unit == null) || (MUIFrameType.FR_P != unit.Type))
					{
						result.Code = AuthAppResultCode.TS2VideoDoesNotStartSequenceHeaderAndIPicture;
						if(tsVideoInfo != null)
						{
							tsVideoInfo.Dispose();
						}
						return result;
					}
					
					break;
				}

				case CodingType.Video_MPEG4AVC:
				case CodingType.Video_MPEG4MVC:
				{
					MUIUnitInfo unit = tsVideoInfo.GetUnitInfo(0);
					if((unit == null) || (!unit.BeginningOfGop) || (MUIFrameType.FR_I != unit.Type))
					{
						result.Code = AuthAppResultCode.TS2VideoDoesNotStartSequenceHeaderAndIPicture;
						if(tsVideoInfo != null)
						{
							tsVideoInfo.Dispose();
						}
						return result;
					}
					else if(!unit.ClosedGOP)
					{
						result.Code = AuthAppResultCode.TS2VideoDoesNotStartClosedGOP;
						if(tsVideoInfo != null)
						{
							tsVideoInfo.Dispose();
						}
						return result;
					}

					break;
				}
			}

			if(tsVideoInfo != null)
			{
				tsVideoInfo.Dispose();
			}
			
			return result;
		}

		/// <summary>
		/// Checks the outgoing side of a seamless sub-path connection, in three steps. First, an
		/// elementary-streams clip with no secondary video is rejected. Next, the stream whose last
		/// unit is presented last decides the timing test. Finally, every secondary video must mark
		/// its second-to-last unit as a sequence end.
		/// </summary>
		private static AuthAppResult CheckPreviousSubPlayItemAndClip(PlayList playList, SubPath subPath, SubPlayItem previousSPI, ClipInfo previousClip, ClipInfo mainPathClip)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			string errorMsg;

			if((ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath == previousClip.ApplicationType) && (0 == previousClip.GetStreamNum(ClipStreamType.SecondaryVideo)))
			{
				result.Code = AuthAppResultCode.VideoESNotRegistedWithClip;
				errorMsg = "PlayList: {0}, SubPath : {1}, SubPlayItem: {2}, Clip: {3}";
				errorMsg = string.Format(errorMsg, playList.Name, subPath.Name, previousSPI.Name, previousClip.Name);
				result.Message = errorMsg;
				return result;
			}


			ulong lastPTS;
			// The returned stream's type selects between the audio bracket test and the OUT-time
			// test.
			ClipStreamInfo unitStream = ExternalAdjustTimeLib.GetLastPresentationUnitES(previousClip, out lastPTS);
			if((ClipStreamType.PrimaryAudio == unitStream.ClipStreamType) || (ClipStreamType.SecondaryAudio == unitStream.ClipStreamType))
			{
				long mainPathVideoDuration = 0;
				PlayItem mainPlayItem = playList.GetPlayItemByIdx((int)previousSPI.Sync_PlayItem_id);
				// If the synced play item is missing, or the sub item does not end exactly where
				// it ends, the audio case passes with no timing test.
				if((mainPlayItem != null) && (mainPlayItem.OUT_time == previousSPI.SubPlayItem_OUT_time))
				{
					MUIVESInfo tsVideoInfo = new MUIVESInfo(((VideoAsset)mainPathClip.VideoStream.StreamAsset).FilePath);
					mainPathVideoDuration = tsVideoInfo.Duration;

					MUIVESInfo tsSecondaryVideoInfo = new MUIVESInfo(((AbstractAsset)unitStream.StreamAsset).FilePath);
					if(1 < tsSecondaryVideoInfo.UnitCount)
					{
						MUIUnitInfo unit = tsSecondaryVideoInfo.GetUnitInfo(tsSecondaryVideoInfo.UnitCount - 1);
						MUIUnitInfo prevUnit = tsSecondaryVideoInfo.GetUnitInfo(tsSecondaryVideoInfo.UnitCount - 2);

						// This is the same bracket as for main-path audio: the main video duration
						// must lie between the second-to-last and last unit starts, both shifted
						// by GetOffsetFromMainVideo.
						ulong streamOffsetFromMainVideo = GetOffsetFromMainVideo(unitStream, previousClip, previousSPI, mainPathClip);
						long lastSecondaryVideoPTS = (long)streamOffsetFromMainVideo + (unit.PTS - tsSecondaryVideoInfo.StartPTS);
						long prevSecondaryVideoPTS = (long)streamOffsetFromMainVideo + (prevUnit.PTS - tsSecondaryVideoInfo.StartPTS);
						if((prevSecondaryVideoPTS > mainPathVideoDuration) || (lastSecondaryVideoPTS < mainPathVideoDuration))
						{	
							result.Code = AuthAppResultCode.SubPlayItemOUTtimeDoesNotPointClipLastUnit;
							errorMsg = "PlayList: {0}, SubPath : {1}, SubPlayItem: {2}, Clip: {3}";
							errorMsg = string.Format(errorMsg, playList.Name, subPath.Name, previousSPI.Name, previousClip.Name);
							result.Message = errorMsg;
							if(tsVideoInfo != null)
							{
								tsVideoInfo.Dispose();
							}
							if(tsSecondaryVideoInfo != null)
							{
								tsSecondaryVideoInfo.Dispose();
							}

							return result;
						}
						
					}
					
					if(tsVideoInfo != null)
					{
						tsVideoInfo.Dispose();
					}
					if(tsSecondaryVideoInfo != null)
					{
						tsSecondaryVideoInfo.Dispose();
					}
				}
			}
			else
			{
				// Only an OUT time short of the clip end fails; one past the end is accepted.
				if(previousSPI.SubPlayItem_OUT_time < previousClip.PresentationEndTime)
				{
					result.Code = AuthAppResultCode.SubPlayItemOUTtimeDoesNotPointClipLastUnit;
					errorMsg = "PlayList: {0}, SubPath : {1}, SubPlayItem: {2}, Clip: {3}";
					errorMsg = string.Format(errorMsg, playList.Name, subPath.Name, previousSPI.Name, previousClip.Name);
					result.Message = errorMsg;
					return result;
				}
			}

			// Each non-null secondary video with at least two units is checked, and the first one
			// lacking a sequence end fails.
			for(int i = 0; i < previousClip.SecondaryVideoStreamNum; i++)
			{
				ClipStreamInfo secondaryVideo = previousClip.GetClipStreamInfo(ClipStreamType.SecondaryVideo, i);
				if(secondaryVideo != null)
				{
					MUIVESInfo tsSecondaryVideoInfo = new MUIVESInfo(((AbstractAsset)secondaryVideo.StreamAsset).FilePath);
					if(1 < tsSecondaryVideoInfo.UnitCount)
					{
						MUIUnitInfo prevUnit = tsSecondaryVideoInfo.GetUnitInfo(tsSecondaryVideoInfo.UnitCount - 2);
						if(!prevUnit.SequenceEnd)
						{
							result.Code = AuthAppResultCode.TS1VideoDoesNotTerminateSequenceEndCode;
							errorMsg = "PlayList: {0}, SubPath : {1}, SubPlayItem: {2}, Clip: {3}";
							errorMsg = string.Format(errorMsg, playList.Name, subPath.Name, previousSPI.Name, previousClip.Name);
							result.Message = errorMsg;
							if(tsSecondaryVideoInfo != null)
							{
								tsSecondaryVideoInfo.Dispose();
							}
							return result;
						}
					}
					
					if(tsSecondaryVideoInfo != null)
					{
						tsSecondaryVideoInfo.Dispose();
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Movie and time-based slideshow clips use the stream's stored OffsetFromVideo. Text
		/// subtitle and elementary-streams clips use the sub item's sync start minus the main
		/// clip's start, doubled: sync 100000 and start 90000 give 20000. Any other application
		/// type gives 0.
		/// </summary>
		private static ulong GetOffsetFromMainVideo(ClipStreamInfo streamInfo, ClipInfo clip, SubPlayItem subPI, ClipInfo mainPathClip)
		{
			ulong offsetFromMainVideo = 0;

			if((ClipInfo.ApplicationTypes.MovieApplication == clip.ApplicationType) || (ClipInfo.ApplicationTypes.TimebaseSlideshow == clip.ApplicationType))
			{
				offsetFromMainVideo = streamInfo.TimeInf.OffsetFromVideo;
			}
			else if(ClipInfo.ApplicationTypes.TextSubtitle == clip.ApplicationType)
			{
				offsetFromMainVideo = subPI.Sync_start_PTS_of_PlayItem - mainPathClip.PresentationStartTime;
				offsetFromMainVideo *= 2;
			}
			else if(ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath == clip.ApplicationType)
			{
				offsetFromMainVideo = subPI.Sync_start_PTS_of_PlayItem - mainPathClip.PresentationStartTime;
				offsetFromMainVideo *= 2;
			}

			return offsetFromMainVideo;
		}
		/// <summary>
		/// Checks the incoming side for sub-paths: SubPlayItem_IN_time must equal the clip's start
		/// exactly, then the clip's videos must start as CheckCurrentClip requires.
		/// </summary>
		private static AuthAppResult CheckCurrentSubPlayItemAndClip(PlayList playList, SubPath subPath, SubPlayItem currentSPI, ClipInfo currentClip)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			string errorMsg;

			if(currentSPI.SubPlayItem_IN_time != currentClip.PresentationStartTime)
			{
				result.Code = AuthAppResultCode.SubPlayItemINtimeDoesNotPointClipFirstUnit;
				errorMsg = "PlayList: {0}, SubPath : {1}, SubPlayItem: {2}, Clip: {3}";
				errorMsg = string.Format(errorMsg, playList.Name, subPath.Name, currentSPI.Name, currentClip.Name);
				result.Message = errorMsg;
				return result;
			}

			result = CheckCurrentClip(currentClip);
			if(result.Code != AuthAppResultCode.Success)
			{
				errorMsg = "PlayList: {0}, SubPath : {1}, SubPlayItem: {2}, Clip: {3}";
				errorMsg = string.Format(errorMsg, playList.Name, subPath.Name, currentSPI.Name, currentClip.Name);
				result.Message = errorMsg;
			}

			return result;
		}
		#endregion

		#region error message
		/// <summary>
		/// Looks up a resource format string named after the code and fills its first placeholder
		/// with result.Message, the object list set by the checks. Codes not listed, including
		/// Success and Error, fall back to the enum name alone.
		/// </summary>
		public static string SetMuxAnalyzeErrorMessage(AuthAppResult result)
		{
			string message = "";
			string errorMessage = "";

			switch(result.Code)
			{
				case AuthAppResultCode.ClipIsShareInMultiAngle:		// -1110
				{
					message = MessageResourceAccessor.GetMessage("CanNotShareMultiAngleClipInMultiplePlayItems");			
					errorMessage = string.Format(message, result.Message);
					break;
				}
				case AuthAppResultCode.ClipInfoIsNotUse:									// -1111
				{
					message = MessageResourceAccessor.GetMessage("ClipInfoIsNotUse");			
					errorMessage = string.Format(message, result.Message);
					break;
				}
				case AuthAppResultCode.ClipIsNotCleanBreak:									// -1112
				{
					message = MessageResourceAccessor.GetMessage("ClipIsNotCleanBreak");			
					errorMessage = string.Format(message, result.Message);
					break;
				}
				
				case AuthAppResultCode.OUTtimeDoesNotPointClipLastUnit:						// -1113
				{
					message = MessageResourceAccessor.GetMessage("OUTtimeDoesNotPointClipLastUnit");			
					errorMessage = string.Format(message, result.Message);
					break;
				}
				
				case AuthAppResultCode.INtimeDoesNotPointClipFirstUnit:						// -1114
				{
					message = MessageResourceAccessor.GetMessage("INtimeDoesNotPointClipFirstUnit");			
					errorMessage = string.Format(message, result.Message);
					break;
				}
				
				case AuthAppResultCode.TS2VideoDoesNotStartSequenceHeaderAndIPicture:		// -1115
				{
					message = MessageResourceAccessor.GetMessage("TS2VideoDoesNotStartSequenceHeaderAndIPicture");			
					errorMessage = string.Format(message, result.Message);
					break;
				}
				
				case AuthAppResultCode.TS2VideoDoesNotStartClosedGOP:						// -1116
				{
					message = MessageResourceAccessor.GetMessage("TS2VideoDoesNotStartClosedGOP");			
					errorMessage = string.Format(message, result.Message);
					break;
				}
				
				case AuthAppResultCode.TS1VideoDoesNotTerminateSequenceEndCode:				// -1117
				{
					message = MessageResourceAccessor.GetMessage("TS1VideoDoesNotTerminateSequenceEndCode");			
					errorMessage = string.Format(message, result.Message);
					break;
				}

				case AuthAppResultCode.SubPlayItemOUTtimeDoesNotPointClipLastUnit:			// -1118
				{
					message = MessageResourceAccessor.GetMessage("SubPlayItemOUTtimeDoesNotPointClipLastUnit");			
					errorMessage = string.Format(message, result.Message);
					break;
				}
				
				case AuthAppResultCode.SubPlayItemINtimeDoesNotPointClipFirstUnit:			// -1119
				{
					message = MessageResourceAccessor.GetMessage("SubPlayItemINtimeDoesNotPointClipFirstUnit");			
					errorMessage = string.Format(message, result.Message);
					break;
				}

				case AuthAppResultCode.VideoESNotRegistedWithClip:			// -1120
				{
					message = MessageResourceAccessor.GetMessage("VideoESNotRegistedWithClip");			
					errorMessage = string.Format(message, result.Message);
					break;
				}


				default:
				                        {
					errorMessage = result.Code.ToString();
					break;
                }
			}

			return errorMessage;
		}
		#endregion
	}
}
