/*
 * Decides whether a clip may be added to or removed from a sub play item of one sub path of a play
 * list, and whether a given stream selection is acceptable. Each method returns a bool instead of
 * throwing, and logs a reason to the result window where it rejects directly.
 * CanAddClipToSubPlayItem is the main entry and calls several of the other methods here. It chains
 * checks in this order: application type, main path relation, IG conflicts between sub paths, main
 * clip or multi clip entry rules, synchronisation with a PlayItem, per-ES checks and STN_table
 * capacity. The stream selection these methods share is an ArrayList of seven ArrayLists, one per
 * stream type in the documented order, each holding indexes into the clip's stream array of that
 * type. The one assignment this file makes to a passed-in object is CanAddClipToSubPlayItem
 * writing the sync PlayItem id into the sub play item, which it does before the checks that read
 * it.
 */
using System;
using System.Collections;
using QuareTor.Library.BD;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Client.ProjectManager;
using QuareTor.Library;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream
{
    /// <summary>
    /// BDストリーム検査ルーチン
    /// </summary>
    public partial class StreamCheckRoutine
    {
        /// <summary>
        /// SubPlayItemにクリップを追加できるかチェック
        /// </summary>
        /// <param name="playList">       プレイリスト
        /// </param>
        /// <param name="subPath">        サブパス
        /// </param>
        /// <param name="subPlayItem">    サブプレイアイテム（予定）
        /// </param>
        /// <param name="clipInfo">       追加予定のクリップ
        /// </param>
        /// <param name="subPlayItemSyncInf">
        ///                      追加するサブプレイアイテムの同期情報
        /// </param>
        /// <param name="selIdxListList"> 選択ストリーム番号リスト(
        ///                      ArrayList[7]でelement存在！)の
        ///                      ArrayList
        ///                        0: Videoストリーム
        ///                        1: Audioストリーム
        ///                        2: PGStreamストリーム
        ///                        3: IGStreamストリーム
        ///                        4: SeconadaryVideoストリーム
        ///                        5: SencondaryAudioストリーム
        ///                        6: DolbyVisionEnhancementストリーム
        /// </param>
        /// <param name="pmg">            プロジェクトマネージャ
        /// </param>
        /// <returns>             true : 追加可能
        ///                       false: 追加不可
        /// </returns>
        public static bool CanAddClipToSubPlayItem(
                                                    PlayList playList,
                                                    SubPath subPath,
                                                    SubPlayItem subPlayItem,   // 追加予定
                                                    ClipInfo clipInfo,
                                                    StreamCommon.SubPlayItemSyncInf subPlayItemSyncInf,
                                                    ArrayList selIdxListList,
                                                    ProjectMng pmg)
        {
            
            // [チェック] パラメータ
            if (   playList       == null
                || subPath        == null
                || subPlayItem    == null
                || clipInfo       == null
                || selIdxListList == null
                || pmg            == null)
            {
                // Every argument except subPlayItemSyncInf must be non-null. A null sync info is
                // legal: it selects the unsynchronised branch further down, so it is not part of
                // this test.
                LogCtrl.OutPut(LogWindowType.Result,
                               LogType.Error,
                               ErrMsg.ErrStr_ApplicationError);
                return false;
            }
            
            // [チェック] クリップのアプリケーションタイプ（不明）
            if (ClipInfo.ApplicationTypes.Unknown
                                  == clipInfo.ApplicationType)
            {
                // An Unknown application type is refused before the limits for the sub path type
                // are consulted.
                LogCtrl.OutPut(
                     LogWindowType.Result,
                     LogType.Error,
                     ErrMsg.ErrStr_CannotAddClipToSubPlayItem_UnknownAppType);
                return false;
            }
            
            // [チェック] クリップのアプリケーションタイプ -> 不正
            if (ClipInfo.ApplicationTypes.Unknown
                                  == clipInfo.ApplicationType)
            {
                LogCtrl.OutPut(
                    LogWindowType.Result,
                    LogType.Error,
                    ErrMsg.ErrStr_CannotAddClipToSubPlayItem_InvalidAppType);
                return false;
            }
            
            // [チェック] サブプレイアイテムに追加可能な
            //           クリップのアプリケーションタイプ
            StreamLimitInfo.LimitsForSubPathType
                limitsForSubPathType =
                       StreamLimitInfo.GetLimitsForSubPathType(
                                               subPath.SubPathType);
            // flag records whether the clip's application type appears among the types
            // StreamLimitInfo allows for this sub path type. The search is linear and stops at the
            // first match. Example: if the list holds two types and the clip carries the second,
            // the loop sets flag at i = 1 and breaks.
            bool flag = false;
            for (int i=0;
                     i<limitsForSubPathType.ApplicationtypeOfSubPlayItem.Count;
                     i++)
            {
                // Each element of ApplicationtypeOfSubPlayItem is cast to
                // ClipInfo.ApplicationTypes, so the list must hold values of that enum.
                ClipInfo.ApplicationTypes applicationtype;
                
                // [チェック] アプリケーションタイプは妥当か？
                applicationtype = (ClipInfo.ApplicationTypes)
                       limitsForSubPathType.ApplicationtypeOfSubPlayItem[i];
                if (clipInfo.ApplicationType == applicationtype)
                {
                    // サブプレイアイテムにアプリケーションタイプ
                    // のクリップの追加は可能です。
                    flag = true;
                    break;
                }
            }
            // flag stays false when the loop runs out without a match, which includes the case
            // where no type is listed for this sub path type.
            if (flag == false)
            {
                // サブパスタイプ -> サブプレイアイテムにアプリケーション
                //                   タイプのクリップの追加は不可能です。
                LogCtrl.OutPut(
                     LogWindowType.Result,
                     LogType.Error,
                     ErrMsg.ErrStr_CannotAddClipToSubPlayItem_InvalidAppType);
                return false;
            }

            // syncPIIdx is the index of the PlayItem the sub play item will sync to, or -1 when no
            // sync info is given. CheckMainPathAboutSubPathType receives -1 in that case.
            int syncPIIdx = -1;
            if (subPlayItemSyncInf != null)
            {
                // The same SyncPlayItemIdx is later written into subPlayItem.Sync_PlayItem_id in
                // the synced branch.
                syncPIIdx = (int)subPlayItemSyncInf.SyncPlayItemIdx;
            }

            // [チェック] メインパスのサブパスタイプの関連チェック
            if (CheckMainPathAboutSubPathType(
                                         playList,
                                         subPath.SubPathType,
                                         syncPIIdx,
                                         clipInfo,
                                         pmg)
                == false)
            {
                // メインパスのサブパスタイプについて
                // エラーが存在します。
                return false;
            }

            #region [チェック] サブパスタイプ -> IG有ES既存状況

            // The IG rule applies only to these four sub path types, and it compares the planned
            // sub path with the play list's sub paths. Adding to InMux_Sync_PiP fails when an
            // OutOfMux_ASync_PiP, IGMenu or TextST sub path has a selected IG stream. Adding to
            // one of those three fails when the clip has IG streams, list 3 selects at least one
            // of them, and any InMux_Sync_PiP sub path exists, whether or not that sub path
            // selects IG.
            if (subPath.SubPathType == SubPathType.InMux_Sync_PiP
             || subPath.SubPathType == SubPathType.OutOfMux_ASync_PiP
             || subPath.SubPathType == SubPathType.IGMenu
             || subPath.SubPathType == SubPathType.TextST)
            {
                // The first conflicting sub path ends the method with false, so at most one
                // conflict is logged.
                for (int i=0; i<playList.Number_of_SubPaths; i++)
                {
                    SubPath subPathT = playList.GetSubPathByIdx(i);
                    
                    // サブパスを比較
                    if (subPath.SubPathType == SubPathType.InMux_Sync_PiP)
                    {
                        // 予定 -> AVMUX
                        
                        if ((   subPathT.SubPathType
                                    == SubPathType.OutOfMux_ASync_PiP
                             || subPathT.SubPathType
                                    == SubPathType.IGMenu
                             || subPathT.SubPathType
                                    == SubPathType.TextST
                            )
                         && HasSelectedIGStreamInSubPath(subPathT, pmg)
                           )
                        {
                            // AVMUXタイプのサブパスを追加する場合に
                            // ASYNC_PIP_PGまたは、ASYNC_IMAGE_OVERLAYまたは
                            // ASYNC_PRESENTATION_GRAPHICSタイプのサブパスに
                            // IG有ESが存在する場合は追加不可
                            LogCtrl.OutPut(
                                LogWindowType.Result,
                                LogType.Error,
                                ErrMsg.ErrStr_CannotAddClipToSubPlayItem_OtherSubPathHasIg);
                            
                            // Example: the play list already has an IGMenu sub path whose sub play
                            // item uses one IG stream. Placing a clip into an InMux_Sync_PiP sub
                            // path stops here.
                            return false;
                        }
                    }
                    else if (subPath.SubPathType
                                == SubPathType.OutOfMux_ASync_PiP
                             || subPath.SubPathType
                                == SubPathType.IGMenu
                             || subPath.SubPathType
                                == SubPathType.TextST
                            )
                    {
                        // 予定 -> ASYNC_PIP_PG or ASYNC_IMAGE_OVERLAY or
                        //         ASYNC_PRESENTATION_GRAPHICS
                        
                        if (0 < clipInfo.IGStreamNum
                          && (   (ArrayList)selIdxListList[3] != null
                               && 1 <= ((ArrayList)selIdxListList[3]).Count)
                         && subPathT.SubPathType == SubPathType.InMux_Sync_PiP
                           )
                        {
                            // ASYNC_PIP_PG or ASYNC_IMAGE_OVERLAY or
                            // ASYNC_PRESENTATION_GRAPHICSタイプのサブパスを
                            // 追加する場合に
                            // IG有ESをもったクリップの場合で、
                            // AVMUXタイプのIGストリームが存在する場合は
                            // 追加不可
                            
                            LogCtrl.OutPut(
                                LogWindowType.Result,
                                LogType.Error,
                                ErrMsg.ErrStr_CannotAddClipToSubPlayItem_PlayListHasSubPathIGMenu);
                            // Example: a clip with one IG stream and IG index list {0} is being
                            // added to a TextST sub path while an InMux_Sync_PiP sub path exists,
                            // so it stops here. With an empty IG list the same clip passes this
                            // rule.
                            return false;
                        }
                    }
                }
            }

            #endregion
            
            // HasClip decides which slot the clip fills. An empty sub play item takes it as its
            // main clip. Otherwise it joins the multi clip entries, which have their own rules on
            // count, application type and duplicates.
            if (subPlayItem.HasClip != true)
            {
                // SubPlayItemはClip未設定

                // [チェック] SubPlayItemのMainClipに
                //           クリップの設定は可能か？
                if (CanAddClipToMainClipOfSubPlayItem(
                                                playList,
                                                subPath,
                                                subPlayItem,
                                                clipInfo,
                                                pmg)
                    == false)
                {
                    // クリップ設定不可能
                    return false;
                }
            }
            else
            {
                // SubPlayItemはClip設定済
                
                // [チェック] SubPlayItemのMultiClipEntrysに
                //           クリップの設定は可能か？
                if (CanAddClipToMultiClipEntrysOfSubPlayItem(
                                                playList,
                                                subPath,
                                                subPlayItem,
                                                clipInfo,
                                                pmg)
                    == false)
                {
                    // クリップ設定不可能
                    return false;
                }
            }

            #region [チェック] Main/SubPlayItem間の同期

            // syncPlayItem is the PlayItem used by the video checks and by the STN_table capacity
            // check at the end. Both branches below either set it to a non-null PlayItem or
            // return, so it is never null after this region.
            PlayItem syncPlayItem = null;
    
            // Sync info and sub path type must agree. With sync info the type must permit syncing
            // to a PlayItem; without it the type must not, and either mismatch is an application
            // error. The synced case checks the PlayItem at SyncPlayItemIdx, and the unsynced case
            // checks the first PlayItem.
            if (subPlayItemSyncInf != null)
            {
                // Main/SubPlayItem間の同期あり

                // [チェック] SubPlayItemの同期チェック対象デフォルト値
                if (StreamLimitInfo.IsPermitedOfSyncToPlayItem(
                                                   subPath.SubPathType) == true )
                {
                    // サブプレイアイテムに同期情報を設定可能
                    
                    //----------------------------------
                    // チェック対象のPlayItemを検索 開始
                    syncPlayItem = playList.GetPlayItemByIdx(
                                       (int)subPlayItemSyncInf.SyncPlayItemIdx);
                    // A null PlayItem here counts as an application error, not a user error.
                    if (syncPlayItem == null)
                    {
                        // チェック対象のPlayItemが見つからない
                        LogCtrl.OutPut(
                            LogWindowType.Result,
                            LogType.Error,
                            ErrMsg.ErrStr_ApplicationError);
                        return false;
                        
                    }
                    
                    // PlayItemにクリップ情報が定義されているか？
                    if (syncPlayItem.HasClip != true)
                    {
                        // PlayItemにクリップ情報がない
                        LogCtrl.OutPut(
                            LogWindowType.Result,
                            LogType.Error,
                            ErrMsg.ErrStr_NoClipInPlayItemRefSubPlayItem);
                        // The referenced PlayItem needs a clip, that clip's info must load, it
                        // needs a video stream, and the PlayItem's STN_table needs a video entry
                        // at index 0. These checks run in this order, each with its own message.
                        return false;
                    }
                    
                    // クリップインフォを取得
                    ClipInfo clipInfoT =
                           (ClipInfo)pmg.GetClipInfo(syncPlayItem.ClipInfoID);
                    // The clip info is loaded through the project manager by the PlayItem's
                    // ClipInfoID. A load failure is reported as an application error rather than
                    // with a specific message.
                    if (clipInfoT == null)
                    {
                        // クリップインフォが読み込み不可
                        LogCtrl.OutPut(
                                LogWindowType.Result,
                                LogType.Error,
                                ErrMsg.ErrStr_ApplicationError);
                        return false;
                    }
                    
                    // PlayItemにVideoストリーム情報があるか？
                    if (clipInfoT.HasVideoStream != true)
                    {
                        // ビデオストリームが設定されていない
                        LogCtrl.OutPut(
                                LogWindowType.Result,
                                LogType.Error,
                                ErrMsg.ErrStr_NoVideoInClipRefSubPlayItem);
                        return false;
                    }
                    
                    // 再生区間定義STN_tableにVideoストリーム
                    // が存在するか？
                    if (null ==
                            syncPlayItem.GetVideoStreamFromSTN_table(0))
                    {
                        // 再生区間定義STN_tableにビデオストリームが存在しない
                        LogCtrl.OutPut(
                            LogWindowType.Result,
                            LogType.Error,
                            ErrMsg.ErrStr_NoSelectionOfVideoInPlayItemRefSubPlayItem);
                        // Only video entry 0 of the STN_table is looked at. A PlayItem whose clip
                        // has video but whose STN_table holds no video entry is refused.
                        return false;
                    }
                    
                    
                    // SubPlayItemの再生時間、
                    // クリップのストリーム数のチェック
                    if (CanAddClip_AboutSubPlayItemPresentationTime(
                                                    playList,
                                                    subPath,
                                                    subPlayItem,    // 追加予定
                                                    clipInfo,
                                                    subPlayItemSyncInf,
                                                    syncPlayItem,
                                                    selIdxListList,
                                                    pmg)
                        == false)
                    {
                        // 不許可
                        return false;
                    }
                    // Written after the presentation time check passes and before the composition
                    // check, because that check and the per-ES checks at the end both read
                    // subPlayItem.Sync_PlayItem_id. The value stays on the caller's object even if
                    // a later check returns false.
                    subPlayItem.Sync_PlayItem_id = subPlayItemSyncInf.SyncPlayItemIdx;
                    
                    // サブプレイアイテムのストリームと
                    // Composition関係になるストリームが
                    // 選択状態か？
                    if (IsAllowedToSelectStreamInSubPlayItemAboutComposition(
                                                               subPath,
                                                               subPlayItem,
                                                               clipInfo,
                                                               selIdxListList,
                                                               pmg)
                        == false)
                    {
                        // 非許可
                        return false;
                    }
                }
                else
                {
                    // 同期情報を設定できないサブパスタイプ
                    // -> Main/SubPlayItem間の同期情報が
                    //    存在しないのは不正
                    LogCtrl.OutPut(
                        LogWindowType.Result,
                        LogType.Error,
                        ErrMsg.ErrStr_ApplicationError);
                    // Sync info was supplied for a sub path type that does not allow syncing to a
                    // PlayItem.
                    return false;
                }
            }
            else
            {
                // Main/SubPlayItem間の同期なし

                // [チェック] SubPlayItemの同期チェック対象デフォルト値
                if (StreamLimitInfo.IsPermitedOfSyncToPlayItem(
                                             subPath.SubPathType) == false)
                {
                    // サブプレイアイテムに同期情報を設定できない
                    
                    //----------------------------------
                    // チェック対象のPlayItemを検索 開始
                    syncPlayItem = playList.GetPlayItemByIdx(0);
                    // Without sync info, the first PlayItem of the play list serves as the
                    // reference for the video checks and later for the STN_table capacity check.
                    if (syncPlayItem == null)
                    {
                        // チェック対象のPlayItemが見つからない
                        LogCtrl.OutPut(
                            LogWindowType.Result,
                            LogType.Error,
                            ErrMsg.ErrStr_ApplicationError);
                        // From here to the STN_table video check, the unsynced branch repeats the
                        // synced branch's checks on PlayItem 0, with the same messages.
                        return false;
                    }
                    
                    // PlayItemにクリップ情報が定義されているか？
                    if (syncPlayItem.HasClip != true)
                    {
                        // PlayItemにクリップ情報がない
                        LogCtrl.OutPut(
                            LogWindowType.Result,
                            LogType.Error,
                            ErrMsg.ErrStr_NoClipInPlayItemRefSubPlayItem);
                        return false;
                    }
                    
                    // クリップインフォを取得
                    ClipInfo clipInfoT =
                             (ClipInfo)pmg.GetClipInfo(syncPlayItem.ClipInfoID);
                    if (clipInfoT == null)
                    {
                        // クリップインフォが読み込み不可
                        LogCtrl.OutPut(
                                LogWindowType.Result,
                                LogType.Error,
                                ErrMsg.ErrStr_ApplicationError);
                        return false;
                    }
                    
                    // PlayItemにVideoストリーム情報があるか？
                    if (clipInfoT.HasVideoStream != true)
                    {
                        // ビデオストリームが設定されていない
                        LogCtrl.OutPut(
                                LogWindowType.Result,
                                LogType.Error,
                                ErrMsg.ErrStr_NoVideoInClipRefSubPlayItem);
                        return false;
                    }
                    
                    // 再生区間定義STN_tableにVideoストリーム
                    // が存在するか？
                    if (null ==
                            syncPlayItem.GetVideoStreamFromSTN_table(0))
                    {
                        // 再生区間定義STN_tableにビデオストリームが存在しない
                        LogCtrl.OutPut(
                            LogWindowType.Result,
                            LogType.Error,
                            ErrMsg.ErrStr_NoSelectionOfVideoInPlayItemRefSubPlayItem);
                        return false;
                    }

                    // The cast requires the video stream asset of the PlayItem's clip to be a
                    // VideoAsset; an asset of any other type throws InvalidCastException here.
                    VideoAsset videoAssetPlayItem =
                                (VideoAsset)clipInfoT.VideoStream.StreamAsset;
                    
                    // クリップの時間数
                    TCFrameMode refTCFrameMode = new TCFrameMode();
                    // GetClipTimeBySelectES derives the clip length in frames from the selected
                    // ES, and the frame mode comes back through the out parameter. Only zero is
                    // refused in this branch. The synced branch has no such check here and calls
                    // CanAddClip_AboutSubPlayItemPresentationTime instead.
                    ulong clipTimeNum = ClipStreamLib.GetClipTimeBySelectES(
                          clipInfo, selIdxListList, true, out refTCFrameMode);
                    // Example: a selection that yields a length of 0 frames stops here with the
                    // duration-is-zero message.
                    if (clipTimeNum == 0)
                    {
                        // クリップの再生時間が0フレーム
                        LogCtrl.OutPut(
                            LogWindowType.Result,
                            LogType.Error,
                            ErrMsg.ErrStr_CannotAddClipToSubPlayItem_DurationIsZero);
                        return false;
                    }

                    #region [チェック] ストリームが選択されているか？

                    // ストリームが選択されているか？
                    bool flag2 = false;
                    // At least one of the lists must be non-empty. foreach reads Count on every
                    // entry, so each entry of selIdxListList must be a non-null ArrayList here.
                    // Example: seven empty lists leave flag2 false. The synced branch gets the
                    // same test through IsAllowedToSelectStreamInSubPlayItemAboutComposition.
                    foreach (ArrayList idxList in selIdxListList)
                    {
                        if (idxList.Count != 0)
                        {
                            flag2 = true;
                            break;
                        }
                    }
                    // This check comes after the duration check. A selection that also yields 0
                    // frames therefore reports the duration message rather than this one.
                    if (flag2 == false)
                    {
                        LogCtrl.OutPut(
                            LogWindowType.Result,
                            LogType.Error,
                            ErrMsg.ErrStr_CannotAddClipToSubPlayItem_NoEsSelection);
                        
                        return false;
                    }

                    #endregion
                    
                }
                else
                {
                    // サブプレイアイテムに同期情報を設定可能
                    
                    // 設定されていない -> 不正
                    LogCtrl.OutPut(
                        LogWindowType.Result,
                        LogType.Error,
                        ErrMsg.ErrStr_ApplicationError);
                    // The sub path type permits sync, yet no sync info came in, so this is treated
                    // as an application error.
                    return false;
                }
            }
            #endregion
            
            // refSubPIIdx is this sub play item's position among the sub play items that share its
            // sync PlayItem. It stays 0 for every sub path type other than TextST and IGMenu, and
            // the STN_table capacity check below runs only when it is 0.
            int refSubPIIdx = 0;
            
            if (subPath.SubPathType == SubPathType.TextST
             || subPath.SubPathType == SubPathType.IGMenu)
            {
                // Example: in a TextST sub path, a sub play item at position 0 for its PlayItem is
                // capacity-checked. If this call returns 1 or 2, the capacity check is skipped for
                // every stream type.
                refSubPIIdx = subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID);
            }
            
            #region [チェック] 再生区間定義STN_table -> 有効なES数
            
            // For each of the seven stream types, every selected index goes through
            // IsAllowedToAddESForRefSubPlayItem, and then the count of that type's selection is
            // checked against syncPlayItem's STN_table. i is cast to ClipStreamType, so list
            // position i must equal that enum's value for the same stream type. selIdxListList
            // must hold at least seven entries.
            for (int i=0; i<7; i++)
            {
                // This loop accepts a null list and simply skips that type.
                ArrayList idxList = (ArrayList)selIdxListList[i];
                if (idxList != null && 0 < idxList.Count)
                {
                    ArrayList array = clipInfo.GetClipStreamInfoArrayByStreamType(
                                         (ClipStreamType)i );
                    // If the clip has no streams of this type, the selected indexes are ignored
                    // entirely, including the capacity check.
                    if (array != null && 0 < array.Count)
                    {
                        for (int j=0; j<idxList.Count; j++)
                        {
                            int streamIdx = (int)idxList[j];
                            
                            // An index at or past the end of the clip's array ends the scan of
                            // this list, and later indexes are not checked. The capacity check
                            // still counts the whole list. Example: indexes {0, 3, 1} against two
                            // streams check 0, stop at 3, never reach 1, and pass a count of 3.
                            if (array.Count <= streamIdx)
                            {
                                break;
                            }
                            
                            // クリップ内のストリーム情報
                            ClipStreamInfo clipStreamInfo =
                                            (ClipStreamInfo)array[streamIdx];
                            
                            // ビデオストリームファイルが存在するか？
                            AbstractAsset assetVideo = (AbstractAsset)clipStreamInfo.StreamAsset;
                            
                            #region [チェック] ESを再生区間定義STN_tableに追加可能

                            // [チェック] DecodeCompoisitionPID メトリクス
                            if (IsAllowedToAddESForRefSubPlayItem(
                                   clipInfo,
                                   playList,
                                   subPath,
                                   subPlayItem,           // 追加クリップ
                                   subPlayItem.Sync_PlayItem_id,
                                   assetVideo,
                                   (ClipStreamType)i,
                                   streamIdx,
                                   pmg)
                                      == false)
                            {
                                // A refusal from IsAllowedToAddESForRefSubPlayItem is not logged
                                // here. The Sync_PlayItem_id passed in is the value written above
                                // in the synced branch, or the sub play item's existing value in
                                // the unsynced one.
                                return false;
                            }
                            #endregion
                        }
                            
                        #region [チェック] STN_table内のES数と最大数を比較
                        
                        // 再生区間定義STN_tableに格納できるESの数の
                        // 上限に達していないかチェック
                        if (refSubPIIdx == 0
                            && IsReachedMaxLimitOfStreamInSTN_table(
                                                  syncPlayItem,
                                                  (ClipStreamType)i,
                                                  (ushort)(idxList.Count))
                                      == true)
                        {
                            // STN_tableの定義数の最大値に達している
                            if (refSubPIIdx == 0)
                            {
                                // ESを追加しようとしている
                                // サブプレイアイテムは SubPath内の
                                // サブプレイアイテムリスト内の
                                // refSubPIIdx 番目
                                
                                // STN_tableの定義数の最大値に達している
                                LogCtrl.OutPut(
                                      LogWindowType.Result,
                                      LogType.Error,
                                      ErrMsg.ErrStr_CannotAddClipToSubPlayItem_MaxStreamInStnTable,
                                      syncPlayItem.ID,
                                      syncPlayItem.Name );
                            }

                            // Reached whenever IsReachedMaxLimitOfStreamInSTN_table reports the
                            // limit for this type with the selected count while refSubPIIdx is 0.
                            // The message names syncPlayItem by ID and name.
                            return false;
                        }
                        #endregion
                    }
                }
            }
            #endregion
            // Every stream type that has a selection and matching clip streams passed both the
            // per-ES check and the capacity check.
            return true;
        }

        /// <summary>
        /// 選択可能なストリームかどうかチェック
        /// </summary>
        /// <param name="clipInfo">      クリップ情報
        /// </param>
        /// <param name="playList">      プレイリスト
        /// </param>
        /// <param name="subPath">       サブパス
        /// </param>
        /// <param name="subPlayItem">   サブプレイ
        /// </param>
        /// <param name="selIdxListList">
        ///                      選択ストリーム番号リスト(
        ///                      ArrayList[7]でelement存在！)の
        ///                      ArrayList
        ///                        0: Videoストリーム
        ///                        1: Audioストリーム
        ///                        2: PGStreamストリーム
        ///                        3: IGStreamストリーム
        ///                        4: SeconadaryVideoストリーム
        ///                        5: SencondaryAudioストリーム
        ///                        6: DolbyVisionEnhancementストリーム
        /// </param>
        /// <param name="pmg">           プロジェクトマネージャ</param>
        /// <returns>              true : 選択可能
        ///                        false: 選択不可能</returns>
        public static bool IsAllowedToSelectStreamInSubPlayItem(
                                                 ClipInfo clipInfo,
                                                 PlayList playList,
                                                 SubPath subPath,
                                                 SubPlayItem subPlayItem,
                                                 ArrayList selIdxListList,
                                                 ProjectMng pmg)
        {
            // [チェック] 選択ストリームの妥当性
            for (int i=0; i<7; i++)
            {
                // Runs the same per-ES loop as the end of CanAddClipToSubPlayItem, but without the
                // application type, sync and STN_table capacity checks. No argument is
                // null-checked, and selIdxListList must hold at least seven entries. Example:
                // audio list {1} with a clip carrying two audio streams sends stream 1 to
                // IsAllowedToAddESForRefSubPlayItem.
                ArrayList idxList =
                                    (ArrayList)selIdxListList[i];
                if (idxList != null && 0 < idxList.Count)
                {
                    ArrayList array =
                               clipInfo.GetClipStreamInfoArrayByStreamType(
                                  (ClipStreamType)i );
                    if (array != null && 0 < array.Count)
                    {
                        for (int j=0; j<idxList.Count; j++)
                        {
                            int streamIdx = (int)idxList[j];
                            
                            // As in the add check, the first out-of-range index ends the scan of
                            // this type's list.
                            if (array.Count <= streamIdx)
                            {
                                break;
                            }
                            
                            // クリップインフォ内のストリーム情報
                            ClipStreamInfo clipStreamInfo =
                                            (ClipStreamInfo)array[streamIdx];
                            
                            // ビデオストリームファイルが存在するか？
                            AbstractAsset assetVideo = (AbstractAsset)clipStreamInfo.StreamAsset;
                            
                            #region [チェック] ESをSTN_tableに追加可能
                            
                            // [チェック] DecodeCompoisitionPID メトリクス
                            if (IsAllowedToAddESForRefSubPlayItem(
                                        clipInfo,
                                        playList,
                                        subPath,
                                        subPlayItem,
                                        subPlayItem.Sync_PlayItem_id,
                                        assetVideo,
                                        (ClipStreamType)i,
                                        streamIdx,
                                        pmg)
                                                == false)
                            {
                                // The first stream that fails ends the whole check. The sub play
                                // item's current Sync_PlayItem_id is what gets passed.
                                return false;
                            }
                            #endregion
                        }
                    }
                }
            }
            // Also true when nothing is selected, or when the clip has no streams of any selected
            // type.
            return true;
        }
        
        /// <summary>
        /// 選択可能なストリームかどうかチェック
        /// <para>
        /// 途中のサブプレイアイテムをチェック
        /// 関連サブプレイアイテムと異なる Compisiton 関係の ES
        /// を選択しようとした場合に、
        /// 関連するサブプレイアイテムの選択 ES が 0 となるか？
        /// </para>
        /// </summary>
        /// <param name="subPath">       サブパス
        /// </param>
        /// <param name="subPlayItem">   サブプレイ
        /// </param>
        /// <param name="selIdxListList">
        ///                      選択ストリーム番号リスト(
        ///                      ArrayList[7]でelement存在！)の
        ///                      ArrayList
        ///                        0: Videoストリーム
        ///                        1: Audioストリーム
        ///                        2: PGStreamストリーム
        ///                        3: IGStreamストリーム
        ///                        4: SeconadaryVideoストリーム
        ///                        5: SencondaryAudioストリーム
        ///                        6: DolbyVisionEnhancementストリーム
        /// </param>
        /// <param name="pmng">          プロジェクトマネージャ</param>
        /// <returns>              true : 選択可能
        ///                        false: 選択不可能</returns>
        public static bool IsAllowedToSelectStreamInSubPlayItemsAboutComposition(
                                                    SubPath subPath,
                                                    SubPlayItem subPlayItem,
                                                    ArrayList selIdxListList,
                                                    ProjectMng pmng)
        {
            // パラメータチェック
            if (subPath        == null
             || subPlayItem    == null
             || selIdxListList == null
             || pmng           == null)
            {
                // アプリケーションエラー
                LogCtrl.OutPut(
                        LogWindowType.Result,
                        LogType.Error,
                        ErrMsg.ErrStr_ApplicationError);
                // The clips being compared come from the sub play items themselves via pmng, so
                // this method takes no clip argument.
                return false;
            }

            // wkSubPI holds each following sub play item during the scan, and then each collected
            // one while the report is written.
            SubPlayItem wkSubPI = null;
            
            // Only TextST and IGMenu sub paths are checked; for every other type the method
            // returns true at once.
            if (subPath.SubPathType == SubPathType.TextST
             || subPath.SubPathType == SubPathType.IGMenu)
            {
                int index = subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID);
                // The later sub play items are checked against selIdxListList only when
                // subPlayItem is first (index 0) among those synced to its PlayItem. For any other
                // index the method returns true.
                if (index == 0)
                {
                    // チェック対象サブプレイアイテムが先頭
                    
                    ArrayList errSubPIList = new ArrayList();

                    // チェック対象サブプレイアイテム以降
                    int index2=1;
                    // Walks the following sub play items by position index2 = 1, 2, and so on,
                    // until GetSubPlayItemIDByIdxSameSyncPI returns -1. Example: A, B and C share
                    // Sync_PlayItem_id 2 and A is checked; positions 1 and 2 give B and C, and
                    // position 3 gives -1, which ends the loop.
                    while (true)
                    {
                        // 次の同期サブプレイアイテムID
                        long id = subPath.GetSubPlayItemIDByIdxSameSyncPI(
                                                         (int)subPlayItem.Sync_PlayItem_id,
                                                         index2);
                        if (-1 == id)
                        {
                            // 存在しない
                            break;
                        }
                        
                        wkSubPI = subPath.GetSubPlayItemByID(id);
                        // An id that the sync lookup returns but the sub path cannot resolve is an
                        // application error and aborts the scan.
                        if (wkSubPI == null)
                        {
                            // アプリケーションエラー
                            LogCtrl.OutPut(
                                    LogWindowType.Result,
                                    LogType.Error,
                                    ErrMsg.ErrStr_ApplicationError);
                            return false;
                        }
                        
                        // クリップ情報を取得
                        ClipInfo wkClipInfo = (ClipInfo)pmng.GetClipInfo(wkSubPI.ClipInfoID);
                        // Only the sub play item's main clip, its ClipInfoID, is compared here.
                        if (wkClipInfo == null)
                        {
                            // クリップ情報の取得に失敗
                            LogCtrl.OutPut(
                                    LogWindowType.Result,
                                    LogType.Error,
                                    ErrMsg.ErrStr_ApplicationError);
                            return false;
                        }
                        
                        #region [チェック] チェック対象のサブプレイアイテム以降

                        // A mismatch alone only logs a warning naming both sub play items. It
                        // becomes an error only when the selection leaves that sub play item's
                        // clip with no selected ES.
                        if (IsAllowedToSelectStream(
                                     selIdxListList,
                                     wkClipInfo,
                                     pmng ) != true )
                        {
                            // サブプレイアイテム間の Composition が不整合！
                            LogCtrl.OutPut(
                                LogWindowType.Result,
                                LogType.Warning,
                                ErrMsg.ErrStr_CompositionMismatchBetweenSubPlayItems,
                                wkSubPI.ID,
                                subPlayItem.ID );
                            
                            int selNum = GetSelectedStreamNum(
                                                 selIdxListList,
                                                 wkClipInfo);
                            // Example: if B mismatches and GetSelectedStreamNum gives 0 for B's
                            // clip, B is collected. If C mismatches but 2 of its streams remain
                            // selected, C produces only the warning.
                            if (selNum == 0)
                            {
                                // 無選択ES -> 後で削除
                                errSubPIList.Add(wkSubPI);
                            }
                        }
                        #endregion
                        
                        // 次
                        ++index2;
                    }
                    
                    // エラーのサブプレイアイテムが存在する
                    if (0 < errSubPIList.Count)
                    {
                        // サブプレイアイテム間の Composition が不整合！
                        LogCtrl.OutPut(
                                LogWindowType.Result,
                                LogType.Error,
                                ErrMsg.ErrStr_CannotRemoveEsFromClip_NoSelectionEsInClipOfSubPlayItem);
                        // The report is one error line, then an info header, then one info line
                        // per collected sub play item with its ID, its name and the sub path ID.
                        LogCtrl.OutPut(
                                LogWindowType.Result,
                                LogType.Info,
                                ErrMsg.ErrStr_Common_FollowingMessage);
                        
                        for (int i=0; i<errSubPIList.Count; i++)
                        {
                            wkSubPI = (SubPlayItem)errSubPIList[i];
                            LogCtrl.OutPut(
                                    LogWindowType.Result,
                                    LogType.Info,
                                    ErrMsg.ErrStr_CannnotRemoveClipToSubPlayItem_SubPlayItemInfo,
                                    wkSubPI.ID,
                                    wkSubPI.Name,
                                    subPath.ID );
                        }
                        // Reported only after the whole scan, so every collected sub play item
                        // appears in the log together.
                        return false;
                    }
                }
            }
            // Also reached when the head sub play item's followers each keep at least one selected
            // ES, even if some of them logged a mismatch warning.
            return true;
        }

        /// <summary>
        /// 選択可能なストリームかどうかチェック
        /// <para>
        /// ※サブプレイアイテムが2個以上存在する場合は、
        ///   この関数を使わない！！
        ///   (IsAllowedToSelectStreamInSubPlayItemsAboutComposition メソッドを使用する)
        /// </para>
        /// </summary>
        /// <param name="subPath">       サブパス
        /// </param>
        /// <param name="subPlayItem">   サブプレイ
        /// </param>
        /// <param name="clipInfo">      クリップ情報
        /// </param>
        /// <param name="selIdxListList">
        ///                      選択ストリーム番号リスト(
        ///                      ArrayList[7]でelement存在！)の
        ///                      ArrayList
        ///                        0: Videoストリーム
        ///                        1: Audioストリーム
        ///                        2: PGStreamストリーム
        ///                        3: IGStreamストリーム
        ///                        4: SeconadaryVideoストリーム
        ///                        5: SencondaryAudioストリーム
        ///                        6: DolbyVisionEnhancementストリーム
        /// </param>
        /// <param name="pmng">          プロジェクトマネージャ</param>
        /// <returns>              true : 選択可能
        ///                        false: 選択不可能</returns>
        public static bool IsAllowedToSelectStreamInSubPlayItemAboutComposition(
                                                    SubPath subPath,
                                                    SubPlayItem subPlayItem,
                                                    ClipInfo clipInfo,
                                                    ArrayList selIdxListList,
                                                    ProjectMng pmng)
        {
            // A missing subPath, subPlayItem, selIdxListList or pmng is an application error. This
            // method compares a single clip, clipInfo, against the selection.
            if (subPath        == null
             || subPlayItem    == null
             || selIdxListList == null
             || pmng           == null)
            {
                // アプリケーションエラー
                LogCtrl.OutPut(
                        LogWindowType.Result,
                        LogType.Error,
                        ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            #region [チェック] 選択ストリームが存在するかチェック
            
            // 選択ストリームが存在するかチェック
            bool isSelectStream = false;
            // An empty selection is refused before any composition check, for every sub path type.
            // foreach reads Count on every entry, so each entry must be a non-null list.
            foreach(ArrayList idxList in selIdxListList)
            {
                if (idxList.Count != 0)
                {
                    isSelectStream = true;
                    break;
                }
            }
            if (isSelectStream == false)
            {
                // クリップ内にストリームがない
                LogCtrl.OutPut(
                        LogWindowType.Result,
                        LogType.Error,
                        ErrMsg.ErrStr_CannotAddClipToSubPlayItem_NoEsSelection);
                return false;
            }
            #endregion
            
            // For TextST and IGMenu, the first sub play item for its PlayItem (index 0) passes
            // without comparison. A later one is compared against clipInfo through
            // IsAllowedToSelectStream.
            if ( subPath.SubPathType == SubPathType.TextST
                || subPath.SubPathType == SubPathType.IGMenu )
            {
                int index =
                    subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID);
                if (0 < index && IsAllowedToSelectStream(
                                    selIdxListList,
                                    clipInfo,
                                    pmng) != true )
                {
                    // サブプレイアイテム間の Composition が不整合！
                    long wkId = subPath.GetSubPlayItemIDByIdxSameSyncPI(
                                            (int)subPlayItem.Sync_PlayItem_id, 0);
                    
                    // The warning names this sub play item and the first one for the same sync
                    // PlayItem, whose ID is looked up at position 0.
                    LogCtrl.OutPut(
                            LogWindowType.Result,
                            LogType.Warning,
                            ErrMsg.ErrStr_CompositionMismatchBetweenSubPlayItems,
                            subPlayItem.ID,
                            wkId );
                    
                    int selNum = GetSelectedStreamNum(selIdxListList, clipInfo);
                    // Example: a mismatching selection that still selects one ES of clipInfo only
                    // warns and returns true. One that selects none is refused with the
                    // no-ES-selection error.
                    if (selNum == 0)
                    {
                        // クリップ内にストリームがない
                        LogCtrl.OutPut(
                                LogWindowType.Result,
                                LogType.Error,
                                ErrMsg.ErrStr_CannotAddClipToSubPlayItem_NoEsSelection);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// ストリームが再生区間定義STN_tableに選択されているかチェック
        /// </summary>
        /// <param name="selIdxListList">      選択ストリーム番号リスト(
        ///                      ArrayList[7]でelement存在！)の
        ///                      ArrayList
        ///                        0: Videoストリーム
        ///                        1: Audioストリーム
        ///                        2: PGStreamストリーム
        ///                        3: IGStreamストリーム
        ///                        4: SeconadaryVideoストリーム
        ///                        5: SencondaryAudioストリーム
        ///                        6: DolbyVisionEnhancementストリーム
        /// </param>
        /// <returns> true : 選択済
        ///           false: 未選択</returns>
        public static bool IsSelectedStreamInSTN_table( ArrayList selIdxListList )
        {
            // Performs the same non-empty test as the checks above, without logging. It is true as
            // soon as one list has an entry, and false for seven empty lists or an empty outer
            // list.
            bool isSelectStream = false;
            foreach(ArrayList idxList in selIdxListList)
            {
                if (idxList.Count != 0)
                {
                    isSelectStream = true;
                    break;
                }
            }
            
            return isSelectStream;
        }
        
        /// <summary>
        /// サブパス内にIGストリームが存在するかチェック
        ///
        /// [コメント] サブパスにクリップのストリーム追加処理で使用する。
        ///           その他のチェック処理でこの関数を使うとまずい
        /// </summary>
        /// <param name="subPath">       サブパス</param>
        /// <param name="pmg">           プロジェクトマネージャ</param>
        /// <returns> true : IGストリーム存在
        ///           false: IGストリーム未存在</returns>
        public static bool HasIGStreamInSubPath(SubPath subPath, ProjectMng pmg)
        {
            // Counts the IG streams a clip carries, whether or not any is selected, and looks only
            // at each sub play item's main clip. The scan ends with false at the first sub play
            // item without a clip, so later items are not examined.
            for (int i=0; i<subPath.Number_of_SubPlayItems; i++)
            {
                SubPlayItem subPI = subPath.GetSubPlayItemByIdx(i);
                if (subPI.HasClip != true)
                {
                    return false;
                }
                ClipInfo clipInfo =
                                   (ClipInfo)pmg.GetClipInfo(subPI.ClipInfoID);
                // Example: the first sub play item's clip has IGStreamNum 0 and the second's has
                // 1, so the method returns true at the second.
                if (clipInfo.IGStreamNum >= 1)
                {
                    return true;
                }
            }
            
            return false;
        }
        
        /// <summary>
        /// サブパス内に選択されているIGストリームが存在するかチェック
        /// </summary>
        /// <param name="subPath">       サブパス</param>
        /// <param name="pmg">           プロジェクトマネージャ</param>
        /// <returns> true : 有りIGストリーム存在
        ///           false: IGストリーム未存在</returns>
        public static bool HasSelectedIGStreamInSubPath(SubPath subPath, ProjectMng pmg)
        {
            // An IG stream counts here only if it is among the streams in use. For each sub play
            // item with a clip, the main clip (entry 0) and then each multi clip entry are tested,
            // and the first IG stream in use returns true. Sub play items without a clip are
            // skipped.
            for (int i=0; i<subPath.Number_of_SubPlayItems; i++)
            {
                SubPlayItem subPI = subPath.GetSubPlayItemByIdx(i);
                if (subPI.HasClip)
                {
                    // サブプレイアイテムIndex == 0の有り/無IGチェック
                    
                    ClipInfo clipInfo =
                        (ClipInfo)pmg.GetClipInfo(subPI.ClipInfoID);
                    // IGStreamNum is tested first, so GetUsedStreamList is called only for clips
                    // that carry IG streams.
                    if (clipInfo.IGStreamNum >= 1)
                    {
                        // サブプレイアイテムIndex == 0のストリーム取得
                        ArrayList ret =
                            ClipStreamLib.GetUsedStreamList(pmg, subPI, 0);
                        // ret uses the same seven-list layout as the stream selections, so ret[3]
                        // is the list of IG streams in use for entry 0.
                        if (ret != null && 1 <= ((ArrayList)ret[3]).Count)
                        {
                            return true;
                        }
                    }

                    // サブプレイアイテムIndex >= 1の有り/無IGチェック
                    for (int j=1; j<subPI.Number_of_Clip_entries; j++)
                    {
                        // Number_of_Clip_entries counts the main clip too, so entry j maps to
                        // multi clip entry j - 1. Example: with three clip entries, j = 1 and 2
                        // read multi entries 0 and 1, and GetUsedStreamList is asked for entries 1
                        // and 2.
                        SubPlayItem.MultiClipEntries subPIMultiEntry =
                            subPI.GetMultiClipEntriesByIdx(j - 1);
                        // A null entry is skipped rather than treated as an error.
                        if (subPIMultiEntry != null)
                        {
                            clipInfo = (ClipInfo)pmg.GetClipInfo(
                                              subPIMultiEntry.ClipInfoID);
                            if (clipInfo.IGStreamNum >= 1)
                            {
                                // サブプレイアイテムIndex >= 1
                                // のストリーム取得
                                ArrayList ret =
                                   ClipStreamLib.GetUsedStreamList(pmg, subPI, j);
                                if (ret != null &&
                                     1 <= ((ArrayList)ret[3]).Count)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            
            // No sub play item uses an IG stream, which includes a sub path with no sub play
            // items.
            return false;
        }
        
        /// <summary>
        /// SubPlayItemのMainClipにクリップを追加できるかチェック
        /// </summary>
        /// <param name="playList">   プレイリスト
        /// </param>
        /// <param name="subPath">    サブパス
        /// </param>
        /// <param name="subPlayItem">サブプレイアイテム（予定）
        /// </param>
        /// <param name="clipInfo">   追加予定のクリップ
        /// </param>
        /// <param name="pmg">        プロジェクトマネージャ
        /// </param>
        /// <returns>true : 追加可能
        ///          false: 追加不可能</returns>
        public static bool CanAddClipToMainClipOfSubPlayItem(
                                                    PlayList playList,
                                                    SubPath subPath,
                                                    SubPlayItem subPlayItem,
                                                    ClipInfo clipInfo,
                                                    ProjectMng pmg)
        {
            // The result depends only on clipInfo.ApplicationType: any known type may become the
            // main clip and Unknown is refused. No other argument affects the result.
            if (ClipInfo.ApplicationTypes.Unknown
                == clipInfo.ApplicationType)
            {
                // SubPlayItemのMainClipへのクリップ設定可能な
                // アプリケーションタイプではない
                LogCtrl.OutPut(
                      LogWindowType.Result,
                      LogType.Error,
                      ErrMsg.ErrStr_CannotAddClipToSubPlayItem_AppTypeIsBrowsable);
                return false;
            }
            
            // 設定可能
            return true;
        }
        
        
        /// <summary>
        /// SubPlayItemのMultiClipEntrysにクリップを追加できるかチェック
        /// </summary>
        /// <param name="playList">   プレイリスト
        /// </param>
        /// <param name="subPath">    サブパス
        /// </param>
        /// <param name="subPlayItem">サブプレイアイテム（予定）
        /// </param>
        /// <param name="clipInfo">   追加予定のクリップ
        /// </param>
        /// <param name="pmg">        プロジェクトマネージャ
        /// </param>
        /// <returns>true : 追加可能
        ///          false: 追加不可能</returns>
        public static bool CanAddClipToMultiClipEntrysOfSubPlayItem(
                                                    PlayList playList,
                                                    SubPath subPath,
                                                    SubPlayItem subPlayItem,
                                                    ClipInfo clipInfo,
                                                    ProjectMng pmg)
        {
            // 最大数チェック
            if (subPlayItem.Number_of_Clip_entries >=
                    StreamLimitInfo.MaxNumOfClipEntriesOfSubPlayItem)
            {
                // 設定可能な最大数に達している
                LogCtrl.OutPut(
                          LogWindowType.Result,
                          LogType.Error,
                          ErrMsg.ErrStr_MaxMultiClipEntries);
                // Example: if the limit is N, a sub play item that already has N clip entries,
                // counting its main clip, refuses another.
                return false;
            }
            
            // 既に設定されているクリップがスライドショーか？
            ClipInfo subPlayItemClipInfo =
                               (ClipInfo)pmg.GetClipInfo(subPlayItem.ClipInfoID);
            // Multi clip entries are allowed only when the main clip already on the sub play item
            // is a browsable slideshow or music for a browsable slideshow. The application type of
            // the clip being added is not tested here.
            if (ClipInfo.ApplicationTypes.BrowsableSlideshow !=
                      subPlayItemClipInfo.ApplicationType &&
                ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow !=
                      subPlayItemClipInfo.ApplicationType )
            {
                // MultiClipEntrysへのクリップ設定可能な
                // アプリケーションタイプではない
                LogCtrl.OutPut(
                  LogWindowType.Result,
                  LogType.Error,
                  ErrMsg.ErrStr_CannotAddClipToSubPlayItem_MultiClipInvalidAppType);
                return false;
            }
            
            
            // 同じクリップは登録できない
            if (StreamCommon.HasClipInfoInSubPlayItem(subPlayItem, clipInfo.ID))
            {
                // サブプレイアイテム内に同一クリップインフォが
                // 既に定義されている
                LogCtrl.OutPut(
                     LogWindowType.Result,
                     LogType.Error,
                     ErrMsg.ErrStr_CannotAddClipToSubPlayItem_SameClipAlreadyExists);
                // A ClipInfo ID that HasClipInfoInSubPlayItem already finds in the sub play item
                // may not be added again.
                return false;
            }

            // 設定可能
            return true;
        }

        /// <summary>
        /// SubPlayItemからクリップを削除できるかチェック
        /// </summary>
        /// <param name="playList">   プレイリスト
        /// </param>
        /// <param name="subPath">    サブパス
        /// </param>
        /// <param name="subPlayItem">サブプレイアイテム
        /// </param>
        /// <param name="clipInfo">   削除予定のクリップ
        /// </param>
        /// <param name="pmg">        プロジェクトマネージャ
        /// </param>
        /// <returns>true : 削除可能
        ///          false: 削除不可能</returns>
        public static bool CanRemoveClipFromSubPlayItem(
                                                PlayList playList,
                                                SubPath subPath,
                                                SubPlayItem subPlayItem,
                                                ClipInfo clipInfo,
                                                ProjectMng pmg)
        {
            // Removal is checked in three steps: all arguments present, the clip referenced by the
            // sub play item, then the general rule in IsAllowedToRemoveClipFromSubPlayItem, tagged
            // with EditType.RemoveClipFromSubPlayItem.
            if (   playList       == null
                || subPath        == null
                || subPlayItem    == null
                || clipInfo       == null
                || pmg            == null)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                                           ErrMsg.ErrStr_ApplicationError);
                return false;
            }

            if (   StreamCommon.HasClipInfoInSubPlayItem(subPlayItem, clipInfo.ID)
                        != true)
            {
                // 指定したクリップインフォがSubPlayItemに設定されていない
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error,
                           ErrMsg.ErrStr_NoClipInSubPlayItem);
                // Removing a clip the sub play item does not reference is refused here, before the
                // general removal rule is consulted.
                return false;
            }
            
            // [チェック] クリップの削除可能？
            return (IsAllowedToRemoveClipFromSubPlayItem(
                                              playList,
                                              subPath,
                                              subPlayItem,
                                              clipInfo,
                                              pmg,
                                              EditType.RemoveClipFromSubPlayItem)
                                                                     );
        }
    }
}
