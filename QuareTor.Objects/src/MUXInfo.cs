using System;
using System.Collections;

namespace QuareTor.Objects
{
    /// <summary>
    /// Holds the settings, requests and results of the mux step (ObjectType.MuxInfo; the database
    /// keeps it as DbMuxInfo). A mux run has two slots: the first for the disc output (BDDisc) and
    /// the second, the "_2nd" properties, for the local storage output. Results and requests are
    /// structs held by value in a two-slot array each.
    /// </summary>
    public class MUXInfo
    {
        private uint m_messageLevel;
        private string m_outputRootFolder;
        private string m_diskImageFolder;
        private string m_esOutputFolder;
        private FSOutputFilesStruct m_fsOutputFiles;
        private ArrayList m_completedFiles;

        private int m_processingType;
        private MuxOutputType m_outputType;
        private bool m_keepSameAngleExtentSize;
        private bool m_disableFSProcessing;
        private bool m_createFileOfEachLayer;
        private CMFOutputType m_cmfOutputType;
        private MuxDiscType m_lastOutputDiscType;
        private MuxDiscType m_selectedOutputDiscType;

        /// <summary>
        /// Index 0 is the disc slot, index 1 the local storage slot (_2nd).
        /// </summary>
        private MuxResultStruct[] m_muxResult;
        private MuxRequestStruct[] m_muxRequest;

        private const int DISC = 0;
        private const int LOCAL = 1;

        #region プロパティ

        public uint MessageLevel
        {
            get { return m_messageLevel; }
            set { m_messageLevel = value; }
        }

        public string OutputRootFolder
        {
            get { return m_outputRootFolder; }
            set { m_outputRootFolder = value; }
        }

        public string DiskImageFolder
        {
            get { return m_diskImageFolder; }
            set { m_diskImageFolder = value; }
        }

        public string ESOutputFolder
        {
            get { return m_esOutputFolder; }
            set { m_esOutputFolder = value; }
        }

        /// <summary>
        /// Reading returns a copy of the struct; change a field on the copy and assign the whole
        /// struct back.
        /// </summary>
        public FSOutputFilesStruct FSOutputFiles
        {
            get { return m_fsOutputFiles; }
            set { m_fsOutputFiles = value; }
        }

        /// <summary>
        /// OutputFileInfoStruct items, added through AddCompletedFileInfo.
        /// </summary>
        public ArrayList CompletedFiles
        {
            get { return m_completedFiles; }
        }

        /// <summary>
        /// A MuxProcessType value.
        /// </summary>
        public int ProcessingType
        {
            get { return m_processingType; }
            set { m_processingType = value; }
        }

        public MuxOutputType OutputType
        {
            get { return m_outputType; }
            set { m_outputType = value; }
        }

        public bool KeepSameAngleExtentSize
        {
            get { return m_keepSameAngleExtentSize; }
            set { m_keepSameAngleExtentSize = value; }
        }

        public bool DisableFSProcessing
        {
            get { return m_disableFSProcessing; }
            set { m_disableFSProcessing = value; }
        }

        public bool CreateFileOfEachLayer
        {
            get { return m_createFileOfEachLayer; }
            set { m_createFileOfEachLayer = value; }
        }

        public CMFOutputType CmfOutputType
        {
            get { return m_cmfOutputType; }
            set { m_cmfOutputType = value; }
        }

        /// <summary>
        /// Disc type of the last mux output (stored in the database).
        /// </summary>
        public MuxDiscType LastOutputDiscType
        {
            get { return m_lastOutputDiscType; }
            set { m_lastOutputDiscType = value; }
        }

        /// <summary>
        /// Disc type chosen for the mux run being made (not stored in the database).
        /// </summary>
        public MuxDiscType SelectedOutputDiscType
        {
            get { return m_selectedOutputDiscType; }
            set { m_selectedOutputDiscType = value; }
        }

        // Results of the disc slot
        public bool IsDoneDB
        {
            get { return m_muxResult[DISC].isDoneDB; }
            set { m_muxResult[DISC].isDoneDB = value; }
        }

        public bool IsDoneFS
        {
            get { return m_muxResult[DISC].isDoneFS; }
            set { m_muxResult[DISC].isDoneFS = value; }
        }

        public bool IsDoneTS
        {
            get { return m_muxResult[DISC].isDoneTS; }
            set { m_muxResult[DISC].isDoneTS = value; }
        }

        public bool IsSetKeepSameExtentSize
        {
            get { return m_muxResult[DISC].isSetKeepSameExtentSize; }
            set { m_muxResult[DISC].isSetKeepSameExtentSize = value; }
        }

        // Results of the local storage slot
        public bool IsDoneDB_2nd
        {
            get { return m_muxResult[LOCAL].isDoneDB; }
            set { m_muxResult[LOCAL].isDoneDB = value; }
        }

        public bool IsDoneFS_2nd
        {
            get { return m_muxResult[LOCAL].isDoneFS; }
            set { m_muxResult[LOCAL].isDoneFS = value; }
        }

        public bool IsDoneTS_2nd
        {
            get { return m_muxResult[LOCAL].isDoneTS; }
            set { m_muxResult[LOCAL].isDoneTS = value; }
        }

        public bool IsSetKeepSameExtentSize_2nd
        {
            get { return m_muxResult[LOCAL].isSetKeepSameExtentSize; }
            set { m_muxResult[LOCAL].isSetKeepSameExtentSize = value; }
        }

        // Request of the disc slot
        public string MuxServer
        {
            get { return m_muxRequest[DISC].muxServer; }
            set { m_muxRequest[DISC].muxServer = value; }
        }

        public Guid MuxRequestID
        {
            get { return m_muxRequest[DISC].muxRequestID; }
            set { m_muxRequest[DISC].muxRequestID = value; }
        }

        public bool RequestTSProcess
        {
            get { return m_muxRequest[DISC].requestTSProcess; }
            set { m_muxRequest[DISC].requestTSProcess = value; }
        }

        public bool RequestIndexProcess
        {
            get { return m_muxRequest[DISC].requestIndexProcess; }
            set { m_muxRequest[DISC].requestIndexProcess = value; }
        }

        public bool RequestMOProcess
        {
            get { return m_muxRequest[DISC].requestMOProcess; }
            set { m_muxRequest[DISC].requestMOProcess = value; }
        }

        public bool RequestMPLSProcess
        {
            get { return m_muxRequest[DISC].requestMPLSProcess; }
            set { m_muxRequest[DISC].requestMPLSProcess = value; }
        }

        public bool RequestCLPIProcess
        {
            get { return m_muxRequest[DISC].requestCLPIProcess; }
            set { m_muxRequest[DISC].requestCLPIProcess = value; }
        }

        public bool RequestFSProcess
        {
            get { return m_muxRequest[DISC].requestFSProcess; }
            set { m_muxRequest[DISC].requestFSProcess = value; }
        }

        public string[] RequestTSFiles
        {
            get { return m_muxRequest[DISC].requestTSFiles; }
            set { m_muxRequest[DISC].requestTSFiles = value; }
        }

        public string[] RequestCLPIFiles
        {
            get { return m_muxRequest[DISC].requestCLPIFiles; }
            set { m_muxRequest[DISC].requestCLPIFiles = value; }
        }

        public string[] RequestMPLSFiles
        {
            get { return m_muxRequest[DISC].requestMPLSFiles; }
            set { m_muxRequest[DISC].requestMPLSFiles = value; }
        }

        public string[] RequestFSFiles
        {
            get { return m_muxRequest[DISC].requestFSFiles; }
            set { m_muxRequest[DISC].requestFSFiles = value; }
        }

        /// <summary>
        /// MUI files written for the request, deleted when its result is collected.
        /// </summary>
        public string[] ESFilePaths
        {
            get { return m_muxRequest[DISC].esFilePaths; }
            set { m_muxRequest[DISC].esFilePaths = value; }
        }

        public bool RequestKeepSameExtentSize
        {
            get { return m_muxRequest[DISC].requestKeepSameExtentSize; }
            set { m_muxRequest[DISC].requestKeepSameExtentSize = value; }
        }

        // Request of the local storage slot
        public string MuxServer_2nd
        {
            get { return m_muxRequest[LOCAL].muxServer; }
            set { m_muxRequest[LOCAL].muxServer = value; }
        }

        public Guid MuxRequestID_2nd
        {
            get { return m_muxRequest[LOCAL].muxRequestID; }
            set { m_muxRequest[LOCAL].muxRequestID = value; }
        }

        public bool RequestTSProcess_2nd
        {
            get { return m_muxRequest[LOCAL].requestTSProcess; }
            set { m_muxRequest[LOCAL].requestTSProcess = value; }
        }

        public bool RequestIndexProcess_2nd
        {
            get { return m_muxRequest[LOCAL].requestIndexProcess; }
            set { m_muxRequest[LOCAL].requestIndexProcess = value; }
        }

        public bool RequestMOProcess_2nd
        {
            get { return m_muxRequest[LOCAL].requestMOProcess; }
            set { m_muxRequest[LOCAL].requestMOProcess = value; }
        }

        public bool RequestMPLSProcess_2nd
        {
            get { return m_muxRequest[LOCAL].requestMPLSProcess; }
            set { m_muxRequest[LOCAL].requestMPLSProcess = value; }
        }

        public bool RequestCLPIProcess_2nd
        {
            get { return m_muxRequest[LOCAL].requestCLPIProcess; }
            set { m_muxRequest[LOCAL].requestCLPIProcess = value; }
        }

        public bool RequestFSProcess_2nd
        {
            get { return m_muxRequest[LOCAL].requestFSProcess; }
            set { m_muxRequest[LOCAL].requestFSProcess = value; }
        }

        public string[] RequestTSFiles_2nd
        {
            get { return m_muxRequest[LOCAL].requestTSFiles; }
            set { m_muxRequest[LOCAL].requestTSFiles = value; }
        }

        public string[] RequestCLPIFiles_2nd
        {
            get { return m_muxRequest[LOCAL].requestCLPIFiles; }
            set { m_muxRequest[LOCAL].requestCLPIFiles = value; }
        }

        public string[] RequestMPLSFiles_2nd
        {
            get { return m_muxRequest[LOCAL].requestMPLSFiles; }
            set { m_muxRequest[LOCAL].requestMPLSFiles = value; }
        }

        public string[] RequestFSFiles_2nd
        {
            get { return m_muxRequest[LOCAL].requestFSFiles; }
            set { m_muxRequest[LOCAL].requestFSFiles = value; }
        }

        public string[] ESFilePaths_2nd
        {
            get { return m_muxRequest[LOCAL].esFilePaths; }
            set { m_muxRequest[LOCAL].esFilePaths = value; }
        }

        public bool RequestKeepSameExtentSize_2nd
        {
            get { return m_muxRequest[LOCAL].requestKeepSameExtentSize; }
            set { m_muxRequest[LOCAL].requestKeepSameExtentSize = value; }
        }

        /// <summary>
        /// A non-empty request ID in either slot marks a mux run in progress; ClearResults resets
        /// the slot's ID to Guid.Empty.
        /// </summary>
        public bool IsMuxing
        {
            get { return (MuxRequestID != Guid.Empty || MuxRequestID_2nd != Guid.Empty); }
        }

        #endregion

        public MUXInfo()
        {
            m_completedFiles = new ArrayList();
            m_muxResult = new MuxResultStruct[2];
            m_muxRequest = new MuxRequestStruct[2];
        }

        /// <summary>
        /// Adds one completed output file to CompletedFiles.
        /// </summary>
        public void AddCompletedFileInfo(string filePath, DateTime dateOfCreate, OutputFileType type, FileUseType fileUse)
        {
            OutputFileInfoStruct info = new OutputFileInfoStruct();
            info.FilePath = filePath;
            info.DateOfCreate = dateOfCreate;
            info.Type = type;
            info.FileUse = fileUse;
            m_completedFiles.Add(info);
        }

        /// <summary>
        /// Resets the done flags and the request ID of one slot (true: disc, false: local storage)
        /// and removes that slot's completed files. The settings and the request flags are kept.
        /// </summary>
        public void ClearResults(bool bDisc)
        {
            int slot = bDisc ? DISC : LOCAL;
            FileUseType fileUse = bDisc ? FileUseType.BDMV : FileUseType.OnBoard;

            m_muxResult[slot].isDoneDB = false;
            m_muxResult[slot].isDoneFS = false;
            m_muxResult[slot].isDoneTS = false;
            m_muxResult[slot].isSetKeepSameExtentSize = false;

            m_muxRequest[slot].muxRequestID = Guid.Empty;

            for (int i = m_completedFiles.Count - 1; i >= 0; i--)
            {
                if (((OutputFileInfoStruct)m_completedFiles[i]).FileUse == fileUse)
                {
                    m_completedFiles.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// ClearResults for both slots; CompletedFiles is emptied.
        /// </summary>
        public void ClearAllResults()
        {
            ClearResults(true);
            ClearResults(false);
            m_completedFiles.Clear();
        }

        #region 列挙体

        /// <summary>
        /// Output of a mux run, as flags: a run may ask for both outputs, and each is then
        /// processed in its own pass.
        /// </summary>
        [Flags]
        public enum MuxOutputType
        {
            None = 0x00,
            BDDisc = 0x01,              // BDMV disc contents (disc slot)
            LocalStorage = 0x02,        // contents outside the BDMV disc (local storage slot)
            DirectWrite = 0x04          // written directly by the Player Manager
        }

        /// <summary>
        /// Disc the mux output is made for.
        /// </summary>
        public enum MuxDiscType
        {
            BDROM = 0,                  // normal BD-ROM output with AACS
            BDRE = 1,                   // BD-R / BD-RE test disc without AACS (test output only)
            External = 2                // external output; the AACS folder gets another name
        }

        /// <summary>
        /// Value of ProcessingType.
        /// </summary>
        public enum MuxProcessType
        {
            FULL_PROCESSING = 1,
            PARTIAL_PROCESSING = 2      // earlier results are kept; only changed files are made
        }

        /// <summary>
        /// CMF made with the disc image.
        /// </summary>
        public enum CMFOutputType
        {
            Together = 0,               // both layers in one image file
            Both = 1,                   // one image file per layer when CreateFileOfEachLayer
            BDCMF = 2,                  // BDCMF.CMF and FAI.DAT
            Creator = 3,                // BDCMF.CMF made by this application
            OUTPUT_FOR_BDCMFASSERTION = 4,  // with INFOforBDCMF.dat
            FullOption = 5
        }

        /// <summary>
        /// Kind of a completed output file.
        /// </summary>
        public enum OutputFileType
        {
            ES = 0
        }

        /// <summary>
        /// Slot a completed output file belongs to.
        /// </summary>
        public enum FileUseType
        {
            BDMV = 0,                   // disc slot
            OnBoard = 1                 // local storage slot
        }

        #endregion

        #region 構造体

        public struct FSOutputFilesStruct
        {
            public string FSImageLayer0File;
            public string FSImageLayer1File;
            public string MDCFSImageLayer0File;
            public string MDCFSImageLayer1File;
            public string PicInfoMuxFile;
            public string FileAddrMapFile;
        }

        public struct OutputFileInfoStruct
        {
            public string FilePath;
            public DateTime DateOfCreate;
            public OutputFileType Type;
            public FileUseType FileUse;
        }

        private struct MuxResultStruct
        {
            public bool isDoneDB;
            public bool isDoneFS;
            public bool isDoneTS;
            public bool isSetKeepSameExtentSize;
        }

        private struct MuxRequestStruct
        {
            public string muxServer;
            public Guid muxRequestID;
            public bool requestTSProcess;
            public bool requestIndexProcess;
            public bool requestMOProcess;
            public bool requestMPLSProcess;
            public bool requestCLPIProcess;
            public bool requestFSProcess;
            public string[] requestTSFiles;
            public string[] requestCLPIFiles;
            public string[] requestMPLSFiles;
            public string[] requestFSFiles;
            public string[] esFilePaths;
            public bool requestKeepSameExtentSize;
        }

        #endregion
    }
}
