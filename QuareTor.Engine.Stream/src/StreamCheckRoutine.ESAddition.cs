/*
 * Checks whether an elementary-stream asset may be added to a clip, to a PlayItem or angle of a
 * PlayList, or to a SubPlayItem of a SubPath, and whether stream-count limits are already reached.
 * Each check returns a bool, and most rejections also write an error to the Result log window
 * before returning false. The video and audio checks find one reference asset already in use
 * elsewhere in the same PlayList or SubPath. They compare the new asset with it, first by coding
 * type and then, for video, with per-codec helpers. The limit checks read the current counts from
 * the PlayItem or clip and compare them with the maxima in StreamLimitInfo.
 */
using System;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Engine.Stream;
using QuareTor.Client.ProjectManager;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream
{
    public partial class StreamCheckRoutine
    {
        #region ESの映像素材が、クリップに追加可能かを判定する関数

        /// <summary>
        /// Runs four checks in a fixed order and stops at the first failure, logging its message:
        /// the video format is known, the frame-rate code is known, that code converts to a
        /// timecode frame mode, and the asset is not secondary-only unless it is being added as
        /// secondary video. When all four pass, the result is true.
        /// </summary>
        private static bool IsAllowedVideoESToAddToClip(VideoAsset videoAsset, bool isSecVideo)
        {
            if (videoAsset.VideoFormat == VideoFormatCode.Format_Unknown)
            {
                LogCtrl.OutPut(LogWindowType.Result
                    , LogType.Error, ErrMsg.ErrStr_CannotAddEsToClip_VideoFormatIsInvalid);
                return false;
            }

            if (videoAsset.FrameRateCode == VideoFrameRate.Rate_Unknown)
            {
                LogCtrl.OutPut(LogWindowType.Result
                    , LogType.Error, ErrMsg.ErrStr_CannotAddEsToClip_FrameRateIsInvalid);
                return false;
            }

            // A frame-rate code that is not Rate_Unknown can still convert to TC_Rate_Unknown, so
            // the converted value is checked separately. Both cases log the same
            // invalid-frame-rate message.
            TCFrameMode frameRete
                            = StreamCommon.ConvFrameRate(videoAsset.FrameRateCode);
            if (frameRete == TCFrameMode.TC_Rate_Unknown)
            {
                LogCtrl.OutPut(LogWindowType.Result
                    , LogType.Error, ErrMsg.ErrStr_CannotAddEsToClip_FrameRateIsInvalid);
                return false;
            }

            // An asset that IsVideoForSecondaryVideo flags is rejected only when isSecVideo is
            // false. Added as secondary video, the same asset passes this check.
            if (!isSecVideo && IsVideoForSecondaryVideo(videoAsset))
            {
                LogCtrl.OutPut(LogWindowType.Result
                    , LogType.Error, ErrMsg.ErrStr_CannotAddVideoEsToClip_VideoIsOnlyForSecondary);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Accepts the coding type when ClipInfo.GetStreamType maps it, together with the
        /// primary/secondary flag, to a known ClipStreamType. Unlike the other video checks, it
        /// logs nothing, so the caller has to report a false result itself.
        /// </summary>
        public static bool IsAllowedCordingTypeToAddToClip(CodingType coding_type, bool isSecVideo)
        {
            if (ClipInfo.GetStreamType(coding_type, isSecVideo) == ClipStreamType.Unknown)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region ESの音声素材が、クリップに追加可能かを判定する関数

        private static bool IsAllowedAudioESToAddToClip(AudioAsset audioAsset)
        {
            return true;
        }

        #endregion

        #region ESのPG素材が、クリップに追加可能かを判定する関数

        private static bool IsAllowedPGESToAddToClip(PGAsset pgAsset)
        {
            return true;
        }

        #endregion

        #region ESのIG素材が、クリップに追加可能かを判定する関数

        private static bool IsAllowedIGESToAddToClip(IGAsset igAsset)
        {
            return true;
        }

        #endregion

        #region ESのテキスト字幕素材が、クリップに追加可能かを判定する関数

        private static bool IsAllowedTextSTESToAddToClip(TextSTAsset textSTAsset)
        {
            return true;
        }

        #endregion

        #region クリップ内の指定PlayItemに映像ESが設定可能かを判定する関数

        /// <summary>
        /// Validates a main-video asset against its target PlayItem in two stages. First it must
        /// match the video of another PlayItem in the same PlayList. Then it is checked against the
        /// PlayItem's angle 1 video: through the angle list when refAngleIdx is 0, or through the
        /// PlayItem's own clip otherwise. In both cases, a seamless angle change adds a further
        /// check. Each failure logs its own message and returns at once.
        /// </summary>
        private static bool IsAllowedToAddVideoESForRefPlayItem(ClipInfo clipInfo,
                        PlayList refPlayList, PlayItem refPlayItem, int refAngleIdx,
                        VideoAsset videoAsset, ProjectMng pmg)
        {
            // Every failing branch returns immediately, so reaching the final return with this
            // still true means every check that applied has passed.
            bool returnVal = true;

            // 本映像に対する判定ロジック
            int index = refPlayList.GetPlayItemIndex(refPlayItem.ID);

            // Case1: PlayList内の任意のPlayItemに映像素材追加する場合
            if (refPlayList.Number_of_PlayItems != 0)
            {
                // PlayList内の他のPlayItemと映像素材の解像度や符号化などの属性が一致するか
                returnVal = IsSameVideoStreamInOtherPlayItem(refPlayList, index,
                                                        videoAsset, pmg);
                // IsSameVideoStreamInOtherPlayItem may already have logged a more specific
                // message, such as a coding-type mismatch. In that case this adds a second,
                // general mismatch entry.
                if (!returnVal)
                {
                    LogCtrl.OutPut(LogWindowType.Result
                        , LogType.Error, ErrMsg.ErrStr_VideoMismatchBetweenPlayItems);
                    return false;
                }
            }

            // Case2: PlayItemをシームレスマルチアングルに設定する場合
            if (refAngleIdx == 0)
            {
                // アングル1(元の)映像素材を探す
                if (refPlayItem.Number_of_angles != 0)
                {
                    // The reference is the first angle, in index order, whose ClipInfo exists and
                    // has a video stream. Null angles, missing clip infos and angles without video
                    // are skipped. If none qualifies, no angle comparison is made and this branch
                    // passes.
                    VideoAsset origVideoAsset = null;
                    for (int i = 0; i < refPlayItem.Number_of_angles; i++)
                    {
                        PlayItem.Angle angle = refPlayItem.GetAngle(i);
                        if (angle == null)
                        {
                            continue;
                        }
                        ClipInfo angleClipInfo
                                    = (ClipInfo)pmg.GetClipInfo(angle.ClipInfoID);
                        if (angleClipInfo == null)
                        {
                            continue;
                        }
                        if (angleClipInfo.HasVideoStream != true)
                        {
                            continue;
                        }
                        origVideoAsset
                            = (VideoAsset)(angleClipInfo.VideoStream.StreamAsset);
                        break;
                    }
                    if (origVideoAsset != null)
                    {
                        // PlayItemのアングル1のと映像素材のフォーマットなどが
                        // 一致しているかチェックする
                        AuthAppResult throwExp
                                            = IsSameVideoStream(videoAsset, origVideoAsset);
                        // Any result code other than Success from IsSameVideoStream counts as a
                        // mismatch between angles.
                        if (throwExp.Code != AuthAppResultCode.Success)
                        {
                            LogCtrl.OutPut(LogWindowType.Result
                                , LogType.Error, ErrMsg.ErrStr_VideoMismatchBetweenAngles);
                            return false;
                        }

                        // マルチアングルがシームレス切り替えなら,
                        // 本映像の検査追加(フレームレート,ビデオフォーマット)
                        if (refPlayItem.Is_seamless_angle_change)
                        {
                            // Here the new asset is passed first and the angle-1 asset second. The
                            // non-zero-angle branch below passes them in the opposite order.
                            returnVal = ChkPlayItemIsSeamlessAngleChangeEX(videoAsset,
                                                    origVideoAsset, pmg);
                            if (!returnVal)
                            {
                                LogCtrl.OutPut(LogWindowType.Result
                                    , LogType.Error, ErrMsg.ErrStr_VideoMismatchBetweenAngles);
                                return returnVal;
                            }
                        }
                    }
                }
            }
            else
            {
                // PlayItemのクリップがムービーであるかチェックする
                if (clipInfo.ApplicationType != ClipInfo.ApplicationTypes.MovieApplication &&
                    clipInfo.ApplicationType != ClipInfo.ApplicationTypes.TimebaseSlideshow)
                {
                    // For a non-zero angle index, the clip receiving the video must be a movie or
                    // time-based slideshow application. Any other application type is rejected
                    // before any video comparison.
                    LogCtrl.OutPut(LogWindowType.Result
                        , LogType.Error, ErrMsg.ErrStr_CannotSetPlayItemMultiAngle_AppTypeIsNotMovie);
                    return false;
                }

                // PlayItemのアングル1のクリップインフォを取得
                if (refPlayItem.HasClip != true)
                {
                    // A PlayItem with no clip has no angle-1 video to compare against, so the new
                    // angle is rejected.
                    LogCtrl.OutPut(LogWindowType.Result
                        , LogType.Error, ErrMsg.ErrStr_NoClipInPlayItem);
                    return false;
                }
                ClipInfo relativeClipInfo
                            = (ClipInfo)pmg.GetClipInfo(refPlayItem.ClipInfoID);
                if (relativeClipInfo == null)
                {
                    // The PlayItem claims a clip, but the project manager cannot resolve its ID.
                    // This is reported as an application error rather than a user error.
                    LogCtrl.OutPut(LogWindowType.Result
                        , LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return false;
                }
                // If the angle-1 clip has no video stream, nothing is compared and the method
                // falls through to return true.
                if (relativeClipInfo.HasVideoStream == true)
                {
                    VideoAsset origVideoAsset
                                = (VideoAsset)(relativeClipInfo.VideoStream.StreamAsset);
                    if (origVideoAsset != null)
                    {
                        // PlayItemのアングル1のと新たに指定されたストリームの
                        // フォーマットなどが一致しているかチェックする
                        AuthAppResult throwExp
                                            = IsSameVideoStream(videoAsset, origVideoAsset);
                        if (throwExp.Code != AuthAppResultCode.Success)
                        {
                            LogCtrl.OutPut(LogWindowType.Result
                                , LogType.Error, ErrMsg.ErrStr_VideoMismatchBetweenAngles);
                            return false;
                        }

                        // マルチアングルがシームレス切り替えなら,
                        // 本映像の検査追加(フレームレート,ビデオフォーマット)
                        if (refPlayItem.Is_seamless_angle_change)
                        {
                            // The argument order is reversed compared with the zero-angle branch:
                            // the angle-1 asset comes first and the new asset second.
                            returnVal = ChkPlayItemIsSeamlessAngleChangeEX(origVideoAsset,
                                                        videoAsset, pmg);
                            if (!returnVal)
                            {
                                LogCtrl.OutPut(LogWindowType.Result
                                    , LogType.Error, ErrMsg.ErrStr_VideoMismatchBetweenAngles);
                                return returnVal;
                            }
                        }
                    }
                }
            }

            return returnVal;
        }

        #endregion

        #region クリップ内の指定PlayItemに音声ESが設定可能かを判定する関数

        private static bool IsAllowedToAddAudioESForRefPlayItem(ClipInfo clipInfo,
                PlayList refPlayList, PlayItem refPlayItem, int refAngleIdx,
                AudioAsset audioAsset, ProjectMng pmg)
        {
            return true;
        }

        #endregion

        #region クリップ内の指定PlayItemにIGESが設定可能かを判定する関数

        private static bool IsAllowedToAddIGESForRefPlayItem(ClipInfo clipInfo,
                PlayList refPlayList, PlayItem refPlayItem, int refAngleIdx,
                IGAsset igAsset, ProjectMng pmg)
        {
            // The IG asset is rejected as soon as any SubPath of the PlayList has the IGMenu type.
            // The error names the PlayList by ID and name, and a PlayList with no SubPaths always
            // passes.
            bool returnVal = true;

            // 当PlayList内にIGメニューがあるかを判定する
            for (int i = 0; i < refPlayList.Number_of_SubPaths; i++)
            {
                SubPath subPath = refPlayList.GetSubPathByIdx(i);
                if (subPath.SubPathType == SubPathType.IGMenu)
                {
                    LogCtrl.OutPut(LogWindowType.Result
                        , LogType.Error, ErrMsg.ErrStr_CannotAddIGEsToClip_PlayListHasSubPathIGMenu,
                        refPlayList.ID,
                        refPlayList.Name);
                    return false;
                }
            }

            return returnVal;
        }

        #endregion

        #region クリップ内の指定SubPlayItemにIGESが設定可能かを判定する関数

        /// <summary>
        /// Only an out-of-mux PiP SubPath type, as tested below, causes the other SubPaths of the
        /// PlayList to be searched for an IGMenu. For any other refSubPath type, the test inside
        /// the loop never matches, and the method returns true.
        /// </summary>
        private static bool IsAllowedToAddIGESForRefSubPlayItem(
                                 PlayList refPlayList, SubPath refSubPath)
        {
            // 当PlayList内にIGメニューがあるかを判定する
            for (int i = 0; i < refPlayList.Number_of_SubPaths; i++)
            {
                SubPath subPath = refPlayList.GetSubPathByIdx(i);

                // 追加するのがIGメニューなら
                // Presentation GraphicsかText subtitle を切っているかを
                // チェックする必要がある
                if (refSubPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES ||
                    refSubPath.SubPathType == SubPathType.OutOfMux_ASync_PiP ||
                    refSubPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES)
                {
                    // The first IGMenu SubPath found rejects the request, and the error message
                    // carries the PlayList's ID and name.
                    if (subPath.SubPathType == SubPathType.IGMenu)
                    {
                        LogCtrl.OutPut(LogWindowType.Result
                            , LogType.Error, ErrMsg.ErrStr_CannotAddIGEsToClip_PlayListHasSubPathIGMenu,
                            refPlayList.ID,
                            refPlayList.Name);
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion

        #region クリップ内の指定SubPlayItemに主音声ESが設定可能かを判定する関数

        /// <summary>
        /// For the out-of-mux synchronous PiP SubPath type, the primary audio must have the same
        /// coding type as the primary audio at the same clip stream index in another SubPlayItem of
        /// the SubPath. For any other SubPath type, it is accepted without comparison.
        /// </summary>
        private static bool IsAllowedToAddPrimaryAudioESForRefSubPlayItem(
                                 SubPath refSubPath, SubPlayItem refSubPlayItem,
                                 AudioAsset audioAsset, int clipStreamIdx, ProjectMng pmg)
        {
            bool returnVal = true;

            if (refSubPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES ||
                refSubPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES)
            {
                // The SubPlayItem's position within its SubPath is passed on, so the comparison
                // skips the SubPlayItem being edited and looks only at its siblings.
                int index = refSubPath.GetSubPlayItemIdxByID(refSubPlayItem.ID);
                returnVal = IsSameAudioStreamInOtherSubPlayItem(refSubPath, index,
                                        audioAsset, ClipStreamType.PrimaryAudio, clipStreamIdx, pmg);
                if (!returnVal)
                {
                    // The helper logs its own message for a coding-type mismatch, so this general
                    // primary-audio message may follow it as a second entry.
                    LogCtrl.OutPut(LogWindowType.Result
                            , LogType.Error, ErrMsg.ErrStr_PrimaryAudioMismatch);
                    return returnVal;
                }
            }

            return returnVal;
        }

        #endregion

        #region クリップ内の指定SubPlayItemに副音声ESが設定可能かを判定する関数

        /// <summary>
        /// Works like the primary-audio check, but compares secondary audio streams at the given
        /// clip stream index. Other SubPath types skip the comparison.
        /// </summary>
        private static bool IsAllowedToAddSecondaryAudioESForRefSubPlayItem(
                    SubPath refSubPath, SubPlayItem refSubPlayItem,
                    AudioAsset audioAsset, int clipStreamIdx, ProjectMng pmg)
        {
            bool returnVal = true;

            if (refSubPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES ||
                refSubPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES)
            {
                int index = refSubPath.GetSubPlayItemIdxByID(refSubPlayItem.ID);
                returnVal = IsSameAudioStreamInOtherSubPlayItem(refSubPath, index,
                            audioAsset, ClipStreamType.SecondaryAudio, clipStreamIdx, pmg);
                if (!returnVal)
                {
                    LogCtrl.OutPut(LogWindowType.Result
                            , LogType.Error, ErrMsg.ErrStr_SecondaryAudioMismatch);
                    return returnVal;
                }
            }

            return returnVal;
        }

        #endregion

        #region クリップ内の指定SubPlayItemに副映像ESが設定可能かを判定する関数

        /// <summary>
        /// Compares the new secondary video with the secondary video at the same clip stream index
        /// in another SubPlayItem of the SubPath. This applies only to the out-of-mux synchronous
        /// PiP SubPath type; all other types pass.
        /// </summary>
        private static bool IsAllowedToAddSecondaryVideoESForRefSubPlayItem(
                    SubPath refSubPath, SubPlayItem refSubPlayItem,
                   VideoAsset videoAsset, int clipStreamIdx, ProjectMng pmg)
        {
            bool returnVal = true;

            if (refSubPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES ||
                refSubPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES )
            {
                int index = refSubPath.GetSubPlayItemIdxByID(refSubPlayItem.ID);
                returnVal = IsSameVideoStreamInOtherSubPlayItem(refSubPath, index,
                                        videoAsset, clipStreamIdx, pmg);
                if (!returnVal)
                {
                    LogCtrl.OutPut(LogWindowType.Result
                            , LogType.Error, ErrMsg.ErrStr_SecondaryVideoMismatch);
                    return returnVal;
                }
            }

            return returnVal;
        }

        #endregion

        #region 指定PlayListの他のPlayItemと映像素材の解像度や符号化などの属性が一致するか検査する

        /// <summary>
        /// Picks one reference video from the PlayList and compares the new asset with it. The
        /// reference is the first PlayItem, other than playItemIdx, whose clip has video and whose
        /// STN_table has a video entry at index 0. A null PlayItem or an unresolvable ClipInfo
        /// aborts with an application error. When no reference exists, the method returns true.
        /// </summary>
        private static bool IsSameVideoStreamInOtherPlayItem(PlayList playList,
                            int playItemIdx, VideoAsset srcVideoAsset,
                            ProjectMng pmg)
        {
            bool returnVal = true;

            VideoAsset desVideoAsset = null;

            //----------------------------------------------------------
            // 指定PlayList内の他のPlayItemにある映像素材を取得
            //----------------------------------------------------------
            int i;
            for (i = 0; i < playList.Number_of_PlayItems; i++)
            {
                // This skips the target PlayItem, so the new asset is never compared with whatever
                // the target already holds.
                if (i == playItemIdx)
                {
                    continue;
                }

                PlayItem playItem = playList.GetPlayItemByIdx(i);
                if (playItem == null)
                {
                    LogCtrl.OutPut(LogWindowType.Result
                            , LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return false;
                }
                // Clip does not exist
                if (playItem.ClipInfoID == -1)
                {
                    // ピクチャ・テンプレートなのでスキップ
                    continue;
                }

                ClipInfo refClipInfo = (ClipInfo)pmg.GetClipInfo(playItem.ClipInfoID);
                if (refClipInfo == null)
                {
                    LogCtrl.OutPut(LogWindowType.Result
                            , LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return false;
                }
                if (refClipInfo.HasVideoStream != true)
                {
                    continue;
                }

                // A clip may contain video that the PlayItem never registered in its STN_table.
                // Such a PlayItem is skipped, so only registered video can become the reference.
                if (playItem.GetVideoStreamFromSTN_table(0) == null)
                {
                    continue;
                }

                // Only the first match is used, and the PlayItems after it are never checked. For
                // example, with four PlayItems, a target at index 1, item 0 having ClipInfoID -1
                // and item 2 having registered video, item 2 becomes the reference and item 3 is
                // ignored.
                desVideoAsset = (VideoAsset)(refClipInfo.VideoStream.StreamAsset);
                break;
            }
            //----------------------------------------------------------
            // 指定PlayList内の他のPlayItemに映像素材がない場合,正常終了
            //----------------------------------------------------------
            if (desVideoAsset == null)
            {
                return true;
            }

            //----------------------------------------------------------
            // 検査対象映像素材の解像度や符号化などの属性が一致するか検査する
            //----------------------------------------------------------
            // 符号化の種類が同一か
            if (srcVideoAsset.CodingType != desVideoAsset.CodingType)
            {
                LogCtrl.OutPut(LogWindowType.Result
                            , LogType.Error, ErrMsg.ErrStr_VideoCodingTypeMismatch);
                return false;
            }
            // Starting from Error means any coding type other than MPEG-2, AVC or VC-1 matches no
            // case below. It keeps this value and makes the method return false.
            AuthAppResult throwExp
                            = new AuthAppResult(AuthAppResultCode.Error);
            // フレームレートなどの映像属性が一致するか
            switch (srcVideoAsset.CodingType)
            {
                case CodingType.Video_MPEG2:
                    throwExp = IsSameVideoStreamOfMpeg2(srcVideoAsset, desVideoAsset, false);
                    break;

                case CodingType.Video_MPEG4AVC:
                    throwExp = IsSameVideoStreamOfAvc(srcVideoAsset, desVideoAsset, false);
                    break;

                case CodingType.Video_VC1:
                    throwExp = IsSameVideoStreamOfVc1(srcVideoAsset, desVideoAsset, false);
                    break;
            }
            // These per-codec failures return false without logging here.
            // IsAllowedToAddVideoESForRefPlayItem then logs its mismatch message.
            if (throwExp.Code != AuthAppResultCode.Success)
            {
                return false;
            }

            return returnVal;
        }
        #endregion

        #region 指定SubPathの他のSubPlayItemと映像素材の解像度や符号化などの属性が一致するか検査する

        /// <summary>
        /// Searches the SubPath for one other SubPlayItem whose clip has a secondary video stream
        /// at clipStreamIdx that is also in use. It then compares the new asset with that stream,
        /// first by coding type and then with the per-codec helpers. Template SubPlayItems with
        /// ClipInfoID -1 are skipped. A null SubPlayItem, an unresolvable ClipInfo or a missing
        /// used-stream list ends the check with an application error.
        /// </summary>
        private static bool IsSameVideoStreamInOtherSubPlayItem(
                            SubPath subPath, int subPlayItemIdx, VideoAsset srcVideoAsset,
                            int clipStreamIdx, ProjectMng pmg)
        {
            bool returnVal = true;

            VideoAsset desVideoAsset = null;

            //----------------------------------------------------------
            // 指定SubPath内の他のSubPlayItemにある映像素材を取得
            //----------------------------------------------------------
            int i;
            for (i = 0; i < subPath.Number_of_SubPlayItems; i++)
            {
                if (i == subPlayItemIdx)
                {
                    continue;
                }

                SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(i);
                if (subPlayItem == null)
                {
                    LogCtrl.OutPut(LogWindowType.Result
                            , LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return false;
                }
                // Clip does not exist
                if (subPlayItem.ClipInfoID == -1)
                {
                    // ピクチャ・テンプレートなのでスキップ
                    continue;
                }

                ClipInfo refClipInfo = (ClipInfo)pmg.GetClipInfo(subPlayItem.ClipInfoID);
                if (refClipInfo == null)
                {
                    LogCtrl.OutPut(LogWindowType.Result
                            , LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return false;
                }
                ClipStreamInfo refClipStreamInfo
                    = refClipInfo.GetClipStreamInfo(ClipStreamType.SecondaryVideo, clipStreamIdx);
                if (refClipStreamInfo == null)
                {
                    continue;
                }

                //-----------------------------------------------------------
                // Get Used Clip Stream List
                //-----------------------------------------------------------
                if (subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID) != 0)
                {
                    // When this SubPlayItem is not the first of those sharing its sync PlayItem,
                    // the used-stream list is read from the first SubPlayItem of that group
                    // instead. The reference asset, however, still comes from refClipStreamInfo,
                    // which belongs to the original SubPlayItem's clip.
                    long syncPI_ID = subPath.GetSubPlayItemIDByIdxSameSyncPI(
                        (int)subPlayItem.Sync_PlayItem_id, 0);
                    subPlayItem = subPath.GetSubPlayItemByID(syncPI_ID);
                    if (subPlayItem == null)
                    {
                        LogCtrl.OutPut(LogWindowType.Result
                                , LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return false;
                    }
                }
                // The result is indexed by ClipStreamType. Each entry is cast to an ArrayList of
                // clip stream indices that are in use.
                ArrayList usedStreamList
                    = ClipStreamLib.GetUsedStreamList(pmg, subPlayItem, 0);
                if (usedStreamList == null)
                {
                    LogCtrl.OutPut(LogWindowType.Result
                                , LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return false;
                }
                ArrayList usedStreamArray
                    = (ArrayList)usedStreamList[(int)ClipStreamType.SecondaryVideo];
                int subPlayItemIdxOfSubPath = subPath.GetSubPlayItemIdxByID(subPlayItem.ID);
                // If the SubPlayItem that supplies the used list is the one being edited, the
                // stream now being selected is added to that list. For example, with a target at
                // index 2 and SubPlayItem 3 sharing its sync PlayItem with 2 as the group's first,
                // the list comes from 2. Adding clipStreamIdx then makes SubPlayItem 3's stream
                // the reference.
                if (subPlayItemIdxOfSubPath == subPlayItemIdx)
                {
                    // Add the secondary video stream selecting now to
                    // the used stream list forcibly.
                    if (!usedStreamArray.Contains(clipStreamIdx))
                    {
                        usedStreamArray.Add(clipStreamIdx);
                    }
                }
                // A stream that is present in the clip but not marked as used does not count, so
                // the loop moves on to the next SubPlayItem.
                if (usedStreamArray.Contains(clipStreamIdx))
                {
                    desVideoAsset = (VideoAsset)(refClipStreamInfo.StreamAsset);
                    break;
                }
            }
            //----------------------------------------------------------
            // 指定SubPathのその他のSubPlayItemに対象とするClipStream素材がない場合,正常終了
            //----------------------------------------------------------
            if (desVideoAsset == null)
            {
                // No other SubPlayItem uses a secondary video stream at this index, so there is
                // nothing to conflict with.
                return true;
            }

            //----------------------------------------------------------
            // 検査対象映像素材の解像度や符号化などの属性が一致するか検査する
            //----------------------------------------------------------
            // 符号化の種類が同一か
            if (srcVideoAsset.CodingType != desVideoAsset.CodingType)
            {
                LogCtrl.OutPut(LogWindowType.Result
                            , LogType.Error, ErrMsg.ErrStr_VideoCodingTypeMismatch);
                return false;
            }
            // As in the PlayItem version, a coding type outside MPEG-2, AVC and VC-1 keeps this
            // Error value and makes the check fail without a log entry.
            AuthAppResult throwExp
                            = new AuthAppResult(AuthAppResultCode.Error);
            // フレームレートなどの映像属性が一致するか
            switch (srcVideoAsset.CodingType)
            {
                case CodingType.Video_MPEG2:
                    throwExp = IsSameVideoStreamOfMpeg2(srcVideoAsset, desVideoAsset, false);
                    break;

                case CodingType.Video_MPEG4AVC:
                    throwExp = IsSameVideoStreamOfAvc(srcVideoAsset, desVideoAsset, false);
                    break;

                case CodingType.Video_VC1:
                    throwExp = IsSameVideoStreamOfVc1(srcVideoAsset, desVideoAsset, false);
                    break;
            }
            if (throwExp.Code != AuthAppResultCode.Success)
            {
                return false;
            }

            return returnVal;
        }
        #endregion

        #region 指定SubPathの他のSubPlayItemと音声素材の解像度や符号化などの属性が一致するか検査する

        /// <summary>
        /// Works like the secondary-video search, but for the audio stream type passed in, primary
        /// or secondary, at clipStreamIdx. Once a used reference stream is found, only the coding
        /// types are compared; no further audio attributes are checked.
        /// </summary>
        private static bool IsSameAudioStreamInOtherSubPlayItem(
                            SubPath subPath, int subPlayItemIdx, AudioAsset srcAudioAsset,
                            ClipStreamType clipStreamType, int clipStreamIdx, ProjectMng pmg)
        {
            AudioAsset desAudioAsset = null;

            //----------------------------------------------------------
            // 指定SubPath内の他のSubPlayItemにある音声素材を取得
            //----------------------------------------------------------
            for (int i = 0; i < subPath.Number_of_SubPlayItems; i++)
            {
                if (i == subPlayItemIdx)
                {
                    continue;
                }

                SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(i);
                if (subPlayItem == null)
                {
                    LogCtrl.OutPut(LogWindowType.Result
                                , LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return false;
                }
                // Clip does not exist
                if (subPlayItem.ClipInfoID == -1)
                {
                    // ピクチャ・テンプレートなのでスキップ
                    continue;
                }

                ClipInfo refClipInfo = (ClipInfo)pmg.GetClipInfo(subPlayItem.ClipInfoID);
                if (refClipInfo == null)
                {
                    LogCtrl.OutPut(LogWindowType.Result
                                , LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return false;
                }
                ClipStreamInfo refClipStreamInfo
                    = refClipInfo.GetClipStreamInfo(clipStreamType, clipStreamIdx);
                if (refClipStreamInfo == null)
                {
                    continue;
                }

                //-----------------------------------------------------------
                // Get Used Clip Stream List
                //-----------------------------------------------------------
                if (subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID) != 0)
                {
                    // The used-stream list comes from the first SubPlayItem sharing the same sync
                    // PlayItem, while the asset still comes from the original SubPlayItem's clip.
                    long syncPI_ID = subPath.GetSubPlayItemIDByIdxSameSyncPI(
                                (int)subPlayItem.Sync_PlayItem_id, 0);
                    subPlayItem = subPath.GetSubPlayItemByID(syncPI_ID);
                    if (subPlayItem == null)
                    {
                        LogCtrl.OutPut(LogWindowType.Result
                                , LogType.Error, ErrMsg.ErrStr_ApplicationError);
                        return false;
                    }
                }
                ArrayList usedStreamList
                    = ClipStreamLib.GetUsedStreamList(pmg, subPlayItem, 0);
                if (usedStreamList == null)
                {
                    LogCtrl.OutPut(LogWindowType.Result
                                , LogType.Error, ErrMsg.ErrStr_ApplicationError);
                    return false;
                }
                ArrayList usedStreamArray
                    = (ArrayList)usedStreamList[(int)clipStreamType];
                int subPlayItemIdxOfSubPath = subPath.GetSubPlayItemIdxByID(subPlayItem.ID);
                // When the list belongs to the SubPlayItem being edited, the selected audio stream
                // is counted as used, so a sibling in the same sync group can serve as the
                // reference.
                if (subPlayItemIdxOfSubPath == subPlayItemIdx)
                {
                    // Add the audio stream selecting now to
                    // the used stream list forcibly.
                    if (!usedStreamArray.Contains(clipStreamIdx))
                    {
                        usedStreamArray.Add(clipStreamIdx);
                    }
                }
                if (usedStreamArray.Contains(clipStreamIdx))
                {
                    desAudioAsset = (AudioAsset)(refClipStreamInfo.StreamAsset);
                    break;
                }
            }
            //----------------------------------------------------------
            // 指定SubPathのその他のSubPlayItemに対象とするClipStream素材がない場合,正常終了
            //----------------------------------------------------------
            if (desAudioAsset == null)
            {
                return true;
            }

            //----------------------------------------------------------
            // 検査対象音声素材の解像度や符号化などの属性が一致するか検査する
            //----------------------------------------------------------
            // 符号化の種類が同一か
            if (srcAudioAsset.CodingType != desAudioAsset.CodingType)
            {
                // A coding-type mismatch is logged here. The SubPlayItem check that called this
                // method then logs its own primary or secondary audio mismatch message.
                LogCtrl.OutPut(LogWindowType.Result
                            , LogType.Error, ErrMsg.ErrStr_AudioCodingTypeMismatch);
                return false;
            }

            return true;
        }
        #endregion

        #region クリップ内のPlayItemのSTN_Tableのストリーム本数がMaxに達していないか

        /// <summary>
        /// Returns true when the PlayItem's STN_table has no room for one more stream of the given
        /// type. PG and TextST share a single count and limit. A stream type not listed here
        /// returns true, so it is treated as full.
        /// </summary>
        private static bool IsReachedMaxLimitOfStreamInSTN_table(PlayItem playItem,
                                                    ClipStreamType clipStreamType)
        {
            ushort curStmNum;
            ushort maxStmNum;

            switch (clipStreamType)
            {
                case ClipStreamType.Video:
                    curStmNum = playItem.Number_of_video_stream_entries;
                    maxStmNum = StreamLimitInfo.MaxNumOfVideoInSTNTable;
                    break;
                case ClipStreamType.PrimaryAudio:
                    curStmNum = playItem.Number_of_primary_audio_stream_entries;
                    maxStmNum = StreamLimitInfo.MaxNumOfPrimaryAudioInSTNTable;
                    break;
                case ClipStreamType.PG:
                case ClipStreamType.TextST:
                    curStmNum = playItem.Number_of_PG_textST_stream_entries;
                    maxStmNum = StreamLimitInfo.MaxNumOfPGTextSTInSTNTable;
                    break;
                case ClipStreamType.IG:
                    curStmNum = playItem.Number_of_IG_stream_entries;
                    maxStmNum = StreamLimitInfo.MaxNumOfIGInSTNTable;
                    break;
                case ClipStreamType.SecondaryAudio:
                    curStmNum = playItem.Number_of_secondary_audio_stream_entries;
                    maxStmNum = StreamLimitInfo.MaxNumOfSecondaryAudioInSTNTable;
                    break;
                case ClipStreamType.SecondaryVideo:
                    curStmNum = playItem.Numbre_of_secondary_video_stream_entries;
                    maxStmNum = StreamLimitInfo.MaxNumOfSecondaryVideoInSTNTable;
                    break;
                default:
                    return true;
            }

            // The test is at-or-above, so a table already at its maximum counts as full. For
            // example, with a limit of 8, a count of 7 gives false and a count of 8 gives true.
            if (curStmNum >= maxStmNum)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when adding addStreamsNum streams would exceed the limit for the given
        /// type. It uses the same type-to-counter mapping, the shared PG/TextST limit and the true
        /// result for unlisted types as the single-stream overload.
        /// </summary>
        private static bool IsReachedMaxLimitOfStreamInSTN_table(PlayItem playItem,
                                                    ClipStreamType clipStreamType,
                                                    ushort addStreamsNum)
        {
            ushort curStmNum;
            ushort maxStmNum;

            switch (clipStreamType)
            {
                case ClipStreamType.Video:
                    curStmNum = playItem.Number_of_video_stream_entries;
                    maxStmNum = StreamLimitInfo.MaxNumOfVideoInSTNTable;
                    break;
                case ClipStreamType.PrimaryAudio:
                    curStmNum = playItem.Number_of_primary_audio_stream_entries;
                    maxStmNum = StreamLimitInfo.MaxNumOfPrimaryAudioInSTNTable;
                    break;
                case ClipStreamType.PG:
                case ClipStreamType.TextST:
                    curStmNum = playItem.Number_of_PG_textST_stream_entries;
                    maxStmNum = StreamLimitInfo.MaxNumOfPGTextSTInSTNTable;
                    break;
                case ClipStreamType.IG:
                    curStmNum = playItem.Number_of_IG_stream_entries;
                    maxStmNum = StreamLimitInfo.MaxNumOfIGInSTNTable;
                    break;
                case ClipStreamType.SecondaryAudio:
                    curStmNum = playItem.Number_of_secondary_audio_stream_entries;
                    maxStmNum = StreamLimitInfo.MaxNumOfSecondaryAudioInSTNTable;
                    break;
                case ClipStreamType.SecondaryVideo:
                    curStmNum = playItem.Numbre_of_secondary_video_stream_entries;
                    maxStmNum = StreamLimitInfo.MaxNumOfSecondaryVideoInSTNTable;
                    break;
                default:
                    return true;
            }

            // Both ushort operands are promoted to int, so the sum cannot wrap around. For
            // example, a count of 6 plus 2 against a limit of 8 gives false, while 6 plus 3 gives
            // true.
            if (curStmNum + addStreamsNum > maxStmNum)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region クリップ内の指定ストリーム本数がMaxに達していないか

        /// <summary>
        /// The per-clip maximum depends on both the clip's application type and the stream type, so
        /// the same stream count can be allowed in one clip and full in another.
        /// </summary>
        private static bool IsReachedMaxLimitOfStreamInClip(ClipInfo clipInfo,
                                                     ClipStreamType clipStreamType)
        {
            ClipInfo.ApplicationTypes appType = clipInfo.ApplicationType;
            int maxStreamRange = StreamLimitInfo.GetMaxNumOfStreamInClip(appType, clipStreamType);

            // The result is true once the clip holds at least the maximum, meaning no further
            // stream of this type may be added.
            if (clipInfo.GetStreamNum(clipStreamType) >= maxStreamRange)
            {
                return true;
            }

            return false;
        }
        #endregion

    } // End of Class
} // End of namespace
