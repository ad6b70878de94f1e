/*
 * Rewrites the timing of an authored disc project (clip presentation ranges, play item in and out
 * times, playlist marks, sub-play items, PiP metadata time stamps and a layout layer break point)
 * from a nominal frame-rate clock to the "actual" clock, then shifts every value by one fixed
 * start offset. AdjustInActualTime runs the whole pass as ordered phases over the shared
 * SortedList collections: clips first, then each playlist's items, then IG menu sub-play items
 * that share a clip, then PiP metadata, and the offset alignment only at the end. The phases
 * mutate the same objects in place, so later phases read what earlier ones wrote. Most stored
 * times are halved before conversion, and conversion goes through ConvertActualSTC, which changes
 * a value only for frame rates whose nominal and actual timecode modes differ. Failures are
 * returned as AuthAppResult errors that stop the pass, while some helpers throw
 * InvalidDataException instead.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using System.IO;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Interface;

using QuareTor.Resource;
using QuareTor.Library;
using QuareTor.Client.ProjectManager;

using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.Layout;

using QuareTor.UI.Log;
using MUI;

using QuareTor.Library.Mui;

using InvalidDataException = QuareTor.Common.Exceptions.InvalidDataException;

namespace QuareTor.Library.BD
{
	// class : ExternalAdjustTimeLib
	public class ExternalAdjustTimeLib
	{
        // define
		private const UInt32	DEFAULT_STC_START_OFFSET = 27000000;

		/// <summary>
		/// Runs the full conversion over every clip and playlist and returns the first failing
		/// result, or the last success. The phase order matters: play item and sub-play item
		/// adjustment clamp against clip PresentationStartTime and PresentationEndTime, so clips
		/// must be converted first. Alignment comes last because the adjust steps compare raw
		/// values, such as IN_time against a clip's first PTS, and those matches would fail once
		/// the offset was added. prjMng is only used by the PiP metadata phase. Each alignment
		/// phase adds the offset once, so running this method twice on the same objects would shift
		/// values twice.
		/// </summary>
		public static AuthAppResult AdjustInActualTime(SortedList listPlayList, SortedList listClip, ProjectMng prjMng)
		{
			// Starts as success, so empty clip and playlist collections fall through every loop
			// and return this unchanged result.
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);

			// check argument
			if(listPlayList == null)
			{
                result.Message = MessageResourceAccessor.GetMessage("PlayListCollectionIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			if(listClip == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("ClipInfoCollectionIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			// Clips are visited in SortedList key order through GetByIndex; every clip gets its
			// presentation range before any playlist reads it.
			for(int i=0; i<listClip.Count; i++)
			{
				ClipInfo		clip			= (ClipInfo)listClip.GetByIndex(i);

				result = AdjustClipPresentationTime(clip);
				if(!result.IsResultSuccess) return result;
			}

			// Converts play items, marks and sub-play items per playlist. AdjustSubPlayItemTime
			// can also move the presentation times of browsable slideshow audio clips.
			for(int i=0; i<listPlayList.Count; i++)
			{
				PlayList		playList		= (PlayList)listPlayList.GetByIndex(i);

				result = AdjustPlayListUnitTime(playList, listClip);
				if(!result.IsResultSuccess) return result;
			}

			for(int i=0; i<listPlayList.Count; i++)
			{
				// AdjustRefClipShareToAsyncSubPlayItemTime Check
				PlayList		playList		= (PlayList)listPlayList.GetByIndex(i);

				// Must follow the playlist pass, because it derives its shift from clip
				// PresentationStartTime values that AdjustSubPlayItemTime may already have moved.
				result = AdjustRefClipShareToAsyncSubPlayItemTime(playList, listClip);
				if(!result.IsResultSuccess) return result;
			}

			for(int i=0; i<listPlayList.Count; i++)
			{
				PlayList		playList		= (PlayList)listPlayList.GetByIndex(i);

				// Reads the play item and sub-play item IN times converted above as the new
				// anchors for PiP time stamps.
				result = AdjustPipMetaTimeStamp(playList, listClip, prjMng);
				if(!result.IsResultSuccess) return result;
			}

			#region 정렬

			// Alignment adds DEFAULT_STC_START_OFFSET to clip ranges here, then below to play
			// items, marks, sub-play items and PiP stamps. Every adjusted value moves by the same
			// amount, so their relative spacing is kept.
			for(int i=0; i<listClip.Count; i++)
			{
				ClipInfo		clip			= (ClipInfo)listClip.GetByIndex(i);

				result = AlignmentClipPresentationTime(clip);
				if(!result.IsResultSuccess) return result;
			}

			for(int i=0; i<listPlayList.Count; i++)
			{
				PlayList		playList		= (PlayList)listPlayList.GetByIndex(i);

				result = AlignmentPlayListUnitTime(playList);
				if(!result.IsResultSuccess) return result;
			}

			for(int i=0; i<listPlayList.Count; i++)
			{
				PlayList		playList		= (PlayList)listPlayList.GetByIndex(i);

				result = AlignmentPipMetaTimeStamp(playList);
				if(!result.IsResultSuccess) return result;
			}

			#endregion

            return result;
		}

		#region ExternalAdjustTime Function

		/// <summary>
		/// Passes ClipStreamType.Unknown as the excluded stream type, as the other shorter
		/// overloads in this class do.
		/// </summary>
		public static AuthAppResult AdjustClipPresentationTime(ClipInfo clipInfo)
		{
			return	AdjustClipPresentationTime(clipInfo, ClipStreamType.Unknown);
		}


		/// <summary>
		/// Computes a clip's presentation start and end according to its application type and
		/// writes both to the clip. withoutStreamType drops the stream of that type: in the
		/// single-stream cases, the branch is skipped and 0 is stored for both start and end. In
		/// the slideshow cases, that type is left out when the latest-ending stream is chosen. An
		/// unknown application type returns an error without touching the clip.
		/// </summary>
		public static AuthAppResult AdjustClipPresentationTime(ClipInfo clipInfo, ClipStreamType withoutStreamType)
		{
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);

			// check argument
			if(clipInfo == null)
			{
                result.Message = MessageResourceAccessor.GetMessage("ClipInfoIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			ClipStreamInfo			objClipStreamInfo		= null;
			UInt32					PresentationStartTime	= 0;
			UInt32					PresentationEndTime		= 0;
			UInt64					pts						= 0;


			switch(clipInfo.ApplicationType)
			{
				#region Movie
				case ClipInfo.ApplicationTypes.MovieApplication:
					// Movie: start is the video StartTime halved plus the halved Offset converted
					// at the video frame rate, and end adds half the video duration. Example at 25
					// fps, where conversion changes nothing: StartTime 1000000, Offset 2000 and
					// duration 9000000 give start 500000 + 1000 = 501000 and end 501000 + 4500000
					// = 5001000.
					if( withoutStreamType != ClipStreamType.Video )
					{
						objClipStreamInfo	= clipInfo.VideoStream;
						// GetVideoDurationFromUnitInfo throws InvalidDataException when the video
						// has no presentation units; that exception is not caught here and leaves
						// this method.
						pts					= GetVideoDurationFromUnitInfo(objClipStreamInfo);
						VideoAsset			objVideoAsset	= (VideoAsset)clipInfo.VideoStream.StreamAsset;

						PresentationStartTime	= (UInt32)(objClipStreamInfo.TimeInf.StartTime / 2);
						PresentationStartTime += (UInt32)ConvertActualSTC(objClipStreamInfo.TimeInf.Offset / 2, objVideoAsset.FrameRateCode);
						PresentationEndTime		= (UInt32)(PresentationStartTime + (UInt32)(pts/2));
					}
					break;
				#endregion

				#region Slideshow
				case ClipInfo.ApplicationTypes.TimebaseSlideshow:
				case ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath:
					// Picks the stream that ends last, skipping withoutStreamType, and gets its
					// duration in pts. The start still comes from the video stream, so when Video
					// is excluded the start stays 0 and only the end is set.
					objClipStreamInfo	= GetLastPresentationPTS(clipInfo, out pts, withoutStreamType);

					if( withoutStreamType != ClipStreamType.Video )
					{
						ClipStreamInfo		objVideoClipStreamInfo		= clipInfo.VideoStream;
						if(objVideoClipStreamInfo == null)
						{
							result.Message = String.Format(MessageResourceAccessor.GetMessage("CouldNotFindVideoStreamInfo"),
								clipInfo.ID);
							result.Code = AuthAppResultCode.Error;

							return result;
						}
						VideoAsset			objVideoAsset				= (VideoAsset)clipInfo.VideoStream.StreamAsset;

						PresentationStartTime	= (UInt32)(objVideoClipStreamInfo.TimeInf.StartTime / 2);
						PresentationStartTime += (UInt32)ConvertActualSTC(objVideoClipStreamInfo.TimeInf.Offset / 2, objVideoAsset.FrameRateCode);
					}
					// The end is set even when the video branch was skipped, because pts comes
					// from the latest-ending stream found above.
					PresentationEndTime		= PresentationStartTime + (UInt32)(pts/2);
					break;
				#endregion

				#region AudioOnly, FullScreenMenu
				// Audio-only clip: timing comes from the primary audio elementary stream read
				// through MUIVESInfo from the asset file. Each return path below disposes that
				// reader first.
				case ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow:
					if(ClipStreamType.PrimaryAudio != withoutStreamType )
					{
						objClipStreamInfo	= clipInfo.GetClipStreamInfo(ClipStreamType.PrimaryAudio, 0);
						AudioAsset			objAudioAsset		= (AudioAsset)objClipStreamInfo.StreamAsset;

						MUIVESInfo			objMUIVESInfo	= new MUIVESInfo(objAudioAsset.FilePath);
						// A non-empty ErrorString from the reader is passed to the caller as the
						// error message.
						if(objMUIVESInfo.ErrorString != null && objMUIVESInfo.ErrorString.Length > 0)
						{
							result.Message = objMUIVESInfo.ErrorString;
							result.Code = AuthAppResultCode.Error;

							if(objMUIVESInfo != null)
								objMUIVESInfo.Dispose();

							return result;
						}

						// At least one presentation unit is required, because the start is taken
						// from unit 0.
						if(objMUIVESInfo.UnitCount == 0)
						{
							result.Message = String.Format(MessageResourceAccessor.GetMessage("CouldNotFindPresentationUnitInfo"),
								objAudioAsset.ID);
							result.Code = AuthAppResultCode.Error;

							if(objMUIVESInfo != null)
								objMUIVESInfo.Dispose();

							return result;
						}
						pts					= (UInt64)objMUIVESInfo.Duration;
						MUIUnitInfo			objPUInfo		= objMUIVESInfo.GetUnitInfo(0);

						// Start is the first unit's PTS relative to the stream's StartPTS, halved.
						// End adds half of the reader's Duration; for example PTS 3600, StartPTS 0
						// and Duration 180000 give start 1800 and end 91800.
						PresentationStartTime	= (UInt32)((objPUInfo.PTS - objMUIVESInfo.StartPTS)/2);
						PresentationEndTime		= PresentationStartTime + (UInt32)(pts/2);

						if(objMUIVESInfo != null)
							objMUIVESInfo.Dispose();
					}
					break;

				// Popup menu: start is fixed at 0 and end is the single per-frame value from
				// GetOneVideoFrameGridSTC for the IG asset's frame rate. That value is not halved,
				// unlike the durations in the other branches.
				case ClipInfo.ApplicationTypes.PopupMenu:
					if(ClipStreamType.IG != withoutStreamType )
					{
						PresentationStartTime	= 0;

						objClipStreamInfo		= clipInfo.GetClipStreamInfo(ClipStreamType.IG, 0);

						IGAsset				objIGAsset				= (IGAsset)objClipStreamInfo.StreamAsset;
						pts					= GetOneVideoFrameGridSTC(objIGAsset);

						PresentationEndTime		= (UInt32)pts;
					}
					break;
				#endregion

				#region TextST
				// Text subtitle: both ends come from the TextST helpers, which either use the
				// stored adjusted times or derive them from the first and last dialog.
				case ClipInfo.ApplicationTypes.TextSubtitle:
					if(ClipStreamType.TextST != withoutStreamType )
					{
						objClipStreamInfo	= clipInfo.GetClipStreamInfo(ClipStreamType.TextST, 0);
						TextSTAsset			textSTAsset			= (TextSTAsset)objClipStreamInfo.StreamAsset;

						PresentationStartTime	= (UInt32)GetTextSTStartTime(textSTAsset);
						PresentationEndTime		= (UInt32)GetTextSTEndTime(textSTAsset);
					}
					break;
				#endregion
				
				// Browsable slideshow: the latest-ending stream decides the timing. If no stream
				// is found, start and end stay 0 and are still written to the clip.
				case ClipInfo.ApplicationTypes.BrowsableSlideshow:
					objClipStreamInfo	= GetLastPresentationPTS(clipInfo, out pts, withoutStreamType);

					UInt32				offsetfromSec				= 0;
					VideoFrameRate		secondaryAssetFrameRate;

					if( objClipStreamInfo != null )
					{
						offsetfromSec		= 0;

						// Audio
						if( (ClipStreamType.PrimaryAudio == objClipStreamInfo.ClipStreamType ) || ( ClipStreamType.SecondaryAudio == objClipStreamInfo.ClipStreamType ) )
						{
							AudioAsset		objAudioAsset			= (AudioAsset)objClipStreamInfo.StreamAsset;

							MUIVESInfo		objMUIVESInfo			= new MUIVESInfo(objAudioAsset.FilePath);
							if(objMUIVESInfo.ErrorString != null && objMUIVESInfo.ErrorString.Length > 0)
							{
								result.Message = objMUIVESInfo.ErrorString;
								result.Code = AuthAppResultCode.Error;
								
								if(objMUIVESInfo != null)
									objMUIVESInfo.Dispose();

								return result;
							}

							if(objMUIVESInfo.UnitCount == 0)
							{
								result.Message = String.Format(MessageResourceAccessor.GetMessage("CouldNotFindPresentationUnitInfo"),
									objAudioAsset.ID);
								result.Code = AuthAppResultCode.Error;

								if(objMUIVESInfo != null)
									objMUIVESInfo.Dispose();

								return result;
							}

							MUIUnitInfo		objUnitInfo				= objMUIVESInfo.GetUnitInfo(0);
							PresentationStartTime		= (UInt32)((objUnitInfo.PTS-objMUIVESInfo.StartPTS)/2);

							if(objMUIVESInfo != null)
								objMUIVESInfo.Dispose();

							objUnitInfo					= null;
						}
						else	// Image, Text, IG, PG
						{
							// Non-audio stream: GetLastPresentationFrameRate searches again
							// without excluding any type, so the rate used for converting the
							// offset can belong to a different stream than objClipStreamInfo.
							secondaryAssetFrameRate		= GetLastPresentationFrameRate(clipInfo);

							offsetfromSec				= (UInt32)(objClipStreamInfo.TimeInf.Offset/2);
							offsetfromSec				= (UInt32)ConvertActualSTC(offsetfromSec, secondaryAssetFrameRate);

							PresentationStartTime		= (UInt32)(objClipStreamInfo.TimeInf.StartTime/2);
							PresentationStartTime		+= offsetfromSec;
						}
						// For both audio and non-audio streams, the end is start plus half the
						// duration reported by GetLastPresentationPTS.
						PresentationEndTime		= PresentationStartTime + (UInt32)(pts/2);
					}
					break;
				default:
					result.Message = String.Format(MessageResourceAccessor.GetMessage("UnknownClipInfoApplicationType"),
						clipInfo.ID);
					result.Code = AuthAppResultCode.Error;

					return result;
			}

			// Both fields are always overwritten, so a case whose branch was skipped stores 0 for
			// start and end.
			clipInfo.PresentationStartTime		= PresentationStartTime;
			clipInfo.PresentationEndTime		= PresentationEndTime;

			return result;
		}


		/// <summary>
		/// Recomputes one clip's presentation range with PG streams excluded. For a browsable
		/// slideshow clip, it also applies the shift that the playlist pass would give it through
		/// its synchronous sub-play item. Every other object it touches along the way is restored
		/// before returning, so only clipInfo keeps new values.
		/// </summary>
		public static AuthAppResult AdjustClipPresentationTimeForESAdjustEncoderOnly(SortedList listPlayList, SortedList listClip, ClipInfo clipInfo)
		{
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);

			// check argument
			if(clipInfo == null)
			{
                result.Message = MessageResourceAccessor.GetMessage("ClipInfoIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			// Excluding PG only matters in the slideshow cases, where PG streams are skipped when
			// picking the latest-ending stream.
			result = AdjustClipPresentationTime(clipInfo, ClipStreamType.PG);
			if(!result.IsResultSuccess) return result;

			if(clipInfo.ApplicationType == ClipInfo.ApplicationTypes.BrowsableSlideshow)
			{
				#region BrowableSlideshow
				if(listPlayList == null)
				{
					result.Message = MessageResourceAccessor.GetMessage("PlayListCollectionIsUndefined");
					result.Code = AuthAppResultCode.Error;

					return result;
				}
                
				// Only the first reference that resolves to a playlist in listPlayList and lies in
				// a PrimaryAudioForBrowsableSlideShow sub path is processed; the loop breaks after
				// it. References to playlists not in the collection are skipped.
				ArrayList					subPlayItemRefList		= clipInfo.AllSubPlayItemRefs;
				PlayList					playList				= null;
				SubPath						subPath					= null;
				SubPlayItem					subPlayItem				= null;
				PlayItem					playItem				= null;
				ClipInfo					firstClip				= null;
				UInt32						backUpPresentationStartTime, backUpPresentationEndTime;
				UInt32						backUpINTime, backUpOUTTime;
				UInt32						backUpSubPlayItemINTime, backUpSubPlayItemOUTTime;

				#region Loop
				foreach(ClipInfo.RefSubPlayItemInfo refSubPlayItemInfo in subPlayItemRefList)
				{
					playList			= (PlayList)listPlayList[refSubPlayItemInfo.PlayListID];

					if(playList != null)
					{
						subPath			= playList.GetSubPathByID(refSubPlayItemInfo.SubPathID);
						if(subPath.SubPathType != SubPathType.PrimaryAudioForBrowsableSlideShow)
							continue;

						subPlayItem		= subPath.GetSubPlayItemByID(refSubPlayItemInfo.SubPlayItemID);
						playItem		= playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
						firstClip		= (ClipInfo)listClip[playItem.ClipInfoID];

						// The next three calls write into firstClip, playItem and subPlayItem.
						// These backups let all six fields be put back afterward, whether the
						// calls succeeded or failed.
						backUpPresentationStartTime = firstClip.PresentationStartTime;
						backUpPresentationEndTime 	= firstClip.PresentationEndTime;
						backUpINTime				= playItem.IN_time;
						backUpOUTTime				= playItem.OUT_time;
						backUpSubPlayItemINTime		= subPlayItem.SubPlayItem_IN_time;
						backUpSubPlayItemOUTTime	= subPlayItem.SubPlayItem_OUT_time;

						// Runs the same steps the playlist pass would: convert the synced play
						// item's clip, then the play item, then shift clipInfo so its start lines
						// up with the converted sync start.
						result = AdjustClipPresentationTime(firstClip);
						if(result.IsResultSuccess)
						{
							result = AdjustPlayItemTime(playItem, listClip);
							if(result.IsResultSuccess)
							{
								result = GetAdjustClipPresentationTimeOfSyncSubPlayItem(playList, playItem, subPlayItem, clipInfo, listClip);
							}
						}

						// Restoring happens before the break and regardless of result, so only
						// clipInfo's new presentation range survives; a failing result is still
						// returned.
						firstClip.PresentationStartTime 	= backUpPresentationStartTime;
						firstClip.PresentationEndTime		= backUpPresentationEndTime;
						playItem.IN_time					= backUpINTime;
						playItem.OUT_time					= backUpOUTTime;
						subPlayItem.SubPlayItem_IN_time 	= backUpSubPlayItemINTime;
						subPlayItem.SubPlayItem_OUT_time	= backUpSubPlayItemOUTTime;
						break;
					}
				}
				#endregion
				#endregion
			}

			return result;
		}


		/// <summary>
		/// Converts one playlist: first every play item, then playlist marks, then sub-play items.
		/// Sub-play items must come after play items, because AdjustSubPlayItemTime anchors sync
		/// start PTS on the converted IN_time and caps OUT times at the converted OUT_time of the
		/// synchronized play item.
		/// </summary>
		public static AuthAppResult AdjustPlayListUnitTime(PlayList playList, SortedList listClip)
		{
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);

			// check argument
			if(playList == null)
			{
                result.Message = MessageResourceAccessor.GetMessage("PlayListIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			if(listClip == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("ClipInfoCollectionIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			for(int i=0; i<playList.Number_of_PlayItems; i++)
			{
                PlayItem		playItem		= playList.GetPlayItemByIdx(i);

				result = AdjustPlayItemTime(playItem, listClip);
				if(!result.IsResultSuccess) return result;
			}
 
			result = AdjustPlayListMarkTimeStamp(playList, listClip);
			if(!result.IsResultSuccess) return result;

			result = AdjustSubPlayItemTime(playList, listClip);
			if(!result.IsResultSuccess) return result;

			return result;
		}


		/// <summary>
		/// Converts a play item's IN and OUT times into actual time inside its clip's already
		/// converted presentation range. A time equal to the clip's first or last presentation PTS
		/// (halved) snaps straight to the clip's PresentationStartTime or PresentationEndTime. Any
		/// other time is converted relative to the video stream's halved StartTime and then clamped
		/// into the clip range. The clip must already have been adjusted by
		/// AdjustClipPresentationTime.
		/// </summary>
		public static AuthAppResult AdjustPlayItemTime(PlayItem playItem, SortedList listClip)
		{
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);

			// check argument
			if(playItem == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("PlayItemIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			if(listClip == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("ClipInfoCollectionIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			UInt32					inTime, outTime;

			// Looks the clip up by the play item's ClipInfoID key; a missing clip is returned as
			// an error instead of throwing.
			ClipInfo				clipInfo		= (ClipInfo)listClip[playItem.ClipInfoID];
			if(clipInfo == null)
			{
				result.Message = String.Format(MessageResourceAccessor.GetMessage("CouldNotFindClipInfo_PIID"),
					playItem.ID);
				result.Code = AuthAppResultCode.Error;

				return result;
			}
			ClipStreamInfo			videoClipStreamInfo = clipInfo.VideoStream;

			ClipStreamInfo			firstClipStreamInfo;
			UInt64					firstPTS			= ClipStreamLib.GetPresentationStartTime(clipInfo, out firstClipStreamInfo)/2;
			// Exact equality with the halved ClipStreamLib start means the play item starts at the
			// clip's first frame, so it takes the clip's converted start directly instead of being
			// converted.
			if(firstPTS == playItem.IN_time)
			{
				playItem.IN_time	= clipInfo.PresentationStartTime;
			}
			else
			{
				// The subtraction is unsigned, so this expects IN_time at or after the video
				// stream's halved StartTime. Example at 23.976 fps: StartTime/2 of 500000 and
				// IN_time 600000 give a relative 100000, which is converted through timecode and
				// added back to 500000.
				inTime				= playItem.IN_time - (UInt32)(videoClipStreamInfo.TimeInf.StartTime/2);
				inTime				= (UInt32)(videoClipStreamInfo.TimeInf.StartTime/2) + (UInt32)ConvertActualSTC(inTime, playItem, listClip);
				// The result is clamped so that IN_time never falls before the clip's converted
				// start.
				if(inTime < clipInfo.PresentationStartTime)
					playItem.IN_time	= clipInfo.PresentationStartTime;
				else
					playItem.IN_time	= inTime;
			}

			ClipStreamInfo			lastClipStreamInfo;
			UInt64					lastPTS			= ClipStreamLib.GetPresentationEndTime(clipInfo, out lastClipStreamInfo)/2;
			if(lastPTS == playItem.OUT_time)
			{
				playItem.OUT_time	= clipInfo.PresentationEndTime;
			}
			else
			{
				// OUT is converted the same way, relative to the video StartTime, but clamped so
				// it never exceeds the clip's converted end.
				outTime				= playItem.OUT_time - (UInt32)(videoClipStreamInfo.TimeInf.StartTime/2);
				outTime				= (UInt32)(videoClipStreamInfo.TimeInf.StartTime/2) + (UInt32)ConvertActualSTC(outTime, playItem, listClip);
				if(clipInfo.PresentationEndTime < outTime)
					playItem.OUT_time	= clipInfo.PresentationEndTime;
				else
					playItem.OUT_time	= outTime;
			}

			return result;
		}


		/// <summary>
		/// Converts each playlist mark that points at an existing play item. The part of the mark
		/// time after the video stream's halved StartTime is converted at the play item's video
		/// frame rate, and StartTime/2 is added back. A mark sitting exactly at StartTime/2 gives a
		/// relative value of 0 and is left untouched. Marks whose play item is not found are
		/// skipped.
		/// </summary>
		private static AuthAppResult AdjustPlayListMarkTimeStamp(PlayList playList, SortedList listClip)
		{
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);

			// check argument
			if(playList == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("PlayListIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			if(listClip == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("ClipInfoCollectionIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}


			for(int i=0; i<playList.Number_of_PlayList_marks; i++)
			{
				PlayList.PlayListMarkData	plmd	= playList.GetPlayListMarkDataByIdx(i);

				PlayItem		playItem	= playList.GetPlayItemByIdx(plmd.Ref_to_PlayItem_id);
				if(playItem != null)
				{
					ClipInfo		clip		= (ClipInfo)listClip[playItem.ClipInfoID];
					ClipStreamInfo.StreamTimeInf		streamTimeInf	= clip.VideoStream.TimeInf;;

					UInt32			originalMarkTime = plmd.Mark_time_stamp - (UInt32)(streamTimeInf.StartTime/2);
					UInt32			playItemInTime	 = (UInt32)(streamTimeInf.StartTime/2);

					if(0 < originalMarkTime)
					{
						originalMarkTime = (UInt32)ConvertActualSTC((ulong)originalMarkTime, playItem, listClip);
						plmd.Mark_time_stamp = playItemInTime + originalMarkTime;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Converts the IN and OUT times of every sub-play item whose clip is in listClip, relative
		/// to the clip's first presentation PTS. The frame rate used is that of the last-ending
		/// stream the sub-play item uses, and the results are clamped into the clip's converted
		/// range. For synchronous sub path types, it then rebases the sync start on the converted
		/// play item and adjusts seamless chains. For browsable audio and in-mux PiP, it also moves
		/// the sub-play item, and for browsable audio the clip too, onto that sync start.
		/// </summary>
		private static AuthAppResult AdjustSubPlayItemTime(PlayList playList, SortedList listClip)
		{
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);

			// check argument
			if(playList == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("PlayListIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			if(listClip == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("ClipInfoCollectionIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}


			for(int i=0; i<playList.Number_of_SubPaths; i++)
			{
				SubPath				subPath				= playList.GetSubPathByIdx(i);

				for(int j=0; j<subPath.Number_of_SubPlayItems; j++)
				{
					SubPlayItem		subPlayItem			= subPath.GetSubPlayItemByIdx(j);

					ClipInfo		objClipInfo			= (ClipInfo)listClip[subPlayItem.ClipInfoID];
					if(objClipInfo != null)
					{
						// Captured before any shift below, so the IN and OUT conversion of this
						// sub-play item uses the clip start as the clip pass left it.
						UInt32			presentationStartTime	= objClipInfo.PresentationStartTime;

						UInt32			inTime;
						UInt32			outTime;

						VideoFrameRate	usedStreamLastFrameRate	= GetUsedStreamLastPresentationFrameRate(playList, subPlayItem, 0, listClip);

						ClipStreamInfo	firstClipStreamInfo;
						UInt64			firstPTS		= ClipStreamLib.GetPresentationStartTime(objClipInfo, out firstClipStreamInfo)/2;

						// Same snapping rule as AdjustPlayItemTime: an IN equal to the clip's
						// halved first PTS takes the converted clip start; any other value is
						// converted relative to that first PTS and clamped.
						if(firstPTS == subPlayItem.SubPlayItem_IN_time)
						{
							subPlayItem.SubPlayItem_IN_time	= objClipInfo.PresentationStartTime;
						}
						else
						{
							inTime		= subPlayItem.SubPlayItem_IN_time - (UInt32)firstPTS;
							inTime		= presentationStartTime + (UInt32)ConvertActualSTC(inTime, usedStreamLastFrameRate);

							if(inTime < objClipInfo.PresentationStartTime)
								subPlayItem.SubPlayItem_IN_time = objClipInfo.PresentationStartTime;
							else
								subPlayItem.SubPlayItem_IN_time = inTime;
						}


						ClipStreamInfo	lastClipStreamInfo;
						UInt64			lastPTS				= ClipStreamLib.GetPresentationEndTime(objClipInfo, out lastClipStreamInfo)/2;
						
						if(lastPTS == subPlayItem.SubPlayItem_OUT_time)
						{
							subPlayItem.SubPlayItem_OUT_time	= objClipInfo.PresentationEndTime;
						}
						else
						{
							// OUT is also taken relative to the clip's first PTS, not to the IN
							// time, then converted and capped at the clip's converted end.
							outTime			= subPlayItem.SubPlayItem_OUT_time - (UInt32)firstPTS;
							outTime			= presentationStartTime + (UInt32)ConvertActualSTC(outTime, usedStreamLastFrameRate);

							if(objClipInfo.PresentationEndTime < outTime)
								subPlayItem.SubPlayItem_OUT_time = objClipInfo.PresentationEndTime;
							else
								subPlayItem.SubPlayItem_OUT_time = outTime;
						}

						// These three sub path types carry a sync start PTS on a play item, so
						// that value is converted too; the same set receives the offset in
						// AlignmentSubPlayItemTime.
						if( SubPathType.OutOfMux_Sync_PiP_MoreES				== subPath.SubPathType ||
							SubPathType.InMux_Sync_PiP			== subPath.SubPathType ||
							SubPathType.PrimaryAudioForBrowsableSlideShow	== subPath.SubPathType )
						{
							PlayItem	pipPlayItem		= playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
							// The sync start is converted at the sync play item's video frame rate
							// and then anchored on that play item's already converted IN_time.
							UInt32		syncStartPTS	= (UInt32)ConvertActualSTC(subPlayItem.Sync_start_PTS_of_PlayItem, pipPlayItem, listClip);

							subPlayItem.Sync_start_PTS_of_PlayItem = syncStartPTS+pipPlayItem.IN_time;

							// A seamless sub-play item after another one: if the previous item
							// synced to a different play item, the previous OUT is stretched to
							// that play item's OUT. If both synced to the same play item, this
							// item's sync start is chained to the previous item's OUT.
							if((subPlayItem.Sp_Connection_Condition == SpConnectionCondition.Seamless) && (0<j))
							{
								SubPlayItem	preSubPlayItem	= subPath.GetSubPlayItemByIdx(j-1);
								if(preSubPlayItem.Sync_PlayItem_id != subPlayItem.Sync_PlayItem_id )
								{
									PlayItem	preSyncPlayItem			= playList.GetPlayItemByIdx((int)preSubPlayItem.Sync_PlayItem_id);
									// The gap is signed. Example: previous sync play item OUT
									// 900000 and previous sub-play item OUT 880000 give 20000, so
									// the previous OUT becomes 900000 and, for browsable audio,
									// that clip's end moves by +20000.
									long		outBackupPlayItem		= (long)preSyncPlayItem.OUT_time - (long)preSubPlayItem.SubPlayItem_OUT_time;
									preSubPlayItem.SubPlayItem_OUT_time	= preSyncPlayItem.OUT_time;
									
									if(SubPathType.PrimaryAudioForBrowsableSlideShow == subPath.SubPathType)
									{
										ClipInfo	preSubClipInfo	= (ClipInfo)listClip[preSubPlayItem.ClipInfoID];
										preSubClipInfo.PresentationEndTime	= (uint)(preSubClipInfo.PresentationEndTime + outBackupPlayItem);
									}
								}
								else
								{
									subPlayItem.Sync_start_PTS_of_PlayItem = preSubPlayItem.SubPlayItem_OUT_time;
								}
							}
							
							if(SubPathType.PrimaryAudioForBrowsableSlideShow == subPath.SubPathType ||
								SubPathType.InMux_Sync_PiP == subPath.SubPathType)
							{
								// Moves the sub-play item onto its sync start, and moves OUT by
								// the same signed offset but never past the sync play item's OUT.
								// Example: sync start 700000 and IN 500000 give offset 200000; IN
								// becomes 700000, and OUT 800000 would become 1000000 but is
								// capped at a play item OUT of 950000.
								long		offsetTime 						= (long)subPlayItem.Sync_start_PTS_of_PlayItem - (long)subPlayItem.SubPlayItem_IN_time;
								subPlayItem.SubPlayItem_IN_time 			= subPlayItem.Sync_start_PTS_of_PlayItem;
								if(pipPlayItem.OUT_time < ((uint)((long)subPlayItem.SubPlayItem_OUT_time+offsetTime)))
								{
									subPlayItem.SubPlayItem_OUT_time 		= pipPlayItem.OUT_time;
								}
								else
								{
									subPlayItem.SubPlayItem_OUT_time 		= (uint)((long)subPlayItem.SubPlayItem_OUT_time+offsetTime);
								}
                            
								if( SubPathType.PrimaryAudioForBrowsableSlideShow == subPath.SubPathType )
								{
									// For browsable slideshow audio, the clip's presentation range
									// shifts by the same offset, so later readers of the clip see
									// it at its synced position.
									ClipInfo	objCurClipInfo	= (ClipInfo)listClip[subPlayItem.ClipInfoID];
									objCurClipInfo.PresentationStartTime = (uint)((long)objCurClipInfo.PresentationStartTime + offsetTime);
									objCurClipInfo.PresentationEndTime = (uint)((long)objCurClipInfo.PresentationEndTime + offsetTime);
								}
							}
						}
					}
				}
			}

			return result;
		}

		#region ExternalAdjustTime for RefClipShare Async SubPlayItem time adjust

		/// <summary>
		/// For each browsable audio or in-mux PiP sub-play item, it takes the shift between its
		/// clip's converted PresentationStartTime and the halved StartTime of the last-ending
		/// stream it uses. It then applies that shift to IN and OUT of every IGMenu sub-play item
		/// in the same playlist that references the same clip. References to sub paths or sub-play
		/// items not found in this playlist are skipped.
		/// </summary>
		public static AuthAppResult AdjustRefClipShareToAsyncSubPlayItemTime(PlayList playList, SortedList listClip)
		{
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);

			// check argument
			if(playList == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("PlayListIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			if(listClip == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("ClipInfoCollectionIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}


			for(int i=0; i<playList.Number_of_SubPaths; i++)
			{
				SubPath				subPath				= playList.GetSubPathByIdx(i);

				if( SubPathType.PrimaryAudioForBrowsableSlideShow == subPath.SubPathType || SubPathType.InMux_Sync_PiP ==  subPath.SubPathType)
				{
					for(int j=0; j<subPath.Number_of_SubPlayItems; j++)
					{
						SubPlayItem			subPlayItem			= subPath.GetSubPlayItemByIdx(j);

						ClipInfo			objClipInfo			= (ClipInfo)listClip[subPlayItem.ClipInfoID];
						
						ClipStreamInfo		streamInfo			= GetUsedStreamLastPresentationUnitES(playList, subPlayItem, 0, listClip);
						long				secondaryTimeOffset = (long)(streamInfo.TimeInf.StartTime/2);
						// PresentationStartTime is unsigned but secondaryTimeOffset is a long, so
						// the difference is computed as a long and may be negative. Example: clip
						// start 700000 and stream StartTime 1000000 give 700000 - 500000 = 200000.
						long				offsetTime			= (long)(objClipInfo.PresentationStartTime - secondaryTimeOffset);
						
						for(int k=0; k<objClipInfo.AllSubPlayItemRefs.Count; k++)
						{
							ClipInfo.RefSubPlayItemInfo		refSubPlayItemInfo = (ClipInfo.RefSubPlayItemInfo)objClipInfo.AllSubPlayItemRefs[k];
							SubPath		refSubPath = playList.GetSubPathByID(refSubPlayItemInfo.SubPathID);
							
							if( (refSubPath != null) && (SubPathType.IGMenu == refSubPath.SubPathType) )
							{
								SubPlayItem		refSubPlayItem = refSubPath.GetSubPlayItemByID(refSubPlayItemInfo.SubPlayItemID);
								if(refSubPlayItem != null)
								{
									refSubPlayItem.SubPlayItem_IN_time = (UInt32)((long)refSubPlayItem.SubPlayItem_IN_time + offsetTime);
									refSubPlayItem.SubPlayItem_OUT_time = (UInt32)((long)refSubPlayItem.SubPlayItem_OUT_time + offsetTime);
								}
							} 
						}
					}
				}
			}

			return result;
		}
		#endregion
		#region Pip Metadata

		/// <summary>
		/// Converts PiP metadata time stamps when the playlist's ExtensionData is PipMetadata; any
		/// other extension, or none, returns success untouched. For each block header, the timeline
		/// type selects a base offset that stamps are measured from and a new anchor they are
		/// rebuilt on. Each stamp's offset from the base is then converted at the reference video's
		/// frame rate and added to the anchor. Finally PiPMetadataLib.RestructurePiPMetadata is run
		/// on the playlist, and its result is returned.
		/// </summary>
		public static AuthAppResult AdjustPipMetaTimeStamp(PlayList playList, SortedList listClip, ProjectMng prjMng)
		{
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);

			// check argument
			if(playList == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("PlayListIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			if(listClip == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("ClipInfoCollectionIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			ExtensionData	extensionData		= playList.ExtensionData;
			if(extensionData==null)
				return result;

			if(ObjectType.PipMetadata!=extensionData.ObjectType)
				return result;
		
			PipMetadata		pipMetadata = (PipMetadata) extensionData;
			if(pipMetadata==null)
				return result;
		
			for(int i=0; i<pipMetadata.NumOfPiPBlockHeaderEntries; i++)
			{
				PipMetadata.PipBlockHeader	pipBlockHeader = pipMetadata.GetPiPInfoByIdx(i);

				UInt32						secondaryTimeOffset		= 0;
				UInt32						pipTStampOffset			= 0;
				VideoAsset					standardVideoAsset		= null;
				SubPlayItem					subPlayItem				= null;
				ClipInfo					objClip				= null;

				PlayItem					secPlayItem				= playList.GetPlayItemByIdx(pipBlockHeader.RefToPlayItemId);
				int							secClipIdx				= 0;
				switch(pipBlockHeader.PipTimelineType)
				{
					// Synchronous PiP on a play item: the base is the IN_time of the play item
					// with the same ID fetched through prjMng, and the anchor is the converted
					// IN_time of secPlayItem in this playlist. The stamp frame rate comes from the
					// secondary video.
					case PipTimelineType.SyncPip_RefToTimeline_PlayItem:
						subPlayItem			= ClipStreamLib.GetSubPlayItemByStreamIdx(secPlayItem, StreamType.SecondaryVideo, pipBlockHeader.RefToSecVideoStreamId, prjMng);
						UInt64	subPlayItemTimeOffset = subPlayItem.Sync_start_PTS_of_PlayItem;
						
						// Re-looks up the sub-play item by ID in this playlist's own sub path, so
						// the values read from here on come from playList's object rather than the
						// one found through prjMng.
						subPlayItem				= playList.GetSubPathByID(subPlayItem.ParentObjectID).GetSubPlayItemByID(subPlayItem.ID);
						secClipIdx =  PiPMetadataLib.GetClipIdxBySecondaryVideoID(prjMng, secPlayItem, pipBlockHeader.RefToSecVideoStreamId);
						standardVideoAsset	= PiPMetadataLib.GetSecondaryVideo(prjMng, subPlayItem, secClipIdx);
						PlayItem	changedSourcePlayItem	= (PlayItem)prjMng.GetPlayItem(secPlayItem.ID);
						secondaryTimeOffset		= changedSourcePlayItem.IN_time;
						pipTStampOffset			= secPlayItem.IN_time;
						break;

					// Asynchronous PiP on a sub path: the base is the IN time of the sub-play item
					// found through the stream lookup, and the anchor is the converted IN time of
					// the same-ID sub-play item in this playlist.
					case PipTimelineType.AsyncPip_RefToTimeline_SubPath:
						subPlayItem = ClipStreamLib.GetSubPlayItemByStreamIdx(secPlayItem, StreamType.SecondaryVideo, pipBlockHeader.RefToSecVideoStreamId, prjMng);
						secondaryTimeOffset		= subPlayItem.SubPlayItem_IN_time;

						subPlayItem				= playList.GetSubPathByID(subPlayItem.ParentObjectID).GetSubPlayItemByID(subPlayItem.ID);
						secClipIdx =  PiPMetadataLib.GetClipIdxBySecondaryVideoID(prjMng, secPlayItem, pipBlockHeader.RefToSecVideoStreamId);
						standardVideoAsset	= PiPMetadataLib.GetSecondaryVideo(prjMng, subPlayItem, secClipIdx);
						pipTStampOffset			= subPlayItem.SubPlayItem_IN_time;
						break;

					// Asynchronous PiP on a play item: base and anchor are both the primary video
					// stream's halved StartTime, and stamps are converted at the primary video's
					// frame rate.
					case PipTimelineType.AsyncPip_RefToTimeline_PlayItem:
						objClip					= (ClipInfo)listClip[secPlayItem.ClipInfoID];
						ClipStreamInfo.StreamTimeInf	timeInf	= objClip.VideoStream.TimeInf;
						standardVideoAsset	= PiPMetadataLib.GetPrimaryVideo(prjMng, secPlayItem);
						secondaryTimeOffset		= (UInt32)(timeInf.StartTime/2);
						pipTStampOffset			= secondaryTimeOffset;
						break;
				}

				#region change pipmeta value

				// Reserved timeline types are left unconverted here, but AlignmentPipMetaTimeStamp
				// still adds the start offset to their stamps.
				if(pipBlockHeader.PipTimelineType!=PipTimelineType.Reserved)
				{
					UInt32 originalTStamp;
					for(int j=0; j<pipBlockHeader.NumOfPiPBlockDataEntries; j++)
					{
						PipMetadata.PipBlockHeader.PipBlockData	pipCompositionData = pipBlockHeader.GetPiPCompositionByIdx(j);
						
						// The stamp is first reset to the anchor, and the converted offset is
						// added only when it is non-zero. Example at 25 fps: base 500000, anchor
						// 520000 and stamp 600000 give offset 100000, so the new stamp is 620000.
						originalTStamp 						= pipCompositionData.PiPTimeStamp - secondaryTimeOffset;
						pipCompositionData.PiPTimeStamp		= pipTStampOffset;

						if(originalTStamp!=0)
						{
							pipCompositionData.PiPTimeStamp = pipCompositionData.PiPTimeStamp + (UInt32)ConvertActualSTC(originalTStamp, standardVideoAsset.FrameRateCode);
						}
					}
				}
				#endregion
			}

			result = PiPMetadataLib.RestructurePiPMetadata(prjMng, ref playList);
			if(!result.IsResultSuccess) return result;
	
			return result;
		}
		#endregion

		#region Layer Breakpoint Time
		/// <summary>
		/// Converts a layout layer's break PTS in the clip whose BDID LayoutLib reports, doubles
		/// its tolerance, and then adds the start offset through AlignmentLayoutLayerBreakPointPTS.
		/// A BDID of -1 means no break point clip, and the result is returned unchanged.
		/// </summary>
		public static AuthAppResult AdjustLayoutLayerBreakPointPTS(SortedList listClip, ProjectMng prjMng, LayoutLayerAsset layoutLayer)
		{
			LayoutLib		layoutLib		= new LayoutLib(prjMng);

			int				bdid = -1;
			AuthAppResult	result			= layoutLib.GetLayerBreakPTSClipBDID(out bdid);
            // Any non-zero Code from the BDID query is returned with a replacement message.
            if(result.Code != 0)
            {
				result.Message = MessageResourceAccessor.GetMessage("CouldNotGetLayerBreakPointFileInfo");
				return result;
            }

			if(-1 == bdid)
				return result;

			ClipInfo		clip			= null;
			for(int i=0; i<listClip.Count; i++)
			{
				ClipInfo		dummyClip		= (ClipInfo)listClip.GetByIndex(i);
				if(dummyClip.BDID == bdid)
				{
					clip					= dummyClip;
					break;
				}
			}
			// On a missing clip or video stream, only Message is set; Code keeps the value from
			// GetLayerBreakPTSClipBDID, which passed the check above.
			if(clip == null)
			{
				result.Message = String.Format(MessageResourceAccessor.GetMessage("CouldNotFindClipInfo_BDID"),
					bdid);
				return result;
			}
			
			if(clip.VideoStream == null)
			{
				result.Message = String.Format(MessageResourceAccessor.GetMessage("VideoStreamIsNotFoundInClip"),
					clip.ID);
				return result;
			}

			ClipStreamInfo.StreamTimeInf	streamTimeInf	= clip.VideoStream.TimeInf;
			VideoAsset				videoAsset		= (VideoAsset)clip.VideoStream.StreamAsset;
			UInt32					originalLayerBreakPTS;
			UInt32					newOffset;
			// With a non-zero Offset, the base is the halved StartTime minus the converted halved
			// Offset, so the break PTS is measured from where the video content begins. Example at
			// 25 fps: StartTime 1000000 and Offset 2000 give base 499000.
			if(streamTimeInf.Offset != 0)
			{
				UInt32				originaloffset	= (UInt32)ConvertActualSTC(streamTimeInf.Offset/2, videoAsset.FrameRateCode);
				originalLayerBreakPTS	= layoutLayer.LayerBreakPTS - (UInt32)((streamTimeInf.StartTime/2) - originaloffset);
				newOffset				= (UInt32)((streamTimeInf.StartTime/2) - originaloffset);
			}
			else
			{
				originalLayerBreakPTS	= layoutLayer.LayerBreakPTS - (UInt32)(streamTimeInf.StartTime/2);
				// Without an Offset, the base is the halved StartTime; here StartTime is cast to
				// UInt32 before halving, unlike the other branch.
				newOffset				= (UInt32)streamTimeInf.StartTime/2;
			}

			// The new break PTS is the base plus the converted distance from it.
			layoutLayer.LayerBreakPTS	= newOffset + (UInt32)ConvertActualSTC(originalLayerBreakPTS, videoAsset.FrameRateCode);

			UInt32				originalTolerancePTS		= layoutLayer.LayerBreakPTSTolerance;
			// The tolerance is doubled without going through any frame-rate conversion.
			layoutLayer.LayerBreakPTSTolerance	= originalTolerancePTS * 2;

			result		= AlignmentLayoutLayerBreakPointPTS(prjMng, layoutLayer);

			return result;
		}
		#endregion	// Layer Breakpoint Time

		#endregion

		#region Alignment Time

		/// <summary>
		/// Adds DEFAULT_STC_START_OFFSET to both ends of the clip's presentation range. UInt32
		/// addition here is unchecked by default, so values near the top of the range would wrap.
		/// </summary>
		public static AuthAppResult AlignmentClipPresentationTime(ClipInfo clipInfo)
		{
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);

			// check argument
			if(clipInfo == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("ClipInfoIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			clipInfo.PresentationStartTime += DEFAULT_STC_START_OFFSET;
			clipInfo.PresentationEndTime += DEFAULT_STC_START_OFFSET;

			return result;
		}


		/// <summary>
		/// Alignment counterpart of AdjustPlayListUnitTime: adds the start offset to play items,
		/// then marks, then sub-play items. Here the order does not change the result.
		/// </summary>
		public static AuthAppResult AlignmentPlayListUnitTime(PlayList playList)
		{
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);

			// check argument
			if(playList == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("PlayListIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}
			
			for(int i=0; i<playList.Number_of_PlayItems; i++)
			{
				PlayItem		playItem		= playList.GetPlayItemByIdx(i);

				result = AlignmentPlayItemTime(playItem);
				if(!result.IsResultSuccess) return result;
			}
 
			result = AlignmentPlayListMarkTimeStamp(playList);
			if(!result.IsResultSuccess) return result;

			result = AlignmentSubPlayItemTime(playList);
			if(!result.IsResultSuccess) return result;

			return result;
		}


		/// <summary>
		/// Shifts both IN_time and OUT_time by the same offset.
		/// </summary>
		private static AuthAppResult AlignmentPlayItemTime(PlayItem playItem)
		{
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);

			// check argument
			if(playItem == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("PlayItemIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			playItem.IN_time += DEFAULT_STC_START_OFFSET;
			playItem.OUT_time += DEFAULT_STC_START_OFFSET;
			
			return result;
		}


		/// <summary>
		/// Every mark is shifted, including marks whose play item was not found during adjustment.
		/// </summary>
		private static AuthAppResult AlignmentPlayListMarkTimeStamp(PlayList playList)
		{
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);

			// check argument
			if(playList == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("PlayListIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}


			for(int i=0; i<playList.Number_of_PlayList_marks; i++)
			{
				PlayList.PlayListMarkData	plmd	= playList.GetPlayListMarkDataByIdx(i);
				plmd.Mark_time_stamp += DEFAULT_STC_START_OFFSET;
			}

			return result;
		}

		/// <summary>
		/// Shifts IN and OUT of every sub-play item, and shifts the sync start only for the same
		/// three synchronous sub path types whose sync start AdjustSubPlayItemTime converted.
		/// </summary>
		private static AuthAppResult AlignmentSubPlayItemTime(PlayList playList)
		{
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);

			// check argument
			if(playList == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("PlayListIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}


			for(int i=0; i<playList.Number_of_SubPaths; i++)
			{
				SubPath				subPath				= playList.GetSubPathByIdx(i);

				for(int j=0; j<subPath.Number_of_SubPlayItems; j++)
				{
					SubPlayItem			subPlayItem = subPath.GetSubPlayItemByIdx(j);
					subPlayItem.SubPlayItem_IN_time += DEFAULT_STC_START_OFFSET;
					subPlayItem.SubPlayItem_OUT_time += DEFAULT_STC_START_OFFSET;

					if( SubPathType.OutOfMux_Sync_PiP_MoreES				== subPath.SubPathType ||
						SubPathType.InMux_Sync_PiP			== subPath.SubPathType ||
						SubPathType.PrimaryAudioForBrowsableSlideShow	== subPath.SubPathType )
					{
						subPlayItem.Sync_start_PTS_of_PlayItem += DEFAULT_STC_START_OFFSET;
					}
				}
			}

			return result;
		}
		#region PipMetadata
		/// <summary>
		/// Adds the start offset to every PiP block data time stamp, for every block header
		/// including Reserved ones, when the playlist carries PipMetadata.
		/// </summary>
		public static AuthAppResult AlignmentPipMetaTimeStamp(PlayList playList)
		{
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);

			// check argument
			if(playList == null)
			{
				result.Message = MessageResourceAccessor.GetMessage("PlayListIsUndefined");
				result.Code = AuthAppResultCode.Error;

				return result;
			}

			ExtensionData	extensionData		= playList.ExtensionData;
			if(extensionData==null)
				return result;

			if(ObjectType.PipMetadata!=extensionData.ObjectType)
				return result;
		
			PipMetadata		pipMetadata = (PipMetadata) extensionData;
			if(pipMetadata==null)
				return result;

			for(int i=0; i<pipMetadata.NumOfPiPBlockHeaderEntries; i++)
			{
				PipMetadata.PipBlockHeader	pipBlockHeader = pipMetadata.GetPiPInfoByIdx(i);

				for(int j=0; j<pipBlockHeader.NumOfPiPBlockDataEntries; j++)
				{
					PipMetadata.PipBlockHeader.PipBlockData	pipCompositionData = pipBlockHeader.GetPiPCompositionByIdx(j);
                    
                    pipCompositionData.PiPTimeStamp = pipCompositionData.PiPTimeStamp + DEFAULT_STC_START_OFFSET;
				}
			}
			return result;
		}
		#endregion

		#region Layer Breakpoint Time
		/// <summary>
		/// Adds the start offset to the layer break PTS. It queries LayoutLib again for the break
		/// point BDID and leaves the value alone when that BDID is -1.
		/// </summary>
		public static AuthAppResult AlignmentLayoutLayerBreakPointPTS(ProjectMng prjMng, LayoutLayerAsset layoutLayer)
		{
			AuthAppResult	result		= new AuthAppResult(AuthAppResultCode.Success);
			LayoutLib		layoutLib	= new LayoutLib(prjMng);

			int				bdid = -1;
			result			= layoutLib.GetLayerBreakPTSClipBDID(out bdid);
            if(result.Code != 0)
            {
				result.Message = MessageResourceAccessor.GetMessage("CouldNotGetLayerBreakPointFileInfo");
				return result;
            }

			if(-1 == bdid)
				return result;


			layoutLayer.LayerBreakPTS += DEFAULT_STC_START_OFFSET;

			return result;
		}
		#endregion	// Layer Breakpoint Time

		#endregion

		#region Support Function

		/// <summary>
		/// Returns the raw duration of a video or secondary video stream, read from its asset file
		/// through MUIVESInfo; callers halve it. Other stream types return 0. A file with no
		/// presentation units throws InvalidDataException after disposing the reader.
		/// </summary>
		public static UInt64 GetVideoDurationFromUnitInfo(ClipStreamInfo videoStreamInfo)
		{
			UInt64				duration			= 0;

			if( videoStreamInfo.ClipStreamType != ClipStreamType.Video &&
				ClipStreamType.SecondaryVideo != videoStreamInfo.ClipStreamType )
				return 0;

			VideoAsset			videoAsset			= (VideoAsset)videoStreamInfo.StreamAsset;

			MUIVESInfo			videoMUIInfo		= new MUIVESInfo(videoAsset.FilePath);
			string				message;
			if(videoMUIInfo.UnitCount == 0)
			{
				if(videoMUIInfo != null)
					videoMUIInfo.Dispose();

				message = String.Format("Could not find presentation unit info(Asset ID={0})",
					videoAsset.ID);
				throw new InvalidDataException(message);
			}
			MUIUnitInfo			firstUnitInfo		= videoMUIInfo.GetUnitInfo( 0 );
			MUIUnitInfo			lastUnitInfo		= videoMUIInfo.GetUnitInfo( videoMUIInfo.UnitCount-1 );

			// When the first unit is an I-frame of an open GOP, the duration is the PTS span from
			// the first to the last unit. Otherwise the reader's own Duration is used.
			if( firstUnitInfo.Type == MUIFrameType.FR_I ||
				firstUnitInfo.Type == MUIFrameType.FR_I )
			{
				if( firstUnitInfo.ClosedGOP == false )
				{
					duration = (ulong)(lastUnitInfo.PTS - firstUnitInfo.PTS);
				}
				else
				{
					duration = (ulong)(videoMUIInfo.Duration);
				}
			}
			else
			{
				duration = (ulong)(videoMUIInfo.Duration);
			}

			if(videoMUIInfo != null)
				videoMUIInfo.Dispose();

			firstUnitInfo		= null;
			lastUnitInfo		= null;

			return duration;
		}

		/// <summary>
		/// Converts the sub-play item's IN time as AdjustSubPlayItemTime does. It then converts the
		/// sync start PTS at the play item's video frame rate and anchors it on the play item's
		/// converted IN_time, then shifts the clip's presentation range by the gap between that
		/// sync start and the new IN. The sub-play item's IN is changed in place; the caller
		/// restores it. Example: sync start 700000 and IN 520000 move the clip by +180000.
		/// </summary>
		private static AuthAppResult GetAdjustClipPresentationTimeOfSyncSubPlayItem(
			PlayList playList, PlayItem playItem, SubPlayItem subPlayItem, ClipInfo clip, SortedList listClip)
		{
			AuthAppResult			result			= new AuthAppResult(AuthAppResultCode.Success);
			
			UInt32					presentationStartTime	= clip.PresentationStartTime;

			VideoFrameRate			usedStreamLastFrameRate	= GetUsedStreamLastPresentationFrameRate(playList, subPlayItem, 0, listClip);
			
			ClipStreamInfo			firstClipStreamInfo;
			UInt64					firstStartPTS		= ClipStreamLib.GetPresentationStartTime(clip, out firstClipStreamInfo)/2;

			UInt32					inTime;

			if(firstStartPTS == subPlayItem.SubPlayItem_IN_time)
			{
				subPlayItem.SubPlayItem_IN_time = clip.PresentationStartTime;
			}
			else
			{
				inTime = subPlayItem.SubPlayItem_IN_time - (UInt32)firstStartPTS;
				inTime = presentationStartTime + (UInt32)ConvertActualSTC(inTime, usedStreamLastFrameRate);

				if(inTime < clip.PresentationStartTime)
					subPlayItem.SubPlayItem_IN_time = clip.PresentationStartTime;
				else
					subPlayItem.SubPlayItem_IN_time = inTime;
			}

			UInt32					syncStartPTS		= (UInt32)ConvertActualSTC(subPlayItem.Sync_start_PTS_of_PlayItem, playItem, listClip);
			syncStartPTS = syncStartPTS + playItem.IN_time;

			long					offset				= (long)syncStartPTS - (long)subPlayItem.SubPlayItem_IN_time;

			clip.PresentationStartTime = (uint)((long)clip.PresentationStartTime + offset);
			clip.PresentationEndTime = (uint)((long)clip.PresentationEndTime + offset);


			return result;
		}

		/// <summary>
		/// Shorter overload: no stream type is excluded.
		/// </summary>
		private static ClipStreamInfo GetLastPresentationPTS(ClipInfo clipInfo, out UInt64 duration)
		{
			return GetLastPresentationPTS(clipInfo, out duration, ClipStreamType.Unknown);
		}


		/// <summary>
		/// Returns the clip stream that ends last, and its duration, or null with duration 0 when
		/// none has a positive end. Video, PG and IG take the end value the scan computed. Audio
		/// instead re-reads the file's Duration through MUIVESInfo and adds the stream's
		/// OffsetFromVideo. Any other stream type leaves the duration at 0.
		/// </summary>
		private static ClipStreamInfo GetLastPresentationPTS(ClipInfo clipInfo, out UInt64 duration, ClipStreamType withoutStreamType)
		{
			duration			= 0;

			UInt64				pts;
			ClipStreamInfo		lastClipStreamInfo = GetLastPresentationUnitES(clipInfo, out pts, withoutStreamType);
			if(lastClipStreamInfo == null)
				return null;

			if( lastClipStreamInfo.ClipStreamType == ClipStreamType.Video ||
				ClipStreamType.SecondaryVideo == lastClipStreamInfo.ClipStreamType )
			{
				duration			= pts;
			}
			else if( ClipStreamType.PG == lastClipStreamInfo.ClipStreamType ||
					ClipStreamType.IG == lastClipStreamInfo.ClipStreamType )
			{
				duration			= pts;
			}
			else if( ClipStreamType.PrimaryAudio == lastClipStreamInfo.ClipStreamType ||
					ClipStreamType.SecondaryAudio == lastClipStreamInfo.ClipStreamType )
			{
				AudioAsset			audioAsset			= (AudioAsset)lastClipStreamInfo.StreamAsset;
				MUIVESInfo			docMUIInfo			= new MUIVESInfo(audioAsset.FilePath);

				duration			= (UInt64)docMUIInfo.Duration;

				duration = duration + lastClipStreamInfo.TimeInf.OffsetFromVideo;

				if(docMUIInfo != null)
					docMUIInfo.Dispose();
			}
			return lastClipStreamInfo;
		}

		/// <summary>
		/// Returns the frame rate that governs a clip's timing: the video rate for movies, the
		/// single stream's rate for audio-only, popup and text clips, and for slideshows the rate
		/// of whichever stream ends last. If that last stream is of some other type, the result
		/// stays Rate_Reserved_0. Unknown application types throw InvalidDataException.
		/// </summary>
		private static VideoFrameRate GetLastPresentationFrameRate(ClipInfo clip)
		{
			VideoFrameRate		frameRate = VideoFrameRate.Rate_Reserved_0;
			ClipStreamInfo		objClipStreamInfo		= null;

			switch(clip.ApplicationType)
			{
				case ClipInfo.ApplicationTypes.MovieApplication:
					objClipStreamInfo	= clip.VideoStream;
					frameRate = ((VideoAsset)objClipStreamInfo.StreamAsset).FrameRateCode;
					break;
				case ClipInfo.ApplicationTypes.BrowsableSlideshow:
				case ClipInfo.ApplicationTypes.TimebaseSlideshow:
				case ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath:
					UInt64				pts;
					objClipStreamInfo	= GetLastPresentationPTS(clip, out pts);

					if( ClipStreamType.PrimaryAudio == objClipStreamInfo.ClipStreamType ||
						ClipStreamType.SecondaryAudio == objClipStreamInfo.ClipStreamType )
					{
						frameRate			= ((AudioAsset)objClipStreamInfo.StreamAsset).FrameRate;
					}
					else if( ClipStreamType.PG == objClipStreamInfo.ClipStreamType ||
						ClipStreamType.IG == objClipStreamInfo.ClipStreamType )
					{
						frameRate			= ((GraphBaseAsset)objClipStreamInfo.StreamAsset).FrameRate;
					}
					else if( objClipStreamInfo.ClipStreamType == ClipStreamType.Video ||
						ClipStreamType.SecondaryVideo == objClipStreamInfo.ClipStreamType )
					{
						frameRate			= ((VideoAsset)objClipStreamInfo.StreamAsset).FrameRateCode;
					}
					break;
				case ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow:
					objClipStreamInfo	= clip.GetClipStreamInfo(ClipStreamType.PrimaryAudio, 0);
					frameRate = ((AudioAsset)objClipStreamInfo.StreamAsset).FrameRate;
					break;
				case ClipInfo.ApplicationTypes.PopupMenu:
					objClipStreamInfo	= clip.GetClipStreamInfo(ClipStreamType.IG, 0);
					frameRate = ((IGAsset)objClipStreamInfo.StreamAsset).FrameRate;
					break;
				case ClipInfo.ApplicationTypes.TextSubtitle:
					objClipStreamInfo	= clip.GetClipStreamInfo(ClipStreamType.TextST, 0);
					TextSTAsset			textSTAsset			= (TextSTAsset)objClipStreamInfo.StreamAsset;
					frameRate = textSTAsset.FrameRate;
					break;
				default:
					throw new InvalidDataException(
						String.Format("Unknown ClipInfo Application Type (Clip ID={0})", clip.ID));
			}

			return frameRate;
		}

		/// <summary>
		/// Same latest-end scan as GetLastPresentationUnitES, but limited to the main-clip streams
		/// that this play item uses. Because the comparison is strict, a stream is only taken when
		/// it ends after every earlier one, so ties keep the first and null is returned if none
		/// ends after 0.
		/// </summary>
		private static ClipStreamInfo GetUsedStreamLastPresentationUnitES(PlayItem playItem, ClipInfo clip)
		{
			ClipStreamInfo	tmpStreamInfo			= null;
			ClipStreamInfo	retStreamInfo			= null;
			UInt64			tmpPTS					= 0;
			UInt64			lastPTS					= 0;

			ArrayList	streamInfoList		= GetUsedStreamList(playItem, clip);
			for(int typeIndex = (int)ClipStreamType.Video; typeIndex <= (int)ClipStreamType.SecondaryVideo; typeIndex++)
			{
				for(int entryIndex = 0; entryIndex < ((ArrayList)streamInfoList[typeIndex]).Count; entryIndex++)
				{
					tmpStreamInfo = (ClipStreamInfo)((ArrayList)streamInfoList[typeIndex])[entryIndex];

					if( typeIndex == (int)ClipStreamType.Video ||
						typeIndex == (int)ClipStreamType.SecondaryVideo )
					{
						tmpPTS = GetVideoDurationFromUnitInfo(tmpStreamInfo);
					}
					else
					{
						if(typeIndex == (int)ClipStreamType.IG)
						{
							tmpPTS = GetIGDurationPTS( (IGAsset)tmpStreamInfo.StreamAsset );
							tmpPTS += ConvertActualPTS(tmpStreamInfo.TimeInf.OffsetFromVideo,
								 ((IGAsset)tmpStreamInfo.StreamAsset).FrameRate);
						}
						else if(typeIndex == (int)ClipStreamType.PG)
						{
							PGAsset		pgAsset = (PGAsset)tmpStreamInfo.StreamAsset;
							tmpPTS = GetPGDurationPTS( pgAsset );
							tmpPTS += ConvertActualPTS(tmpStreamInfo.TimeInf.OffsetFromVideo, pgAsset.FrameRate);
						}
						else
						{
							tmpPTS = tmpStreamInfo.TimeInf.OffsetFromVideo + tmpStreamInfo.TimeInf.Duration;
						}
					}

					if(lastPTS < tmpPTS)
					{
						retStreamInfo		= tmpStreamInfo;
						lastPTS				= tmpPTS;
					}
				}
			}

			return retStreamInfo;
		}


		/// <summary>
		/// Latest-end scan over the streams a sub-play item uses from the selected clip: clipIdx 0
		/// is the main clip, and higher indexes pick a multi-clip entry.
		/// </summary>
		private static ClipStreamInfo GetUsedStreamLastPresentationUnitES(PlayList playList, SubPlayItem subPlayItem, int clipIdx, SortedList listClip)
		{
			ClipStreamInfo	tmpStreamInfo			= null;
			ClipStreamInfo	retStreamInfo			= null;
			UInt64			tmpPTS					= 0;
			UInt64			lastPTS					= 0;

			ArrayList	streamInfoList		= GetUsedStreamList(playList, subPlayItem, clipIdx, listClip);
			for(int typeIndex = (int)ClipStreamType.Video; typeIndex <= (int)ClipStreamType.SecondaryVideo; typeIndex++)
			{
				for(int entryIndex = 0; entryIndex < ((ArrayList)streamInfoList[typeIndex]).Count; entryIndex++)
				{
					tmpStreamInfo = (ClipStreamInfo)((ArrayList)streamInfoList[typeIndex])[entryIndex];

					if( typeIndex == (int)ClipStreamType.Video ||
						typeIndex == (int)ClipStreamType.SecondaryVideo )
					{
						tmpPTS = GetVideoDurationFromUnitInfo(tmpStreamInfo);
					}
					else
					{
						if(typeIndex == (int)ClipStreamType.IG)
						{
							tmpPTS = GetIGDurationPTS( (IGAsset)tmpStreamInfo.StreamAsset );
							tmpPTS += ConvertActualPTS(tmpStreamInfo.TimeInf.OffsetFromVideo,
								((IGAsset)tmpStreamInfo.StreamAsset).FrameRate);
						}
						else if(typeIndex == (int)ClipStreamType.PG)
						{
							PGAsset		pgAsset = (PGAsset)tmpStreamInfo.StreamAsset;
							tmpPTS = GetPGDurationPTS( pgAsset );
							tmpPTS += ConvertActualPTS(tmpStreamInfo.TimeInf.OffsetFromVideo, pgAsset.FrameRate);
						}
						else
						{
							tmpPTS = tmpStreamInfo.TimeInf.OffsetFromVideo + tmpStreamInfo.TimeInf.Duration;
						}
					}

					if(lastPTS < tmpPTS)
					{
						retStreamInfo		= tmpStreamInfo;
						lastPTS				= tmpPTS;
					}
				}
			}

			return retStreamInfo;
		}


		/// <summary>
		/// Frame rate for a play item's clip: movies and elementary-stream paths use the video
		/// rate, and timebase slideshows use the last-ending used stream. Every other application
		/// type, including browsable slideshows, throws InvalidDataException.
		/// </summary>
		private static VideoFrameRate GetUsedStreamLastPresentationFrameRate(PlayItem playItem, ClipInfo clip)
		{
			VideoFrameRate		frameRate = VideoFrameRate.Rate_Reserved_0;
			ClipStreamInfo		objClipStreamInfo		= null;

			switch(clip.ApplicationType)
			{
				case ClipInfo.ApplicationTypes.MovieApplication:
				case ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath:
					objClipStreamInfo	= clip.VideoStream;
					frameRate = ((VideoAsset)objClipStreamInfo.StreamAsset).FrameRateCode;
					break;

				case ClipInfo.ApplicationTypes.TimebaseSlideshow:
					objClipStreamInfo		= GetUsedStreamLastPresentationUnitES(playItem, clip);

					if( ClipStreamType.PrimaryAudio == objClipStreamInfo.ClipStreamType ||
						ClipStreamType.SecondaryAudio == objClipStreamInfo.ClipStreamType )
					{
						frameRate			= ((AudioAsset)objClipStreamInfo.StreamAsset).FrameRate;
					}
					else if( ClipStreamType.PG == objClipStreamInfo.ClipStreamType ||
						ClipStreamType.IG == objClipStreamInfo.ClipStreamType )
					{
						frameRate			= ((GraphBaseAsset)objClipStreamInfo.StreamAsset).FrameRate;
					}
					else if( objClipStreamInfo.ClipStreamType == ClipStreamType.Video ||
						ClipStreamType.SecondaryVideo == objClipStreamInfo.ClipStreamType )
					{
						frameRate			= ((VideoAsset)objClipStreamInfo.StreamAsset).FrameRateCode;
					}
					break;
				default:
					throw new InvalidDataException(
						String.Format("Unknown ClipInfo Application Type (Clip ID={0})", clip.ID));
			}

			return frameRate;
		}


		/// <summary>
		/// Frame rate that governs a sub-play item. clipIdx 0 takes its own clip and higher values
		/// take multi-clip entry clipIdx - 1. Slideshow clips use the last-ending stream the
		/// sub-play item uses; the other types use their single stream, and unknown types throw.
		/// </summary>
		private static VideoFrameRate GetUsedStreamLastPresentationFrameRate(PlayList playList, SubPlayItem subPlayItem, int clipIdx, SortedList listClip)
		{
			VideoFrameRate		frameRate = VideoFrameRate.Rate_Reserved_0;
			ClipInfo			clip = null;

			if(clipIdx == 0)
			{
				clip = (ClipInfo)listClip[subPlayItem.ClipInfoID];
			}
			else
			{
				SubPlayItem.MultiClipEntries		multiClipEntries		= (SubPlayItem.MultiClipEntries)subPlayItem.GetMultiClipEntriesByIdx(clipIdx-1);
				clip = (ClipInfo)listClip[multiClipEntries.ClipInfoID];
			}

			ClipStreamInfo		objClipStreamInfo		= null;

			switch(clip.ApplicationType)
			{
				case ClipInfo.ApplicationTypes.MovieApplication:
					objClipStreamInfo	= clip.VideoStream;
					frameRate = ((VideoAsset)objClipStreamInfo.StreamAsset).FrameRateCode;
					break;

				case ClipInfo.ApplicationTypes.TimebaseSlideshow:
				case ClipInfo.ApplicationTypes.BrowsableSlideshow:
					objClipStreamInfo		= GetUsedStreamLastPresentationUnitES(playList, subPlayItem, clipIdx, listClip);
					if( ClipStreamType.PrimaryAudio == objClipStreamInfo.ClipStreamType ||
						ClipStreamType.SecondaryAudio == objClipStreamInfo.ClipStreamType )
					{
						frameRate			= ((AudioAsset)objClipStreamInfo.StreamAsset).FrameRate;
					}
					else if( ClipStreamType.PG == objClipStreamInfo.ClipStreamType ||
						ClipStreamType.IG == objClipStreamInfo.ClipStreamType )
					{
						frameRate			= ((GraphBaseAsset)objClipStreamInfo.StreamAsset).FrameRate;
					}
					else if( objClipStreamInfo.ClipStreamType == ClipStreamType.Video ||
						ClipStreamType.SecondaryVideo == objClipStreamInfo.ClipStreamType )
					{
						frameRate			= ((VideoAsset)objClipStreamInfo.StreamAsset).FrameRateCode;
					}
					break;

				case ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow:
					objClipStreamInfo	= clip.GetClipStreamInfo(ClipStreamType.PrimaryAudio, 0);
					frameRate = ((AudioAsset)objClipStreamInfo.StreamAsset).FrameRate;
					break;
				case ClipInfo.ApplicationTypes.PopupMenu:
					objClipStreamInfo		= clip.GetClipStreamInfo(ClipStreamType.IG, 0);
					frameRate = ((IGAsset)objClipStreamInfo.StreamAsset).FrameRate;
					break;
				case ClipInfo.ApplicationTypes.TextSubtitle:
					objClipStreamInfo		= clip.GetClipStreamInfo(ClipStreamType.TextST, 0);
					TextSTAsset			textSTAsset			= (TextSTAsset)objClipStreamInfo.StreamAsset;
					frameRate = textSTAsset.FrameRate;

					break;
				default:
					throw new InvalidDataException(
						String.Format("Unknown ClipInfo Application Type (Clip ID={0})", clip.ID));
			}

			return frameRate;
		}

		/// <summary>
		/// Converts srcValue at the frame rate of the play item's first video stream entry in the
		/// STN table, resolved to the clip stream by PID. It throws InvalidDataException when that
		/// stream entry is absent, the clip is not in listClip, or the resolved stream has no
		/// asset.
		/// </summary>
		public static UInt64 ConvertActualSTC(UInt64 srcValue, PlayItem objPlayItem, SortedList listClip)
		{
			PlayItem.STN_table		objTable			= objPlayItem.GetSTN_table;

			PlayItemStreamInf		objPlayItemStreamInf = objTable.GetStream(StreamType.Video, 0);
			if(objPlayItemStreamInf == null)
			{
				string				errorText			= String.Format(
					"Video Stream is not found in PlayItem(PlayItemID={0})",
					objPlayItem.ID);
				throw new InvalidDataException(errorText);
			}

			ClipInfo				objClipInfo			= (ClipInfo)listClip[objPlayItem.ClipInfoID];
			if(objClipInfo == null)
			{
				string				errorText		= String.Format(
					"ClipInfo is not found.(ClipID={0}, PlayItemID={1})",
					objPlayItem.ClipInfoID,
					objPlayItem.ID);
				throw new InvalidDataException(errorText);
			}

			ClipStreamInfo			objClipStreamInfo	= objClipInfo.GetClipStreamInfo(
				objPlayItemStreamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);

			VideoAsset				videoAsset			= (VideoAsset)objClipStreamInfo.StreamAsset;
			if(videoAsset == null)
			{
				string				errorText			= String.Format(
					"Video Stream is not found.(ClipID={0}, PlayItemID={1})",
					objPlayItem.ClipInfoID,
					objPlayItem.ID);
				throw new InvalidDataException(errorText);
			}

			UInt64					retSTC				= ConvertActualSTC(srcValue, videoAsset.FrameRateCode);
			
			return retSTC;
		}

		/// <summary>
		/// When the nominal and actual timecode modes for the rate differ, only for Rate_23_97,
		/// Rate_29_97 and Rate_59_94 as mapped by ConvertToTCFrameMode, the value is split into
		/// hours, minutes, seconds and frames under the nominal mode and rebuilt under the actual
		/// mode. All other rates return the input unchanged. The input is truncated to 32 bits
		/// before splitting.
		/// </summary>
		public static UInt64 ConvertActualSTC(UInt64 srcValue, VideoFrameRate frameRate)
		{
			UInt64			retPTS			= srcValue;

			TCFrameMode tcFrameMode			= ConvertToTCFrameMode(frameRate, false);
			TCFrameMode tcActualFrameMode	= ConvertToTCFrameMode(frameRate, true);

			if(tcFrameMode != tcActualFrameMode)
			{
				ConvertTime		baseConvertTime		= new ConvertTime(tcFrameMode);

				ConvertTime		convertTime			= new ConvertTime(tcActualFrameMode);

				baseConvertTime.SystemTimeClock		= (UInt32)srcValue;
				
				convertTime.Hour					= baseConvertTime.Hour;
				convertTime.Minute					= baseConvertTime.Minute;
				convertTime.Second					= baseConvertTime.Second;
				convertTime.Frame					= baseConvertTime.Frame;

				retPTS			= convertTime.SystemTimeClock;
			}

			return retPTS;
		}

		/// <summary>
		/// For the same three rates, the value is loaded as a PTS clock under the actual mode and
		/// read back as PTS. All other rates return it unchanged. IG and PG offsets and durations
		/// go through this instead of ConvertActualSTC.
		/// </summary>
		public static UInt64 ConvertActualPTS(UInt64 srcValue, VideoFrameRate frameRate)
		{
			UInt64			retPTS			= srcValue;

			TCFrameMode tcFrameMode			= ConvertToTCFrameMode(frameRate, false);
			TCFrameMode tcActualFrameMode	= ConvertToTCFrameMode(frameRate, true);

			if(tcFrameMode != tcActualFrameMode)
			{
				ConvertTime		convertTime			= new ConvertTime(tcActualFrameMode);
				convertTime.PTSClock				= srcValue;

				retPTS			= convertTime.PTS;
			}

			return retPTS;
		}

		/// <summary>
		/// Maps a video frame rate to a timecode mode. bActual picks the actual variant only for
		/// 23.976, 29.97 and 59.94. 24, 25 and 50 map to one mode either way. 30, 60 and any other
		/// rate map to TC_Rate_Unknown, so the conversion helpers leave their values unchanged.
		/// </summary>
		public static TCFrameMode	ConvertToTCFrameMode(VideoFrameRate frameRate, bool bActual)
		{
			TCFrameMode			retTCFrameMode		= TCFrameMode.TC_Rate_Unknown;
			if(VideoFrameRate.Rate_23_97 == frameRate)
			{
				if(bActual)
				{
					retTCFrameMode	= TCFrameMode.TC_Rate_23_976_Actual;
				}
				else
				{
					retTCFrameMode	= TCFrameMode.TC_Rate_23_976;
				}
			}
			else if(VideoFrameRate.Rate_24_00 == frameRate)
			{
				retTCFrameMode	= TCFrameMode.TC_Rate_24;
			}
			else if(VideoFrameRate.Rate_25_00 == frameRate)
			{
				retTCFrameMode	= TCFrameMode.TC_Rate_25;
			}
			else if(VideoFrameRate.Rate_29_97 == frameRate)
			{
				if(bActual)
				{
					retTCFrameMode	= TCFrameMode.TC_Rate_29_97_Actual;
				}
				else
				{
					retTCFrameMode	= TCFrameMode.TC_Rate_29_97;
				}
			}
			else if(VideoFrameRate.Rate_50_00 == frameRate)
			{
				retTCFrameMode	= TCFrameMode.TC_Rate_50;
			}
			else if(VideoFrameRate.Rate_59_94 == frameRate)
			{
				if(bActual)
				{
					retTCFrameMode	= TCFrameMode.TC_Rate_59_94_Actual;
				}
				else
				{
					retTCFrameMode	= TCFrameMode.TC_Rate_59_94;
				}
			}

			return retTCFrameMode;
		}

		/// <summary>
		/// A stored adjusted start other than UInt64.MaxValue, which marks it as unset, is only
		/// halved. Otherwise the first dialog's StartTime is halved and converted at the subtitle
		/// frame rate, and an empty dialog list yields the conversion of 0.
		/// </summary>
		private static UInt64 GetTextSTStartTime(TextSTAsset textSTAsset)
		{
			UInt64			startPTS			= 0;

			if(textSTAsset.TextSTStartTime_adjusted != UInt64.MaxValue)
			{
				startPTS = textSTAsset.TextSTStartTime_adjusted;
				startPTS /= 2;
			}
			else
			{
				if(textSTAsset.DialogPresentations.Count > 0)
				{
					TextSTDialogPresentation dialog	= (TextSTDialogPresentation)textSTAsset.DialogPresentations[0];
					startPTS						= dialog.StartTime;
				}
				startPTS = ConvertActualSTC(startPTS/2, textSTAsset.FrameRate);
			}

			return startPTS;
		}


		/// <summary>
		/// Mirrors GetTextSTStartTime, using the adjusted end or the last dialog's EndTime.
		/// </summary>
		private static UInt64 GetTextSTEndTime(TextSTAsset textSTAsset)
		{
			UInt64			endPTS			= 0;

			if(textSTAsset.TextSTEndTime_adjusted != UInt64.MaxValue)
			{
				endPTS = textSTAsset.TextSTEndTime_adjusted;
				endPTS /= 2;
			}
			else
			{
				if(textSTAsset.DialogPresentations.Count > 0)
				{
					int					index				= textSTAsset.DialogPresentations.Count -1;
					TextSTDialogPresentation dialog	= (TextSTDialogPresentation)textSTAsset.DialogPresentations[index];
					endPTS							= dialog.EndTime;
				}
				endPTS = ConvertActualSTC(endPTS/2, textSTAsset.FrameRate);
			}

			return endPTS;
		}

        /// <summary>
        /// Returns a fixed value for each listed frame rate and 1 for any other rate. The popup
        /// menu clip end uses it directly, and GetIGDurationPTS adds twice this value.
        /// </summary>
        private static UInt32 GetOneVideoFrameGridSTC(IGAsset igAsset)
        {
            UInt32			retValue			= 1;
            switch(igAsset.FrameRate)
            {
                case VideoFrameRate.Rate_23_97:
                    retValue = 1876;
                    break;

                case VideoFrameRate.Rate_24_00:
                    retValue = 1875;
                    break;

                case VideoFrameRate.Rate_25_00:
                    retValue = 1800;
                    break;

                case VideoFrameRate.Rate_29_97:
                    retValue = 1501;
                    break;

                case VideoFrameRate.Rate_30_00:
                    retValue = 1500;
                    break;

                case VideoFrameRate.Rate_50_00:
                    retValue = 900;
                    break;

                case VideoFrameRate.Rate_59_94:
                    retValue = 750;
                    break;
                case VideoFrameRate.Rate_60_00:
                    retValue = 750;
                    break;
                default:
		            retValue = 1;
                    break;
            }

            return retValue;
        }

		public static ClipStreamInfo GetLastPresentationUnitES(ClipInfo clipInfo, out UInt64 pts)
		{
            return GetLastPresentationUnitES(clipInfo, out pts, ClipStreamType.Unknown);
		}

		/// <summary>
		/// Scans every stream of the clip, by type from Video through SecondaryVideo, and returns
		/// the one with the largest end value, also passed out as pts. Video uses its unit-based
		/// duration, IG and PG use their MUI-based duration plus converted OffsetFromVideo, and
		/// other types use OffsetFromVideo plus Duration. Streams of withoutStreamType are still
		/// measured, so video reads can still throw, but they are never selected.
		/// </summary>
		public static ClipStreamInfo GetLastPresentationUnitES(ClipInfo clipInfo, out UInt64 pts, ClipStreamType withoutStreamType)
		{
			ClipStreamInfo		retStreamInfo		= null;
			ClipStreamInfo		tmpStreamInfo		= null;
			pts										= 0;
			UInt64				tmpPTS				= 0;

			ArrayList[]			streamInfoList		= clipInfo.GetClipStreamInfList();
			for(int typeIndex = (int)ClipStreamType.Video; typeIndex <= (int)ClipStreamType.SecondaryVideo; typeIndex++)
			{
				for(int entryIndex = 0; entryIndex < streamInfoList[typeIndex].Count; entryIndex++)
				{
					tmpStreamInfo	= (ClipStreamInfo)streamInfoList[typeIndex][entryIndex];

					if( typeIndex == (int)ClipStreamType.Video ||
						typeIndex == (int)ClipStreamType.SecondaryVideo )
					{
						tmpPTS = GetVideoDurationFromUnitInfo(tmpStreamInfo);
					}
					else
					{
						if(typeIndex == (int)ClipStreamType.IG)
						{
							tmpPTS = GetIGDurationPTS( (IGAsset)tmpStreamInfo.StreamAsset );
							tmpPTS += ConvertActualPTS(tmpStreamInfo.TimeInf.OffsetFromVideo,
								((IGAsset)tmpStreamInfo.StreamAsset).FrameRate);
						}
						else if(typeIndex == (int)ClipStreamType.PG)
						{
							PGAsset		pgAsset = (PGAsset)tmpStreamInfo.StreamAsset;
							tmpPTS = GetPGDurationPTS( (PGAsset)tmpStreamInfo.StreamAsset );
							tmpPTS += ConvertActualPTS(tmpStreamInfo.TimeInf.OffsetFromVideo, pgAsset.FrameRate);
						}
						else
						{
							tmpPTS			= tmpStreamInfo.TimeInf.OffsetFromVideo + tmpStreamInfo.TimeInf.Duration;
						}
					}

					if((pts < tmpPTS) && (typeIndex != (int)withoutStreamType))
					{
						retStreamInfo		= tmpStreamInfo;
						pts					= tmpPTS;
					}
				}
			}

			return retStreamInfo;
		}

		/// <summary>
		/// PG duration comes straight from the stream's companion MUI file.
		/// </summary>
		public static UInt64 GetPGDurationPTS(PGAsset pgAsset)
		{
			UInt64					retPTS		= 0;

			retPTS			= GetDurationFromMui(pgAsset);

			return 	retPTS;
		}


		/// <summary>
		/// Reads the whole "&lt;asset path&gt;.mui" file and returns the largest PTS in it minus
		/// the PTS of the first item after the list head. Any exception while reading or parsing
		/// yields 0, and the file stream is closed in finally.
		/// </summary>
		private static UInt64 GetDurationFromMui(GraphBaseAsset asset)
		{
			UInt64					retPTS		= 0;

			string					muiFullPath	= asset.FilePath + ".mui";
			FileStream				muiInfo		= null;
			Byte []					data		= null;
			
			try
			{
				muiInfo						= new FileStream(muiFullPath, FileMode.Open, FileAccess.Read, FileShare.Read);
				int						length		= (int)muiInfo.Length;
				using(BinaryReader reader	= new BinaryReader(muiInfo))
				{
					data					= reader.ReadBytes(length);
				}

				MuiManager				mui			= new MuiManager();
				if( mui.Load( data, 0, length ) == true )
				{
					UInt64					lastPTS			= 0;
					if(mui.GetMaximumValuePts(ref lastPTS) == true)
					{
						MuiManager.MuiItems muiItem		= mui.MuiItemList.pNext;

						retPTS			= lastPTS - muiItem.ulPTS;
					}
				}

				mui					= null;
				data				= null;
			}
			catch(Exception)
			{
			}
			finally
			{
				if(muiInfo != null)
				{
					muiInfo.Close();
				}
			}

			return retPTS;
		}

		
		/// <summary>
		/// Returns the reader's Duration for the video asset's file and disposes the reader.
		/// </summary>
		private static UInt64 GetVideoDurationFromMUI(VideoAsset videoAsset)
		{
			MUIVESInfo	retDocMUIInfo	= new MUIVESInfo(videoAsset.FilePath);

			UInt64		retPTS			= 0;
			if(retDocMUIInfo != null)
			{
				retPTS			= (UInt64)retDocMUIInfo.Duration;
				retDocMUIInfo.Dispose();
			}

			return retPTS;
		}


		/// <summary>
		/// IG duration from the last display set of the last epoch, measured from the first display
		/// set of the first epoch. For non-multiplexed streams, a non-zero adjusted composition
		/// timeout is used as is, minus the asset's StreamPresentationStartTime; otherwise the
		/// converted timeout span is used. If that still gives 0, the converted PTS span is used
		/// plus twice the one-frame value. A last epoch with no display sets returns 0.
		/// </summary>
		public static UInt64 GetIGDurationPTS(IGAsset igAsset)
		{
			UInt64			durationPTS				= 0;

			IGEpoch			egEpoch		= (IGEpoch)igAsset.Epochs[igAsset.Epochs.Count-1];
			if(0 < egEpoch.DisplaySets.Count)
			{
				IGDisplaySet	igDisplaySet	= (IGDisplaySet)egEpoch.DisplaySets[egEpoch.DisplaySets.Count-1];

				IGEpoch			firstEpoch		= (IGEpoch)igAsset.Epochs[0];
				IGDisplaySet	firstDisplSet	= (IGDisplaySet)firstEpoch.DisplaySets[0];

				if(igDisplaySet.StreamModel == StreamModelType.NonMultiplexed)
				{
					if(0 != igDisplaySet.CompositionTimeoutPts_Adjusted)
					{
						durationPTS		= igDisplaySet.CompositionTimeoutPts_Adjusted - igAsset.StreamPresentationStartTime;
					}
					else if( 0 <= (long)(igDisplaySet.GetCompositionTimeoutPts() - firstDisplSet.GetPts()))
					{
						durationPTS		= igDisplaySet.GetCompositionTimeoutPts() - firstDisplSet.GetPts();
						durationPTS = ConvertActualPTS(durationPTS, igAsset.FrameRate);
					}
				}
				
				// Example at 25 fps: first PTS 100000 and last PTS 190000 give 90000, unchanged by
				// conversion, plus 2 × 1800 = 93600.
				if((0 == durationPTS) && (0 <= (long)(igDisplaySet.GetPts() - firstDisplSet.GetPts())))
				{
					durationPTS		= igDisplaySet.GetPts() - firstDisplSet.GetPts();
					durationPTS = ConvertActualPTS(durationPTS, igAsset.FrameRate);

					durationPTS += GetOneVideoFrameGridSTC(igAsset) * 2;
				}
			}

			return durationPTS;
		}


		/// <summary>
		/// Reads the IG asset's MUI file and returns the last ICS PTS minus the first. It returns 0
		/// if either is missing, the data does not load, or any exception occurs.
		/// </summary>
		public static UInt64 GetIGDiffFromFirstICSToLastICS(IGAsset igAsset)
		{
			UInt64			durationPTS				= 0;

			string			muiFullPath	= igAsset.FilePath + ".mui";
			FileStream		muiInfo		= null;
			Byte [] data		= null;
			long length;
			try
			{
				muiInfo						= new FileStream(muiFullPath, FileMode.Open, FileAccess.Read, FileShare.Read);
				length						= muiInfo.Length;
				using(BinaryReader reader	= new BinaryReader(muiInfo))
				{
					data					= reader.ReadBytes((int)length);
				}

				MuiManager mui = new MuiManager();
				if( mui.Load( data, 0, (int)length ) == true )
				{
					UInt64			firsetICSPTS		= 0;
					UInt64			lastICSPTS			= 0;

					if(mui.GetFirstICSValuePts(ref firsetICSPTS) == true &&
						mui.GetLastICSValuePts(ref lastICSPTS ) == true)
					{

						durationPTS		= lastICSPTS - firsetICSPTS;
					}
				}

				mui					= null;
				data				= null;
			}
			catch(Exception)
			{
			}
			finally
			{
				if(muiInfo != null)
				{
					muiInfo.Close();
				}
			}

			return durationPTS;
		}
		

		/// <summary>
		/// For elementary-stream-path and timebase slideshow clips, re-expresses a value timed at
		/// the video frame rate in the frame rate of the play item's last-ending used stream. Other
		/// clip types return the value unchanged.
		/// </summary>
		private static UInt32 ConvertToBaseFrameRateSTCofPlayItem(UInt32 srcStcVal, PlayItem playItem, SortedList listClip)
		{
			UInt32			retSTC			= srcStcVal;
			VideoFrameRate	frameRate		= VideoFrameRate.Rate_Reserved_0;
			VideoFrameRate	usedStreamLastFrameRate	= VideoFrameRate.Rate_Reserved_0;

			ClipInfo		clip			= (ClipInfo)listClip[playItem.ClipInfoID];
			if(ClipInfo.ApplicationTypes.MovieApplication != clip.ApplicationType)
			{
				if( ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath == clip.ApplicationType ||
					ClipInfo.ApplicationTypes.TimebaseSlideshow == clip.ApplicationType )
				{
					ClipStreamInfo	objClipStreamInfo = clip.VideoStream;
					frameRate = ((VideoAsset)objClipStreamInfo.StreamAsset).FrameRateCode;
					usedStreamLastFrameRate = GetUsedStreamLastPresentationFrameRate(playItem, clip);
					retSTC			= ConvertToFrameRateSTC(srcStcVal, frameRate, usedStreamLastFrameRate);
				}
			}

			return retSTC;
		}


		/// <summary>
		/// Re-expresses a value timed at the sync play item's video frame rate in the frame rate of
		/// the sub-play item's last-ending used stream.
		/// </summary>
		private static UInt32 ConvertToBaseFrameRateSTCofSubPlayItem(
			UInt32 srcStcVal, SortedList listClip, PlayList playList, SubPlayItem subPlayItem)
		{
			UInt32			retSTC			= srcStcVal;
			VideoFrameRate	frameRate		= VideoFrameRate.Rate_Reserved_0;
			VideoFrameRate	usedStreamLastFrameRate	= VideoFrameRate.Rate_Reserved_0;

			PlayItem		objSyncPlayItem		= playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
			ClipInfo		objSyncClip			= (ClipInfo)listClip[objSyncPlayItem.ClipInfoID];
			ClipStreamInfo	objClipStreamInfo	= objSyncClip.VideoStream;
			frameRate = ((VideoAsset)objClipStreamInfo.StreamAsset).FrameRateCode;
			usedStreamLastFrameRate = GetUsedStreamLastPresentationFrameRate(playList, subPlayItem, 0, listClip);
			retSTC			= ConvertToFrameRateSTC(srcStcVal, frameRate, usedStreamLastFrameRate);

			return retSTC;
		}


		/// <summary>
		/// Carries hours, minutes, seconds and frames from the source nominal timecode mode to the
		/// destination one, so the frame count is kept and the clock value changes. Identical modes
		/// return the input unchanged.
		/// </summary>
		private static UInt32 ConvertToFrameRateSTC(UInt32 srcValue, VideoFrameRate srcFrameRate, VideoFrameRate destFrame)
		{
			UInt32			retSTC			= srcValue;

			TCFrameMode		srcTCFrameMode			= ConvertToTCFrameMode(srcFrameRate, false);
            TCFrameMode     destTCFrameMode         = ConvertToTCFrameMode(destFrame, false);

			if(srcTCFrameMode != destTCFrameMode)
			{
				ConvertTime		srcConvertTime		= new ConvertTime(srcTCFrameMode);
				ConvertTime		destConvertTime		= new ConvertTime(destTCFrameMode);

				srcConvertTime.SystemTimeClock		= srcValue;
				
				destConvertTime.Hour				= srcConvertTime.Hour;
				destConvertTime.Minute				= srcConvertTime.Minute;
				destConvertTime.Second				= srcConvertTime.Second;
				destConvertTime.Frame				= srcConvertTime.Frame;

				retSTC			= destConvertTime.SystemTimeClock;
			}

			return retSTC;
		}

		/// <summary>
		/// Offset of a stream from the main video, chosen by its parent clip type. Movie and
		/// timebase clips return OffsetFromVideo once any referencing play item uses that exact
		/// stream. Text subtitle clips use the first OutOfMux_Sync_PiP_MoreES sub-play item's sync
		/// start, doubled and converted. Browsable slideshows use the first primary-audio sub-play
		/// item that uses the stream. Anything else returns 0.
		/// </summary>
		public static UInt64 GetOffsetFromMainVideo(ClipStreamInfo streamInfo, SortedList listClip, ProjectMng prjMng)
		{
			UInt64				retValue				= 0;

			ClipInfo			streamParentClipInfo	= (ClipInfo)listClip[streamInfo.ParentObjectID];
			ArrayList			playItemRefs			= streamParentClipInfo.AllPlayItemRefs;
			ArrayList			subPlayItemRefs			= streamParentClipInfo.AllSubPlayItemRefs;

			if( ClipInfo.ApplicationTypes.MovieApplication == streamParentClipInfo.ApplicationType || 
				ClipInfo.ApplicationTypes.TimebaseSlideshow == streamParentClipInfo.ApplicationType)
			{
				foreach(ClipInfo.RefPlayItemInfo playItemInfo in playItemRefs)
				{
					PlayItem	playItem		= (PlayItem)prjMng.GetPlayItem(playItemInfo.PlayItemID);

					ArrayList	usedStreamList		= GetUsedStreamList(playItem, streamParentClipInfo);
					if(usedStreamList==null)
						continue;

					ArrayList	streams				= (ArrayList)usedStreamList[(int)streamInfo.ClipStreamType];
					foreach(ClipStreamInfo usedStreamInfo in streams)
					{
						if( streamInfo.ParentObjectID == usedStreamInfo.ParentObjectID &&
							streamInfo.StreamAssetID == usedStreamInfo.StreamAssetID)
						{
							ClipStreamInfo.StreamTimeInf	tmpTimeInf = streamInfo.TimeInf;
							retValue			= tmpTimeInf.OffsetFromVideo;
							return retValue;
						}
					}
				}
			}
			else if(ClipInfo.ApplicationTypes.TextSubtitle == streamParentClipInfo.ApplicationType)
			{
				foreach(ClipInfo.RefSubPlayItemInfo subPlayItemInfo in subPlayItemRefs)
				{
					SubPath		subPath			= (SubPath)prjMng.GetSubPath(subPlayItemInfo.SubPathID);
					if(SubPathType.OutOfMux_Sync_PiP_MoreES == subPath.SubPathType)
					{
						PlayList		playList		= (PlayList)prjMng.GetPlayList(subPlayItemInfo.PlayListID);
						SubPlayItem		subPlayItem		= (SubPlayItem)prjMng.GetSubPlayItem(subPlayItemInfo.SubPlayItemID);
						PlayItem		playItem		= playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);

						// The sync start is doubled before conversion, unlike the halved values
						// used elsewhere in this class.
						retValue = ConvertActualSTC(subPlayItem.Sync_start_PTS_of_PlayItem * 2, playItem, listClip);

						return retValue;
					}
				}
			}
			else if(ClipInfo.ApplicationTypes.BrowsableSlideshow == streamParentClipInfo.ApplicationType)
			{
				foreach(ClipInfo.RefSubPlayItemInfo subPlayItemInfo in subPlayItemRefs)
				{
					SubPath		subPath			= (SubPath)prjMng.GetSubPath(subPlayItemInfo.SubPathID);
					if(SubPathType.PrimaryAudioForBrowsableSlideShow == subPath.SubPathType)
					{
						PlayList		playList		= (PlayList)prjMng.GetPlayList(subPlayItemInfo.PlayListID);
						SubPlayItem		subPlayItem		= (SubPlayItem)prjMng.GetSubPlayItem(subPlayItemInfo.SubPlayItemID);
						PlayItem		playItem		= playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);

						ArrayList		usedStreamList		= GetUsedStreamList(playList, subPlayItem, 0, listClip);
						if(usedStreamList==null)
							continue;

						ArrayList		streams				= (ArrayList)usedStreamList[(int)streamInfo.ClipStreamType];
						foreach(ClipStreamInfo usedStreamInfo in streams)
						{
							if( streamInfo.ParentObjectID == usedStreamInfo.ParentObjectID &&
								streamInfo.StreamAssetID == usedStreamInfo.StreamAssetID)
							{
								retValue = ConvertActualSTC(subPlayItem.Sync_start_PTS_of_PlayItem * 2, playItem, listClip);
								return retValue;
							}
						}
					}
				}
			}

			return retValue;
		}


		/// <summary>
		/// Builds one list per clip stream type from Video through SecondaryVideo, in that order,
		/// holding the clips' streams this play item uses from its main clip. Callers index the
		/// result by (int)ClipStreamType, which matches the position only when Video is the enum's
		/// zero value. Null is returned when the play item is null or has no clip, or when any
		/// entry or PID lookup is null.
		/// </summary>
		private static ArrayList GetUsedStreamList(PlayItem playItem, ClipInfo clipInfo)
		{
			if( playItem==null )
				return null;

			if(!playItem.HasClip)
				return null;

			ArrayList		streamInfoList		= new ArrayList();

			for(int typeIndex = (int)ClipStreamType.Video; typeIndex <= (int)ClipStreamType.SecondaryVideo; typeIndex++)
			{
				ArrayList	streamInfoPerType	= new ArrayList();

                ArrayList		usedStreamList	= playItem.GetUsedStreamListBy(playItem.ObjectType, (ClipStreamType)typeIndex);
				if( usedStreamList != null )
				{
					for(int i=0; i<usedStreamList.Count; i++)
					{
						PlayItemStreamInf		playItemStreamInfo = (PlayItemStreamInf)usedStreamList[i];
						if(playItemStreamInfo == null)
							return null;

						if( clipInfo.ID == playItemStreamInfo.StreamParentClipID &&
							(StreamEntryType.UsedByPlayItem == playItemStreamInfo.StreamEntry.EntryType) )
						{
							ClipStreamInfo		clipStreamInfo	= clipInfo.GetClipStreamInfo(
								playItemStreamInfo.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
							if(clipStreamInfo == null)
								return null;

							try
							{
								streamInfoPerType.Add(clipStreamInfo);
							}
							catch(Exception)
							{
								return null;
							}
						}
					}
				}
				streamInfoList.Add(streamInfoPerType);
			}
			return streamInfoList;
		}

		/// <summary>
		/// Builds the same per-type lists for a sub-play item's clip, keeping entries whose parent
		/// clip and parent object match and that are not UsedByPlayItem. UsedBySubPath entries
		/// resolve through the sub-clip PID and the rest through the Type3 main-clip PID. Null is
		/// returned on any missing playlist, sub path, play item, clip or stream.
		/// </summary>
		private static ArrayList GetUsedStreamList(
			PlayList playList, SubPlayItem subPlayItem, int clipIdx, SortedList listClip)
		{
			if(subPlayItem==null)
				return null;

			if(playList==null)
				return null;

			if(!subPlayItem.HasClip)
				return null;

			SubPath		subPath		= playList.GetSubPathByID(subPlayItem.ParentObjectID);
			if(subPath == null)
				return null;

			if( SubPathType.PrimaryAudioForBrowsableSlideShow == subPath.SubPathType ||
				SubPathType.InMux_Sync_PiP == subPath.SubPathType )
			{
				#region Synchronous
				// In synchronous sub paths, a sub-play item that is not the first among those
				// sharing its sync play item is replaced by that first one, so the whole group
				// reports the first item's streams.
				if(0 < subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID))
				{
					Int64	subPlayItemIDSameSyncPI = subPath.GetSubPlayItemIDByIdxSameSyncPI(
						(int)subPlayItem.Sync_PlayItem_id, 0);
					subPlayItem = subPath.GetSubPlayItemByID(subPlayItemIDSameSyncPI);
				}
				#endregion
			}

			PlayItem	playItem		= playList.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);
			if(playItem == null)
				return null;

			ClipInfo		clipInfo	= null;

			if(clipIdx == 0)
			{
				clipInfo = (ClipInfo)listClip[subPlayItem.ClipInfoID];
			}
			else
			{
				SubPlayItem.MultiClipEntries		multiClipEntries		= (SubPlayItem.MultiClipEntries)subPlayItem.GetMultiClipEntriesByIdx(clipIdx-1);
				if(multiClipEntries == null)
					return null;

				clipInfo = (ClipInfo)listClip[multiClipEntries.ClipInfoID];
			}

			if(clipInfo == null)
				return null;



			ArrayList		streamInfoList		= new ArrayList();


			for(int typeIndex = (int)ClipStreamType.Video; typeIndex <= (int)ClipStreamType.SecondaryVideo; typeIndex++)
			{
				ArrayList	streamInfoPerType	= new ArrayList();

                ArrayList		usedStreamList	= playItem.GetUsedStreamListBy(subPlayItem.ObjectType, (ClipStreamType)typeIndex);
				if( usedStreamList != null )
				{
					for(int i=0; i<usedStreamList.Count; i++)
					{
						PlayItemStreamInf		playItemStreamInfo = (PlayItemStreamInf)usedStreamList[i];
						if(playItemStreamInfo == null)
							return null;

						if( clipInfo.ID == playItemStreamInfo.StreamParentClipID &&
							subPlayItem.ID == playItemStreamInfo.ParentObjectID &&
							StreamEntryType.UsedByPlayItem != playItemStreamInfo.StreamEntry.EntryType )
						{
							ClipStreamInfo		clipStreamInfo	= null;
							if(StreamEntryType.UsedBySubPath == playItemStreamInfo.StreamEntry.EntryType)
							{
								clipStreamInfo	= clipInfo.GetClipStreamInfo(
									playItemStreamInfo.StreamEntry.Type2Inf.ref_to_stream_PID_of_subClip);
							}
							else
							{
								clipStreamInfo	= clipInfo.GetClipStreamInfo(
									playItemStreamInfo.StreamEntry.Type3Inf.ref_to_stream_PID_of_mainClip);
							}
							if(clipStreamInfo == null)
								return null;

							try
							{
								streamInfoPerType.Add(clipStreamInfo);
							}
							catch(Exception)
							{
								return null;
							}
						}
					}
				}
				streamInfoList.Add(streamInfoPerType);
			}


			return streamInfoList;
		}

		#endregion
	}
}
