/*
 * Part of the project manager core that moves authoring objects into and out of the project
 * database through the shared access object. It converts Picture-in-Picture metadata, the per-SKB
 * segment and variant table and disc information units between their authoring and database forms.
 * It also wraps the database's undo, redo and commit calls, hands out and takes back numbered IDs,
 * and tracks the project's Open or Updated state. Most writes first check EnableUpdateDB and
 * report failure through an AuthAppResult code rather than an exception. After undo, redo or
 * discard, InitLayoutInstance resets the cached layout.
 */
using System;

using QuareTor.Library;
using QuareTor.Common;
using QuareTor.Database;
using QuareTor.Common.Error;
using QuareTor.Library.FileTracking;
using QuareTor.Environment;
using QuareTor.Xml;
using QuareTor.Xml.SysInfoMaker;
using QuareTor.Common.Interface;
using QuareTor.Library.Mui;

using AuthoringObjects = QuareTor.Objects;

namespace QuareTor.Client.ProjectManager
{
    public partial class ProjectMngCore
    {
        /// <summary>
        /// Picture in Pictureメタデータを更新する
        /// </summary>
        /// <param name="pipMetadata">Picture in Pictureメタデータ</param>
        /// <returns></returns>
        public AuthAppResult SetPipMetadata(object pipMetadata)
        {
            // The result starts as Error, so a null argument returns Error without touching the
            // database.
            var result = new AuthAppResult(AuthAppResultCode.Error);
            if (pipMetadata != null)
            {
                // SetPLSubordinate fills this block from the metadata before any header loop runs.
                // If it fails, its result is returned and nothing is written.
                var dbPipMetadataBlock = new DbPiPMetadataBlock();

                result = SetPLSubordinate(pipMetadata, dbPipMetadataBlock);

                if (!result.IsResultSuccess)
                {
                    return result;
                }

                // This cast is outside any try block, so an argument that is not a PipMetadata
                // throws to the caller.
                var castPipMetadata = (AuthoringObjects.BD.PipMetadata)pipMetadata;
                // Builds a two-level tree: one database header per PiP block header, each holding
                // one data entry per composition. With 2 headers of 3 compositions each, the block
                // gets 2 headers and 6 data entries in source order.
                for (int i = 0; i < castPipMetadata.NumOfPiPBlockHeaderEntries; i++)
                {
                    var tmpPipBlockHeader = castPipMetadata.GetPiPInfoByIdx(i);
                    var dbTmpPipMetadataBlockHeader = new DbPiPMetadataBlockHeader();

                    dbTmpPipMetadataBlockHeader.SetRefToPlayItemId(tmpPipBlockHeader.RefToPlayItemId);
                    dbTmpPipMetadataBlockHeader.SetRefToSecVideoStreamId(tmpPipBlockHeader.RefToSecVideoStreamId);
                    // The timeline type enum is narrowed to a byte for the database setter.
                    dbTmpPipMetadataBlockHeader.SetPiPTimeLineType((byte)tmpPipBlockHeader.PipTimelineType);
                    dbTmpPipMetadataBlockHeader.SetIsLumaKey(tmpPipBlockHeader.IsLumaKey);
                    dbTmpPipMetadataBlockHeader.SetTrickPlayingFlag(tmpPipBlockHeader.TrickPlayingFlag);
                    dbTmpPipMetadataBlockHeader.SetUpperLimitLumaKey(tmpPipBlockHeader.UpperLimitLumaKey);

                    for (int j = 0; j < tmpPipBlockHeader.NumOfPiPBlockDataEntries; j++)
                    {
                        var tmpPipBlockData = tmpPipBlockHeader.GetPiPCompositionByIdx(j);
                        var DbTmpPipMetadataBlockData = new DbPiPMetadataBlockData();

                        DbTmpPipMetadataBlockData.SetPiPMetadataTimeStamp(tmpPipBlockData.PiPTimeStamp);
                        DbTmpPipMetadataBlockData.SetPiPHorizontalPosition(tmpPipBlockData.PiPHorizontalPosition);
                        DbTmpPipMetadataBlockData.SetPiPVerticalPosition(tmpPipBlockData.PiPVerticalPosition);
                        // The scale type enum is narrowed to a byte, the same way as the timeline
                        // type.
                        DbTmpPipMetadataBlockData.SetPiPScaleType((byte)tmpPipBlockData.PiPScaleType);

                        dbTmpPipMetadataBlockHeader.AddLoopPiPMetadataBlockData(DbTmpPipMetadataBlockData);
                    }

                    dbPipMetadataBlock.AddLoopPiPMetadataBlockHeader(dbTmpPipMetadataBlockHeader);
                }

                // The block is written in one call after it is fully built, so a partly built tree
                // never reaches the database.
                result = access.SetPiPMetadata(dbPipMetadataBlock);
            }

            return result;
        }
        /// <summary>
        /// Picture in Pictureメタデータを作成
        /// </summary>
        /// <returns>Picture in Pictureメタデータ</returns>
        public object NewPipMetadata()
        {
            // Returns null when the database is read-only or when creating the object throws.
            AuthoringObjects.BD.PipMetadata result = null;

            long applicationId = -1;
            try
            {
                if (!EnableUpdateDB)
                {
                    return null;
                }

                // The new object's ID comes from the application-ID pool, so it shares numbering
                // with other application objects.
                applicationId = GetNewId(NumberingType.ApplicationId);

                result = new AuthoringObjects.BD.PipMetadata(applicationId);
            }
            catch (Exception)
            {
                // Hands the reserved number back to the pool so a failed creation does not use up
                // an ID.
                ReturnUsedId(applicationId);
            }

            return result;
        }

        /// <summary>
        /// Picture in Pictureメタデータを削除
        /// </summary>
        /// <returns>処理結果</returns>
        public AuthAppResult RemovePipMetadata(object pipMetadata)
        {
            // The result stays Error unless the database removal succeeds or the state check
            // supplies a more specific code.
            var result = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (!EnableUpdateDB)
                {
                    // When the database cannot be updated, the code that explains why is returned
                    // and nothing is removed.
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                // This cast is inside the try block, so a wrong argument type becomes a result
                // code through ConvertExceptionToPmngCode instead of an exception.
                var castPipMetadata = (AuthoringObjects.BD.PipMetadata)pipMetadata;

                result = access.RemovePiPMetadata(castPipMetadata.ID);
                if (result.IsResultSuccess)
                {
                    // The ID goes back to the pool only after the database row is gone, so a
                    // failed removal keeps its ID reserved.
                    ReturnUsedId(castPipMetadata.ID);

                    // Marks the project as Updated, which may raise the state-changed event
                    // through SetProjectState.
                    SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        /// <summary>
        /// SE情報の取得
        /// </summary>
        /// <returns>SE情報</returns>
        public object GetSkInfo()
        {
            // Returns null when the database holds no SK information. Otherwise it rebuilds the
            // nested SKB, segment and variant table keyed by the IDs stored in the database.
            AuthoringObjects.SK_Info skInfo = null;
            var dbSkInfo = (DbSkInfo)access.GetSkInfo();

            if (dbSkInfo != null)
            {
                skInfo = new AuthoringObjects.SK_Info();
                if (skInfo != null)
                {
                    skInfo.SK_MAP_Filename = dbSkInfo.GetSkMap();

                    // Each level is addressed by the IDs read from the records, not by loop
                    // position, so gaps in the stored IDs stay as gaps in the result.
                    foreach (DbSkb dbSkb in dbSkInfo.GetSkbList())
                    {
                        int skbID = dbSkb.GetId();
                        skInfo.SetBasePlayList(skbID, dbSkb.GetBasePlaylistIdRef());
                        skInfo.SetStartSKPlayListBDID(skbID, dbSkb.GetStartSkPlaylistIdRef());
                        skInfo.SetSKBFolderId(skbID, dbSkb.GetSkbFolderIdRef());

                        foreach (DbSegment dbSegment in dbSkb.GetSegmentList())
                        {
                            int segmentID = dbSegment.GetId();
                            skInfo.SetBasePlayItem(skbID, segmentID, dbSegment.GetBasePlayitemIdRef());

                            foreach (DbVariant dbVariant in dbSegment.GetVariantList())
                            {
                                int variantID = dbVariant.GetId();
                                skInfo.SetMainClip(skbID, segmentID, variantID, dbVariant.GetClipInfoIdRef());
                                // Multi-angle clips are appended in stored order, so their order
                                // in the authoring object matches the database list.
                                foreach (long multiAngleClip in dbVariant.GetMultiAngleList())
                                {
                                    skInfo.AddMultiAngleClip(skbID, segmentID, variantID, multiAngleClip);
                                }
                            }
                        }
                    }
                }
            }
            return skInfo;
        }

        /// <summary>
        /// SE情報更新
        /// </summary>
        /// <param name="sk_Info">SE情報</param>
        public AuthAppResult SetSkInfo(object sk_Info)
        {
            // A null argument returns Error and leaves the database untouched.
            var result = new AuthAppResult(AuthAppResultCode.Error);

            if (sk_Info != null)
            {
                // Reads the SKB count before the write so it can be compared with the new count
                // afterwards.
                byte SkbNumber = access.GetSkbNumber();

                DbSkInfo skInfo = new DbSkInfo();
                AuthoringObjects.SK_Info tmpSkInfo = (AuthoringObjects.SK_Info)sk_Info;
                skInfo.SetSkMap(tmpSkInfo.SK_MAP_Filename);

                // Writes a fixed-size table instead of only the filled entries: SKB IDs 1 to 6,
                // segment IDs 1 to 15 and variant IDs 1 to 16, which is 6 × 15 × 16 = 1440
                // variants.
                for (int skbId = 1; skbId < 7; skbId++)
                {
                    DbSkb dbSkb = new DbSkb();
                    dbSkb.SetId(skbId);
                    dbSkb.SetBasePlaylistIdRef(tmpSkInfo.GetBasePlayList(skbId));
                    dbSkb.SetStartSkPlaylistIdRef(tmpSkInfo.GetStartSKPlayListBDID(skbId));
                    dbSkb.SetSkbFolderIdRef(tmpSkInfo.GetSKBFolderId(skbId));

                    for (int segmentId = 1; segmentId < 16; segmentId++)
                    {
                        DbSegment segment = new DbSegment();
                        segment.SetId(segmentId);
                        segment.SetBasePlayitemIdRef(tmpSkInfo.GetBasePlayItem(skbId, segmentId));

                        for (int variantId = 1; variantId < 17; variantId++)
                        {
                            DbVariant variant = new DbVariant();
                            variant.SetId(variantId);
                            variant.SetClipInfoIdRef(tmpSkInfo.GetMainClip(skbId, segmentId, variantId));
                            // Multi-angle clip indexes are 1-based. With a count of 3, the loop
                            // reads indexes 1, 2 and 3.
                            for (int i = 1; i < (tmpSkInfo.GetMultiAngleCount(skbId, segmentId, variantId)) + 1; i++)
                            {
                                variant.AddMultiAngleList(tmpSkInfo.GetMultiAngleClip(skbId, segmentId, variantId, i));
                            }
                            segment.AddVariantList(variant);
                        }
                        dbSkb.AddSegmentList(segment);
                    }
                    skInfo.AddSkbList(dbSkb);
                }


                // DBへ設定
                result = access.SetSkInfo(skInfo);

                // Skbnumberが更新されていた場合は、CPSも更新する
                if (result.IsResultSuccess)
                {
                    // Passes the old count read before the write and the new SKB_count, so the
                    // follow-up step can compare them. A failure here replaces the successful
                    // write result.
                    result = UpdateCPS(SkbNumber, (byte)tmpSkInfo.SKB_count);
                }
            }
            return result;
        }

        /// <summary>
        /// Forwards directly to the database lookup, with no state check.
        /// </summary>
        public int GetSKBIDbyFolderID(long folderID)
        {
            return access.GetSKBIDbyFolderID(folderID);
        }

        /// <summary>
        /// Forwards directly to the database lookup for the given SKB ID.
        /// </summary>
        public int GetStartSKPlayListBDID(int skbID)
        {
            return access.GetStartSKPlayListBDID(skbID);
        }

        //
        // MDP2：IAdaptStringToUtf8 の非サポート対応
        //
        protected void SetDbStringObject(SetDbStr func, string str)
        {
            // The database setters are given an empty string in place of null, so a null authoring
            // string is stored as "".
            if (str == null)
            {
                str = "";
            }

            func(str);
        }

        protected bool SetDbStringObject(SetDbStrRetBool func, string str)
        {
            // Same null-to-empty rule for setters that report success as a bool. The setter's
            // return value is passed back unchanged.
            if (str == null)
            {
                str = "";
            }

            return func(str);
        }

        protected string GetDbStringObject(GetDbStr func)
        {
            // The reverse mapping turns a stored "" back into null, so null survives a write and
            // read. A real empty string also comes back as null.
            var str = func();

            if (str == "")
            {
                str = null;
            }

            return str;
        }

        /// <summary>
        /// DBからDiscInfoUnitをクラスに変換する
        /// </summary>
        /// <param name="dbDiscInfoUnit">DB.DiscInfoUnit</param>
        /// <returns>C#.DiscInfoUnit</returns>
        protected AuthoringObjects.DownloaderInfo.DiscInformationUnit ConvertToAssetDiscInfoUnit(
                DiscInformationUnit dbDiscInfoUnit)
        {
            // Always returns a new object, even for null input. Fields the database has not
            // flagged as set keep the new object's defaults.
            AuthoringObjects.DownloaderInfo.DiscInformationUnit assetDiscInfoUnit = new AuthoringObjects.DownloaderInfo.DiscInformationUnit();

            if (dbDiscInfoUnit != null)
            {
                ListHeader dbListHeader = dbDiscInfoUnit.GetListHeader();
                if (dbListHeader != null)
                {
                    // The identifier string is copied without a flag check. An empty stored value
                    // becomes null through GetDbStringObject.
                    assetDiscInfoUnit.listHeader.discInformationIdentifier = GetDbStringObject(dbListHeader.GetDiscInformationIdentifier);

                    // Each numeric field is copied only when its matching Is...Flg method reports
                    // it present, so absent values are not read.
                    if (dbListHeader.IsDiFormatFlg())
                    {
                        assetDiscInfoUnit.listHeader.diFormat = dbListHeader.GetDiFormat();
                    }
                    if (dbListHeader.IsNumOfDiUnitsInEachDiBlockFlg())
                    {
                        assetDiscInfoUnit.listHeader.numOfDiUnitsInEachDiBlock = dbListHeader.GetNumOfDiUnitsInEachDiBlock();
                    }
                    if (dbListHeader.IsNumOfLayerToWhichThisDiUnitAppliesFlg())
                    {
                        assetDiscInfoUnit.listHeader.numOfLayerToWhichThisDiUnitApplies = dbListHeader.GetNumOfLayerToWhichThisDiUnitApplies();
                    }
                    if (dbListHeader.IsDiUnitSeqNumInDiBlockFlg())
                    {
                        assetDiscInfoUnit.listHeader.diUnitSeqNumInDiBlock = dbListHeader.GetDiUnitSeqNumInDiBlock();
                    }
                    if (dbListHeader.IsConfigurationFlagFlg())
                    {
                        assetDiscInfoUnit.listHeader.configurationFlag = dbListHeader.GetConfigurationFlag();
                    }
                    if (dbListHeader.IsNumOfBiBytesInUseInThisDiUnitFlg())
                    {
                        assetDiscInfoUnit.listHeader.numOfBiBytesInUseInThisDiUnit = dbListHeader.GetNumOfBiBytesInUseInThisDiUnit();
                    }
                }

                DiscInformationData dbDiscInformationData = dbDiscInfoUnit.GetDiscInformationData();
                if (dbDiscInformationData != null)
                {
                    // The disc type identifier follows the same empty-to-null rule as the list
                    // header identifier.
                    assetDiscInfoUnit.discInformationData.discTypeIdentifier = GetDbStringObject(dbDiscInformationData.GetDiscTypeIdentifier);

                    if (dbDiscInformationData.IsDiscSizeFlg())
                    {
                        assetDiscInfoUnit.discInformationData.discSize = dbDiscInformationData.GetDiscSize();
                    }
                    if (dbDiscInformationData.IsDiscClassFlg())
                    {
                        assetDiscInfoUnit.discInformationData.discClass = dbDiscInformationData.GetDiscClass();
                    }
                    if (dbDiscInformationData.IsDiscVersionFlg())
                    {
                        assetDiscInfoUnit.discInformationData.discVersion = dbDiscInformationData.GetDiscVersion();
                    }
                    if (dbDiscInformationData.IsDiscStructureNumOfRecLayerFlg())
                    {
                        assetDiscInfoUnit.discInformationData.discStructureNumOfRecLayer = dbDiscInformationData.GetDiscStructureNumOfRecLayer();
                    }
                    if (dbDiscInformationData.IsDiscStructureTypeOfRecLayerFlg())
                    {
                        assetDiscInfoUnit.discInformationData.discStructureTypeOfRecLayer = dbDiscInformationData.GetDiscStructureTypeOfRecLayer();
                    }
                    if (dbDiscInformationData.IsChannelBitLengthFlg())
                    {
                        assetDiscInfoUnit.discInformationData.channelBitLength = dbDiscInformationData.GetChannelBitLength();
                    }
                    if (dbDiscInformationData.IsPpPolarityFlagsBitsFlg())
                    {
                        assetDiscInfoUnit.discInformationData.ppPolarityFlagsBits = dbDiscInformationData.GetPpPolarityFlagsBits();
                    }
                    if (dbDiscInformationData.IsBcaDescriptorFlg())
                    {
                        assetDiscInfoUnit.discInformationData.bcaDescriptor = dbDiscInformationData.GetBcaDescriptor();
                    }
                    if (dbDiscInformationData.IsMaxTransRateOfAppFlg())
                    {
                        assetDiscInfoUnit.discInformationData.maxTransRateOfApp = dbDiscInformationData.GetMaxTransRateOfApp();
                    }
                    if (dbDiscInformationData.IsDataZoneAllocAUNFlg())
                    {
                        assetDiscInfoUnit.discInformationData.dataZoneAllocAUN = dbDiscInformationData.GetDataZoneAllocAUN();
                    }
                }
            }

            return assetDiscInfoUnit;
        }

        /// <summary>
        /// DiscInfoDataクラスをDBの形式に変換する
        /// </summary>
        /// <param name="discInfoUnit">C#.DiscInfoData</param>
        /// <returns>DB.DiscInfoData</returns>
        protected DiscInformationUnit ConvertToDBDiscInfoData(AuthoringObjects.DownloaderInfo.DiscInformationUnit discInfoUnit)
        {
            // Every field is written unconditionally, unlike the reverse conversion, which checks
            // a presence flag per field. A null argument throws when its members are read.
            DiscInformationUnit dbDiscInformationUnit = new DiscInformationUnit();
            if (dbDiscInformationUnit != null)
            {
                ListHeader dbListHeader = new ListHeader();
                if (dbListHeader != null)
                {
                    // A null identifier is stored as "" through SetDbStringObject.
                    SetDbStringObject(dbListHeader.SetDiscInformationIdentifier, discInfoUnit.listHeader.discInformationIdentifier);

                    dbListHeader.SetDiFormat(discInfoUnit.listHeader.diFormat);
                    dbListHeader.SetNumOfDiUnitsInEachDiBlock(discInfoUnit.listHeader.numOfDiUnitsInEachDiBlock);
                    dbListHeader.SetNumOfLayerToWhichThisDiUnitApplies(discInfoUnit.listHeader.numOfLayerToWhichThisDiUnitApplies);
                    dbListHeader.SetDiUnitSeqNumInDiBlock(discInfoUnit.listHeader.diUnitSeqNumInDiBlock);
                    dbListHeader.SetConfigurationFlag(discInfoUnit.listHeader.configurationFlag);
                    dbListHeader.SetNumOfBiBytesInUseInThisDiUnit(discInfoUnit.listHeader.numOfBiBytesInUseInThisDiUnit);

                    // The header is attached only after all its fields are set.
                    dbDiscInformationUnit.SetListHeader(dbListHeader);
                }

                DiscInformationData dbDiscInformationData = new DiscInformationData();
                if (dbDiscInformationData != null)
                {
                    SetDbStringObject(dbDiscInformationData.SetDiscTypeIdentifier, discInfoUnit.discInformationData.discTypeIdentifier);

                    dbDiscInformationData.SetDiscSize(discInfoUnit.discInformationData.discSize);
                    dbDiscInformationData.SetDiscClass(discInfoUnit.discInformationData.discClass);
                    dbDiscInformationData.SetDiscVersion(discInfoUnit.discInformationData.discVersion);
                    dbDiscInformationData.SetDiscStructureNumOfRecLayer(discInfoUnit.discInformationData.discStructureNumOfRecLayer);
                    dbDiscInformationData.SetDiscStructureTypeOfRecLayer(discInfoUnit.discInformationData.discStructureTypeOfRecLayer);
                    dbDiscInformationData.SetChannelBitLength(discInfoUnit.discInformationData.channelBitLength);
                    dbDiscInformationData.SetPpPolarityFlagsBits(discInfoUnit.discInformationData.ppPolarityFlagsBits);
                    dbDiscInformationData.SetBcaDescriptor(discInfoUnit.discInformationData.bcaDescriptor);
                    dbDiscInformationData.SetMaxTransRateOfApp(discInfoUnit.discInformationData.maxTransRateOfApp);
                    dbDiscInformationData.SetDataZoneAllocAUN(discInfoUnit.discInformationData.dataZoneAllocAUN);

                    // The data block is attached to the unit after all its fields are set, the
                    // same way as the header.
                    dbDiscInformationUnit.SetDiscInformationData(dbDiscInformationData);
                }
            }

            return dbDiscInformationUnit;
        }

        /// <summary>
        /// Current database revision, the value CommitChanges returns when there is nothing to
        /// commit and the value UpdateProjectState compares with the open-state revision.
        /// </summary>
        public int Revision
        {
            get
            {
                return access.Revision;
            }
        }
        
        #region [Undo,Redo]

        /// <summary>
        /// Undoのコア関数
        /// </summary>
        /// <param name="revision"></param>
        /// <param name="isRemakeDelta"></param>
        /// <returns></returns>
        private AuthAppResult UndoCore(int revision, bool isRemakeDelta)
        {
            // Shared by both Undo overloads. isRemakeDelta is passed through to the database
            // unchanged.
            AuthAppResult l_result = new AuthAppResult(AuthAppResultCode.Error);

            if (!EnableUpdateDB)
            {
                l_result.Code = GetProjectDBStateErrorResultCode();
                return l_result;
            }

            // When nothing can be undone, the database is left alone, but the method still reports
            // Success and still resets the layout cache.
            if (access.CanUndo)
            {
                access.Undo(revision, isRemakeDelta);
            }

            l_result.Code = AuthAppResultCode.Success;   //エラー無し。
            //
            // レイアウトキャッシュ：初期化
            //
            InitLayoutInstance();

            return l_result;
        }

        /// <summary>
        /// Same as the two-argument overload with isRemakeDelta set to false.
        /// </summary>
        public AuthAppResult Undo(int revision)
        {
            return UndoCore(revision, false);
        }

        public AuthAppResult Undo(int revision, bool isRemakeDelta)
        {
            return UndoCore(revision, isRemakeDelta);
        }

        /// <summary>
        /// Unlike undo, no availability check is made before calling the database. Success is
        /// reported once the call returns.
        /// </summary>
        public AuthAppResult Redo(int revision)
        {
            AuthAppResult l_result = new AuthAppResult(AuthAppResultCode.Error);

            if (!EnableUpdateDB)
            {
                l_result.Code = GetProjectDBStateErrorResultCode();
                return l_result;
            }

            access.Redo(revision);

            l_result.Code = AuthAppResultCode.Success;   //エラー無し。
            //
            // レイアウトキャッシュ：初期化
            //
            InitLayoutInstance();

            return l_result;
        }
        #endregion

        /// <summary>
        /// Returns the revision created by the commit, or the current revision when there are no
        /// pending changes, so callers always get a usable revision number.
        /// </summary>
        public int CommitChanges(bool takesPostSnapshot)
        {
            int commitRevision = 0;

            if (access.HasChanges())
            {
                commitRevision = access.CommitChanges(takesPostSnapshot);
            }
            else
            {
                commitRevision = access.Revision;
            }
            return commitRevision;
        }

        /// <summary>
        /// Does nothing when there are no pending changes.
        /// </summary>
        public void AcceptChanges()
        {
            if (access.HasChanges())
            {
                access.AcceptChanges();
            }
        }

        /// <summary>
        /// Called unconditionally, with no pending-change check.
        /// </summary>
        public void AcceptChangesForFileRecords()
        {
            access.AcceptChangesForFileRecords();
        }

        /// <summary>
        /// Pending changes are dropped only if any exist, but the layout cache is reset in every
        /// case.
        /// </summary>
        public void DiscardChanges()
        {
            if (access.HasChanges())
            {
                access.DiscardChanges();
            }

            //
            // MDP3：キャッシュインスタンスの初期化
            //
            InitLayoutInstance();
        }

        /// <summary>
        /// Forwards to the database without an EnableUpdateDB check.
        /// </summary>
        public void ClearDeltas()
        {
            access.ClearDeltas();
        }

        /// <summary>
        /// Forwards to the database, which removes the oldest stored delta.
        /// </summary>
        public void ClearOldestDelta()
        {
            access.ClearOldestDelta();
        }
        /// <summary>
        /// 新しい番号を取得する
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public long GetNewId(NumberingType type)
        {
            // Each numbering type draws from its own database counter. A type not listed in the
            // switch returns -1.
            long id = -1;

            switch (type)
            {
                case NumberingType.ApplicationId:
                    id = access.GetNewID();
                    break;
                case NumberingType.ClipInfoBDID:
                    id = access.GetNewClipInfoBDID();
                    break;
                case NumberingType.FontFileNameID:
                    id = access.GetNewFontFileNameID();
                    break;
                case NumberingType.MovieObjectBDID:
                    id = access.GetNewMovieObjectBDID();
                    break;
                case NumberingType.PlayListBDID:
                    id = access.GetNewPlayListBDID();
                    break;
                case NumberingType.SoundID:
                    id = access.GetNewSoundID();
                    break;
                case NumberingType.TitleBDID:
                    id = access.GetNewTitleBDID();
                    break;
                case NumberingType.BDJObjectBDID:
                    id = access.GetNewBDJObjectBDID();
                    break;
                case NumberingType.JarBDID:
                    id = access.GetNewJarBDID();
                    break;
            }

            return id;
        }


        /// <summary>
        /// Forwards the type and BD ID unchanged and returns the database's answer as is.
        /// </summary>
        public bool ReservedBDID(NumberingType type, int bdid)
        {
            bool result = false;
            result = access.ReservedBDID(type, bdid);
            return result;
        }

        /// <summary>
        /// Checks an ID against the pool for the given numbering type.
        /// </summary>
        public bool IsUsedId(long uniqueId, NumberingType type)
        {
            return access.IsUsedId(uniqueId,type);
        }

        /// <summary>
        /// Returns an ID from the general pool that GetNewId uses for ApplicationId. The
        /// type-specific BD IDs have their own return methods.
        /// </summary>
        public void ReturnUsedId(long id)
        {
            access.ReturnID(id);
        }

        /// <summary>
        /// Routes a BD ID back to its type's pool. SoundID and FontFileNameID fall through to
        /// default and are ignored here, so callers must use ReturnUsedSoundID or
        /// ReturnUsedFontFileNameID for those.
        /// </summary>
        public void ReturnUsedBdId(NumberingType type, int bdId)
        {
            switch (type)
            {
            case NumberingType.ClipInfoBDID:
                ReturnUsedClipInfoBDID(bdId);
                break;
            case NumberingType.MovieObjectBDID:
                ReturnUsedMovieObjectBDID(bdId);
                break;
            case NumberingType.PlayListBDID:
                ReturnUsedPlayListBDID(bdId);
                break;
            case NumberingType.TitleBDID:
                ReturnUsedTitleBDID(bdId);
                break;
            case NumberingType.BDJObjectBDID:
                ReturnUsedBDJObjectBDID(bdId);
                break;
            case NumberingType.JarBDID:
                ReturnUsedJarBDID(bdId);
                break;
            case NumberingType.SoundID:
            case NumberingType.FontFileNameID:
            default:
                break;
            }
        }

        public void ReturnUsedPlayListBDID(long id)
        {
            // The long ID is narrowed to int to match the database signature, as it is for the
            // movie object, title and clip info returns.
            access.ReturnPlayListBDID((int)id);
        }

        public void ReturnUsedSoundID(long id)
        {
            // Sound and font file name IDs are narrowed to uint instead of int.
            access.ReturnSoundID((uint)id);
        }

        public void ReturnUsedFontFileNameID(long id)
        {
            access.ReturnFontFileNameID((uint)id);
        }

        public void ReturnUsedMovieObjectBDID(long id)
        {
            access.ReturnMovieObjectBDID((int)id);
        }

        public void ReturnUsedTitleBDID(long id)
        {
            access.ReturnTitleBDID((int)id);
        }

        public void ReturnUsedClipInfoBDID(long id)
        {
            access.ReturnClipInfoBDID((int)id);
        }

        public void ReturnUsedBDJObjectBDID(long id)
        {
            // BD-J object and JAR IDs are passed as long without narrowing.
            access.ReturnBDJObjectBDID(id);
        }
        public void ReturnUsedJarBDID(long id)
        {
            access.ReturnJarBDID(id);
        }

        /// <summary>
        /// Passes both the BD ID and the unique ID unchanged to the database update.
        /// </summary>
        public void UpdateTitleBDID(int bdid, long id)
        {
            access.UpdateTitleBDID(bdid, id);
        }

        /// <summary>
        /// Same forwarding pattern as UpdateTitleBDID, for movie objects.
        /// </summary>
        public void UpdateMovieObjectBDID(int bdid, long id)
        {
            access.UpdateMovieObjectBDID(bdid, id);
        }


        // プロジェクトの状態を取得する
        public ProjectState GetProjectState()
        {
            // Reads the state held in m_projectStateInfo. It does not recompute the state from the
            // revision.
            return m_projectStateInfo.CurrentState;
        }

        // プロジェクトの状態を設定する
        // 状態が変化時は、通知を行う。
        public void SetProjectState(ProjectState state)
        {
            // Both conditions must hold to notify: updates must be enabled, and
            // ProjectStateChanged must return true. With updating disabled, ProjectStateChanged is
            // not called at all because && stops first.
            if (m_isProjectStateUpdatable && m_projectStateInfo.ProjectStateChanged(state))
            {
                SendProjectStateChangedEvent(m_projectStateInfo);
            }
        }

        // プロジェクトの状態が変化した場合にイベントを発行する。
        protected void SendProjectStateChangedEvent(ProjectStateInfo info)
        {
            // Does nothing when no handler is set. Otherwise it sends the whole state info object
            // in the event arguments.
            if (m_projectStateChangedHandler != null)
            {
                ProjectStateChangedEventArgs e = new ProjectStateChangedEventArgs(info);
                m_projectStateChangedHandler(e);
            }
        }

        // プロジェクトの状態を更新するかのフラグを設定する。
        public void SetProjectStateUpdatableFlag(bool isUpdatable)
        {
            // Turning this off makes SetProjectState skip both the state update and the
            // notification.
            m_isProjectStateUpdatable = isUpdatable;
        }

        // プロジェクトの状態が更新した場合に呼ばれるハンドラを登録する。
        public void RegisterProjectStateChangedHandler(ProjectStateChangedHandler handler)
        {
            // Adds the handler to m_projectStateChangedEvent.
            m_projectStateChangedEvent += handler;
        }

        // プロジェクトの状態が更新した場合に呼ばれるハンドラを削除する。
        public void UnRegisterProjectStateChangedHandler(ProjectStateChangedHandler handler)
        {
            // Removes the handler from m_projectStateChangedEvent.
            m_projectStateChangedEvent -= handler;
        }

        // プロジェクトの状態を更新する。
        public void UpdateProjectState()
        {
            // Open is restored only when the revision equals the one recorded at open and the
            // exclusion flag is clear. For example, opened at revision 5, edited to 6, then undone
            // back to 5 gives Open; revision 6 gives Updated.
            if ((access.Revision == m_openStateRevision) && (!m_isDoneRedoUndoExclusionEvent))
            {
                SetProjectState(ProjectState.Open);
            }
            else
            {
                SetProjectState(ProjectState.Updated);
            }
        }

        // Open状態でのリビジョンのプロパティを設定・取得する
        protected int RevisionAtOpenState
        {
            get
            {
                // Backing value for the revision recorded at open, which UpdateProjectState
                // compares with the current revision.
                return m_openStateRevision;
            }

            set
            {
                m_openStateRevision = value;
            }
        }
    }
}
