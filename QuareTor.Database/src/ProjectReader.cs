/*
 * Loads an authoring project XML file into a DataSetAccessor and reports read progress while it
 * does so. Read opens the file and starts a timer that samples the stream position every 500 ms,
 * turning it into a percentage for registered ProcessingHandler delegates. It then hands the
 * reader to ReadDocument, which checks the AuthoringDBFile root and walks a fixed sequence of
 * top-level blocks. ProjectInfo is read early because it fixes the file's version, which is
 * checked against ReadableVersions, and builds the converter that later conversions use. Failures
 * surface as exceptions, with the user-facing text usually left in the last-error message for
 * GetLastErrorMessage.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using QuareTor.Database.DataSet;
using QuareTor.Resource;
using QuareTor.Common;
using QuareTor.Common.Error;

namespace QuareTor.Database
{
    public partial class ProjectReader
    {
        /// <summary>
        /// The default version string. It is also the last entry of ReadableVersions, the fallback
        /// in SetVersion, and both arguments of the converter when a project carries no application
        /// version.
        /// </summary>
        private const String _defaultVersion = "0.9.11.0006";
        /// <summary>
        /// Reset to null at the start of each Read and set just before the file-type and version
        /// checks throw a message-less Exception, so callers should read the text through
        /// GetLastErrorMessage after catching.
        /// </summary>
        private String m_lastErrorMessage;
        private DataSetAccessor m_dataSetAccessor;
        /// <summary>
        /// Set by SetVersion to the file's own version when ReadableVersions lists it, otherwise to
        /// the default.
        /// </summary>
        private String m_currentVersion;
        /// <summary>
        /// Directory part of the path passed to Read, kept for the rest of the class.
        /// </summary>
        private String m_currentDir;
        /// <summary>
        /// Created in ReadProjectInfoBlock once the application version is known; it is null until
        /// then, so OrganizationID and DiscID are converted only after the whole ProjectInfo
        /// element has been read.
        /// </summary>
        private DBConverter m_convert;

        /// <summary>
        /// Static, so these tables are shared by every ProjectReader instance. Where Analyze is
        /// called here, a false result sends the current element on to the caller's own name
        /// checks.
        /// </summary>
        private static AnalyzeTable ISRCAnalyzeTable;
        private static AnalyzeTable ProjectInfoAnalyzeTable;
        private static AnalyzeTable GraphParamInfoAnalyzeTable;
        private static AnalyzeTable TextSTGraphParamInfoAnalyzeTable;
        private static AnalyzeTable AudioAnalyzeTable;
        private static AnalyzeTable AudioWaveAnalyzeTable;
        private static AnalyzeTable AudioAc3AnalyzeTable;
        private static AnalyzeTable AudioDDPlusAnalyzeTable;
        private static AnalyzeTable AudioDtsAnalyzeTable;
        private static AnalyzeTable AudioDDLosslessAnalyzeTable;
        private static AnalyzeTable AudioSubMLPFilePathAnalyzeTable;
        private static AnalyzeTable AudioDtsHDAnalyzeTable;
        private static AnalyzeTable VideoAnalyzeTable;
        private static AnalyzeTable ClosedCaptionAnalyzeTable;
        private static AnalyzeTable Mpeg2AnalyzeTable;
        private static AnalyzeTable Mpeg4AvcAnalyzeTable;
        private static AnalyzeTable AvcVideoDescriptorAnalyzeTable;
        private static AnalyzeTable AvcTimingAndHrdDescriptorAnalyzeTable;
        private static AnalyzeTable VC1AnalyzeTable;
        private static AnalyzeTable PGAnalyzeTable;
        private static AnalyzeTable IGAnalyzeTable;
        private static AnalyzeTable TextSTAnalyzeTable;
        private static AnalyzeTable StillImageAnalyzeTable;
        private static AnalyzeTable SoundAnalyzeTable;
        private static AnalyzeTable FontAnalyzeTable;
        private static AnalyzeTable IGEpochAnalyzeTable;
        private static AnalyzeTable PGEpochAnalyzeTable;
        private static AnalyzeTable IGDisplaySetAnalyzeTable;
        private static AnalyzeTable PGDisplaySetAnalyzeTable;
        private static AnalyzeTable BackColorInfoAnalyzeTable;
        private static AnalyzeTable IGPageAnalyzeTable;
        private static AnalyzeTable PGPageAnalyzeTable;
        private static AnalyzeTable EffectSequenceAnalyzeTable;
        private static AnalyzeTable WindowAnalyzeTable;
        private static AnalyzeTable AWindowAnalyzeTable;
        private static AnalyzeTable EffectAnalyzeTable;
        private static AnalyzeTable CompositionAnalyzeTable;
        private static AnalyzeTable CompositionInfoAnalyzeTable;
        private static AnalyzeTable CroppingAnalyzeTable;
        private static AnalyzeTable IGPGPaletteAnalyzeTable;
        private static AnalyzeTable TextSTPaletteAnalyzeTable;
        private static AnalyzeTable BOGAnalyzeTable;
        private static AnalyzeTable ButtonAnalyzeTable;
        private static AnalyzeTable ButtonPositionAnalyzeTable;
        private static AnalyzeTable NeighborInfoAnalyzeTable;
        private static AnalyzeTable DialogStyleAnalyzeTable;
        private static AnalyzeTable RegionStyleAnalyzeTable;
        private static AnalyzeTable RegionInfoAnalyzeTable;
        private static AnalyzeTable TextBoxAnalyzeTable;
        private static AnalyzeTable FontInfoAnalyzeTable;
        private static AnalyzeTable UserControlStyleAnalyzeTable;
        private static AnalyzeTable RegionRectAnalyzeTable;
        private static AnalyzeTable FontSizeAnalyzeTable;
        private static AnalyzeTable TextBoxRectAnalyzeTable;
        private static AnalyzeTable LineSpaceAnalyzeTable;
        private static AnalyzeTable DialogPresentationAnalyzeTable;
        private static AnalyzeTable DialogRegionAnalyzeTable;
        private static AnalyzeTable RegionSubtitleAnalyzeTable;
        private static AnalyzeTable PlayListAnalyzeTable;
        private static AnalyzeTable AppInfoPlayListAnalyzeTable;
        private static AnalyzeTable PlayItemAnalyzeTable;
        private static AnalyzeTable AngleAnalyzeTable;
        private static AnalyzeTable PlayItemStreamInfAnalyzeTable;
        private static AnalyzeTable StreamEntryTypeTable;
        private static AnalyzeTable PLMarkAnalyzeTable;
        private static AnalyzeTable SubPathAnalyzeTable;
        private static AnalyzeTable SubPlayItemAnalyzeTable;
        private static AnalyzeTable ClipInfoAnalyzeTable;
        private static AnalyzeTable RefPlayItemInfoAnalyzeTable;
        private static AnalyzeTable RefSubPlayItemInfoAnalyzeTable;
        private static AnalyzeTable ClipStreamInfoAnalyzeTable;
        private static AnalyzeTable StreamTimeInfoAnalyzeTable;
        private static AnalyzeTable DownMixCoefficientAnalyzeTable;
        private static AnalyzeTable CoefficientEntryAnalyzeTable;
        private static AnalyzeTable CoefficientInfoAnalyzeTable;
        private static AnalyzeTable UOMaskTableAnalyzeTable;
        private static AnalyzeTable PiPMetadataBlockAnalyzeTable;
        private static AnalyzeTable PiPMetadataHeaderAnalyzeTable;
        private static AnalyzeTable PiPMetadataDataAnalyzeTable;
        private static AnalyzeTable FirstPlaybackAnalyzeTable;
        private static AnalyzeTable TopMenuAnalyzeTable;
        private static AnalyzeTable TitleAnalyzeTable;
        private static AnalyzeTable MovieObjectAnalyzeTable;
        private static AnalyzeTable CmdListAnalyzeTable;
        private static AnalyzeTable GPRAnalyzeTable;
        private static AnalyzeTable LayerInfoAnalyzeTable;
        private static AnalyzeTable MUXInfoAnalyzeTable;
        private static AnalyzeTable MUXResultAnalyzeTable;
        private static AnalyzeTable MuxRequestAnalyzeTable;
        private static AnalyzeTable FsOutputFilesAnalyzeTable;
        private static AnalyzeTable FileInfoAnalyzeTable;
        private static AnalyzeTable DownloaderInfoAnalyzeTable;
        private static AnalyzeTable MessageLevelStructAnalyzeTable;
        private static AnalyzeTable DWInfoStructAnalyzeTable;
        private static AnalyzeTable ProcessInfoStructAnalyzeTable;
        private static AnalyzeTable CPSSectorStructAnalyzeTable;
        private static AnalyzeTable BD9InfoStructAnalyzeTable;
        private static AnalyzeTable ListHeaderAnalyzeTable;
        private static AnalyzeTable DiscInformationDataAnalyzeTable;
        private static AnalyzeTable DownloaderResultDataAnalyzeTable;
        private static AnalyzeTable BDJOAnalyzeTable;
        private static AnalyzeTable TerminalInfoAnalyzeTable;
        private static AnalyzeTable EntryAnalyzeTable;
        private static AnalyzeTable TableOfAccessiblePlayListsTable;
        private static AnalyzeTable ApplicationAnalyzeTable;
        private static AnalyzeTable ApplicationDescripterAnalyzeTable;
        private static AnalyzeTable ApplicationProfileAnalyzeTable;
        private static AnalyzeTable ApplicationNameAnalyzeTable;
        private static AnalyzeTable JarAnalyzeTable;
        private static AnalyzeTable AACSInfoAnalyzeTable;
        private static AnalyzeTable ContentCertificateAnalyzeTable;
        private static AnalyzeTable CPSUnitInfoAnalyzeTable;
        private static AnalyzeTable BasicCCIForAACSAnalyzeTable;
        private static AnalyzeTable CPCMFAnalyzeTable;

        public String DefaultVersion
        {
            get { return _defaultVersion; }
        }

        public String GetLastErrorMessage()
        {
            return m_lastErrorMessage;
        }

        public String[] ReadableVersions
        {
            get
            {
                String[] versions = {
                    "0.9.4.0000",
                    "0.9.5.0000",
                    "0.9.5.0001",
                    "0.9.5.0002",
                    "0.9.5.0003",
                    "0.9.6.0000",
                    "0.9.6.0001",
                    "0.9.6.0002",
                    "0.9.6.0003",
                    "0.9.6.0004",
                    "0.9.6.0005",
                    "0.9.6.0006",
                    "0.9.6.0007",
                    "0.9.6.0008",
                    "0.9.7.0000",
                    "0.9.7.0001",
                    "0.9.7.0002",
                    "0.9.7.0003",
                    "0.9.7.0004",
                    "0.9.7.0005",
                    "0.9.7.0006",
                    "0.9.7.0007",
                    "0.9.7.0008",
                    "0.9.7.0009",
                    "0.9.7.0010",
                    "0.9.8.0000",
                    "0.9.8.0001",
                    "0.9.8.0002",
                    "0.9.8.0003",
                    "0.9.8.0004",
                    "0.9.8.0005",
                    "0.9.8.0006",
                    "0.9.8.0007",
                    "0.9.8.0008",
                    "0.9.9.0000",
                    "0.9.9.0001",
                    "0.9.9.0002",
                    "0.9.9.0003",
                    "0.9.9.0004",
                    "0.9.9.0005",
                    "0.9.9.0006",
                    "0.9.10.0000",
                    "0.9.11.0000",
                    "0.9.11.0001",
                    "0.9.11.0002",
                    "0.9.11.0003",
                    "0.9.11.0004",
                    "0.9.11.0005",
                    _defaultVersion
                };
                return versions;
            }
        }

        /// <summary>
        /// File length taken in Read before the timer starts, so SendProcessingUpdate divides by
        /// the size of the file now being read.
        /// </summary>
        public long m_totalSize  = 0;
        /// <summary>
        /// Highest percentage reported so far. It starts at 0 and only ProcessingCallBack raises
        /// it, so the event fires once per new, higher value.
        /// </summary>
        public int m_currentPrecentage = 0;
	
        /// <summary>
        /// The accessor receives what is read, for example the ProjectDesc built from the
        /// ProjectInfo element.
        /// </summary>
        public ProjectReader(DataSetAccessor dataSetAccessor)
        {
            m_dataSetAccessor = dataSetAccessor;
        }
	
        /// <summary>
        /// Opens path read-only, parses it with ReadDocument, and closes everything in finally
        /// whether or not parsing throws. A missing file makes File.Open throw before any stream,
        /// reader or timer exists, which is why finally checks each for null. Exceptions are not
        /// caught here; they reach the caller.
        /// </summary>
        public void Read( string path )
        {
			FileStream fs = null;
			SafeXmlTextReader reader = null;
            System.Threading.Timer callBackTimer = null;
			
			try
			{
                // Cleared first so that a message left by an earlier failed Read is not taken for
                // this one's.
                m_lastErrorMessage = null;
				fs = File.Open(path, FileMode.Open, FileAccess.Read);
				reader = new SafeXmlTextReader(fs);
                m_currentDir = Path.GetDirectoryName(path);

				// Must be set before the timer is created, because the first tick fires at once
				// and divides by this value.
				m_totalSize = fs.Length;
                System.Threading.TimerCallback timerDelegate = new System.Threading.TimerCallback(this.SendProcessingUpdate);
                // With a due time of 0 the first tick fires at once, then one fires every 500 ms.
                callBackTimer = new System.Threading.Timer(timerDelegate, fs, 0/*immediately*/, 500);
                
                // Parsing runs on the calling thread while the timer reports progress from a
                // thread-pool thread.
                ReadDocument(reader);
			}
			finally
			{
                // The timer is disposed before the stream is closed (closing the reader closes
                // it too). A tick that still runs takes the stream's lock, as the close below
                // does, and reads nothing once the stream is closed.
                if (callBackTimer != null) callBackTimer.Dispose();
				if (fs != null) lock (fs)
				{
				if (reader != null) reader.Close();
				fs.Close();
				}
			}
        }

        /// <summary>
        /// The root must be an AuthoringDBFile element; anything else throws. An empty root element
        /// is accepted, and then nothing is read into the data set.
        /// </summary>
        protected void ReadDocument(SafeXmlTextReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element &&
                String.Equals(reader.Name, "AuthoringDBFile"))
            {
                if (!reader.IsEmptyElement)
                {
                    // Leaves the reader on the first child, where ReadContentOfDocumentV1 expects
                    // the blocks. The matching ReadEndElement then requires the root's end tag as
                    // the next node.
                    reader.ReadStartElement( "AuthoringDBFile" );
                    ReadContentOfDocumentV1(reader);
                    reader.ReadEndElement();
                }
            }
            else
            {
                // Here the text travels on the exception itself, and m_lastErrorMessage stays null
                // for this case.
                throw new Exception(MessageResourceAccessor.GetMessage("NotProjectFile"));
            }
        }
        
        /// <summary>
        /// Looks the version up in ReadableVersions and keeps it only on an exact match; any other
        /// value, including null, leaves m_currentVersion at _defaultVersion.
        /// </summary>
        protected void SetVersion(String version)
        {
            m_currentVersion = _defaultVersion;
            foreach (String tmp_version in ReadableVersions)
            {
                if (String.Equals(version, tmp_version))
                {
                    m_currentVersion = version;
                    return;
                }
            }
        }  


        /// <summary>
        /// Linear exact-match search over ReadableVersions; null or an unlisted string gives false.
        /// </summary>
        protected bool IsReadableVersion(String version)
        {
            bool ret = false;
            foreach (String tmp_version in ReadableVersions)
            {
                if (String.Equals(version, tmp_version))
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Timer callback. It runs on a thread-pool thread concurrently with the parse in Read.
        /// </summary>
        protected void SendProcessingUpdate( object fs )
        {
            Int64 pos = 0;
            Double maxPosition;
            int precentage;

            // The timer passes the FileStream in as its state object, so Position is read on a
            // thread-pool thread while the main thread parses. The lock is taken on the stream
            // itself; only the close at the end of Read takes it too, and a closed stream can no
            // longer seek, so a late tick reports nothing.
            lock ( fs )
            {
                if (!((FileStream)fs).CanSeek) return;
                pos = ((FileStream)fs).Position;
            }
			

            // Share of the file read from the stream so far. For example, position 2,500 of a
            // 10,000-byte file gives 0.25, which becomes 25 below; the cast truncates, so 0.999
            // gives 99.
            maxPosition = ( double )( (double)pos / (double)m_totalSize );
            precentage = (Int32)( maxPosition * 100 );
            
            ProcessingCallBack(precentage);
        }
		
        /// <summary>
        /// Passes a percentage on only when it is above the highest one already sent, so repeated
        /// or falling samples, such as two ticks both at 25, raise no event. It always returns
        /// true.
        /// </summary>
        public bool ProcessingCallBack(int percentage)
        {
            if (percentage > m_currentPrecentage)
            {
                m_currentPrecentage = percentage;
                SendProcessingEvent(percentage);
            }
			return true;
        }

        //文件读取处理事件定义
        public event ProcessingHandler m_processingEvent;

		/// <summary>
		/// When called from the timer callback, the registered handlers run on a thread-pool thread
		/// rather than on the thread that called Read. With no handler registered, nothing happens.
		/// </summary>
		public void SendProcessingEvent(Int32 percentage)
		{
            if (this.m_processingEvent != null)
			{
                m_processingEvent(percentage);
			}
		}

        //添加文件读取处理事件响应函数
        public void RegisterProcessingHandler(ProcessingHandler handler)
        {
            this.m_processingEvent += handler;
        }

        //删除文件读取处理事件响应函数
        public void UnRegisterProcessingHandler(ProcessingHandler handler)
        {
            this.m_processingEvent -= handler;
        }

        /// <summary>
        /// Reads the top-level blocks in this fixed order. Each block reader acts only when the
        /// current element has its name, so any block may be absent. A block that appears after one
        /// that comes later in this list is never read; it is dropped by the loop at the end.
        /// </summary>
        protected void ReadContentOfDocumentV1(SafeXmlTextReader reader)
        {
            ReadDBFileInfoBlock(reader);
            ReadProjectInfoBlock(reader);
            ReadAssetBlock(reader);
            ReadPGIGTextSTBlock(reader);
            ReadFolderBlock(reader);
            ReadPlayListBlock(reader);
            ReadPlayItemBlock(reader);
            ReadPLMarkBlock(reader);
            ReadSubPathBlock(reader);
            ReadSubPlayItemBlock(reader);
            ReadClipInfoBlock(reader);
            ReadDownMixCoefficientBlock(reader);
            ReadUOMaskTableBlock(reader);
            ReadPiPMetadataBlock(reader);
            ReadSkInfoBlock(reader);
            ReadIndexBlock(reader);
            ReadCmdListBlock(reader);
            ReadGPRListBlock(reader);
            ReadLayoutBlock(reader);
            ReadMUXInfoBlock(reader);
            ReadDownloaderInfoBlock(reader);
            ReadScenarioInfoBlock(reader);
            ReadBDJavaBlock(reader);
            ReadSimulatorInfoBlock(reader);
            ReadFileRecordsBlock(reader);
            ReadAACSInfoBlock(reader);
            ReadCPCMFBlock(reader);
            
            // Skips whatever is left up to the root's end tag, such as unknown or misplaced
            // elements. The ReadState check ends the loop once the reader is in its error state,
            // so it cannot spin on a reader that no longer advances.
            while (reader.MoveToContent() != XmlNodeType.EndElement)
            {
                reader.Skip();
                if (reader.ReadState == ReadState.Error)
                    return;
            }
        }

        /// <summary>
        /// Checks the DBFileType attribute when it is present: any value other than the name of
        /// DBFileFormat.Standard sets the TheFileIsIllegalFormat message and throws. A missing
        /// attribute passes. Only an empty DBFileInfo element is consumed here.
        /// </summary>
        protected void ReadDBFileInfoBlock(SafeXmlTextReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element &&
                String.Equals(reader.Name, DBFileInfo.XML_ELEMENT_NAME))
            {
                //DBFileType属性に設定された類別をチェック
                if (reader.MoveToAttribute("DBFileType"))
                {
                    if(!String.Equals(DBFileFormat.Standard.ToString(), reader.Value))
                    {
                        // The file is illegal cpf format.
                        // ファイルの形式が正しくありませんでした。
                        m_lastErrorMessage = MessageResourceAccessor.GetMessage("TheFileIsIllegalFormat");
                        throw new Exception();
                    }
                }
                // Moves from the attribute back to the element node, so that IsEmptyElement and
                // Skip act on the element itself.
                reader.MoveToElement();
                if (reader.IsEmptyElement)
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// Builds a ProjectDesc from ProjectInfo and hands it to the data set. Each child goes
        /// first to ProjectInfoAnalyzeTable; the children it does not take are matched by name
        /// below, and unknown ones are skipped.
        /// </summary>
        protected void ReadProjectInfoBlock(SafeXmlTextReader reader)
        { 
            if (reader.MoveToContent() == XmlNodeType.Element &&
                String.Equals(reader.Name, "ProjectInfo"))
            {
                if(reader.IsEmptyElement) 
                {
                    reader.Skip();
                    return;
                }

                ProjectDesc    projectDesc = new ProjectDesc();
                // OrganizationID and DiscID are held as raw strings during the loop, because the
                // converter they need depends on the application version, which is only known
                // after every child has been read.
                String        _organizationID = null;
                String        _discID = null;

                reader.ReadStartElement( "ProjectInfo" );
                while(reader.MoveToContent() != XmlNodeType.EndElement)
                {
                    if ( reader.NodeType == XmlNodeType.Element )
                    {
                        if (!ProjectInfoAnalyzeTable.Analyze(reader, projectDesc))
                        {
                            if (String.Equals(reader.Name, "IgGraphParamInfo"))
                            {
                                // An empty element is skipped and leaves the ProjectDesc without
                                // IG graph parameters; the PG and TextST branches below behave the
                                // same way.
                                if(reader.IsEmptyElement) reader.Skip();
                                else
                                {
                                    DbGraphParamInfo igGraphParamInfo = new DbGraphParamInfo();
                                    reader.ReadStartElement( "IgGraphParamInfo" );
                                    // The element's content is read into a fresh object using the
                                    // shared GraphParamInfo table, and the object is then handed
                                    // to SetIgGraphParam.
                                    InternalReadContent(reader, "IgGraphParamInfo", GraphParamInfoAnalyzeTable, igGraphParamInfo);
                                    reader.ReadEndElement();
                                    projectDesc.SetIgGraphParam(igGraphParamInfo);
                                }
                            }
                            else if (String.Equals(reader.Name, "PgGraphParamInfo"))
                            {
                                if(reader.IsEmptyElement) reader.Skip();
                                else
                                {
                                    DbGraphParamInfo pgGraphParamInfo = new DbGraphParamInfo();
                                    reader.ReadStartElement( "PgGraphParamInfo" );
                                    InternalReadContent(reader, "PgGraphParamInfo", GraphParamInfoAnalyzeTable, pgGraphParamInfo);
                                    reader.ReadEndElement();
                                    projectDesc.SetPgGraphParam(pgGraphParamInfo);
                                }
                            }
                            else if (String.Equals(reader.Name, "TextSTGraphParamInfo"))
                            {
                                if(reader.IsEmptyElement) reader.Skip();
                                else
                                {     
                                    DbTextSTGraphParamInfo textSTGraphParamInfo = new DbTextSTGraphParamInfo();
                                    reader.ReadStartElement( "TextSTGraphParamInfo" );
                                    // TextST parameters use their own table and object type,
                                    // unlike the IG and PG branches, which share
                                    // GraphParamInfoAnalyzeTable.
                                    InternalReadContent(reader, "TextSTGraphParamInfo", TextSTGraphParamInfoAnalyzeTable, textSTGraphParamInfo);
                                    reader.ReadEndElement();
                                    projectDesc.SetTextStGraphParam(textSTGraphParamInfo);
                                }
                            }
                            else if (String.Equals(reader.Name, "OrganizationID"))
                            {
                                _organizationID = InternalReadElementString(reader);
                            }
                            else if (String.Equals(reader.Name, "DiscID"))
                            {
                                _discID = InternalReadElementString(reader);
                            }
                            else reader.Skip();
                        }
                    }
                    else reader.Skip();
                }

                reader.ReadEndElement();

				/* check application version */
                if (projectDesc.IsApplicationVersionFlg())
                {
                    if (!IsReadableVersion(projectDesc.GetApplicationVersion()))
                    {
                        // この方法で開くことが出来るファイルのバージョンは{0}以降です。
                        m_lastErrorMessage = String.Format(MessageResourceAccessor.GetMessage("ProjectFileOfInvalidVersionCannotBeRead"), projectDesc.GetApplicationVersion());
                        throw new Exception();
                    }

                    SetVersion(projectDesc.GetApplicationVersion());

                    m_convert = new DBConverter(_defaultVersion, m_currentVersion);
                }
                else
                    /* default */ m_convert = new DBConverter(_defaultVersion, _defaultVersion);

                // An ID absent from the file is not converted, and its setter is never called.
                if (_organizationID != null)
                {
                    projectDesc.SetOrganizationID(m_convert.Convert(_organizationID, DBConverter.ConvertType.OrganizationID));
                }

                if (_discID != null)
                {
                    projectDesc.SetDiscID(m_convert.Convert(_discID, DBConverter.ConvertType.DisdID));
                }

                /* Set to dataset */
                m_dataSetAccessor.SetProjectDesc(projectDesc);
            }
        }

        /// <summary>
        /// Asset_Block holds the asset sub-blocks; each is optional, but they must come in the
        /// order called below. No loop skips other children here, so the final ReadEndElement
        /// expects the closing tag right after the last sub-block present, and any other child
        /// there makes it fail.
        /// </summary>
        protected void ReadAssetBlock(SafeXmlTextReader reader)
        { 
            if (reader.MoveToContent() == XmlNodeType.Element && 
                String.Equals(reader.Name, "Asset_Block"))
            {
                if(reader.IsEmptyElement) 
                {
                    reader.Skip();
                    return;
                }

                reader.ReadStartElement("Asset_Block");

                ReadAudioBlock(reader);
                ReadVideoBlock(reader);
                ReadPGBlock(reader);
                ReadIGBlock(reader);
                ReadTextSTBlock(reader);
                ReadStillImageBlock(reader);
                ReadSoundBlock(reader);
                ReadFontBlock(reader);

                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Each Audio child of AudioInfo is read by ReadAudio, and other children are skipped.
        /// ReadAudio has to move the reader past the whole Audio element, because the loop
        /// re-examines the current node after each call. The loop stops at AudioInfo's end tag,
        /// which ReadEndElement then consumes.
        /// </summary>
        protected void ReadAudioBlock(SafeXmlTextReader reader)
        { 
            if (reader.MoveToContent() == XmlNodeType.Element && 
                String.Equals(reader.Name, "AudioInfo"))
            {
                if (reader.IsEmptyElement)
                {
                    reader.Skip();
                    return;
                }

                reader.ReadStartElement("AudioInfo");
                while (reader.MoveToContent() != XmlNodeType.EndElement)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (String.Equals(reader.Name, "Audio"))
                        {
                            ReadAudio(reader);
                        }
                        else reader.Skip();
                    }
                    else reader.Skip();
                }

                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Same pattern for VideoInfo: Video children go to ReadVideo, which must leave the reader
        /// past each Video element for the loop to move on.
        /// </summary>
        protected void ReadVideoBlock(SafeXmlTextReader reader)
        { 
            if (reader.MoveToContent() == XmlNodeType.Element && 
                String.Equals(reader.Name, "VideoInfo"))
            {
                if (reader.IsEmptyElement)
                {
                    reader.Skip();
                    return;
                }

                reader.ReadStartElement("VideoInfo");
                while (reader.MoveToContent() != XmlNodeType.EndElement)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (String.Equals(reader.Name, "Video"))
                        {
                            ReadVideo(reader);
                        }
                        else reader.Skip();
                    }
                    else reader.Skip();
                }

                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Same pattern for PGInfo: PG children go to ReadPG, and an empty PGInfo element is
        /// skipped without reading anything.
        /// </summary>
        protected void ReadPGBlock(SafeXmlTextReader reader)
        { 
            if (reader.MoveToContent() == XmlNodeType.Element && 
                String.Equals(reader.Name, "PGInfo"))
            {
                if (reader.IsEmptyElement)
                {
                    reader.Skip();
                    return;
                }

                reader.ReadStartElement("PGInfo");
                while (reader.MoveToContent() != XmlNodeType.EndElement)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (String.Equals(reader.Name, "PG"))
                        {
                            ReadPG(reader);
                        }
                        else reader.Skip();
                    }
                    else reader.Skip();
                }

                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Same pattern for IGInfo with IG children read by ReadIG. Non-element content and unknown
        /// elements are skipped one node at a time.
        /// </summary>
        protected void ReadIGBlock(SafeXmlTextReader reader)
        { 
            if ( reader.MoveToContent() == XmlNodeType.Element && 
                String.Equals( reader.Name, "IGInfo" ))
            {
                if ( reader.IsEmptyElement )
                {
                    reader.Skip();
                    return ;
                }

                reader.ReadStartElement( "IGInfo" );
                while ( reader.MoveToContent() != XmlNodeType.EndElement )
                {
                    if ( reader.NodeType == XmlNodeType.Element)
                    {
                        if ( String.Equals( reader.Name, "IG" ) )
                        {
                            ReadIG( reader );
                        }
                        else reader.Skip() ;
                    }
                    else reader.Skip() ;
                }

                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Same pattern for TextSTInfo with TextST children read by ReadTextST. An empty TextSTInfo
        /// element adds nothing to the data set.
        /// </summary>
        protected void ReadTextSTBlock(SafeXmlTextReader reader)
        { 
            if ( reader.MoveToContent() == XmlNodeType.Element && 
                String.Equals( reader.Name, "TextSTInfo" ))
            {
                if ( reader.IsEmptyElement )
                {
                    reader.Skip() ;
                    return ;
                }

                reader.ReadStartElement( "TextSTInfo" );
                while ( reader.MoveToContent() != XmlNodeType.EndElement )
                {
                    if ( reader.NodeType == XmlNodeType.Element)
                    {
                        if ( String.Equals( reader.Name, "TextST" ) )
                        {
                            ReadTextST( reader ) ;
                        }
                        else reader.Skip();
                    }
                    else reader.Skip() ;
                }

                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Same pattern for StillImageInfo with StillImage children read by ReadStillImage. If
        /// StillImageInfo is absent, the reader is left untouched for ReadSoundBlock.
        /// </summary>
        protected void ReadStillImageBlock(SafeXmlTextReader reader)
        { 
            if ( reader.MoveToContent() == XmlNodeType.Element && 
                String.Equals( reader.Name, "StillImageInfo" ))
            {
                if (reader.IsEmptyElement)
                {
                    reader.Skip();
                    return;
                }

                reader.ReadStartElement("StillImageInfo");
                while (reader.MoveToContent() != XmlNodeType.EndElement)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (String.Equals(reader.Name, "StillImage"))
                        {
                            ReadStillImage(reader);
                        }
                        else reader.Skip();
                    }
                    else reader.Skip();
                }

                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Same pattern for SoundInfo with Sound children read by ReadSound. The end tag consumed
        /// at the end must be SoundInfo's, so ReadSound must not read past its own element.
        /// </summary>
        protected void ReadSoundBlock(SafeXmlTextReader reader)
        { 
            if ( reader.MoveToContent() == XmlNodeType.Element && 
                String.Equals( reader.Name, "SoundInfo" ))
            {
                if ( reader.IsEmptyElement )
                {
                    reader.Skip() ;
                    return ;
                }

                reader.ReadStartElement( "SoundInfo" );
                while ( reader.MoveToContent() != XmlNodeType.EndElement )
                {
                    if ( reader.NodeType == XmlNodeType.Element)
                    {
                        if ( String.Equals( reader.Name, "Sound" ) )
                        {
                            ReadSound( reader );
                        }
                        else reader.Skip() ;
                    }
                    else reader.Skip() ;
                }

                reader.ReadEndElement();
            }
        }
    }
}
