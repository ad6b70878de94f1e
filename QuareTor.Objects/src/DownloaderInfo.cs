/*
 * Keeps the download settings in one private struct and exposes each of its fields through its own
 * property, with the result flags and the server/request pair held in two more structs beside it.
 * Since the structs are fields of this class, a property setter writes straight into the stored
 * struct. Callers read whole nested structs through the getters and assign whole structs back.
 * IsDownloading is worked out from the request ID alone, and ClearResults empties the results and
 * that ID together. The nested enums and structs describe the BD9 settings, the CPS sector and two
 * disc information units.
 */
using System;
using QuareTor.Objects;

namespace QuareTor.Objects
{
    /// <summary>
    /// Holds the settings, request and results of the download step that sends the finished image
    /// on. Config, request and results are structs held by value, so each property below copies the
    /// whole struct in and out.
    /// </summary>
    public class DownloaderInfo
    {
        public const string BD9_VERSION_NUMBER = "0001";

        /// <summary>
        /// Kept as a private field of a private struct type, so the config can be changed only
        /// through the properties below, and each setter updates this stored copy in place.
        /// </summary>
        private DownloaderConfigInfo m_downloaderConfig;
        /// <summary>
        /// Written as a whole by the DownloaderResult setter and flag by flag by ClearResults;
        /// nothing else in this class changes it.
        /// </summary>
        private DownloaderResultData m_downloaderResult;
        /// <summary>
        /// Holds the server name and request ID together; ClearResults resets only the ID, so the
        /// server name stays after a reset.
        /// </summary>
        private DownloaderRequestStruct m_downloaderRequest;

        #region プロパティ

        public string OutputPath
        {
            // Reading a struct property returns a copy; changing a field on that copy does not
            // update this object, so assign the whole struct back.
            get { return m_downloaderConfig.outputPath; }
            set
            {
                m_downloaderConfig.outputPath = value;
            }
        }
        
        /// <summary>
        /// The getter returns a copy of the struct, so a change such as MessageLevel.warning = true
        /// will not compile. Read it into a local, change the field and assign the local back.
        /// </summary>
        public MessageLevelStruct MessageLevel
        {
            get { return m_downloaderConfig.messageLevel; }
            set
            {
                m_downloaderConfig.messageLevel = value;
            }
        }

        public DWInfoStruct DWInfo
        {
            get { return m_downloaderConfig.DWInfo; }
            set
            {
                m_downloaderConfig.DWInfo = value;
            }
        }

        public ProcessInfoStruct ProcessInfo
        {
            get { return m_downloaderConfig.processInfo; }
            set
            {
                m_downloaderConfig.processInfo = value;
            }
        }

        public CPSSectorStruct CPSSector
        {
            get { return m_downloaderConfig.CPSSector; }
            set
            {
                m_downloaderConfig.CPSSector = value;
            }
        }

        public BD9InfoStruct BD9Info
        {
            get { return m_downloaderConfig.BD9Info; }
            set
            {
                m_downloaderConfig.BD9Info = value;
            }
        }

        /// <summary>
        /// Stored apart from BD9Info and false until set. Nothing in this class links the two, so
        /// callers must set this flag themselves when they fill in BD9Info.
        /// </summary>
        public bool IsSetBD9Info
        {
            get { return m_downloaderConfig.isSetBD9Info; }
            set
            {
                m_downloaderConfig.isSetBD9Info = value;
            }
        }

        /// <summary>
        /// The two units match DiscInformationUnitNumber.First and Second, whose CountNumber is 2.
        /// </summary>
        public DiscInformationUnit DiscInformationUnit0
        {
            get { return m_downloaderConfig.discInformationUnit0; }
            set
            {
                m_downloaderConfig.discInformationUnit0 = value;
            }
        }

        public DiscInformationUnit DiscInformationUnit1
        {
            get { return m_downloaderConfig.discInformationUnit1; }
            set
            {
                m_downloaderConfig.discInformationUnit1 = value;
            }
        }

        /// <summary>
        /// Replaces all five done flags at once; assigning default(DownloaderResultData) has the
        /// same effect on them as ClearResults, but leaves the request ID as it is.
        /// </summary>
        public DownloaderResultData DownloaderResult
        {
            get { return m_downloaderResult; }
            set
            {
                m_downloaderResult = value;
            }
        }

        public String DWServer
        {
            get { return m_downloaderRequest.DWServer; }
            set
            {
                m_downloaderRequest.DWServer = value;
            }
        }

        /// <summary>
        /// Assigning any non-empty Guid here makes IsDownloading true, and assigning Guid.Empty
        /// makes it false.
        /// </summary>
        public Guid DWRequestID 
        { 
            get { return m_downloaderRequest.RequestID; } 
            set { m_downloaderRequest.RequestID = value; } 
        }

        /// <summary>
        /// A non-empty request ID alone marks a download in progress; ClearResults resets it to
        /// Guid.Empty.
        /// </summary>
        public bool IsDownloading { get { return (DWRequestID != Guid.Empty); } }

        #endregion

        public DownloaderInfo()
        {
            // ROM mark recording is on by default; every other config field starts at its default
            // value.
            m_downloaderConfig.CPSSector.romMarkFlag = true;
        }

        /// <summary>
        /// Resets every done flag and the request ID, so IsDownloading is false afterwards. The
        /// server name and the config are kept.
        /// </summary>
        public void ClearResults()
        {
            // Only the done flags are cleared; the ProcessInfo switches in the config, which
            // choose the steps to run, are kept.
            m_downloaderResult.isDoneBDCMFProcess = false;
            m_downloaderResult.isDonePICProcess = false;
            m_downloaderResult.isDoneCONTROLProcess = false;
            m_downloaderResult.isDoneDownloadProcess = false;
            m_downloaderResult.isDoneVerifyProcess = false;

            DWRequestID = Guid.Empty;
        }

        #region 列挙体

        //BD9のチャンネルビット長
        public enum BD9ChannelBitLength { Length_0_133 = 1, Length_0_147 = 2 };
        //BD9のディスクタイプ
        public enum BD9DiscType { TypeA = 1, TypeC = 3 };
        //BD9のBCツールパス
        public enum BD9TrackPath { PTP = 1, OTP = 2 };
        //ディスク情報ユニットの番号 (DiscInformationUnit0, DiscInformationUnit1 と個数)
        public enum DiscInformationUnitNumber { First = 0, Second = 1, CountNumber = 2 };

        #endregion

        #region 構造体

        //ダウンロードプロセス情報
        public struct ProcessInfoStruct
        {
            /// <summary>
            /// Each switch has a matching done flag in DownloaderResultData, in the same order, for
            /// example PICProcess and isDonePICProcess.
            /// </summary>
            public bool BDCMFProcess;
            public bool PICProcess;
            public bool CONTROLProcess;
            public bool downloadProcess;
            public bool verifyProcess;
        }

        public struct MessageLevelStruct
        {
            /// <summary>
            /// Seven independent flags, each false until set; the IG and DW groups each have a
            /// progress, file-end and process-end flag.
            /// </summary>
            public bool IGFileProgress;
            public bool IGFileProcessEnd;
            public bool IGProcessEnd;
            public bool DWFileProgress;
            public bool DWFileProcessEnd;
            public bool DWProcessEnd;
            public bool warning;
        }

        public struct DWInfoStruct
        {
            /// <summary>
            /// All five strings start as null, not empty, until DWInfo is assigned.
            /// </summary>
            public string IGOutputDirectory;
            public string sourceDevice;
            public string destinationName0;
            public string destinationName1;
            public string destinationDevice;
        }

        //BD9文環境情報の構造体
        public struct BD9InfoStruct
        {
            /// <summary>
            /// The enum starts at 1, so a zero default from a new struct matches none of its named
            /// values. The same holds for discType and channelBitLength.
            /// </summary>
            public BD9TrackPath trackPath;                          //BCWizardツールで作成したパス
            public BD9DiscType discType;                            //作成するディスクのタイプ
            public BD9ChannelBitLength channelBitLength;            //作成するディスクのチャンネルビット長
            public bool BCAFlag;                                 //BCAを記録するか否か
        }

        //CPSセクター情報の構造体
        public struct CPSSectorStruct
        {
            public bool romMarkFlag;                                //ロムマークを記録するか否か
            public string romMarkIV;                                //初期化ベクタ  
        }

        //リストヘッダの構造体
        public struct ListHeader
        {
            /// <summary>
            /// Identifier is documented as 4 bytes, but a string of any length is accepted here.
            /// </summary>
            public string discInformationIdentifier;                //DI形式の識別子(4 Bytes)
            /// <summary>
            /// Each header field after the identifier is a single byte, so every value must fit in
            /// 0 to 255.
            /// </summary>
            public byte diFormat;
            public byte numOfDiUnitsInEachDiBlock;
            public byte numOfLayerToWhichThisDiUnitApplies;
            public byte diUnitSeqNumInDiBlock;
            public byte configurationFlag;
            public byte numOfBiBytesInUseInThisDiUnit;
        }

        //ディスク情報検証の構造体
        public struct DiscInformationData
        {
            public string discTypeIdentifier;                       //ディスクタイプ識別子(4 Bytes)
            public byte discSize;
            public byte discClass;
            public byte discVersion;
            public byte discStructureNumOfRecLayer;
            public byte discStructureTypeOfRecLayer;
            public byte channelBitLength;
            public byte ppPolarityFlagsBits;
            public byte bcaDescriptor;
            public byte maxTransRateOfApp;
            /// <summary>
            /// The only field here wider than a byte, an unsigned 32-bit value.
            /// </summary>
            public uint dataZoneAllocAUN;
        }

        //ディスクインフォメーションエリアの構造体
        public struct DiscInformationUnit
        {
            /// <summary>
            /// Both parts are structs, so copying a unit copies the header and the data with it.
            /// </summary>
            public ListHeader listHeader;
            public DiscInformationData discInformationData;
        }

        //DownloaderConfigInfo構造体
        private struct DownloaderConfigInfo
        {           
            /// <summary>
            /// Starts as null, because the constructor sets only CPSSector.romMarkFlag.
            /// </summary>
            public string outputPath;
            public MessageLevelStruct messageLevel;
            public DWInfoStruct DWInfo;
            public ProcessInfoStruct processInfo;
            public DiscInformationUnit discInformationUnit0;
            public DiscInformationUnit discInformationUnit1;
            public CPSSectorStruct CPSSector;
            public bool isSetBD9Info;
            public BD9InfoStruct BD9Info;
        }

        //DownloaderResultData構造体
        public struct DownloaderResultData
        {
            /// <summary>
            /// All start false. They are set from outside this class, and ClearResults sets them
            /// back to false.
            /// </summary>
            public bool isDoneBDCMFProcess;                //ドワンローダーBDCMFプロセス終了フラグ
            public bool isDonePICProcess;                  //ドワンローダーPICプロセス終了フラグ
            public bool isDoneCONTROLProcess;              //ドワンローダーコントロールプロセス終了フラグ
            public bool isDoneDownloadProcess;             //ドワンローダーダウンロードプロセス終了フラグ
            public bool isDoneVerifyProcess;               //ドワンローダーベリファイプロセス終了フラグ
        }

        //DownloaderRequestStruct構造体
        public struct DownloaderRequestStruct
        {
            public string DWServer;
            /// <summary>
            /// Guid.Empty here means no download is in progress, as read by IsDownloading.
            /// </summary>
            public Guid RequestID;
        }

        #endregion
    }
}
