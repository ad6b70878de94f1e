/*
 * Compares the streams of a play item or sub play item with those of the one before it and reports
 * where they differ. IsSameSTN_table walks two PlayItems' STN tables type by type. It compares
 * stream counts, then for each entry the stream references, the clip stream attributes and, for
 * secondary streams, the combination info. CheckSpConnectConditionBetweenAVStreams compares the
 * used-stream lists of two SubPlayItems in synchronized sub paths. All checks share m_option:
 * Interrupt returns the first mismatch code at once. Otherwise each mismatch is recorded with
 * SetErrorCode and the check goes on. Missing objects end a check in either mode.
 */
using System.IO;
using System.Windows.Forms;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;

using QuareTor.Client.ProjectManager;

using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;

using QuareTor.Common.Exceptions;
using QuareTor.Resource;
using QuareTor.Library;

namespace QuareTor.Library.BD
{
    /// <summary>
    /// class that Check the verification of streams
    /// </summary>
    public partial class VerifyClipStream : VerifyBase
    {
        /// <summary>
        /// Check conditions of ConnectCondition=5 or =6
        /// </summary>
        /// <param name="playList"></param>
        /// <param name="subPath"></param>
        /// <param name="subPlayItem"></param>
        /// <param name="previousSubPlayItem"></param>
        /// <param name="subPlayItemIdx"></param>
        /// <returns></returns>
        private AuthAppResult CheckSpConnectConditionBetweenAVStreams(                                                                PlayList playList,                                                                SubPath subPath,                                                                SubPlayItem subPlayItem,                                                                SubPlayItem previousSubPlayItem,                                                                int subPlayItemIdx)
        {
            // The result starts as Error. It becomes Success only after a handled sub-path type
            // has run all its comparisons, so every earlier return carries Error or a more
            // specific code.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

            // Both items must have a clip. In non-Interrupt mode a missing clip does not stop the
            // method: the code is recorded and execution falls through to the clip info lookup
            // below.
            if (!subPlayItem.HasClip || !previousSubPlayItem.HasClip)
            {
                ret.Code = AuthAppResultCode.VRFY_ConectCond_SubPlayItemHasNotClip; //-2229;
                // In Interrupt mode the no-clip code is returned right away.
                if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                {
                    return ret;
                }
                else
                {
                    // When both items lack a clip, the else-if means only the current item gets
                    // the error recorded.
                    if(!subPlayItem.HasClip){
                        SetErrorCode(ObjectType.SubPlayItem, subPlayItem.ID, ret.Code);
                    } else if( !previousSubPlayItem.HasClip){
                        SetErrorCode(ObjectType.SubPlayItem, previousSubPlayItem.ID, ret.Code);
                    }
                }
            }
            // Clip infos are looked up by each item's ClipInfoID. A null for either ends the check
            // with SubPlayHasNotClip in both option modes, unlike the HasClip check above.
            ClipInfo clipInfo = GetClipInfo(subPlayItem.ClipInfoID);
            ClipInfo previousClipInfo = GetClipInfo(previousSubPlayItem.ClipInfoID);
            if (clipInfo == null || previousClipInfo == null)
            {
                ret.Code = AuthAppResultCode.VRFY_ConectCond_SubPlayHasNotClip; //-2231;
                return ret;
            }
            // This empty list is passed to every comparison below as the last argument. Nothing is
            // added to it in this method.
            ArrayList firstPlayItemENSTList = new ArrayList();
            // Only the OutOfMux_Sync_PiP_MoreES and InMux_Sync_PiP sub-path types get stream
            // comparisons. Every other type returns before the Success assignment.
            switch (subPath.SubPathType)
            {
                case SubPathType.OutOfMux_Sync_PiP_MoreES://  = 5, // Out of Syn On Timeline of Primary-path (Secondary Audio)                                       
                case SubPathType.InMux_Sync_PiP:// = 7,  // Synchronous Picture-in-Picture presentation path
                    // SubPath is only for Out_Of_Syn_On_Timeline_of_PrimaryPath and Synchronous_Picture-in-Picture_presentation_path
                    // 　PlayItem：the PlayItems that the paths in Main Path and Sub Paths are synchronized with as declared in SyncPlayItemId.
                    SubPlayItem firstSubPlayItem = null;
                    SubPlayItem secondSubPlayItem = null;
                    // Each item is swapped for the item at index 0 among the sub play items
                    // synchronized with the same play item, so the comparison always uses that
                    // first item. Example: if subPlayItem is the second item synced to
                    // Sync_PlayItem_id 3, the lookup takes index 0 for id 3 and compares that item
                    // instead.
                    if (subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID) == 0)
                    {
                        firstSubPlayItem = subPlayItem;
                    }
                    else
                    {
                        // 該当SubPlayItem の同期先 SubpalyItemを返す
                        long firstSubPlayItemID = subPath.GetSubPlayItemIDByIdxSameSyncPI((int)subPlayItem.Sync_PlayItem_id, 0);
                        // This lookup may give null. That case is caught after both sides are
                        // resolved.
                        firstSubPlayItem = subPath.GetSubPlayItemByID(firstSubPlayItemID);
                    }

                    // The previous item goes through the same resolution. secondSubPlayItem always
                    // stands for the previous side and firstSubPlayItem for the current side.
                    if (subPath.GetSubPlayItemIdxSameSyncPI(previousSubPlayItem.ID) == 0)
                    {
                        secondSubPlayItem = previousSubPlayItem;
                    }
                    else
                    {
                        long secondSubPlayItemID = subPath.GetSubPlayItemIDByIdxSameSyncPI((int)previousSubPlayItem.Sync_PlayItem_id, 0);
                        secondSubPlayItem = subPath.GetSubPlayItemByID(secondSubPlayItemID);
                    }

                    // If either side cannot be resolved, the check ends with Error in both modes.
                    if (firstSubPlayItem == null || secondSubPlayItem == null)
                    {
                        ret.Code = AuthAppResultCode.Error;
                        return ret;
                    }
                    // Clip index 0 is passed to both lookups so that the two lists are built the
                    // same way and can be compared position by position.
                    ArrayList firstSubPlayItemENSTList = ClipStreamLib.GetUsedStreamList(                                                       m_prjMng,                                                       firstSubPlayItem ,                                                       0 );

                    // The previous side's list is built with the same arguments so that both lists
                    // line up position by position.
                    ArrayList secondSubPlayItemENSTList = ClipStreamLib.GetUsedStreamList(                                                          m_prjMng,                                                          secondSubPlayItem,                                                          0 );

                    ArrayList firstTypeStreamList = null;
                    ArrayList secondTypeStreamList = null;

                    // A null used-stream list for either side ends the check with Error.
                    if (firstSubPlayItemENSTList == null || secondSubPlayItemENSTList == null)
                    {
                        ret.Code = AuthAppResultCode.Error;
                        return ret;
                    }

                    // The outer lists are read at positions 1, 2, 3, 5 and 6, and each element is
                    // cast to ArrayList. An index beyond an outer list's count throws
                    // ArgumentOutOfRangeException, so those positions must exist in what
                    // GetUsedStreamList returns.
                    firstTypeStreamList = (ArrayList)firstSubPlayItemENSTList[1];
                    secondTypeStreamList = (ArrayList)secondSubPlayItemENSTList[1];
                    

                    // Must be the same as the one of the AudioStreams of the Primary PlayItem
                    IsSameAudioStream(clipInfo,                                      previousClipInfo,                                      firstTypeStreamList,                                      secondTypeStreamList,                                      false,                                      firstPlayItemENSTList);

                    // Check equality of PG streams if is it displayed simultaneously
                    firstTypeStreamList = (ArrayList)firstSubPlayItemENSTList[2];
                    secondTypeStreamList = (ArrayList)secondSubPlayItemENSTList[2];

                    // The PG lists at position 2 are compared with the same two clip infos and the
                    // shared empty list.
                    IsSamePGStream(clipInfo,                                   previousClipInfo,                                   firstTypeStreamList,                                   secondTypeStreamList,                                     firstPlayItemENSTList);

                    // Check equality of IG streams if is it displayed simultaneously
                    firstTypeStreamList = (ArrayList)firstSubPlayItemENSTList[3];
                    secondTypeStreamList = (ArrayList)secondSubPlayItemENSTList[3];
                    // The IG lists at position 3 follow the same pattern.
                    IsSameIGStream(clipInfo,                                   previousClipInfo,                                   firstTypeStreamList,                                   secondTypeStreamList,                                    firstPlayItemENSTList);

                    // Must be the same as one of the Audio stream of the primary PlayItem
                    firstTypeStreamList = (ArrayList)firstSubPlayItemENSTList[5];
                    secondTypeStreamList = (ArrayList)secondSubPlayItemENSTList[5];
                    // Position 5 goes through the same audio comparison as position 1, but with
                    // the flag argument set to true instead of false.
                    IsSameAudioStream(clipInfo,                                      previousClipInfo,                                      firstTypeStreamList,                                      secondTypeStreamList,                                      true,                                      firstPlayItemENSTList);

                    // Check equality of video streams to the (B)-video stream simultaneously
                    firstTypeStreamList = (ArrayList)firstSubPlayItemENSTList[6];
                    secondTypeStreamList = (ArrayList)secondSubPlayItemENSTList[6];
                    // Position 6 is compared with IsSameVideoStreamEX and the flag set to true.
                    // None of the five comparison calls has its return value read here, so once
                    // they return the method goes on to Success.
                    IsSameVideoStreamEX( clipInfo,                                      previousClipInfo,                                       firstTypeStreamList,                                       secondTypeStreamList,                                       true,                                       firstPlayItemENSTList);
                    break;
                // Asynchronous PiP sub paths and any unlisted type return ret unchanged. It still
                // holds Error, or the no-clip code if the HasClip check set it in non-Interrupt
                // mode.
                case SubPathType.OutOfMux_ASync_PiP://                = 6,  //In Mux with Primary stream
                default: // リストにはなし
                    return ret;
            }
            // Reached only after a handled sub-path type has finished all five comparisons.
            ret.Code = AuthAppResultCode.Success;
            return ret;
        }

        /// <summary>
        /// Check the STN table
        /// </summary>
        /// <param name="playItem"></param>
        /// <param name="previousPlayItem"></param>
        /// <returns></returns>
        private AuthAppResult IsSameSTN_table(PlayItem playItem, PlayItem previousPlayItem)
        {
            // Starts as Success. In non-Interrupt mode, recorded mismatches may leave a code in
            // ret, and the final block resets it. Callers see a non-Success code only for an
            // Interrupt-mode mismatch or a structural Error.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
            // Iterates StreamType values from Video through SecondaryVideo by casting through int,
            // so it relies on those values being consecutive. Any value in that range without a
            // case below makes the method return Error.
            for (int streamType = (int)StreamType.Video; streamType <= (int)StreamType.SecondaryVideo; ++streamType)
            {
                int num = playItem.GetStreamNum((StreamType)streamType);
                // Counts must match before entries are compared by index. Example: 2 primary audio
                // streams now and 3 before records the count code with the stream type name. No
                // audio entries are compared, and the loop moves to the next type.
                if (num != previousPlayItem.GetStreamNum((StreamType)streamType))
                {
                    // In Interrupt mode this count code is the method's result. Otherwise it is
                    // recorded with the type string and may be overwritten by later checks.
                    ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_StreamNum_InSTN; //-3300;
                    if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                    {
                        return ret;
                    }
                    else
                    {
                        string strTemp = GetStreamTypeString((StreamType)streamType);
                        SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code, strTemp);
                    }
                }
                else
                {
                    // Entries are paired only by position, so the n-th stream of the current table
                    // is compared with the n-th stream of the previous table.
                    for (int streamIndex = 0; streamIndex < num; ++streamIndex)
                    {
                        switch ((StreamType)streamType)
                        {
                            case StreamType.Video:
                            case StreamType.PrimaryAudio:
                            case StreamType.PG_TextST:
                            case StreamType.IG:
                                {
                                    // A null entry at an index below the reported count is a
                                    // structural failure and returns Error in either mode.
                                    PlayItemStreamInf streamInf = playItem.GetStreamFromSTN_table((StreamType)streamType, streamIndex);
                                    if (streamInf == null)
                                    {
                                        ret.Code = AuthAppResultCode.Error;
                                        return ret;
                                    }
                                    PlayItemStreamInf previousStreamInf = previousPlayItem.GetStreamFromSTN_table((StreamType)streamType, streamIndex);
                                    if (previousStreamInf == null)
                                    {
                                        ret.Code = AuthAppResultCode.Error;
                                        return ret;
                                    }
                                    ret = IsSameStreamInfInSTN_table(playItem, streamInf, previousStreamInf);
                                    // Shared rule for every call here: a non-Success result ends
                                    // the method under Interrupt, or when it is Error. In
                                    // non-Interrupt mode the shown callees record their own
                                    // mismatches and return Success unless something is missing,
                                    // so only Error stops the loop.
                                    if (AuthAppResultCode.Success != ret.Code && (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option || AuthAppResultCode.Error == ret.Code))
                                    {
                                        return ret;
                                    }
                                    break;
                                }
                            case StreamType.SecondaryAudio:
                                {
                                    // Secondary audio goes through the shared entry and attribute
                                    // checks. Its combination info with primary audio is then
                                    // compared.
                                    PlayItemStreamInf_SecAudio streamInf = playItem.GetSecondaryAudioStreamFromSTN_table(streamIndex);
                                    if (streamInf == null)
                                    {
                                        ret.Code = AuthAppResultCode.Error;
                                        return ret;
                                    }
                                    PlayItemStreamInf_SecAudio previousStreamInf = previousPlayItem.GetSecondaryAudioStreamFromSTN_table(streamIndex);
                                    if (previousStreamInf == null)
                                    {
                                        ret.Code = AuthAppResultCode.Error;
                                        return ret;
                                    }
                                    // The secondary-audio entry is passed to the same shared check
                                    // used for the other types.
                                    ret = IsSameStreamInfInSTN_table(playItem, streamInf, previousStreamInf);
                                    if (AuthAppResultCode.Success != ret.Code && (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option || AuthAppResultCode.Error == ret.Code))
                                    {
                                        return ret;
                                    }
                                    // Runs only when the shared stream checks did not stop the
                                    // method. Its result follows the same stop rule.
                                    ret = IsSameCombInfoSecAudioToPriAudio(playItem,                                             streamInf.CombInfoPriAudio,                                             previousStreamInf.CombInfoPriAudio);
                                    if (AuthAppResultCode.Success != ret.Code && (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option || AuthAppResultCode.Error == ret.Code))
                                    {
                                        return ret;
                                    }
                                    break;
                                }
                            case StreamType.SecondaryVideo:
                                {
                                    // Secondary video gets two combination checks after the shared
                                    // ones: the PiP audio references, then the PiP text subtitle
                                    // references, in that order. Each can stop the method under
                                    // the same rule.
                                    PlayItemStreamInf_SecVideo streamInf = playItem.GetSecondaryVideoStreamFromSTN_table(streamIndex);
                                    if (streamInf == null)
                                    {
                                        ret.Code = AuthAppResultCode.Error;
                                        return ret;
                                    }
                                    PlayItemStreamInf_SecVideo previousStreamInf = previousPlayItem.GetSecondaryVideoStreamFromSTN_table(streamIndex);
                                    if (previousStreamInf == null)
                                    {
                                        ret.Code = AuthAppResultCode.Error;
                                        return ret;
                                    }
                                    ret = IsSameStreamInfInSTN_table(playItem, streamInf, previousStreamInf);
                                    if (AuthAppResultCode.Success != ret.Code && (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option || AuthAppResultCode.Error == ret.Code))
                                    {
                                        return ret;
                                    }
                                    ret = IsSameCombInfoSecVideoToSecAudio(playItem,                                              streamInf.CombInfoCombInfoPiPAudio,                                              previousStreamInf.CombInfoCombInfoPiPAudio);
                                    if (AuthAppResultCode.Success != ret.Code && (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option || AuthAppResultCode.Error == ret.Code))
                                    {
                                        return ret;
                                    }
                                    ret = IsSameCombInfoSecVideoToPGTextST(playItem,                                                streamInf.CombInfoPiPTextST,                                                previousStreamInf.CombInfoPiPTextST);
                                    if (AuthAppResultCode.Success != ret.Code && (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option || AuthAppResultCode.Error == ret.Code))
                                    {
                                        return ret;
                                    }
                                    break;
                                }
                            default:
                                // Reached for a stream type inside the loop range that has no case
                                // here. The method returns Error whatever the option is.
                                ret.Code = AuthAppResultCode.Error;
                                return ret;
                        }   // switch
                    }  // for

                }   // else
            } // for
            // Clears any mismatch code left in ret so that a completed run returns Success.
            // Earlier mismatches remain only as recorded errors.
            if (AuthAppResultCode.Success != ret.Code)
            {
                ret.Code = AuthAppResultCode.Success;
            }
            return ret;
        }

        /// <summary>
        /// Check the STN Table EX
        /// </summary>
        /// <param name="playItem"></param>
        /// <param name="streamInf"></param>
        /// <param name="preStreamInf"></param>
        /// <returns></returns>
        private AuthAppResult IsSameStreamInfInSTN_table(PlayItem playItem, PlayItemStreamInf streamInf, PlayItemStreamInf preStreamInf)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);

            // Entry references are compared first. In non-Interrupt mode the entry check returns
            // Success after recording a mismatch, so the attribute comparison still runs.
            ret = IsSameStreamEntryInSTN_table(playItem, streamInf, preStreamInf);
            if (AuthAppResultCode.Success != ret.Code && (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option || AuthAppResultCode.Error == ret.Code))
            {
                return ret;
            }
            // The attribute result is returned as is. Its shown per-type callees already reset
            // their own mismatch codes in non-Interrupt mode.
            ret = IsSameStreamAttributesInSTN_table(playItem, streamInf, preStreamInf);
            return ret;
        }

        /// <summary>
        /// Check the stream entity for STN Table
        /// </summary>
        /// <param name="playItem"></param>
        /// <param name="streamInf"></param>
        /// <param name="preStreamInf"></param>
        /// <returns></returns>
        private AuthAppResult IsSameStreamEntryInSTN_table(PlayItem playItem,                                          PlayItemStreamInf streamInf,                                          PlayItemStreamInf preStreamInf)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);

            // Entry types must match before any references are compared, because each entry type
            // keeps its references in a different block: Type1Inf, Type2Inf or Type3Inf.
            if (streamInf.StreamEntry.EntryType != preStreamInf.StreamEntry.EntryType)
            {
                ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_StreamEntryType_InSTN; //-3301;
                if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                {
                    return ret;
                }
                else
                {
                    string strTemp = GetObjectTypeString(streamInf.StreamObjectType);
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code, strTemp);
                }
                // After recording a type mismatch the method returns Success without comparing any
                // fields. In that case only one error is recorded for the entry.
                ret.Code = AuthAppResultCode.Success;
                return ret;
            }

            // The current entry's type selects which reference fields to compare. By this point it
            // equals the previous entry's type.
            if (StreamEntryType.UsedByPlayItem == streamInf.StreamEntry.EntryType)
            {
                // Play-item entries compare only the stream PID in the main clip.
                if (streamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip != preStreamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip)
                {
                    ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_RefToStreamPID_InSTN; //-3302;
                    if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                    {
                        return ret;
                    }
                    else
                    {
                        string strTemp = GetObjectTypeString(streamInf.StreamObjectType);
                        SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code, strTemp);
                    }
                }
            }
            else if (StreamEntryType.UsedBySubPath == streamInf.StreamEntry.EntryType)
            {
                // Sub-path entries compare the sub path ID, the sub clip entry ID and the sub clip
                // PID independently. Up to three errors can be recorded for one entry.
                if (streamInf.StreamEntry.Type2Inf.ref_to_SubPath_id != preStreamInf.StreamEntry.Type2Inf.ref_to_SubPath_id)
                {
                    ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_RefToSubPathId_InSTN; //-3303;
                    if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                    {
                        return ret;
                    }
                    else
                    {
                        string strTemp = GetObjectTypeString(streamInf.StreamObjectType);
                        SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code, strTemp);
                    }
                }
                if (streamInf.StreamEntry.Type2Inf.ref_to_SubClip_entry_id != preStreamInf.StreamEntry.Type2Inf.ref_to_SubClip_entry_id)
                {
                    ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_RefToSubClipEntryId_InSTN; //-3304;
                    if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                    {
                        return ret;
                    }
                    else
                    {
                        string strTemp = GetObjectTypeString(streamInf.StreamObjectType);
                        SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code, strTemp);
                    }
                }
                // The sub clip PID difference reuses the RefToStreamPID code that main clip PID
                // differences use, so the code alone does not show which clip is meant.
                if (streamInf.StreamEntry.Type2Inf.ref_to_stream_PID_of_subClip != preStreamInf.StreamEntry.Type2Inf.ref_to_stream_PID_of_subClip)
                {
                    ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_RefToStreamPID_InSTN; //-3302;
                    if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                    {
                        return ret;
                    }
                    else
                    {
                        string strTemp = GetObjectTypeString(streamInf.StreamObjectType);
                        SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code, strTemp);
                    }
                }
            }
            else if (StreamEntryType.UsedBySubPathInMux == streamInf.StreamEntry.EntryType)
            {
                // In-mux sub-path entries compare the sub path ID and the stream PID in the main
                // clip. Each difference is recorded separately.
                if (streamInf.StreamEntry.Type3Inf.ref_to_SubPath_id != preStreamInf.StreamEntry.Type3Inf.ref_to_SubPath_id)
                {
                    ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_RefToSubPathId_InSTN; //-3303;
                    if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                    {
                        return ret;
                    }
                    else
                    {
                        string strTemp = GetObjectTypeString(streamInf.StreamObjectType);
                        SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code, strTemp);
                    }
                }
                if (streamInf.StreamEntry.Type3Inf.ref_to_stream_PID_of_mainClip != preStreamInf.StreamEntry.Type3Inf.ref_to_stream_PID_of_mainClip)
                {
                    ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_RefToStreamPID_InSTN; //-3302;
                    if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                    {
                        return ret;
                    }
                    else
                    {
                        string strTemp = GetObjectTypeString(streamInf.StreamObjectType);
                        SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code, strTemp);
                    }
                }
            }
            else
            {
                // Any other entry type cannot be compared and returns Error, which stops callers
                // in both modes.
                ret.Code = AuthAppResultCode.Error;
                return ret;
            }

            // Resets the code left by recorded mismatches so that a completed non-Interrupt run
            // returns Success.
            if (AuthAppResultCode.Success != ret.Code)
            {
                ret.Code = AuthAppResultCode.Success;
            }
            return ret;
        }


        /// <summary>
        /// Stream attributes for STN_table
        /// </summary>
        /// <param name="playItem"></param>
        /// <param name="streamInf"></param>
        /// <param name="preStreamInf"></param>
        /// <returns></returns>
        private AuthAppResult IsSameStreamAttributesInSTN_table(PlayItem playItem,                                             PlayItemStreamInf streamInf,                                             PlayItemStreamInf preStreamInf)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);

            // Each side's attributes come from its own parent clip. The clip info is found by the
            // stream's parent clip ID and the clip stream by its PID. Any null lookup gives Error.
            ClipInfo clipInfo = GetClipInfo(streamInf.StreamParentClipID);
            if (clipInfo == null)
            {
                ret.Code = AuthAppResultCode.Error;
                return ret;
            }

            ClipInfo preClipInfo = GetClipInfo(preStreamInf.StreamParentClipID);
            if (preClipInfo == null)
            {
                ret.Code = AuthAppResultCode.Error;
                return ret;
            }

            // The PID from each stream entry selects the stream within its own clip.
            ClipStreamInfo clipStreamInfo = clipInfo.GetClipStreamInfo(streamInf.StreamEntryType_PID);
            if (clipStreamInfo == null)
            {
                ret.Code = AuthAppResultCode.Error;
                return ret;
            }
            ClipStreamInfo preClipStreamInfo = preClipInfo.GetClipStreamInfo(preStreamInf.StreamEntryType_PID);
            if (preClipStreamInfo == null)
            {
                ret.Code = AuthAppResultCode.Error;
                return ret;
            }

            // Dispatch uses only the current stream's object type, and both assets are cast to
            // that type's class. A previous asset of another class would throw
            // InvalidCastException. Object types without a case keep Success and get no attribute
            // comparison.
            switch (streamInf.StreamObjectType)
            {
                case ObjectType.Video:                    
                    ret = IsSameVideoStreamAttributesInSTN_table(playItem,                                                                  (VideoAsset)clipStreamInfo.StreamAsset,                                                                 (VideoAsset)preClipStreamInfo.StreamAsset);
                    break;
                case ObjectType.Audio:
                    ret = IsSameAudioStreamAttributesInSTN_table(playItem,                                                                  (AudioAsset)clipStreamInfo.StreamAsset,                                                                 (AudioAsset)preClipStreamInfo.StreamAsset);
                    break;
                case ObjectType.PG:
                    ret = IsSamePGStreamAttributesInSTN_table(playItem,                                                              (PGAsset)clipStreamInfo.StreamAsset,                                                              (PGAsset)preClipStreamInfo.StreamAsset);
                    break;
                case ObjectType.IG:
                    ret = IsSameIGStreamAttributesInSTN_table(playItem,                                                              (IGAsset)clipStreamInfo.StreamAsset,                                                              (IGAsset)preClipStreamInfo.StreamAsset);
                    break;
                case ObjectType.TextST:
                    ret = IsSameTextSTStreamAttributesInSTN_table(playItem,                                                                  (TextSTAsset)clipStreamInfo.StreamAsset,                                                                  (TextSTAsset)preClipStreamInfo.StreamAsset);
                    break;
            }
            return ret;
        }


        /// <summary>
        /// Check video-stream attributes for STN_table
        /// </summary>
        /// <param name="playItem"></param>
        /// <param name="videoStream"></param>
        /// <param name="preVideoStream"></param>
        /// <returns></returns>
        private AuthAppResult IsSameVideoStreamAttributesInSTN_table(PlayItem playItem,                                                          VideoAsset videoStream,                                                          VideoAsset preVideoStream)
        {
            // Coding type, video format and frame rate are checked independently. In non-Interrupt
            // mode each difference is recorded and the next check still runs.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);

            // Only the coding-type error carries the object type string. The format and frame-rate
            // errors are recorded without it.
            if (videoStream.CodingType != preVideoStream.CodingType)
            {
                ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_StreamCodingType_InSTN; //-3305;
                if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                {
                    return ret;
                }
                else
                {
                    string strTemp = GetObjectTypeString(videoStream.ObjectType);
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code, strTemp);
                }
            }
            if (videoStream.VideoFormat != preVideoStream.VideoFormat)
            {
                ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_VideoFormat_InSTN; //-3306;
                if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                {
                    return ret;
                }
                else
                {
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code);
                }
            }
            if (videoStream.FrameRateCode != preVideoStream.FrameRateCode)
            {
                ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_VideoFrameRate_InSTN; //-3307;
                if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                {
                    return ret;
                }
                else
                {
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code);
                }
            }
            // Example: coding type and frame rate differ in non-Interrupt mode. Two errors are
            // recorded and ret holds the frame-rate code, which is reset here to Success.
            if (AuthAppResultCode.Success != ret.Code)
            {
                ret.Code = AuthAppResultCode.Success;
            }
            return ret;
        }

        /// <summary>
        /// Check Audio-stream attributes for STN_table
        /// </summary>
        /// <param name="playItem"></param>
        /// <param name="audioStream"></param>
        /// <param name="preAudioStream"></param>
        /// <returns></returns>
        private AuthAppResult IsSameAudioStreamAttributesInSTN_table(PlayItem playItem,                                                          AudioAsset audioStream,                                                          AudioAsset preAudioStream)
        {
            // Four checks in order: coding type, channel count, sampling frequency and language
            // code. Under Interrupt the first difference is returned and later ones are not
            // checked.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);

            if (audioStream.CodingType != preAudioStream.CodingType)
            {
                ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_StreamCodingType_InSTN; //-3305;
                if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                {
                    return ret;
                }
                else
                {
                    string strTemp = GetObjectTypeString(audioStream.ObjectType);
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code, strTemp);
                }
            }
            // A difference in channel count is reported with the AudioPresentationType code.
            if (audioStream.NumberOfChannels != preAudioStream.NumberOfChannels)
            {
                ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_AudioPresentationType_InSTN; //-3308;
                if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                {
                    return ret;
                }
                else
                {
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code);
                }
            }
            if (audioStream.SamplingFrequency != preAudioStream.SamplingFrequency)
            {
                ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_AudioSamplingFrequency_InSTN; //-3309;
                if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                {
                    return ret;
                }
                else
                {
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code);
                }
            }
            // Language differences use the same StreamLanguageCode code as the PG, IG and text
            // subtitle checks, with the object type string attached.
            if (audioStream.LanguageCode != preAudioStream.LanguageCode)
            {
                ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_StreamLanguageCode_InSTN; //-3310;
                if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                {
                    return ret;
                }
                else
                {
                    string strTemp = GetObjectTypeString(audioStream.ObjectType);
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code, strTemp);
                }
            }
            // Resets any recorded mismatch code so that a completed run returns Success.
            if (AuthAppResultCode.Success != ret.Code)
            {
                ret.Code = AuthAppResultCode.Success;
            }
            return ret;
        }

        /// <summary>
        /// when displayed simultaneously，they must have the same attributes for PG stream if the attributes for STN
        /// </summary>
        /// <param name="playItem"></param>
        /// <param name="pgStream"></param>
        /// <param name="prePgStream"></param>
        /// <returns></returns>
        private AuthAppResult IsSamePGStreamAttributesInSTN_table(PlayItem playItem,                                                          PGAsset pgStream,                                                          PGAsset prePgStream)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
            // PG streams compare only the language code. The reset to Success sits inside the if
            // because this is the only check.
            if (pgStream.LanguageCode != prePgStream.LanguageCode)
            {
                ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_StreamLanguageCode_InSTN; //-3310;
                if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                {
                    return ret;
                }
                else
                {
                    string strTemp = GetObjectTypeString(pgStream.ObjectType);
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code, strTemp);
                }
                ret.Code = AuthAppResultCode.Success;
            }
            return ret;
        }

        /// <summary>
        ///  when displayed simultaneously，they must have the same attributes for IG stream if the attributes for STN
        /// </summary>
        /// <param name="playItem"></param>
        /// <param name="igStream"></param>
        /// <param name="preIgStream"></param>
        /// <returns></returns>
        private AuthAppResult IsSameIGStreamAttributesInSTN_table(PlayItem playItem,                                                          IGAsset igStream,                                                          IGAsset preIgStream)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
            // IG streams compare only the language code, with the reset inside the if as in the PG
            // check.
            if (igStream.LanguageCode != preIgStream.LanguageCode)
            {
                ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_StreamLanguageCode_InSTN; //-3310;
                if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                {
                    return ret;
                }
                else
                {
                    string strTemp = GetObjectTypeString(igStream.ObjectType);
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code, strTemp);
                }
                ret.Code = AuthAppResultCode.Success;
            }
            return ret;
        }

        /// <summary>
        /// Check TextSTStream attributes for STN_table
        /// </summary>
        /// <param name="playItem"></param>
        /// <param name="textSTStream"></param>
        /// <param name="preTextSTStream"></param>
        /// <returns></returns>
        private AuthAppResult IsSameTextSTStreamAttributesInSTN_table(PlayItem playItem,                                                          TextSTAsset textSTStream,                                                          TextSTAsset preTextSTStream)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
            // The character code is checked before the language code. In non-Interrupt mode both
            // can be recorded for one stream.
            if (textSTStream.CharactorCode != preTextSTStream.CharactorCode)
            {
                ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_TextSTCharCode_InSTN; //-3311;
                if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                {
                    return ret;
                }
                else
                {
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code);
                }
            }
            if (textSTStream.LanguageCode != preTextSTStream.LanguageCode)
            {
                ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_StreamLanguageCode_InSTN; //-3310;
                if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                {
                    return ret;
                }
                else
                {
                    string strTemp = GetObjectTypeString(textSTStream.ObjectType);
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code, strTemp);
                }
            }
            // Resets the last recorded code so that a completed run returns Success.
            if (AuthAppResultCode.Success != ret.Code)
            {
                ret.Code = AuthAppResultCode.Success;
            }
            return ret;
        }

        /// <summary>
        /// Combination_info in SecondaryAudio_PrimaryAudio stream must have the same attributes
        /// </summary>
        /// <param name="playItem"></param>
        /// <param name="combInfo"></param>
        /// <param name="preCombInfo"></param>
        /// <returns></returns>
        private AuthAppResult IsSameCombInfoSecAudioToPriAudio(PlayItem playItem,                                               CombInfo_SecAudio_PriAudio combInfo,                                               CombInfo_SecAudio_PriAudio preCombInfo)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
            // Reference counts must match before references are compared by index. On a count
            // mismatch the method records it and returns Success without comparing any references.
            if (combInfo.Number_of_primary_audio_ref_entries != preCombInfo.Number_of_primary_audio_ref_entries)
            {
                ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_SecAudioToPriAudioRefEntryNum_InSTN; //-3312;
                if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                {
                    return ret;
                }
                else
                {
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code);
                }
                ret.Code = AuthAppResultCode.Success;
                return ret;
            }

            // References are compared by position, so order matters. Example: current refs [0, 1]
            // and previous [1, 0] have equal counts, but both positions differ, so two errors are
            // recorded in non-Interrupt mode.
            for (int i = 0; i < combInfo.Number_of_primary_audio_ref_entries; ++i)
            {
                ushort priAudioIdRef = combInfo.GetPriAudioIdRef(i);
                ushort preAudioRef = preCombInfo.GetPriAudioIdRef(i);
                if (priAudioIdRef != preAudioRef)
                {
                    ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_SecAudioToPriAudioIdRef_InSTN; //-3313;
                    if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                    {
                        return ret;
                    }
                    else
                    {
                        SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code);
                    }
                }
            }
            // Resets any recorded reference mismatch so that the caller's loop continues.
            if (AuthAppResultCode.Success != ret.Code)
            {
                ret.Code = AuthAppResultCode.Success;
            }
            return ret;
        }

        /// <summary>
        /// Combination_info_SecVideo_SecAudio for PiP must have the same attributes
        /// </summary>
        /// <param name="playItem"></param>
        /// <param name="combInfo"></param>
        /// <param name="preCombInfo"></param>
        /// <returns></returns>
        private AuthAppResult IsSameCombInfoSecVideoToSecAudio(PlayItem playItem,                                               CombInfo_SecVideo_SecAudioForPiP combInfo,                                               CombInfo_SecVideo_SecAudioForPiP preCombInfo)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
            // Same structure as the primary-audio check: the counts are compared first, and a
            // mismatch is recorded and returns Success before any entries are read.
            if (combInfo.Number_of_secondary_audio_ref_entries != preCombInfo.Number_of_secondary_audio_ref_entries)
            {
                ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_SecVideoToSecAudioRefEntryNum_InSTN; //-3314;
                if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                {
                    return ret;
                }
                else
                {
                    SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code);
                }
                ret.Code = AuthAppResultCode.Success;
                return ret;
            }

            // Example: 2 entries on each side, [3, 4] now and [3, 5] before. Only index 1 differs,
            // so one error is recorded.
            for (int i = 0; i < combInfo.Number_of_secondary_audio_ref_entries; ++i)
            {
                ushort secAudioIdRef = combInfo.GetSecAudioIdRefForPiP(i);
                ushort preAudioRef = preCombInfo.GetSecAudioIdRefForPiP(i);
                if (secAudioIdRef != preAudioRef)
                {
                    ret.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_SecVideoToSecAudioIdRef_InSTN; //-3315;
                    if (BDSpecVerifier.VerifyErrorOption.Interrupt == m_option)
                    {
                        return ret;
                    }
                    else
                    {
                        SetErrorCode(playItem.ObjectType, playItem.ID, ret.Code);
                    }
                }
            }
            // Resets the code so that only Interrupt mode passes a reference mismatch to
            // IsSameSTN_table.
            if (AuthAppResultCode.Success != ret.Code)
            {
                ret.Code = AuthAppResultCode.Success;
            }
            return ret;
        }
    }
}
