/*
 * Checks the clips and playlists of a disc image against per-stream and per-application rules,
 * working inside the VerifyClipStream verifier. CheckESAssetAttribute walks a clip's stream lists
 * and checks video parameters, language codes, graphics resolution and ISRC data, using
 * IsSameVideo to compare video assets. CheckPLMark checks each playlist mark against the play item
 * it refers to. The Verify* methods apply stream count, recording rate and interactive graphics
 * multiplexing limits for one application type each. Every check follows one error policy read
 * from m_option: in Interrupt mode it returns the failing code at once, otherwise it records the
 * code with SetErrorCode against the offending object and goes on.
 */
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Library.Mui;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.Layout;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// ディスクイメージVerify処理（クリップストリーム）クラス
	/// </summary>
	public partial class VerifyClipStream : VerifyBase
    {
		#region private method
        /// <summary>
        /// Checks the elementary stream assets of one clip; mainClipInfo supplies the reference
        /// video when the clip has none of its own and may be null. In Interrupt mode it returns
        /// the first failure. Otherwise failures are recorded with SetErrorCode, and the returned
        /// value is the result of the last CheckISRCAttribute call that ran, or Success when no
        /// stream was checked.
        /// </summary>
        private AuthAppResult CheckESAssetAttribute(ClipInfo clipInfo, ClipInfo mainClipInfo)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            // Reference video that later video passes and the PG, IG and text subtitle sizes are
            // compared against; it stays null when neither this clip nor mainClipInfo gives a
            // video.
            VideoAsset mainVideoAsseet = null;
            int videoStreamNum = clipInfo.VideoStreamNum;
            int i;
            // Runs once per counted video stream; each pass reads the asset from
            // clipInfo.VideoStream and casts it to VideoAsset, which throws if the asset is
            // another type.
            for (i = 0; i < videoStreamNum; ++i)
            {
                ClipStreamInfo currentStreamInfo = clipInfo.VideoStream;
                VideoAsset currentVideo = (VideoAsset)currentStreamInfo.StreamAsset;
                // The first pass only stores the reference, so IsSameVideo never receives a null
                // main video on later passes.
                if (i != 0)
                {
                    if (!IsSameVideo(mainVideoAsseet, currentVideo))
                    {
                        if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                        {
                            result.Code = AuthAppResultCode.VRFY_VideoParamIsDifferentInPlayItem;
                            return result;
                        }
                        // Record mode reports the mismatch against the video's own ID and keeps
                        // checking this asset's closed caption and ISRC data.
                        SetErrorCode(ObjectType.Video, currentVideo.ID, AuthAppResultCode.VRFY_VideoParamIsDifferentInPlayItem);
                    }

                }
                else
                {
                    mainVideoAsseet = currentVideo;
                }
                // A closed caption language passes only when it is non-null and exactly three
                // characters long; "en" or "engl" are both reported as invalid.
                if (currentVideo.ClosedCaptionInsertFlag)
                {
                    if (currentVideo.ClosedCaptionInfo.Lauguage == null || currentVideo.ClosedCaptionInfo.Lauguage.Length != 3)
                    {
                        if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                        {
                            result.Code = AuthAppResultCode.VRFY_ClosedCaptionLanguageCodeIsInvalid;
                            return result;
                        }
                        SetErrorCode(ObjectType.Video, currentVideo.ID, AuthAppResultCode.VRFY_ClosedCaptionLanguageCodeIsInvalid);
                    }
                }
                // Overwrites result, so a failure recorded in record mode is not carried forward
                // in result; only SetErrorCode keeps it.
                result = CheckISRCAttribute(currentVideo);
                if (!result.IsResultSuccess)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        return result;
                    }
                    SetErrorCode(ObjectType.Video, currentVideo.ID, result.Code);
                }

            }
            // A clip with no video of its own takes the main clip's video as the size reference
            // for its graphics and text streams.
            if (clipInfo.VideoStreamNum == 0)
            {
                if (mainClipInfo != null)
                {
                    mainVideoAsseet = (VideoAsset)mainClipInfo.VideoStream.StreamAsset;
                }
            }

            ArrayList[] streamInfos;
            // The lists are read by position: slot 1 is cast to audio, 2 to graphics reported as
            // PG, 3 to graphics reported as IG, 4 to text subtitles, 5 to audio and 6 to video;
            // slot 0 is not read here, and a wrong asset type in a slot throws on the cast.
            streamInfos = clipInfo.GetClipStreamInfList();
            ArrayList streamInfo = streamInfos[1];
            for (i = 0; i < streamInfo.Count; ++i)
            {
                ClipStreamInfo stream = (ClipStreamInfo)streamInfo[i];
                AudioAsset audio = (AudioAsset)stream.StreamAsset;
                // Audio and graphics language codes only have to be non-null and non-empty; unlike
                // the closed caption code, their length is not checked.
                if (audio.LanguageCode == null || audio.LanguageCode.Length == 0)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.VRFY_LanguageCodeIsNotSet;
                        return result;
                    }
                    SetErrorCode(ObjectType.Audio, audio.ID, AuthAppResultCode.VRFY_LanguageCodeIsNotSet);
                }
                result = CheckISRCAttribute(audio);
                if (!result.IsResultSuccess)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        return result;
                    }
                    SetErrorCode(ObjectType.Audio, audio.ID, result.Code);
                }
            }
            streamInfo = streamInfos[2];
            for (i = 0; i < streamInfo.Count; ++i)
            {
                ClipStreamInfo stream = (ClipStreamInfo)streamInfo[i];
                GraphBaseAsset graph = (GraphBaseAsset)stream.StreamAsset;
                if (graph.LanguageCode == null || graph.LanguageCode.Length == 0)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.VRFY_LanguageCodeIsNotSet;
                        return result;
                    }
                    SetErrorCode(ObjectType.PG, graph.ID, AuthAppResultCode.VRFY_LanguageCodeIsNotSet);
                }
                // Without a reference video the size check is skipped, and the graphics stream is
                // checked only for its language code and ISRC data.
                if (mainVideoAsseet != null)
                {
                    // A PG stream passes outright when its width, height and frame rate all equal
                    // the reference video's.
                    if (mainVideoAsseet.HorizontalSize != graph.VideoWidth || mainVideoAsseet.VerticalSize != graph.VideoHeight || mainVideoAsseet.FrameRateCode != graph.FrameRate)
                    {
                        // The single tolerated mismatch is a 1440-wide reference under a 1920-wide
                        // graphics plane with the same height and frame rate; for example,
                        // 1440x1080 video with a 1920x1080 PG at the same rate passes, while a
                        // 1280x720 PG under 1920x1080 video is reported.
                        if (mainVideoAsseet.HorizontalSize != 1440 || graph.VideoWidth != 1920 || mainVideoAsseet.VerticalSize != graph.VideoHeight || mainVideoAsseet.FrameRateCode != graph.FrameRate)
                        {
                            if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                            {
                                result.Code = AuthAppResultCode.VRFY_VideoParamIsDifferentInPlayItem;
                                return result;
                            }
                            SetErrorCode(ObjectType.PG, graph.ID, AuthAppResultCode.VRFY_VideoParamIsDifferentInPlayItem);
                        }
                    }
                }
                result = CheckISRCAttribute(graph);
                if (!result.IsResultSuccess)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        return result;
                    }
                    SetErrorCode(ObjectType.PG, graph.ID, result.Code);
                }
            }
            // IG streams get the same language, resolution and ISRC checks as PG streams, with
            // failures reported under the IG object type.
            streamInfo = streamInfos[3];
            for (i = 0; i < streamInfo.Count; ++i)
            {
                ClipStreamInfo stream = (ClipStreamInfo)streamInfo[i];
                GraphBaseAsset graph = (GraphBaseAsset)stream.StreamAsset;
                if (graph.LanguageCode == null || graph.LanguageCode.Length == 0)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.VRFY_LanguageCodeIsNotSet;
                        return result;
                    }
                    SetErrorCode(ObjectType.IG, graph.ID, AuthAppResultCode.VRFY_LanguageCodeIsNotSet);
                }
                if (mainVideoAsseet != null)
                {
                    if (mainVideoAsseet.HorizontalSize != graph.VideoWidth || mainVideoAsseet.VerticalSize != graph.VideoHeight || mainVideoAsseet.FrameRateCode != graph.FrameRate)
                    {
                        if (mainVideoAsseet.HorizontalSize != 1440 || graph.VideoWidth != 1920 || mainVideoAsseet.VerticalSize != graph.VideoHeight || mainVideoAsseet.FrameRateCode != graph.FrameRate)
                        {
                            if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                            {
                                result.Code = AuthAppResultCode.VRFY_VideoParamIsDifferentInPlayItem;
                                return result;
                            }
                            SetErrorCode(ObjectType.IG, graph.ID, AuthAppResultCode.VRFY_VideoParamIsDifferentInPlayItem);
                        }
                    }
                }
                result = CheckISRCAttribute(graph);
                if (!result.IsResultSuccess)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        return result;
                    }
                    SetErrorCode(ObjectType.IG, graph.ID, result.Code);
                }
            }
            // Text subtitle assets carry their own width, height and frame rate, and get the same
            // 1440-to-1920 tolerance as the graphics streams.
            streamInfo = streamInfos[4];
            for (i = 0; i < streamInfo.Count; ++i)
            {
                ClipStreamInfo stream = (ClipStreamInfo)streamInfo[i];
                TextSTAsset asset = (TextSTAsset)stream.StreamAsset;
                if (asset.LanguageCode == null || asset.LanguageCode.Length == 0)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.VRFY_LanguageCodeIsNotSet;
                        return result;
                    }
                    SetErrorCode(ObjectType.TextST, asset.ID, AuthAppResultCode.VRFY_LanguageCodeIsNotSet);
                }
                if (mainVideoAsseet != null)
                {
                    if (mainVideoAsseet.HorizontalSize != asset.VideoWidth || mainVideoAsseet.VerticalSize != asset.VideoHeight || mainVideoAsseet.FrameRateCode != asset.FrameRate)
                    {
                        if (mainVideoAsseet.HorizontalSize != 1440 || asset.VideoWidth != 1920 || mainVideoAsseet.VerticalSize != asset.VideoHeight || mainVideoAsseet.FrameRateCode != asset.FrameRate)
                        {
                            if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                            {
                                result.Code = AuthAppResultCode.VRFY_VideoParamIsDifferentInPlayItem;
                                return result;
                            }
                            SetErrorCode(ObjectType.TextST, asset.ID, AuthAppResultCode.VRFY_VideoParamIsDifferentInPlayItem);
                        }
                    }
                }
                result = CheckISRCAttribute(asset);
                if (!result.IsResultSuccess)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        return result;
                    }
                    SetErrorCode(ObjectType.TextST, asset.ID, result.Code);
                }
            }
            // This second audio list gets the same language and ISRC checks as slot 1, with no
            // size comparison.
            streamInfo = streamInfos[5];
            for (i = 0; i < streamInfo.Count; ++i)
            {
                ClipStreamInfo stream = (ClipStreamInfo)streamInfo[i];
                AudioAsset audio = (AudioAsset)stream.StreamAsset;
                if (audio.LanguageCode == null || audio.LanguageCode.Length == 0)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.VRFY_LanguageCodeIsNotSet;
                        return result;
                    }
                    SetErrorCode(ObjectType.Audio, audio.ID, AuthAppResultCode.VRFY_LanguageCodeIsNotSet);
                }
                result = CheckISRCAttribute(audio);
                if (!result.IsResultSuccess)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        return result;
                    }
                    SetErrorCode(ObjectType.Audio, audio.ID, result.Code);
                }

            }
            // Video in slot 6 gets the closed caption and ISRC checks but is not compared with the
            // reference video.
            streamInfo = streamInfos[6];
            for (i = 0; i < streamInfo.Count; ++i)
            {
                ClipStreamInfo stream = (ClipStreamInfo)streamInfo[i];
                VideoAsset subVideo = (VideoAsset)stream.StreamAsset;
                if (subVideo.ClosedCaptionInsertFlag)
                {
                    if (subVideo.ClosedCaptionInfo.Lauguage == null || subVideo.ClosedCaptionInfo.Lauguage.Length != 3)
                    {
                        if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                        {
                            result.Code = AuthAppResultCode.VRFY_ClosedCaptionLanguageCodeIsInvalid;
                            return result;
                        }
                        SetErrorCode(ObjectType.Video, subVideo.ID, AuthAppResultCode.VRFY_ClosedCaptionLanguageCodeIsInvalid);
                    }
                }
                result = CheckISRCAttribute(subVideo);
                if (!result.IsResultSuccess)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        return result;
                    }
                    SetErrorCode(ObjectType.Video, subVideo.ID, result.Code);
                }
            }
            // In record mode this is the last ISRC result or the initial Success, not a summary of
            // everything recorded.
            return result;
        }

        /// <summary>
        /// Treats two video assets as matching when width, height, aspect ratio code and frame rate
        /// code are equal, and for MPEG-2 also the progressive sequence flag; the first difference
        /// found returns false. Both arguments must be non-null.
        /// </summary>
        private bool IsSameVideo(VideoAsset mainVideo, VideoAsset angle)
        {
            if (mainVideo.HorizontalSize != angle.HorizontalSize || mainVideo.VerticalSize != angle.VerticalSize)
            {
                return false;
            }
            if (mainVideo.AspectRatioCode != angle.AspectRatioCode)
            {
                return false;
            }
            if (mainVideo.FrameRateCode != angle.FrameRateCode)
            {
                return false;
            }
            // Only the main video's coding type is checked before both assets are cast to
            // VideoMPEG2.
            if (mainVideo.CodingType == CodingType.Video_MPEG2)
            {
                if (((VideoMPEG2)mainVideo).ProgressiveSequence != ((VideoMPEG2)angle).ProgressiveSequence)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks every playlist mark: the play item it refers to must exist, and the mark time
        /// must lie within that item's IN and OUT times, both ends included.
        /// </summary>
        private AuthAppResult CheckPLMark(PlayList playList)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            for (int i = 0; i < playList.Number_of_PlayList_marks; ++i)
            {
                PlayList.PlayListMarkData mark = playList.GetPlayListMarkDataByIdx(i);
                // The mark's play item reference is used directly as an index into the playlist's
                // play items.
                PlayItem playItem = playList.GetPlayItemByIdx(mark.Ref_to_PlayItem_id);
                if (playItem == null)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.VRFY_PlayItemIsNotFound;
                        return result;
                    }
                    // A missing play item is reported against playlist ID 0, not against the mark,
                    // and the time check is skipped because there is no range to test.
                    SetErrorCode(ObjectType.PlayList, 0, AuthAppResultCode.VRFY_PlayItemIsNotFound);
                    continue;
                }
                // With IN_time 1000 and OUT_time 5000, marks at 1000 and 5000 pass, while 999 or
                // 5001 are reported against the mark's ID.
                if (playItem.IN_time > mark.Mark_time_stamp || playItem.OUT_time < mark.Mark_time_stamp)
                {
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        result.Code = AuthAppResultCode.VRFY_PlMark_InvalidMarkTime;
                        return result;
                    }
                    SetErrorCode(ObjectType.PlayListMarkData, mark.ID, AuthAppResultCode.VRFY_PlMark_InvalidMarkTime);
                }
            }
            return result;
        }

        /// <summary>
        /// Rules for movie clips: the clip must have video, there are per-kind stream count limits,
        /// there is a recording rate ceiling, and every IG display set must be multiplexed.
        /// </summary>
        private AuthAppResult VerifyMovieApplication(ClipInfo clipInfo)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            // A clip with no video is reported first, but in record mode the count, rate and IG
            // checks still run.
            if (!clipInfo.HasVideoStream)
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result.Code = AuthAppResultCode.VRFY_MainVideoIsNotFound;
                    return result;
                }
                SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_MainVideoIsNotFound);
            }
            int videoStreamNum = clipInfo.VideoStreamNum;
            int secondaryVideoStreamNum = clipInfo.SecondaryVideoStreamNum;
            int primaryAudioStreamNum = clipInfo.PrimaryAudioStreamNum;
            int secondaryAudioStreamNum = clipInfo.SecondaryAudioStreamNum;
            int pgStreamNum = clipInfo.PGStreamNum;
            int igStreamNum = clipInfo.IGStreamNum;

            // Allows at most one video stream and at most 32 of each other counted kind; any one
            // breach gives a single TooManyESFiles for the clip. Text subtitle streams are not
            // counted here.
            if (videoStreamNum > 1 ||
               secondaryVideoStreamNum > 32 ||
               primaryAudioStreamNum > 32 ||
               secondaryAudioStreamNum > 32 ||
               pgStreamNum > 32 ||
               igStreamNum > 32)
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result.Code = AuthAppResultCode.VRFY_TooManyESFiles;
                    return result;
                }
                SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_TooManyESFiles);
            }

            // The rate ceiling comes from StreamLimitInfo and depends on both the clip's
            // application type and m_layoutDiscType.
            if (clipInfo.TSRecordingRate > StreamLimitInfo.GetMaxValTSRecordingRate(clipInfo.ApplicationType, m_layoutDiscType))
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result.Code = AuthAppResultCode.VRFY_TooHighTSRecordingRate;
                    return result;
                }
                SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_TooHighTSRecordingRate);
            }
            // Every display set in every epoch of every IG stream is examined, so one clip can
            // report many display sets in record mode.
            ArrayList igList = clipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.IG);
            foreach (ClipStreamInfo stream in igList)
            {
                IGAsset ig = (IGAsset)stream.StreamAsset;
                ArrayList epochList = ig.Epochs;
                foreach (IGEpoch epoch in epochList)
                {
                    ArrayList displaySetList = epoch.DisplaySets;
                    foreach (IGDisplaySet ds in displaySetList)
                    {
                        // In this application type an interactive graphics display set must be
                        // multiplexed. Each offending display set is reported by its own ID.
                        if (StreamModelType.NonMultiplexed == ds.StreamModel)
                        {
                            if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                            {
                                result.Code = AuthAppResultCode.VRFY_IGIsNonMultiplexed;
                                return result;
                            }
                            SetErrorCode(ObjectType.IGDisplaySet, ds.ID, AuthAppResultCode.VRFY_IGIsNonMultiplexed);
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Applies to time-based slideshow clips: the same video requirement, stream count limits
        /// and recording rate ceiling as movie clips, but here IG display sets must not be
        /// multiplexed.
        /// </summary>
        private AuthAppResult VerifyTimebaseSlideshow(ClipInfo clipInfo)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            if (!clipInfo.HasVideoStream)
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result.Code = AuthAppResultCode.VRFY_MainVideoIsNotFound;
                    return result;
                }
                SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_MainVideoIsNotFound);
            }
            int videoStreamNum = clipInfo.VideoStreamNum;
            int secondaryVideoStreamNum = clipInfo.SecondaryVideoStreamNum;
            int primaryAudioStreamNum = clipInfo.PrimaryAudioStreamNum;
            int secondaryAudioStreamNum = clipInfo.SecondaryAudioStreamNum;
            int pgStreamNum = clipInfo.PGStreamNum;
            int igStreamNum = clipInfo.IGStreamNum;


            // Limits match VerifyMovieApplication: one video stream and up to 32 of each other
            // counted kind.
            if (videoStreamNum > 1 ||
               secondaryVideoStreamNum > 32 ||
               primaryAudioStreamNum > 32 ||
               secondaryAudioStreamNum > 32 ||
               pgStreamNum > 32 ||
               igStreamNum > 32)
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result.Code = AuthAppResultCode.VRFY_TooManyESFiles;
                    return result;
                }
                SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_TooManyESFiles);
            }
            if (clipInfo.TSRecordingRate > StreamLimitInfo.GetMaxValTSRecordingRate(clipInfo.ApplicationType, m_layoutDiscType))
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result.Code = AuthAppResultCode.VRFY_TooHighTSRecordingRate;
                    return result;
                }
                SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_TooHighTSRecordingRate);
            }
            ArrayList igList = clipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.IG);
            foreach (ClipStreamInfo stream in igList)
            {
                IGAsset ig = (IGAsset)stream.StreamAsset;
                ArrayList epochList = ig.Epochs;
                foreach (IGEpoch epoch in epochList)
                {
                    ArrayList displaySetList = epoch.DisplaySets;
                    foreach (IGDisplaySet ds in displaySetList)
                    {
                        // The opposite of the movie rule: a multiplexed display set is the one
                        // reported, by its own ID.
                        if (StreamModelType.Multiplexed == ds.StreamModel)
                        {
                            if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                            {
                                result.Code = AuthAppResultCode.VRFY_IGIsMultiplexed;
                                return result;
                            }
                            SetErrorCode(ObjectType.IGDisplaySet, ds.ID, AuthAppResultCode.VRFY_IGIsMultiplexed);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Applies to browsable slideshow clips: video is required, and the clip may carry no
        /// secondary video and no audio of either kind. There is no recording rate check, and IG
        /// display sets must not be multiplexed.
        /// </summary>
        private AuthAppResult VerifyBrowsableSlideshow(ClipInfo clipInfo)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            if (!clipInfo.HasVideoStream)
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result.Code = AuthAppResultCode.VRFY_MainVideoIsNotFound;
                    return result;
                }
                SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_MainVideoIsNotFound);
            }
            int videoStreamNum = clipInfo.VideoStreamNum;
            int secondaryVideoStreamNum = clipInfo.SecondaryVideoStreamNum;
            int primaryAudioStreamNum = clipInfo.PrimaryAudioStreamNum;
            int secondaryAudioStreamNum = clipInfo.SecondaryAudioStreamNum;
            int pgStreamNum = clipInfo.PGStreamNum;
            int igStreamNum = clipInfo.IGStreamNum;

            // Any secondary video, primary audio or secondary audio stream fails here; only PG and
            // IG may go up to 32. A clip with one audio stream gets TooManyESFiles.
            if (videoStreamNum > 1 ||
               secondaryVideoStreamNum > 0 ||
               primaryAudioStreamNum > 0 ||
               secondaryAudioStreamNum > 0 ||
               pgStreamNum > 32 ||
               igStreamNum > 32)
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result.Code = AuthAppResultCode.VRFY_TooManyESFiles;
                    return result;
                }
                SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_TooManyESFiles);
            }
            // IG display sets follow the same rule as in time-based slideshows: a multiplexed one
            // is reported.
            ArrayList igList = clipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.IG);
            foreach (ClipStreamInfo stream in igList)
            {
                IGAsset ig = (IGAsset)stream.StreamAsset;
                ArrayList epochList = ig.Epochs;
                foreach (IGEpoch epoch in epochList)
                {
                    ArrayList displaySetList = epoch.DisplaySets;
                    foreach (IGDisplaySet ds in displaySetList)
                    {
                        if (StreamModelType.Multiplexed == ds.StreamModel)
                        {
                            if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                            {
                                result.Code = AuthAppResultCode.VRFY_IGIsMultiplexed;
                                return result;
                            }
                            SetErrorCode(ObjectType.IGDisplaySet, ds.ID, AuthAppResultCode.VRFY_IGIsMultiplexed);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Applies to the audio clips that go with a browsable slideshow: exactly one primary audio
        /// stream, with no secondary audio, IG or text subtitle streams. Video, PG and the
        /// recording rate are not checked.
        /// </summary>
        private AuthAppResult VerifyMusicForBrowsableSlideShow(ClipInfo clipInfo)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            // With no primary audio the clip is reported as missing its stream; the count check
            // below then passes, because zero is not more than one.
            if (clipInfo.PrimaryAudioStreamNum == 0)
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result.Code = AuthAppResultCode.VRFY_ESIsNotFound;
                    return result;
                }
                SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_ESIsNotFound);
            }
            // These locals take the primary audio, secondary audio, IG and text subtitle counts in
            // that order; the names are reused from the other methods and do not describe what
            // they hold.
            int videoStreamNum = clipInfo.PrimaryAudioStreamNum;
            int secondaryVideoStreamNum = clipInfo.SecondaryAudioStreamNum;
            int primaryAudioStreamNum = clipInfo.IGStreamNum;
            int secondaryAudioStreamNum = clipInfo.TextSTStreamNum;

            // Reports when there is more than one primary audio stream, or any secondary audio, IG
            // or text subtitle stream.
            if (videoStreamNum > 1 ||
               secondaryVideoStreamNum > 0 ||
               primaryAudioStreamNum > 0 ||
               secondaryAudioStreamNum > 0)
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result.Code = AuthAppResultCode.VRFY_TooManyESFiles;
                    return result;
                }
                SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_TooManyESFiles);
            }

            return result;
        }

        /// <summary>
        /// Applies to popup menu clips: at least one IG stream is required, and the clip may have
        /// at most one IG stream and no audio or text subtitles. The recording rate ceiling is
        /// checked, and IG display sets must be multiplexed as in movie clips.
        /// </summary>
        private AuthAppResult VerifyPopupMenu(ClipInfo clipInfo)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            // A clip with no IG is reported as missing its stream; in record mode the remaining
            // checks still run over an empty IG list.
            if (clipInfo.IGStreamNum == 0)
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result.Code = AuthAppResultCode.VRFY_ESIsNotFound;
                    return result;
                }
                SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_ESIsNotFound);
            }
            int primaryAudioStreamNum = clipInfo.PrimaryAudioStreamNum;
            int secondaryAudioStreamNum = clipInfo.SecondaryAudioStreamNum;
            int igStreamNum = clipInfo.IGStreamNum;
            int textSTStreamNum = clipInfo.TextSTStreamNum;

            // Video and PG counts are not limited here; two IG streams, or a single audio or text
            // subtitle stream, give TooManyESFiles.
            if (primaryAudioStreamNum > 0 ||
               secondaryAudioStreamNum > 0 ||
               igStreamNum > 1 ||
               textSTStreamNum > 0)
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result.Code = AuthAppResultCode.VRFY_TooManyESFiles;
                    return result;
                }
                SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_TooManyESFiles);
            }

            // The ceiling is looked up by the clip's own application type, so it can differ from
            // the movie clip limit for the same disc type.
            if (clipInfo.TSRecordingRate > StreamLimitInfo.GetMaxValTSRecordingRate(clipInfo.ApplicationType, m_layoutDiscType))
            {
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    result.Code = AuthAppResultCode.VRFY_TooHighTSRecordingRate;
                    return result;
                }
                SetErrorCode(ObjectType.ClipInfo, clipInfo.ID, AuthAppResultCode.VRFY_TooHighTSRecordingRate);
            }

            ArrayList igList = clipInfo.GetClipStreamInfoArrayByStreamType(ClipStreamType.IG);
            foreach (ClipStreamInfo stream in igList)
            {
                IGAsset ig = (IGAsset)stream.StreamAsset;
                ArrayList epochList = ig.Epochs;
                foreach (IGEpoch epoch in epochList)
                {
                    ArrayList displaySetList = epoch.DisplaySets;
                    foreach (IGDisplaySet ds in displaySetList)
                    {
                        // A non-multiplexed display set is the one reported, the same rule as in
                        // VerifyMovieApplication.
                        if (StreamModelType.NonMultiplexed == ds.StreamModel)
                        {
                            if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                            {
                                result.Code = AuthAppResultCode.VRFY_IGIsNonMultiplexed;
                                return result;
                            }
                            SetErrorCode(ObjectType.IGDisplaySet, ds.ID, AuthAppResultCode.VRFY_IGIsNonMultiplexed);
                        }
                    }
                }
            }
            // In record mode this is still Success even when errors were recorded, because
            // result.Code is set only on the Interrupt path.
            return result;
        }

		#endregion
    }
}
