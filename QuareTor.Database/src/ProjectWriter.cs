/*
 * Serializes the project data held by a DataSetAccessor into an indented UTF-8 XML file with a
 * single AuthoringDBFile root. Write opens the file and WriteDocument frames the root.
 * WriteContentOfDocumentV1 then emits the top-level blocks in a fixed order; the asset blocks
 * fetch IDs from the accessor, load each record by ID and hand it to a per-type writer that nests
 * codec-specific sub-elements. The version in m_specifiedVersion is chosen by SetSpecifiedVersion
 * at the start of every Write and reassigned from the project description once ProjectInfo is
 * written, so it is state shared across one call. Most optional fields reach
 * InternalWriteElementString together with a presence flag or a null test.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text;

using QuareTor.Common;
using QuareTor.Database.DataSet;

namespace QuareTor.Database
{
    public partial class ProjectWriter
    {
        /// <summary>
        /// The one version this writer recognizes; WritableVersions lists it alone, and
        /// SetSpecifiedVersion falls back to it for any other input.
        /// </summary>
        private const string _defaultVersion = "0.9.11.0006";
        /// <summary>
        /// The only data source: every block reads through it, and it is taken as given from the
        /// constructor. A null accessor therefore throws NullReferenceException at the first block
        /// that queries it, WriteProjectInfoBlock.
        /// </summary>
        protected DataSetAccessor m_dataSetAccessor;
        /// <summary>
        /// Version written into ProjectInfo/ApplicationVersion. It is reset at the start of each
        /// Write and reassigned after ProjectInfo is closed, so its value depends on where in the
        /// write sequence it is read.
        /// </summary>
        private string m_specifiedVersion;

        public string DefaultVersion { get { return _defaultVersion; } }
        /// <summary>
        /// A fresh one-element array is built on every call, so changing the returned array affects
        /// neither the writer nor SetSpecifiedVersion's check.
        /// </summary>
        public string[] WritableVersions { get { return new string[]{_defaultVersion}; } }

        /// <summary>
        /// Starts from the default so m_specifiedVersion is non-null even before the first Write.
        /// </summary>
        public ProjectWriter(DataSetAccessor dataSetAccessor)
        {
            m_specifiedVersion = _defaultVersion;
            m_dataSetAccessor = dataSetAccessor;
        }
        
        public void Write(string path)
        {
            // Writes with the default version; the path goes straight to XmlTextWriter, which
            // creates the file or overwrites an existing one.
            Write(path, _defaultVersion);
        }
        
        /// <summary>
        /// Selects the version first so ProjectInfo sees it, then streams the whole document. The
        /// finally block closes the writer even when a block throws; in that case the file keeps
        /// whatever was written before the failure.
        /// </summary>
        public void Write(string path, string version)
        {
            SetSpecifiedVersion(version);
            // Declared outside the try so finally can reach it. It stays null if the constructor
            // throws (bad path, no access), and the null check then skips Close, so the
            // constructor's exception propagates unchanged.
            XmlTextWriter writer = null;
            try
            {
                writer = new XmlTextWriter(path, Encoding.UTF8);
                // Indented formatting only adds whitespace between elements and does not change
                // element content.
                writer.Formatting = Formatting.Indented;
                WriteDocument(writer);
            }
            finally
            {
                // Close flushes buffered output and releases the file handle; without it the tail
                // of the document could stay unwritten and the file would stay locked.
                if (writer != null)
                    writer.Close();
            }
        }
        
        /// <summary>
        /// Resets to the default, then accepts the argument only on an exact, case-sensitive match
        /// with a WritableVersions entry. Because that list holds only the default, every input
        /// leaves m_specifiedVersion equal to the default. For example, "1.0" is rejected, and null
        /// is rejected too because string.Equals(null, v) is false.
        /// </summary>
        protected void SetSpecifiedVersion(string version)
        {
            // The reset makes the result independent of earlier calls; without it, a rejected
            // version would keep the value left by the previous Write or by the ProjectInfo step.
            m_specifiedVersion = _defaultVersion;
            foreach (string v in WritableVersions)
            {
                if(string.Equals(version,v))
                {
                    m_specifiedVersion = version;
                    break;
                }
            }
        }
        
        /// <summary>
        /// WriteStartDocument emits the XML declaration, and WriteEndDocument closes any elements
        /// still open, so the document is complete once this returns.
        /// </summary>
        protected void WriteDocument(XmlWriter writer)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("AuthoringDBFile");
            WriteContentOfDocumentV1(writer);
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }
        
        /// <summary>
        /// The child order of AuthoringDBFile follows this call sequence exactly. The method is
        /// virtual, so a derived writer can change the set or order of blocks. Blocks after
        /// WriteProjectInfoBlock see m_specifiedVersion as reassigned from the project description.
        /// </summary>
        protected virtual void WriteContentOfDocumentV1(XmlWriter writer)
        {
            WriteDBFileInfoBlock(writer);
            WriteProjectInfoBlock(writer);
            WriteAssetBlock(writer);
            WritePGIGTextSTBlock(writer);
            WriteFolderBlock(writer);
            WritePlayListBlock(writer);
            WritePlayItemBlock(writer);
            WritePLMarkBlock(writer);
            WriteSubPathBlock(writer);
            WriteSubPlayItemBlock(writer);
            WriteClipInfoBlock(writer);
            WriteDownMixCoefficientBlock(writer);
            WriteUOMaskTableBlock(writer);
            WritePiPMetadataBlock(writer);
            WriteSkInfoBlock(writer);
            WriteIndexBlock(writer);
            WriteCmdListBlock(writer);
            WriteGPRListBlock(writer);
            WriteLayoutBlock(writer);
            WriteMUXInfoBlock(writer);
            WriteDownloaderInfoBlock(writer); 
            WriteScenarioInfoBlock(writer);
            WriteBDJavaBlock(writer);
            WriteSimulatorInfoBlock(writer);
            WriteFileRecordBlock(writer);
            WriteAACSInfoBlock(writer);
            WriteCPCMFBlock(writer);
        }

        /// <summary>
        /// Emits an empty DBFileInfo element whose DBFileType attribute is the enum member name
        /// produced by ToString (Standard here), not its numeric value. The method is virtual, so
        /// derived writers can mark another format.
        /// </summary>
        protected virtual void WriteDBFileInfoBlock(XmlWriter writer)
        {
            writer.WriteStartElement("DBFileInfo");
            writer.WriteAttributeString("DBFileType", DBFileFormat.Standard.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Every ProjectInfo child is optional. Flagged fields use the project's Is…Flg getters,
        /// and fields without a flag are tested for null instead. The three graph parameter blocks
        /// sit between DiscID and LanguageCode.
        /// </summary>
        protected void WriteProjectInfoBlock(XmlWriter writer)
        {
            // Write Project Desc
            ProjectDesc project = m_dataSetAccessor.GetProjectDesc();
            writer.WriteStartElement("ProjectInfo");
            // Writes the version chosen by SetSpecifiedVersion for this call, not the version
            // stored in the project; the project's flag decides only whether the element appears.
            InternalWriteElementString(writer, project.IsApplicationVersionFlg() ,"ApplicationVersion" , m_specifiedVersion);
            InternalWriteElementString(writer, project.IsBdRomVersionFlg(), "BDROMVersion", project.GetBdRomVersion());
            InternalWriteElementString(writer, project.IsProjectNameFlg(), "ProjectName", project.GetProjectName());
            InternalWriteElementString(writer, project.IsDiscTitleNameFlg(), "DiscTitleName", project.GetDiscTitleName());
            InternalWriteElementString(writer, project.IsContentsOwnerFlg(), "ContentsOwner", project.GetContentsOwner());
			InternalWriteElementString(writer, project.IsDiscNumberFlg(),"DiscNumber", project.GetDiscNumber());
            InternalWriteElementString(writer, project.IsManufacturerNameFlg(), "ManufacturerName", project.GetManufacturerName());
            InternalWriteElementString(writer, project.IsAuthorNameFlg(), "AuthorName", project.GetAuthorName());
			InternalWriteElementString(writer, project.IsOutputPathFlg(), "OutputPath", project.GetOutputPath());
			InternalWriteElementString(writer, project.IsEncodePathFlg(), "EncodePath", project.GetEncodePath());
            InternalWriteElementString(writer, project.IsSimulatePathFlg(), "SimulatePath", project.GetSimulatePath());
            // These fields have no presence flag, so a null getter result stands for absence.
            InternalWriteElementString(writer, project.GetOrganizationID() != null, "OrganizationID", project.GetOrganizationID());
            InternalWriteElementString(writer, project.GetDiscID() != null, "DiscID", project.GetDiscID());
            // Each graph block is nested inside ProjectInfo and is left out entirely when its
            // parameter object is null.
            if (project.GetIgGraphParam() != null)
                WriteIgGraphParamInfo(writer, project.GetIgGraphParam());
            if (project.GetPgGraphParam() != null)
                WritePgGraphParamInfo(writer, project.GetPgGraphParam());
            if (project.GetTextStGraphParam() != null)
                WriteTextSTGraphParamInfo(writer, project.GetTextStGraphParam());
            InternalWriteElementString(writer, project.GetLanguageCode() != null, "LanguageCode", project.GetLanguageCode());
            writer.WriteEndElement();
            // Runs after ProjectInfo is closed, so the ApplicationVersion element above already
            // holds the earlier choice. The stored version passes through the same whitelist, so
            // an unlisted value such as "1.2" still yields the default.
            if (project.IsApplicationVersionFlg())
                SetSpecifiedVersion(project.GetApplicationVersion());
        }

        /// <summary>
        /// Writes the same four fields as the PG variant; only the wrapper element name differs.
        /// The XmlConvert.ToString arguments are evaluated before InternalWriteElementString runs,
        /// so each getter is called even when its flag is false.
        /// </summary>
        protected void WriteIgGraphParamInfo(XmlWriter writer, DbGraphParamInfo graph)
        {
            writer.WriteStartElement("IgGraphParamInfo");
            InternalWriteElementString(writer, graph.IsHorizontalSizeFlg(), "HorizontalSize", XmlConvert.ToString(graph.GetHorizontalSize()));
            InternalWriteElementString(writer, graph.IsVerticalSizeFlg(), "VerticalSize", XmlConvert.ToString(graph.GetVerticalSize()));
            InternalWriteElementString(writer, graph.IsVideoFrameRateFlg(), "VideoFrameRate", XmlConvert.ToString(graph.GetVideoFrameRate()));
            InternalWriteElementString(writer, graph.IsProgressiveInterlaceFlg(), "ProgressiveInterlace", XmlConvert.ToString(graph.GetProgressiveInterlace()));
            writer.WriteEndElement();
        }

        protected void WritePgGraphParamInfo(XmlWriter writer, DbGraphParamInfo graph)
        {
            writer.WriteStartElement("PgGraphParamInfo");
            InternalWriteElementString(writer, graph.IsHorizontalSizeFlg(), "HorizontalSize", XmlConvert.ToString(graph.GetHorizontalSize()));
            InternalWriteElementString(writer, graph.IsVerticalSizeFlg(), "VerticalSize", XmlConvert.ToString(graph.GetVerticalSize()));
            InternalWriteElementString(writer, graph.IsVideoFrameRateFlg(), "VideoFrameRate", XmlConvert.ToString(graph.GetVideoFrameRate()));
            InternalWriteElementString(writer, graph.IsProgressiveInterlaceFlg(), "ProgressiveInterlace", XmlConvert.ToString(graph.GetProgressiveInterlace()));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Follows the IG/PG layout and adds TextSTCharactorCode as the last child.
        /// </summary>
        protected void WriteTextSTGraphParamInfo(XmlWriter writer, DbTextSTGraphParamInfo graph)
        {
            writer.WriteStartElement("TextSTGraphParamInfo");
            InternalWriteElementString(writer, graph.IsHorizontalSizeFlg(), "HorizontalSize", XmlConvert.ToString(graph.GetHorizontalSize()));
            InternalWriteElementString(writer, graph.IsVerticalSizeFlg(), "VerticalSize", XmlConvert.ToString(graph.GetVerticalSize()));
            InternalWriteElementString(writer, graph.IsVideoFrameRateFlg(), "VideoFrameRate", XmlConvert.ToString(graph.GetVideoFrameRate()));
            InternalWriteElementString(writer, graph.IsProgressiveInterlaceFlg(), "ProgressiveInterlace", XmlConvert.ToString(graph.GetProgressiveInterlace()));
            InternalWriteElementString(writer, graph.IsCharactorCodeFlg(), "TextSTCharactorCode", XmlConvert.ToString(graph.GetCharactorCode()));
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// Writes all eight asset categories in a fixed order inside Asset_Block. A category with
        /// no assets still produces its wrapper, because WriteEndElement on a childless element
        /// writes the short form, such as &lt;AudioInfo /&gt;.
        /// </summary>
        protected virtual void WriteAssetBlock(XmlWriter writer)
        {
            writer.WriteStartElement("Asset_Block");
            WriteAudioBlock(writer);
            WriteVideoBlock(writer);
            WritePGBlock(writer);
            WriteIGBlock(writer);
            WriteTextSTBlock(writer);
            WriteStillImageBlock(writer);
            WriteSoundBlock(writer);
            WriteFontBlock(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The accessor returns the IDs of all assets of the requested type, and each is fetched
        /// again by ID. The foreach unboxes every entry to long, so the list must hold boxed long
        /// values; a boxed int would throw InvalidCastException.
        /// </summary>
        protected void WriteAudioBlock(XmlWriter writer)
        {
            writer.WriteStartElement("AudioInfo");
            ArrayList audioIDs = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.AUDIO });
            foreach (long audioID in audioIDs)
                WriteAudio(writer, audioID);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Same ID-list pattern as WriteAudioBlock, applied to video assets.
        /// </summary>
        protected void WriteVideoBlock(XmlWriter writer)
        {
            
            writer.WriteStartElement("VideoInfo");
            ArrayList ids = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.VIDEO });
            foreach (long id in ids)
                WriteVideo(writer, id);
            writer.WriteEndElement();
        }
        
        protected void WritePGBlock(XmlWriter writer)
        {
            
            writer.WriteStartElement("PGInfo");
            ArrayList ids = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.PG });
            foreach (long id in ids)
                WritePG(writer, id);
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// Same pattern for IG assets; the other category blocks repeat it with their own object
        /// type and element name.
        /// </summary>
        protected void WriteIGBlock(XmlWriter writer)
        {
            writer.WriteStartElement("IGInfo");
            ArrayList ids = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.IG });
            foreach (long id in ids)
                WriteIG(writer, id);
            writer.WriteEndElement();
        }
        
        protected void WriteTextSTBlock(XmlWriter writer)
        {
            writer.WriteStartElement("TextSTInfo");
            ArrayList ids = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.TEXT_SUBTITLE });
            foreach (long id in ids)
                WriteTextST(writer, id);
            writer.WriteEndElement();
        }
        
        protected void WriteStillImageBlock(XmlWriter writer)
        {
            writer.WriteStartElement("StillImageInfo");
            ArrayList ids = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.STILL_IMAGE });
            foreach (long id in ids)
                WriteStillImage(writer, id);
            writer.WriteEndElement();
        }
        
        protected void WriteSoundBlock(XmlWriter writer)
        {
            writer.WriteStartElement("SoundInfo");
            ArrayList ids = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.SOUND });
            foreach (long id in ids)
                WriteSound(writer, id);
            writer.WriteEndElement();
        }
        
        protected void WriteFontBlock(XmlWriter writer)
        {
            writer.WriteStartElement("FontInfo");
            ArrayList ids = m_dataSetAccessor.GetAssetIdListByDbDataObjectTypes(new DbDataObjectType[] { DbDataObjectType.FONT });
            foreach (long id in ids)
                WriteFont(writer, id);
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// Attributes are written before any child, because XmlWriter rejects WriteAttributeString
        /// once element content has started. Name, ParentFolderID, IsVirtual, FileSize, FileTime
        /// and IsCreateAUMap are written unconditionally; the rest depend on flags or null tests.
        /// </summary>
        protected void WriteAudio(XmlWriter writer, long id)
        {
            DbAudio audio = m_dataSetAccessor.GetDbAudioByID(id);
            writer.WriteStartElement("Audio");
            writer.WriteAttributeString("ID", XmlConvert.ToString(audio.GetId()));
            // The encode type is written as the enum's numeric value, unlike DBFileType, which
            // uses the member name.
            writer.WriteAttributeString("EncodeType", XmlConvert.ToString((int)audio.GetDbEncodeType()));
            writer.WriteAttributeString("UpdateFlag", XmlConvert.ToString(audio.GetIsUpdate()));

            InternalWriteElementString(writer, audio.GetFilePath() != null, "FilePath", audio.GetFilePath());
            writer.WriteElementString("Name", audio.GetName());
            writer.WriteElementString("ParentFolderID", XmlConvert.ToString(audio.GetParentFolderId()));
            writer.WriteElementString("IsVirtual", XmlConvert.ToString(audio.GetIsVirtual()));
            writer.WriteElementString("FileSize", XmlConvert.ToString(audio.GetFileSize()));
            writer.WriteElementString("FileTime", audio.GetFileTime());
            writer.WriteElementString("IsCreateAUMap", XmlConvert.ToString(audio.GetIsCreateAUMap()));
            InternalWriteElementString(writer, audio.IsBitRateFlg(), "BitRate", XmlConvert.ToString(audio.GetBitRate()));
            InternalWriteElementString(writer, audio.IsFrameRateFlg(), "FrameRate", XmlConvert.ToString(audio.GetFrameRate()));
            InternalWriteElementString(writer, audio.IsDataStartTimeFlg(), "DataStartTime", XmlConvert.ToString(audio.GetDataStartTime()));
            InternalWriteElementString(writer, audio.IsSamplingFrequencyFlg(), "SamplingFrequency", XmlConvert.ToString(audio.GetSamplingFrequency()));
            // ISRC is nested inside Audio and left out when the record has none.
            if (audio.GetIsrc() != null)
                WriteISRC(writer, audio.GetIsrc());
            InternalWriteElementString(writer, audio.IsNumOfChannelFlg(), "NumOfChannel", XmlConvert.ToString(audio.GetNumOfChannel()));
            InternalWriteElementString(writer, audio.GetLanguageCode() != null, "LanguageCode", audio.GetLanguageCode());
            InternalWriteElementString(writer, audio.IsDurationFlg(), "Duration", XmlConvert.ToString(audio.GetDuration()));
            InternalWriteElementString(writer, audio.GetEsFilePath() != null, "EsFilePath", audio.GetEsFilePath());

            // The encode type selects the codec sub-element, and the record is cast to the
            // matching subclass; if the runtime object is not that subclass, the cast throws
            // InvalidCastException. Encode types without a case get no codec sub-element.
            switch (audio.GetDbEncodeType())
            {
                // Wave
                case DbEncodeType.Audio_Wave:
                    WriteWaveInfo(writer, (DbAudioWave)audio);
                    break;
                // AC3
                case DbEncodeType.Audio_AC3:
                    WriteAC3Info(writer, (DbAudioAc3)audio);
                    break;
                // DTS
                case DbEncodeType.Audio_DTS:
                    WriteDTSInfo(writer, (DbAudioDts)audio);
                    break;
                // Dolby Lossless
                case DbEncodeType.Audio_DolbyLossless:
                    // Passing DbAudioDDLossless to WriteAC3Info compiles only because it converts
                    // to DbAudioAc3; the lossless-specific data is then added inside AC3Info by
                    // that method's own encode-type check.
                    WriteAC3Info(writer, (DbAudioDDLossless)audio);
                    break;
                // Dolby Digital Plus
                case DbEncodeType.Audio_DolbyDigitalPlus_Primary:
                case DbEncodeType.Audio_DolbyDigitalPlus_Secondary:
                    WriteAC3Info(writer, (DbAudioDDPlus)audio);
                    break;
                // DTS-HD
                case DbEncodeType.Audio_DTSHD:
                // Both DTS-HD encode types share WriteDTSInfo, which re-checks the encode type to
                // nest DTSHDInfo.
                case DbEncodeType.Audio_DTSHDLBR_Secondary:
                    WriteDTSInfo(writer, (DbAudioDtsHD)audio);
                    break;
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Each ISRC part is optional and left out when null. Readers must match the element names
        /// exactly as spelled here, including recoding_year and recoding_number.
        /// </summary>
        protected void WriteISRC(XmlWriter writer, DbIsrc isrc)
        {
            writer.WriteStartElement("ISRC");
            InternalWriteElementString(writer, isrc.GetCountryCode() != null,
                "country_code", isrc.GetCountryCode());
            InternalWriteElementString(writer, isrc.GetCopyrightHolder() != null,
                "copyright_holder", isrc.GetCopyrightHolder());
            InternalWriteElementString(writer, isrc.GetRecodingYear() != null,
                "recoding_year", isrc.GetRecodingYear());
            InternalWriteElementString(writer, isrc.GetRecodingNumber() != null,
                "recoding_number", isrc.GetRecodingNumber());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Wave-specific fields, each behind its own presence flag.
        /// </summary>
        protected void WriteWaveInfo(XmlWriter writer, DbAudioWave audio)
        {
            writer.WriteStartElement("WaveInfo");
            InternalWriteElementString(writer, audio.IsBitsPerSampleFlg(), "BitsPerSample", XmlConvert.ToString(audio.GetBitsPerSample()));
            InternalWriteElementString(writer, audio.IsChannelAssignmentFlg(), "ChannelAssignment", XmlConvert.ToString(audio.GetChannelAssignment()));
            writer.WriteEndElement();
        }

        /// <summary>
        /// The base AC3 fields are written for plain AC3, Dolby Lossless and both Dolby Digital
        /// Plus types. The encode type then decides which extension, if any, goes inside AC3Info.
        /// For example, DolbyDigitalPlus_Secondary yields Audio &gt; AC3Info &gt; SubStreamInfo,
        /// while plain AC3 gets no extension.
        /// </summary>
        protected void WriteAC3Info(XmlWriter writer, DbAudioAc3 audio)
        {
            writer.WriteStartElement("AC3Info");
            InternalWriteElementString(writer, audio.IsSampleRateCodeFlg(), "sample_rate_code", XmlConvert.ToString(audio.GetSampleRateCode()));
            InternalWriteElementString(writer, audio.IsAcmodFlg(), "acmod", XmlConvert.ToString(audio.GetAcmod()));
            InternalWriteElementString(writer, audio.IsBsidFlg(), "bsid", XmlConvert.ToString(audio.GetBsid()));
            InternalWriteElementString(writer, audio.IsBitRateCodeFlg(), "bit_rate_code", XmlConvert.ToString(audio.GetBitRateCode()));
            InternalWriteElementString(writer, audio.IsBsmodFlg(), "bsmod", XmlConvert.ToString(audio.GetBsmod()));
            InternalWriteElementString(writer, audio.IsFullSvcFlg(), "full_svc", XmlConvert.ToString(audio.GetFullSvc()));
            InternalWriteElementString(writer, audio.IsDsurmodFlg(), "dsurmod", XmlConvert.ToString(audio.GetDsurmod()));
            InternalWriteElementString(writer, audio.IsLfeonFlg(), "lfeon", XmlConvert.ToString(audio.GetLfeon()));
            InternalWriteElementString(writer, audio.IsLangcodFlg(), "langcod", XmlConvert.ToString(audio.GetLangcod()));
            InternalWriteElementString(writer, audio.IsLangcod2Flg(), "langcod2", XmlConvert.ToString(audio.GetLangcod2()));
            InternalWriteElementString(writer, audio.IsFrameSizeCodeFlg(), "frame_size_code", XmlConvert.ToString(audio.GetFrameSizeCode()));
            InternalWriteElementString(writer, audio.IsNumchannelsFlg(), "numchannels", XmlConvert.ToString(audio.GetNumchannels()));
            InternalWriteElementString(writer, audio.IsMainidFlg(), "mainid", XmlConvert.ToString(audio.GetMainid()));
            InternalWriteElementString(writer, audio.IsAsvcflagsFlg(), "asvcflag", XmlConvert.ToString(audio.GetAsvcflags()));
            InternalWriteElementString(writer, audio.IsTextCodeFlg(), "textcode", XmlConvert.ToString(audio.GetTextCode()));
            InternalWriteElementString(writer, audio.GetText() != null, "text", audio.GetText());
            // These casts rely on the encode type matching the runtime subclass, the same
            // assumption WriteAudio's switch makes.
            if (audio.GetDbEncodeType() == DbEncodeType.Audio_DolbyDigitalPlus_Primary
                || audio.GetDbEncodeType() == DbEncodeType.Audio_DolbyDigitalPlus_Secondary)
            {
                WriteDDPlusInfo(writer, (DbAudioDDPlus)audio);
            }
            else if (audio.GetDbEncodeType() == DbEncodeType.Audio_DolbyLossless)
            {
                WriteDDLosslessInfo(writer, (DbAudioDDLossless)audio);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// DTSHDInfo is nested inside DTSInfo rather than placed beside it, so a DTS-HD record
        /// yields Audio &gt; DTSInfo &gt; DTSHDInfo.
        /// </summary>
        protected void WriteDTSInfo(XmlWriter writer, DbAudioDts audio)
        {
            writer.WriteStartElement("DTSInfo");
            InternalWriteElementString(writer, audio.IsNumberOfPCMSampleBlocksFlg(), "NumberOfPCMSampleBlocks", XmlConvert.ToString(audio.GetNumberOfPCMSampleBlocks()));
            InternalWriteElementString(writer, audio.IsChannelArrangementFlg(), "ChannelArrangement", XmlConvert.ToString(audio.GetChannelArrangement()));
            InternalWriteElementString(writer, audio.IsLowFrequencyEffectsFlagFlg(), "LowFrequencyEffectsFlag", XmlConvert.ToString(audio.GetLowFrequencyEffectsFlag()));
            InternalWriteElementString(writer, audio.IsIsUsedCoreEXTAudioFlg(), "IsUsedCoreEXTAudio", XmlConvert.ToString(audio.GetIsUsedCoreEXTAudio()));
            InternalWriteElementString(writer, audio.IsCoreEXTAudioTypeFlg(), "CoreEXTAudioType", XmlConvert.ToString(audio.GetCoreEXTAudioType()));
            InternalWriteElementString(writer, audio.IsCoreEXTChannelArrangementFlg(), "CoreEXTChannelArrangement", XmlConvert.ToString(audio.GetCoreEXTChannelArrangement()));
            InternalWriteElementString(writer, audio.IsCoreEXTSamplingFrequencyFlg(), "CoreEXTSamplingFrequency", XmlConvert.ToString(audio.GetCoreEXTSamplingFrequency()));
            if (audio.GetDbEncodeType() == DbEncodeType.Audio_DTSHD
                || audio.GetDbEncodeType() == DbEncodeType.Audio_DTSHDLBR_Secondary)
            {
                WriteDTSHDInfo(writer, (DbAudioDtsHD)audio);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Lossless data is written as MLPStreamInfo inside AC3Info.
        /// </summary>
        protected void WriteDDLosslessInfo(XmlWriter writer, DbAudioDDLossless audio)
        {
            writer.WriteStartElement("MLPStreamInfo");
            ArrayList subMLPFilePaths = audio.GetSubMLPFilePaths();
            // The wrapper is left out for a null or empty list, but a list holding only null or
            // empty strings still produces an empty SubMLPFilePaths element. For example,
            // ["a.mlp", "", null] produces one SubMLPFilePath child.
            if (subMLPFilePaths != null && subMLPFilePaths.Count > 0)
            {
                writer.WriteStartElement("SubMLPFilePaths");
                // Each entry is cast to string by the foreach; a non-string entry throws
                // InvalidCastException.
                foreach (string subMLPFilePath in subMLPFilePaths)
                {
                    if (subMLPFilePath != null && ! subMLPFilePath.Equals(string.Empty))
                        writer.WriteElementString("SubMLPFilePath", subMLPFilePath);
                }
                writer.WriteEndElement();
            }
            InternalWriteElementString(writer, audio.IsSubSamplingFrequencyCodeFlg(), "SubSamplingFrequencyCode", XmlConvert.ToString(audio.GetSubSamplingFrequencyCode()));
            InternalWriteElementString(writer, audio.IsSubNumberOfSubStreamFlg(), "SubNumberOfSubStreams", XmlConvert.ToString(audio.GetSubNumberOfSubStream()));
            InternalWriteElementString(writer, audio.IsSubChannelAssignmentCodeFlg(), "SubChannelAssignmentCode", XmlConvert.ToString(audio.GetSubChannelAssignmentCode()));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Dolby Digital Plus substream fields, nested inside AC3Info.
        /// </summary>
        protected void WriteDDPlusInfo(XmlWriter writer, DbAudioDDPlus audio)
        {
            writer.WriteStartElement("SubStreamInfo");
            InternalWriteElementString(writer, audio.IsSubFrameSizeFlg(), "SubFrameSize", XmlConvert.ToString(audio.GetSubFrameSize()));
            InternalWriteElementString(writer, audio.IsSubAcmodFlg(), "SubAcmod", XmlConvert.ToString(audio.GetSubAcmod()));
            InternalWriteElementString(writer, audio.IsSubChannelMapFlg(), "SubChannelMap", XmlConvert.ToString(audio.GetSubChannelMap()));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Extension fields shared by the two DTS-HD encode types.
        /// </summary>
        protected void WriteDTSHDInfo(XmlWriter writer, DbAudioDtsHD audio)
        {
            writer.WriteStartElement("DTSHDInfo");
            InternalWriteElementString(writer, audio.IsExSamplingFrequencyFlg(), "ExSamplingFrequency", XmlConvert.ToString(audio.GetExSamplingFrequency()));
            InternalWriteElementString(writer, audio.IsExNumberOfChannelsFlg(), "ExNumberOfChannels", XmlConvert.ToString(audio.GetExNumberOfChannels()));
            InternalWriteElementString(writer, audio.IsExChannelArrangementFlg(), "ExChannelArrangement", XmlConvert.ToString(audio.GetExChannelArrangement()));
            InternalWriteElementString(writer, audio.IsExtensionAssignment1Flg(), "ExtensionAssignment1", XmlConvert.ToString(audio.GetExtensionAssignment1()));
            InternalWriteElementString(writer, audio.IsExtensionAssignment2Flg(), "ExtensionAssignment2", XmlConvert.ToString(audio.GetExtensionAssignment2()));
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// Follows WriteAudio's layout, but chooses the codec block by runtime type through is
        /// checks rather than by encode type. A mismatched encode type therefore cannot cause a
        /// cast failure here, and a video matching none of the three types gets no codec block.
        /// </summary>
        protected void WriteVideo(XmlWriter writer, long id)
        {
            DbVideo video = m_dataSetAccessor.GetDbVideoByID(id);
            writer.WriteStartElement("Video");
            writer.WriteAttributeString("ID", XmlConvert.ToString(video.GetId()));
            writer.WriteAttributeString("EncodeType", XmlConvert.ToString((int)video.GetDbEncodeType()));
            // Attributes again precede every child element, as XmlWriter requires.
            writer.WriteAttributeString("UpdateFlag", XmlConvert.ToString(video.GetIsUpdate()));

            InternalWriteElementString(writer, video.GetFilePath() != null, "FilePath", video.GetFilePath());
            writer.WriteElementString("Name", video.GetName());
            writer.WriteElementString("ParentFolderID", XmlConvert.ToString(video.GetParentFolderId()));
            writer.WriteElementString("IsVirtual", XmlConvert.ToString(video.GetIsVirtual()));
            writer.WriteElementString("FileSize", XmlConvert.ToString(video.GetFileSize()));
            writer.WriteElementString("FileTime", video.GetFileTime());
            writer.WriteElementString("IsCreateAUMap", XmlConvert.ToString(video.GetIsCreateAUMap()));
            InternalWriteElementString(writer, video.IsVideoFormatFlg(), "VideoFormat", XmlConvert.ToString(video.GetVideoFormat()));
            InternalWriteElementString(writer, video.IsHorizontalSizeFlg(), "HorizontalSize", XmlConvert.ToString(video.GetHorizontalSize()));
            InternalWriteElementString(writer, video.IsVerticalSizeFlg(), "VerticalSize", XmlConvert.ToString(video.GetVerticalSize()));
            // Time codes go through InternalWriteTimeCode without a flag argument, so any presence
            // rule for them lives in that helper.
            InternalWriteTimeCode(writer, "DataStartTime", video.GetDataStartTime());
            InternalWriteTimeCode(writer, "DataEndTime", video.GetDataEndTime());
            InternalWriteElementString(writer, video.IsNumOfFramesFlg(), "NumOfFrames", XmlConvert.ToString(video.GetNumOfFrames()));
            InternalWriteElementString(writer, video.IsIsDropFramesFlg(), "IsDropFrames", XmlConvert.ToString(video.GetIsDropFrames()));
            InternalWriteElementString(writer, video.IsAspectRatioFlg(), "AspectRatio", XmlConvert.ToString(video.GetAspectRatio()));
            InternalWriteElementString(writer, video.IsBitRateFlg(), "BitRate", XmlConvert.ToString(video.GetBitRate()));
            InternalWriteElementString(writer, video.IsFrameRateFlg(), "FrameRate", XmlConvert.ToString(video.GetFrameRate()));
            InternalWriteElementString(writer, video.GetMuiFile() != null, "MUIFile", video.GetMuiFile());
            if (video.GetIsrc() != null)
                WriteISRC(writer, video.GetIsrc());

            InternalWriteElementString(writer, video.IsBClosedCaptionInsertFlgFlg(), "bClosedCaptionInsertFlg", XmlConvert.ToString(video.GetBClosedCaptionInsertFlg() ));
            InternalWriteElementString(writer, video.GetCcDataFilePath() != null, "CCDataFilePath", video.GetCcDataFilePath());
            // Closed caption data is also passed without a flag, leaving presence handling to the
            // helper.
            InternalWriteClosedCaption(writer, video.GetClosedCaption() );
            InternalWriteElementString(writer, video.IsVideoTypeFlg(), "VideoType", XmlConvert.ToString(video.GetVideoType()));
            ArrayList esFilePathList = video.GetEsFilePathList();
            // The list is written only when non-empty, so a null list and an empty list both
            // produce no EsFilePathList element.
            if ( esFilePathList != null && esFilePathList.Count != 0 )
            {
                WriteEsFilePathList(writer, video.GetEsFilePathList() );
            }
            InternalWriteElementString(writer, video.IsMultiEsFlagFlg(), "MultiEsFlag", XmlConvert.ToString(video.GetMultiEsFlag()));
            // The checks run in order and stop at the first match; if one of these types derived
            // from another, only the first listed block would be written.
            if (video is DbMpeg2)
            {
                WriteMPEG2Info(writer, (DbMpeg2)video);
            }
            else if (video is DbMpeg4Avc)
            {
                WriteMPEG4AVCInfo(writer, (DbMpeg4Avc)video);
            }
            else if (video is DbVC1)
            {
                WriteVC1Info(writer, (DbVC1)video);
            }
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// Writes entries as given, without the null or empty filtering that WriteDDLosslessInfo
        /// applies.
        /// </summary>
        protected void WriteEsFilePathList(XmlWriter writer, ArrayList esFilePathList)
        {
            writer.WriteStartElement("EsFilePathList");
            // Each element is cast to string by the foreach; a non-string element throws
            // InvalidCastException.
            foreach (string esFilePath in esFilePathList)
            {
                writer.WriteElementString("EsFilePath", esFilePath);
            }
            writer.WriteEndElement();
        }
    }
}
