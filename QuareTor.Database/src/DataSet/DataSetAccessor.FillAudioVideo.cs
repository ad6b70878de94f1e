/*
 * Copies column values from rows of a typed DataSet into database model objects for video, audio
 * and interactive-graphics assets. Each codec-level filler starts from a codec-specific row and
 * walks parent relations up to the shared media row and the common object row, then takes the
 * first child row under the file-resource relation. It then calls the shared fillers in a fixed
 * sequence: object fields first, then file fields, then media fields, and finally the
 * codec-specific Core method. Nested values such as ISRC, timecodes, closed captions and AVC
 * descriptors are built only when a parent row exists under their relation. Most values are read
 * by direct unboxing, so each column's stored type must equal the cast type exactly.
 */
using System;
using System.Collections;
using System.Data;

using QuareTor.Common;
using QuareTor.Database.DataSet;


namespace QuareTor.Database.DataSet
{
    public partial class DataSetAccessor
    {
        # region Parameter Utilities

        /// <summary>
        ///    親フォルダーのParentFolderIDを設定します。
        /// </summary>
        /// <param name="obj">ParentFolderIDが設定される対象</param>
        /// <param name="row">ParentFolderIDを持つDataRow</param>
        protected void FillParamsOfParentFolderID(object obj, DataRow row)
        {
            // The type tests run in order and the first match wins, so an object that passes more
            // than one test only gets the first branch's setter. An object of none of the listed
            // types is left unchanged, and no column is read for it. In every branch except
            // DbBDJObject the column must be a non-null Int64, because the (long) unbox throws on
            // DBNull or on any other boxed numeric type.
            if (obj is DbFolder)
            {
                ((DbFolder)obj).SetParentFolderId((long)row["ParentFolderID"]);
                return;
            }
            // This test follows DbFolder, so an object that is both a DbFolder and a DbAssetBase
            // takes the DbFolder branch above and never reaches this one.
            if (obj is DbAssetBase)
            {
                ((DbAssetBase)obj).SetParentFolderId((long)row["ParentFolderID"]);
                return;
            }
            if (obj is DbPlayList)
            {
                ((DbPlayList)obj).SetParentFolderId((long)row["ParentFolderID"]);
                return;
            }
            if (obj is DbTitle)
            {
                ((DbTitle)obj).SetParentFolderId((long)row["ParentFolderID"]);
                return;
            }
            if (obj is DbJar)
            {
                ((DbJar)obj).SetParentFolderId((long)row["ParentFolderID"]);
                return;
            }
            // A DbBDJObject may carry a DBNull ParentFolderID. In that case no setter is called
            // and the method simply ends, leaving the object's folder ID as it was.
            if (obj is DbBDJObject)
            {
                if (row["ParentFolderID"] != System.DBNull.Value)
                {
                    ((DbBDJObject)obj).SetParentFolderId((long)row["ParentFolderID"]);
                    return;
                }
            }
            else if (obj is DbClipInfo)
            {
                ((DbClipInfo)obj).SetParentFolderId((long)row["ParentFolderID"]);
                return;
            }
        }

        /// <summary>
        ///    親オブジェクトのParentObjectIDを設定します。
        /// </summary>
        /// <param name="obj">ParentObjectIDが設定される対象</param>
        /// <param name="row">ParentObjectIDを持つDataRow</param>
        protected void FillParamsOfParentObjectID(object obj, DataRow row)
        {
            // Same first-match dispatch as FillParamsOfParentFolderID, but it reads
            // ParentObjectID. An object of none of the listed types is left unchanged. For every
            // branch except DbBDJObject the column must be a non-null Int64.
            if (obj is DbAssetSubordinate)
            {
                ((DbAssetSubordinate)obj).SetParentObjectId((long)row["ParentObjectID"]);
                return;
            }
            if (obj is DbMovieObject)
            {
                ((DbMovieObject)obj).SetParentObjectId((long)row["ParentObjectID"]);
                return;
            }
            if (obj is CmdList)
            {
                ((CmdList)obj).SetParentObjectId((long)row["ParentObjectID"]);
                return;
            }
            if (obj is DbPLSubordinate)
            {
                ((DbPLSubordinate)obj).SetParentObjectId((long)row["ParentObjectID"]);
                return;
            }
            // DbBDJObject is the only branch here that tolerates DBNull. With a null column it
            // returns without calling the setter, and with a value it sets the ID and returns.
            // Either way the later tests for the DbBDJApplication types are never evaluated for
            // it.
            if (obj is DbBDJObject)
            {
                if (row["ParentObjectID"] != System.DBNull.Value)
                {
                    ((DbBDJObject)obj).SetParentObjectId((long)row["ParentObjectID"]);
                    return;
                }
                return;
            }
            if (obj is DbBDJApplication)
            {
                ((DbBDJApplication)obj).SetParentObjectId((long)row["ParentObjectID"]);
                return;
            }
            if (obj is DbBDJProfile)
            {
                ((DbBDJProfile)obj).SetParentObjectId((long)row["ParentObjectID"]);
                return;
            }
            if (obj is DbBDJApplicationName)
            {
                ((DbBDJApplicationName)obj).SetParentObjectId((long)row["ParentObjectID"]);
                return;
            }
        }

        /// <summary>
        ///    IsVirtual(バーチャルファイルかどうか)を設定します。
        /// </summary>
        /// <param name="obj">IsVirtualが設定される対象</param>
        /// <param name="row">IsVirtualを持つDataRow</param>
        protected void FillParamsOfIsVirtual(object obj, DataRow row)
        {
            // Unlike the two ID fillers, no branch checks for DBNull here. IsVirtual must hold a
            // Boolean for DbAssetBase, DbAssetSubordinate and DbBDJObject. Other types are ignored
            // without reading the column.
            if (obj is DbAssetBase)
            {
                ((DbAssetBase)obj).SetIsVirtual((bool)row["IsVirtual"]);
                return;
            }
            if (obj is DbAssetSubordinate)
            {
                ((DbAssetSubordinate)obj).SetIsVirtual((bool)row["IsVirtual"]);
                return;
            }
            if (obj is DbBDJObject)
            {
                ((DbBDJObject)obj).SetIsVirtual((bool)row["IsVirtual"]);
                return;
            }
        }

        /// <summary>
        ///    DbAssetBase用パラメータを設定します。
        /// </summary>
        /// <param name="dbAssetBase">パラメータが設定されるDbAssetBase</param>
        /// <param name="row">FilePath、FileSize、FileTimeをカラムに持つDataRow</param>
        protected void FillParamsOfDbAssetBase(DbAssetBase dbAssetBase, DataRow row)
        {
            // FilePath and FileTime go through ConvertRowValueToString rather than a direct cast.
            // Both setters are called every time, whatever the column holds.
            dbAssetBase.SetFilePath(ConvertRowValueToString(row["FilePath"]));
            // FileSize is optional. When the column is DBNull the setter is skipped, so the object
            // keeps whatever size it already had instead of being set to zero.
            if (row["FileSize"] != System.DBNull.Value)
            {
                // Convert.ToInt64 accepts any boxed numeric type; for example an Int32 of 2048
                // becomes 2048L. A direct (long) unbox would throw for anything but Int64.
                dbAssetBase.SetFileSize(Convert.ToInt64(row["FileSize"]));
            }
            dbAssetBase.SetFileTime(ConvertRowValueToString(row["FileTime"]));
        }

        /// <summary>
        ///    Timecode型用パラメータを設定します。
        /// </summary>
        /// <param name="timecode">パラメータが設定されるTimecode</param>
        /// <param name="row">Hour、Minute、Second、Frameをカラムに持つDataRow</param>
        protected void FillParamsOfTimecode(Timecode timecode, DataRow row)
        {
            // All four components are unboxed as Int32 with no DBNull or range check. The caller
            // must pass a row whose Hour, Minute, Second and Frame columns are all non-null Int32
            // values; one missing value throws before the remaining setters run.
            timecode.SetHour((int)row["Hour"]);
            timecode.SetMinute((int)row["Minute"]);
            timecode.SetSecond((int)row["Second"]);
            timecode.SetFrame((int)row["Frame"]);
        }

        /// <summary>
        ///    ISRC用パラメータを設定します。
        /// </summary>
        /// <param name="isrc">パラメータが設定されるDbIsrc</param>
        /// <param name="row">CountryCode、CopyrightHolder、RecordingYear、RecordingNumberを
        ///                    カラムに持つDataRow</param>
        protected void FillParamsOfDbIsrc(DbIsrc isrc, DataRow row)
        {
            // The four ISRC parts are all read through ConvertRowValueToString. The setters
            // SetRecodingYear and SetRecodingNumber receive the RecordingYear and RecordingNumber
            // columns.
            isrc.SetCountryCode(ConvertRowValueToString(row["CountryCode"]));
            isrc.SetCopyrightHolder(ConvertRowValueToString(row["CopyrightHolder"]));
            isrc.SetRecodingYear(ConvertRowValueToString(row["RecordingYear"]));
            isrc.SetRecodingNumber(ConvertRowValueToString(row["RecordingNumber"]));
        }

        /// <summary>
        ///   グラフィックスボーダー用パラメータを設定します。
        /// </summary>
        /// <param name="gb">パラメータが設定されるGraphicsBorder</param>
        /// <param name="row">LanguageCode、MuiFile、VideoWidth、VideoHeight、VideoFrameRate、
        ///                   VideoDrop、IsCreateAUMap、ImportFilePathをカラムに持つDataRow</param>
        protected void FillParamsOfGraphicsBase(GraphicsBase gb, DataRow row)
        {
            // 関連付け「GraphicsToIsrcs」(Graphics→Isrc)から親DataRowを取得します
            DataRow graphicRow = row.GetParentRow(m_dataSet.GraphicsToIsrcsRelation);

            // DataRowをDbIsrcにセットします。
            if (null != graphicRow)
            {
                // The row found through GraphicsToIsrcsRelation is the ISRC parent of the graphics
                // row passed in, and it is filled as a DbIsrc. When there is no parent the setter
                // is skipped, and the object keeps whatever ISRC it already had.
                DbIsrc isrc = new DbIsrc();
                FillParamsOfDbIsrc(isrc, graphicRow);
                gb.SetIsrc(isrc);
            }

            // The remaining fields come straight from the graphics row itself. VideoWidth and
            // VideoHeight must be stored as UInt16, VideoFrameRate as Byte, and VideoDrop and
            // IsCreateAUMap as Boolean.
            gb.SetLanguageCode(ConvertRowValueToString(row["LanguageCode"]));
            gb.SetMuiFile(ConvertRowValueToString(row["MuiFile"]));
            gb.SetVideoWidth((ushort)row["VideoWidth"]);
            gb.SetVideoHeight((ushort)row["VideoHeight"]);
            gb.SetVideoFrameRate((byte)row["VideoFrameRate"]);
            gb.SetVideoDrop((bool)row["VideoDrop"]);
            gb.SetIsCreateAUMap((bool)row["IsCreateAUMap"]);
            gb.SetImportFilePath(ConvertRowValueToString(row["ImportFilePath"]));
        }

        /// <summary>
        ///    DbMpeg2用パラメータを設定します。
        /// </summary>
        /// <param name="dbMpeg2">パラメータを設定するDbMpeg2</param>
        /// <param name="row">親行（Mpeg2ToVideos）</param>
        protected void FillParamsOfDbMpeg2(DbMpeg2 dbMpeg2, DataRow row)
        {
            // 親行(STAP_Mpeg2ToVideos)から上位行(STAP_Videos)、(STAP_FileResources)を取得
            DataRow mpeg2Row = row.GetParentRow(m_dataSet.Mpeg2ToVideosRelation);
            // This is a three-level walk. Row is the Mpeg2-specific row; its parent mpeg2Row holds
            // the video columns read by FillParamsOfVideo; the parent of that, videoRow, holds the
            // common object columns. If either GetParentRow returns null, the next call on it
            // throws a NullReferenceException.
            DataRow videoRow = mpeg2Row.GetParentRow(m_dataSet.VideosToDbObjectsRelation);
            // The file-resource rows are children of videoRow, the object-level row. GetChildRows
            // returns an empty array when none are linked, and fileRows[0] below would then throw
            // IndexOutOfRangeException.
            DataRow[] fileRows = videoRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbMpeg2, videoRow);
            
            // DataRow(STAP_FileResources)から共通パラメータ取得用メソッドを呼び出す
            // [0]は1行目を取得(「IsPrimary」が必ず1。)
            FillParamsOfDbAssetBase(dbMpeg2, fileRows[0]);
            
            // DataRow(STAP_Videos)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfVideo(dbMpeg2, mpeg2Row);
            
            // DataRow(STAP_Mpeg2)からパラメータ取得
            FillParamsOfDbMpeg2Core(dbMpeg2, row);
        }

        /// <summary>
        ///    DbMpeg4Avc用パラメータを設定します。
        /// </summary>
        /// <param name="dbMpeg4Avc">パラメータを設定するDbMpeg4Avc</param>
        /// <param name="row">親行（Mpeg4AvcToVideos）</param>
        protected void FillParamsOfDbMpeg4Avc(DbMpeg4Avc dbMpeg4Avc, DataRow row)
        {
            // 親行(STAP_Mpeg4AvcToVideos)から上位行(STAP_Videos)、(STAP_FileResources)を取得
            DataRow mpeg4AvcRow = row.GetParentRow(m_dataSet.Mpeg4AvcToVideosRelation);
            // Same walk as FillParamsOfDbMpeg2, using the Mpeg4Avc relation. Mpeg4AvcRow supplies
            // the video columns and its parent videoRow supplies the common object columns. The
            // original row feeds only FillParamsOfDbMpeg4AvcCore.
            DataRow videoRow = mpeg4AvcRow.GetParentRow(m_dataSet.VideosToDbObjectsRelation);
            // Only children of videoRow are searched. The first one is used as the primary file,
            // and an empty result makes fileRows[0] throw.
            DataRow[] fileRows = videoRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbMpeg4Avc, videoRow);
            
            // DataRow(STAP_FileResources)から共通パラメータ取得用メソッドを呼び出す
            // [0]は1行目を取得(「IsPrimary」が必ず1。)
            FillParamsOfDbAssetBase(dbMpeg4Avc, fileRows[0]);
            
            // DataRow(STAP_Videos)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfVideo(dbMpeg4Avc, mpeg4AvcRow);
            
            // DataRow(STAP_Mpeg4Avc)からパラメータ取得
            FillParamsOfDbMpeg4AvcCore(dbMpeg4Avc, row);
        }

        /// <summary>
        ///    DbVC1用パラメータを設定します。
        /// </summary>
        /// <param name="dbVC1">パラメータを設定するDbVC1</param>
        /// <param name="row">親行（VC1ToVideos）</param>
        protected void FillParamsOfDbVC1(DbVC1 dbVC1, DataRow row)
        {
            // 親行(STAP_VC1ToVideos)から上位行(STAP_Videos)、(STAP_FileResources)を取得
            DataRow vc1Row = row.GetParentRow(m_dataSet.VC1ToVideosRelation);
            // Same three-level walk for VC-1. FillParamsOfVideo and FillParamsOfDbVC1Core both
            // read a column named AspectRatio, but from different rows (vc1Row and row). The two
            // values therefore land in separate properties and do not need to agree.
            DataRow videoRow = vc1Row.GetParentRow(m_dataSet.VideosToDbObjectsRelation);
            // File resources hang off the object-level row, as they do for the other codecs.
            DataRow[] fileRows = videoRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbVC1, videoRow);
            
            // DataRow(STAP_FileResources)から共通パラメータ取得用メソッドを呼び出す
            // [0]は1行目を取得(「IsPrimary」が必ず1。)
            FillParamsOfDbAssetBase(dbVC1, fileRows[0]);
            
            // DataRow(STAP_Videos)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfVideo(dbVC1, vc1Row);
            
            // DataRow(STAP_VC1)からパラメータ取得
            FillParamsOfDbVC1Core(dbVC1, row);
        }

        /// <summary>
        ///   DbVideo用パラメータを設定します。
        /// </summary>
        /// <param name="dbVideo">パラメータが設定されるDbVideo</param>
        /// <param name="row">親行(STAP_Videos)</param>
        protected void FillParamsOfVideo(DbVideo dbVideo, DataRow row)
        {
            // Scalar columns are unboxed directly, so each must be non-null and of the exact cast
            // type. VideoFormat, AspectRatio and FrameRate must be Byte; HorizontalSize and
            // VerticalSize Int32; NumOfFrames Int64; BitRate UInt64.
            dbVideo.SetVideoFormat((byte)row["VideoFormat"]);
            dbVideo.SetHorizontalSize((int)row["HorizontalSize"]);
            dbVideo.SetVerticalSize((int)row["VerticalSize"]);

            // フレーム番号の開始時刻（DataStartTime）を取得
            DataRow startTimeRow = row.GetParentRow(m_dataSet.DataStartTimeToTimeCodesRelation);
            // The start timecode comes from its own relation to the timecode table. When the video
            // row has no such parent, the start time is left untouched rather than being set to
            // null.
            if (null != startTimeRow)
            {
                // A fresh Timecode is built for each lookup, so the start and end values never
                // share an instance created here.
                Timecode dataStartTime = new Timecode();
                FillParamsOfTimecode(dataStartTime, startTimeRow);
                dbVideo.SetDataStartTime(dataStartTime);
            }

            // フレーム番号の終了時刻（DataEndTime）を取得
            DataRow endTimeRow = row.GetParentRow(m_dataSet.DataEndTimeToTimeCodesRelation);
            // The end time is looked up independently of the start time, so a video may end up
            // with either, both or neither of the two set.
            if (null != endTimeRow)
            {
                Timecode dataEndTime = new Timecode();
                FillParamsOfTimecode(dataEndTime, endTimeRow);
                dbVideo.SetDataEndTime(dataEndTime);
            }

            // These columns are read after the timecode lookups, but they do not depend on them; a
            // missing timecode parent does not affect them.
            dbVideo.SetNumOfFrames((long)row["NumOfFrames"]);
            dbVideo.SetIsDropFrames((bool)row["IsDropFrames"]);
            dbVideo.SetAspectRatio((byte)row["AspectRatio"]);
            dbVideo.SetBitRate((ulong)row["BitRate"]);
            dbVideo.SetFrameRate((byte)row["FrameRate"]);
            // MuiFile goes through the string helper, unlike the unboxed numeric columns around
            // it.
            dbVideo.SetMuiFile(ConvertRowValueToString(row["MuiFile"]));

            // Isrc情報を取得
            DataRow isrcRow = row.GetParentRow(m_dataSet.VideosToIsrcsRelation);
            // The ISRC is optional, exactly as in FillParamsOfGraphicsBase, but here it is looked
            // up through VideosToIsrcsRelation.
            if (null != isrcRow)
            {
                DbIsrc isrc = new DbIsrc();
                FillParamsOfDbIsrc(isrc, isrcRow);
                dbVideo.SetIsrc(isrc);
            }

            // The closed-caption insert flag and the CC data file path are always set. This holds
            // even when no ClosedCaption parent row exists for the steps below.
            dbVideo.SetBClosedCaptionInsertFlg((bool)row["ClosedCaptionInsert"]);
            dbVideo.SetCcDataFilePath(ConvertRowValueToString(row["CCDataFilePath"]));

            DataRow closeCaptionRow = row.GetParentRow(m_dataSet.VideosToClosedCaptionsRelation);
            // A ClosedCaption object is built only when the video row has a parent under
            // VideosToClosedCaptionsRelation. Otherwise the property stays as it was.
            if (null != closeCaptionRow)
            {
                ClosedCaption closeCaption = new ClosedCaption();
                FillParamsOfClosedCaption(closeCaption, closeCaptionRow);
                dbVideo.SetClosedCaption(closeCaption);
            }
            // VideoType is unboxed as Int32, unlike the Byte-typed format fields above, so its
            // column must be stored as Int32.
            dbVideo.SetVideoType((Int32)row["VideoType"]);
            dbVideo.SetIsCreateAUMap((bool)row["IsCreateAUMap"]);

            // EsFilePathList is an object-typed column expected to hold an ArrayList. When the
            // column is null or DBNull the setter is skipped. When it holds any other type, the
            // cast throws InvalidCastException.
            if ((null != row["EsFilePathList"]) && (System.DBNull.Value != row["EsFilePathList"]))
            {
                dbVideo.SetEsFilePathList((ArrayList)row["EsFilePathList"]);
            }
            // MultiEsFlag is read whether or not an elementary-stream list was present.
            dbVideo.SetMultiEsFlag((bool)row["MultiEsFlag"]);
        }

        /// <summary>
        ///     DbMpeg2用モジュール固有のパラメータを設定します。
        /// </summary>
        /// <param name="dbMpeg2">パラメータが設定されるDbMpeg2</param>
        /// <param name="row">ProfileAndLevel、ProgressiveSequence、VbvBufferSize、LocalHeaderをカラムに持つDataRow</param>
        protected void FillParamsOfDbMpeg2Core(DbMpeg2 dbMpeg2, DataRow row)
        {
            // Four MPEG-2 sequence values come from the codec-specific row: ProfileAndLevel as
            // Byte, VbvBufferSize as Int32, and ProgressiveSequence and LocalHeader as Boolean.
            dbMpeg2.SetProfileAndLevel((byte)row["ProfileAndLevel"]);
            dbMpeg2.SetBProgressiveSequence((bool)row["ProgressiveSequence"]);
            dbMpeg2.SetVbvBufferSize((int)row["VbvBufferSize"]);
            dbMpeg2.SetLocalHeader((bool)row["LocalHeader"]);
        }

        /// <summary>
        ///     DbMpeg4AVC用モジュール固有のパラメータを設定します。
        /// </summary>
        /// <param name="dbMpeg4Avc">パラメータが設定されるDbMpeg4AVC</param>
        /// <param name="row">ProfileIdc、LevelIdc、FrameMbsOnly、LongGOP等をカラムに持つDataRow</param>
        protected void FillParamsOfDbMpeg4AvcCore(DbMpeg4Avc dbMpeg4Avc, DataRow row)
        {
            // The AVC row mixes Byte, Boolean, UInt16 and UInt64 columns. Each cast must match the
            // stored type exactly; for example, Pic_width_in_mbs_minus1 must be UInt16 and
            // Cpb_size must be UInt64.
            dbMpeg4Avc.SetProfileIdc((byte)row["ProfileIdc"]);
            dbMpeg4Avc.SetLevelIdc((byte)row["LevelIdc"]);
            dbMpeg4Avc.SetFrameMbsOnlyFlag((bool)row["FrameMbsOnly"]);
            dbMpeg4Avc.SetLongGOP((bool)row["LongGOP"]);
            dbMpeg4Avc.SetIsContain3_2PullDown((bool)row["IsContain3_2PullDown"]);
            dbMpeg4Avc.SetPic_width_in_mbs_minus1((UInt16)row["Pic_width_in_mbs_minus1"]);
            dbMpeg4Avc.SetPic_height_in_map_units_minus1((UInt16)row["Pic_height_in_map_units_minus1"]);
            dbMpeg4Avc.SetAspect_ratio_idc((UInt16)row["Aspect_ratio_idc"]);
            dbMpeg4Avc.SetEntropy_coding_mode_flag((bool)row["Entropy_coding_mode_flag"]);
            dbMpeg4Avc.SetBit_rate_scale((byte)row["Bit_rate_scale"]);
            dbMpeg4Avc.SetCpb_size_scale((byte)row["Cpb_size_scale"]);
            dbMpeg4Avc.SetCpb_size((UInt64)row["Cpb_size"]);

            // VideoDescriptor情報を取得
            DataRow avcVideoDescriptorRow;
            // The video descriptor is an optional parent of the AVC row. A missing parent leaves
            // the descriptor property untouched.
            avcVideoDescriptorRow = row.GetParentRow(m_dataSet.Mpeg4AvcToAvcVideoDescriptorRelation);
            if (null != avcVideoDescriptorRow)
            {
                // The descriptor's own ProfileIdc and LevelIdc come from the descriptor row. They
                // can differ from the same-named values set on dbMpeg4Avc just above.
                AvcVideoDescriptor avcVideoDescriptor = new AvcVideoDescriptor();
                FillParamsOfAvcVideoDescriptor(avcVideoDescriptor, avcVideoDescriptorRow);
                dbMpeg4Avc.SetAvcVideoDescriptor(avcVideoDescriptor);
            }

            // TimingAndHrdDescriptor情報を取得
            DataRow timingAndHrdDescriptorRow;
            // The timing and HRD descriptor is looked up independently of the video descriptor, so
            // either can exist without the other.
            timingAndHrdDescriptorRow = row.GetParentRow(m_dataSet.Mpeg4AvcToAvcTimingAndHrdDescriptorRelation);
            if (null != timingAndHrdDescriptorRow)
            {
                AvcTimingAndHrdDescriptor avcTimingAndHrdDescriptor = new AvcTimingAndHrdDescriptor();
                FillParamsOfAvcTimingAndHrdDescriptor(avcTimingAndHrdDescriptor, timingAndHrdDescriptorRow);
                dbMpeg4Avc.SetAvcTimingAndHrdDescriptor(avcTimingAndHrdDescriptor);
            }

        }

        /// <summary>
        ///    ClosedCaption用パラメータを設定します。
        /// </summary>
        /// <param name="closedCaption">パラメータが設定されるClosedCaption</param>
        /// <param name="row">
        ///     Language、CCType、Line21Field、CaptionServiceNumber、EasyReader、WideAspectRatio
        ///     をカラムに持つDataRow</param>
        protected void FillParamsOfClosedCaption(ClosedCaption closedCaption, DataRow row)
        {
            // Language is the only string column here. The rest are unboxed: CaptionServiceNumber
            // as Byte and the four flags as Boolean.
            closedCaption.SetLanguage(ConvertRowValueToString(row["Language"]));
            closedCaption.SetCcType((bool)row["CCType"]);
            closedCaption.SetLine21Field((bool)row["Line21Field"]);
            closedCaption.SetCaptionServiceNumber((byte)row["CaptionServiceNumber"]);
            closedCaption.SetEasyReader((bool)row["EasyReader"]);
            closedCaption.SetWideAspectRatio((bool)row["WideAspectRatio"]);
        }

        /// <summary>
        ///     AvcVideoDescriptor用パラメータを設定します。
        /// </summary>
        /// <param name="videoDesc">パラメータが設定されるAvcVideoDescriptor</param>
        /// <param name="row">
        ///     ProfileIdc、LevelIdc、各ConstraintSetフラグ、AvcCompatibleFlags、
        ///     AvcStillPresent、Avc24HourPictureFlag
        ///     をカラムに持つDataRow</param>
        protected void FillParamsOfAvcVideoDescriptor(AvcVideoDescriptor videoDesc, DataRow row)
        {
            // These ProfileIdc and LevelIdc columns belong to the descriptor row. They are not the
            // ones FillParamsOfDbMpeg4AvcCore reads from the AVC row.
            videoDesc.SetProfileIdc((byte)row["ProfileIdc"]);
            videoDesc.SetLevelIdc((byte)row["LevelIdc"]);
            // The column keys are spelled ConstrainSet0Flag, ConstrainSet1Flag and
            // ConstrainSet2Flag, while the setters use ConstraintSet. The key strings must match
            // the DataSet schema as written.
            videoDesc.SetConstraintSet0Flag((bool)row["ConstrainSet0Flag"]);
            videoDesc.SetConstraintSet1Flag((bool)row["ConstrainSet1Flag"]);
            videoDesc.SetConstraintSet2Flag((bool)row["ConstrainSet2Flag"]);
            videoDesc.SetAvcCompatibleFlags((byte)row["AvcCompatibleFlags"]);
            videoDesc.SetAvcStillPresent((bool)row["AvcStillPresent"]);
            videoDesc.SetAvc24HourPictureFlag((bool)row["Avc24HourPictureFlag"]);
        }

        /// <summary>
        ///     AvcTimingAndHrdDescriptor用パラメータを設定します。
        /// </summary>
        /// <param name="timeAndHrdDesc">パラメータが設定されるAvcTimingAndHrdDescriptor</param>
        /// <param name="row">
        ///     HrdManagementValidFlag、N、K、NumUnitsInTick等
        ///     をカラムに持つDataRow</param>
        protected void FillParamsOfAvcTimingAndHrdDescriptor(AvcTimingAndHrdDescriptor timeAndHrdDesc, DataRow row)
        {
            // Some column keys differ from the setter names, such as PictureAndTimingPreset and
            // PictureToDisplayConventionFlag. The keys, not the setter names, must match the
            // schema.
            timeAndHrdDesc.SetHrdManagementValidFlag((bool)row["HrdManagementValidFlag"]);
            timeAndHrdDesc.SetPictureAndTimingInfoPreset((bool)row["PictureAndTimingPreset"]);
            timeAndHrdDesc.Set90kHzFlag((bool)row["90kHzFlag"]);
            // N, K and NumUnitsInTick must be stored as UInt64. The flags in this method must be
            // stored as Boolean.
            timeAndHrdDesc.SetN((UInt64)row["N"]);
            timeAndHrdDesc.SetK((UInt64)row["K"]);
            timeAndHrdDesc.SetNumUnitsInTick((UInt64)row["NumUnitsInTick"]);
            timeAndHrdDesc.SetFixedFrameRateFlag((bool)row["FixedFrameRateFlag"]);
            timeAndHrdDesc.SetTemporalPocFlag((bool)row["TemporalPocFlag"]);
            timeAndHrdDesc.SetPictureToDisplayConversionFlag((bool)row["PictureToDisplayConventionFlag"]);
        }

        /// <summary>
        ///    DbVC1用モジュール固有のパラメータを設定します。
        /// </summary>
        /// <param name="dbVC1">パラメータが設定されるDbVC1</param>
        /// <param name="row">Profile、Level、LongEPS、AspectRatio、MaxCodecHeight等をカラムに持つDataRow</param>
        protected void FillParamsOfDbVC1Core(DbVC1 dbVC1, DataRow row)
        {
            // Profile, Level, FrameRateNR and FrameRateDR are Byte, and MaxCodecHeight and
            // MaxCodecWidth are UInt16. AspectRatio here feeds SetAspectRatioVC1, not the generic
            // video aspect ratio.
            dbVC1.SetProfile((byte)row["Profile"]);
            dbVC1.SetLevel((byte)row["Level"]);
            dbVC1.SetLongEPS((bool)row["LongEPS"]);
            dbVC1.SetAspectRatioVC1((byte)row["AspectRatio"]);
            dbVC1.SetMaxCodecHeight((UInt16)row["MaxCodecHeight"]);
            dbVC1.SetMaxCodecWidth((UInt16)row["MaxCodecWidth"]);
            dbVC1.SetFrameRateNR((byte)row["FrameRateNR"]);
            dbVC1.SetFrameRateDR((byte)row["FrameRateDR"]);
            dbVC1.SetInterlace((bool)row["Interlace"]);
            // BufferSize must be stored as UInt64.
            dbVC1.SetBufferSize((UInt64)row["BufferSize"]);
        }

        /// <summary>
        ///     DbAudioWave用パラメータを設定します。
        /// </summary>
        /// <param name="dbAudioWave">パラメータを設定するDbAudioWave</param>
        /// <param name="row">親行</param>
        protected void FillParamsOfDbAudioWave(DbAudioWave dbAudioWave, DataRow row)
        {
            // 親行(STAP_AudioWaves)から、上位行(STAP_Audios)、(STAP_FileResources)を取得
            DataRow audioWaveRow = row.GetParentRow(m_dataSet.AudioWavesToAudiosRelation);
            // Same three-level walk as the video fillers. AudioWaveRow supplies the audio columns,
            // its parent audioRow the common object columns, and row only the wave-specific ones.
            DataRow audioRow = audioWaveRow.GetParentRow(m_dataSet.AudiosToDbObjectsRelation);
            // The file-resource lookup starts from the object-level row. With no linked file the
            // fileRows[0] access throws.
            DataRow[] fileRows = audioRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbAudioWave, audioRow);
            
            // DataRow(STAP_FileResources)から共通パラメータ取得用メソッドを呼び出す
            // [0]は1行目を取得(「IsPrimary」が必ず1。)
            FillParamsOfDbAssetBase(dbAudioWave, fileRows[0]);

            // DataRow(STAP_Audios)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfAudio(dbAudioWave, audioWaveRow);

            // DataRow(STAP_AudioWaves)からパラメータ取得
            FillParamsOfDbAudioWaveCore(dbAudioWave, row);
        }

        /// <summary>
        ///     DbAudioAc3用パラメータを設定します。
        /// </summary>
        /// <param name="dbAudioAc3">パラメータを設定するDbAudioAc3</param>
        /// <param name="row">親行</param>
        protected void FillParamsOfDbAudioAc3(DbAudioAc3 dbAudioAc3, DataRow row)
        {
            // 親行(STAP_DbAudioAc3)から上位行(STAP_Audios)、(STAP_FileResources)を取得
            DataRow ac3Row = row.GetParentRow(m_dataSet.AudioAc3ToAudiosRelation);
            // The AC-3 walk is also the first step for DD Lossless and DD Plus. Those pass the
            // same row and then read their own extra columns from it.
            DataRow audioRow = ac3Row.GetParentRow(m_dataSet.AudiosToDbObjectsRelation);
            // The first child under the file-resource relation is used, so this audio must have at
            // least one linked file row.
            DataRow[] fileRows = audioRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbAudioAc3, audioRow);
            
            // DataRow(STAP_FileResources)から共通パラメータ取得用メソッドを呼び出す
            // [0]は1行目を取得(「IsPrimary」が必ず1。)
            FillParamsOfDbAssetBase(dbAudioAc3, fileRows[0]);

            // DataRow(STAP_Audios)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfAudio(dbAudioAc3, ac3Row);

            // DataRow(STAP_AudioAc3)からパラメータ取得
            FillParamsOfDbAudioAc3Core(dbAudioAc3, row);
        }

        /// <summary>
        ///     DbAudioDDLossless用パラメータを設定します。
        /// </summary>
        /// <param name="dbAudioDDLossless">パラメータを設定するDbAudioDDLossless</param>
        /// <param name="row">親行</param>
        protected void FillParamsOfDbAudioDDLossless(DbAudioDDLossless dbAudioDDLossless, DataRow row)
        {
            // The AC-3 filler runs first with the same row. This row must therefore have a parent
            // under AudioAc3ToAudiosRelation and hold every AC-3 core column as well as the
            // lossless-specific columns read next.
            FillParamsOfDbAudioAc3(dbAudioDDLossless, row);

            // DataRow(STAP_AudioDDLossless)からパラメータ取得
            FillParamsOfDbAudioDDLosslessCore(dbAudioDDLossless, row);
        }

        /// <summary>
        ///     DbAudioDDPlus用パラメータを設定します。
        /// </summary>
        /// <param name="dbAudioDDPlus">パラメータを設定するDbAudioDDPlus</param>
        /// <param name="row">親行</param>
        protected void FillParamsOfDbAudioDDPlus(DbAudioDDPlus dbAudioDDPlus, DataRow row)
        {
            // As with DD Lossless, the same row must carry both the AC-3 core columns and the DD
            // Plus columns.
            FillParamsOfDbAudioAc3(dbAudioDDPlus, row);

            // DataRow(STAP_AudioDDPlus)からパラメータ取得
            FillParamsOfDbAudioDDPlusCore(dbAudioDDPlus, row);
        }

        /// <summary>
        ///     DbAudioDtsHD用パラメータを設定します。
        /// </summary>
        /// <param name="dbAudioDtsHD">パラメータを設定するDbAudioDtsHD</param>
        /// <param name="row">親行</param>
        protected void FillParamsOfDbAudioDtsHD(DbAudioDtsHD dbAudioDtsHD, DataRow row)
        {
            // Unlike the Dolby variants, DTS-HD keeps its base DTS columns in a parent row.
            // DtsRow, found through AudioDtsHDToDtsRelation, is the starting point for the normal
            // DTS walk, while row itself supplies only the extension columns.
            DataRow dtsRow = row.GetParentRow(m_dataSet.AudioDtsHDToDtsRelation);

            // FillParamsOfDbAudioDts walks upward from dtsRow through AudioDtsToAudiosRelation.
            // Passing the DTS-HD row here would use a row outside that relation's child table.
            FillParamsOfDbAudioDts(dbAudioDtsHD, dtsRow);

            // DataRow(STAP_AudioDtsHD)からパラメータ取得
            FillParamsOfDbAudioDtsHDCore(dbAudioDtsHD, row);
        }

        /// <summary>
        ///     DbAudioDts用パラメータを設定します。
        /// </summary>
        /// <param name="dbAudioDts">パラメータを設定するDbAudioDts</param>
        /// <param name="row">親行</param>
        protected void FillParamsOfDbAudioDts(DbAudioDts dbAudioDts, DataRow row)
        {
            // 親行(STAP_AudioDts)から上位行(STAP_Audios)、(STAP_FileResources)を取得
            DataRow dtsRow = row.GetParentRow(m_dataSet.AudioDtsToAudiosRelation);
            // The audio-level row is the parent of dtsRow. Its parent in turn is the object-level
            // row, whose children are the file resources.
            DataRow audioRow = dtsRow.GetParentRow(m_dataSet.AudiosToDbObjectsRelation);
            // An empty child array makes the fileRows[0] access below throw.
            DataRow[] fileRows = audioRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbAudioDts, audioRow);
            
            // DataRow(STAP_FileResources)から共通パラメータ取得用メソッドを呼び出す
            // [0]は1行目を取得(「IsPrimary」が必ず1。)
            FillParamsOfDbAssetBase(dbAudioDts, fileRows[0]);

            // DataRow(STAP_Audios)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfAudio(dbAudioDts, dtsRow);

            // DataRow(STAP_AudioDts)からパラメータ取得
            FillParamsOfDbAudioDtsCore(dbAudioDts, row);
        }

        /// <summary>
        ///     DbAudio用パラメータを設定します。
        /// </summary>
        /// <param name="dbAudio">パラメータを設定するDbAudio</param>
        /// <param name="row">親行</param>
        protected void FillParamsOfAudio(DbAudio dbAudio, DataRow row)
        {
            // LanguageCode is the only string column among the audio fields. All the others are
            // unboxed with no DBNull check.
            dbAudio.SetLanguageCode(ConvertRowValueToString(row["LanguageCode"]));
            dbAudio.SetBitRate((ulong)row["BitRate"]);
            dbAudio.SetFrameRate((byte)row["FrameRate"]);
            // Audio stores DataStartTime as a UInt64 column, whereas video builds a Timecode from
            // a parent row. BitRate, SamplingFrequency and Duration are UInt64 as well.
            dbAudio.SetDataStartTime((ulong)row["DataStartTime"]);
            dbAudio.SetSamplingFrequency((ulong)row["SamplingFrequency"]);

            // Isrc情報を取得
            DataRow isrcRow = row.GetParentRow(m_dataSet.AudiosToIsrcsRelation);

            // DataRowをDbIsrcにセットします。
            if (null != isrcRow)
            {
                // The ISRC is optional and is built only when the audio row has a parent under
                // AudiosToIsrcsRelation.
                DbIsrc isrc = new DbIsrc();
                FillParamsOfDbIsrc(isrc, isrcRow);
                dbAudio.SetIsrc(isrc);
            }

            // NumOfChannel is Byte and IsCreateAUMap is Boolean. EsFilePath is a single string,
            // unlike the ArrayList used for video.
            dbAudio.SetNumOfChannel((byte)row["NumOfChannel"]);
            dbAudio.SetDuration((ulong)row["Duration"]);
            dbAudio.SetIsCreateAUMap((bool)row["IsCreateAUMap"]);
            dbAudio.SetEsFilePath(ConvertRowValueToString(row["EsFilePath"]));
        }

        /// <summary>
        ///     DbAudioWave用モジュール固有のパラメータを設定します。
        /// </summary>
        /// <param name="dbAudioWave">パラメータが設定されるDbAudioWave</param>
        /// <param name="row">BitsPerSample、ChannelAssignmentをカラムに持つDataRow</param>
        protected void FillParamsOfDbAudioWaveCore(DbAudioWave dbAudioWave, DataRow row)
        {
            // BitsPerSample must be stored as UInt16 and ChannelAssignment as Byte.
            dbAudioWave.SetBitsPerSample((ushort)row["BitsPerSample"]);
            dbAudioWave.SetChannelAssignment((byte)row["ChannelAssignment"]);
        }

        /// <summary>
        ///     DbAudioAc3モジュール固有のパラメータを設定します。
        /// </summary>
        /// <param name="dbAudioAc3">パラメータが設定されるDbAudioAc3</param>
        /// <param name="row">
        ///     SampleRateCode、Bsid、BitRateCode、Dsurmod、Bsmod、FullSvc、Langcod、
        ///     Langcod2、Mainid、Asvcflags、TextCode、Text、Acmod、Lfeon、Numchannels、FrameSizeCodeをカラムに持つDataRow</param>
        protected void FillParamsOfDbAudioAc3Core(DbAudioAc3 dbAudioAc3, DataRow row)
        {
            // All sixteen AC-3 values are read from the codec row without DBNull checks. Fourteen
            // are Byte, TextCode is Boolean, and Text goes through the string helper.
            dbAudioAc3.SetSampleRateCode((byte)row["SampleRateCode"]);
            dbAudioAc3.SetBsid((byte)row["Bsid"]);
            dbAudioAc3.SetBitRateCode((byte)row["BitRateCode"]);
            dbAudioAc3.SetDsurmod((byte)row["Dsurmod"]);
            dbAudioAc3.SetBsmod((byte)row["Bsmod"]);
            dbAudioAc3.SetFullSvc((byte)row["FullSvc"]);
            dbAudioAc3.SetLangcod((byte)row["Langcod"]);
            dbAudioAc3.SetLangcod2((byte)row["Langcod2"]);
            dbAudioAc3.SetMainid((byte)row["Mainid"]);
            dbAudioAc3.SetAsvcflags((byte)row["Asvcflags"]);
            dbAudioAc3.SetTextCode((bool)row["TextCode"]);
            dbAudioAc3.SetText(ConvertRowValueToString(row["Text"]));
            dbAudioAc3.SetAcmod((byte)row["Acmod"]);
            dbAudioAc3.SetLfeon((byte)row["Lfeon"]);
            dbAudioAc3.SetNumchannels((byte)row["Numchannels"]);
            dbAudioAc3.SetFrameSizeCode((byte)row["FrameSizeCode"]);
        }

        /// <summary>
        ///     DbAudioDDLosslessモジュール固有のパラメータを設定します。
        /// </summary>
        /// <param name="dbAudioDDLossless">パラメータが設定されるDbAudioDDLossless</param>
        /// <param name="row">
        ///     SubMLPFilePaths、SubSamplingFrequencyCode、SubNumberOfSubstreams、
        ///     SubChannelAssignmentCodeをカラムに持つDataRow</param>
        protected void FillParamsOfDbAudioDDLosslessCore(DbAudioDDLossless dbAudioDDLossless, DataRow row)
        {
            // SubMLPFilePaths is an optional ArrayList column. When it is null or DBNull the
            // setter is skipped, and any other stored type makes the cast throw.
            if ((null != row["SubMLPFilePaths"]) && (System.DBNull.Value != row["SubMLPFilePaths"]))
            {
                dbAudioDDLossless.SetSubMLPFilePaths((ArrayList)row["SubMLPFilePaths"]);
            }
            // SubSamplingFrequencyCode and SubNumberOfSubstreams are Byte. The latter feeds
            // SetSubNumberOfSubStream.
            dbAudioDDLossless.SetSubSamplingFrequencyCode((byte)row["SubSamplingFrequencyCode"]);
            dbAudioDDLossless.SetSubNumberOfSubStream((byte)row["SubNumberOfSubstreams"]);
            // SubChannelAssignmentCode must be stored as UInt32.
            dbAudioDDLossless.SetSubChannelAssignmentCode((uint)row["SubChannelAssignmentCode"]);
        }

        /// <summary>
        ///     DbAudioDDPlusモジュール固有のパラメータを設定します。
        /// </summary>
        /// <param name="dbAudioDDPlus">パラメータが設定されるDbAudioDDPlus</param>
        /// <param name="row">SubFrameSize、SubAcmod、SubChannelMapをカラムに持つDataRow</param>
        protected void FillParamsOfDbAudioDDPlusCore(DbAudioDDPlus dbAudioDDPlus, DataRow row)
        {
            // SubFrameSize and SubChannelMap are UInt16, and SubAcmod is Byte.
            dbAudioDDPlus.SetSubFrameSize((ushort)row["SubFrameSize"]);
            dbAudioDDPlus.SetSubAcmod((byte)row["SubAcmod"]);
            dbAudioDDPlus.SetSubChannelMap((ushort)row["SubChannelMap"]);
        }

        /// <summary>
        ///     DbAudioDtsHDモジュール固有のパラメータを設定します。
        /// </summary>
        /// <param name="dbAudioDtsHD">パラメータが設定されるDbAudioDtsHD</param>
        /// <param name="row">
        ///     ExSamplingFrequency、ExNumberOfChannels、ExChannelArrangement、
        ///     ExtensionAssignment1、ExtensionAssignment2をカラムに持つDataRow</param>
        protected void FillParamsOfDbAudioDtsHDCore(DbAudioDtsHD dbAudioDtsHD, DataRow row)
        {
            // ExSamplingFrequency is UInt64. ExNumberOfChannels must be stored as Single, because
            // a Double column would make the (float) unbox throw.
            dbAudioDtsHD.SetExSamplingFrequency((ulong)row["ExSamplingFrequency"]);
            dbAudioDtsHD.SetExNumberOfChannels((float)row["ExNumberOfChannels"]);
            dbAudioDtsHD.SetExChannelArrangement((ushort)row["ExChannelArrangement"]);
            // Both extension assignments must be stored as Int32.
            dbAudioDtsHD.SetExtensionAssignment1((int)row["ExtensionAssignment1"]);
            dbAudioDtsHD.SetExtensionAssignment2((int)row["ExtensionAssignment2"]);
        }

        /// <summary>
        ///     DbAudioDtsモジュール固有のパラメータを設定します。
        /// </summary>
        /// <param name="dbAudioDts">パラメータが設定されるDbAudioDts</param>
        /// <param name="row">
        ///     NumberOfPCMSampleBlocks、ChannelArrangement、LowFrequencyEffectsFlag、
        ///     IsUsedCoreEXTAudio、CoreEXTAudioType、CoreEXTChannelArrangement、
        ///     CoreEXTSamplingFrequencyをカラムに持つDataRow</param>
        protected void FillParamsOfDbAudioDtsCore(DbAudioDts dbAudioDts, DataRow row)
        {
            // Convert.ToUInt16 accepts any numeric type in the range 0 to 65535 and throws
            // OverflowException outside it. The result is then cast to Int16. Unless the build
            // enables overflow checking, values above 32767 wrap; for example, 40000 becomes 40000
            // − 65536 = −25536.
            dbAudioDts.SetNumberOfPCMSampleBlocks((Int16)Convert.ToUInt16(row["NumberOfPCMSampleBlocks"]));
            dbAudioDts.SetChannelArrangement((Int16)Convert.ToUInt16(row["ChannelArrangement"]));
            dbAudioDts.SetLowFrequencyEffectsFlag((Int16)Convert.ToUInt16(row["LowFrequencyEffectsFlag"]));
            // The core-extension values use direct unboxing, unlike the three Convert-based fields
            // above. CoreEXTAudioType must be UInt16, CoreEXTChannelArrangement UInt32 and
            // CoreEXTSamplingFrequency UInt64.
            dbAudioDts.SetIsUsedCoreEXTAudio((bool)row["IsUsedCoreEXTAudio"]);
            dbAudioDts.SetCoreEXTAudioType((UInt16)row["CoreEXTAudioType"]);
            dbAudioDts.SetCoreEXTChannelArrangement((UInt32)row["CoreEXTChannelArrangement"]);
            dbAudioDts.SetCoreEXTSamplingFrequency((UInt64)row["CoreEXTSamplingFrequency"]);
        }

        /// <summary>
        ///    DbInteractiveGraphics用パラメータを設定します。
        /// </summary>
        /// <param name="dbIG">パラメータを設定するDbInteractiveGraphics</param>
        /// <param name="row">親行（IGsToGraphics）</param>
        protected void FillParamsOfDbInteractiveGraphics(DbInteractiveGraphics dbIG, DataRow row)
        {
            // 親行(STAP_IGsToGraphics)から上位行(STAP_Graphics)、(STAP_FileResources)を取得
            DataRow igRow = row.GetParentRow(m_dataSet.IGsToGraphicsRelation);
            // Same three-level walk for interactive graphics. IgRow is the graphics-level row
            // passed to FillParamsOfGraphicsBase, and its parent graphicsRow holds the common
            // object columns.
            DataRow graphicsRow = igRow.GetParentRow(m_dataSet.GraphicsToDbObjectsRelation);
            // File resources are children of the object-level row, and the first one is used.
            DataRow[] fileRows = graphicsRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbIG, graphicsRow);
            
            // DataRow(STAP_FileResources)から共通パラメータ取得用メソッドを呼び出す
            // [0]は1行目を取得(「IsPrimary」が必ず1。)
            FillParamsOfDbAssetBase(dbIG, fileRows[0]);
            
            // DataRow(STAP_Graphics)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfGraphicsBase(dbIG, igRow);

            // DataRow(STAP_InteractiveGraphics)からパラメータ取得
            FillParamsOfDbInteractiveGraphicsCore(dbIG, row);
        }

        /// <summary>
        ///    DbIgEpoch用パラメータを設定します。
        /// </summary>
        /// <param name="dbIGEpoch">パラメータを設定するDbIgEpoch</param>
        /// <param name="row">親行（STAP_IGEpochsToDbObject）</param>
        protected void FillParamsOfDbIgEpoch(DbIgEpoch dbIGEpoch, DataRow row)
        {
            // 親行(STAP_IGEpochsToDbObject)から上位行(STAP_DBObjects)を取得
            DataRow dbobjRow = row.GetParentRow(m_dataSet.IGEpochsToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbIGEpoch, dbobjRow);

            // DataRow(STAP_IGEpochs)からパラメータ取得
            FillParamsOfDbIgEpochCore(dbIGEpoch, row);
        }

        /// <summary>
        ///    DbIgDisplaySet用パラメータを設定します。
        /// </summary>
        /// <param name="dbIGDisplaySet">パラメータを設定するDbIgDisplaySet</param>
        /// <param name="row">親行（STAP_IGDisplaySetsToDbObject）</param>
        protected void FillParamsOfDbIgDisplaySet(DbIgDisplaySet dbIGDisplaySet, DataRow row)
        {
            // 親行(STAP_IGDisplaySetsToDbObject)から上位行(STAP_DBObjects)を取得
            DataRow dbobjRow = row.GetParentRow(m_dataSet.IGDisplaySetsToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbIGDisplaySet, dbobjRow);

            // DataRow(STAP_IGDisplaySets)からパラメータ取得
            FillParamsOfDbIgDisplaySetCore(dbIGDisplaySet, row);
        }

        /// <summary>
        ///    DbIgPage用パラメータを設定します。
        /// </summary>
        /// <param name="dbIGPage">パラメータを設定するDbIgPage</param>
        /// <param name="row">親行（STAP_IGPagesToDbObject）</param>
        protected void FillParamsOfIGPage(DbIgPage dbIGPage, DataRow row)
        {
            // 親行(STAP_IGPagesToDbObject)から上位行(STAP_DBObjects)を取得
            DataRow dbobjRow = row.GetParentRow(m_dataSet.IGPagesToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbIGPage, dbobjRow);

            // DataRow(STAP_IGPages)からパラメータ取得
            FillParamsOfIGPageCore(dbIGPage, row);
        }

        /// <summary>
        ///    DbWindow用パラメータを設定します。
        /// </summary>
        /// <param name="dbWindow">パラメータを設定するDbWindow</param>
        /// <param name="row">親行（STAP_IGPGWindowsToDbObject）</param>
        protected void FillParamsOfDbWindow(DbWindow dbWindow, DataRow row)
        {
            // 親行(STAP_IGPGWindowsToDbObject)から上位行(STAP_DBObjects)を取得
            DataRow dbobjRow = row.GetParentRow(m_dataSet.IGPGWindowsToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbWindow, dbobjRow);

            // DataRow(STAP_IGPGWindows)からパラメータ取得
            FillParamsOfDbWindowCore(dbWindow, row);
        }

        /// <summary>
        ///    DbEffectSequence用パラメータを設定します。
        /// </summary>
        /// <param name="effectSequence">パラメータを設定するDbEffectSequence</param>
        /// <param name="row">親行（STAP_IGEffectSequencesToDbObject）</param>
        protected void FillParamsOfDbEffectSequence(DbEffectSequence effectSequence, DataRow row)
        {
            // 親行(STAP_IGEffectSequencesToDbObject)から上位行(STAP_DBObjects)を取得
            DataRow dbobjRow = row.GetParentRow(m_dataSet.IGEffectSequencesToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(effectSequence, dbobjRow);

            // DataRow(STAP_IGEffectSequences)からパラメータ取得
            FillParamsOfDbEffectSequenceCore(effectSequence, row);
        }

        /// <summary>
        ///    DbEffect用パラメータを設定します。
        /// </summary>
        /// <param name="dbEffect">パラメータを設定するDbEffect</param>
        /// <param name="row">親行（STAP_IGEffectsToDbObject）</param>
        protected void FillParamsOfDbEffect(DbEffect dbEffect, DataRow row)
        {
            // 親行(STAP_IGEffectsToDbObject)から上位行(STAP_DBObjects)を取得
            DataRow dbobjRow = row.GetParentRow(m_dataSet.IGEffectsToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbEffect, dbobjRow);

            // DataRow(STAP_IGEffects)からパラメータ取得
            FillParamsOfDbEffectCore(dbEffect, row);
        }

        /// <summary>
        ///    DbComposition用パラメータを設定します。
        /// </summary>
        /// <param name="dbComposition">パラメータを設定するDbComposition</param>
        /// <param name="row">親行（STAP_CompositionsToDbObject）</param>
        protected void FillParamsOfDbComposition(DbComposition dbComposition, DataRow row)
        {
            // 親行(STAP_CompositionsToDbObject)から上位行(STAP_DBObjects)を取得
            DataRow dbobjRow = row.GetParentRow(m_dataSet.CompositionsToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbComposition, dbobjRow);

            // DataRow(STAP_Compositions)からパラメータ取得
            FillParamsOfDbCompositionCore(dbComposition, row);
        }

        /// <summary>
        ///    DbIgPgPalette用パラメータを設定します。
        /// </summary>
        /// <param name="dbIgPgPalette">パラメータを設定するDbIgPgPalette</param>
        /// <param name="row">親行（STAP_IGPGPalettesToDbObject）</param>
        /// <param name="withContents">パレットの内容も設定するかどうか</param>
        protected void FillParamsOfIGPGPalette(DbIgPgPalette dbIgPgPalette, DataRow row, bool withContents)
        {
            // 親行(STAP_IGPGPalettesToDbObject)から上位行(STAP_DBObjects)を取得
            DataRow dbobjRow = row.GetParentRow(m_dataSet.IGPGPalettesToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbIgPgPalette, dbobjRow);

            // DataRow(STAP_IGPGPalettes)からパラメータ取得
            FillParamsOfIGPGPaletteCore(dbIgPgPalette, row, withContents);
        }

        /// <summary>
        ///    DbBog用パラメータを設定します。
        /// </summary>
        /// <param name="dbBog">パラメータを設定するDbBog</param>
        /// <param name="row">親行（STAP_IGBogsToDbObject）</param>
        protected void FillParamsOfDbBog(DbBog dbBog, DataRow row)
        {
            // 親行(STAP_IGBogsToDbObject)から上位行(STAP_DBObjects)を取得
            DataRow dbobjRow = row.GetParentRow(m_dataSet.IGBogsToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbBog, dbobjRow);

            // DataRow(STAP_IGBogs)からパラメータ取得
            FillParamsOfDbBogCore(dbBog, row);
        }

        /// <summary>
        ///    DbButton用パラメータを設定します。
        /// </summary>
        /// <param name="dbButton">パラメータを設定するDbButton</param>
        /// <param name="row">親行（STAP_IGButtonsToDbObject）</param>
        protected void FillParamsOfDbButton(DbButton dbButton, DataRow row)
        {
            // 親行(STAP_IGButtonsToDbObject)から上位行(STAP_DBObjects)を取得
            DataRow dbobjRow = row.GetParentRow(m_dataSet.IGButtonsToDbObjectsRelation);

            // DataRow(STAP_DBObjects)から共通パラメータ取得用メソッドを呼び出す
            FillParamsOfDbObject(dbButton, dbobjRow);

            // DataRow(STAP_IGButtons)からパラメータ取得
            FillParamsOfDbButtonCore(dbButton, row);
        }

        /// <summary>
        ///     DbInteractiveGraphicsモジュール固有のパラメータを設定します。
        /// </summary>
        /// <param name="dbIG">パラメータが設定されるDbInteractiveGraphics</param>
        /// <param name="row">ApInterval、BitRateAdjustmentをカラムに持つDataRow</param>
        protected void FillParamsOfDbInteractiveGraphicsCore(DbInteractiveGraphics dbIG, DataRow row)
        {
            // ApInterval must be stored as UInt64 and BitRateAdjustment as Single.
            dbIG.SetAPInterval((ulong)row["ApInterval"]);
            dbIG.SetBitRateAdjustment((float)row["BitRateAdjustment"]);

            // 子EpochのIDリストを取得
            DataRow epochListRow = m_dataSet.IGEpochToIGTable.Rows.Find(dbIG.GetId());
            // Rows.Find searches IGEpochToIGTable by its primary key using the IG's own ID, so the
            // table needs a primary key. This runs after FillParamsOfDbObject in
            // FillParamsOfDbInteractiveGraphics. With no matching row, the epoch list is left
            // unchanged.
            if (null != epochListRow)
            {
                // ChildIdList is an object column expected to hold an ArrayList of child IDs.
                dbIG.SetEpochIdList((ArrayList)epochListRow["ChildIdList"]);
            }

            // 背景色情報を取得
            DbBackColorInfo backColorInfo = GetBackColorInfo(dbIG.GetId());
            // GetBackColorInfo is also keyed by the IG's ID. A null result means there is no
            // background colour, and the setter is skipped.
            if (null != backColorInfo)
            {
                dbIG.SetBackColorInfo(backColorInfo);
            }
        }

        /// <summary>
        ///     DbIgEpochモジュール固有のパラメータを設定します。
        /// </summary>
        /// <param name="igEpoch">パラメータが設定されるDbIgEpoch</param>
        /// <param name="row">STAP_IGEpochsのDataRow</param>
        protected void FillParamsOfDbIgEpochCore(DbIgEpoch igEpoch, DataRow row)
        {
            // 子DisplaySetのIDリストを取得
            DataRow displaySetListRow = m_dataSet.IGDisplaySetToIGEpochTable.Rows.Find(igEpoch.GetId());
            // Uses the same child-list pattern as the IG filler, keyed by the epoch's ID in
            // IGDisplaySetToIGEpochTable. With no row, the display-set list is left unchanged.
            if (null != displaySetListRow)
            {
                igEpoch.SetDisplaySetIdList((ArrayList)displaySetListRow["ChildIdList"]);
            }
        }

        /// <summary>
        ///     DbIgDisplaySetモジュール固有のパラメータを設定します。
        /// </summary>
        /// <param name="igDisplaySet">パラメータが設定されるDbIgDisplaySet</param>
        /// <param name="row">
        ///     StreamModel、UserInterfaceModel、CompositionTimeOutPts、SelectionTimeOutPts、
        ///     UserTimeoutDuration、EpochFlag、Ptsをカラムに持つDataRow</param>
        protected void FillParamsOfDbIgDisplaySetCore(DbIgDisplaySet igDisplaySet, DataRow row)
        {
            // The display-set fields are read from the row passed in. StreamModel,
            // UserInterfaceModel and EpochFlag are Byte; the PTS values are UInt64;
            // UserTimeoutDuration is UInt32.
            igDisplaySet.SetStreamModel((byte)row["StreamModel"]);
            igDisplaySet.SetUserInterfaceModel((byte)row["UserInterfaceModel"]);
            igDisplaySet.SetCompositionTimeOutPts((ulong)row["CompositionTimeOutPts"]);
            igDisplaySet.SetSelectionTimeOutPts((ulong)row["SelectionTimeOutPts"]);
            igDisplaySet.SetUserTimeoutDuration((uint)row["UserTimeoutDuration"]);
            igDisplaySet.SetEpochFlag((byte)row["EpochFlag"]);
            igDisplaySet.SetPts((ulong)row["Pts"]);

            // 子PageのIDリストを取得
            DataRow listRow = m_dataSet.IGPageToIGDisplaySetTable.Rows.Find(igDisplaySet.GetId());
            // The page list comes from IGPageToIGDisplaySetTable, keyed by this display set's ID.
            if (null != listRow)
            {
                igDisplaySet.SetPageIdList((ArrayList)listRow["ChildIdList"]);
            }

            // 子PaletteのIDリストを取得
            listRow = m_dataSet.IGPGPaletteToParentTable.Rows.Find(igDisplaySet.GetId());
            // ListRow is reused for a second, independent lookup in IGPGPaletteToParentTable. A
            // display set can therefore receive a page list, a palette list, both or neither.
            if (null != listRow)
            {
                igDisplaySet.SetPaletteIdList((ArrayList)listRow["ChildIdList"]);
            }
        }
        #endregion

    }
}
