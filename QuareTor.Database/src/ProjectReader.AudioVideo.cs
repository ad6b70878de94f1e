/*
 * Reads the font, audio, video and presentation-graphics blocks of a project XML file through a
 * SafeXmlTextReader and turns them into database objects. Each block reader first checks that the
 * reader sits on its expected element and does nothing otherwise. It then skips an empty element,
 * or loops over the children: a per-type analyze table gets the first chance at each child, named
 * sub-blocks go to nested reader methods, and all other nodes are skipped. ReadAudio, ReadVideo
 * and ReadPG build the object from its ID, EncodeType and UpdateFlag attributes and read its
 * children. They then pass stored paths through ConvertPath and date fields through
 * ConvertDateTime, and only afterwards hand the object to m_dataSetAccessor. The ReadContentOf
 * helpers read only between tags that their caller consumes.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;
using QuareTor.Common;
using QuareTor.Database.DataSet;

namespace QuareTor.Database {
    /// <summary>
    /// the reader of database from project.
    /// </summary>
    public partial class ProjectReader {
        #region Font Info Section
        /// <summary>
        /// read font info block
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadFontBlock(SafeXmlTextReader reader) {
            // MoveToContent first moves past whitespace, comments and processing instructions, so
            // the name test sees the real next node. With any other element the method returns
            // without consuming it, leaving that element for the caller.
            if(reader.MoveToContent() == XmlNodeType.Element
                && string.Equals(reader.Name, "FontInfo")) {

                // if element is empty.
                // if attributes are not existed, values are treated as default values or error values.
                if(reader.IsEmptyElement) {
                    // An empty <FontInfo/> has no end tag. ReadStartElement followed by the loop
                    // and ReadEndElement would therefore run on into the parent's content and
                    // consume the parent's end tag, so Skip consumes the empty element as a whole
                    // instead.
                    reader.Skip();
                    return;
                }

                // read start element.
                reader.ReadStartElement("FontInfo");

                // Loops until the FontInfo end tag. Each Font child goes to ReadFont, and the loop
                // relies on that call moving the reader past the element; otherwise the same node
                // would be seen again.
                while(reader.MoveToContent() != XmlNodeType.EndElement) {
                    if(reader.NodeType == XmlNodeType.Element) {
                        if(string.Equals(reader.Name, "Font")) {
                            this.ReadFont(reader);
                        } else {
                            // Elements other than Font are ignored rather than rejected, so
                            // unknown children do not stop the read.
                            reader.Skip();
                        }
                    } else {
                        // Text and other non-element nodes are skipped one at a time so the loop
                        // always advances.
                        reader.Skip();
                    }
                }
                // read end element.
                reader.ReadEndElement();
            }
            return;
        }
        #endregion Font Info Section

        #region DateTime Conversion Section
        /// <summary>
        /// convert the datetime field
        /// </summary>
        /// <param name="obj">an object being converted</param>
        private void ConvertDateTime(object obj) {
            // Tests the object's type in a fixed order and rewrites only the one date field that
            // type carries, using m_convert with ConvertType.DateTime. The first matching test
            // wins, and an object of none of these types is left untouched.
            try {
                if(obj is DbAssetBase) {
                    DbAssetBase asset = (DbAssetBase)obj;
                    // A null field stays null; only a present value is converted and written back
                    // through the setter.
                    if(asset.GetFileTime() != null) {
                        asset.SetFileTime(m_convert.Convert(asset.GetFileTime(), DBConverter.ConvertType.DateTime));
                    }
                } else if(obj is MuxFileInfo) {
                    MuxFileInfo mux = (MuxFileInfo)obj;
                    if(mux.GetDataOfCreate() != null) {
                        // For MuxFileInfo the converted value is the one behind GetDataOfCreate
                        // and SetDataOfCreate rather than a file time.
                        mux.SetDataOfCreate(m_convert.Convert(mux.GetDataOfCreate(), DBConverter.ConvertType.DateTime));
                    }
                } else if(obj is DbBDJObject) {
                    DbBDJObject bdjObject = (DbBDJObject)obj;
                    if(bdjObject.GetFileTime() != null) {
                        bdjObject.SetFileTime(m_convert.Convert(bdjObject.GetFileTime(), DBConverter.ConvertType.DateTime));
                    }
                } else if(obj is DbJar) {
                    DbJar jar = (DbJar)obj;
                    if(jar.GetFileTime() != null) {
                        jar.SetFileTime(m_convert.Convert(jar.GetFileTime(), DBConverter.ConvertType.DateTime));
                    }
                }
            } catch {
                // Any exception from the getter, the conversion or the setter is swallowed. When
                // the conversion throws, the setter is never reached, so the field keeps the value
                // read from the XML and the project read carries on.
                return;
            }
            return;
        }
        #endregion DateTime Conversion Section

        #region Audio Info Section
        /// <summary>
        /// read audio info block
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadAudio(SafeXmlTextReader reader) {
            // Attributes are read here, before ReadStartElement, because they belong to the start
            // tag and can no longer be reached once the reader moves into the content.
            if(reader.MoveToContent() == XmlNodeType.Element
                && string.Equals(reader.Name, "Audio")) {

                // read the header data
                long id = -1;
                // Values used when an attribute is missing: the ID stays -1, the UpdateFlag stays
                // false, and the EncodeType stays Unknown, which makes the switch below create
                // nothing so the whole element is skipped.
                DbEncodeType encodeType = DbEncodeType.Unknown;
                bool flag = false;

                if(reader.MoveToAttribute("ID")) {
                    // XmlConvert parses with XML rules, so a value such as "12a" throws
                    // FormatException and aborts the read of this element and its caller.
                    id = XmlConvert.ToInt64(reader.Value);
                }
                if(reader.MoveToAttribute("EncodeType")) {
                    // The integer is cast to DbEncodeType without a range check. A number that
                    // matches no case below falls to the default branch.
                    encodeType = (DbEncodeType)XmlConvert.ToInt32(reader.Value);
                }
                if(reader.MoveToAttribute("UpdateFlag")) {
                    // XmlConvert.ToBoolean accepts only true, false, 1 or 0, ignoring surrounding
                    // whitespace; anything else throws FormatException.
                    flag = XmlConvert.ToBoolean(reader.Value);
                }

                DbAudio audio = null;
                // The EncodeType picks the concrete subclass. The two DTS-HD kinds share
                // DbAudioDtsHD, and the two Dolby Digital Plus kinds share DbAudioDDPlus, each
                // told its exact kind through the constructor. For example,
                // Audio_DTSHDLBR_Secondary creates a DbAudioDtsHD built with that same value.
                switch(encodeType) {
                case DbEncodeType.Audio_Wave:
                    audio = new DbAudioWave();
                    break;
                case DbEncodeType.Audio_AC3:
                    audio = new DbAudioAc3();
                    break;
                case DbEncodeType.Audio_DTS:
                    audio = new DbAudioDts();
                    break;
                case DbEncodeType.Audio_DTSHD:
                case DbEncodeType.Audio_DTSHDLBR_Secondary:
                    audio = new DbAudioDtsHD(encodeType);
                    break;
                case DbEncodeType.Audio_DolbyLossless:
                    audio = new DbAudioDDLossless();
                    break;
                case DbEncodeType.Audio_DolbyDigitalPlus_Primary:
                case DbEncodeType.Audio_DolbyDigitalPlus_Secondary:
                    audio = new DbAudioDDPlus(encodeType);
                    break;
                default:
                    break;
                }

                if(audio == null) {
                    // Unknown or non-audio encode types produce no object. MoveToElement brings
                    // the reader back from the last attribute it visited to the element itself, so
                    // Skip discards the whole Audio subtree, children included, and nothing is
                    // added to the data set.
                    reader.MoveToElement();
                    reader.Skip();
                    return;
                }

                // set audio egundlist id.
                audio.SetId(id);

                // set update flag.
                audio.SetIsUpdate(flag);

                // skip unuse element.
                reader.MoveToElement();

                // read start element.
                reader.ReadStartElement("Audio");

                // Each child element is offered first to AudioAnalyzeTable. A true result means
                // the child was handled, and the loop continues without a Skip, so a handler that
                // returns true must already have moved past the element.
                while(reader.MoveToContent() != XmlNodeType.EndElement) {

                    // Children that the table declines are matched by name. WaveInfo, AC3Info and
                    // DTSInfo cast the object to the subclass chosen from EncodeType, so such a
                    // child only fits an Audio whose EncodeType produced a matching class; with
                    // any other class the cast throws InvalidCastException.
                    if(reader.NodeType == XmlNodeType.Element) {

                        // DbAudio
                        if(AudioAnalyzeTable.Analyze(reader, audio)) {
                            continue;
                        }

                        // read ISRC.
                        if(string.Equals(reader.Name, "ISRC")) {
                            // An empty <ISRC/> carries nothing to read and has no end tag for
                            // ReadEndElement, so it is skipped and no DbIsrc is attached.
                            if(reader.IsEmptyElement) {
                                reader.Skip();
                            } else {
                                // The ISRC children are read by the shared InternalReadContent
                                // helper with ISRCAnalyzeTable. The start and end tags are
                                // consumed here around that call.
                                DbIsrc isrc = new DbIsrc();
                                reader.ReadStartElement("ISRC");
                                this.InternalReadContent(reader, "ISRC", ISRCAnalyzeTable, isrc);
                                reader.ReadEndElement();
                                audio.SetIsrc(isrc);
                            }

                        } else if(string.Equals(reader.Name, "WaveInfo")) {
                            // read wave info.
                            this.ReadWaveInfo(reader, (DbAudioWave)audio);

                        } else if(string.Equals(reader.Name, "AC3Info")) {
                            // read ac3 info.
                            this.ReadAC3Info(reader, (DbAudioAc3)audio);

                        } else if(string.Equals(reader.Name, "DTSInfo")) {
                            // read dts info.
                            this.ReadDTSInfo(reader, (DbAudioDts)audio);

                        } else {
                            // error data.
                            reader.Skip();
                        }
                    } else {
                        // error data.
                        reader.Skip();
                    }
                }

                // convert path.
                if(audio.GetFilePath() != null) {
                    // Paths are converted after the loop, so a value set by any child, including
                    // one handled by the analyze table, passes through ConvertPath exactly once
                    // here. A missing path stays null. All of this happens before the object is
                    // handed to m_dataSetAccessor, and that hand-off comes before the end tag is
                    // read, so an exception in the loop leaves the audio out of the data set.
                    audio.SetFilePath(this.ConvertPath(audio.GetFilePath()));
                }
                if(audio.GetEsFilePath() != null) {
                    // The ES file path is converted independently of the file path, so either may
                    // be present without the other.
                    audio.SetEsFilePath(this.ConvertPath(audio.GetEsFilePath()));
                }

                // convert date time field
                this.ConvertDateTime(audio);

                // add item to data set.
                m_dataSetAccessor.SetDbAudio(audio);

                // read end element.
                reader.ReadEndElement();
            }
            return;
        }

        /// <summary>
        /// read wave info info block
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        /// <param name="audio">a readed audio</param>
        protected void ReadWaveInfo(SafeXmlTextReader reader, DbAudioWave audio) {
            // Called with the reader on the WaveInfo child of an Audio element. It fills the
            // DbAudioWave passed in, in place, rather than creating a new object.
            if(reader.MoveToContent() == XmlNodeType.Element
                && string.Equals(reader.Name, "WaveInfo")) {

                // if element is empty.
                // if attributes are not existed, values are treated as default values or error values.
                if(reader.IsEmptyElement) {
                    // As with the other blocks, an empty element has no end tag to pair with
                    // ReadStartElement, so it is consumed whole and the object keeps its values.
                    reader.Skip();
                    return;
                }

                // read start element.
                reader.ReadStartElement("WaveInfo");

                // Only AudioWaveAnalyzeTable handlers apply here. Every element they decline and
                // every non-element node is skipped, so unknown children are ignored.
                while(reader.MoveToContent() != XmlNodeType.EndElement) {
                    if(reader.NodeType == XmlNodeType.Element) {
                        if(AudioWaveAnalyzeTable.Analyze(reader, audio)) {
                            continue;
                        } else {
                            reader.Skip();
                        }
                    } else {
                        reader.Skip();
                    }
                }
                // read end element.
                reader.ReadEndElement();
            }
            return;
        }

        /// <summary>
        /// read AC3Info
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        /// <param name="audio">a readed audio</param>
        protected void ReadAC3Info(SafeXmlTextReader reader, DbAudioAc3 audio) {
            // Called from ReadAudio for an AC3Info child. This block may contain both plain AC3
            // fields and nested SubStreamInfo and MLPStreamInfo blocks.
            if(reader.MoveToContent() == XmlNodeType.Element
                && string.Equals(reader.Name, "AC3Info")) {

                // if element is empty.
                // if attributes are not existed, values are treated as default values or error values.
                if(reader.IsEmptyElement) {
                    reader.Skip();
                    return;
                }

                // read start element.
                reader.ReadStartElement("AC3Info");

                while(reader.MoveToContent() != XmlNodeType.EndElement) {
                    if(reader.NodeType == XmlNodeType.Element) {
                        // The table is tried first, so a child name it recognizes is never routed
                        // to the sub-block branches below.
                        if(AudioAc3AnalyzeTable.Analyze(reader, audio)) {
                            continue;
                        }

                        if(string.Equals(reader.Name, "SubStreamInfo")) {
                            // SubStreamInfo fields are written onto the same DbAudioAc3 object.
                            this.ReadAC3SubStreamInfo(reader, audio);

                        } else if(string.Equals(reader.Name, "MLPStreamInfo")) {
                            // The cast succeeds only when the object passed in is actually a
                            // DbAudioDDLossless; for any other object it throws
                            // InvalidCastException.
                            this.ReadDDLosslessInfo(reader, (DbAudioDDLossless)audio);

                        } else {
                            // error data.
                            reader.Skip();
                        }
                    } else {
                        // error data.
                        reader.Skip();
                    }
                }
                // read end element.
                reader.ReadEndElement();
            }
            return;
        }

        /// <summary>
        /// read substream info
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        /// <param name="audio">a readed audio</param>
        protected void ReadAC3SubStreamInfo(SafeXmlTextReader reader, DbAudioAc3 audio) {
            // Substream fields are parsed with AudioDDPlusAnalyzeTable rather than an AC3 table,
            // and are stored on the DbAudioAc3 passed in.
            if(reader.MoveToContent() == XmlNodeType.Element
                && string.Equals(reader.Name, "SubStreamInfo")) {

                // if element is empty.
                // if attributes are not existed, values are treated as default values or error values.
                if(reader.IsEmptyElement) {
                    reader.Skip();
                    return;
                }

                // read start element.
                reader.ReadStartElement("SubStreamInfo");

                while(reader.MoveToContent() != XmlNodeType.EndElement) {
                    if(reader.NodeType == XmlNodeType.Element) {
                        // Declined children are skipped, so the loop advances by exactly one node
                        // or subtree on each pass.
                        if(AudioDDPlusAnalyzeTable.Analyze(reader, audio)) {
                            continue;

                        } else {
                            // error data.
                            reader.Skip();
                        }
                    } else {
                        // error data.
                        reader.Skip();
                    }
                }
                // read end element.
                reader.ReadEndElement();
            }
            return;
        }

        /// <summary>
        /// read DTSInfo
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        /// <param name="audio">a readed audio</param>
        protected void ReadDTSInfo(SafeXmlTextReader reader, DbAudioDts audio) {
            // Called from ReadAudio for a DTSInfo child. This block may also carry a nested
            // DTSHDInfo block.
            if(reader.MoveToContent() == XmlNodeType.Element
                && string.Equals(reader.Name, "DTSInfo")) {

                // if element is empty.
                // if attributes are not existed, values are treated as default values or error values.
                if(reader.IsEmptyElement) {
                    reader.Skip();
                    return;
                }

                // read start element.
                reader.ReadStartElement("DTSInfo");

                while(reader.MoveToContent() != XmlNodeType.EndElement) {
                    if(reader.NodeType == XmlNodeType.Element) {
                        if(AudioDtsAnalyzeTable.Analyze(reader, audio)) {
                            continue;
                        } else if(string.Equals(reader.Name, "DTSHDInfo")) {
                            // DTSHDInfo is read into the same object. That object must be a
                            // DbAudioDtsHD, or the cast throws InvalidCastException.
                            this.ReadDTSHDInfo(reader, (DbAudioDtsHD)audio);

                        } else {
                            // error data.
                            reader.Skip();
                        }
                    } else {
                        // error data.
                        reader.Skip();
                    }
                }
                // read end element.
                reader.ReadEndElement();
            }
            return;
        }


        /// <summary>
        /// read DDLosslessInfo
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        /// <param name="audio">a readed audio</param>
        protected void ReadDDLosslessInfo(SafeXmlTextReader reader, DbAudioDDLossless audio) {
            // The element name tested here is MLPStreamInfo, which matches the name ReadAC3Info
            // uses to route to this method. A reader on any other element returns without reading.
            if(reader.MoveToContent() == XmlNodeType.Element
                && string.Equals(reader.Name, "MLPStreamInfo")) {

                // if element is empty.
                // if attributes are not existed, values are treated as default values or error values.
                if(reader.IsEmptyElement) {
                    reader.Skip();
                    return;
                }

                // read start element.
                reader.ReadStartElement("MLPStreamInfo");

                while(reader.MoveToContent() != XmlNodeType.EndElement) {
                    if(reader.NodeType == XmlNodeType.Element) {
                        if(AudioDDLosslessAnalyzeTable.Analyze(reader, audio)) {
                            continue;

                        } else if(string.Equals(reader.Name, "SubMLPFilePaths")) {
                            // SubMLPFilePaths is a nested list, read by ReadSubMLPFilePaths into
                            // the same object.
                            this.ReadSubMLPFilePaths(reader, audio);

                        } else {
                            // error data.
                            reader.Skip();
                        }
                    } else {
                        // error data.
                        reader.Skip();
                    }
                }
                // read end element.
                reader.ReadEndElement();
            }
            return;
        }


        /// <summary>
        /// read SubMLPFilePaths
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        /// <param name="audio">a readed audio</param>
        protected void ReadSubMLPFilePaths(SafeXmlTextReader reader, DbAudioDDLossless audio) {
            if(reader.MoveToContent() == XmlNodeType.Element
                && string.Equals(reader.Name, "SubMLPFilePaths")) {

                // if element is empty.
                // if attributes are not existed, values are treated as default values or error values.
                if(reader.IsEmptyElement) {
                    reader.Skip();
                    return;
                }

                // read start element.
                reader.ReadStartElement("SubMLPFilePaths");

                while(reader.MoveToContent() != XmlNodeType.EndElement) {
                    if(reader.NodeType == XmlNodeType.Element) {
                        // Each path child is handed to AudioSubMLPFilePathAnalyzeTable.
                        // ReadAudio's own path conversion covers only the file path and the ES
                        // file path, not these entries.
                        if(AudioSubMLPFilePathAnalyzeTable.Analyze(reader, audio)) {
                            continue;

                        } else {
                            // error data.
                            reader.Skip();
                        }
                    } else {
                        // error data.
                        reader.Skip();
                    }
                }
                // read end element.
                reader.ReadEndElement();
            }
            return;
        }


        /// <summary>
        /// read DTSHDInfo
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        /// <param name="audio">a readed audio</param>
        protected void ReadDTSHDInfo(SafeXmlTextReader reader, DbAudioDtsHD audio) {
            // Called from ReadDTSInfo for the nested DTSHDInfo block. It follows the same
            // empty-check, loop and end-tag pattern as the other block readers.
            if(reader.MoveToContent() == XmlNodeType.Element
                && string.Equals(reader.Name, "DTSHDInfo")) {

                // if element is empty.
                // if attributes are not existed, values are treated as default values or error values.
                if(reader.IsEmptyElement) {
                    reader.Skip();
                    return;
                }

                // read start element.
                reader.ReadStartElement("DTSHDInfo");

                while(reader.MoveToContent() != XmlNodeType.EndElement) {
                    if(reader.NodeType == XmlNodeType.Element) {
                        // Only AudioDtsHDAnalyzeTable handlers apply here; all other children are
                        // skipped.
                        if(AudioDtsHDAnalyzeTable.Analyze(reader, audio)) {
                            continue;

                        } else {
                            // error data.
                            reader.Skip();
                        }
                    } else {
                        // error data.
                        reader.Skip();
                    }
                }
                // read end element.
                reader.ReadEndElement();
            }
            return;
        }
        #endregion Audio Info Section

        #region Video Info Section
        /// <summary>
        /// read video info block
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadVideo(SafeXmlTextReader reader) {
            // This follows the same header pattern as ReadAudio: attributes are read from the
            // start tag before the content is entered.
            if(reader.MoveToContent() == XmlNodeType.Element
                && string.Equals(reader.Name, "Video")) {

                // read the header data
                long id = -1;
                // Defaults used when an attribute is missing: the ID is -1, the UpdateFlag is
                // false, and the EncodeType is Unknown, which leads to the element being skipped.
                DbEncodeType encodeType = DbEncodeType.Unknown;
                bool flag = false;

                if(reader.MoveToAttribute("ID")) {
                    id = XmlConvert.ToInt64(reader.Value);
                }
                if(reader.MoveToAttribute("EncodeType")) {
                    encodeType = (DbEncodeType)XmlConvert.ToInt32(reader.Value);
                }
                if(reader.MoveToAttribute("UpdateFlag")) {
                    flag = XmlConvert.ToBoolean(reader.Value);
                }

                DbVideo video = null;
                // Only the MPEG-2, MPEG-4 AVC and VC-1 encode types create an object. Any other
                // value, audio types included, ends in the skip below.
                switch(encodeType) {
                case DbEncodeType.Video_MPEG2:
                    video = new DbMpeg2();
                    break;
                case DbEncodeType.Video_MPEG4AVC:
                    video = new DbMpeg4Avc();
                    break;
                case DbEncodeType.Video_VC1:
                    video = new DbVC1();
                    break;
                default:
                    break;
                }

                if(video == null) {
                    // MoveToElement returns from the attribute to the element so that Skip removes
                    // the whole Video subtree and nothing reaches the data set.
                    reader.MoveToElement();
                    reader.Skip();
                    return;
                }

                // set video egundlist id.
                video.SetId(id);

                // set update flag.
                video.SetIsUpdate(flag);

                // skip unuse element.
                reader.MoveToElement();

                // read start element.
                reader.ReadStartElement("Video");

                // VideoAnalyzeTable gets the first chance at each child. A true result continues
                // the loop without a Skip, so a handler that returns true must have consumed the
                // element.
                while(reader.MoveToContent() != XmlNodeType.EndElement) {

                    if(reader.NodeType == XmlNodeType.Element) {

                        // DbVideo
                        if(VideoAnalyzeTable.Analyze(reader, video)) {
                            continue;
                        }

                        if(string.Equals(reader.Name, "EsFilePathList")) {
                            // The ES file paths are collected into a new ArrayList from EsFilePath
                            // children by InternalReadStringList. They are stored exactly as read
                            // and converted after the loop.
                            ArrayList list = new ArrayList();
                            this.InternalReadStringList(reader, "EsFilePathList", "EsFilePath", list);
                            video.SetEsFilePathList(list);

                        } else if(string.Equals(reader.Name, "DataStartTime")) {
                            // DataStartTime and DataEndTime wrap Hours, Minutes, Seconds and
                            // Frames children. The tags are read here because
                            // ReadContentOfTimecode reads only the content between them.
                            if(reader.IsEmptyElement) {
                                reader.Skip();
                            } else {
                                Timecode timecode = new Timecode();
                                reader.ReadStartElement("DataStartTime");
                                this.ReadContentOfTimecode(reader, timecode);
                                reader.ReadEndElement();
                                video.SetDataStartTime(timecode);
                            }

                        } else if(string.Equals(reader.Name, "DataEndTime")) {
                            // Each timecode gets its own new Timecode object, so the start and end
                            // times never share an instance.
                            if(reader.IsEmptyElement) {
                                reader.Skip();
                            } else {
                                Timecode timecode = new Timecode();
                                reader.ReadStartElement("DataEndTime");
                                this.ReadContentOfTimecode(reader, timecode);
                                reader.ReadEndElement();
                                video.SetDataEndTime(timecode);
                            }

                        } else if(string.Equals(reader.Name, "ISRC")) {
                            // The ISRC is handled exactly as in ReadAudio: an empty element is
                            // skipped, and otherwise a DbIsrc is read with ISRCAnalyzeTable.
                            if(reader.IsEmptyElement) {
                                reader.Skip();
                            } else {
                                DbIsrc isrc = new DbIsrc();
                                reader.ReadStartElement("ISRC");
                                this.InternalReadContent(reader, "ISRC", ISRCAnalyzeTable, isrc);
                                reader.ReadEndElement();
                                video.SetIsrc(isrc);
                            }

                        } else if(string.Equals(reader.Name, "ClosedCaption")) {
                            // ClosedCaption uses the same generic content reader as ISRC, with
                            // ClosedCaptionAnalyzeTable deciding how each child is stored.
                            if(reader.IsEmptyElement) {
                                reader.Skip();
                            } else {
                                ClosedCaption caption = new ClosedCaption();
                                reader.ReadStartElement("ClosedCaption");
                                this.InternalReadContent(reader, "ClosedCaption",
                                    ClosedCaptionAnalyzeTable, caption);
                                reader.ReadEndElement();
                                video.SetClosedCaption(caption);
                            }

                        } else if(string.Equals(reader.Name, "MPEG2Info")) {
                            // read MPEG2 info.
                            this.ReadMPEG2Info(reader, (DbMpeg2)video);

                        } else if(string.Equals(reader.Name, "MPEG4AVCInfo")) {
                            // read MPEG4AVC info.
                            this.ReadMPEG4AVCInfo(reader, (DbMpeg4Avc)video);

                        } else if(string.Equals(reader.Name, "VC1Info")) {
                            // read VC1 info.
                            this.ReadVC1Info(reader, (DbVC1)video);

                        } else {
                            // error data.
                            reader.Skip();
                        }
                    } else {
                        // error data.
                        reader.Skip();
                    }
                }

                // convert path.
                if(video.GetFilePath() != null) {
                    // Path conversion runs after every child has been read, so the MPEG2Info,
                    // MPEG4AVCInfo and VC1Info blocks cannot leave an unconverted file path
                    // behind.
                    video.SetFilePath(this.ConvertPath(video.GetFilePath()));
                }
                if(video.GetMuiFile() != null) {
                    video.SetMuiFile(this.ConvertPath(video.GetMuiFile()));
                }
                // The ES file list is rebuilt rather than edited in place: each entry is converted
                // into a new list, which then replaces the old one, so two paths in give two
                // converted paths out, in the same order.
                if(video.GetEsFilePathList() != null) {
                    ArrayList convertedList = new ArrayList();
                    // The foreach casts every item to string, so a list holding anything else
                    // throws InvalidCastException here.
                    foreach(string path in video.GetEsFilePathList()) {
                        convertedList.Add(this.ConvertPath(path));
                    }
                    video.SetEsFilePathList(convertedList);
                }

                // convert date time field
                this.ConvertDateTime(video);

                // add item to data set.
                m_dataSetAccessor.SetDbVideo(video);

                // read end element.
                reader.ReadEndElement();
            }
            return;
        }

        /// <summary>
        /// read the content of Timecode
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        /// <param name="timecode">a Timecode object</param>
        protected void ReadContentOfTimecode(SafeXmlTextReader reader, Timecode timecode) {
            // Reads only the children between a start and end tag that the caller consumes, and
            // stops on the end tag without reading it. A field with no child element keeps the
            // Timecode default.
            while(reader.MoveToContent() != XmlNodeType.EndElement) {
                if(reader.NodeType == XmlNodeType.Element) {
                    if(string.Equals(reader.Name, "Hours")) {
                        // Each value is parsed with XmlConvert.ToInt32, so <Hours>01</Hours> sets
                        // hour 1, while a non-numeric value throws FormatException. The loop
                        // relies on InternalReadElementString consuming the whole child element.
                        timecode.SetHour(XmlConvert.ToInt32(InternalReadElementString(reader)));
                    } else if(string.Equals(reader.Name, "Minutes")) {
                        timecode.SetMinute(XmlConvert.ToInt32(InternalReadElementString(reader)));
                    } else if(string.Equals(reader.Name, "Seconds")) {
                        timecode.SetSecond(XmlConvert.ToInt32(InternalReadElementString(reader)));
                    } else if(string.Equals(reader.Name, "Frames")) {
                        timecode.SetFrame(XmlConvert.ToInt32(InternalReadElementString(reader)));
                    } else {
                        // Unknown children inside a timecode are ignored.
                        reader.Skip();
                    }
                } else {
                    reader.Skip();
                }
            }
            return;
        }

        /// <summary>
        /// read MPEG2 info block
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        /// <param name="video">a readed data of video</param>
        protected void ReadMPEG2Info(SafeXmlTextReader reader, DbMpeg2 video) {
            // Called from ReadVideo with the DbMpeg2 cast that the MPEG2Info branch performed; it
            // fills that object in place.
            if(reader.MoveToContent() == XmlNodeType.Element
                && string.Equals(reader.Name, "MPEG2Info")) {

                // if element is empty.
                if(reader.IsEmptyElement) {
                    reader.Skip();
                    return;
                }

                // read start element.
                reader.ReadStartElement("MPEG2Info");

                while(reader.MoveToContent() != XmlNodeType.EndElement) {
                    if(reader.NodeType == XmlNodeType.Element) {
                        // All MPEG-2 fields come from Mpeg2AnalyzeTable; everything it declines is
                        // skipped.
                        if(Mpeg2AnalyzeTable.Analyze(reader, video)) {
                            continue;
                        } else {
                            // error data.
                            reader.Skip();
                        }
                    } else {
                        // error data.
                        reader.Skip();
                    }
                }
                // read end element.
                reader.ReadEndElement();
            }
            return;
        }

        /// <summary>
        /// read MPEG4AVC info block
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        /// <param name="video">a readed data of video</param>
        protected void ReadMPEG4AVCInfo(SafeXmlTextReader reader, DbMpeg4Avc video) {
            // Called from ReadVideo for an MPEG4AVCInfo child. Besides flat fields, it reads two
            // nested descriptor blocks.
            if(reader.MoveToContent() == XmlNodeType.Element
                && string.Equals(reader.Name, "MPEG4AVCInfo")) {

                // if element is empty.
                if(reader.IsEmptyElement) {
                    reader.Skip();
                    return;
                }

                // read start element.
                reader.ReadStartElement("MPEG4AVCInfo");

                while(reader.MoveToContent() != XmlNodeType.EndElement) {
                    if(reader.NodeType == XmlNodeType.Element) {
                        // The table runs before the descriptor checks, so the descriptor branches
                        // see only children that the table declined.
                        if(Mpeg4AvcAnalyzeTable.Analyze(reader, video)) {
                            continue;

                        } else if(string.Equals(reader.Name, "AVCVideoDescriptor")) {
                            // An empty descriptor element is skipped and no descriptor object is
                            // attached to the video.
                            if(reader.IsEmptyElement) {
                                reader.Skip();
                            } else {
                                // A new descriptor is filled between explicitly read tags, because
                                // ReadContentOfAVCVideoDescriptor reads only the content.
                                AvcVideoDescriptor avcVideoDesc = new AvcVideoDescriptor();
                                reader.ReadStartElement("AVCVideoDescriptor");
                                this.ReadContentOfAVCVideoDescriptor(reader, avcVideoDesc);
                                reader.ReadEndElement();
                                video.SetAvcVideoDescriptor(avcVideoDesc);
                            }

                        } else if(string.Equals(reader.Name, "AVCTimingAndHRDDescriptor")) {
                            if(reader.IsEmptyElement) {
                                reader.Skip();
                            } else {
                                // The timing and HRD descriptor follows the same pattern: a new
                                // object, the tags read here, and the content read by its helper.
                                AvcTimingAndHrdDescriptor timingDesc = new AvcTimingAndHrdDescriptor();
                                reader.ReadStartElement("AVCTimingAndHRDDescriptor");
                                this.ReadContentOfAVCTimingAndHRDDescriptor(reader, timingDesc);
                                reader.ReadEndElement();
                                video.SetAvcTimingAndHrdDescriptor(timingDesc);
                            }

                        } else {
                            // error data.
                            reader.Skip();
                        }
                    } else {
                        // error data.
                        reader.Skip();
                    }
                }
                // read end element.
                reader.ReadEndElement();
            }
            return;
        }

        /// <summary>
        /// read the content of AVCVideoDescriptor
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        /// <param name="videoDesc">a AvcVideoDescriptor object</param>
        protected void ReadContentOfAVCVideoDescriptor(SafeXmlTextReader reader, AvcVideoDescriptor videoDesc) {
            // Like ReadContentOfTimecode, this reads only between tags that its caller consumed,
            // and stops on the end tag without reading it.
            while(reader.MoveToContent() != XmlNodeType.EndElement) {
                if(reader.NodeType == XmlNodeType.Element) {
                    if(AvcVideoDescriptorAnalyzeTable.Analyze(reader, videoDesc)) {
                        continue;
                    } else {
                        reader.Skip();
                    }
                } else {
                    reader.Skip();
                }
            }
            return;
        }

        /// <summary>
        /// read the content of AVCTimingAndHRDDescriptor
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        /// <param name="timingDesc">a AvcTimingAndHrdDescriptor object</param>
        protected void ReadContentOfAVCTimingAndHRDDescriptor(SafeXmlTextReader reader,
            AvcTimingAndHrdDescriptor timingDesc) {
            // Every field comes from AvcTimingAndHrdDescriptorAnalyzeTable; declined elements and
            // other nodes are skipped so the loop keeps moving.
            while(reader.MoveToContent() != XmlNodeType.EndElement) {
                if(reader.NodeType == XmlNodeType.Element) {
                    if(AvcTimingAndHrdDescriptorAnalyzeTable.Analyze(reader, timingDesc)) {
                        continue;
                    } else {
                        reader.Skip();
                    }
                } else {
                    reader.Skip();
                }
            }
            return;
        }

        /// <summary>
        /// read VC1 info block
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        /// <param name="video">a readed data of video</param>
        protected void ReadVC1Info(SafeXmlTextReader reader, DbVC1 video) {
            // Called from ReadVideo for a VC1Info child. It fills the DbVC1 passed in through
            // VC1AnalyzeTable.
            if(reader.MoveToContent() == XmlNodeType.Element
                && string.Equals(reader.Name, "VC1Info")) {

                // if element is empty.
                if(reader.IsEmptyElement) {
                    reader.Skip();
                    return;
                }

                // read start element.
                reader.ReadStartElement("VC1Info");

                while(reader.MoveToContent() != XmlNodeType.EndElement) {
                    if(reader.NodeType == XmlNodeType.Element) {
                        // A true result from the table means the child was consumed; otherwise the
                        // child is skipped.
                        if(VC1AnalyzeTable.Analyze(reader, video)) {
                            continue;
                        } else {
                            // error data.
                            reader.Skip();
                        }
                    } else {
                        // error data.
                        reader.Skip();
                    }
                }
                // read end element.
                reader.ReadEndElement();
            }
            return;
        }
        #endregion Video Info Section

        #region PG Info Section
        /// <summary>
        /// read PG info block
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadPG(SafeXmlTextReader reader) {
            // Reads a PG element. Unlike audio and video, every PG gets the same
            // DbPresentationGraphics class whatever its EncodeType, so no PG is skipped because of
            // its type.
            if(reader.MoveToContent() == XmlNodeType.Element
                && string.Equals(reader.Name, "PG")) {

                // read the header data
                long id = -1;
                DbEncodeType encodeType = DbEncodeType.Unknown;
                bool flag = false;

                // The ID defaults to -1 when the attribute is missing, and a malformed value
                // throws FormatException, as in the other header readers.
                if(reader.MoveToAttribute("ID")) {
                    id = XmlConvert.ToInt64(reader.Value);
                }
                if(reader.MoveToAttribute("EncodeType")) {
                    encodeType = (DbEncodeType)XmlConvert.ToInt32(reader.Value);
                }
                if(reader.MoveToAttribute("UpdateFlag")) {
                    flag = XmlConvert.ToBoolean(reader.Value);
                }

                // The object is created before the content is read, so the ID and UpdateFlag are
                // set first and the children then fill in the rest.
                DbPresentationGraphics pg = new DbPresentationGraphics();

                // set pg egundlist id.
                pg.SetId(id);

                // set update flag.
                pg.SetIsUpdate(flag);

                // skip unuse element.
                reader.MoveToElement();

                // read start element.
                reader.ReadStartElement("PG");

                // PGAnalyzeTable gets the first chance at each child. A true result must leave the
                // reader past that element, because the loop continues without a Skip.
                while(reader.MoveToContent() != XmlNodeType.EndElement) {

                    if(reader.NodeType == XmlNodeType.Element) {

                        // pg
                        if(PGAnalyzeTable.Analyze(reader, pg)) {
                            continue;
                        }

                        // The ISRC is read the same way as for audio and video; an empty element
                        // attaches nothing.
                        if(string.Equals(reader.Name, "ISRC")) {
                            if(reader.IsEmptyElement) {
                                reader.Skip();
                            } else {
                                DbIsrc isrc = new DbIsrc();
                                reader.ReadStartElement("ISRC");
                                this.InternalReadContent(reader, "ISRC", ISRCAnalyzeTable, isrc);
                                reader.ReadEndElement();
                                pg.SetIsrc(isrc);
                            }

                        } else if(string.Equals(reader.Name, "EpochIDList")) {
                            // Epoch IDs are gathered from EpochIDRef children into a temporary
                            // list and then added one by one. The foreach unboxes each item to
                            // long, so the list must hold boxed long values, or
                            // InvalidCastException is thrown.
                            ArrayList tmpList = new ArrayList();
                            this.InternalReadIDList(reader, "EpochIDList", "EpochIDRef", tmpList);
                            foreach(long epochId in tmpList) {
                                pg.AddEpochIdList(epochId);
                            }
                        } else if(string.Equals(reader.Name, "BackColorInfo")) {
                            // The reader is still on the BackColorInfo element when
                            // ReadBackColorInfo is called, so that method handles the start tag
                            // itself. The new DbBackColorInfo is attached even if nothing was read
                            // into it.
                            DbBackColorInfo backColorInfo = new DbBackColorInfo();
                            this.ReadBackColorInfo(reader, backColorInfo);
                            pg.SetBackColorInfo(backColorInfo);
                        } else {
                            // error data.
                            reader.Skip();
                        }
                    } else {
                        // error data.
                        reader.Skip();
                    }
                }

                // convert path.
                if(pg.GetFilePath() != null) {
                    // Only the file path and the MUI file are converted for a PG, and a null path
                    // is left as null.
                    pg.SetFilePath(this.ConvertPath(pg.GetFilePath()));
                }
                if(pg.GetMuiFile() != null) {
                    // As in ReadVideo, conversion and the date fix-up run before the object is
                    // stored and before the PG end tag is consumed.
                    pg.SetMuiFile(this.ConvertPath(pg.GetMuiFile()));
                }

                // convert date time field
                this.ConvertDateTime(pg);

                // add item to data set.
                m_dataSetAccessor.SetDbPresentationGraphics(pg);

                // read end element.
                reader.ReadEndElement();
            }
            return;
        }
        #endregion PG Info Section
    }
}
