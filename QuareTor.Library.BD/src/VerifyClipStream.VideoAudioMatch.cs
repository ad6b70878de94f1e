/*
 * Compares the stream layouts of two clips or play items to check that video, audio and the
 * secondary-video PG/textST references line up across a connection or an angle change. Each method
 * first compares stream counts and coding types. It then hands each matching pair of assets to a
 * codec-specific comparer such as IsSameVideoStreamOfAvc or IsSameAudioStreamOfDts, which live
 * elsewhere in this partial class. Mismatches are reported by appending AuthAppResultCode values
 * to the caller's array_err list, except in IsSameCombInfoSecVideoToPGTextST, which goes through
 * m_option and SetErrorCode. Several methods return Success even after recording errors, so
 * callers have to inspect array_err rather than the returned code.
 */
using System;
using QuareTor.Common.Error;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using System.Collections;

namespace QuareTor.Library.BD
{
    public partial class VerifyClipStream : VerifyBase
    {
        /// <summary>
        /// Checks that a play item and its predecessor carry the same secondary-video-to-PG/textST
        /// reference table, first by entry count and then by each entry's ID ref in position order.
        /// When m_option is Interrupt, the first difference is returned as the result. Otherwise
        /// each difference is logged with SetErrorCode against the play item, checking continues,
        /// and the method ends with Success.
        /// </summary>
        private AuthAppResult IsSameCombInfoSecVideoToPGTextST(PlayItem playItem, CombInfo_SecVideo_PGTextSTForPiP combInfo, CombInfo_SecVideo_PGTextSTForPiP preCombInfo)
        {
            // ret.Code only becomes an error code just before that code is either returned
            // (Interrupt) or logged and later reset to Success.
            AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success);

            //number_of_PG_textST_ref_entries_for_PiPが同じか判定
            if (combInfo.Number_of_PG_textST_ref_entries_for_PiP != preCombInfo.Number_of_PG_textST_ref_entries_for_PiP)
            {
                // A count mismatch ends the check here in both modes, so no per-entry comparison
                // ever runs over tables of different length.
                ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_SecVideoToPG_TextSTRefEntryNum_InSTN;
                if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                {
                    return ret;
                }
                else
                {
                    // Outside Interrupt mode the error is recorded on the play item's object type
                    // and ID, and Success is reported so the caller carries on.
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code);
                    ret.Code = AuthAppResultCode.Success;
                    return ret;
                }
            }


            // Entries are compared by position. Example: 3 entries with refs 1,2,3 against 1,5,6
            // differ at entries 1 and 2, so non-interrupt mode calls SetErrorCode twice with the
            // same code.
            for (int i = 0; i < combInfo.Number_of_PG_textST_ref_entries_for_PiP ; i++)
            {
                ushort temp  = combInfo.GetPGTextSTIdRefForPiP(i);

                // Reading preCombInfo with the same i relies on the count check above, which has
                // already confirmed that both tables have the same number of entries.
                ushort pretemp = preCombInfo.GetPGTextSTIdRefForPiP(i);


                if (temp != pretemp)
                {
                    ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_SecVideoToPG_TextSTIdRef_InSTN;
                    // In Interrupt mode the first differing entry returns at once with the ID-ref
                    // error code, leaving later entries unchecked.
                    if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
                    {
                        return ret;
                    }
                    // Outside Interrupt mode the difference is logged and ret.Code keeps the error
                    // until the loop ends, so every later entry is still compared.
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code);

                }
            }

            // Clears any error left by the loop, so outside Interrupt mode the returned code is
            // always Success and differences are visible only through SetErrorCode.
            if (ret.Code != AuthAppResultCode.Success)
                ret.Code = AuthAppResultCode.Success;
            return ret;
        }

        /// <summary>
        /// ビデオストリーム情報を比較して同一かどうかチェック ※プレイリストを比較
        /// ビデオストリームの同一チェック
        /// </summary>
        /// <param name="videoAsset">現在のプレイリスト</param>
        /// <param name="previousVideoAsset">前のプレイリスト</param>
        /// <param name="array_err">プレイリストでのエラー情報</param>
        /// <returns>もしビデオストリームの同一チェックを行わなければ-1で返す。</returns>
        private AuthAppResult IsSameVideoStream(VideoAsset videoAsset, VideoAsset previousVideoAsset, ArrayList array_err)
        {
            // The Error value survives only when CodingType matches none of the three switch
            // cases; the caller then receives Error without anything having been added to
            // array_err.
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            // VideoType is checked before CodingType, so a stream that differs in both records
            // only the VideoType code. Either mismatch returns Success and skips the codec
            // comparison.
            if (videoAsset.VideoType != previousVideoAsset.VideoType)
            {
                AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurVideo_PreVideo_VideoType;
                array_err.Add(err);
                return new AuthAppResult(AuthAppResultCode.Success);
            }
            if (videoAsset.CodingType != previousVideoAsset.CodingType)
            {
                AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurVideo_PreVideo_CodingType;
                array_err.Add(err);
                return new AuthAppResult(AuthAppResultCode.Success);
            }

            // ビデオストリームの同一チェック
            switch (videoAsset.CodingType)
            {
                // Passes false as the codec comparers' boolean argument, whereas the clip-based
                // and seamless angle comparisons below pass true.
                case CodingType.Video_MPEG2:
                    res = IsSameVideoStreamOfMpeg2(videoAsset, previousVideoAsset, false, array_err); break;
                case CodingType.Video_MPEG4AVC:
                    res = IsSameVideoStreamOfAvc(videoAsset, previousVideoAsset, false, array_err); break;
                case CodingType.Video_VC1:
                    res = IsSameVideoStreamOfVc1(videoAsset, previousVideoAsset, false, array_err); break;
            }

            // The codec comparer's result is passed back unchanged, so only this path can hand a
            // non-Success code to the caller.
            return res;
        }

        /// <summary>
        /// ビデオストリーム情報を比較して同一かどうかチェック ※クリップを比較
        /// </summary>
        /// <param name="current">現クリップ</param>
        /// <param name="previous">一つ前のクリップ</param>
        /// <param name="curIdxList">現クリップのインデックスリスト</param>
        /// <param name="preIdxList"> 以前クリップのインデックスリスト</param>
        /// <param name="isSecVideo">セカンドビデオストリームかどうか</param>
        /// <param name="array_err">エラー情報</param>
        private AuthAppResult IsSameVideoStreamEX(ClipInfo current, ClipInfo previous, ArrayList curIdxList, ArrayList preIdxList, bool isSecVideo, ArrayList array_err)
        {
            // Error is only a placeholder: every exit of this method yields Success, so findings
            // reach the caller solely through array_err.
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

            // クリップ情報を取得
            ArrayList curClipStreamInfoAry = new ArrayList();
            ArrayList preClipStreamInfoAry = new ArrayList();
            // When neither list selects any stream, VRFY_MainVideoIsNotSelected is recorded
            // whatever isSecVideo is, and nothing else is compared.
            if (curIdxList.Count == 0 && preIdxList.Count == 0)
            {
                AuthAppResultCode err = AuthAppResultCode.VRFY_MainVideoIsNotSelected;
                array_err.Add(err);
                return new AuthAppResult(AuthAppResultCode.Success);
            }

            // isSecVideo chooses which stream arrays are compared. Both branches record a count
            // mismatch with the same code but, unlike the exits further down, do not stop, so the
            // per-index checks still run.
            if (isSecVideo)
            {
                // 同数かどうかチェック
                if (curIdxList.Count != preIdxList.Count)
                {
                    // セカンドビデオの数違い(3.4.9)
                    AuthAppResultCode err = AuthAppResultCode.VRFY_Different_Cur_Pre_Video_Num;
                    array_err.Add(err);
                }

                // The secondary video ClipStreamInfo entries of both clips are fetched; the values
                // in curIdxList and preIdxList are positions within these arrays.
                curClipStreamInfoAry = current.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryVideo);
                preClipStreamInfoAry = previous.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryVideo);

            }
            else
            {
                // 同数かどうかチェック
                if (curIdxList.Count != preIdxList.Count)
                {
                    // プライマリビデオの数違い(3.4.5)
                    AuthAppResultCode err = AuthAppResultCode.VRFY_Different_Cur_Pre_Video_Num;
                    array_err.Add(err);
                }

                curClipStreamInfoAry = current.GetClipStreamInfoArrayByStreamType(ClipStreamType.Video);
                preClipStreamInfoAry = previous.GetClipStreamInfoArrayByStreamType(ClipStreamType.Video);

            }
            // Walks the current clip's stream positions. A position i is checked only when
            // curIdxList selects it, and its slot in curIdxList must equal its slot in preIdxList.
            // Example: cur [0,2] and pre [0,2] pass at i=0 and i=2 and skip i=1, while pre [2,0]
            // fails at i=0 because IndexOf gives 0 against 1.
            for (int i = 0; i < curClipStreamInfoAry.Count; ++i)
            {

                // ArrayList.IndexOf compares with Equals, so only boxed int entries equal to i
                // match. An entry of another numeric type, such as a boxed ushort, gives -1 and
                // that position is skipped.
                int preCurIdxList = curIdxList.IndexOf(i);
                if (preCurIdxList != -1)
                {
                    // If the previous list holds the same stream in a different slot, or not at
                    // all, the primary or secondary PID error is recorded and the method stops
                    // with Success.
                    if (preIdxList.IndexOf(i) != preCurIdxList)
                    {
                        if (isSecVideo)
                        {
                            AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurSecVideo_PreSecVideo_PID;
                            array_err.Add(err);
                        }
                        else
                        {
                            AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurPriVideo_PrePriVideo_PID;
                            array_err.Add(err);
                        }
                        return new AuthAppResult(AuthAppResultCode.Success);
                    }

                    VideoAsset videoAsset = (VideoAsset)((ClipStreamInfo)curClipStreamInfoAry[i]).StreamAsset;
                    // preClipStreamInfoAry is indexed with the current clip's position, so the
                    // previous clip must have more than i streams of this type.
                    VideoAsset previousVideoAsset = (VideoAsset)((ClipStreamInfo)preClipStreamInfoAry[i]).StreamAsset;

                    // A coding type difference records one error and ends the whole comparison,
                    // since the switch below chooses a single codec comparer for both assets.
                    if (videoAsset.CodingType != previousVideoAsset.CodingType)
                    {
                        AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurVideo_PreVideo_CodingType;
                        array_err.Add(err);
                        return new AuthAppResult(AuthAppResultCode.Success);
                    }

                    // ビデオストリームの同一チェック
                    switch (videoAsset.CodingType)
                    {
                        case CodingType.Video_MPEG2:
                            // The flag is true here for primary and secondary video alike,
                            // independent of isSecVideo.
                            res = IsSameVideoStreamOfMpeg2(videoAsset, previousVideoAsset, true, array_err); break;
                        case CodingType.Video_MPEG4AVC:
                            res = IsSameVideoStreamOfAvc(videoAsset, previousVideoAsset, true, array_err); break;
                        case CodingType.Video_VC1:
                            res = IsSameVideoStreamOfVc1(videoAsset, previousVideoAsset, true, array_err); break;
                    }

                    // A failing codec comparer ends the loop, so later streams are not compared;
                    // the result is still rewritten to Success below.
                    if (!res.IsResultSuccess)
                        break;

                }
                
            }

            // Reached after the loop completes or after a failing comparer breaks it; either way
            // the caller sees Success.
            res.Code = AuthAppResultCode.Success;
            return res;
        }

        /// <summary>
        /// ビデオストリーム情報を比較して同一かどうかチェック(Seamless angle change版)
        /// </summary>
        /// <param name="mainClip">メインクリップ情報</param>
        /// <param name="angleClip">アングルクリップ情報</param>
        /// <param name="array_err">エラー情報</param>
        /// <returns></returns>
        private AuthAppResult IsSameVideoStreamForSeamlessAngleChange(ClipInfo mainClip, ClipInfo angleClip, ArrayList array_err)
        {
            // res is overwritten by each codec comparer call, so the returned value reflects only
            // the last stream pair compared, or Success when none was compared.
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);
            // Differing video counts record the number error and return before any per-stream
            // comparison.
            if (mainClip.VideoStreamNum != angleClip.VideoStreamNum)
            {
                // 2403
                AuthAppResultCode err = AuthAppResultCode.VRFY_Different_Cur_Pre_Video_Num;
                array_err.Add(err);
                return res;
            }

            ArrayList mainClipStreamInfoAry = mainClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.Video);
            ArrayList angleClipStreamInfoAry = angleClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.Video);

            // Streams are paired by position in each clip's video array. angleClipStreamInfoAry[i]
            // assumes the angle clip lists at least as many video entries as the main clip.
            for (int i = 0; i < mainClipStreamInfoAry.Count; ++i)
            {
                VideoAsset mainVideoAsset = (VideoAsset)((ClipStreamInfo)mainClipStreamInfoAry[i]).StreamAsset;
                VideoAsset angleVideoAsset = (VideoAsset)((ClipStreamInfo)angleClipStreamInfoAry[i]).StreamAsset;

                // A coding mismatch returns at once with Success, leaving the remaining stream
                // pairs uncompared.
                if (mainVideoAsset.CodingType != angleVideoAsset.CodingType)
                {
                    AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurVideo_PreVideo_CodingType;
                    array_err.Add(err);
                    return res;
                }

                // A coding type outside these three leaves res unchanged for this stream pair.
                switch (mainVideoAsset.CodingType)
                {
                    case CodingType.Video_MPEG2:
                        res = IsSameVideoStreamOfMpeg2(mainVideoAsset, angleVideoAsset, true, array_err);
                        break;
                    case CodingType.Video_MPEG4AVC:
                        res = IsSameVideoStreamOfAvc(mainVideoAsset, angleVideoAsset, true, array_err);
                        break;
                    case CodingType.Video_VC1:
                        res = IsSameVideoStreamOfVc1(mainVideoAsset, angleVideoAsset, true, array_err);
                        break;
                }
            }
            return res;
        }

        /// <summary>
        /// ビデオストリーム情報を比較して同一かどうかチェック(Seamless angle change版)
        /// </summary>
        /// <param name="mainClip">メインクリップ情報</param>
        /// <param name="angleClip">アングルクリップ情報</param>
        /// <param name="array_err">エラー情報</param>
        /// <returns></returns>
        private AuthAppResult IsSameSecVideoStreamForSeamlessAngleChange(ClipInfo mainClip, ClipInfo angleClip, ArrayList array_err)
        {
            // Uses the same positional pairing as the primary video version, but over secondary
            // video, and adds shortcuts for pairs that share an asset.
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);


            // Clips with no secondary video on either side have nothing to compare, so both counts
            // must be zero for this early Success. The & on two bools evaluates both sides and
            // gives the same result as &&.
            if (0 == mainClip.SecondaryVideoStreamNum & 0 == angleClip.SecondaryVideoStreamNum)
            {
                return res;
            }
            
            // A clip with secondary video paired with one without it also ends here; for example,
            // counts 1 and 0 record the number error.
            if (mainClip.SecondaryVideoStreamNum != angleClip.SecondaryVideoStreamNum)
            {
                // 2403からチェック
                AuthAppResultCode err = AuthAppResultCode.VRFY_Different_Cur_Pre_Video_Num;
                array_err.Add(err);
                return res;
            }

            ArrayList mainClipStreamInfoAry = mainClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryVideo);
            ArrayList angleClipStreamInfoAry = angleClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryVideo);

            for (int i = 0; i < mainClipStreamInfoAry.Count; ++i)
            {
                VideoAsset mainVideoAsset = (VideoAsset)((ClipStreamInfo)mainClipStreamInfoAry[i]).StreamAsset;
                VideoAsset angleVideoAsset = (VideoAsset)((ClipStreamInfo)angleClipStreamInfoAry[i]).StreamAsset;

                // Unlike the primary video version, a coding mismatch breaks out of the loop
                // instead of returning, so res keeps whatever the earlier pairs produced.
                if (mainVideoAsset.CodingType != angleVideoAsset.CodingType)
                {
                    AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurVideo_PreVideo_CodingType;
                    array_err.Add(err);
                    break;
                }
                // A matching asset ID, or failing that a matching file path, counts as the same
                // stream, and the codec comparison is skipped for that pair.
                if (mainVideoAsset.ID == angleVideoAsset.ID)
                {
                    //それぞれのビデオアセットIDが一致している場合
                    continue;
                }
                if (mainVideoAsset.FilePath == angleVideoAsset.FilePath)
                {
                    //それぞれのビデオアセットファイルパスが一致している場合
                    continue;
                }
                // res is overwritten for each pair sent to a comparer, so the returned value is
                // that of the last pair actually compared.
                switch (mainVideoAsset.CodingType)
                {
                    case CodingType.Video_MPEG2:
                        res = IsSameVideoStreamOfMpeg2(mainVideoAsset, angleVideoAsset, true, array_err); break;
                    case CodingType.Video_MPEG4AVC:
                        res = IsSameVideoStreamOfAvc(mainVideoAsset, angleVideoAsset, true, array_err); break;
                    case CodingType.Video_VC1:
                        res = IsSameVideoStreamOfVc1(mainVideoAsset, angleVideoAsset, true, array_err); break;
                }
            }
            return res;
        }

        /// <summary>
        /// ビデオストリーム情報を比較して同一かどうかチェック（Non-Seamless angle change版)
        /// </summary>
        /// <param name="mainClip">メインクリップ情報</param>
        /// <param name="angleClip">アングルクリップ情報</param>
        /// <param name="array_err">エラー情報</param>
        /// <returns></returns>
        private AuthAppResult IsSameVideoStreamForNonSeamlessAngleChange(ClipInfo mainClip, ClipInfo angleClip, ArrayList array_err)
        {
            // Returns Success on every path. The codec comparers' results below are discarded, so
            // only array_err carries findings.
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);
            if (mainClip.VideoStreamNum != angleClip.VideoStreamNum)
            {
                // 2403
                AuthAppResultCode err = AuthAppResultCode.VRFY_Different_Cur_Pre_Video_Num;
                array_err.Add(err);
                return res;
            }

            // Only each clip's VideoStream asset is compared here, not every entry in its video
            // stream array.
            VideoAsset mainVideoAsset = (VideoAsset)mainClip.VideoStream.StreamAsset;
            VideoAsset angleVideoAsset = (VideoAsset)angleClip.VideoStream.StreamAsset;
            if (mainVideoAsset.CodingType != angleVideoAsset.CodingType)
            {
                AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurVideo_PreVideo_CodingType;
                array_err.Add(err);
                return res;
            }

            switch (mainVideoAsset.CodingType)
            {
                case CodingType.Video_MPEG2:
                    // MPEG-2 and VC-1 use the ordinary comparers with false, while AVC goes to a
                    // dedicated non-seamless variant that takes no flag.
                    IsSameVideoStreamOfMpeg2(mainVideoAsset, angleVideoAsset, false, array_err); break;
                case CodingType.Video_MPEG4AVC:
                    IsSameVideoStreamOfAvcForNonSeamlessAngleChange(mainVideoAsset, angleVideoAsset, array_err); break;
                case CodingType.Video_VC1:
                    IsSameVideoStreamOfVc1(mainVideoAsset, angleVideoAsset, false, array_err); break;
            }

            return res;
        }

        /// <summary>
        /// オーディオストリーム情報を比較して同一かどうかチェック ※クリップを比較
        /// </summary>
        /// <param name="current">現クリップ</param>
        /// <param name="previous">一つ前のクリップ</param>
        /// <param name="curIdxList">現クリップのインデックスリスト</param>
        /// <param name="preIdxList"> 以前クリップのインデックスリスト</param>
        /// <param name="isSecAudio">セカンドオーディオストリームかどうか</param>
        /// <param name="array_err">エラー情報</param>
        private AuthAppResult IsSameAudioStream(ClipInfo current, ClipInfo previous, ArrayList curIdxList, ArrayList preIdxList, bool isSecAudio, ArrayList array_err)
        {
            // Error is a placeholder again: all exits return Success, and differences are reported
            // only in array_err.
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            //curIdxListとpreIdxListがすべて空の場合
            if (curIdxList.Count == 0 && preIdxList.Count == 0)
            {
                return new AuthAppResult(AuthAppResultCode.Success);
            }

            ArrayList curClipStreamInfoAry = new ArrayList();
            ArrayList preClipStreamInfoAry = new ArrayList();

            //現クリップのインデックスリストと以前のインデックスリストでセカンドオーディオストリームがあるとき
            if (isSecAudio)
            {
                // 同数かどうかチェック
                if (curIdxList.Count != preIdxList.Count)
                {
                    // セカンドオーディオの数違い(3.4.10)
                    AuthAppResultCode err = AuthAppResultCode.VRFY_Different_Cur_Pre_Audio_Num;
                    array_err.Add(err);
                }
                curClipStreamInfoAry = current.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryAudio);
                preClipStreamInfoAry = previous.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryAudio);
            }
            else
            {
                // 同数かどうかチェック
                if (curIdxList.Count != preIdxList.Count)
                {
                    // プライマリオーディオの数違い(3.4.6)
                    AuthAppResultCode err = AuthAppResultCode.VRFY_Different_Cur_Pre_Audio_Num;
                    array_err.Add(err);
                }
                curClipStreamInfoAry = current.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);
                preClipStreamInfoAry = previous.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);
            }
            // Uses the same slot rule as IsSameVideoStreamEX: a stream index selected in
            // curIdxList must sit in the same slot of preIdxList, or the audio PID error is
            // recorded and the method returns.
            for (int i = 0; i < curClipStreamInfoAry.Count; ++i)
            {

                int preCurIdxList = curIdxList.IndexOf(i);
                if (preCurIdxList != -1)
                {
                    if (preIdxList.IndexOf(i) != preCurIdxList)
                    {
                        if (isSecAudio)
                        {
                            AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurSecAudio_PreSecAudio_PID;
                            array_err.Add(err);

                        }
                        else
                        {
                            AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurPriAudio_PrePriAudio_PID;
                            array_err.Add(err);
                        }
                        return new AuthAppResult(AuthAppResultCode.Success);
                    }

                    AudioAsset audioAsset = (AudioAsset)((ClipStreamInfo)curClipStreamInfoAry[i]).StreamAsset;
                    // preClipStreamInfoAry is read at the current clip's position, so the previous
                    // clip needs more than i audio entries.
                    AudioAsset previousAudioAsset = (AudioAsset)((ClipStreamInfo)preClipStreamInfoAry[i]).StreamAsset;

                    // A coding type difference records one error and ends the whole comparison.
                    if (audioAsset.CodingType != previousAudioAsset.CodingType)
                    {
                        AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAudio_PreAudio_CodingType;
                        array_err.Add(err);
                        return new AuthAppResult(AuthAppResultCode.Success);
                    }

                    // オーディオストリームの同一チェック
                    switch (audioAsset.CodingType)
                    {
                        case CodingType.Audio_Wave:
                            res = IsSameAudioStreamOfLpcm(audioAsset, previousAudioAsset, array_err); break;
                        case CodingType.Audio_AC3:
                            res = IsSameAudioStreamOfAc3(audioAsset, previousAudioAsset, array_err); break;
                        case CodingType.Audio_DolbyDigitalPlus_Primary:
                            res = IsSameAudioStreamOfDdp(audioAsset, previousAudioAsset, array_err); break;
                        case CodingType.Audio_DolbyDigitalPlus_Secondary:
                            res = IsSameAudioStreamOfDdpForSecondary(audioAsset, previousAudioAsset, array_err); break;
                        case CodingType.Audio_DolbyLossless:
                            res = IsSameAudioStreamOfDdl(audioAsset, previousAudioAsset, array_err); break;
                        case CodingType.Audio_DTS:
                            res = IsSameAudioStreamOfDts(audioAsset, previousAudioAsset, array_err); break;
                        case CodingType.Audio_DTSHD:
                            res = IsSameAudioStreamOfDtsHd(audioAsset, previousAudioAsset, array_err); break;
                        case CodingType.Audio_DTSHDLBR_Secondary:
                            res = IsSameAudioStreamOfDtsHdLbrForSecondary(audioAsset, previousAudioAsset, array_err); break;
                    }

                    // A failing comparer stops the loop, but the result is then forced to Success
                    // below.
                    if (!res.IsResultSuccess)
                        break;

                }
                
            }
            res.Code = AuthAppResultCode.Success;
            return res;
        }

        /// <summary>
        /// オーディオストリーム情報を比較して同一かどうかチェック(SeamlessAngleChangeクリップ版)
        /// </summary>
        /// <param name="mainClip">メインクリップ情報</param>
        /// <param name="angleClip">アングルクリップ情報</param>
        /// <param name="array_err">エラー情報</param>
        /// <returns></returns>
        private AuthAppResult IsSameAudioStreamForSeamlessAngleChange(PlayItem playItem, ClipInfo mainClip, ClipInfo angleClip, ArrayList array_err)
        {
            // res changes only where a codec comparer is called (AC3, DDP, DTS, or DTS-HD classed
            // as DTSAudio). The other branches only add to array_err and leave res as it is.
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);

            // No primary audio on either clip means there is nothing to compare.
            if (0 == mainClip.PrimaryAudioStreamNum & 0 == angleClip.PrimaryAudioStreamNum)
            {
                return res;
            }

            
            // Differing primary audio counts end the check after a single error.
            if (mainClip.PrimaryAudioStreamNum != angleClip.PrimaryAudioStreamNum)
            {
                // 2404からチェック
                AuthAppResultCode err = AuthAppResultCode.VRFY_Different_Cur_Pre_Audio_Num;
                array_err.Add(err);
                return res;
            }

            ArrayList mainClipStreamInfoAry = mainClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);
            ArrayList angleClipStreamInfoAry = angleClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio);
            // Pairs primary audio streams by position, indexing the angle array with the main
            // clip's position.
            for (int i = 0; i < mainClipStreamInfoAry.Count; ++i)
            {
                AudioAsset mainAudioAsset = (AudioAsset)((ClipStreamInfo)mainClipStreamInfoAry[i]).StreamAsset;
                AudioAsset angleAudioAsset = (AudioAsset)((ClipStreamInfo)angleClipStreamInfoAry[i]).StreamAsset;

                // A coding type mismatch breaks out of the loop, so later audio pairs are not
                // examined.
                if (mainAudioAsset.CodingType != angleAudioAsset.CodingType)
                {
                    AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAudio_PreAudio_CodingType;
                    array_err.Add(err);
                    break;
                }

                // Inside this switch, break leaves only the switch and moves on to the next stream
                // pair. The continue in the DTS-HD case skips straight to the next pair.
                switch (mainAudioAsset.CodingType)
                {
                    case CodingType.Audio_Wave:
                    case CodingType.Audio_DolbyLossless:
                        {
                            //15.9.8 ddl→lpcmのパターンはlpcm方式、※ここで間違うと次が連鎖エラー
                            if (playItem.Is_different_audios)
                            {
                                AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_PlayItemIsSetDifferentAudios;
                                array_err.Add(err);
                                break;
                            }
                            else
                            {
                                if (IsSameAudioStreamForIsDifferentAudios(mainAudioAsset, angleAudioAsset))
                                {
                                    break;
                                }
                                else
                                {
                                    AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_CurAudio_PreAudio_DifferentAudios;
                                    array_err.Add(err);
                                    break;
                                }
                            }
                        }
                    case CodingType.Audio_DTSHD:
                        {
                            // Each DTS-HD asset is classed by its first ExtensionAssignment entry:
                            // 5 gives DTSHDAudioExceptXLL and any other value gives DTSAudio. An
                            // asset that is not an AudioDtsHD stays Undefined.
                            StreamCodingType mainStreamCodingType = StreamCodingType.Undefined;
                            if (((ClipStreamInfo)mainClipStreamInfoAry[i]).StreamAsset is AudioDtsHD)
                            {
                                AudioDtsHD mAudioDtsHD = (AudioDtsHD)((ClipStreamInfo)mainClipStreamInfoAry[i]).StreamAsset;
                                if (mAudioDtsHD.ExtensionAssignment[0] != 5)
                                {
                                    mainStreamCodingType = StreamCodingType.DTSAudio;  //最初のエクステンションが3の場合はDTS
                                }
                                else
                                {
                                    mainStreamCodingType = StreamCodingType.DTSHDAudioExceptXLL;  //最初のエクステンションが5の場合はDTS-HD
                                }
                            }

                            StreamCodingType angleStreamCodingType = StreamCodingType.Undefined;
                            if (((ClipStreamInfo)angleClipStreamInfoAry[i]).StreamAsset is AudioDtsHD)
                            {
                                AudioDtsHD aAudioDtsHD = (AudioDtsHD)((ClipStreamInfo)angleClipStreamInfoAry[i]).StreamAsset;
                                if (aAudioDtsHD.ExtensionAssignment[0] != 5)
                                {
                                    angleStreamCodingType = StreamCodingType.DTSAudio;  //最初のエクステンションが3の場合はDTS
                                }
                                else
                                {
                                    angleStreamCodingType = StreamCodingType.DTSHDAudioExceptXLL;  //最初のエクステンションが5の場合はDTS-HD
                                }
                            }


                            // If both sides stay Undefined they compare equal and fall into the
                            // non-DTSAudio branch below, which applies the Is_different_audios
                            // rules.
                            if (mainStreamCodingType != angleStreamCodingType)
                            {
                                AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAudio_PreAudio_CodingType;
                                array_err.Add(err);
                                continue;
                            }
                            else
                            {
                                // When both sides class as DTSAudio, the DTS-HD comparer runs
                                // whether or not Is_different_audios is set.
                                if (mainStreamCodingType == StreamCodingType.DTSAudio)
                                {
                                    res = IsSameAudioStreamOfDtsHd(mainAudioAsset, angleAudioAsset, array_err);
                                    break;
                                }
                                else
                                {
                                    // When both sides class as DTSHDAudioExceptXLL, the LPCM rule
                                    // applies: the flag being set is an error, and otherwise
                                    // IsSameAudioStreamForIsDifferentAudios must hold.
                                    if (playItem.Is_different_audios)
                                    {
                                        AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_PlayItemIsSetDifferentAudios;
                                        array_err.Add(err);
                                        break;
                                    }
                                    else
                                    {
                                        if (IsSameAudioStreamForIsDifferentAudios(mainAudioAsset, angleAudioAsset))
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_CurAudio_PreAudio_DifferentAudios;
                                            array_err.Add(err);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    case CodingType.Audio_AC3:
                        {
                            // For AC3, DDP and DTS the flag works the other way round from LPCM.
                            // With Is_different_audios set, the codec comparer checks the pair;
                            // with it clear, the pair must pass
                            // IsSameAudioStreamForIsDifferentAudios.
                            if (playItem.Is_different_audios)
                            {
                                res = IsSameAudioStreamOfAc3(mainAudioAsset, angleAudioAsset, array_err);
                                break;
                            }
                            else
                            {
                                if (IsSameAudioStreamForIsDifferentAudios(mainAudioAsset, angleAudioAsset))
                                {
                                    break;
                                }
                                else
                                {
                                    AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_CurAudio_PreAudio_DifferentAudios;
                                    array_err.Add(err);
                                    break;
                                }
                            }

                        }
                    case CodingType.Audio_DolbyDigitalPlus_Primary:
                        {
                            if (playItem.Is_different_audios)
                            {
                                // res takes the DDP comparer's result, replacing any value left by
                                // an earlier stream pair.
                                res = IsSameAudioStreamOfDdp(mainAudioAsset, angleAudioAsset, array_err);
                                break;
                            }
                            else
                            {
                                if (IsSameAudioStreamForIsDifferentAudios(mainAudioAsset, angleAudioAsset))
                                {
                                    break;
                                }
                                else
                                {
                                    AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_CurAudio_PreAudio_DifferentAudios;
                                    array_err.Add(err);
                                    break;
                                }
                            }
                        }

                    case CodingType.Audio_DTS:
                        {

                            if (playItem.Is_different_audios)
                            {
                                // res takes the DTS comparer's result. Because this is the last
                                // case, a DTS pair decides the return value whenever it is the
                                // final compared pair.
                                res = IsSameAudioStreamOfDts(mainAudioAsset, angleAudioAsset, array_err);
                                break;
                            }
                            else
                            {
                                if (IsSameAudioStreamForIsDifferentAudios(mainAudioAsset, angleAudioAsset))
                                {
                                    break;
                                }
                                else
                                {
                                    AuthAppResultCode err = AuthAppResultCode.VRFY_InvalidSeamlessAngleChange_CurAudio_PreAudio_DifferentAudios;
                                    array_err.Add(err);
                                    break;
                                }
                            }
                        }

                }
            }

            // The result comes from the last codec comparer that ran, or is Success when none ran;
            // every other finding is in array_err.
            return res;
        }

        /// <summary>
        /// オーディオストリーム情報を比較して同一かどうかチェック(Seamless angle change AV版)
        /// </summary>
        /// <param name="mainClip">メインクリップ情報</param>
        /// <param name="angleClip">アングルクリップ情報</param>
        /// <param name="array_err">エラー情報</param>
        /// <returns></returns>
        private AuthAppResult IsSameSecAudioStreamForSeamlessAngleChange(ClipInfo mainClip, ClipInfo angleClip, ArrayList array_err)
        {
            // Both secondary audio counts being zero returns Success at once. Differing counts
            // record one error and return.
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);
            if (0 == mainClip.SecondaryAudioStreamNum & 0 == angleClip.SecondaryAudioStreamNum)
            {
                return res;
            }
            
            if (mainClip.SecondaryAudioStreamNum != angleClip.SecondaryAudioStreamNum)
            {
                // 2404からチェック
                AuthAppResultCode err = AuthAppResultCode.VRFY_Different_Cur_Pre_Audio_Num;
                array_err.Add(err);
                return res;
            }

            ArrayList mainClipStreamInfoAry = mainClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryAudio);
            ArrayList angleClipStreamInfoAry = angleClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryAudio);
            // Pairs secondary audio streams by position; a coding type mismatch breaks the loop
            // and leaves later pairs unchecked.
            for (int i = 0; i < mainClipStreamInfoAry.Count; ++i)
            {
                AudioAsset mainAudioAsset = (AudioAsset)((ClipStreamInfo)mainClipStreamInfoAry[i]).StreamAsset;
                AudioAsset angleAudioAsset = (AudioAsset)((ClipStreamInfo)angleClipStreamInfoAry[i]).StreamAsset;

                if (mainAudioAsset.CodingType != angleAudioAsset.CodingType)
                {
                    AuthAppResultCode err = AuthAppResultCode.VRFY_Different_CurAudio_PreAudio_CodingType;
                    array_err.Add(err);
                    break;
                }
                // A pair that passes IsSameAudioStreamForIsDifferentAudios is skipped with no
                // codec comparison.
                if (IsSameAudioStreamForIsDifferentAudios(mainAudioAsset, angleAudioAsset))
                {
                    continue;
                }
                // Only the two secondary codecs have a detailed comparison. Any other coding type
                // passes with no further check, and res keeps the last comparer's result.
                switch (mainAudioAsset.CodingType)
                {
                    case CodingType.Audio_DolbyDigitalPlus_Secondary:
                        res = IsSameAudioStreamOfDdpForSecondary(mainAudioAsset, angleAudioAsset, array_err); break;
                    case CodingType.Audio_DTSHDLBR_Secondary:
                        res = IsSameAudioStreamOfDtsHdLbrForSecondary(mainAudioAsset, angleAudioAsset, array_err); break;
                }
            }
            return res;
        }
    }
}
