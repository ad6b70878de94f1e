/*
 * Converts data in both directions between the database records and the in-memory PlayList,
 * PlayItem, stream entry, UO mask table and PiP metadata objects. On the read path,
 * GetPlayItemSequence copies each field whose presence flag is set. It builds each STN table entry
 * through SetPlayItemStreamInf and loads the mask table through GetUoMaskTable and
 * GetUoMaskTableProc. On the write path, SetPlayListSequence and SetPlayItemSequence first check
 * or adjust names. They then fill a new Db object, which goes back to the caller through the ref
 * parameter, and store the UO mask table through SetUoMaskTableProc and the shared access object.
 * Results travel as AuthAppResult values that start as Error and become Success only at the end.
 */
using System;
using System.Collections;

using QuareTor.Common.Error;
using QuareTor.Database;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Client.ProjectManager
{
    /// <summary>
    /// ProjectMngLogicクラスの基底クラスです.
    /// 共通クラスを収めるクラスです.
    /// </summary>
    public partial class ProjectMngCore
    {
        /// <summary>
        /// DBから取得したPlayItemデータを、アプリケーション内部における内部データフォーマット(PlayItem)に変換する
        /// </summary>
        /// <param name="dbPlayItem">PlayItemデータ</param>
        /// <returns>PlayItemをnew()したため、呼び出し元で忘れずにnullチェックすること。</returns>
        protected QuareTor.Objects.BD.PlayItem GetPlayItemSequence(DbPlayItem dbPlayItem)
        {
            // Stays null when dbPlayItem is null, so a null input gives a null result instead of
            // an exception; this is why callers must test the return value.
            QuareTor.Objects.BD.PlayItem playItem = null;

            if (dbPlayItem != null)
            {
                // Only the id and name are always copied. Every field below is copied only when
                // its Is...Flg() check reports it present, so an absent field keeps whatever value
                // the PlayItem constructor gives it.
                playItem = new QuareTor.Objects.BD.PlayItem(dbPlayItem.GetId(), dbPlayItem.GetName());

                if (playItem != null)
                {
                    // The stored number is cast straight to the ConnectionCondition enum with no
                    // range check, so it should equal the value of an enum member.
                    if (dbPlayItem.IsConnectionConditionFlg()) { playItem.Connection_condition = (QuareTor.Objects.BD.ConnectionCondition)dbPlayItem.GetConnectionCondition(); }
                    if (dbPlayItem.IsInTimeFlg()) { playItem.IN_time = (uint)dbPlayItem.GetInTime(); }
                    if (dbPlayItem.IsIsMultiAngleFlg()) { playItem.Is_multi_angle = dbPlayItem.GetIsMultiAngle(); }
                    if (dbPlayItem.IsOutTimeFlg()) { playItem.OUT_time = (uint)dbPlayItem.GetOutTime(); }
                    if (dbPlayItem.IsParentObjectIdFlg()) { playItem.ParentObjectID = dbPlayItem.GetParentObjectId(); }
                    // The stored bool maps back to Mask as true to Prohibited and false to
                    // Permitted. This is the inverse of the write in SetPlayItemSequence, where
                    // only Prohibited is stored as true.
                    if (dbPlayItem.IsPlayItemRandomAccessFlagFlg())
                    {
                        // Trueの時、playItem_random_access_flagはBitAllocationType=Indivisibleの１ビット分に相当するので1がUseにマッピングされる。
                        if (dbPlayItem.GetPlayItemRandomAccessFlag()) { playItem.PlayItem_random_access_flag = QuareTor.Objects.BD.Mask.Prohibited; }
                        // Falseの時
                        else { playItem.PlayItem_random_access_flag = QuareTor.Objects.BD.Mask.Permitted; }
                    }
                    // The stored id is read back as ushort, while SetPlayItemSequence writes
                    // Ref_to_STC_id through a byte cast. Only values 0 to 255 come back unchanged;
                    // for example, 300 would be written as 44.
                    if (dbPlayItem.IsRefToStcIdFlg()) { playItem.Ref_to_STC_id = (ushort)dbPlayItem.GetRefToStcId(); }
                    if (dbPlayItem.IsStillTimeFlg()) { playItem.Still_time = dbPlayItem.GetStillTime(); }
                    // UOMaskTableの取得
                    if (dbPlayItem.IsUoMaskTableIdFlg())
                    {
                        // Loads the mask table by id through access and converts it. A null
                        // result, from a missing record or one without its id flag, leaves
                        // UO_mask_table as the constructor set it.
                        QuareTor.Objects.BD.UOMaskTable uoMaskTable = (QuareTor.Objects.BD.UOMaskTable)GetUoMaskTable(dbPlayItem.GetUoMaskTableId());
                        if (uoMaskTable != null) { playItem.UO_mask_table = uoMaskTable; }
                    }
                    // StillModeの取得
                    if (dbPlayItem.IsStillModeFlg())
                    {
                        // Only the first byte of the stored array is used; an empty array would
                        // make stillMode[0] throw IndexOutOfRangeException.
                        byte[] stillMode = dbPlayItem.GetStillMode();
                        // 列挙型から値を比較
                        foreach (QuareTor.Objects.BD.StillMode mode in Enum.GetValues(typeof(QuareTor.Objects.BD.StillMode)))
                        {
                            // Walks every StillMode member and keeps the first whose byte value
                            // equals stillMode[0]. If none matches, Still_mode keeps its default.
                            // For example, a stored 0x01 selects whichever member is defined with
                            // value 1.
                            if (stillMode[0] == (byte)mode) { playItem.Still_mode = mode; break; }
                        }
                    }
                    // The remaining scalar flags follow the same present-flag rule as the fields
                    // above. UpdateFlag is read back here and written again unchanged by
                    // SetPlayItemSequence.
                    if (dbPlayItem.IsIsDifferentAudiosFlg()) { playItem.Is_different_audios = dbPlayItem.GetIsDifferentAudios(); }
                    if (dbPlayItem.IsClipInfoIdRefFlg()) { playItem.ClipInfoID = dbPlayItem.GetClipInfoIdRef(); }
                    if (dbPlayItem.IsIsUpdateFlg()) { playItem.UpdateFlag = dbPlayItem.GetIsUpdate(); }
                    // StnTableBlock関係の取得
                    QuareTor.Database.DbStnTableBlock stnTable = dbPlayItem.GetStnTableBlock();
                    // Without an STN table block, no stream entries are added and all six stream
                    // lists of the PlayItem stay as constructed.
                    if (stnTable != null)
                    {
                        // LoopVideoStream
                        foreach (QuareTor.Database.DbPlayItemStreamInfo loopVideoStream in stnTable.GetLoopVideoStream())
                        {
                            // Each DB record becomes a PlayItemStreamInf through
                            // SetPlayItemStreamInf. Records missing required fields come back null
                            // and are skipped, so the in-memory table can hold fewer entries than
                            // the stored loop. Surviving entries keep the stored order.
                            QuareTor.Objects.BD.PlayItemStreamInf playItemStreamInf = (QuareTor.Objects.BD.PlayItemStreamInf)SetPlayItemStreamInf(QuareTor.Objects.BD.StreamType.Video, loopVideoStream);

                            if (playItemStreamInf != null)
                            {
                                playItem.AddStreamToSTN_table(QuareTor.Objects.BD.StreamType.Video, playItemStreamInf);
                            }
                        }

                        // LoopPrimaryAudioStream
                        foreach (QuareTor.Database.DbPlayItemStreamInfo loopPrimaryAudioStream in stnTable.GetLoopPrimaryAudioStream())
                        {
                            // Same pattern as the video loop; the StreamType passed here is also
                            // the key under which the entry is added.
                            QuareTor.Objects.BD.PlayItemStreamInf playItemStreamInf = (QuareTor.Objects.BD.PlayItemStreamInf)SetPlayItemStreamInf(QuareTor.Objects.BD.StreamType.PrimaryAudio, loopPrimaryAudioStream);

                            if (playItemStreamInf != null)
                            {
                                playItem.AddStreamToSTN_table(QuareTor.Objects.BD.StreamType.PrimaryAudio, playItemStreamInf);
                            }
                        }

                        // LoopPgTextStStream 
                        foreach (QuareTor.Database.DbPlayItemStreamInfo loopPgTextStStream in stnTable.GetLoopPgTextStStream())
                        {
                            // Same pattern for PG/TextST entries.
                            QuareTor.Objects.BD.PlayItemStreamInf playItemStreamInf = (QuareTor.Objects.BD.PlayItemStreamInf)SetPlayItemStreamInf(QuareTor.Objects.BD.StreamType.PG_TextST, loopPgTextStStream);

                            if (playItemStreamInf != null)
                            {
                                playItem.AddStreamToSTN_table(QuareTor.Objects.BD.StreamType.PG_TextST, playItemStreamInf);
                            }
                        }

                        // LoopIgStream
                        foreach (QuareTor.Database.DbPlayItemStreamInfo loopIgStream in stnTable.GetLoopIgStream())
                        {
                            // Same pattern for IG entries.
                            QuareTor.Objects.BD.PlayItemStreamInf playItemStreamInf = (QuareTor.Objects.BD.PlayItemStreamInf)SetPlayItemStreamInf(QuareTor.Objects.BD.StreamType.IG, loopIgStream);

                            if (playItemStreamInf != null)
                            {
                                playItem.AddStreamToSTN_table(QuareTor.Objects.BD.StreamType.IG, playItemStreamInf);
                            }
                        }

                        // LoopSecondaryAudioStream
                        foreach (QuareTor.Database.DbPlayItemStreamInfo_SecAudio loopSecondaryAudioStream in stnTable.GetLoopSecondaryAudioStream())
                        {
                            // The SecAudio DB record is accepted where DbPlayItemStreamInfo is
                            // expected, so it is a subtype of it. Because the type is
                            // SecondaryAudio, SetPlayItemStreamInf builds a
                            // PlayItemStreamInf_SecAudio, which is what lets this cast succeed.
                            QuareTor.Objects.BD.PlayItemStreamInf_SecAudio playItemStreamInf = (QuareTor.Objects.BD.PlayItemStreamInf_SecAudio)SetPlayItemStreamInf(QuareTor.Objects.BD.StreamType.SecondaryAudio, loopSecondaryAudioStream);

                            if (playItemStreamInf != null)
                            {
                                // LoopPriAudioStreamIdRef
                                foreach (ushort priAudioStreamIdRef in loopSecondaryAudioStream.GetLoopPriAudioStreamIdRef())
                                {
                                    // The primary audio id references are attached in stored order
                                    // before the entry is added to the table, so the added entry
                                    // is already complete.
                                    playItemStreamInf.AddPriAudioIdRefToCombInfoPriAudio(priAudioStreamIdRef);
                                }

                                playItem.AddStreamToSTN_table(QuareTor.Objects.BD.StreamType.SecondaryAudio, playItemStreamInf);
                            }
                        }

                        // LoopSecondaryVideoStream
                        foreach (QuareTor.Database.DbPlayItemStreamInfo_SecVideo loopSecondaryVideoStream in stnTable.GetLoopSecondaryVideoStream())
                        {
                            // Passing SecondaryVideo makes SetPlayItemStreamInf return a
                            // PlayItemStreamInf_SecVideo. Its PiP audio references and PiP text
                            // references are attached below before the entry is added.
                            QuareTor.Objects.BD.PlayItemStreamInf_SecVideo playItemStreamInf = (QuareTor.Objects.BD.PlayItemStreamInf_SecVideo)SetPlayItemStreamInf(QuareTor.Objects.BD.StreamType.SecondaryVideo, loopSecondaryVideoStream);

                            if (playItemStreamInf != null)
                            {
                                // LoopSecAudioForPiP
                                foreach (ushort secAudioForPiP in loopSecondaryVideoStream.GetLoopSecAudioForPiPStreamIdRef())
                                {
                                    playItemStreamInf.AddSecAudioIdRefToCombInfoPiPAudio(secAudioForPiP);
                                }

                                // LoopPgTextStForPiP
                                foreach (ushort pgTextStForPiP in loopSecondaryVideoStream.GetLoopPgTextStForPiPStreamIdRef())
                                {
                                    playItemStreamInf.AddPGTextSTIdRefForPiP(pgTextStForPiP);
                                }

                                playItem.AddStreamToSTN_table(QuareTor.Objects.BD.StreamType.SecondaryVideo, playItemStreamInf);
                            }
                        }
                    }

                    // MultiAngleBlock関係の取得
                    QuareTor.Database.MultiAngleBlock multiAngleBlock = dbPlayItem.GetMultiAngleBlock();
                    // Without a multi-angle block, no angles are added and
                    // Is_seamless_angle_change keeps its default.
                    if (multiAngleBlock != null)
                    {
                        // Angle
                        ArrayList angle = multiAngleBlock.GetAngle();
                        if (angle != null)
                        {
                            // Each element of the untyped ArrayList is cast to Database.Angle; an
                            // element of another type would throw InvalidCastException.
                            foreach (QuareTor.Database.Angle value in angle)
                            {
                                // An angle is added only when both its clip info reference and its
                                // STC id are present. A partial angle is dropped, so later angles
                                // move down one index compared with the stored list.
                                if (value.IsClipInfoIdRefFlg() && value.IsRefToStcIdFlg())
                                {
                                    playItem.AddAngle(value.GetRefToStcId(), value.GetClipInfoIdRef());
                                }
                            }
                        }

                        // MultiAngleBlock
                        if (multiAngleBlock.IsIsSeamlessAngleChangeFlg()) { playItem.Is_seamless_angle_change = multiAngleBlock.GetIsSeamlessAngleChange(); }
                    }
                }
            }

            // Holds a fully built PlayItem, or null only when dbPlayItem was null.
            return playItem;
        }

        /// <summary>
        /// DBから取得したPlayItemStreamInfoデータを、アプリケーション内部における内部データフォーマット(PlayItemStreamInf)に変換する
        /// </summary>
        /// <param name="streamType">streamType</param>
        /// <param name="dbStreamInfo">DbPlayItemStreamInfo</param>
        /// <returns>PlayItemStreamInfをnew()したため、呼び出し元で忘れずにnullチェックすること。</returns>
        protected object SetPlayItemStreamInf(QuareTor.Objects.BD.StreamType streamType, DbPlayItemStreamInfo dbStreamInfo)
        {
            // Despite its name, isError is true while the entry data is usable. It is cleared only
            // when entry type 1, 2 or 3 lacks its own reference fields, and the stream object
            // below is built only while it stays true.
            bool isError = true;
            object streamInf = null;

            // All five common fields must be present. If any is missing, the method returns null
            // without looking at the entry type.
            if (dbStreamInfo.IsParentObjectIdFlg() &&
                dbStreamInfo.IsStreamParentClipIdFlg() &&
                dbStreamInfo.IsStreamObjectTypeFlg() &&
                dbStreamInfo.IsStreamObjectIdFlg() &&
                dbStreamInfo.IsStreamEntryTypeFlg())
            {
                long parentObjectId = dbStreamInfo.GetParentObjectId();
                long streamParentClipId = dbStreamInfo.GetStreamParentClipId();
                // The stored object type is cast directly to ObjectType, without a range check.
                QuareTor.Common.ObjectType streamObjectType = (QuareTor.Common.ObjectType)dbStreamInfo.GetStreamObjectType();
                long streamObjectId = dbStreamInfo.GetStreamObjectId();
                QuareTor.Objects.BD.StreamEntry streamEntry = null;
                // The entry type picks which StreamEntry constructor is used;
                // SetPlayItemStreamInfo writes the same three codes back with the matching fields.
                byte entryType = dbStreamInfo.GetStreamEntryType();

                // StreamEntry
                switch (entryType)
                {
                    // Type 0x01 carries only a stream PID of the main clip. A value other than 1,
                    // 2 or 3 matches no case, so streamEntry stays null while isError stays true,
                    // and the object below is built with a null StreamEntry.
                    case 0x01:
                        if (dbStreamInfo.IsRefToStreamPidOfMainClipFlg())
                        {
                            ushort refToStreamPidOfMainClip = dbStreamInfo.GetRefToStreamPidOfMainClip();
                            streamEntry = new QuareTor.Objects.BD.StreamEntry(refToStreamPidOfMainClip);
                        }
                        else { isError = false; }
                        break;
                    // Type 0x02 needs all three of the sub path id, the sub clip entry id and the
                    // stream PID in the sub clip; missing any one clears isError.
                    case 0x02:
                        if (dbStreamInfo.IsRefToSubPathIdFlg() &&
                            dbStreamInfo.IsRefToSubClipEntryIdFlg() &&
                            dbStreamInfo.IsRefToStreamPidOfSubClipFlg())
                        {
                            ushort refToSubPathId = dbStreamInfo.GetRefToSubPathId();
                            ushort refToSubClipEntryId = dbStreamInfo.GetRefToSubClipEntryId();
                            ushort refToStreamPidOfSubClip = dbStreamInfo.GetRefToStreamPidOfSubClip();
                            streamEntry = new QuareTor.Objects.BD.StreamEntry(refToSubPathId, refToSubClipEntryId, refToStreamPidOfSubClip);
                        }
                        else { isError = false; }
                        break;
                    // Type 0x03 pairs a sub path id with a stream PID of the main clip; both must
                    // be present.
                    case 0x03:
                        if (dbStreamInfo.IsRefToSubPathIdFlg() && dbStreamInfo.IsRefToStreamPidOfMainClipFlg())
                        {
                            ushort refToSubPathId = dbStreamInfo.GetRefToSubPathId();
                            ushort refToStreamPidOfMainClip = dbStreamInfo.GetRefToStreamPidOfMainClip();
                            streamEntry = new QuareTor.Objects.BD.StreamEntry(refToSubPathId, refToStreamPidOfMainClip);
                        }
                        else { isError = false; }
                        break;
                }

                // StreamEntryの取得に失敗した場合はインスタンス化しない
                if (isError)
                {
                    // The concrete type follows streamType. SecondaryAudio and SecondaryVideo get
                    // their subclasses and every other type gets the base class, which is what the
                    // callers' casts in GetPlayItemSequence rely on.
                    if (streamType == QuareTor.Objects.BD.StreamType.SecondaryAudio)
                    {
                        streamInf = new QuareTor.Objects.BD.PlayItemStreamInf_SecAudio(parentObjectId, streamParentClipId, streamObjectType, streamObjectId, streamEntry);
                    }
                    else if (streamType == QuareTor.Objects.BD.StreamType.SecondaryVideo)
                    {
                        streamInf = new QuareTor.Objects.BD.PlayItemStreamInf_SecVideo(parentObjectId, streamParentClipId, streamObjectType, streamObjectId, streamEntry);
                    }
                    else
                    {
                        streamInf = new QuareTor.Objects.BD.PlayItemStreamInf(parentObjectId, streamParentClipId, streamObjectType, streamObjectId, streamEntry);
                    }
                }
            }

            // Null when a common field or a required entry field is missing, otherwise the newly
            // built stream object.
            return streamInf;
        }

        /// <summary>
        /// PlayListインスタンスをDBに更新する
        /// </summary>
        /// <param name="playList">PlayList</param>
        /// <param name="isUpdateChild">true:子要素に対しても更新を実行 false:子要素に対しての更新は行わない</param>
        /// <param name="dbPlayList">DbPlayListオブジェクト（ref）</param>
        protected AuthAppResult SetPlayListSequence(QuareTor.Objects.BD.PlayList playList, bool isUpdateChild, ref DbPlayList dbPlayList)
        {
            // Starts as Error so that every early return below reports failure unless a more
            // specific code is set. Only the final step switches it to Success.
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);

            bool result = false;

            // 新規追加のPlayListだったら
            if (access.IsNewAsset(playList.ID, playList.ObjectType))
            {
                // For a playlist that is new to the project, SetUniqueAssetName may replace the
                // name, returning the new one through savename. The length check runs only when a
                // rename actually happened, so an unchanged new name is not length-checked here.
                string savename = playList.Name;
                bool isExecutedRename = SetUniqueAssetName(playList.ID, playList.ParentFolderID, true, ref savename);
                // リネームで長さを超えていた場合
                if (isExecutedRename)
                {
                    playList.Name = savename;
                    // The renamed value is already assigned to playList.Name when NameErrorTooLong
                    // is returned, so the caller sees the too-long name on the object.
                    if (IsNameTooLong(playList.Name))
                    {
                        authAppResult.Code = AuthAppResultCode.NameErrorTooLong;
                        return authAppResult;
                    }
                }
            }
            else // プロジェクト上に存在したPlayList
            {
                // 名前の前後の空白を削除
                DeleteSpaceFromName(playList);

                // 自身の名前から変更された場合 かつ 自身が属する親フォルダに同名のアセットが存在する場合
                if (!playList.Name.Equals(access.GetObjectName(playList.ID)) &&
                    access.ContainsSameNameAssetInFolder(playList.ParentFolderID, playList.Name, playList.ID))
                {
                    // For an existing playlist, a clash is reported only when the name differs
                    // from the stored one and another asset with a different id in the same parent
                    // folder already uses it. Keeping the old name never triggers this.
                    authAppResult.Code = AuthAppResultCode.NameErrorSameName;
                    return authAppResult;
                }
            }

            // The ref argument is replaced from here on. Returns above leave the caller's value
            // untouched, while failures below hand back a partly filled DbPlayList.
            dbPlayList = new DbPlayList();

            if (dbPlayList != null)
            {
                // SetNumber and SetName are chained, and a false from either returns the Error
                // result. Apart from the mask table and child results, these are the only setter
                // results that decide the outcome.
                result = dbPlayList.SetNumber(playList.BDID);
                if (result) { result = dbPlayList.SetName(playList.Name); }
                if (!result) { return authAppResult; }

                dbPlayList.SetId(playList.ID);
                // The update flag is always set to true for the playlist, whereas
                // SetPlayItemSequence copies the item's own UpdateFlag.
                dbPlayList.SetIsUpdate(true);
                dbPlayList.SetParentFolderId(playList.ParentFolderID);

                // The app info block gathers the playback settings and the three Mask flags. Each
                // flag is stored as true only for Prohibited, so Permitted and any other value are
                // both stored as false.
                AppInfoPlayList appInfoPlayList = new AppInfoPlayList();
                appInfoPlayList.SetPlaybackCount(playList.Playback_count);
                appInfoPlayList.SetPlayListPlaybackType((byte)playList.PlayList_playback_type);
                // PlaybackRandomFlagがUseの時　Bitの値に1をセット
                if (playList.PlayList_random_access_flag == QuareTor.Objects.BD.Mask.Prohibited) { appInfoPlayList.SetPlayListRandomAccessFlag(true); }
                // 0：不許可 or 2：Reserved
                else { appInfoPlayList.SetPlayListRandomAccessFlag(false); }
                // The mask table's ID is recorded in the app info first, then the table itself is
                // stored through SetUoMaskTable. A failure there returns that call's result as it
                // is.
                QuareTor.Objects.BD.UOMaskTable uoMaskTable = playList.UO_mask_table;
                appInfoPlayList.SetUoMaskTableId(uoMaskTable.ID);
                authAppResult = SetUoMaskTable(uoMaskTable);
                if (!authAppResult.IsResultSuccess) { return authAppResult; }
                // PlayList_audio_mix_app_flagがUseの時　Bitの値に1をセット
                if (playList.PlayList_audio_mix_app_flag == QuareTor.Objects.BD.Mask.Prohibited) { appInfoPlayList.SetPlayListAudioMixAppFlag(true); }
                // 0：不許可 or 2：Reserved
                else { appInfoPlayList.SetPlayListAudioMixAppFlag(false); }
                // PlayList_lossless_may_bypass_mixer_flagがUseの時　Bitの値に1をセット
                if (playList.PlayList_lossless_may_bypass_mixer_flag == QuareTor.Objects.BD.Mask.Prohibited) { appInfoPlayList.SetPlayListLosslessMayBypassMixerFlag(true); }
                // 0：不許可 or 2：Reserved
                else { appInfoPlayList.SetPlayListLosslessMayBypassMixerFlag(false); }

                dbPlayList.SetAppInfoPlayList(appInfoPlayList);

                // number_of_PlayItemsはGetByIdxメソッド内で操作している
                for (int playItemListIdx = 0; playItemListIdx < playList.Number_of_PlayItems; playItemListIdx++)
                {
                    // Indexes run from 0 to Number_of_PlayItems−1, and each non-null item's id is
                    // appended in that order. The stored id list therefore matches the in-memory
                    // order, and null slots are left out.
                    QuareTor.Objects.BD.PlayItem playItem = playList.GetPlayItemByIdx(playItemListIdx);

                    if (playItem != null)
                    {
                        // PlayItemListの作成
                        dbPlayList.SetPlayItemIdList(playItem.ID);

                        // 子要素も更新する場合
                        if (isUpdateChild)
                        {
                            // PlayItemデータの登録
                            authAppResult = SetPlayItemProc(playItem, false);
                            // With isUpdateChild set, each item is written through
                            // SetPlayItemProc. The first failure stops the loop, and its result is
                            // returned at the next check, after earlier items have already been
                            // handled.
                            result = authAppResult.IsResultSuccess;
                            if (!result) { break; }
                        }
                    }
                }
                // When isUpdateChild is false, result still holds the true from SetName, because
                // the loop never changes it.
                if (!result) { return authAppResult; }

                // number_of_PlayItemsはGetByIdxメソッド内で操作している
                for (int subPathListIdx = 0; subPathListIdx < playList.Number_of_SubPaths; subPathListIdx++)
                {
                    // Sub path ids are appended in index order, just as play item ids are.
                    QuareTor.Objects.BD.SubPath subPath = playList.GetSubPathByIdx(subPathListIdx);

                    // SubPathListの作成
                    dbPlayList.SetSubPathIdList(subPath.ID);

                    // 子要素も更新する場合
                    if (isUpdateChild)
                    {
                        // Same rule as for play items: the first failing SetSubPathProc ends the
                        // loop and is returned at the next check.
                        authAppResult = SetSubPathProc(subPath, false);
                        result = authAppResult.IsResultSuccess;
                        if (!result) { break; }
                    }
                }
                if (!result) { return authAppResult; }

                for (int plMarkIdx = 0; plMarkIdx < playList.Number_of_PlayList_marks; plMarkIdx++)
                {
                    // Mark ids are appended in index order, and null marks are skipped.
                    QuareTor.Objects.BD.PlayList.PlayListMarkData playListMarkData = playList.GetPlayListMarkDataByIdx(plMarkIdx);

                    if (playListMarkData != null)
                    {
                        // PlMarkIdListの作成
                        dbPlayList.SetPlMarkIdList(playListMarkData.ID);

                        // 子要素も更新する場合
                        if (isUpdateChild)
                        {
                            // PLMarkの登録
                            authAppResult = SetPLMarkProc(playListMarkData, false);
                            // A failing mark breaks the loop, but the extension data reference and
                            // the type fields below are still set before the result is checked.
                            result = authAppResult.IsResultSuccess;
                            if (!result) { break; }
                        }
                    }
                }

                // ExtensionDataをDBに更新
                if (playList.ExtensionData != null)
                {
                    // The extension data reference is set only when ExtensionData exists;
                    // otherwise it stays at DbPlayList's default.
                    dbPlayList.SetExtensionDataIdRef(playList.ExtensionData.ID);
                }

                dbPlayList.SetPlayListType((int)playList.PlayListType);
                dbPlayList.SetIsUsedContent(playList.IsUsedContent);

                // Checks the mark loop outcome. The fields set just above are already on
                // dbPlayList when this returns.
                if (!result) { return authAppResult; }
            }

            if (result)
            {
                // Reached only when every checked step succeeded. authAppResult may be the object
                // returned by the last child or mask call, and its code is overwritten here.
                authAppResult.Code = AuthAppResultCode.Success;
            }

            return authAppResult;
        }


        /// <summary>
        /// PlayItemクラスの内部情報を、アプリケーション内部における内部データフォーマット(DbPlayItem)に変換する
        /// </summary>
        /// <param name="playItem">PlayItem</param>
        /// <param name="isNecessaryNameCheck">true:名前の確認　false:名前の確認しない</param>
        /// <param name="dbPlayItem">DbPlayItem</param>
        protected AuthAppResult SetPlayItemSequence(QuareTor.Objects.BD.PlayItem playItem, bool isNecessaryNameCheck, ref DbPlayItem dbPlayItem)
        {
            // Follows the same Error-first pattern as SetPlayListSequence, with Success set only
            // at the end.
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);

            bool result = false;

            // 名前の確認を要する場合
            if (isNecessaryNameCheck)
            {
                // 既にプロジェクト上に存在しない アプリケーション上で新規に作られたPlayItemだったら
                if (access.IsNewAsset(playItem.ID, playItem.ObjectType))
                {
                    // When isNecessaryNameCheck is false, all name handling is skipped. For a new
                    // item, the name is made unique against ParentObjectID instead of a folder,
                    // and its length is checked only when a rename happened.
                    string savename = playItem.Name;
                    bool isExecutedRename = SetUniqueAssetName(playItem.ID, playItem.ParentObjectID, false, ref savename);
                    if (isExecutedRename)
                    {
                        playItem.Name = savename;
                        if (IsNameTooLong(playItem.Name))
                        {
                            authAppResult.Code = AuthAppResultCode.NameErrorTooLong;
                            return authAppResult;
                        }
                    }
                }
                else // プロジェクト上に存在したPlayItem
                {
                    // 名前の前後の空白を削除
                    DeleteSpaceFromName(playItem);

                    // 自身の名前から変更された場合　自身が属する親フォルダに同名のアセットが存在する場合
                    if (!playItem.Name.Equals(access.GetObjectName(playItem.ID)) &&
                        access.ContainsSameNameAssetInObject(playItem.ParentObjectID, playItem.Name, playItem.ID))
                    {
                        // Same rule as for playlists, but the clash is searched inside the parent
                        // object through ContainsSameNameAssetInObject.
                        authAppResult.Code = AuthAppResultCode.NameErrorSameName;
                        return authAppResult;
                    }
                }
            }

            // DbPlayItemの生成
            dbPlayItem = new DbPlayItem();
            if (dbPlayItem != null)
            {
                // This is the only setter whose bool result is checked, and its value later
                // decides Success. The byte cast keeps only the low 8 bits of Ref_to_STC_id.
                result = dbPlayItem.SetRefToStcId((byte)playItem.Ref_to_STC_id);     // STC連番を参照する
                if (!result) { return authAppResult; }

                dbPlayItem.SetId(playItem.ID);
                // The enum is stored as its byte value; GetPlayItemSequence casts it back to
                // ConnectionCondition.
                dbPlayItem.SetConnectionCondition((byte)playItem.Connection_condition);
                dbPlayItem.SetInTime(playItem.IN_time);
                dbPlayItem.SetIsMultiAngle(playItem.Is_multi_angle);
                dbPlayItem.SetClipInfoIdRef(playItem.ClipInfoID);
                dbPlayItem.SetIsDifferentAudios(playItem.Is_different_audios);

                // MultiAngleBlockのセット処理
                QuareTor.Database.MultiAngleBlock multiAngleBlock = new QuareTor.Database.MultiAngleBlock();
                // The multi-angle block is always created and attached, even with zero angles.
                // Angles are added in index order, which the read side keeps when both flags are
                // present.
                multiAngleBlock.SetIsSeamlessAngleChange(playItem.Is_seamless_angle_change);
                for (int angleIdx = 0; angleIdx < playItem.Number_of_angles; angleIdx++)
                {
                    QuareTor.Objects.BD.PlayItem.Angle angle = playItem.GetAngle(angleIdx);
                    QuareTor.Database.Angle value = new QuareTor.Database.Angle();
                    // Each in-memory angle becomes a new Database.Angle holding only its STC id
                    // and clip info reference.
                    value.SetRefToStcId(angle.ref_to_STC_id);
                    value.SetClipInfoIdRef(angle.ClipInfoID);

                    multiAngleBlock.SetAngle(value);
                }
                dbPlayItem.SetMultiAngleBlock(multiAngleBlock);

                dbPlayItem.SetName(playItem.Name);
                dbPlayItem.SetOutTime(playItem.OUT_time);
                dbPlayItem.SetParentObjectId(playItem.ParentObjectID);
                // UpdateFlag is copied from the item instead of being forced to true as for
                // playlists.
                dbPlayItem.SetIsUpdate(playItem.UpdateFlag);
                // PlayItemRandomAccessFlagがUseの時　Bitの値に1をセット
                if (playItem.PlayItem_random_access_flag == QuareTor.Objects.BD.Mask.Prohibited) { dbPlayItem.SetPlayItemRandomAccessFlag(true); }
                // 0：不許可 or 2：Reserved
                else { dbPlayItem.SetPlayItemRandomAccessFlag(false); }
                // Stored as the enum's byte value; GetPlayItemSequence reads back the first byte
                // and matches it against StillMode.
                dbPlayItem.SetStillMode((byte)playItem.Still_mode);
                dbPlayItem.SetStillTime(playItem.Still_time);
                // Same mask table order as in SetPlayListSequence: the id is recorded, then the
                // table is stored, and a failure returns at once.
                QuareTor.Objects.BD.UOMaskTable uoMaskTable = playItem.UO_mask_table;
                dbPlayItem.SetUoMaskTableId(uoMaskTable.ID);
                authAppResult = SetUoMaskTable(uoMaskTable);
                if (!authAppResult.IsResultSuccess) { return authAppResult; }

                // DbStnTableBlockのインスタンス生成
                QuareTor.Database.DbStnTableBlock dbStnTableBlock = new QuareTor.Database.DbStnTableBlock();

                // LoopVideoStreamの設定
                for (ushort loopVideoIdx = 0; loopVideoIdx < playItem.Number_of_video_stream_entries; loopVideoIdx++)
                {
                    // Each of the six loops reads entry idx from the in-memory STN table and
                    // copies it into a fresh DB record through SetPlayItemStreamInfo. The record
                    // is appended in the same order, so reading it back gives the same order.
                    QuareTor.Objects.BD.PlayItemStreamInf playItemStreamInf = playItem.GetVideoStreamFromSTN_table((int)loopVideoIdx);
                    QuareTor.Database.DbPlayItemStreamInfo dbPlayItemStreamInfo = new QuareTor.Database.DbPlayItemStreamInfo();

                    SetPlayItemStreamInfo(dbPlayItemStreamInfo, playItemStreamInf);

                    dbStnTableBlock.AddLoopVideoStream(dbPlayItemStreamInfo);
                }

                // LoopPrimaryAudioStreamの設定
                for (ushort loopPrimaryAudioIdx = 0; loopPrimaryAudioIdx < playItem.Number_of_primary_audio_stream_entries; loopPrimaryAudioIdx++)
                {
                    QuareTor.Objects.BD.PlayItemStreamInf playItemStreamInf = playItem.GetPrimaryAudioStreamFromSTN_table((int)loopPrimaryAudioIdx);
                    QuareTor.Database.DbPlayItemStreamInfo dbPlayItemStreamInfo = new QuareTor.Database.DbPlayItemStreamInfo();

                    SetPlayItemStreamInfo(dbPlayItemStreamInfo, playItemStreamInf);

                    dbStnTableBlock.AddLoopPrimaryAudioStream(dbPlayItemStreamInfo);
                }

                // LoopPgTextStStreamの設定
                for (ushort loopPgTextStIdx = 0; loopPgTextStIdx < playItem.Number_of_PG_textST_stream_entries; loopPgTextStIdx++)
                {
                    QuareTor.Objects.BD.PlayItemStreamInf playItemStreamInf = playItem.GetPG_textSTFromSTN_table((int)loopPgTextStIdx);
                    QuareTor.Database.DbPlayItemStreamInfo dbPlayItemStreamInfo = new QuareTor.Database.DbPlayItemStreamInfo();

                    SetPlayItemStreamInfo(dbPlayItemStreamInfo, playItemStreamInf);

                    dbStnTableBlock.AddLoopPgTextStStream(dbPlayItemStreamInfo);
                }

                // LoopIgStreamの設定
                for (ushort loopIgStreamIdx = 0; loopIgStreamIdx < playItem.Number_of_IG_stream_entries; loopIgStreamIdx++)
                {
                    // The IG loop follows the same copy-and-append pattern.
                    QuareTor.Objects.BD.PlayItemStreamInf IGStreamFromSTN_table = playItem.GetIGStreamFromSTN_table((int)loopIgStreamIdx);
                    QuareTor.Database.DbPlayItemStreamInfo dbPlayItemStreamInfo = new QuareTor.Database.DbPlayItemStreamInfo();

                    SetPlayItemStreamInfo(dbPlayItemStreamInfo, IGStreamFromSTN_table);

                    dbStnTableBlock.AddLoopIgStream(dbPlayItemStreamInfo);
                }

                // LoopSecondaryAudioStreamの設定
                for (ushort loopSecondaryAudioIdx = 0; loopSecondaryAudioIdx < playItem.Number_of_secondary_audio_stream_entries; loopSecondaryAudioIdx++)
                {
                    QuareTor.Objects.BD.PlayItemStreamInf_SecAudio playItemStreamInf = playItem.GetSecondaryAudioStreamFromSTN_table((int)loopSecondaryAudioIdx);
                    QuareTor.Database.DbPlayItemStreamInfo_SecAudio dbPlayItemStreamInfo = new QuareTor.Database.DbPlayItemStreamInfo_SecAudio();
                    // The SecAudio record goes through the shared setter for the common fields.
                    // Then its own primary audio references are added, mirroring what
                    // GetPlayItemSequence attaches on read.
                    SetPlayItemStreamInfo(dbPlayItemStreamInfo, playItemStreamInf);
                    // LoopPriAudioStreamIdRef
                    foreach (ushort value in playItemStreamInf.CombInfoPriAudio.PrimaryAudioSreamIdRefArray)
                    {
                        dbPlayItemStreamInfo.AddLoopPriAudioStreamIdRef(value);
                    }
                    dbStnTableBlock.AddLoopSecondaryAudioStream(dbPlayItemStreamInfo);
                }

                // LoopSecondaryVideoStreamの設定
                for (ushort loopSecondaryVideoIdx = 0; loopSecondaryVideoIdx < playItem.Numbre_of_secondary_video_stream_entries; loopSecondaryVideoIdx++)
                {
                    QuareTor.Objects.BD.PlayItemStreamInf_SecVideo playItemStreamInf = playItem.GetSecondaryVideoStreamFromSTN_table((int)loopSecondaryVideoIdx);
                    QuareTor.Database.DbPlayItemStreamInfo_SecVideo dbPlayItemStreamInfo = new QuareTor.Database.DbPlayItemStreamInfo_SecVideo();
                    // The SecVideo record gets the common fields first, then its PiP audio and PiP
                    // text references in array order.
                    SetPlayItemStreamInfo(dbPlayItemStreamInfo, playItemStreamInf);
                    // LoopSecAudioForPiP
                    foreach (ushort secAudioForPiP in playItemStreamInf.CombInfoCombInfoPiPAudio.SecondaryAudioSreamIdRefArray)
                    {
                        dbPlayItemStreamInfo.AddLoopSecAudioForPiPStreamIdRef(secAudioForPiP);
                    }

                    // LoopPgTextStForPiP
                    foreach (ushort pgTextStForPip in playItemStreamInf.CombInfoPiPTextST.PGTextSTIdRefForPiPArray)
                    {
                        dbPlayItemStreamInfo.AddLoopPgTextStForPiPStreamIdRef(pgTextStForPip);
                    }

                    // The secondary video record is appended after both of its reference loops
                    // have filled it.
                    dbStnTableBlock.AddLoopSecondaryVideoStream(dbPlayItemStreamInfo);
                }

                // dbPlayItemのStreamTableBlockにDbStnTableBlockのインスタンスをセットする
                dbPlayItem.SetStnTableBlock(dbStnTableBlock);
            }

            // result here is the SetRefToStcId outcome, since every failure after it returned
            // early.
            if (result)
            {
                authAppResult.Code = AuthAppResultCode.Success;
            }

            return authAppResult;
        }

        /// <summary>
        /// PlayItemStreamInfクラスの内部情報をSetする
        /// </summary>
        protected void SetPlayItemStreamInfo(DbPlayItemStreamInfo dbStreamInfo, QuareTor.Objects.BD.PlayItemStreamInf streamInf)
        {
            // Copies the four common fields every time. The entry type code follows, and then only
            // the reference fields belonging to that type.
            dbStreamInfo.SetParentObjectId(streamInf.ParentObjectID);
            dbStreamInfo.SetStreamParentClipId(streamInf.StreamParentClipID);
            dbStreamInfo.SetStreamObjectType((int)streamInf.StreamObjectType);
            dbStreamInfo.SetStreamObjectId(streamInf.StreamID);
            // The entry type is stored as a byte, and the switch writes the same field sets that
            // SetPlayItemStreamInf requires per type, so a stored record rebuilds with the same
            // StreamEntry constructor. Any other value writes only the common fields.
            byte entryType = (byte)streamInf.StreamEntry.EntryType;
            dbStreamInfo.SetStreamEntryType(entryType);

            // entryTypeの値によってデータのセット先を切り分ける
            switch (entryType)
            {
                case 0x01:
                    // Type 1 stores only the main clip PID.
                    dbStreamInfo.SetRefToStreamPidOfMainClip(streamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
                    break;
                case 0x02:
                    // Type 2 stores the sub path id, the sub clip entry id and the sub clip PID,
                    // all three of which the read side requires.
                    dbStreamInfo.SetRefToSubPathId(streamInf.StreamEntry.Type2Inf.ref_to_SubPath_id);
                    dbStreamInfo.SetRefToSubClipEntryId(streamInf.StreamEntry.Type2Inf.ref_to_SubClip_entry_id);
                    dbStreamInfo.SetRefToStreamPidOfSubClip(streamInf.StreamEntry.Type2Inf.ref_to_stream_PID_of_subClip);
                    break;
                case 0x03:
                    // Type 3 stores the sub path id and the main clip PID.
                    dbStreamInfo.SetRefToSubPathId(streamInf.StreamEntry.Type3Inf.ref_to_SubPath_id);
                    dbStreamInfo.SetRefToStreamPidOfMainClip(streamInf.StreamEntry.Type3Inf.ref_to_stream_PID_of_mainClip);
                    break;
            }
        }

        /// <summary>
        /// DBから取得したDbUoMaskTableデータを、アプリケーション内部における内部データフォーマット(UOMaskTable)に変換する
        /// </summary>
        protected object GetUoMaskTable(long uoMaskTableId)
        {
            // Looks up the record by id through access and passes it on for conversion; a missing
            // record becomes a null result.
            QuareTor.Objects.BD.UOMaskTable uoMaskTable = null;

            // DbUoMaskTableを取得
            DbUoMaskTable dbUoMaskTable = (DbUoMaskTable)access.GetUoMaskTable(uoMaskTableId);

            // All conversion rules live in GetUoMaskTableProc, so the id and object overloads
            // behave the same.
            uoMaskTable = (QuareTor.Objects.BD.UOMaskTable)GetUoMaskTableProc(dbUoMaskTable);

            return uoMaskTable;
        }

        /// <summary>
        /// DBから取得したDbUoMaskTableデータを、アプリケーション内部における内部データフォーマット(UOMaskTable)に変換する
        /// </summary>
        /// <param name="dbObj">DbUoMaskTableオブジェクト</param>
        protected object GetUoMaskTable(object dbObj)
        {
            // A call with a long argument binds to the long overload, so this overload serves
            // callers that already hold the DB object.
            return GetUoMaskTableProc(dbObj);
        }

        /// <summary>
        /// DBから取得したDbUoMaskTableデータを、アプリケーション内部における内部データフォーマット(UOMaskTable)に変換する
        /// </summary>
        /// <param name="dbObj">DbUoMaskTableオブジェクト</param>
        protected object GetUoMaskTableProc(object dbObj)
        {
            QuareTor.Objects.BD.UOMaskTable uoMaskTable = null;
            // The direct cast throws InvalidCastException for any other type, while null passes
            // through and yields null.
            DbUoMaskTable dbUoMaskTable = (DbUoMaskTable)dbObj;

            // A record without its id flag is treated as absent and gives null.
            if (dbUoMaskTable != null && dbUoMaskTable.IsIdFlg())
            {
                uoMaskTable = new QuareTor.Objects.BD.UOMaskTable(dbUoMaskTable.GetId(), dbUoMaskTable.GetName());

                // ParentObjectID is copied only when flagged, while TableValue is always copied as
                // returned.
                if (uoMaskTable != null)
                {
                    // GetParentObjectId
                    if (dbUoMaskTable.IsParentObjectIdFlg())
                    {
                        uoMaskTable.ParentObjectID = dbUoMaskTable.GetParentObjectId();
                    }

                    // UoMaskTableValue
                    uoMaskTable.TableValue = dbUoMaskTable.GetUoMaskTableValue();
                }
            }

            return uoMaskTable;
        }

        /// <summary>
        /// UOMaskTableオブジェクトをDBに格納する。DbDataObjectを継承しているオブジェクトをDBに格納するフローはValidationCheckメソッドを経由して処理を行う。
        /// </summary>
        protected AuthAppResult SetUoMaskTable(QuareTor.Objects.BD.UOMaskTable uoMaskTable)
        {
            // Forwards unchanged; the overload taking object exists for callers holding an untyped
            // reference.
            return SetUoMaskTableProc(uoMaskTable);
        }

        /// <summary>
        /// UOMaskTableオブジェクトをDBに格納する。DbDataObjectを継承しているオブジェクトをDBに格納するフローはValidationCheckメソッドを経由して処理を行う。
        /// </summary>
        protected AuthAppResult SetUoMaskTable(object obj)
        {
            // The cast throws for a non-UOMaskTable argument, while null passes through and
            // produces the Error result.
            return SetUoMaskTableProc((QuareTor.Objects.BD.UOMaskTable)obj);
        }

        /// <summary>
        /// UOMaskTableオブジェクトをDBに格納する。DbDataObjectを継承しているオブジェクトをDBに格納するフローはValidationCheckメソッドを経由して処理を行う。
        /// </summary>
        protected AuthAppResult SetUoMaskTableProc(QuareTor.Objects.BD.UOMaskTable uoMaskTable)
        {
            // AuthAppResultの処理経路上、初めのバリデーションチェックをクリアしているものとする
            AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Error);

            // A null table skips storage and returns the initial Error result.
            if (uoMaskTable != null)
            {
                DbUoMaskTable dbUom = new DbUoMaskTable();
                // SetPLSubordinate runs first, and its failure stops the method before TableValue
                // is copied or anything is stored.
                authAppResult = SetPLSubordinate(uoMaskTable, dbUom);

                if (!authAppResult.IsResultSuccess)
                {
                    // Returning here leaves dbUom unstored, so no partial mask table record
                    // reaches access.
                    return authAppResult;
                }

                // TableValue
                dbUom.SetUoMaskTableValue(uoMaskTable.TableValue);

                // データベースに格納する処理
                authAppResult = access.SetUoMaskTable(dbUom);
            }
            return authAppResult;
        }

        /// <summary>
        /// DBから取得したDbPiPMetadataBlockデータを、アプリケーション内部における内部データフォーマット(PipMetadata)に変換する
        /// </summary>
        public object GetPipMetadata(long pipMetadataId)
        {
            // Stays null when no block is found or the block lacks its id flag.
            QuareTor.Objects.BD.PipMetadata pipMetadata = null;

            // DbPiPMetadataBlockを取得
            QuareTor.Database.DbPiPMetadataBlock dbPiPMetadataBlock = (QuareTor.Database.DbPiPMetadataBlock)access.GetPiPMetadataBlock(pipMetadataId);
            if (dbPiPMetadataBlock != null && dbPiPMetadataBlock.IsIdFlg())
            {
                // PipMetadata
                pipMetadata = new QuareTor.Objects.BD.PipMetadata(dbPiPMetadataBlock.GetId());

                if (pipMetadata != null)
                {
                    // GetParentObjectId
                    if (dbPiPMetadataBlock.IsParentObjectIdFlg())
                    {
                        pipMetadata.ParentObjectID = dbPiPMetadataBlock.GetParentObjectId();
                    }

                    // Each stored header becomes a PipBlockHeader keyed by its play item id and
                    // secondary video stream id. Its data entries are added in stored order before
                    // the header itself is added to pipMetadata.
                    foreach (QuareTor.Database.DbPiPMetadataBlockHeader dbPiPMetadataBlockHeader in dbPiPMetadataBlock.GetLoopPiPMetadataBlockHeader())
                    {
                        // PiPRef
                        QuareTor.Objects.BD.PipMetadata.PipBlockHeader pipRef = new QuareTor.Objects.BD.PipMetadata.PipBlockHeader(dbPiPMetadataBlockHeader.GetRefToPlayItemId(), dbPiPMetadataBlockHeader.GetRefToSecVideoStreamId());
                        // PipTimelineType
                        pipRef.PipTimelineType = (QuareTor.Objects.BD.PipTimelineType)dbPiPMetadataBlockHeader.GetPiPTimeLineType();
                        // IsLumaKey
                        pipRef.IsLumaKey = dbPiPMetadataBlockHeader.GetIsLumaKey();
                        // TrickPlayingFlag
                        pipRef.TrickPlayingFlag = dbPiPMetadataBlockHeader.GetTrickPlayingFlag();
                        // UpperLimitLumaKey
                        pipRef.UpperLimitLumaKey = dbPiPMetadataBlockHeader.GetUpperLimitLumaKey();

                        foreach (QuareTor.Database.DbPiPMetadataBlockData dbPiPMetadataBlockData in dbPiPMetadataBlockHeader.GetLoopPiPMetadataBlockData())
                        {
                            // PipBlockData
                            QuareTor.Objects.BD.PipMetadata.PipBlockHeader.PipBlockData pipTimeStamp = new QuareTor.Objects.BD.PipMetadata.PipBlockHeader.PipBlockData(dbPiPMetadataBlockData.GetPiPMetadataTimeStamp());
                            // PiPHorizontalPosition
                            pipTimeStamp.PiPHorizontalPosition = dbPiPMetadataBlockData.GetPiPHorizontalPosition();
                            // PiPVerticalPosition
                            pipTimeStamp.PiPVerticalPosition = dbPiPMetadataBlockData.GetPiPVerticalPosition();
                            // PiPScaleType
                            pipTimeStamp.PiPScaleType = (QuareTor.Objects.BD.PipScaleType)dbPiPMetadataBlockData.GetPiPScaleType();

                            pipRef.AddPiPTimeStamp(pipTimeStamp);
                        }

                        // Headers are added in stored order; a header with no data entries is
                        // still added.
                        pipMetadata.AddPiPRef(pipRef);
                    }
                }
            }

            return pipMetadata;
        }
    }
}
