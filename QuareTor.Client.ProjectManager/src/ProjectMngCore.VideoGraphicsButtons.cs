/*
 * Converts in-memory assets (MPEG-2, MPEG-4 AVC and VC-1 video, presentation graphics, interactive
 * graphics, text subtitles and buttons) into database record objects, and passes the graphics,
 * subtitle and button records to `access` for storage. The video setters are layered: each codec
 * setter calls SetVideoBase, which calls SetAssetBase and SetAssetIsrc before copying the shared
 * video fields. Every setter starts its AuthAppResult as Error and upgrades it only after its last
 * step, so any early exit reports Error. Reading runs the other way: GetButton starts
 * GetButtonRecursive and GetButtonInstance, which share a list of buttons already read so that
 * neighbour links resolve to one instance per ID.
 */
using System;
using System.Collections;
using System.Data.Common;
using QuareTor.Library;
using QuareTor.Library.Mui;
using ObjCommon = QuareTor.Common;

using QuareTor.Environment;
using AuthAppResult = QuareTor.Common.Error.AuthAppResult;
using AuthAppResultCode = QuareTor.Common.Error.AuthAppResultCode;
using IAssetObject = QuareTor.Common.Interface.IAssetObject;
using QuareTor.Resource;

using QuareTor.Library.FileTracking;

using QuareTor.Database;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Asset.GraphAsset;
using QuareTor.Objects.BD;

using QuareTor.Common.Error;
using QuareTor.Objects;
using System.Collections;
using QuareTor.Objects.Asset;
using QuareTor.Common.Interface;
using QuareTor.Library.FileTracking;
using QuareTor.Xml.SysInfoMaker;

using QuareTor.Database;
using QuareTor.Library;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;


namespace QuareTor.Client.ProjectManager
{
    public partial class ProjectMngCore
    {
         //====// ここから 新規作成 用 //====//

        #region 部品作成処理
        #region 作成処理共通
         // <summary>
        /// Video 情報設定
        /// <summary>
        /// <param name="video">設定するビデオ情報</param>
        protected AuthAppResult SetVideoBase(VideoAsset video, DbVideo dbVideo)
        {
            // Only the final assignment inside the null check sets Success, so a null video and
            // every early return below all report Error.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            if (video != null)
            {
                // Common asset fields go first; on failure the method stops before any
                // video-specific field is written to dbVideo.
                if (!SetAssetBase(video, dbVideo).IsResultSuccess)
                {
                    return result;
                }

                // The ISRC is filled into a fresh DbIsrc and attached to dbVideo only when
                // SetAssetIsrc succeeds.
                DbIsrc dbIsrc = new DbIsrc();
                if (!SetAssetIsrc(video.Isrc, dbIsrc).IsResultSuccess)
                {
                    return result;
                }
                else
                {
                    dbVideo.SetIsrc(dbIsrc);
                }

                // Walks the defined AspectRatio values and stores the matching one as a byte. If
                // AspectRatioCode is not a defined member, nothing matches and SetAspectRatio is
                // never called, so the record's aspect ratio stays as it was.
                foreach (AspectRatio ar in Enum.GetValues(typeof(AspectRatio)))
                {
                    if (ar == video.AspectRatioCode)
                    {
                        dbVideo.SetAspectRatio((byte)ar);
                        break;
                    }
                }
                dbVideo.SetBClosedCaptionInsertFlg(video.ClosedCaptionInsertFlag);
                dbVideo.SetBitRate(video.BitRate);
                // The closed caption block is copied field by field into a new ClosedCaption.
                // SetLanguage is the only setter here whose bool is checked; false aborts with
                // Error before the caption is attached to dbVideo.
                ClosedCaption closedCaption = new ClosedCaption();
                closedCaption.SetCaptionServiceNumber(video.ClosedCaptionInfo.CaptionServiceNumber);
                closedCaption.SetCcType(video.ClosedCaptionInfo.bCCType);
                closedCaption.SetEasyReader(video.ClosedCaptionInfo.bEasyReader);
                if (!closedCaption.SetLanguage(video.ClosedCaptionInfo.Lauguage))
                {
                    return result;
                }
                closedCaption.SetLine21Field(video.ClosedCaptionInfo.bLine21Number);
                closedCaption.SetWideAspectRatio(video.ClosedCaptionInfo.bWideAspectRatio);

                // The caption is attached only after every field is set, so an aborted language
                // check leaves dbVideo without it.
                dbVideo.SetClosedCaption(closedCaption);
                dbVideo.SetIsDropFrames(video.IsDropFrame);
                dbVideo.SetVideoType((int)video.VideoType);
                // Same match-and-store pattern as the aspect ratio: a FrameRateCode that is not a
                // defined VideoFrameRate member leaves the frame rate unset.
                foreach (VideoFrameRate vfr in Enum.GetValues(typeof(VideoFrameRate)))
                {
                    if (vfr == video.FrameRateCode)
                    {
                        dbVideo.SetFrameRate((byte)vfr);
                        break;
                    }
                }
                dbVideo.SetHorizontalSize(video.HorizontalSize);
                dbVideo.SetMuiFile(video.MUIFile);
                dbVideo.SetNumOfFrames(video.NumOfFrames);
                dbVideo.SetVerticalSize(video.VerticalSize);
                dbVideo.SetVideoFormat((byte)video.VideoFormat);

                // The asset's TimeCode (Frames, Hours, Minutes, Seconds) is rebuilt component by
                // component as a DB Timecode; start and end each get their own object.
                TimeCode dataStartTime = video.DataStartTime;
                Timecode dbDataStartTime = new Timecode();
                dbDataStartTime.SetFrame(dataStartTime.Frames);
                dbDataStartTime.SetHour(dataStartTime.Hours);
                dbDataStartTime.SetMinute(dataStartTime.Minutes);
                dbDataStartTime.SetSecond(dataStartTime.Seconds);
                dbVideo.SetDataStartTime(dbDataStartTime);

                TimeCode dataEndTime = video.DataEndTime;
                Timecode dbDataEndTime = new Timecode();
                dbDataEndTime.SetFrame(dataEndTime.Frames);
                dbDataEndTime.SetHour(dataEndTime.Hours);
                dbDataEndTime.SetMinute(dataEndTime.Minutes);
                dbDataEndTime.SetSecond(dataEndTime.Seconds);
                dbVideo.SetDataEndTime(dbDataEndTime);

                // ES file path list and multi-ES flag are passed through unchanged.
                dbVideo.SetEsFilePathList(video.EsFilePathList);
                dbVideo.SetMultiEsFlag(video.MultiEsFlag);

                // Reached only when every checked step above succeeded.
                result.Code = AuthAppResultCode.Success;
            }
            return result;
        }

        /// <summary>
        /// MPEG2 情報設定
        /// <summary>
        /// <param name="video">設定するビデオ情報</param>
        protected AuthAppResult SetMpeg2Info(VideoMPEG2 video, DbMpeg2 dbMpeg2)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            if (video != null)
            {
                // dbMpeg2 is passed where SetVideoBase takes a DbVideo, so the shared video fields
                // land on the same record before the MPEG-2 fields are added; a base failure
                // returns Error with none of them written.
                if (!SetVideoBase(video, dbMpeg2).IsResultSuccess)
                {
                    return result;
                }

                // Progressive sequence flag, profile/level, VBV buffer size and local header are
                // copied unchanged; none of these setters is checked.
                dbMpeg2.SetBProgressiveSequence(video.ProgressiveSequence);
                dbMpeg2.SetProfileAndLevel(video.ProfileAndLevel);
                dbMpeg2.SetVbvBufferSize(video.VBVBufferSize);
                dbMpeg2.SetLocalHeader(video.LocalHeader);

                result.Code = AuthAppResultCode.Success;
            }
            return result;
        }

        /// <summary>
        /// MPEG4 AVC 情報設定
        /// <summary>
        /// <param name="video">設定するビデオ情報</param>
        protected AuthAppResult SetMpeg4AvcInfo(VideoMPEG4AVC video, DbMpeg4Avc dbMpeg4Avc)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            if (video != null)
            {
                // The shared video fields are written first through SetVideoBase, as for MPEG-2;
                // failure returns Error before any AVC field.
                if (!SetVideoBase(video, dbMpeg4Avc).IsResultSuccess)
                {
                    return result;
                }

                // Profile and Level enum values are stored as their byte casts.
                dbMpeg4Avc.SetProfileIdc((byte)video.Profile);
                dbMpeg4Avc.SetLevelIdc((byte)video.Level);
                dbMpeg4Avc.SetFrameMbsOnlyFlag(video.FrameMbsOnlyFlag);
                dbMpeg4Avc.SetLongGOP(video.LongGOP);
                dbMpeg4Avc.SetIsContain3_2PullDown(video.IsContain3_2PullDown);

                // Picture size fields follow H.264 naming (macroblock and map-unit counts minus
                // one) and are stored without conversion to pixels.
                dbMpeg4Avc.SetPic_width_in_mbs_minus1(video.Pic_width_in_mbs_minus1);
                dbMpeg4Avc.SetPic_height_in_map_units_minus1(video.Pic_height_in_map_units_minus1);
                dbMpeg4Avc.SetAspect_ratio_idc(video.Aspect_ratio_idc);
                dbMpeg4Avc.SetEntropy_coding_mode_flag(video.Entropy_coding_mode_flag);
                dbMpeg4Avc.SetBit_rate_scale(video.Bit_rate_scale);
                dbMpeg4Avc.SetCpb_size_scale(video.Cpb_size_scale);
                dbMpeg4Avc.SetCpb_size(video.Cpb_size);

                // The AVC video descriptor is assembled as a separate object and attached to the
                // record only after all six fields are set.
                AvcVideoDescriptor dbAVCVD = new AvcVideoDescriptor();
                dbAVCVD.SetAvc24HourPictureFlag(video.AVCVideoDescriptor.bAVC24HourPictureFiag);
                dbAVCVD.SetAvcCompatibleFlags(video.AVCVideoDescriptor.AVCCompatibleFlags);
                dbAVCVD.SetAvcStillPresent(video.AVCVideoDescriptor.bAVCStillPresent);
                dbAVCVD.SetConstraintSet0Flag(video.AVCVideoDescriptor.bConstraintSet0Flag);
                dbAVCVD.SetConstraintSet1Flag(video.AVCVideoDescriptor.bConstraintSet1Flag);
                dbAVCVD.SetConstraintSet2Flag(video.AVCVideoDescriptor.bConstraintSet2Flag);

                dbMpeg4Avc.SetAvcVideoDescriptor(dbAVCVD);


                // The timing and HRD descriptor is built the same way: fill the new object
                // completely, then attach it.
                AvcTimingAndHrdDescriptor dbATAHD = new AvcTimingAndHrdDescriptor();
                dbATAHD.Set90kHzFlag(video.AVCTimingAndHRDDescriptor.b90kHzFlag);
                dbATAHD.SetFixedFrameRateFlag(video.AVCTimingAndHRDDescriptor.FixedFrameRateFlag);
                dbATAHD.SetHrdManagementValidFlag(video.AVCTimingAndHRDDescriptor.bHRDManagementValidFlag);
                dbATAHD.SetK(video.AVCTimingAndHRDDescriptor.K);
                dbATAHD.SetN(video.AVCTimingAndHRDDescriptor.N);
                dbATAHD.SetNumUnitsInTick(video.AVCTimingAndHRDDescriptor.NumUnitsInTick);
                dbATAHD.SetPictureAndTimingInfoPreset(video.AVCTimingAndHRDDescriptor.bPictureAndTimingIntoPreset);
                dbATAHD.SetPictureToDisplayConversionFlag(video.AVCTimingAndHRDDescriptor.PictureToDisplayConversionFlag);
                dbATAHD.SetTemporalPocFlag(video.AVCTimingAndHRDDescriptor.TemporalPOCFlag);

                dbMpeg4Avc.SetAvcTimingAndHrdDescriptor(dbATAHD);


                // No setter in this AVC section is checked, so success depends only on
                // SetVideoBase.
                result.Code = AuthAppResultCode.Success;
            }

            return result;
        }
        /// <summary>
        /// VC-1 情報設定
        /// <summary>
        /// <param name="video">設定するビデオ情報</param>
        protected AuthAppResult SetVC1Info(VideoVC1 video, DbVC1 dbVC1)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            if (video != null)
            {
                // The base video fields are written first; VC-1 fields are added only after they
                // succeed.
                if (!SetVideoBase(video, dbVC1).IsResultSuccess)
                {
                    return result;
                }

                // PROFILE and LEVEL are stored as bytes; the other VC-1 fields (codec size, frame
                // rate numerator/denominator, interlace, buffer size) are copied unchanged.
                dbVC1.SetProfile((byte)video.PROFILE);
                dbVC1.SetLevel((byte)video.LEVEL);
                dbVC1.SetLongEPS(video.LongEPS);
                dbVC1.SetAspectRatioVC1(video.ASPECT_RATIO);
                dbVC1.SetMaxCodecHeight(video.MAX_CODED_HEIGHT);
                dbVC1.SetMaxCodecWidth(video.MAX_CODED_WIDTH);
                dbVC1.SetFrameRateNR(video.FRAMERATENR);
                dbVC1.SetFrameRateDR(video.FRAMERATEDR);
                dbVC1.SetInterlace(video.INTERLACE);
                dbVC1.SetBufferSize(video.BufferSize);
                result.Code = AuthAppResultCode.Success;
            }
            return result;
        }

        /// <summary>
        /// DB への設定を行う
        /// <summary>
        /// <param name="obj">対象となりオブジェクト</param>
        protected AuthAppResult SetPg(object obj)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            bool normalInfoRes = false;
            // A non-null object of another type throws InvalidCastException here; a null obj casts
            // to null and yields Error.
            PGAsset pg = (PGAsset)obj;

            if (pg != null)
            {
                // A new DB record is built for each call; it reaches storage only through
                // access.SetPg at the end.
                DbPresentationGraphics dbPg = new DbPresentationGraphics();

                if (!SetAssetBase(obj, dbPg).IsResultSuccess)
                {
                    return result;
                }

                // The bool from this first frame-rate call is overwritten by the language-code
                // result below, so it does not decide the abort.
                normalInfoRes = dbPg.SetVideoFrameRate((byte)pg.FrameRate);

                DbIsrc dbIsrc = new DbIsrc();

                if (!SetAssetIsrc(pg.Isrc, dbIsrc).IsResultSuccess)
                {
                    return result;
                }
                else
                {
                    dbPg.SetIsrc(dbIsrc);
                }

                // The abort check depends on the language code result and, when that succeeds, on
                // setting the frame rate again.
                normalInfoRes = dbPg.SetLanguageCode(pg.LanguageCode);

                if (normalInfoRes)
                {
                    normalInfoRes = dbPg.SetVideoFrameRate((byte)pg.FrameRate);
                }
                // 設定失敗処理
                if (!normalInfoRes)
                {
                    return result;
                }

                // These setters are unchecked; only the language code and frame rate can stop the
                // method at this stage.
                dbPg.SetMuiFile(pg.MUIFile);
                dbPg.SetVideoDrop(pg.DropFrame);
                dbPg.SetVideoHeight(pg.VideoHeight);
                dbPg.SetVideoWidth(pg.VideoWidth);

                dbPg.SetImportFilePath(pg.ImportFilePath);
                dbPg.SetAPInterval(pg.APInterval);
                dbPg.SetFirstEpochCompositionState((byte)pg.FirstEpochCompositionState);
                dbPg.SetNonDisplayChildrenFlag(pg.NonDisplayChildrenFlag);
                dbPg.SetStartTime(pg.StartTime);
                dbPg.SetEndTime(pg.EndTime);

                // UI により作成されたエポックを参照を保持している場合は
                if (pg.HasValidEpochs)
                {
                    // When the asset holds epochs created in the UI, each is cast to IGPGEpoch and
                    // its ID is appended in index order.
                    for(int i = 0;i < pg.NumberOfEpochs;i++)
                    {
                        IGPGEpoch epoch = (IGPGEpoch)pg.Epochs[i];
                        dbPg.AddEpochIdList(epoch.ID);
                    }
                }
                // インポートされたエポックを参照を保持している場合は
                else
                {
                    // Otherwise the PGEpoch children of this PG are looked up by its ID. When the
                    // lookup returns false, the epoch ID list is left unset and saving still
                    // proceeds.
                    ArrayList epochIdList;
                    if (GetChildIDList(pg.ID, ObjCommon.ObjectType.PG, ObjCommon.ObjectType.PGEpoch, out epochIdList))
                    {
                        dbPg.SetEpochIdList(epochIdList);
                    }
                }
                if (pg.BackColorInfo != null)
                {
                    // Back colour is converted only when present, and attached only when the
                    // conversion yields a non-null record.
                    DbBackColorInfo dbBackColorInfo = ConvertBackColorInfo(pg.BackColorInfo);
                    if (dbBackColorInfo != null)
                    {
                        dbPg.SetBackColorInfo(dbBackColorInfo);
                    }
                }
                // The record is flagged as updated before storage, and the storage call's result
                // becomes the method's result.
                dbPg.SetIsUpdate(true);

                result = access.SetPg(dbPg);
            }
            return result;
        }

         /// <summary>
        /// DB への設定を行う
        /// <summary>
        /// <param name="obj">対象となりオブジェクト</param>
        protected AuthAppResult SetIg(object obj)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            // As in SetPg, a wrong type throws on the cast, while null gives Error.
            IGAsset ig = (IGAsset)obj;

            if (ig != null)
            {
                DbInteractiveGraphics dbIg = new DbInteractiveGraphics();

                if (!SetAssetBase(obj, dbIg).IsResultSuccess)
                {
                    return result;
                }

                // This first frame-rate result is overwritten by the language-code result, as in
                // SetPg.
                bool normalInfoRes = dbIg.SetVideoFrameRate((byte)ig.FrameRate);

                DbIsrc dbIsrc = new DbIsrc();

                if (!SetAssetIsrc(ig.Isrc, dbIsrc).IsResultSuccess)
                {
                    return result;
                }
                else
                {
                    dbIg.SetIsrc(dbIsrc);
                }

                normalInfoRes = dbIg.SetLanguageCode(ig.LanguageCode);

                // The frame rate is set a second time only when the language code was accepted;
                // either failure returns Error.
                if (normalInfoRes)
                {
                    normalInfoRes = dbIg.SetVideoFrameRate((byte)ig.FrameRate);
                }
                // 設定失敗処理
                if (!normalInfoRes)
                {
                    return result;
                }

                dbIg.SetMuiFile(ig.MUIFile);
                dbIg.SetVideoDrop(ig.DropFrame);
                dbIg.SetVideoHeight(ig.VideoHeight);
                dbIg.SetVideoWidth(ig.VideoWidth);

                dbIg.SetImportFilePath(ig.ImportFilePath);
                dbIg.SetAPInterval(ig.APInterval);
                // Bit-rate adjustment is stored for IG, where PG stores the first-epoch
                // composition state, the non-display flag and start/end times.
                dbIg.SetBitRateAdjustment(ig.BitRateAdjustment);
                // Epoch IDs always come from the in-memory Epochs list here; there is no fallback
                // lookup of child IDs as in SetPg.
                for (int i = 0; i < ig.NumberOfEpochs; i++)
                {
                    IGPGEpoch epoch = (IGPGEpoch)ig.Epochs[i];
                    dbIg.AddEpochIdList(epoch.ID);
                }

                if (ig.BackColorInfo != null)
                {
                    DbBackColorInfo dbBackColorInfo = ConvertBackColorInfo(ig.BackColorInfo);
                    if (dbBackColorInfo != null)
                    {
                        dbIg.SetBackColorInfo(dbBackColorInfo);
                    }
                }
                // The record is marked updated and handed to access.SetIg, whose result is
                // returned.
                dbIg.SetIsUpdate(true);

                result = access.SetIg(dbIg);
            }
            return result;
        }

        /// <summary>
        /// DB への設定を行う
        /// <summary>
        /// <param name="obj">対象となりオブジェクト</param>
        protected AuthAppResult SetTextSTAsset(object obj)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            // A wrong type throws on the cast; null yields Error.
            TextSTAsset textST = (TextSTAsset)obj;

            if (textST != null)
            {
                DbTextSubtitle dbTxtST = new DbTextSubtitle();

                if (!SetAssetBase(textST, dbTxtST).IsResultSuccess)
                {
                    return result;
                }

                DbIsrc dbIsrc = new DbIsrc();

                if (!SetAssetIsrc(textST.Isrc, dbIsrc).IsResultSuccess)
                {
                    return result;
                }
                else
                {
                    dbTxtST.SetIsrc(dbIsrc);
                }

                // An unaccepted language code aborts with Error after the base fields and ISRC
                // have already been set on the local record, which is then discarded.
                if (!dbTxtST.SetLanguageCode(textST.LanguageCode))
                {
                    return result;
                }

                dbTxtST.SetMuiFile(textST.MUIFile);
                dbTxtST.SetCharactorCode((byte)textST.CharactorCode);
                // DialogStyle must be non-null, because its ID is read directly and stored as a
                // reference rather than the style itself.
                dbTxtST.SetDialogStyleIdRef(textST.DialogStyle.ID);
                dbTxtST.SetVideoDrop(textST.DropFrame);
                dbTxtST.SetVideoFrameRate((byte)textST.FrameRate);
                dbTxtST.SetVideoHeight(textST.VideoHeight);
                dbTxtST.SetVideoWidth(textST.VideoWidth);

                dbTxtST.SetImportFilePath(textST.ImportFilePath);

                // Dialog presentations are stored as IDs in enumeration order; a null collection
                // leaves the list empty.
                if (textST.DialogPresentations != null)
                {
                    foreach (TextSTDialogPresentation textSTDialogPresentation in textST.DialogPresentations)
                    {
                        dbTxtST.AddDialogPresentationIdList(textSTDialogPresentation.ID);
                    }
                }
                if (textST.BackColorInfo != null)
                {
                    DbBackColorInfo dbBackColorInfo = ConvertBackColorInfo(textST.BackColorInfo);
                    if (dbBackColorInfo != null)
                    {
                        dbTxtST.SetBackColorInfo(dbBackColorInfo);
                    }
                }
                dbTxtST.SetIsUpdate(true);

                // The subtitle record is stored, and the storage result is returned.
                result = access.SetTextSubtitle(dbTxtST);
            }

            return result;
        }

        /// <summary>
        /// DbAssetSubordinate の項目を設定
        /// <summary>
        /// <param name="asset">対象となりオブジェクト</param>
        /// <param name="dbAsset">設定対象の DbAssetSubordinate インスタンス</param>
        protected AuthAppResult SetAssetSubordinate(Object asset, DbAssetSubordinate dbAsset)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            // The cast requires asset to implement IAssetObject; a null asset makes the obj.Name
            // read below throw.
            IAssetObject obj = (IAssetObject)asset;

            // Name is the only checked field; a rejected name returns Error before the ID, parent
            // ID or virtual flag are set.
            if (!dbAsset.SetName(obj.Name))
            {
                return result;
            }
            dbAsset.SetId(obj.ID);
            dbAsset.SetParentObjectId(obj.ParentObjectID);
            dbAsset.SetIsVirtual(obj.IsVirtual);
            result.Code = AuthAppResultCode.Success;
            return result;
        }
        // 取得
        protected void GetAssetSubordinate(object asset, DbAssetSubordinate dbAsset)
        {
            // Works the reverse direction: DB record to in-memory DataAsset. Each field is copied
            // only when its flag says the record carries a value, so unset fields keep the asset's
            // current values.
            DataAsset dataAsset = (DataAsset)asset;

            if (dbAsset.IsParentObjectIdFlg())
            {
                dataAsset.ParentObjectID = dbAsset.GetParentObjectId();
            }
            if (dbAsset.IsIsVirtualFlg())
            {
                dataAsset.IsVirtual = dbAsset.GetIsVirtual();
            }
        }

        /// <summary>
        /// DbPLSubordinate の項目を設定
        /// <summary>
        /// <param name="obj">対象となりオブジェクト</param>
        /// <param name="dbPL">設定対象の DbPLSubordinate インスタンス</param>
        protected AuthAppResult SetPLSubordinate(object obj, DbPLSubordinate dbPL)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            // Unlike SetAssetSubordinate, nothing here is checked, so the method returns Success
            // unless a cast or setter throws.
            IAssetObject a = (IAssetObject)obj;
            dbPL.SetName(a.Name);
            dbPL.SetId(a.ID);
            dbPL.SetParentObjectId(a.ParentObjectID);
            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// Button の生成
        /// <summary>
        /// <returns>確保した Button</returns>
        protected Object NewButton(QuareTor.Objects.Asset.CodingType codingType,
                                            bool isVirtual, string filePath, long id)
        {
            Button btn = null;
            // ncId starts at -1 so that the catch has a value to hand back even if GetNewId itself
            // throws.
            long ncId = -1;
            try
            {
                // Only the navigation command list gets a newly allocated ID; the button takes the
                // caller's id.
                ncId = GetNewId(NumberingType.ApplicationId);
                NaviCmdList ncl = new NaviCmdList(ncId, "NavigationCommand");

                btn = new Button(id, "Button#?");
                btn.NaviCmdList = ncl;
                // The command list's parent is the button's ID, which links the two when they are
                // saved separately.
                btn.NaviCmdList.ParentObjectID = id;
            }
            catch
            {
                // On any exception the allocated ID is returned for reuse, and the caller receives
                // null instead of a partly built button.
                ReturnUsedId(ncId);
                btn = null;
            }
            return btn;
        }

        /// <summary>
        /// Button への設定を行う
        /// <summary>
        /// <param name="obj">対象となりオブジェクト</param>
        protected AuthAppResult SetButton(object obj)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            Button btn = (Button)obj;
            DbButton dbBtn = new DbButton();
            // The initial Error result is replaced by the result of each step, so a failure is
            // passed on as that step reports it.
            result = SetAssetSubordinate(obj, dbBtn);
            if (!result.IsResultSuccess)
            {
                return result;
            }
            // The navigation command list is saved before the button, and the button record then
            // stores only its ID as a reference.
            result = SetNaviCmdListProc(btn.NaviCmdList);
            if (!result.IsResultSuccess)
            {
                return result;
            }

            dbBtn.SetNaviCmdListIdRef(btn.NaviCmdList.ID);
            dbBtn.SetAutoActionFlag((byte)btn.AutoActionFlag);

            dbBtn.SetButtonId(btn.ButtonID);

            ButtonPositionStruct buttonPositions = btn.GetButtonPosition();
            dbBtn.SetButtonHorizontalPos(buttonPositions.HorizontalPosition);
            dbBtn.SetButtonVerticalPos(buttonPositions.VerticalPosition);

            dbBtn.SetButtonNumericSelectValue(btn.ButtonNumericSelectValue);

            NeigborInfoStruct neigborInfo = btn.GetNeigborInfo();

            // Each neighbour is stored by ID only when it is set; a missing neighbour leaves that
            // reference unwritten on the record.
            if (neigborInfo.LeftButtonRef != null)
            {
                dbBtn.SetLeftButtonIdRef(neigborInfo.LeftButtonRef.ID);
            }
            if(neigborInfo.LowerButtonRef != null)
            {
                dbBtn.SetLowerButtonIdRef(neigborInfo.LowerButtonRef.ID);
            }
            if (neigborInfo.RightButtonRef != null)
            {
                dbBtn.SetRightButtonIdRef(neigborInfo.RightButtonRef.ID);
            }
            if (neigborInfo.UpperButtonRef != null)
            {
                dbBtn.SetUpperButtonIdRef(neigborInfo.UpperButtonRef.ID);
            }

            // Activated, normal and selected states are each copied into their own DbButton nested
            // record: a sound ID where present and the IDs of the referenced objects in
            // enumeration order. Normal state has no sound; normal and selected also carry a
            // repeat flag stored as a byte.
            ActivatedStateInfoStruct activatedInfos = btn.GetActivatedStateInfo();
            DbButton.ActivatedStateInfo dbActivate = new DbButton.ActivatedStateInfo();

            if (activatedInfos.SoundRef != null)
            {
                dbActivate.SetSoundIdRef(activatedInfos.SoundRef.ID);
            }

            if (activatedInfos.ObjectRef != null)
            {
                foreach (IAssetObject aObj in activatedInfos.ObjectRef)
                {
                    dbActivate.AddObjectDataIdList(aObj.ID);
                }
            }

            dbBtn.SetActivatedStateInfo(dbActivate);

            NormalStateInfoStruct normalInfo = btn.GetNormalStateInfo();
            DbButton.NormalStateInfo dbNormal = new DbButton.NormalStateInfo();
            
            if (normalInfo.ObjectRef != null)
            {
                foreach (IAssetObject aObj in normalInfo.ObjectRef)
                {
                    dbNormal.AddObjectDataIdList(aObj.ID);
                }
            }

            dbNormal.SetRepeatFlag((byte)normalInfo.RepeatFlag);
            dbBtn.SetNormalStateInfo(dbNormal);

            SelectedStateInfoStruct selectedInfo = btn.GetSelectedStateInfo();
            DbButton.SelectedStateInfo dbSelected = new DbButton.SelectedStateInfo();
            if (selectedInfo.SoundRef != null)
            {
                dbSelected.SetSoundIdRef(selectedInfo.SoundRef.ID);
            }
            if (selectedInfo.ObjectRef != null)
            {
                foreach (IAssetObject aObj in selectedInfo.ObjectRef)
                {
                    dbSelected.AddObjectDataIdList(aObj.ID);
                }
            }
            dbSelected.SetRepeatFlag((byte)selectedInfo.RepeatFlag);
            dbBtn.SetSelectedStateInfo(dbSelected);

            // The button is stored last. The IGButton update flag is set only when storage
            // succeeds, so a failed save does not mark the button as changed.
            result = access.SetButton(dbBtn);
            if (result.IsResultSuccess)
            {
                SetUpdateFlag(btn.ID, ObjCommon.ObjectType.IGButton, true);
            }

            return result;
        }
        protected Object GetButton(Object dbObj)
        {
            // Returns null when dbObj is not a DbButton or when any exception occurs, including a
            // null result from GetButtonRecursive being dereferenced below.
            Button returnObj = null;
            try
            {
                if (dbObj is DbButton)
                {
                    // A fresh list per call means each GetButton builds its own button graph;
                    // instances are shared only within one call.
                    ArrayList btnInfoList = new ArrayList();

                    DbButton btnDB = (DbButton)dbObj;
                    ButtonInfoStruct btnInfo = GetButtonRecursive(btnDB, btnInfoList);

                    returnObj = btnInfo.btn;
                }
            }
            catch
            {
                return null;
            }
            return returnObj;
        }
        /// <summary>
        /// ボタン情報を再帰的に読み出し、
        /// 隣接ボタンの参照を設定する
        /// </summary>
        /// <param name="dbBtn">読み出すボタンの DB 情報</param>
        /// <param name="btnInfoList">読み出し済みのボタン情報リスト</param>
        protected ButtonInfoStruct GetButtonRecursive(DbButton dbBtn, ArrayList btnInfoList)
        {
            ButtonInfoStruct btnInfo = null;

            try
            {
                // Converts a single record and its raw neighbour IDs; a null result stops the
                // recursion for this branch.
                btnInfo = GetButtonProc(dbBtn);
                if (btnInfo == null)
                {
                    return null;
                }

                // The button is added to the list before its neighbours are resolved. Example: A's
                // right neighbour is B and B's left neighbour is A. Resolving B finds A already
                // listed and links to that instance, instead of reloading A and recursing without
                // end.
                btnInfoList.Add(btnInfo);


                NeigborInfoStruct neigborInfo = btnInfo.btn.GetNeigborInfo();

                // Each neighbour ID is resolved to a Button instance, which may recursively load
                // further buttons into the shared list.
                neigborInfo.LeftButtonRef = GetButtonInstance(btnInfo.leftButtonIdRef, btnInfoList);
                neigborInfo.LowerButtonRef = GetButtonInstance(btnInfo.lowerButtonIdRef, btnInfoList);
                neigborInfo.RightButtonRef = GetButtonInstance(btnInfo.rightButtonIdRef, btnInfoList);
                neigborInfo.UpperButtonRef = GetButtonInstance(btnInfo.upperButtonIdRef, btnInfoList);

                // The resolved neighbours are stored on the button as NeigborInfoDB.
                btnInfo.btn.NeigborInfoDB = neigborInfo;
            }

            catch
            {
                // Any exception during the conversion or the neighbour walk yields null for this
                // button.
                return null;
            }
            return btnInfo;
        }

        /// <summary>
        /// アセットオブジェクトの参照インスタンスの取得
        /// </summary>
        /// <param name="btnIdRef">オブジェクトのＩＤ</param>
        protected Button GetButtonInstance(long btnIdRef, ArrayList btnInfoList)
        {
            Button returnObj = null;
            try
            {
                // -1 means there is no neighbour in this direction and gives null with no lookup.
                if (btnIdRef != -1)
                {
                    bool isFind = false;
                    // Linear search by ID through the buttons already read in this call, so each
                    // ID maps to at most one instance.
                    foreach (ButtonInfoStruct sInfo in btnInfoList)
                    {
                        if (sInfo.btn.ID == btnIdRef)
                        {
                            returnObj = sInfo.btn;
                            isFind = true;
                            break;
                        }
                    }
                    if (!isFind)
                    {
                        // A button not yet read is loaded from storage and read recursively, which
                        // also adds it to the list. When storage returns null, the result is null.
                        DbButton dbBtn = access.GetButton(btnIdRef);

                        if (dbBtn != null)
                        {
                            ButtonInfoStruct btnInfo = GetButtonRecursive(dbBtn, btnInfoList);
                            returnObj = btnInfo.btn;
                        }
                    }
                }
            }
            catch
            {
                return null;
            }
            return returnObj;
        }
        #endregion

        #endregion
        
    }
}
