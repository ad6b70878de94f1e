/*
 * Converts media and graphics records from the project data set into XML elements through a shared
 * XmlWriter. The codec writers (MPEG-2, MPEG-4 AVC with its two nested descriptors, and VC-1) take
 * a record the caller has already loaded. The PG, IG, TextST, StillImage, Sound and Font writers
 * take an id and fetch the record through m_dataSetAccessor. Optional fields are handed to
 * InternalWriteElementString with a presence test, either the record's Is...Flg method or a
 * non-null check, while mandatory ones go straight to WriteElementString. The block writers at the
 * end collect asset ids of one DbDataObjectType and write one asset per id inside a container
 * element, and WritePGIGTextSTBlock emits the containers in a fixed sequence.
 */
using System.Xml;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Resource;
using QuareTor.Database.DataSet;
using QuareTor.Library;
namespace QuareTor.Database
{
    public partial class ProjectWriter
    {
        /// <summary>
        /// Writes the MPEG-2 fields of a DbMpeg2 under an MPEG2Info element. It does no lookup of
        /// its own, so the caller supplies the record and must have the writer positioned where
        /// MPEG2Info belongs. The element it opens is closed before it returns.
        /// </summary>
        protected void WriteMPEG2Info(XmlWriter writer, DbMpeg2 video)
        {
            writer.WriteStartElement("MPEG2Info");
            // Each field is passed as a presence test, an element name and a converted value.
            // XmlConvert.ToString produces culture-invariant text, for example a boolean becomes
            // true or false. C# evaluates every argument before the call, so the getter and the
            // conversion run even when the flag is false.
            InternalWriteElementString(
                                        writer,
                                        video.IsProfileAndLevelFlg(),
                                        "ProfileAndLevel",
                                        XmlConvert.ToString(video.GetProfileAndLevel())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsVbvBufferSizeFlg(),
                                        "VBVBufferSize",
                                        XmlConvert.ToString(video.GetVbvBufferSize())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsBProgressiveSequenceFlg(),
                                        "bProgressiveSequence",
                                        XmlConvert.ToString(video.GetBProgressiveSequence())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsLocalHeaderFlg(),
                                        "LocalHeader",
                                        XmlConvert.ToString(video.GetLocalHeader())
                                        );
            writer.WriteEndElement(); // MPEG2Info
        }

        /// <summary>
        /// Writes the AVC fields of a DbMpeg4Avc and then nests the record's video descriptor and
        /// timing/HRD descriptor inside the same MPEG4AVCInfo element. The scalar fields always
        /// come first and the two descriptor elements last.
        /// </summary>
        protected void WriteMPEG4AVCInfo(XmlWriter writer, DbMpeg4Avc video)
        {
            writer.WriteStartElement("MPEG4AVCInfo");
            InternalWriteElementString(
                                        writer,
                                        video.IsProfileIdcFlg(),
                                        "ProfileIdc",
                                        XmlConvert.ToString(video.GetProfileIdc())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsLevelIdcFlg(),
                                        "LevelIdc",
                                        XmlConvert.ToString(video.GetLevelIdc())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsFrameMbsOnlyFlagFlg(),
                                        "FrameMbsOnlyFlag",
                                        XmlConvert.ToString(video.GetFrameMbsOnlyFlag())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsLongGOPFlg(),
                                        "LongGOP",
                                        XmlConvert.ToString(video.GetLongGOP())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsIsContain3_2PullDownFlg(),
                                        "IsContain3_2PullDown",
                                        XmlConvert.ToString(video.GetIsContain3_2PullDown())
                                        );
            // The minus-one picture sizes are written exactly as stored. No +1 or pixel-size
            // calculation happens here, so the XML holds the raw values; for example a stored 119
            // is written as "119", not 120.
            InternalWriteElementString(
                                        writer,
                                        video.IsPic_width_in_mbs_minus1Flg(),
                                        "Pic_width_in_mbs_minus1",
                                        XmlConvert.ToString(video.GetPic_width_in_mbs_minus1())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsPic_height_in_map_units_minus1Flg(),
                                        "Pic_height_in_map_units_minus1",
                                        XmlConvert.ToString(video.GetPic_height_in_map_units_minus1())
                                        );

            InternalWriteElementString(
                                        writer,
                                        video.IsAspect_ratio_idcFlg(),
                                        "Aspect_ratio_idc",
                                        XmlConvert.ToString(video.GetAspect_ratio_idc())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsEntropy_coding_mode_flagFlg(),
                                        "Entropy_coding_mode_flag",
                                        XmlConvert.ToString(video.GetEntropy_coding_mode_flag())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsBit_rate_scaleFlg(),
                                        "Bit_rate_scale",
                                        XmlConvert.ToString(video.GetBit_rate_scale())
                                        );
            // The getter here is GetcCpb_size_scale, but the output tag comes from the literal
            // "Cpb_size_scale". Only the literal decides what appears in the XML.
            InternalWriteElementString(
                                        writer,
                                        video.IsCpb_size_scaleFlg(),
                                        "Cpb_size_scale",
                                        XmlConvert.ToString(video.GetcCpb_size_scale())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsCpb_sizeFlg(),
                                        "Cpb_size",
                                        XmlConvert.ToString(video.GetCpb_size())
                                        );
            // Both descriptors are fetched before either is written and are passed on without a
            // null check. The descriptor writers call methods on them at once, so a null
            // descriptor would throw NullReferenceException while MPEG4AVCInfo is still open.
            AvcVideoDescriptor videoDesc = video.GetAvcVideoDescriptor();
            AvcTimingAndHrdDescriptor timingDesc = video.GetAvcTimingAndHrdDescriptor();
            // The call order fixes the output order: AVCVideoDescriptor comes before
            // AVCTimingAndHRDDescriptor. Both calls must stay ahead of the closing WriteEndElement
            // so that the descriptors land inside MPEG4AVCInfo rather than after it.
            WriteAVCVideoDescriptor(writer, videoDesc);
            WriteAVCTimingAndHRDDescriptor(writer, timingDesc);

            writer.WriteEndElement(); // MPEG4AVCInfo
        }

        /// <summary>
        /// Writes an AvcVideoDescriptor as an AVCVideoDescriptor element, reading only the object
        /// it is given. It is reached from WriteMPEG4AVCInfo, but it opens and closes its own
        /// element, so it depends only on where the writer is positioned.
        /// </summary>
        protected void WriteAVCVideoDescriptor(XmlWriter writer, AvcVideoDescriptor videoDesc)
        {
            writer.WriteStartElement("AVCVideoDescriptor");
            // ProfileIDC and LevelIDC come from the descriptor object and are written
            // independently of the ProfileIdc and LevelIdc elements of the enclosing MPEG4AVCInfo.
            // Nothing here compares the two pairs.
            InternalWriteElementString(
                                        writer,
                                        videoDesc.IsProfileIdcFlg(),
                                        "ProfileIDC",
                                        XmlConvert.ToString(videoDesc.GetProfileIdc())
                                        );
            InternalWriteElementString(
                                        writer,
                                        videoDesc.IsLevelIdcFlg(),
                                        "LevelIDC",
                                        XmlConvert.ToString(videoDesc.GetLevelIdc())
                                        );
            // Each constraint-set flag, the compatible-flags value, the still-present flag and the
            // 24-hour flag carries its own presence test, so they are decided one by one rather
            // than as a group.
            InternalWriteElementString(
                                        writer,
                                        videoDesc.IsConstraintSet0FlagFlg(),
                                        "ConstraintSet0Flag",
                                        XmlConvert.ToString(videoDesc.GetConstraintSet0Flag())
                                        );
            InternalWriteElementString(
                                        writer,
                                        videoDesc.IsConstraintSet1FlagFlg(),
                                        "ConstraintSet1Flag",
                                        XmlConvert.ToString(videoDesc.GetConstraintSet1Flag())
                                        );
            InternalWriteElementString(
                                        writer,
                                        videoDesc.IsConstraintSet2FlagFlg(),
                                        "ConstraintSet2Flag",
                                        XmlConvert.ToString(videoDesc.GetConstraintSet2Flag())
                                        );
            InternalWriteElementString(
                                        writer,
                                        videoDesc.IsAvcCompatibleFlagsFlg(),
                                        "AVCCompatibleFlags",
                                        XmlConvert.ToString(videoDesc.GetAvcCompatibleFlags())
                                        );
            InternalWriteElementString(
                                        writer,
                                        videoDesc.IsAvcStillPresentFlg(),
                                        "AVCStillPresent",
                                        XmlConvert.ToString(videoDesc.GetAvcStillPresent())
                                        );
            // The getter is GetAvc24HourPictureFlag, but the tag written is the literal
            // AVD24HourPictureFlag. Anything reading this output must look for that literal.
            InternalWriteElementString(
                                        writer,
                                        videoDesc.IsAvc24HourPictureFlagFlg(),
                                        "AVD24HourPictureFlag",
                                        XmlConvert.ToString(videoDesc.GetAvc24HourPictureFlag())
                                        );

            writer.WriteEndElement(); // AVCVideoDescriptor
        }

        /// <summary>
        /// Writes the fields of an AvcTimingAndHrdDescriptor in a fixed order inside an
        /// AVCTimingAndHRDDescriptor element. Like the video descriptor writer, it only reads the
        /// object passed in.
        /// </summary>
        protected void WriteAVCTimingAndHRDDescriptor(XmlWriter writer, AvcTimingAndHrdDescriptor timingDesc)
        {
            writer.WriteStartElement("AVCTimingAndHRDDescriptor");
            InternalWriteElementString(
                                        writer,
                                        timingDesc.IsHrdManagementValidFlagFlg(),
                                        "HRDManagementValidFlag",
                                        XmlConvert.ToString(timingDesc.GetHrdManagementValidFlag())
                                        );
            InternalWriteElementString(
                                        writer,
                                        timingDesc.IsPictureAndTimingInfoPresetFlg(),
                                        "PictureAndTimingInfoPreset",
                                        XmlConvert.ToString(timingDesc.GetPictureAndTimingInfoPreset())
                                        );
            // The tag starts with an underscore because an XML name cannot begin with a digit, so
            // "90kHzFlag" would not be a valid element name.
            InternalWriteElementString(
                                        writer,
                                        timingDesc.Is90kHzFlagFlg(),
                                        "_90kHzFlag",
                                        XmlConvert.ToString(timingDesc.Get90kHzFlag())
                                        );
            // _N and _K are written as two separate optional elements. No ratio or clock value is
            // derived from them here.
            InternalWriteElementString(
                                        writer,
                                        timingDesc.IsNFlg(),
                                        "_N",
                                        XmlConvert.ToString(timingDesc.GetN())
                                        );
            InternalWriteElementString(
                                        writer,
                                        timingDesc.IsKFlg(),
                                        "_K",
                                        XmlConvert.ToString(timingDesc.GetK())
                                        );
            InternalWriteElementString(
                                        writer,
                                        timingDesc.IsNumUnitsInTickFlg(),
                                        "NumUnitsInTick",
                                        XmlConvert.ToString(timingDesc.GetNumUnitsInTick())
                                        );
            InternalWriteElementString(
                                        writer,
                                        timingDesc.IsFixedFrameRateFlagFlg(),
                                        "FixedFrameRateFlag",
                                        XmlConvert.ToString(timingDesc.GetFixedFrameRateFlag())
                                        );
            InternalWriteElementString(
                                        writer,
                                        timingDesc.IsTemporalPocFlagFlg(),
                                        "TemporalPOCFlag",
                                        XmlConvert.ToString(timingDesc.GetTemporalPocFlag())
                                        );
            InternalWriteElementString(
                                        writer,
                                        timingDesc.IsPictureToDisplayConversionFlagFlg(),
                                        "PictureToDisplayConversionFlag",
                                        XmlConvert.ToString(timingDesc.GetPictureToDisplayConversionFlag())
                                        );

            writer.WriteEndElement(); // AVCTimingAndHRDDescriptor
        }

        /// <summary>
        /// Writes the VC-1 fields of a DbVC1 under a VC1Info element, reading only the supplied
        /// object and closing the element before returning.
        /// </summary>
        protected void WriteVC1Info(XmlWriter writer, DbVC1 video)
        {
            writer.WriteStartElement("VC1Info");
            InternalWriteElementString(
                                        writer,
                                        video.IsProfileFlg(),
                                        "Profile",
                                        XmlConvert.ToString(video.GetProfile())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsLevelFlg(),
                                        "Level",
                                        XmlConvert.ToString(video.GetLevel())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsLongEPSFlg(),
                                        "LongEPS",
                                        XmlConvert.ToString(video.GetLongEPS())
                                        );
            // The element is named AspectRatio, while its test and value come from
            // IsAspectRatioVC1Flg and GetAspectRatioVC1.
            InternalWriteElementString(
                                        writer,
                                        video.IsAspectRatioVC1Flg(),
                                        "AspectRatio",
                                        XmlConvert.ToString(video.GetAspectRatioVC1())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsMaxCodecHeightFlg(),
                                        "MaxCodecHeight",
                                        XmlConvert.ToString(video.GetMaxCodecHeight())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsMaxCodecWidthFlg(),
                                        "MaxCodecWidth",
                                        XmlConvert.ToString(video.GetMaxCodecWidth())
                                        );
            // FrameRateNR and FrameRateDR each have their own presence test. No frame rate is
            // combined from them here, so the XML carries the two parts as stored.
            InternalWriteElementString(
                                        writer,
                                        video.IsFrameRateNRFlg(),
                                        "FrameRateNR",
                                        XmlConvert.ToString(video.GetFrameRateNR())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsFrameRateDRFlg(),
                                        "FrameRateDR",
                                        XmlConvert.ToString(video.GetFrameRateDR())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsInterlaceFlg(),
                                        "Interlace",
                                        XmlConvert.ToString(video.GetInterlace())
                                        );
            InternalWriteElementString(
                                        writer,
                                        video.IsBufferSizeFlg(),
                                        "BufferSize",
                                        XmlConvert.ToString(video.GetBufferSize())
                                        );
            writer.WriteEndElement(); // VC1Info
        }

        /// <summary>
        /// Looks up a presentation-graphics record by id and writes it as a PG element. The ID,
        /// EncodeType and UpdateFlag go in attributes. The child elements follow in this order:
        /// file details, optional video properties, ISRC, the epoch id list, APInterval,
        /// back-colour info, composition state and start/end times. The returned record is
        /// dereferenced directly, so the id is expected to exist in the data set.
        /// </summary>
        protected void WritePG(XmlWriter writer, long id)
        {
            // The record is looked up on every call, so writing the same id twice produces two
            // lookups and two identical PG elements.
            DbPresentationGraphics dbPg = m_dataSetAccessor.GetDbPresentationGraphicsByID(id);
            writer.WriteStartElement("PG");

            // All attributes must be written before the first child element. XmlWriter accepts
            // attributes only while the start tag is still open and throws
            // InvalidOperationException once content has begun.
            writer.WriteAttributeString(
                                        "ID",
                                        XmlConvert.ToString(dbPg.GetId())
                                        );
            // EncodeType is written as the numeric value of the DbEncodeType member, obtained
            // through an int cast. The XML therefore depends on the enum's underlying numbers, not
            // its member names; for example, a member whose value is 3 is written as "3".
            writer.WriteAttributeString(
                                        "EncodeType",
                                        XmlConvert.ToString((int)dbPg.GetDbEncodeType())
                                        );
            writer.WriteAttributeString(
                                        "UpdateFlag",
                                        XmlConvert.ToString(dbPg.GetIsUpdate())
                                        );
            // For string fields the presence test is a non-null check. It is true for an empty
            // string and false only for null, so an empty path is passed on as present.
            InternalWriteElementString(
                                         writer,
                                         dbPg.GetFilePath() != null,
                                         "FilePath",
                                         dbPg.GetFilePath()
                                         );
            // Name, ParentFolderID, IsVirtual, FileSize, FileTime and IsCreateAUMap bypass the
            // presence helper and are emitted in every PG element. Name is passed as it is,
            // without conversion.
            writer.WriteElementString("Name", dbPg.GetName());
            writer.WriteElementString("ParentFolderID", XmlConvert.ToString(dbPg.GetParentFolderId()));
            writer.WriteElementString("IsVirtual", XmlConvert.ToString(dbPg.GetIsVirtual()));
            writer.WriteElementString("FileSize", XmlConvert.ToString(dbPg.GetFileSize()));
            // FileTime is already a string and is written unchanged; no date formatting takes
            // place here.
            writer.WriteElementString("FileTime", dbPg.GetFileTime());
            writer.WriteElementString("IsCreateAUMap", XmlConvert.ToString(dbPg.GetIsCreateAUMap()));
            InternalWriteElementString(
                                         writer,
                                         dbPg.GetMuiFile() != null,
                                         "MUIFile",
                                         dbPg.GetMuiFile()
                                         );
            InternalWriteElementString(
                                         writer,
                                         dbPg.GetLanguageCode() != null,
                                         "LanguageCode",
                                         dbPg.GetLanguageCode()
                                         );
            // The four video properties are optional, and each is tested with its own Is...Flg
            // method.
            InternalWriteElementString(
                                        writer,
                                        dbPg.IsVideoWidthFlg(),
                                        "VideoWidth",
                                        XmlConvert.ToString(dbPg.GetVideoWidth())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbPg.IsVideoHeightFlg(),
                                        "VideoHeight",
                                        XmlConvert.ToString(dbPg.GetVideoHeight())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbPg.IsVideoFrameRateFlg(),
                                        "VideoFrameRate",
                                        XmlConvert.ToString(dbPg.GetVideoFrameRate())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbPg.IsVideoDropFlg(),
                                        "VideoDrop",
                                        XmlConvert.ToString(dbPg.GetVideoDrop())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbPg.GetImportFilePath() != null,
                                        "ImportFilePath",
                                        dbPg.GetImportFilePath()
                                        );
            // ISRC is handed to WriteISRC only when the record returns a non-null value. The call
            // sits between ImportFilePath and EpochIDList, so anything it writes appears at that
            // position.
            if (dbPg.GetIsrc() != null)
            {
                WriteISRC(writer, dbPg.GetIsrc());
            }
            // EpochIDList is always written. With an empty list it becomes an empty element;
            // otherwise each id becomes one EpochIDRef child, in list order. For example, ids 7
            // and 9 give two EpochIDRef elements holding "7" and "9".
            writer.WriteStartElement("EpochIDList");
            foreach (long epochId in dbPg.GetEpochIdList())
            {
                writer.WriteElementString("EpochIDRef", XmlConvert.ToString(epochId));
            }
            writer.WriteEndElement();
            // APInterval follows the epoch list and comes before the back-colour and
            // composition-state fields.
            InternalWriteElementString(
                                        writer,
                                        dbPg.IsAPIntervalFlg(),
                                        "APInterval",
                                        XmlConvert.ToString(dbPg.GetAPInterval())
                                        );
            {
                // The bare braces only limit the scope of backColorInfo. The end of the PG element
                // is written inside them, after the last optional field.
                DbBackColorInfo backColorInfo = dbPg.GetBackColorInfo();
                if (backColorInfo != null)
                {
                    // Back-colour info is written only when the record returns a non-null
                    // DbBackColorInfo. If there is none, the composition-state fields follow
                    // APInterval directly.
                    WriteBackColorInfo(writer, backColorInfo);
                }
                InternalWriteElementString(
                                            writer,
                                            dbPg.IsFirstEpochCompositionStateFlg(),
                                            "FirstEpochCompositionState",
                                            XmlConvert.ToString(dbPg.GetFirstEpochCompositionState())
                                            );
                InternalWriteElementString(
                                            writer,
                                            dbPg.IsNonDisplayChildrenFlagFlg(),
                                            "NonDisplayChildrenFlag",
                                            XmlConvert.ToString(dbPg.GetNonDisplayChildrenFlag())
                                            );
                // StartTime and EndTime are written as separate optional elements. No duration is
                // computed and no ordering between them is checked here.
                InternalWriteElementString(
                                            writer,
                                            dbPg.IsStartTimeFlg(),
                                            "StartTime",
                                            XmlConvert.ToString(dbPg.GetStartTime())
                                            );
                InternalWriteElementString(
                                            writer,
                                            dbPg.IsEndTimeFlg(),
                                            "EndTime",
                                            XmlConvert.ToString(dbPg.GetEndTime())
                                            );
                // This pairs with the WriteStartElement("PG") at the top. The EpochIDList element
                // opened in between was already closed after its loop.
                writer.WriteEndElement(); // PG
            }
        }

        /// <summary>
        /// Writes an interactive-graphics record, fetched by id, as an IG element. The layout
        /// matches WritePG up to APInterval. IG then adds BitRateAdjustment and optional
        /// back-colour info, and it has no composition-state, non-display-children or start/end
        /// time fields.
        /// </summary>
        protected void WriteIG(XmlWriter writer, long id)
        {
            DbInteractiveGraphics dbIg = m_dataSetAccessor.GetDbInteractiveGraphicsByID(id);
            writer.WriteStartElement("IG");
            writer.WriteAttributeString(
                                        "ID",
                                        XmlConvert.ToString(dbIg.GetId())
                                        );
            writer.WriteAttributeString(
                                        "EncodeType",
                                        XmlConvert.ToString((int)dbIg.GetDbEncodeType())
                                        );
            writer.WriteAttributeString(
                                        "UpdateFlag",
                                        XmlConvert.ToString(dbIg.GetIsUpdate())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbIg.GetFilePath() != null,
                                        "FilePath",
                                        dbIg.GetFilePath()
                                        );
            writer.WriteElementString("Name", dbIg.GetName());
            writer.WriteElementString("ParentFolderID", XmlConvert.ToString(dbIg.GetParentFolderId()));
            writer.WriteElementString("IsVirtual", XmlConvert.ToString(dbIg.GetIsVirtual()));
            writer.WriteElementString("FileSize", XmlConvert.ToString(dbIg.GetFileSize()));
            writer.WriteElementString("FileTime", dbIg.GetFileTime());
            writer.WriteElementString("IsCreateAUMap", XmlConvert.ToString(dbIg.GetIsCreateAUMap()));
            InternalWriteElementString(
                                        writer,
                                        dbIg.GetMuiFile() != null,
                                        "MUIFile",
                                        dbIg.GetMuiFile()
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbIg.GetLanguageCode() != null,
                                        "LanguageCode",
                                        dbIg.GetLanguageCode()
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbIg.IsVideoWidthFlg(),
                                        "VideoWidth",
                                        XmlConvert.ToString(dbIg.GetVideoWidth())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbIg.IsVideoHeightFlg(),
                                        "VideoHeight",
                                        XmlConvert.ToString(dbIg.GetVideoHeight())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbIg.IsVideoFrameRateFlg(),
                                        "VideoFrameRate",
                                        XmlConvert.ToString(dbIg.GetVideoFrameRate())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbIg.IsVideoDropFlg(),
                                        "VideoDrop",
                                        XmlConvert.ToString(dbIg.GetVideoDrop())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbIg.GetImportFilePath() != null,
                                        "ImportFilePath",
                                        dbIg.GetImportFilePath()
                                        );
            if (dbIg.GetIsrc() != null)
            {
                WriteISRC(writer, dbIg.GetIsrc());
            }
            // As in PG, EpochIDList is present even when empty, with one EpochIDRef per id in list
            // order.
            writer.WriteStartElement("EpochIDList");
            foreach (long epochId in dbIg.GetEpochIdList())
            {
                writer.WriteElementString("EpochIDRef", XmlConvert.ToString(epochId));
            }
            writer.WriteEndElement();
            InternalWriteElementString(
                                        writer,
                                        dbIg.IsAPIntervalFlg(),
                                        "APInterval",
                                        XmlConvert.ToString(dbIg.GetAPInterval())
                                        );
            // BitRateAdjustment appears only in IG output, between APInterval and the back-colour
            // info.
            InternalWriteElementString(
                                        writer,
                                        dbIg.IsBitRateAdjustmentFlg(),
                                        "BitRateAdjustment",
                                        XmlConvert.ToString(dbIg.GetBitRateAdjustment())
                                        );
            {
                DbBackColorInfo backColorInfo = dbIg.GetBackColorInfo();
                if (backColorInfo != null)
                {
                    WriteBackColorInfo(writer, backColorInfo);
                }
                // Closes IG. When back-colour info exists, it is the last child.
                writer.WriteEndElement(); // IG
            }
        }

        /// <summary>
        /// Virtual, so a subclass can change how a text subtitle is written. The record is fetched
        /// by id and written as a TextST element with the same attributes and file fields as PG and
        /// IG. Instead of an epoch list it then writes a dialog style reference, a character code
        /// and dialog presentation references.
        /// </summary>
        protected virtual void WriteTextST(XmlWriter writer, long id)
        {
            DbTextSubtitle dbTs = m_dataSetAccessor.GetDbTextSubtitleByID(id);
            writer.WriteStartElement("TextST");
            writer.WriteAttributeString(
                                        "ID",
                                        XmlConvert.ToString(dbTs.GetId())
                                        );
            writer.WriteAttributeString(
                                        "EncodeType",
                                        XmlConvert.ToString((int)dbTs.GetDbEncodeType())
                                        );
            writer.WriteAttributeString(
                                        "UpdateFlag",
                                        XmlConvert.ToString(dbTs.GetIsUpdate())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbTs.GetFilePath() != null,
                                        "FilePath",
                                        dbTs.GetFilePath()
                                        );
            writer.WriteElementString("Name", dbTs.GetName());
            writer.WriteElementString("ParentFolderID", XmlConvert.ToString(dbTs.GetParentFolderId()));
            writer.WriteElementString("IsVirtual", XmlConvert.ToString(dbTs.GetIsVirtual()));
            writer.WriteElementString("FileSize", XmlConvert.ToString(dbTs.GetFileSize()));
            writer.WriteElementString("FileTime", dbTs.GetFileTime());
            writer.WriteElementString("IsCreateAUMap", XmlConvert.ToString(dbTs.GetIsCreateAUMap()));
            InternalWriteElementString(
                                        writer,
                                        dbTs.GetMuiFile() != null,
                                        "MUIFile",
                                        dbTs.GetMuiFile()
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbTs.GetLanguageCode() != null,
                                        "LanguageCode",
                                        dbTs.GetLanguageCode()
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbTs.IsVideoWidthFlg(),
                                        "VideoWidth",
                                        XmlConvert.ToString(dbTs.GetVideoWidth())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbTs.IsVideoHeightFlg(),
                                        "VideoHeight",
                                        XmlConvert.ToString(dbTs.GetVideoHeight())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbTs.IsVideoFrameRateFlg(),
                                        "VideoFrameRate",
                                        XmlConvert.ToString(dbTs.GetVideoFrameRate())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbTs.IsVideoDropFlg(),
                                        "VideoDrop",
                                        XmlConvert.ToString(dbTs.GetVideoDrop())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbTs.GetImportFilePath() != null,
                                        "ImportFilePath",
                                        dbTs.GetImportFilePath()
                                        );
            if (dbTs.GetIsrc() != null)
            {
                WriteISRC(writer, dbTs.GetIsrc());
            }
            // DialogStyleIDRef is written as the stored number; the reference is not resolved or
            // checked here.
            InternalWriteElementString(
                                        writer,
                                        dbTs.IsDialogStyleIdRefFlg(),
                                        "DialogStyleIDRef",
                                        XmlConvert.ToString(dbTs.GetDialogStyleIdRef())
                                        );
            // The tag keeps the spelling CharactorCode, matching the getter.
            InternalWriteElementString(
                                        writer,
                                        dbTs.IsCharactorCodeFlg(),
                                        "CharactorCode",
                                        XmlConvert.ToString(dbTs.GetCharactorCode())
                                        );
            // Unlike EpochIDList in PG and IG, DialogPresentationIDList is left out entirely when
            // the list is empty. With three ids it holds three DialogPresentationIDRef children in
            // list order. Count is read directly, so a null list would throw
            // NullReferenceException.
            if (dbTs.GetDialogPresentationIdList().Count > 0)
            {
                writer.WriteStartElement("DialogPresentationIDList");
                foreach (long dialogPresentationId in dbTs.GetDialogPresentationIdList())
                {
                    writer.WriteElementString("DialogPresentationIDRef", XmlConvert.ToString(dialogPresentationId));
                }
                writer.WriteEndElement();
            }
            {
                // Back-colour info is optional here as well, and the TextST element is closed
                // right after it.
                DbBackColorInfo backColorInfo = dbTs.GetBackColorInfo();
                if (backColorInfo != null)
                {
                    WriteBackColorInfo(writer, backColorInfo);
                }
                writer.WriteEndElement(); // TextST
            }
        }

        /// <summary>
        /// Writes a still-image record, fetched by id, as a StillImage element. It has ID and
        /// EncodeType attributes but no UpdateFlag, and none of IsCreateAUMap, MUIFile,
        /// LanguageCode or ImportFilePath. It adds image width and height, a hash and, for ODS
        /// images only, an OdsInfo section.
        /// </summary>
        protected void WriteStillImage(XmlWriter writer, long id)
        {
            DbStillImage dbSi = m_dataSetAccessor.GetDbStillImageByID(id);
            writer.WriteStartElement("StillImage");

            writer.WriteAttributeString(
                                        "ID",
                                        XmlConvert.ToString(dbSi.GetId())
                                        );
            writer.WriteAttributeString(
                                        "EncodeType",
                                        XmlConvert.ToString((int)dbSi.GetDbEncodeType())
                                        );
            InternalWriteElementString(
                                         writer,
                                         dbSi.GetFilePath() != null,
                                         "FilePath",
                                         dbSi.GetFilePath()
                                         );
            writer.WriteElementString("Name", dbSi.GetName());
            writer.WriteElementString("ParentFolderID", XmlConvert.ToString(dbSi.GetParentFolderId()));
            writer.WriteElementString("IsVirtual", XmlConvert.ToString(dbSi.GetIsVirtual()));
            writer.WriteElementString("FileSize", XmlConvert.ToString(dbSi.GetFileSize()));
            writer.WriteElementString("FileTime", dbSi.GetFileTime());

            InternalWriteElementString(
                                        writer,
                                        dbSi.IsImageWidthFlg(),
                                        "ImageWidth",
                                        XmlConvert.ToString(dbSi.GetImageWidth())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbSi.IsImageHeightFlg(),
                                        "ImageHeight",
                                        XmlConvert.ToString(dbSi.GetImageHeight())
                                        );
            // The hash is converted to text by InternalConvertFromByteArray before the call is
            // made, so the conversion runs even when IsHashFlg is false.
            InternalWriteElementString(
                                        writer,
                                        dbSi.IsHashFlg(),
                                        "Hash",
                                        InternalConvertFromByteArray(dbSi.GetHash())
                                        );

            // The encode type selects the subtype. Only for Still_ODSImage is the record cast to
            // DbOds and an OdsInfo child written. The cast is direct, so a record that reports
            // Still_ODSImage but is not a DbOds would throw InvalidCastException.
            if (dbSi.GetDbEncodeType() == DbEncodeType.Still_ODSImage)
            {
                DbOds dbOds = (DbOds)dbSi;
                writer.WriteStartElement("OdsInfo");
                // DataOffset, DataLength and OrigImageID each have their own test inside OdsInfo.
                // The OdsInfo start and end tags themselves are written for every ODS image.
                InternalWriteElementString(
                                            writer,
                                            dbOds.IsDataOffsetFlg(),
                                            "DataOffset",
                                            XmlConvert.ToString(dbOds.GetDataOffset())
                                            );
                InternalWriteElementString(
                                            writer,
                                            dbOds.IsDataLengthFlg(),
                                            "DataLength",
                                            XmlConvert.ToString(dbOds.GetDataLength())
                                            );
                InternalWriteElementString(
                                            writer,
                                            dbOds.IsOrigImageIdFlg(),
                                            "OrigImageID",
                                            XmlConvert.ToString(dbOds.GetOrigImageId())
                                            );
                writer.WriteEndElement(); // OdsInfo
            }
            // Closes StillImage, after OdsInfo when that was written.
            writer.WriteEndElement(); // StillImage
        }

        /// <summary>
        /// Writes a sound record, fetched by id, as a Sound element. Besides ID it carries SoundID
        /// as a second attribute, followed by the shared file fields and the optional audio format
        /// and data-location fields.
        /// </summary>
        protected void WriteSound(XmlWriter writer, long id)
        {
            DbSound dbS = m_dataSetAccessor.GetDbSoundByID(id);
            writer.WriteStartElement("Sound");

            writer.WriteAttributeString(
                                        "ID",
                                        XmlConvert.ToString(dbS.GetId())
                                        );
            // ID and SoundID come from different getters, GetId and GetSoundId, and are written as
            // separate attributes. Nothing here requires them to be equal.
            writer.WriteAttributeString(
                                        "SoundID",
                                        XmlConvert.ToString(dbS.GetSoundId())
                                        );
            writer.WriteAttributeString(
                                        "EncodeType",
                                        XmlConvert.ToString((int)dbS.GetDbEncodeType())
                                        );
            writer.WriteAttributeString(
                                        "UpdateFlag",
                                        XmlConvert.ToString(dbS.GetIsUpdate())
                                        );
            InternalWriteElementString(
                                         writer,
                                         dbS.GetFilePath() != null,
                                         "FilePath",
                                         dbS.GetFilePath()
                                         );
            writer.WriteElementString("Name", dbS.GetName());
            writer.WriteElementString("ParentFolderID", XmlConvert.ToString(dbS.GetParentFolderId()));
            writer.WriteElementString("IsVirtual", XmlConvert.ToString(dbS.GetIsVirtual()));
            writer.WriteElementString("FileSize", XmlConvert.ToString(dbS.GetFileSize()));
            writer.WriteElementString("FileTime", dbS.GetFileTime());
            // Channel, SamplingRate and BitsPerSample are written as stored. No byte rate or
            // duration is derived from them.
            InternalWriteElementString(
                                        writer,
                                        dbS.IsChannelFlg(),
                                        "Channel",
                                        XmlConvert.ToString(dbS.GetChannel())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbS.IsSamplingRateFlg(),
                                        "SamplingRate",
                                        XmlConvert.ToString(dbS.GetSamplingRate())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbS.IsBitsPerSampleFlg(),
                                        "BitsPerSample",
                                        XmlConvert.ToString(dbS.GetBitsPerSample())
                                        );
            // DataOffset and DataSize are separate optional elements; their sum or range is not
            // checked.
            InternalWriteElementString(
                                        writer,
                                        dbS.IsDataOffsetFlg(),
                                        "DataOffset",
                                        XmlConvert.ToString(dbS.GetDataOffset())
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbS.IsDataSizeFlg(),
                                        "DataSize",
                                        XmlConvert.ToString(dbS.GetDataSize())
                                        );
            writer.WriteEndElement(); // Sound
        }

        /// <summary>
        /// Writes a font record, fetched by id, as a Font element with the shared attributes and
        /// file fields. It then adds FontName, which is present only when not null, and
        /// FontFileNameID, which is tested by its own flag.
        /// </summary>
        protected void WriteFont(XmlWriter writer, long id)
        {
            DbFont dbF = m_dataSetAccessor.GetDbFontByID(id);
            writer.WriteStartElement("Font");
            writer.WriteAttributeString(
                                        "ID",
                                        XmlConvert.ToString(dbF.GetId())
                                        );
            writer.WriteAttributeString(
                                        "EncodeType",
                                        XmlConvert.ToString((int)dbF.GetDbEncodeType())
                                        );
            writer.WriteAttributeString(
                                        "UpdateFlag",
                                        XmlConvert.ToString(dbF.GetIsUpdate())
                                        );
            InternalWriteElementString(
                                         writer,
                                         dbF.GetFilePath() != null,
                                         "FilePath",
                                         dbF.GetFilePath()
                                         );
            writer.WriteElementString("Name", dbF.GetName());
            writer.WriteElementString("ParentFolderID", XmlConvert.ToString(dbF.GetParentFolderId()));
            writer.WriteElementString("IsVirtual", XmlConvert.ToString(dbF.GetIsVirtual()));
            writer.WriteElementString("FileSize", XmlConvert.ToString(dbF.GetFileSize()));
            writer.WriteElementString("FileTime", dbF.GetFileTime());
            InternalWriteElementString(
                                        writer,
                                        dbF.GetFontName() != null,
                                        "FontName",
                                        dbF.GetFontName()
                                        );
            InternalWriteElementString(
                                        writer,
                                        dbF.IsFontFileNameIdFlg(),
                                        "FontFileNameID",
                                        XmlConvert.ToString(dbF.GetFontFileNameId())
                                        );
            writer.WriteEndElement(); // Font
        }

        /// <summary>
        /// Virtual writer that opens PGIGTextST_Block and fills it by calling twenty block writers
        /// in a fixed sequence. The order of the calls is the order of the child blocks in the XML,
        /// and the outer element is closed only after the last one.
        /// </summary>
        protected virtual void WritePGIGTextSTBlock(XmlWriter writer)
        {
            writer.WriteStartElement("PGIGTextST_Block");

            // The sequence runs IG then PG at each level: epochs, display sets, pages. Effect
            // sequence, window, effect and composition follow, then palettes, BOG, buttons and the
            // text-subtitle style, presentation and region blocks.
            WriteIGEpochBlock(writer);
            WritePGEpochBlock(writer);
            WriteIGDisplaySetBlock(writer);
            WritePGDisplaySetBlock(writer);
            WriteIGPageBlock(writer);
            WritePGPageBlock(writer);
            WriteEffectSequenceBlock(writer);
            WriteWindowBlock(writer);
            WriteEffectBlock(writer);
            WriteCompositionBlock(writer);
            WriteIGPGPaletteBlock(writer);
            WriteTextSTPaletteBlock(writer);
            WriteBOGBlock(writer);
            WriteButtonBlock(writer);
            WriteDialogStyleBlock(writer);
            WriteRegionStyleBlock(writer);
            WriteUserControlStyleBlock(writer);
            WriteDialogPresentationBlock(writer);
            WriteDialogRegionBlock(writer);
            WriteRegionSubtitleBlock(writer);

            writer.WriteEndElement(); // PGIGTextST_Block
        }

        /// <summary>
        /// Collects every asset id of type IG_EPOCH and writes one IG epoch per id inside
        /// IGEpoch_Block. When no such asset exists, the block is still written as an empty
        /// element, so the container is always present.
        /// </summary>
        protected void WriteIGEpochBlock(XmlWriter writer)
        {
            writer.WriteStartElement("IGEpoch_Block");
            ArrayList assetIdList;
            // A one-element type array is passed, so only IG_EPOCH ids are requested. The foreach
            // unboxes each ArrayList item to long, and an item that is not a boxed long throws
            // InvalidCastException.
            assetIdList = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.IG_EPOCH });
            // Ids are written in the order the accessor returns them; no sorting or duplicate
            // removal is done here.
            foreach (long assetId in assetIdList)
            {
                WriteIGEpoch(writer, assetId);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Same pattern for PG_EPOCH assets, producing PGEpoch_Block. The block is written even
        /// when empty.
        /// </summary>
        protected void WritePGEpochBlock(XmlWriter writer)
        {
            writer.WriteStartElement("PGEpoch_Block");
            ArrayList assetIdList;
            assetIdList = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.PG_EPOCH });
            foreach (long assetId in assetIdList)
            {
                WritePGEpoch(writer, assetId);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Collects IG_DISPLAY_SET asset ids and writes each one inside IGDisplaySet_Block, in the
        /// order returned.
        /// </summary>
        protected void WriteIGDisplaySetBlock(XmlWriter writer)
        {
            writer.WriteStartElement("IGDisplaySet_Block");
            ArrayList assetIdList;
            assetIdList = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.IG_DISPLAY_SET });
            foreach (long assetId in assetIdList)
            {
                WriteIGDisplaySet(writer, assetId);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Collects PG_DISPLAY_SET asset ids and writes each one inside PGDisplaySet_Block. The
        /// container is always written.
        /// </summary>
        protected void WritePGDisplaySetBlock(XmlWriter writer)
        {
            writer.WriteStartElement("PGDisplaySet_Block");
            ArrayList assetIdList;
            assetIdList = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.PG_DISPLAY_SET });
            foreach (long assetId in assetIdList)
            {
                WritePGDisplaySet(writer, assetId);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes every IG_PAGE asset inside IGPage_Block, one WriteIGPage call per id.
        /// </summary>
        protected void WriteIGPageBlock(XmlWriter writer)
        {
            writer.WriteStartElement("IGPage_Block");
            ArrayList assetIdList;
            assetIdList = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.IG_PAGE });
            foreach (long assetId in assetIdList)
            {
                WriteIGPage(writer, assetId);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes every PG_PAGE asset inside PGPage_Block, one WritePGPage call per id.
        /// </summary>
        protected void WritePGPageBlock(XmlWriter writer)
        {
            writer.WriteStartElement("PGPage_Block");
            ArrayList assetIdList;
            assetIdList = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.PG_PAGE });
            foreach (long assetId in assetIdList)
            {
                WritePGPage(writer, assetId);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes every EFFECT_SEQUENCE asset inside EffectSequence_Block. As in the other block
        /// writers, ids are unboxed to long.
        /// </summary>
        protected void WriteEffectSequenceBlock(XmlWriter writer)
        {
            writer.WriteStartElement("EffectSequence_Block");
            ArrayList assetIdList;
            assetIdList = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.EFFECT_SEQUENCE });
            foreach (long assetId in assetIdList)
            {
                WriteEffectSequence(writer, assetId);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes every WINDOW asset inside Window_Block, in the order the accessor returns the
        /// ids.
        /// </summary>
        protected void WriteWindowBlock(XmlWriter writer)
        {
            writer.WriteStartElement("Window_Block");
            ArrayList assetIdList;
            assetIdList = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.WINDOW });
            foreach (long assetId in assetIdList)
            {
                WriteWindow(writer, assetId);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes every EFFECT asset inside Effect_Block. An empty id list leaves an empty
        /// Effect_Block element.
        /// </summary>
        protected void WriteEffectBlock(XmlWriter writer)
        {
            writer.WriteStartElement("Effect_Block");
            ArrayList assetIdList;
            assetIdList = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.EFFECT });
            foreach (long assetId in assetIdList)
            {
                WriteEffect(writer, assetId);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Collects COMPOSITION_OBJECT asset ids and writes each one with WriteComposition inside
        /// Composition_Block. This is the last of these single-type block writers.
        /// </summary>
        protected void WriteCompositionBlock(XmlWriter writer)
        {
            writer.WriteStartElement("Composition_Block");
            ArrayList assetIdList;
            assetIdList = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.COMPOSITION_OBJECT });
            foreach (long assetId in assetIdList)
            {
                WriteComposition(writer, assetId);
            }
            writer.WriteEndElement();
        }
    }
}
