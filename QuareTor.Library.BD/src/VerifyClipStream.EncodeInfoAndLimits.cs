/*
 * Checks playlist-level authoring rules against project data and builds encode descriptors for the
 * graphic and text stream types. The Verify methods walk a playlist's play items. On a breach they
 * either return the error code at once, when m_option is Interrupt, or record it against the
 * offending object with SetErrorCode and keep going. ClipInfo lookups go through a SortedList
 * cache that m_prjMng fills lazily. GetEncodeObjectInfList drives the encode side: for each
 * playlist it collects main-path and then sub-path streams through AddStreamInfo, sharing one
 * registry so each stream asset gets a single descriptor, and then returns only the virtual
 * descriptors.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Layout;
using QuareTor.Common.Interface;
using QuareTor.UI.Log;
using AME = QuareTor.Common.Error.AuthAppResultCode;

namespace QuareTor.Library.BD
{
    #region BD Clip Stream検証
    /// <summary>
    /// ディスク上のClipStreamを参照せず、MontageXMLからまとめて検証する
    /// </summary>
    public partial class VerifyClipStream : VerifyBase
    {
        #region Play List内の全PlayItem組み合わせ(AudioMixingなし)
        /// <summary>
        /// PiSecAudioに定義してあるPiPpgTextstRefは異なるClipのIDの場合はエラー
        /// </summary>
        /// <param name="playList"></param>
        /// <returns></returns>
        private AuthAppResult VerifySecVideoCombinationStreamInfo(PlayList playList)
        {
            // The result starts as Error so that every early return on missing data reports
            // failure. Only a full pass over all play items sets Success at the end.
            AuthAppResult authAppResult = new AuthAppResult(AME.Error);

            for (int i = 0; i < playList.Number_of_PlayItems; i++)
            {
                // A missing play item at any index ends the whole check with Error instead of
                // being skipped.
                PlayItem playItem = playList.GetPlayItemByIdx(i);
                if (null == playItem)
                {
                    authAppResult.Code = AME.Error;
                    return authAppResult;
                }

                // For every secondary video entry in the play item's STN table, each secondary
                // audio stream named in its combination info must sit in the same parent clip as
                // that video stream.
                for (int j = 0; j < playItem.Numbre_of_secondary_video_stream_entries; j++)
                {
                    PlayItemStreamInf_SecVideo psv = playItem.GetSecondaryVideoStreamFromSTN_table(j);
                    if (null == psv)
                    {
                        // No code path changes the code before this point, so a missing secondary
                        // video entry ends the check as Error in both modes.
                        return authAppResult;
                    }

                    for (int k = 0; k < psv.Number_of_CombInfoSecAudio; k++)
                    {
                        // The combination info yields a secondary audio stream id. That id is
                        // passed to the same STN-table accessor that other checks call with a loop
                        // index. An id with no entry returns Error.
                        int sa_stream_id_ref = psv.GetSecAudioIdRefFromCombInfoPiPAudio(k);
                        PlayItemStreamInf_SecAudio psa = playItem.GetSecondaryAudioStreamFromSTN_table(sa_stream_id_ref);
                        if (null == psa)
                        {
                            return authAppResult;
                        }

                        // Clips are matched by StreamParentClipID. For example, audio in clip 7
                        // referenced by secondary video in clip 3 is a breach, while both in clip
                        // 3 passes.
                        if (psa.StreamParentClipID != psv.StreamParentClipID)
                        {
                            //Playlist(1) =  音声ミキシングがPiPpgTextstRefで指定されている音声FPが、
                            //又は副映像に多重化された音声FPと異なるクリップに外部多重化されている
                            if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                            {
                                authAppResult.Code = AME.VRFY_InvalidPiPCombinationStream_SecAudioIsNotInSameClip;
                                return authAppResult;
                            }
                            // In record mode the breach is only logged against the playlist and
                            // the loops continue. The method can therefore still return Success,
                            // and the breach survives only in what SetErrorCode records.
                            SetErrorCode(ObjectType.PlayList, playList.ID, AME.VRFY_InvalidPiPCombinationStream_SecAudioIsNotInSameClip);
                        }
                    }
                }
            }
            authAppResult.Code = AME.Success;
            return authAppResult;
        }
        #endregion Play List内の全PlayItem組み合わせ(AudioMixingなし)

        #region STN_Table制約
        /// <summary>
        /// PSTNATでZero　=> SecAudioでnumbre_of_PriAudio_ref_Entriesは0でないといけない
        /// </summary>
        /// <param name="playList"></param>
        /// <returns></returns>
        private AuthAppResult VerifyPriAudioRefEntriesNumInSecAudio(PlayList playList)
        {
            // This follows the same Error-first pattern as the previous check: a missing play item
            // or a missing secondary audio entry ends the check as a failure.
            AuthAppResult authAppResult = new AuthAppResult(AME.Error);

            for (int i = 0; i < playList.Number_of_PlayItems; i++)
            {
                PlayItem playItem = playList.GetPlayItemByIdx(i);
                if (null == playItem)
                {
                    authAppResult.Code = AME.Error;
                    return authAppResult;
                }

                //PlayItem内のSTN_Tableのnumber_of_SecVideoがZero => 
                if (0 == playItem.Numbre_of_secondary_video_stream_entries)
                {
                    //PlayItem内のSTN_Tableのnumber_of_SecAudioにある全てのFPのnumber_of_PriAudio_ref_Entries(NPA)が0でないといけない
                    for (int j = 0; j < playItem.Number_of_secondary_audio_stream_entries; j++)
                    {
                        // Only play items with zero secondary video entries reach this loop. For
                        // them, every secondary audio entry must list zero primary audio
                        // references. Items that do carry secondary video are skipped entirely.
                        PlayItemStreamInf_SecAudio psAudio = playItem.GetSecondaryAudioStreamFromSTN_table(j);
                        if (null == psAudio)
                        {
                            return authAppResult;
                        }

                        // Example: an item has 0 secondary video entries and 2 secondary audio
                        // entries, and the second audio entry lists one primary audio reference.
                        // The check breaches at j = 1.
                        if (0 != psAudio.Number_of_CombInfoPriAudio)
                        {
                            //Error Message
                            //STNTableIdxが両方にあるErrorは検証済み
                            //Playlist(2) =   PlayItem内のnumber_of_SecVideo_stream_entriesがZero、かつ　number_of_SecAudio_stream_entriesが
                            //                Zeroでない副音声FPのnumber_of_PriAudio_ref_Entriesが0でない
                            if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                            {
                                authAppResult.Code = AME.VRFY_InvalidSecAudioMixing_SecVideoNumIsNotZero_RefPriAudioIsNotZero;
                                return authAppResult;
                            }
                            // Unlike the previous check, the record-mode error here is attached to
                            // the play item and not to the playlist.
                            SetErrorCode(ObjectType.PlayItem, playItem.ID, AME.VRFY_InvalidSecAudioMixing_SecVideoNumIsNotZero_RefPriAudioIsNotZero);
                        }
                    }
                }
            }
            authAppResult.Code = AME.Success;
            return authAppResult;
        }
        #endregion STN_Table制約
        #region Browsable Slide関連検証項目
        /// <summary>
        /// ClipInfoIDに所属するClipInfoを返す
        /// </summary>
        /// <param name="clipInfoID"></param>
        /// <returns></returns>
        private ClipInfo GetClipInfo(long clipInfoID)
        {
            ClipInfo ci = null;

            // The cache is created on first use and then stays in m_clipList for every later call
            // on this instance.
            if (null == m_clipList)
            {
                m_clipList = new SortedList();
            }
            
            // A hit returns the cached object without asking the project manager. A miss is
            // fetched and stored even when the lookup gives null, so an unknown ID is cached as
            // null and later calls get null from the cache.
            if (m_clipList.Contains(clipInfoID))
            {
                ci = (ClipInfo)m_clipList[clipInfoID];
            }
            else
            {
                ci = (ClipInfo)m_prjMng.GetClipInfo(clipInfoID);
                m_clipList.Add(clipInfoID, ci);
            }

            return ci;
        }


        /// <summary>
        /// ブラウザブルストリーム最大レート
        /// </summary>
        /// <param name="playList"></param>
        /// <returns></returns>
        private AuthAppResult VerifyBrowsableTSRecRate(PlayList playList)
        {
            // The result starts as Success and is overwritten with the latest breach code. Unlike
            // the checks above, this method in record mode returns that last breach code and not
            // Success.
            AuthAppResult authAppResult = new AuthAppResult(AME.Success);
            // These lists gather clip IDs with main-path or sub-path rate breaches, without
            // duplicates, for the SetErrorCode calls further down. Both lists live for the whole
            // playlist.
            ArrayList mainList = new ArrayList();
            ArrayList subList = new ArrayList();
            for (int idx = 0; idx < playList.Number_of_PlayItems; idx++)
            {
                PlayItem playItem = playList.GetPlayItemByIdx(idx);
                // Missing play items are skipped here instead of being treated as errors.
                if(null == playItem)
                {
                    continue;
                }

                ClipInfo ci = GetClipInfo(playItem.ClipInfoID);
                // Only play items whose main clip is a browsable slideshow are checked. A clip
                // that cannot be found is skipped.
                if ((null != ci) && (ci.ApplicationType == ClipInfo.ApplicationTypes.BrowsableSlideshow))
                {
                    //Playlist(1)
                    if (0 == playList.Number_of_SubPaths)
                    {
                        // With no sub paths, the main clip's TS recording rate is checked alone
                        // against the maximum that StreamLimitInfo gives for its application type
                        // and the layout disc type.
                        if (ci.TSRecordingRate > StreamLimitInfo.GetMaxValTSRecordingRate(ci.ApplicationType, m_layoutDiscType))
                        {
                            authAppResult.Code = AME.VRFY_TooHighTSRecordingRate;
                            if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                            {
                                //検証中断
                                return authAppResult;
                            }
                            SetErrorCode(ObjectType.ClipInfo, ci.ID, AME.VRFY_TooHighTSRecordingRate);
                        }
                        //Playlistの中身を検証する
                        continue;
                    }

                    //Playlist(2)
                    for (int spNo = 0; spNo < playList.Number_of_SubPaths; spNo++)
                    {
                        SubPath subpath = playList.GetSubPathByIdx(spNo);
                        // Only the first sub play item of each sub path is examined. Any later sub
                        // play items take no part in the rate check.
                        SubPlayItem subPlayItem = subpath.GetSubPlayItemByIdx(0);
                        if ((null == subPlayItem) || !subPlayItem.HasClip)
                        {
                            continue;
                        }

                        ClipInfo subClip = GetClipInfo(subPlayItem.ClipInfoID);

                        // A sub path counts only when its clip is music for a browsable slideshow
                        // with exactly one primary audio stream. Any other sub path is skipped
                        // without error.
                        if((null == subClip)
                            ||(ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow != subClip.ApplicationType)
                            || (1 != subClip.PrimaryAudioStreamNum))
                        {
                            continue;
                        }

                        // The first primary audio stream's asset is read as audio. Its coding type
                        // and sampling frequency pick the limit table below.
                        ArrayList csiArray = subClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);
                        ClipStreamInfo csi = (ClipStreamInfo)csiArray[0];
                        AudioAsset aa = (AudioAsset)csi.StreamAsset;

                        // On a BD25_50 layout, 192000 Hz Audio_Wave selects a single limit pair
                        // whose main and sub rates are checked independently. Other audio on that
                        // layout uses the Case1 tiers, and every other layout uses the Case2
                        // tiers.
                        if (LayoutDiscType.BD25_50 == m_layoutDiscType)
                        {
                            if ((CodingType.Audio_Wave == aa.CodingType) && (192000 == aa.SamplingFrequency))
                            {
                                //Table3
                                StreamLimitInfo.BrowsableTSRecRate tsRec = StreamLimitInfo.MaxValOfTSRecRateBrowsableHighLCPMCase1;
                                // Here the main and sub rates are compared on their own, so one
                                // combination can put clip IDs into both lists.
                                if (tsRec.MainTS < ci.TSRecordingRate)
                                {
                                    //Message : 主ストリームは所定の範囲外
                                    authAppResult.Code = AME.VEFY_BrowsableComb_MainPath_TooHighTSRecordingRate;
                                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                                    {
                                        return authAppResult;
                                    }
                                    if (! mainList.Contains(ci.ID))
                                    {
                                        mainList.Add(ci.ID);
                                    }
                                }

                                tsRec = StreamLimitInfo.MaxValOfTSRecRateBrowsableHighLCPMCase1;
                                if (tsRec.SubTS < subClip.TSRecordingRate)
                                {
                                    //Message : 副ストリームは所定の範囲外
                                    authAppResult.Code = AME.VEFY_BrowsableComb_SubPath_TooHighTSRecordingRate;
                                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                                    {
                                        return authAppResult;
                                    }
                                    if (!subList.Contains(subClip.ID))
                                    {
                                        subList.Add(subClip.ID);
                                    }
                                }
                            }
                            else
                            {
                                //Table1  
                                if (ci.TSRecordingRate <= StreamLimitInfo.MaxValOfTSRecRateBrowsableCase1[1].MainTS)
                                {
                                    // The tiers are tried in the order [1] then [0]. The first
                                    // tier whose MainTS the main clip rate does not exceed fixes
                                    // the SubTS cap for the music clip. A main rate above both
                                    // MainTS values is a main-path breach. Example: if [1].MainTS
                                    // is met, the sub clip is judged against [1].SubTS even when
                                    // [0] would also accept the main rate.
                                    if (StreamLimitInfo.MaxValOfTSRecRateBrowsableCase1[1].SubTS < subClip.TSRecordingRate)
                                    {
                                        //Message : 副ストリームは所定の範囲外
                                        authAppResult.Code = AME.VEFY_BrowsableComb_SubPath_TooHighTSRecordingRate;
                                        if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                                        {
                                            return authAppResult;
                                        }
                                        if (!subList.Contains(subClip.ID))
                                        {
                                            subList.Add(subClip.ID);
                                        }
                                    }
                                }
                                else if (ci.TSRecordingRate <= StreamLimitInfo.MaxValOfTSRecRateBrowsableCase1[0].MainTS)
                                {
                                    if (StreamLimitInfo.MaxValOfTSRecRateBrowsableCase1[0].SubTS < subClip.TSRecordingRate)
                                    {
                                        //Message : 副ストリームは所定の範囲外
                                        authAppResult.Code = AME.VEFY_BrowsableComb_SubPath_TooHighTSRecordingRate;
                                        if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                                        {
                                            return authAppResult;
                                        }
                                        if (!subList.Contains(subClip.ID))
                                        {
                                            subList.Add(subClip.ID);
                                        }
                                    }
                                }
                                else
                                {
                                    //Message : 主ストリームは所定の範囲外
                                    authAppResult.Code = AME.VEFY_BrowsableComb_MainPath_TooHighTSRecordingRate;
                                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                                    {
                                        return authAppResult;
                                    }
                                    // In record mode each branch adds the offending clip ID at
                                    // most once and moves on to the next sub path.
                                    if (!mainList.Contains(ci.ID))
                                    {
                                        mainList.Add(ci.ID);
                                    }
                                }
                            }
                        }
                        else
                        {
                            //Table2
                            if (ci.TSRecordingRate <= StreamLimitInfo.MaxValOfTSRecRateBrowsableCase2[1].MainTS)
                            {
                                // This applies the same two-tier selection as the Case1 branch,
                                // read from the Case2 table.
                                if (StreamLimitInfo.MaxValOfTSRecRateBrowsableCase2[1].SubTS < subClip.TSRecordingRate)
                                {
                                    //Message : 副ストリームは所定の範囲外
                                    authAppResult.Code = AME.VEFY_BrowsableComb_SubPath_TooHighTSRecordingRate;
                                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                                    {
                                        return authAppResult;
                                    }
                                    if (!subList.Contains(subClip.ID))
                                    {
                                        subList.Add(subClip.ID);
                                    }
                                }
                            }
                            else if (ci.TSRecordingRate <= StreamLimitInfo.MaxValOfTSRecRateBrowsableCase2[0].MainTS)
                            {
                                if (StreamLimitInfo.MaxValOfTSRecRateBrowsableCase2[0].SubTS < subClip.TSRecordingRate)
                                {
                                    //Message : 副ストリームは所定の範囲外
                                    authAppResult.Code = AME.VEFY_BrowsableComb_SubPath_TooHighTSRecordingRate;
                                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                                    {
                                        return authAppResult;
                                    }
                                    if (!subList.Contains(subClip.ID))
                                    {
                                        subList.Add(subClip.ID);
                                    }
                                }
                            }
                            else
                            {
                                //Message : 主ストリームは所定の範囲外
                                authAppResult.Code = AME.VEFY_BrowsableComb_MainPath_TooHighTSRecordingRate;
                                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                                {
                                    return authAppResult;
                                }
                                if (!mainList.Contains(ci.ID))
                                {
                                    mainList.Add(ci.ID);
                                }
                            }
                        }
                    }
                    // The collected IDs are written after each browsable play item's sub paths
                    // have been walked. The lists are never cleared, so each write covers every ID
                    // gathered so far in the playlist.
                    if (0 < mainList.Count)
                    {
                        foreach (long id in mainList)
                        {
                            SetErrorCode(ObjectType.ClipInfo, id, AME.VEFY_BrowsableComb_MainPath_TooHighTSRecordingRate);
                        }
                    }
                    if (0 < subList.Count)
                    {
                        foreach (long id in subList)
                        {
                            SetErrorCode(ObjectType.ClipInfo, id, AME.VEFY_BrowsableComb_SubPath_TooHighTSRecordingRate);
                        }
                    }
                }
            }
            return authAppResult;
        }
        #endregion Browsable Slide関連検証項目
        #region ミキシング関連検証項目

        #region Click良否
        #region Play List内ミキシング音声ストリーム 検証
        /// <summary>
        /// AudioMixingを実行する場合とそうでない場合を検証する
        /// Playlist内にPiPpgTextstRef指定のストリーム（音声のみ）、又はIG内にClickのEpがある場合はミキシングアリであること
        /// </summary>
        /// <param name="playList"></param>
        /// <returns></returns>
        private AuthAppResult VerifyAudioMixingInPlayList(PlayList playList)
        {
            // The result starts as Success. An IG asset that cannot be found returns early with
            // that Success code, before the flag comparison runs.
            AuthAppResult authAppResult = new AuthAppResult(AME.Success);

            // Mixing counts as used when any play item has secondary audio entries in its STN
            // table, or references an IG whose buttons carry a click sound.
            bool bUseMixAudio = false;
            for (int idx = 0; idx < playList.Number_of_PlayItems; idx++)
            {
                PlayItem playItem = playList.GetPlayItemByIdx(idx);

                if (0 < playItem.GetSTN_table.Number_of_secondary_audio_stream_entries)
                {
                    bUseMixAudio = true;
                    // Finding secondary audio ends the play item scan at once.
                    break;
                }

                for (int igidx = 0; igidx < playItem.GetSTN_table.Number_of_IG_stream_entries; igidx++)
                {
                    // Each IG entry's StreamID is resolved to an IGAsset through the project
                    // manager before its buttons are searched.
                    IGAsset ig = (IGAsset)m_prjMng.GetAsset(playItem.GetSTN_table.GetIGStream(igidx).StreamID, ObjectType.IG);
                    if(null == ig)
                    {
                        return authAppResult;
                    }
                    if (IsClickSoundInIG(ig))
                    {
                        bUseMixAudio = true;
                        // This break leaves only the IG loop. The outer scan goes on over later
                        // play items.
                        break;
                    }
                }
            }

            //文書では優先度は pathのミキシングフラグ ＞＞ PLのミキシングフラグ だが、
            //ERR_BD_PLPPg_000?は検証済み
            if (bUseMixAudio)
            {
                // With mixing in use, any PlayList_audio_mix_app_flag value other than
                // Mask.Prohibited yields the not-applied code. Without mixing, any value other
                // than Mask.Permitted yields the set-applied code.
                if (Mask.Prohibited != playList.PlayList_audio_mix_app_flag)
                {
                    //Message : 使用されており＿＿＿が定義されていなければならない
                    //Playlist(1) =   Playlistで使用している音声多重化ストリームにClickデータがある または 音声ミキシング対象
                    //                のFPがあるにもかかわらずplsiにミキシングフラグが設定されていない
                    authAppResult.Code = AME.VRFY_InvalidPlayList_AudioMixingFlag_NotAppliedAudioMixing;
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        return authAppResult;
                    }
                    // In record mode the code is logged against the playlist and also left in the
                    // returned result, so the caller sees the failure in both modes.
                    SetErrorCode(ObjectType.PlayList, playList.ID, authAppResult.Code);
                }
            }
            else
            {
                if (Mask.Permitted != playList.PlayList_audio_mix_app_flag)
                {
                    //Message : 使用していないにもかかわらず音声ミキシング情報が定義されている（定義されてはいけない）
                    //Playlist(2) =   Playlistで使用している音声多重化ストリームにClickデータはなく かつ 音声ミキシング対象のFPがないにもかかわらずplsiにミキシングフラグが設定されている
                    authAppResult.Code = AME.VRFY_InvalidPlayList_AudioMixingFlag_SetAppliedAudioMixing;
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        return authAppResult;
                    }
                    SetErrorCode(ObjectType.PlayList, playList.ID, authAppResult.Code);
                }
            }
            return authAppResult;
        }  

        /// <summary>
        /// IGにClickが埋め込まれているか検証する
        /// </summary>
        /// <param name="ig"></param>
        /// <returns></returns>
        private bool IsClickSoundInIG(IGAsset ig)
        {
            // The search walks epochs, display sets, pages, button overlap groups and buttons in
            // that order. The first button with a sound reference in its selected or activated
            // state stops the walk, and each level's bFind test carries the break outward.
            bool bFind = false;
            foreach (IGEpoch ep in ig.Epochs)
            {
                foreach (IGDisplaySet ds in ep.DisplaySets)
                {
                    foreach (IGPage pg in ds.Pages)
                    {
                        foreach (ButtonOverlapGroup btoGrp in pg.ButtonOverlapGroup)
                        {
                            foreach (Button bt in btoGrp.Buttons)
                            {
                                if ((null != bt.SelectedStateInfoDB.SoundRef)
                                    ||(null != bt.ActivatedStateInfoDB.SoundRef))
                                {
                                    bFind = true;
                                    break;
                                }
                            }
                            if (bFind)
                            {
                                break;
                            }
                        }
                        if (bFind)
                        {
                            break;
                        }
                    }
                    if (bFind)
                    {
                        break;
                    }
                }
                if (bFind)
                {
                    break;
                }
            }
            // An IG with no epochs, or with no buttons anywhere, yields false.
            return bFind;
        }
        #endregion Play List内ミキシング音声ストリーム 検証
        #endregion Click良否
        #endregion ミキシング関連検証項目

        #region ISRC項目検証
        /// <summary>
        /// ISRC 属性チェック
        /// </summary>
        /// <param name="asset"></param>
        /// <returns></returns>
        private AuthAppResult CheckISRCAttribute(Object asset)
        {
            AuthAppResult authAppResult = new AuthAppResult(AME.Success);

            // A null asset casts to null and counts as Success. Among typed assets, only video,
            // audio, PG, IG and TextST are checked, and every other type returns Success.
            IAssetObject ao = (IAssetObject)asset;
            if (null == ao)
            {
                return authAppResult;
            }

            ISRC isrc;
            switch (ao.ObjectType)
            {
                case ObjectType.Video:
                    isrc = ((VideoAsset)asset).Isrc;
                    break;

                case ObjectType.Audio:
                    isrc = ((AudioAsset)asset).Isrc;
                    break;

                case ObjectType.PG:
                case ObjectType.IG:
                    // PG and IG both read their ISRC through the shared GraphBaseAsset base.
                    isrc = ((GraphBaseAsset)asset).Isrc;
                    break;

                case ObjectType.TextST:
                    isrc = ((TextSTAsset)asset).Isrc;
                    break;

                default:
                    return authAppResult;
            }

            // The four ISRC fields must be all set or all unset. For example, a country code with
            // no recording year gives VRFY_Shortage_ISRC. The method only returns the code and
            // records nothing itself.
            if ((null != isrc.CopyrightHolder)
                && (null != isrc.CountryCode)
                && (null != isrc.RecordingNumber)
                && (null != isrc.RecordingYear))
            {
                return authAppResult;
            }

            if ((null == isrc.CopyrightHolder)
                && (null == isrc.CountryCode)
                && (null == isrc.RecordingNumber)
                && (null == isrc.RecordingYear))
            {
                return authAppResult;
            }

            //Message : ISRCの設定が一部だけ行われている
            authAppResult.Code = AME.VRFY_Shortage_ISRC;
            return authAppResult;
        }
        #endregion ISRC項目検証

        #region Encode時に使用する情報を作成する
        /// <summary>
        /// Encode時に使用する情報を作成する
        /// </summary>
        /// <param name="encodeObjectInfList"></param>
        /// <returns></returns>
        public AuthAppResult GetEncodeObjectInfList(ref System.Collections.ArrayList encodeObjectInfList)
        {
            // Passing null makes the main overload scan every playlist in the project.
            return GetEncodeObjectInfList(null, ref encodeObjectInfList);
        }
        public AuthAppResult GetEncodeObjectInfList(PlayList specificPlayList, ref ArrayList encodeInfArrayList)
        {
            AuthAppResult authAppResult = new AuthAppResult(AME.Success);
            
            // The per-type descriptor lists and the registry keyed by stream asset ID are shared
            // by every playlist in the run. An asset used by several playlists or play items
            // therefore ends up with one EncodeObjectInf.
            ArrayList igEncodeInfArrayList = new ArrayList();
            ArrayList pgEncodeInfArrayList = new ArrayList();
            ArrayList textstEncodeInfArrayList = new ArrayList();
            Hashtable registInfo = new Hashtable();
            

            if (null == specificPlayList)
            {
                //PgTextSt検証では検証不要のplをフラグで判断していたが、
                //VerifyClipStreamでは同じくPgTextStを検証対象とするが、不要のplも検証する必要がある
                ArrayList plList = m_prjMng.GetPlayListAll();
                // Each playlist passed by IsNeedVerifyCheck on IsUsedContent is scanned main path
                // first, and sub paths only if the main path succeeded. Playlists filtered out
                // reset the result to Success so the failure test below lets them through.
                foreach (PlayList pl in plList)
                {
                    if (IsNeedVerifyCheck(pl.IsUsedContent))
                    {
                        authAppResult = GetPlayItemsStreamInfo(pl, ref igEncodeInfArrayList, ref pgEncodeInfArrayList, ref textstEncodeInfArrayList, ref registInfo);
                        if (authAppResult.IsResultSuccess)
                        {
                            authAppResult = GetSubPlayItemsStreamInfo(pl, ref igEncodeInfArrayList, ref pgEncodeInfArrayList, ref textstEncodeInfArrayList, ref registInfo);
                        }
                    }
                    else
                    {
                        authAppResult.Code = AME.Success;
                    }
                    if (!authAppResult.IsResultSuccess)
                    {
                        // The first failing playlist aborts the run before anything is added to
                        // the caller's list.
                        return authAppResult;
                    }
                }
            }
            else if(IsNeedVerifyCheck(specificPlayList.IsUsedContent))
            {
                authAppResult = GetPlayItemsStreamInfo(specificPlayList, ref igEncodeInfArrayList, ref pgEncodeInfArrayList, ref textstEncodeInfArrayList, ref registInfo);
                if (authAppResult.IsResultSuccess)
                {
                    authAppResult = GetSubPlayItemsStreamInfo(specificPlayList, ref igEncodeInfArrayList, ref pgEncodeInfArrayList, ref textstEncodeInfArrayList, ref registInfo);
                }
            }
            else
            {
                authAppResult.Code = AME.Success;
            }

            if (!authAppResult.IsResultSuccess)
            {
                return authAppResult;
            }

            //IG・PG・TextSTどれかの情報を追加する必要がある場合は追加する
            foreach (EncodeObjectInf encInfo in igEncodeInfArrayList)
            {
                // Only descriptors whose CurrentObject is virtual are appended, list by list in
                // the order below. The caller's list is appended to and is not cleared first.
                if (encInfo.CurrentObject.IsVirtual)
                {
                    encodeInfArrayList.Add(encInfo);
                }
            }

            foreach (EncodeObjectInf encInfo in pgEncodeInfArrayList)
            {
                if (encInfo.CurrentObject.IsVirtual)
                {
                    encodeInfArrayList.Add(encInfo);
                }
            }

            foreach (EncodeObjectInf encInfo in textstEncodeInfArrayList)
            {
                if (encInfo.CurrentObject.IsVirtual)
                {
                    encodeInfArrayList.Add(encInfo);
                }
            }
            return authAppResult;
        }

        /// <summary>
        /// Walks the main path's play items in order. Each item's stream arrays are gathered per
        /// type and passed to AddStreamInfo together with the previous item's arrays, which the
        /// seamless linking reads. Any failure returns at once.
        /// </summary>
        private AuthAppResult GetPlayItemsStreamInfo(PlayList playList, ref ArrayList igEncodeInfArrayList, ref ArrayList pgEncodeInfArrayList, ref ArrayList textstEncodeInfArrayList, ref Hashtable registInfo)
        {
            AuthAppResult authAppResult = new AuthAppResult(AME.Success);
            //指定PLのccssはCADならば全て同じCCSをさしている
            ArrayList prevIgStreamList = new ArrayList();
            // The previous-item arrays start empty. They are replaced by the current item's arrays
            // only at the end of each successful pass.
            ArrayList prevPgStreamList = new ArrayList();
            ArrayList prevTextstStreamList = new ArrayList();

            for (ushort i = 0; i < playList.Number_of_PlayItems; i++)
            {
                //--------------------
                //Stream情報の取得
                //--------------------
                PlayItem playItem = playList.GetPlayItemByIdx(i);
                // A missing play item stops the scan with Error.
                if (null == playItem)
                {
                    authAppResult.Code = AME.Error;
                    return authAppResult;
                }

                ArrayList igStreamList = new ArrayList();
                ArrayList pgStreamList = new ArrayList();
                ArrayList textstStreamList = new ArrayList();
                if (!playItem.HasClip)
                {
                    // A play item without a clip is a hard stop. SetAuthAppResult fills the result
                    // with the code, the item's name, ID and type, and a message.
                    SetAuthAppResult(ref authAppResult, AME.VRFY_ConectCond_PlayItemHasNotClip, playItem.Name, playItem.ID, playItem.ObjectType,
                                        ErrMsg.PlayItemDoesNotHaveClip);
                    return authAppResult;
                } 
                // Each call fills one list from the item's clip streams of the requested type. A
                // failure from any of the three calls stops the scan.
                authAppResult = GetStreamInfoArray(playItem, ClipStreamType.PG, ref igStreamList);
                if(! authAppResult.IsResultSuccess)
                {
                    return authAppResult;
                }
                authAppResult = GetStreamInfoArray(playItem, ClipStreamType.IG, ref pgStreamList);
                if (!authAppResult.IsResultSuccess)
                {
                    return authAppResult;
                }
                authAppResult = GetStreamInfoArray(playItem, ClipStreamType.TextST, ref textstStreamList);
                if (!authAppResult.IsResultSuccess)
                {
                    return authAppResult;
                }

                //シームレス接続の場合は有無を
                bool bSeamless = false;
                // Seamless and seamless-concatenated connections both count as seamless. On the
                // first play item (i == 0) there is no predecessor, so that case is an error. On
                // later items, CheckPrevCurrentObjectNum compares the previous and current arrays
                // before any descriptor is added.
                if ((ConnectionCondition.Seamless == playItem.Connection_condition)
                    || (ConnectionCondition.SeamlessConcatenated == playItem.Connection_condition))
                {
                    //先頭plのシームレスは不正
                    if (0 == i)
                    {
                        SetAuthAppResult(ref authAppResult, AME.VRFY_InvalidConectCond_FirstPlayItem_Is_Seamless, playItem.Name, playItem.ID, playItem.ObjectType,
                                        ErrMsg.FirstPlayItemSeamless);
                        return authAppResult;
                    }

                    //２つ目以降のシームレスは接続されるstreamInfが存在することを検証
                    bSeamless = true;
                    authAppResult = CheckPrevCurrentObjectNum(prevIgStreamList, prevPgStreamList, igStreamList, pgStreamList, playItem);
                    if (!authAppResult.IsResultSuccess)
                    {
                        return authAppResult;
                    }
                }


                //---------------------------------------------
                //Encode実行のために必要なProject情報を取得する
                //---------------------------------------------
                //IG...
                authAppResult = AddStreamInfo(ref igEncodeInfArrayList, ref registInfo, igStreamList, bSeamless, prevIgStreamList);
                // AddStreamInfo runs once per list with the same seamless flag. A seamless item
                // links each stream to its counterpart in the matching previous list.
                if (!authAppResult.IsResultSuccess)
                {
                    return authAppResult;
                }
                //PG...
                authAppResult = AddStreamInfo(ref pgEncodeInfArrayList, ref registInfo, pgStreamList, bSeamless, prevPgStreamList);
                if (!authAppResult.IsResultSuccess)
                {
                    return authAppResult;
                }
                //TextST...
                authAppResult = AddStreamInfo(ref textstEncodeInfArrayList, ref registInfo, textstStreamList, bSeamless, prevTextstStreamList);
                if (!authAppResult.IsResultSuccess)
                {
                    return authAppResult;
                }

                // The current arrays become the previous ones for the next play item only after
                // all three lists have been added without error.
                prevIgStreamList = igStreamList;
                prevPgStreamList = pgStreamList;
                prevTextstStreamList = textstStreamList;
            }
            return authAppResult;
        }

        /// <summary>
        /// Performs the same gathering as the main path, over every sub play item of every sub
        /// path. The previous-item arrays are declared outside the sub path loop, so the last sub
        /// play item of one sub path serves as predecessor to the first of the next. Sub items get
        /// no first-position check and no CheckPrevCurrentObjectNum call.
        /// </summary>
        private AuthAppResult GetSubPlayItemsStreamInfo(PlayList playList, ref ArrayList igEncodeInfArrayList, ref ArrayList pgEncodeInfArrayList, ref ArrayList textstEncodeInfArrayList, ref Hashtable registInfo)
        {
            AuthAppResult authAppResult = new AuthAppResult(AME.Success);
            //指定PLのccssはCADならば全て同じCCSをさしている
            ArrayList prevIgStreamList = new ArrayList();
            ArrayList prevPgStreamList = new ArrayList();
            ArrayList prevTextstStreamList = new ArrayList();

            for (ushort i = 0; i < playList.Number_of_SubPaths; i++)
            {
                //--------------------
                //Stream情報の取得
                //--------------------
                SubPath subpath = playList.GetSubPathByIdx(i);
                // A missing sub path stops with Error.
                if (null == subpath)
                {
                    authAppResult.Code = AME.Error;
                    return authAppResult;
                }

                for (ushort j = 0; j < subpath.Number_of_SubPlayItems; j++)
                {
                    SubPlayItem subPlayItem = subpath.GetSubPlayItemByIdx(j);

                    ArrayList igStreamList = new ArrayList();
                    ArrayList pgStreamList = new ArrayList();
                    ArrayList textstStreamList = new ArrayList();
                    if (!subPlayItem.HasClip)
                    {
                        // A sub play item without a clip stops with its own code but uses the same
                        // message as a play item.
                        SetAuthAppResult(ref authAppResult, AME.VRFY_ConectCond_SubPlayItemHasNotClip, subPlayItem.Name, subPlayItem.ID, subPlayItem.ObjectType,
                                            ErrMsg.PlayItemDoesNotHaveClip);
                        return authAppResult;
                    }

                    authAppResult = GetStreamInfoArray(subPlayItem, ClipStreamType.PG, ref igStreamList);
                    if (!authAppResult.IsResultSuccess)
                    {
                        return authAppResult;
                    }
                    authAppResult = GetStreamInfoArray(subPlayItem, ClipStreamType.IG, ref pgStreamList);
                    if (!authAppResult.IsResultSuccess)
                    {
                        return authAppResult;
                    }
                    authAppResult = GetStreamInfoArray(subPlayItem, ClipStreamType.TextST, ref textstStreamList);
                    if (!authAppResult.IsResultSuccess)
                    {
                        return authAppResult;
                    }

                    //シームレス接続の場合は有無を
                    bool bSeamless = false;
                    // Sub play items read Sp_Connection_Condition, with the same two seamless
                    // values.
                    if ((SpConnectionCondition.Seamless == subPlayItem.Sp_Connection_Condition)
                        || (SpConnectionCondition.SeamlessConcatenated == subPlayItem.Sp_Connection_Condition))
                    {

                        bSeamless = true;
                    }

                    //---------------------------------------------
                    //Encode実行のために必要なProject情報を取得する
                    //---------------------------------------------
                    //IG...
                    authAppResult = AddStreamInfo(ref igEncodeInfArrayList, ref registInfo, igStreamList, bSeamless, prevIgStreamList);
                    if (!authAppResult.IsResultSuccess)
                    {
                        return authAppResult;
                    }
                    //PG...
                    authAppResult = AddStreamInfo(ref pgEncodeInfArrayList, ref registInfo, pgStreamList, bSeamless, prevPgStreamList);
                    if (!authAppResult.IsResultSuccess)
                    {
                        return authAppResult;
                    }
                    //TextST...
                    authAppResult = AddStreamInfo(ref textstEncodeInfArrayList, ref registInfo, textstStreamList, bSeamless, prevTextstStreamList);
                    if (!authAppResult.IsResultSuccess)
                    {
                        return authAppResult;
                    }

                    prevIgStreamList = igStreamList;
                    prevPgStreamList = pgStreamList;
                    prevTextstStreamList = textstStreamList;
                }
            }
            return authAppResult;
        }

        /// <summary>
        /// IG・TextST・PGのencodeに必要な情報を格納
        /// </summary>
        /// <param name="encodeInfArrayList">格納先</param>
        /// <param name="registInfo">既に追加済みのStreamかの判定情報</param>
        /// <param name="streamInfList">検証対象のStreamリスト</param>
        /// <param name="isSeamless">接続状態:Seamless?</param>        
        /// <param name="prevStreamList"></param>
        /// <returns></returns>
        private AuthAppResult AddStreamInfo(ref ArrayList encodeInfArrayList, ref Hashtable registInfo, ArrayList streamInfList, bool isSeamless, ArrayList prevStreamList)
        {
            // Each element of streamInfList is an ArrayList of ClipStreamInfo. connectStreamAry
            // and connectStreamElem give a stream's outer and inner position, which SetPrevAsset
            // uses together with prevStreamList. Example: the second stream of the first array is
            // at (0, 1).
            AuthAppResult authAppResult = new AuthAppResult(AME.Success);
            // This flag tells SetPrevAsset whether the current descriptor was created in this call
            // or reused from the registry. Both branches below set it for every stream.
            bool bCreateObjectInfo = false;
            int connectStreamAry = 0;

            //Main path上のIGまたはPG または TextSTのリストから必要情報を取得する
            foreach (ArrayList streamArray in streamInfList)
            {
                int connectStreamElem = 0;

                //そのClipに存在するStreamリストから必要情報を取得する
                foreach (ClipStreamInfo csInfo in streamArray)
                {
                    EncodeObjectInf encodeObjInfo = null;
                    //同じstreamが既に存在しているかを確認する
                    if (!registInfo.ContainsKey(csInfo.StreamAssetID))
                    {
                        // A stream asset seen for the first time gets a new descriptor whose
                        // CurrentObject comes from GetEncodeInfoObject. The descriptor is added
                        // both to this list and to the shared registry under StreamAssetID.
                        bCreateObjectInfo = true;
                        EpochFlag firstEpFlag = 0;
                        encodeObjInfo = new EncodeObjectInf();
                        encodeObjInfo.CurrentObject = GetEncodeInfoObject((AbstractAsset)csInfo.StreamAsset);

                        // Only PG and IG assets have their first epoch flag read. Other
                        // descriptors keep the default IsFirstEpochContinue.
                        if ((ObjectType.PG == ((AbstractAsset)csInfo.StreamAsset).ObjectType)
                            || (ObjectType.IG == ((AbstractAsset)csInfo.StreamAsset).ObjectType))
                        {
                            if (!GetFirstEpochFlag(csInfo.StreamAsset, ref firstEpFlag))
                            {
                                //Message : Displayで使用するObjectが1つ以上存在しない
                                SetAuthAppResult(ref authAppResult, AME.VRFY_ES_FirstDisplaySet_NotFound, ((AbstractAsset)csInfo.StreamAsset).Name, ((AbstractAsset)csInfo.StreamAsset).ID, ((AbstractAsset)csInfo.StreamAsset).ObjectType,
                                                        ErrMsg.DisplaySetNotFound);
                                // A PG or IG asset whose first epoch flag cannot be obtained stops
                                // the whole build with the name, ID and type of the asset.
                                return authAppResult;
                            }
                            //先頭Epoch属性がCtAhかつEP_CONTINUEか
                            if (192 == (int)firstEpFlag)
                            {
                                // The flag is compared as the integer 192. A match sets
                                // IsFirstEpochContinue, which the non-seamless branch below
                                // rejects.
                                encodeObjInfo.IsFirstEpochContinue = true;
                            }
                        }
                        encodeInfArrayList.Add(encodeObjInfo);
                        registInfo.Add(csInfo.StreamAssetID, encodeObjInfo);
                    }
                    else
                    {
                        //すでに1つのstreamが存在したので用意不要
                        bCreateObjectInfo = false;
                        // A repeated asset reuses its registered descriptor, so later uses add
                        // clip IDs and links to the same object.
                        encodeObjInfo = (EncodeObjectInf)registInfo[csInfo.StreamAssetID];
                    }

                    //streamを使用しているClipの登録(1stream:1+ clip)
                    if (!encodeObjInfo.clipInfoList.ContainsKey(csInfo.ParentObjectID))
                    {
                        // Each parent clip ID is stored once, as both key and value, so one
                        // descriptor lists every clip that carries the stream.
                        encodeObjInfo.clipInfoList.Add(csInfo.ParentObjectID, csInfo.ParentObjectID);
                    }

                    //------------
                    //Seamlessの場合
                    //------------
                    if (isSeamless)
                    {
                        //Prevの登録
                        authAppResult = SetPrevAsset(ref encodeObjInfo, csInfo.StreamAsset, connectStreamAry, connectStreamElem, prevStreamList, bCreateObjectInfo);
                        if (!authAppResult.IsResultSuccess)
                        {
                            return authAppResult;
                        }
                        
                        //prevを登録した場合に 前EsのNext用の登録処理も施す
                        if (null != encodeObjInfo.PrevObject)
                        {
                            // When a predecessor was set, SetNextAsset is run over this list with
                            // the current descriptor.
                            authAppResult = SetNextAsset(ref encodeInfArrayList, encodeObjInfo);
                            if (!authAppResult.IsResultSuccess)
                            {
                                return authAppResult;
                            }
                        }
                    }
                    else
                    {
                        //------------
                        //Precedentの場合
                        //------------

                        if (encodeObjInfo.IsFirstEpochContinue)
                        {
                            //Message : "Esが必須であるにもかかわらず、シームレス以外によって使用されている
                            SetAuthAppResult(ref authAppResult, AME.VRFY_ES_StartEpochContinue_Use_NotSeamless, ((AbstractAsset)csInfo.StreamAsset).Name, encodeObjInfo.CurrentObject.ID, encodeObjInfo.CurrentObject.ObjectType,
                                                ErrMsg.EsStartsEpContinueUsedPiOtherThanSeamlessConnection);
                            // A stream that starts with a continuing epoch and is used by a
                            // non-seamless item ends the build. Because descriptors are shared,
                            // this also catches an asset first registered under a seamless item
                            // and later reused under a non-seamless one.
                            return authAppResult;
                        }
                    }
                    // The inner position advances for every stream, whether its descriptor was new
                    // or reused, and resets to zero for each outer array.
                    connectStreamElem++;
                }
                connectStreamAry++;
            }
            return authAppResult;
        }
        #endregion Encode時に使用する情報を作成する
    }
    #endregion BD
}
