/*
 * Copies database records onto in-memory asset objects for project management. Two methods fill
 * codec details onto a VideoAsset the caller already has, and act only when its runtime type is
 * the matching codec class. The other three build graphics or subtitle assets from scratch. Most
 * fields are copied only when the record's matching Is…Flg call returns true, so a field that is
 * not flagged keeps whatever the asset already holds. The three graphics converters share the same
 * steps: build the asset, copy the common fields and the ISRC, match the frame rate, fill child
 * objects by id through GetAsset, then convert the background colour through ConvertBackColorInfo.
 */
using System;
using System.Collections.Generic;
using QuareTor.Common;
using QuareTor.Database;
using QuareTor.Environment;
using QuareTor.Common.Interface;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;

namespace QuareTor.Client.ProjectManager
{
    public partial class ProjectMngCore
    {
        #region "conversion"
        /// <summary>
        /// DBの値をVideoAsset（Mpeg4Avc）に設定  
        /// </summary>
        /// <param name="video">VideoAsset</param>
        /// <param name="dbMpeg4Avc">DbMpeg4Avc</param>
        protected void ConvertToAssetMpeg4AvcInfo(VideoAsset video, DbMpeg4Avc dbMpeg4Avc)
        {
            // The type test guards every cast below; any other VideoAsset subclass leaves the
            // method with nothing changed, not even CodingType.
            if (video is VideoMPEG4AVC)
            {
                // CodingType is set as soon as the type matches, even when no codec field in the
                // record is flagged.
                video.CodingType = CodingType.Video_MPEG4AVC;
                //  NULL 以外の値セット  
                if (dbMpeg4Avc.IsProfileIdcFlg())
                    ((VideoMPEG4AVC)video).Profile = (MPEG4Profile)dbMpeg4Avc.GetProfileIdc();
                // The record values are cast straight to the asset's enums; a C# enum cast does
                // not check the number, so a stored value with no member stays as that bare
                // number.
                if (dbMpeg4Avc.IsLevelIdcFlg())
                    ((VideoMPEG4AVC)video).Level = (MPEG4Level)dbMpeg4Avc.GetLevelIdc();
                if (dbMpeg4Avc.IsFrameMbsOnlyFlagFlg())
                    ((VideoMPEG4AVC)video).FrameMbsOnlyFlag = dbMpeg4Avc.GetFrameMbsOnlyFlag();
                if (dbMpeg4Avc.IsLongGOPFlg())
                    ((VideoMPEG4AVC)video).LongGOP = dbMpeg4Avc.GetLongGOP();
                if (dbMpeg4Avc.IsIsContain3_2PullDownFlg())
                    ((VideoMPEG4AVC)video).IsContain3_2PullDown = dbMpeg4Avc.GetIsContain3_2PullDown();
                if (dbMpeg4Avc.IsPic_width_in_mbs_minus1Flg())
                    ((VideoMPEG4AVC)video).Pic_width_in_mbs_minus1 = dbMpeg4Avc.GetPic_width_in_mbs_minus1();
                if (dbMpeg4Avc.IsPic_height_in_map_units_minus1Flg())
                    ((VideoMPEG4AVC)video).Pic_height_in_map_units_minus1 = dbMpeg4Avc.GetPic_height_in_map_units_minus1();
                if (dbMpeg4Avc.IsAspect_ratio_idcFlg())
                    ((VideoMPEG4AVC)video).Aspect_ratio_idc = dbMpeg4Avc.GetAspect_ratio_idc();
                if (dbMpeg4Avc.IsEntropy_coding_mode_flagFlg())
                    ((VideoMPEG4AVC)video).Entropy_coding_mode_flag = dbMpeg4Avc.GetEntropy_coding_mode_flag();
                if (dbMpeg4Avc.IsBit_rate_scaleFlg())
                    ((VideoMPEG4AVC)video).Bit_rate_scale = dbMpeg4Avc.GetBit_rate_scale();
                if (dbMpeg4Avc.IsCpb_size_scaleFlg())
                    ((VideoMPEG4AVC)video).Cpb_size_scale = dbMpeg4Avc.GetcCpb_size_scale();
                if (dbMpeg4Avc.IsCpb_sizeFlg())
                    ((VideoMPEG4AVC)video).Cpb_size = dbMpeg4Avc.GetCpb_size();

                //  AvcVideoDescriptor  
                AvcVideoDescriptor dbAvcVideoDescriptor = dbMpeg4Avc.GetAvcVideoDescriptor();
                // The AVC video descriptor record is optional; when it is null, the asset's
                // current descriptor is left as it is.
                if (dbAvcVideoDescriptor != null)
                {
                    // The descriptor is read into a local and edited there, then written back to
                    // the property at the end of the block. The write-back is what carries the
                    // edits to the asset if the property hands out a copy, so it must stay after
                    // all the field updates.
                    AVCVideoDescriptorStruct avcVideoDescriptor = ((VideoMPEG4AVC)video).AVCVideoDescriptor;
                    if (dbAvcVideoDescriptor.IsAvc24HourPictureFlagFlg())
                        avcVideoDescriptor.bAVC24HourPictureFiag = dbAvcVideoDescriptor.GetAvc24HourPictureFlag();
                    if (dbAvcVideoDescriptor.IsAvcCompatibleFlagsFlg())
                        avcVideoDescriptor.AVCCompatibleFlags = dbAvcVideoDescriptor.GetAvcCompatibleFlags();
                    if (dbAvcVideoDescriptor.IsAvcStillPresentFlg())
                        avcVideoDescriptor.bAVCStillPresent = dbAvcVideoDescriptor.GetAvcStillPresent();
                    if (dbAvcVideoDescriptor.IsConstraintSet0FlagFlg())
                        avcVideoDescriptor.bConstraintSet0Flag = dbAvcVideoDescriptor.GetConstraintSet0Flag();
                    if (dbAvcVideoDescriptor.IsConstraintSet1FlagFlg())
                        avcVideoDescriptor.bConstraintSet1Flag = dbAvcVideoDescriptor.GetConstraintSet1Flag();
                    if (dbAvcVideoDescriptor.IsConstraintSet2FlagFlg())
                        avcVideoDescriptor.bConstraintSet2Flag = dbAvcVideoDescriptor.GetConstraintSet2Flag();
                    dbAvcVideoDescriptor.IsLevelIdcFlg();
                    dbAvcVideoDescriptor.IsProfileIdcFlg();
                    ((VideoMPEG4AVC)video).AVCVideoDescriptor = avcVideoDescriptor;  
                }
                // AVCTimingHrdDescriptor  
                AvcTimingAndHrdDescriptor dbAvcTimingAndHrdDescriptor = dbMpeg4Avc.GetAvcTimingAndHrdDescriptor();
                // Same pattern as the video descriptor: optional record, edit a local, assign it
                // back.
                if (dbAvcTimingAndHrdDescriptor != null)
                {
                    // Fields that are not flagged keep the values already in the asset's current
                    // timing/HRD descriptor, because the local starts from the property rather
                    // than from a new instance.
                    AVCTimingAndHRDDescriptorStruct avcTimingAndHrdDescriptor = ((VideoMPEG4AVC)video).AVCTimingAndHRDDescriptor;
                    if (dbAvcTimingAndHrdDescriptor.Is90kHzFlagFlg())
                        avcTimingAndHrdDescriptor.b90kHzFlag = dbAvcTimingAndHrdDescriptor.Get90kHzFlag();
                    if (dbAvcTimingAndHrdDescriptor.IsFixedFrameRateFlagFlg())
                        avcTimingAndHrdDescriptor.FixedFrameRateFlag = dbAvcTimingAndHrdDescriptor.GetFixedFrameRateFlag();
                    if (dbAvcTimingAndHrdDescriptor.IsHrdManagementValidFlagFlg())
                        avcTimingAndHrdDescriptor.bHRDManagementValidFlag = dbAvcTimingAndHrdDescriptor.GetHrdManagementValidFlag();
                    if (dbAvcTimingAndHrdDescriptor.IsKFlg())
                        avcTimingAndHrdDescriptor.K = dbAvcTimingAndHrdDescriptor.GetK();
                    if (dbAvcTimingAndHrdDescriptor.IsNFlg())
                        avcTimingAndHrdDescriptor.N = dbAvcTimingAndHrdDescriptor.GetN();
                    if (dbAvcTimingAndHrdDescriptor.IsNumUnitsInTickFlg())
                        avcTimingAndHrdDescriptor.NumUnitsInTick = dbAvcTimingAndHrdDescriptor.GetNumUnitsInTick();
                    if (dbAvcTimingAndHrdDescriptor.IsPictureAndTimingInfoPresetFlg())
                        avcTimingAndHrdDescriptor.bPictureAndTimingIntoPreset = dbAvcTimingAndHrdDescriptor.GetPictureAndTimingInfoPreset();
                    if (dbAvcTimingAndHrdDescriptor.IsPictureToDisplayConversionFlagFlg())
                        avcTimingAndHrdDescriptor.PictureToDisplayConversionFlag = dbAvcTimingAndHrdDescriptor.GetPictureToDisplayConversionFlag();
                    if (dbAvcTimingAndHrdDescriptor.IsTemporalPocFlagFlg())
                        avcTimingAndHrdDescriptor.TemporalPOCFlag = dbAvcTimingAndHrdDescriptor.GetTemporalPocFlag();
                    ((VideoMPEG4AVC)video).AVCTimingAndHRDDescriptor = avcTimingAndHrdDescriptor; 
                }  
            }
        }

        /// <summary>
        /// DBの値をVideoAsset（VC1）に設定  
        /// </summary>
        /// <param name="video">VideoAsset</param>
        /// <param name="dbVC1">DbVC1</param>
        protected void ConvertToAssetVC1Info(VideoAsset video, DbVC1 dbVC1)
        {
            // Only a VideoVC1 is filled; for any other VideoAsset the call does nothing.
            if (video is VideoVC1)
            {
                // The coding type is stamped before any field copy, whether or not any flag is
                // set.
                video.CodingType = CodingType.Video_VC1;
                //  NULL 以外の値セット  
                if (dbVC1.IsProfileFlg())
                    ((VideoVC1)video).PROFILE = (Profile)dbVC1.GetProfile();
                // As with the AVC enums, the casts to Profile and Level pass any stored number
                // through unchecked.
                if (dbVC1.IsLevelFlg())
                    ((VideoVC1)video).LEVEL = (Level)dbVC1.GetLevel();
                if (dbVC1.IsLongEPSFlg())
                    ((VideoVC1)video).LongEPS = dbVC1.GetLongEPS();
                if (dbVC1.IsAspectRatioVC1Flg())
                    ((VideoVC1)video).ASPECT_RATIO = dbVC1.GetAspectRatioVC1();
                if (dbVC1.IsMaxCodecHeightFlg())
                    ((VideoVC1)video).MAX_CODED_HEIGHT = dbVC1.GetMaxCodecHeight();
                if (dbVC1.IsMaxCodecWidthFlg())
                    ((VideoVC1)video).MAX_CODED_WIDTH = dbVC1.GetMaxCodecWidth();
                if (dbVC1.IsFrameRateNRFlg())
                    ((VideoVC1)video).FRAMERATENR = dbVC1.GetFrameRateNR();
                if (dbVC1.IsFrameRateDRFlg())
                    ((VideoVC1)video).FRAMERATEDR = dbVC1.GetFrameRateDR();
                if (dbVC1.IsInterlaceFlg())
                    ((VideoVC1)video).INTERLACE = dbVC1.GetInterlace();
                if (dbVC1.IsBufferSizeFlg())
                    ((VideoVC1)video).BufferSize = dbVC1.GetBufferSize(); 
            } 
        }

        /// <summary>
        /// DbPgよりPGAssetに変換する
        /// </summary>
        /// <param name="dbPg">対象のDbPg</param>
        /// <returns>変換したPGAsset(失敗時はnull)</returns>
        protected PGAsset ConvertToAssetPg(DbPresentationGraphics dbPg)
        {
            // Starts as null so that a missing record, or a record without the required keys, is
            // returned as null.
            PGAsset pgAsset = null;
            // A null record skips construction entirely; the block after it then sees a null asset
            // and is skipped too.
            if (dbPg != null)
            {
                //  id, name, is_virtual  
                if (dbPg.IsIdFlg() && dbPg.IsIsVirtualFlg())
                    pgAsset = new PGAsset(dbPg.GetId(), dbPg.GetName(), dbPg.GetIsVirtual(), dbPg.GetFilePath());
            }
            // Every later step needs a constructed asset, so this block is what keeps the method
            // free of null dereferences on the failure path.
            if (pgAsset != null)
            {
                //  null許容  
                if (dbPg.IsParentFolderIdFlg())
                    pgAsset.ParentFolderID = dbPg.GetParentFolderId();

                // One scratch string is reused for each optional text field; each one is assigned
                // only when the getter returns non-null.
                String strTemp;

                //  GraphicsBase  
                if ((strTemp = dbPg.GetLanguageCode()) != null)
                    pgAsset.LanguageCode = strTemp;
                // When an ISRC record exists, a new ISRC is built and replaces the asset's one
                // outright. Each part is copied only when non-null, so missing parts keep the new
                // object's defaults rather than any earlier values.
                DbIsrc dbIsrc = dbPg.GetIsrc();
                if (dbIsrc != null)
                {
                    ISRC Isrc = new ISRC();
                    if ((strTemp = dbIsrc.GetCopyrightHolder()) != null)
                        Isrc.CopyrightHolder = strTemp;
                    if ((strTemp = dbIsrc.GetCountryCode()) != null)
                        Isrc.CountryCode = strTemp;
                    if ((strTemp = dbIsrc.GetRecodingNumber()) != null)
                        Isrc.RecordingNumber = strTemp;
                    if ((strTemp = dbIsrc.GetRecodingYear()) != null)
                        Isrc.RecordingYear = strTemp;
                    pgAsset.Isrc = Isrc;
                }

                //  UPはメタAR対象外  

                //  Asset  
                if (dbPg.IsFileSizeFlg())
                    pgAsset.FileSize = dbPg.GetFileSize();
                // The time text is parsed by StringToDateTime only when present; a null time
                // leaves LastWriteTime unchanged.
                if (dbPg.GetFileTime() != null)
                    pgAsset.LastWriteTime = StringToDateTime(dbPg.GetFileTime());
                if ((strTemp = dbPg.GetMuiFile()) != null)
                    pgAsset.MUIFile = strTemp;
                if (dbPg.IsVideoDropFlg())
                    pgAsset.DropFrame = dbPg.GetVideoDrop();
                if (dbPg.IsVideoWidthFlg())
                    pgAsset.VideoWidth = dbPg.GetVideoWidth();
                if (dbPg.IsVideoHeightFlg())
                    pgAsset.VideoHeight = dbPg.GetVideoHeight();
                if (dbPg.IsVideoFrameRateFlg())
                {
                    // The database stores the frame rate as a byte, and it is matched to an enum
                    // member by value rather than cast directly.
                    byte dbFrameRate = dbPg.GetVideoFrameRate();
                    // -1 is set first as the result for a byte with no matching member; it stays
                    // only if the loop below finds no match.
                    pgAsset.FrameRate = (VideoFrameRate)(-1);
                    // Members are compared after a cast to byte. For example, a stored 3 selects
                    // the first member whose byte value is 3, and the break stops the search at
                    // that first match.
                    foreach (VideoFrameRate vfr in Enum.GetValues(typeof(VideoFrameRate)))
                    {
                        if (dbFrameRate == (byte)vfr)
                        {
                            pgAsset.FrameRate = vfr;
                            break;
                        }
                    }
                }
                // Unlike the fields around it, the import path is copied without a flag or null
                // check, so a null from the record overwrites the asset's value.
                pgAsset.ImportFilePath = dbPg.GetImportFilePath();
                if (dbPg.IsIsUpdateFlg())
                    pgAsset.UpdateFlag = dbPg.GetIsUpdate();
                if (dbPg.IsIsCreateAUMapFlg())
                    pgAsset.IsCreatedAUMap = dbPg.GetIsCreateAUMap();

                //  GraphicsBaseAsset  
                if (dbPg.IsAPIntervalFlg())
                    pgAsset.APInterval = dbPg.GetAPInterval();

                //  PGAsset  
                if (dbPg.IsFirstEpochCompositionStateFlg())
                    pgAsset.FirstEpochCompositionState = (EpochFlag)dbPg.GetFirstEpochCompositionState();
                // The epoch and timing fields are PG-specific and follow the same flag rule;
                // EpochFlag is an unchecked enum cast.
                if (dbPg.IsNonDisplayChildrenFlagFlg())
                    pgAsset.NonDisplayChildrenFlag = dbPg.GetNonDisplayChildrenFlag();
                if (dbPg.IsStartTimeFlg())
                    pgAsset.StartTime = dbPg.GetStartTime();
                if (dbPg.IsEndTimeFlg())
                    pgAsset.EndTime = dbPg.GetEndTime();
                // The background colour goes through the shared ConvertBackColorInfo helper. If
                // the record is null, or the helper returns null, the asset's BackColorInfo is
                // left untouched.
                DbBackColorInfo dbBackColorInfo = dbPg.GetBackColorInfo();
                BackColorInfo backColorInfo;
                if (dbBackColorInfo != null)
                {
                    backColorInfo = ConvertBackColorInfo(dbBackColorInfo);
                    if (backColorInfo != null)
                        pgAsset.BackColorInfo = backColorInfo;
                }
            }
            // Returns null for a null record or a record without both the id and is_virtual flags;
            // otherwise returns the filled asset.
            return pgAsset;
        }

        /// <summary>
        /// DbIgよりIGAssetに変換する  
        /// </summary>
        /// <param name="dbIg">対象のDbIg</param>
        /// <returns>変換したIGAsset（失敗時はnull）</returns>
        protected IGAsset ConvertToAssetIg(DbInteractiveGraphics dbIg)
        {
            // Same construction rule as the PG converter: null unless both the id and is_virtual
            // flags are set.
            IGAsset igAsset = null;
            if (dbIg != null)
            {
                //  id, name, is_virtual  
                if (dbIg.IsIdFlg() && dbIg.IsIsVirtualFlg())
                    igAsset = new IGAsset(dbIg.GetId(), dbIg.GetName(), dbIg.GetIsVirtual(), dbIg.GetFilePath());
            }
            // From here to the APInterval copy, the common Asset and GraphicsBase steps match the
            // PG converter field for field, so a change to one usually belongs in the others.
            if (igAsset != null)
            {
                //  null許容  
                if (dbIg.IsParentFolderIdFlg())
                    igAsset.ParentFolderID = dbIg.GetParentFolderId();

                String strTemp;

                //  GraphicsBase  
                if ((strTemp = dbIg.GetLanguageCode()) != null)
                    igAsset.LanguageCode = strTemp;
                // A new ISRC replaces the asset's one only when the record has one; its parts are
                // copied only when non-null.
                DbIsrc dbIsrc = dbIg.GetIsrc();
                if (dbIsrc != null)
                {
                    ISRC Isrc = new ISRC();
                    if ((strTemp = dbIsrc.GetCopyrightHolder()) != null)
                        Isrc.CopyrightHolder = strTemp;
                    if ((strTemp = dbIsrc.GetCountryCode()) != null)
                        Isrc.CountryCode = strTemp;
                    if ((strTemp = dbIsrc.GetRecodingNumber()) != null)
                        Isrc.RecordingNumber = strTemp;
                    if ((strTemp = dbIsrc.GetRecodingYear()) != null)
                        Isrc.RecordingYear = strTemp;
                    igAsset.Isrc = Isrc;
                }

                //  UPはメタAR対象外  

                //  Asset  
                if (dbIg.IsFileSizeFlg())
                    igAsset.FileSize = dbIg.GetFileSize();
                // The file time is parsed only when the record returns a non-null string.
                if (dbIg.GetFileTime() != null)
                    igAsset.LastWriteTime = StringToDateTime(dbIg.GetFileTime());
                if ((strTemp = dbIg.GetMuiFile()) != null)
                    igAsset.MUIFile = strTemp;
                if (dbIg.IsVideoDropFlg())
                    igAsset.DropFrame = dbIg.GetVideoDrop();
                if (dbIg.IsVideoWidthFlg())
                    igAsset.VideoWidth = dbIg.GetVideoWidth();
                if (dbIg.IsVideoHeightFlg())
                    igAsset.VideoHeight = dbIg.GetVideoHeight();
                if (dbIg.IsVideoFrameRateFlg())
                {
                    byte dbFrameRate = dbIg.GetVideoFrameRate();
                    // Unmatched frame-rate bytes leave the -1 enum value, as in the PG converter.
                    igAsset.FrameRate = (VideoFrameRate)(-1);
                    foreach (VideoFrameRate vfr in Enum.GetValues(typeof(VideoFrameRate)))
                    {
                        if (dbFrameRate == (byte)vfr)
                        {
                            igAsset.FrameRate = vfr;
                            break;
                        }
                    }
                }
                // Copied unconditionally, so a null import path clears the asset's value.
                igAsset.ImportFilePath = dbIg.GetImportFilePath();
                if (dbIg.IsIsUpdateFlg())
                    igAsset.UpdateFlag = dbIg.GetIsUpdate();
                if (dbIg.IsIsCreateAUMapFlg())
                    igAsset.IsCreatedAUMap = dbIg.GetIsCreateAUMap();

                //  GraphicsBaseAsset  
                if (dbIg.IsAPIntervalFlg())
                    igAsset.APInterval = dbIg.GetAPInterval();

                //  IGAsset  
                if (dbIg.IsBitRateAdjustmentFlg())
                    igAsset.BitRateAdjustment = dbIg.GetBitRateAdjustment();

                // Epochs are stored as ids and resolved one by one, rather than read from this
                // record.
                System.Collections.ArrayList epochIdsList = dbIg.GetEpochIdList();
                IGEpoch epoch;
                // Each ArrayList element is unboxed to long by the foreach; an element of any
                // other type would throw InvalidCastException.
                foreach (long epochId in epochIdsList)
                {
                    // GetAsset looks up each id as an IGEpoch and the result is cast directly. A
                    // non-null result of another type throws, while a null result passes through
                    // to AddEpoch. Epochs are added in the order the ids come back from the
                    // record.
                    epoch = (IGEpoch)GetAsset(epochId, ObjectType.IGEpoch);
                    igAsset.AddEpoch(epoch);
                }

                // The background colour is converted and applied only when both the record and the
                // converted result are non-null.
                DbBackColorInfo dbBackColorInfo = dbIg.GetBackColorInfo();
                BackColorInfo backColorInfo;
                if (dbBackColorInfo != null)
                {
                    backColorInfo = ConvertBackColorInfo(dbBackColorInfo);
                    if (backColorInfo != null)
                        igAsset.BackColorInfo = backColorInfo;
                }
            }
            // A null return means the record was null or lacked the id and is_virtual flags; child
            // lookups do not turn success into null.
            return igAsset;
        }
        /// <summary>
        /// Builds a text subtitle asset from its record in the same way as the graphics converters:
        /// the shared common fields first, then the character code, the dialog style and the dialog
        /// presentations, which are resolved by id through GetAsset. Like the others, it returns
        /// null when the record is null or lacks the id and is_virtual flags.
        /// </summary>
        protected TextSTAsset ConvertToAssetTextSt(DbTextSubtitle dbTextSt)
        {
            // Null unless construction succeeds below.
            TextSTAsset textStAsset = null;
            if (dbTextSt != null)
            {
                //  id, name, is_virtual  
                if (dbTextSt.IsIdFlg() && dbTextSt.IsIsVirtualFlg())
                    textStAsset = new TextSTAsset(dbTextSt.GetId(), dbTextSt.GetName(), dbTextSt.GetIsVirtual(), dbTextSt.GetFilePath());
            }
            // The later steps run only on a constructed asset, so they never touch a null.
            if (textStAsset != null)
            {
                //  null許容  
                if (dbTextSt.IsParentFolderIdFlg())
                    textStAsset.ParentFolderID = dbTextSt.GetParentFolderId();

                String strTemp;

                //  GraphicsBase  
                if ((strTemp = dbTextSt.GetLanguageCode()) != null)
                    textStAsset.LanguageCode = strTemp;
                // The ISRC handling matches the graphics converters: a fresh object, with only its
                // non-null parts copied.
                DbIsrc dbIsrc = dbTextSt.GetIsrc();
                if (dbIsrc != null)
                {
                    ISRC Isrc = new ISRC();
                    if ((strTemp = dbIsrc.GetCopyrightHolder()) != null)
                        Isrc.CopyrightHolder = strTemp;
                    if ((strTemp = dbIsrc.GetCountryCode()) != null)
                        Isrc.CountryCode = strTemp;
                    if ((strTemp = dbIsrc.GetRecodingNumber()) != null)
                        Isrc.RecordingNumber = strTemp;
                    if ((strTemp = dbIsrc.GetRecodingYear()) != null)
                        Isrc.RecordingYear = strTemp;
                    textStAsset.Isrc = Isrc;
                }
                //  UPはメタAR対象外  

                //  Asset  
                if (dbTextSt.IsFileSizeFlg())
                    textStAsset.FileSize = dbTextSt.GetFileSize();
                // LastWriteTime changes only when the record has a time string to parse.
                if (dbTextSt.GetFileTime() != null)
                    textStAsset.LastWriteTime = StringToDateTime(dbTextSt.GetFileTime());
                if ((strTemp = dbTextSt.GetMuiFile()) != null)
                    textStAsset.MUIFile = strTemp;
                if (dbTextSt.IsVideoDropFlg())
                    textStAsset.DropFrame = dbTextSt.GetVideoDrop();
                if (dbTextSt.IsVideoWidthFlg())
                    textStAsset.VideoWidth = dbTextSt.GetVideoWidth();
                if (dbTextSt.IsVideoHeightFlg())
                    textStAsset.VideoHeight = dbTextSt.GetVideoHeight();
                if (dbTextSt.IsVideoFrameRateFlg())
                {
                    byte dbFrameRate = dbTextSt.GetVideoFrameRate();
                    // Frame rate byte matching as in the PG converter; no match leaves the -1 enum
                    // value.
                    textStAsset.FrameRate = (VideoFrameRate)(-1);
                    foreach (VideoFrameRate vfr in Enum.GetValues(typeof(VideoFrameRate)))
                    {
                        if (dbFrameRate == (byte)vfr)
                        {
                            textStAsset.FrameRate = vfr;
                            break;
                        }
                    }
                }
                // Assigned whether or not the record has a value, so null overwrites.
                textStAsset.ImportFilePath = dbTextSt.GetImportFilePath();

                //　テキスト部分  
                if (dbTextSt.IsCharactorCodeFlg())
                    textStAsset.CharactorCode = (TextSTCharactorCode)dbTextSt.GetCharactorCode();

                // Declared here but assigned only inside the dialog style branch, so a record
                // without a style id leaves the asset's DialogStyle unchanged.
                TextSTDialogStyle dialogSt;

                //     TEXTST-Dialog-Style()    
                long dialogStyleId;
                // Only one style is referenced, by id; GetAsset resolves it as a
                // TextSTDialogStyle, and the direct cast throws if a non-null result has another
                // type.
                if (dbTextSt.IsDialogStyleIdRefFlg())
                {
                    dialogStyleId = dbTextSt.GetDialogStyleIdRef();
                    dialogSt = (TextSTDialogStyle)GetAsset(dialogStyleId, ObjectType.TextSTDialogStyle);
                    textStAsset.DialogStyle = dialogSt;
                }

                // Receives each presentation resolved from the id list below.
                TextSTDialogPresentation dialog;
                //  TEXTST-Dialog-Presentation()    
                System.Collections.ArrayList dialogPresentationsList = dbTextSt.GetDialogPresentationIdList();
                // Presentations are appended in the order of the record's id list. Each element
                // must unbox to long, and each lookup result is cast directly before
                // AddDialogPresentation.
                foreach (long dialogPresentationId in dialogPresentationsList)
                {
                    dialog = (TextSTDialogPresentation)GetAsset(dialogPresentationId, ObjectType.TextSTDialogPresentation);
                    textStAsset.AddDialogPresentation(dialog);
                }

                // The update and AU map flags are copied after the child objects here; each is
                // still set only when its flag is present.
                if (dbTextSt.IsIsUpdateFlg())
                    textStAsset.UpdateFlag = dbTextSt.GetIsUpdate();
                if (dbTextSt.IsIsCreateAUMapFlg())
                    textStAsset.IsCreatedAUMap = dbTextSt.GetIsCreateAUMap();

                // The background colour is applied only when the record has one and
                // ConvertBackColorInfo returns non-null; otherwise the asset keeps its current
                // value.
                DbBackColorInfo dbBackColorInfo = dbTextSt.GetBackColorInfo();
                BackColorInfo backColorInfo;
                if (dbBackColorInfo != null)
                {
                    backColorInfo = ConvertBackColorInfo(dbBackColorInfo);
                    if (backColorInfo != null)
                        textStAsset.BackColorInfo = backColorInfo;
                }
            }
            // Null on failure, otherwise the asset with its style and dialog presentations
            // attached.
            return textStAsset;
        }
        #endregion "conversion"
    }
}
