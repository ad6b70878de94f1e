/*
 * Manages a background worker's command hand-off and turns BD-ROM descriptor XML into fields that
 * drive binary control-file output. A caller posts a command ID through SendCommand, which signals
 * a manual-reset event; ProcThreadMain blocks in RecvCommand, resets the event, and after each
 * command clears m_bExecute under the shared mutex. Most public entry points take that mutex,
 * refuse to run while m_bExecute is set, and otherwise do their work synchronously on the caller's
 * thread. The set* methods walk child elements by local name and copy inner text into fields, and
 * the check* methods require those fields before writeCPTBL and writeControlDAT emit CPTBL0/1.DAT
 * and CONTROL.DAT from layer values read by readPICInfoMux. Failures come back as IGComp_ErrorCode
 * values, and many are also recorded in the shared CErrorDetail.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Security.Cryptography;
using System.Diagnostics;

namespace IGComp
{
    public partial class CProcThread
    {

        //Command ID
        enum CommandID : int
        {
            //Added CPINFO & CMFINFO
            COMMAND_ID_CREATE_PIC = 0,
            /// <summary>
            /// The numeric values matter because RecvCommand returns the command as an int and
            /// ProcThreadMain casts it back to CommandID, so each real command must keep a value
            /// distinct from COMMAND_ID_UNKNOWN.
            /// </summary>
            COMMAND_ID_CREATE_CONTROL = 1,
            COMMAND_ID_UPDATE_BDCMF = 2,
            /// <summary>
            /// This is the value RecvCommand would return if its wait reported failure. It sits
            /// after the real commands so it never shares a value with one of them.
            /// </summary>
            COMMAND_ID_UNKNOWN = 3		// Unknown command
        };

        enum CmdSequence : int
        {
            SEQ_COMPLETE = 0,
        };

        /// <summary>
        /// This is written by SendCommand on the caller's thread and read by RecvCommand on the
        /// worker after the event fires. It is static, so every instance shares this one
        /// pending-command slot.
        /// </summary>
        static CommandID m_eCommandId;
        static CmdSequence m_eSequence;

        //Added BDCMF, pBDCMF
        static string m_pIgDescriptorXml;
        static string m_pDwDescriptorXml;
        static string m_pBDCMFXml;

        /// <summary>
        /// ValidationCallBack sets this to true on any schema warning or error. Unlike most of the
        /// thread state here, it is an instance field, so each CProcThread object keeps its own
        /// flag.
        /// </summary>
        bool m_bInvalidXML;

        /// <summary>
        /// This records whether Pause suspended the worker, so Resume, Cancel and EndThread know to
        /// call Thread.Resume first. Pause, Resume and Cancel read and write it while holding
        /// m_pMutex.
        /// </summary>
        static bool m_bPause;
        /// <summary>
        /// This marks a command in progress. Each mutex-guarded entry point returns
        /// IGCOMP_ERROR_EXECUTE_PROC while it is true, and ProcThreadMain clears it after every
        /// received command.
        /// </summary>
        static bool m_bExecute;
        /// <summary>
        /// ProcThreadMain compares this with IGCOMP_SUCCESSFUL after each command. The constructor
        /// resets it to success.
        /// </summary>
        static IGComp_ErrorCode m_eError;

        /// <summary>
        /// This is the one worker thread shared by all instances. Cancel, Pause, Resume and
        /// EndThread act only when it is non-null, CheckCommand reports whether it exists, and
        /// EndThread sets it back to null after joining it.
        /// </summary>
        static Thread m_pProcThread;

        /// <summary>
        /// Cancel asks this progress object to abort, but only when both it and the worker thread
        /// exist.
        /// </summary>
        static CProgress m_pProgress;
        /// <summary>
        /// The constructor creates this event unsignalled. SendCommand sets it and RecvCommand
        /// resets it after waking, so one Set wakes the worker for exactly one command.
        /// </summary>
        static ManualResetEvent m_pEventCommandRecv;

        /// <summary>
        /// This guards m_bExecute, m_bPause and the calls that suspend, resume or abort the worker.
        /// A Mutex has thread affinity, so each WaitOne in this class is paired with a ReleaseMutex
        /// on the same thread on every return path.
        /// </summary>
        static Mutex m_pMutex;

        /// <summary>
        /// This holds the name of the last recorded failure for GetLastError. The constructor
        /// replaces it with a new CErrorDetail, which clears the recorded error for every instance
        /// because the field is static.
        /// </summary>
        static CErrorDetail m_pError;

        #region Variable for setIGDWDescriptor()

        string m_pCMFVersion;
        string m_pDiscType;
        string m_pDiscSize;
        string m_pMasterID;
        string m_pNumberOfLayers;
        string m_pDiscCapacity;
        string m_pContentOwner;
        string m_pNameAuthorStudio;
        string m_pFreeText;

        string m_pPICDataSectorSize;
        string m_pPICDataTapeBlockingFactor;
        string m_pPICDataFileName;
        string m_pPICDataHashType;

        string m_pImageSectorSize;
        string m_pImageTapeBlockingFactor;
        string m_pImageFileName;
        string m_pImageHashType;

        #endregion
        #region BDCMF

        string m_pTitle_ID;
        string m_pContents_Category;
        string m_pContent_Owner_Info;
        string m_pAuthoring_Studio_Info;
        string m_pNumber_of_Layer;
        string m_pUCD_Start_AUN;
        string m_pUCD_L0_Total_Unit;
        string m_pUCD_L1_Total_Unit;
        string m_pHash_Type;
        string m_pMemo;

        #endregion
        #region Variable for setPIC_DIInfo()

        /// <summary>
        /// setListHeader0 and setDISCInformationData0 fill these from the children of
        /// DiscInformationUnit0. checkPICDAT requires all twenty layer-0 values to be non-null.
        /// </summary>
        string m_p0DiscInformationIdentifier;
        string m_p0DIFormat;
        string m_p0NumOfDIUnitsInEachDIBlock;
        string m_p0NumOfLayerToWhichThisDIUnitApplies;
        string m_p0DIUnitSeqNumInDIBlock;
        string m_p0ContinuationFlag;
        string m_p0NumOfDIBytesInUseInThisDIUnit;
        string m_p0DiscTypeIdentifier;
        string m_p0DiscSize;
        string m_p0DiscClass;
        string m_p0DiscVersion;
        string m_p0DiscStructure_NumOfRecLayer;
        string m_p0DiscStructure_TypeOfRecLayer;
        string m_p0DVDHybrid;
        string m_p0CDHybrid;
        string m_p0ChannelBitLength;
        string m_p0PPPolarityFlagBits;
        /// <summary>
        /// checkCPTBL also requires this value. For a two-layer disc, checkPICDAT requires it to
        /// parse to the same byte as m_p1BCADescriptor.
        /// </summary>
        string m_p0BCADescriptor;
        string m_p0MaxTransRateOfAPP;
        string m_p0DataZoneAlloc_FirstAUN;


        /// <summary>
        /// These are the layer-1 counterparts, filled from DiscInformationUnit1. checkPICDAT
        /// requires them only when m_NumberofLayer is 2. The last one holds DataZoneAlloc_LastAUN,
        /// where layer 0 holds FirstAUN.
        /// </summary>
        string m_p1DiscInformationIdentifier;
        string m_p1DIFormat;
        string m_p1NumOfDIUnitsInEachDIBlock;
        string m_p1NumOfLayerToWhichThisDIUnitApplies;
        string m_p1DIUnitSeqNumInDIBlock;
        string m_p1ContinuationFlag;
        string m_p1NumOfDIBytesInUseInThisDIUnit;
        string m_p1DiscTypeIdentifier;
        string m_p1DiscSize;
        string m_p1DiscClass;
        string m_p1DiscVersion;
        string m_p1DiscStructure_NumOfRecLayer;
        string m_p1DiscStructure_TypeOfRecLayer;
        string m_p1DVDHybrid;
        string m_p1CDHybrid;
        string m_p1ChannelBitLength;
        string m_p1PPPolarityFlagBits;
        string m_p1BCADescriptor;
        string m_p1MaxTransRateOfAPP;
        string m_p1DataZoneAlloc_LastAUN;

        /// <summary>
        /// These are the Emergency Break header and footer values, copied as text by setEBHeader
        /// and setDiscInformationEB.
        /// </summary>
        string m_ebIdentifier;
        string m_ebVersion;
        string m_ebReserved1;
        string m_ebListLength;
        string m_ebReserved2;
        /// <summary>
        /// These are indexed by the shifted EBData Field attribute in setEBData. They stay null
        /// until the first EBData element with a valid Field attribute is processed.
        /// </summary>
        string[] m_ebDriveManufacturerID;
        string[] m_ebDriveModel;
        string[] m_ebFirmwareVersion;
        string[] m_ebDriveManufacturerActions;
        string m_ebFooter;

        /// <summary>
        /// setCPSSector fills m_pRMF and m_pRomMarkIV from the CPSSector inside the PIC
        /// disc-information element, and checkPICDAT requires them. CONTROL.DAT instead uses m_cRMF
        /// and m_cRomMarkIV, which setBD9CPSSector fills.
        /// </summary>
        string m_pRMF;
        string m_pRomMarkIV;
        /// <summary>
        /// setInputFilename fills these input file names. Both check methods require MDC_L0_IMAGE,
        /// file_add_map and PIC_Info_mux. MDC_L1_IMAGE is required only by the two-layer branch of
        /// checkPICDAT when BDROM_CMF is false.
        /// </summary>
        string m_pMDC_L0_IMAGE;
        string m_pMDC_L1_IMAGE;
        string m_pPIC_Info_mux;
        string m_pFile_addr_map;
        string m_pFSDescriptor;
        #endregion

        #region Variable for setSourceFilename()

        /// <summary>
        /// ReadNumOfCPSUnits opens m_p0SourceImageFile as the layer-0 image and reads the CPS-unit
        /// count from it.
        /// </summary>
        string m_p0SourceImageFile;
        string m_p1SourceImageFile;
        string m_p0CPTBLFile;
        string m_p1CPTBLFile;
        string m_p0UCDFile;
        string m_p1UCDFile;
        string m_p0SKTBLFile;
        string m_p1SKTBLFile;

        string m_pFAI;


        #endregion
        #region Variable for MasterSTBLFile

        string m_pSourceOutputDirectory;
        string m_pSourceDevice;

        #endregion
        #region Variables for command "IGCOMP_CM_CREATE_PIC"

        #region BD-ROM: PAC (Partitioning Area & Copyright Management Information Area)

        /// <summary>
        /// setPACInformation and setPACUnknownRules copy these PAC values verbatim as text. Each _r
        /// and _w pair comes from a separate element, such as PACCluster_R and PACCluster_W.
        /// </summary>
        string m_pacID;
        string m_pacFormat;
        string m_pacUpdateCount;
        string m_pacCluster_r;
        string m_pacCluster_w;
        string m_pacDataZone_r;
        string m_pacDataZone_w;
        string m_pacControlDataZones_r;
        string m_pacControlDataZones_w;
        string m_pacUnused_w;
        string m_pacINFO_w;
        string m_pacINFO1Reserved1_r;
        string m_pacINFO1Reserved1_w;
        string m_pacINFO1Reserved2_r;
        string m_pacINFO1Reserved2_w;
        string m_pacINFO1Reserved3_r;
        string m_pacINFO1Reserved3_w;
        string m_pacINFO1Reserved4_r;
        string m_pacINFO1Reserved4_w;
        string m_pacINFO2Reserved5_r;
        string m_pacINFO2Reserved5_w;
        string m_pacINFO2Reserved6_r;
        string m_pacINFO2Reserved6_w;
        string m_pacINFO2Reserved7_r;
        string m_pacINFO2Reserved7_w;
        string m_pacINFO2Reserved8_r;
        string m_pacINFO2Reserved8_w;

        /// <summary>
        /// setPACInformation copies the entire-disc flags and the four status-bit strings as text,
        /// without parsing them.
        /// </summary>
        string m_pacUnknownEntireDiscFlags;
        string m_pacNumberOfSegments;
        /// <summary>
        /// setPACInformation replaces both arrays with fresh 32-slot arrays when it starts.
        /// Segments from an earlier call are dropped, and any segment number not listed stays null.
        /// </summary>
        string[] m_pacSegmentFirstPSN;
        string[] m_pacSegmentLastPSN;
        string m_pacKnownEntireDiscFlags;
        string m_pacStatusBitsINFO1_PAC1_L0;
        string m_pacStatusBitsINFO2_PAC2_L0;
        string m_pacStatusBitsINFO1_PAC1_L1;
        string m_pacStatusBitsINFO2_PAC2_L1;

        #endregion
        #region BD-ROM: CMF + SK(Control Management File for BD-ROM)

        /// <summary>
        /// setBD9Info fills these values. checkControlDAT requires all of them, and writeControlDAT
        /// compares them as exact strings, so case, leading zeros and spelling all matter.
        /// </summary>
        string m_cVersion;
        string m_cDiscCategory;
        string m_cMaxTransferRate;
        string m_cDiscSize;
        string m_cTypeOfRecordedLayer;
        string m_cTrackPath;
        string m_cDiscType;
        string m_cChannelBitLength;
        string m_cFirstPhysicalSectorNumber;
        string m_cBCAFlag;
        string m_cRMF;
        string m_cRomMarkIV;

        #endregion
        #region BD-ROM: CPINFO

        /// <summary>
        /// setCPInfo fills these CPINFO values. writeCPTBL writes the first four characters of
        /// m_Version, maps m_LayerType and m_BCAFlag to bytes, and parses the first two characters
        /// of m_Region as hex. When SONY_CMF is true, both check methods parse m_Version as a
        /// 16-bit decimal.
        /// </summary>
        string m_Version;
        string m_LayerType;
        string m_BCAFlag;
        string m_CPMode;
        string m_Region;

        #endregion
        #region BD-ROM: CMFINFO

        /// <summary>
        /// setCMFInfo fills these CMFINFO values. The check methods parse m_BDCMF and m_SonyCMF
        /// with XmlConvert.ToBoolean, so each must read true, false, 1 or 0. m_BDP and m_SK are
        /// only tested for null.
        /// </summary>
        string m_BDCMF;
        string m_SonyCMF;
        string m_BDP;
        string m_SK;

        #endregion
        #region BD-ROM: CPTBL0/1

        string m_cptbl0_hash;
        string m_cptbl0_size;
        string m_cptbl1_hash;
        string m_cptbl1_size;

        #endregion
        #region BD-ROM: SKTBL0/1

        string m_sktbl0_hash;
        string m_sktbl0_size;
        string m_sktbl1_hash;
        string m_sktbl1_size;

        #endregion
        #region BD-ROM: GCOMP_CM_CREATE_UCD()

        string m_ucd0_hash;
        string m_ucd0_size;
        string m_ucd1_hash;
        string m_ucd1_size;

        string m_pic_hash;
        string m_pic_size;

        #endregion
        #region BD-ROM: GCOMP_CM_CREATE_CONTROL

        string m_pac0_hash;
        string m_pac0_size;
        string m_pac1_hash;
        string m_pac1_size;

        /// <summary>
        /// These are passed by reference to calculateSHA1, together with the CONTROL.DAT and
        /// CONTROL.SHA paths, at the end of writeControlDAT.
        /// </summary>
        string m_control_hash;
        string m_control_size;
        #endregion
        #region BD-ROM: GCOMP_CM_UPDATE_BDCMF

        string m_ud0_hash;
        string m_ud0_size;

        string m_ud0_sector_size;

        string m_ud1_hash;
        string m_ud1_size;
        string m_ud1_sector_size;
        #endregion

        #endregion
        #region Vairiables for command "IGCOMP_CM_CREATE_CONTROL"

        //BD-ROM: CPTBL0/1
        byte[] m_0CPTBL_Version;
        byte m_0Layer_Type;
        byte m_0Current_Layer;
        byte m_0Reserved0;
        byte m_0PMSN;
        byte m_0CP_mode;
        byte[] m_0UniqueID;
        byte[] m_0Reserved1;
        byte[] m_0Size_of_LocationBlock;
        byte[] m_0Size_of_Encryption_Block_Entry;
        string m_0UD_START_Location;
        /// <summary>
        /// This is the numeric copy of the UD start location. ReadNumOfCPSUnits subtracts it from
        /// m_0Content_Cert_Location_Value to find the sector that holds the CPS-unit count.
        /// </summary>
        uint m_0UD_START_Location_Value;
        string m_0UD_Sector_Length;
        string m_0UCD_START_Location;
        string m_0UCD_Sector_Length;
        string m_0CHT_Location;
        string m_0BAK_CHT_Location;
        string m_0CHT_Offset;
        string m_0Content_Cert_Location;
        /// <summary>
        /// This is the numeric copy of the content-certificate location, the value the UD start is
        /// subtracted from in ReadNumOfCPSUnits.
        /// </summary>
        uint m_0Content_Cert_Location_Value;
        string m_0BAK_Content_Cert_Location;
        string m_0Content_Cert_Offset;
        string m_0CRL_Location;
        string m_0BAK_CRL_Location;
        string m_0CRL_Reserved_Length;
        string m_0UK_Inf_Location;
        string m_0BAK_UK_Inf_Location;
        string m_0UK_Inf_Offset;
        string m_0Num_of_UK;
        string m_0MKB_RO_Location;
        string m_0BAK_MKB_RO_Location;
        string m_0MKB_RO_Reserved_Length;
        string m_0MKB_RW_Location;
        string m_0BAK_MKB_RW_Location;
        string m_0MKB_RW_Reserved_Length;
        string m_0SKF_Location;
        string m_0BAK_SKF_Location;
        string m_0Num_of_SKB;
        string m_0SKB1_Location;
        string m_0BAK_SKB1_Location;
        string m_0SKB1_Reserved_Length;
        string m_0SKB2_Location;
        string m_0BAK_SKB2_Location;
        string m_0SKB2_Reserved_Length;
        string m_0SKB3_Location;
        string m_0BAK_SKB3_Location;
        string m_0SKB3_Reserved_Length;
        string m_0SKB4_Location;
        string m_0BAK_SKB4_Location;
        string m_0SKB4_Reserved_Length;
        string m_0SKB5_Location;
        string m_0BAK_SKB5_Location;
        string m_0SKB5_Reserved_Length;
        string m_0SKB6_Location;
        string m_0BAK_SKB6_Location;
        string m_0SKB6_Reserved_Length;

        byte[] m_1CPTBL_Version;
        byte m_1Layer_Type;
        byte m_1Current_Layer;
        byte m_1Reserved0;
        byte m_1PMSN;
        byte m_1CP_mode;
        byte[] m_1UniqueID;
        byte[] m_1Reserved1;
        byte[] m_1Size_of_LocationBlock;
        byte[] m_1Size_of_Encryption_Block_Entry;
        string m_1UD_START_Location;
        string m_1UD_Sector_Length;
        string m_1UCD_START_Location;
        string m_1UCD_Sector_Length;
        string m_1CHT_Location;
        string m_1BAK_CHT_Location;
        string m_1CHT_Offset;
        string m_1Content_Cert_Location;
        string m_1BAK_Content_Cert_Location;
        string m_1Content_Cert_Offset;
        string m_1CRL_Location;
        string m_1BAK_CRL_Location;
        string m_1CRL_Reserved_Length;
        string m_1UK_Inf_Location;
        string m_1BAK_UK_Inf_Location;
        string m_1UK_Inf_Offset;
        string m_1Num_of_UK;
        string m_1MKB_RO_Location;
        string m_1BAK_MKB_RO_Location;
        string m_1MKB_RO_Reserved_Length;
        string m_1MKB_RW_Location;
        string m_1BAK_MKB_RW_Location;
        string m_1MKB_RW_Reserved_Length;
        string m_1SKF_Location;
        string m_1BAK_SKF_Location;
        string m_1Num_of_SKB;
        string m_1SKB1_Location;
        string m_1BAK_SKB1_Location;
        string m_1SKB1_Reserved_Length;
        string m_1SKB2_Location;
        string m_1BAK_SKB2_Location;
        string m_1SKB2_Reserved_Length;
        string m_1SKB3_Location;
        string m_1BAK_SKB3_Location;
        string m_1SKB3_Reserved_Length;
        string m_1SKB4_Location;
        string m_1BAK_SKB4_Location;
        string m_1SKB4_Reserved_Length;
        string m_1SKB5_Location;
        string m_1BAK_SKB5_Location;
        string m_1SKB5_Reserved_Length;
        string m_1SKB6_Location;
        string m_1BAK_SKB6_Location;
        string m_1SKB6_Reserved_Length;


        //BD-ROM: PIC_Info_mux.dat
        public string m_pOutputDirectoryname;

        /// <summary>
        /// readPICInfoMux reads this layer count as the first byte of PIC_Info_mux. writeCPTBL,
        /// checkCPTBL, checkPICDAT and writeControlDAT all branch on it, and only the values 1 and
        /// 2 lead to a complete output.
        /// </summary>
        byte m_NumberofLayer;

        byte m_0LayerNumber;
        byte m_0MaxRate;
        /// <summary>
        /// These four-byte values keep index 0 as the least significant byte, the reverse of their
        /// order in PIC_Info_mux. Writers emit index 3 first, which restores the file order.
        /// </summary>
        byte[] m_0DataSize;
        byte[] m_0FAU;
        byte[] m_0LAU;

        byte m_1LayerNumber;
        byte m_1MaxRate;
        /// <summary>
        /// These stay null unless the file declared exactly two layers.
        /// </summary>
        byte[] m_1DataSize;
        byte[] m_1FAU;
        byte[] m_1LAU;

        //BD-ROM: FSDescriptor.dat
        ushort m_NumberofFiles;
        ushort m_FileNameLength;
        byte[] m_FileNamePath;
        string[] m_FileNamePathString;
        ushort[] m_NumberofBlocks;
        ushort m_BlockNumber;
        uint m_BlockStartAdd;
        uint m_BlockEndAdd;

        string m_BlockStartAddString;	//converted by Binary->Decimal->String
        string m_BlockEndAddString;		//converted by Binary->Decimal->String

        /// <summary>
        /// ReadNumOfCPSUnits sets this from two bytes of the layer-0 image and keeps its decimal
        /// text in m_NumOfCPSUnitsString.
        /// </summary>
        ushort m_NumOfCPSUnits;
        string m_NumOfCPSUnitsString;

        #endregion
        #region Variables for command "IGCOMP_CM_UPDATE_BDCMF"

        string[] CPS_Filename;
        string[] CPS_Unit_NOString;

        #endregion
        #region File Stream Variables

        /// <summary>
        /// readPICInfoMux, writeCPTBL and writeControlDAT share these stream fields. Each method
        /// sets them to null before opening and again after closing, so after a normal return they
        /// hold null.
        /// </summary>
        FileStream m_pFs;
        BinaryReader m_pBReader;
        StreamWriter m_pWriter;
        BinaryWriter m_pBWriter;

        #endregion

        /// <summary>
        /// The constructor resets the shared static state: it creates a new event and mutex, clears
        /// the pause and execute flags, and installs a fresh error holder. It does not touch
        /// m_pProcThread, so an existing worker keeps running while waiting on the old event.
        /// </summary>
        public CProcThread()
        {
            m_eError = IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
            m_bPause = false;
            m_bExecute = false;
            m_pEventCommandRecv = new ManualResetEvent(false);
            m_pEventCommandRecv.Reset();
            m_pMutex = new Mutex();

            m_pError = new CErrorDetail();
        }

        /// <summary>
        /// This is the worker loop. It blocks until a command arrives, records m_eError if it holds
        /// a failure, and then clears m_bExecute. It leaves only through a thread abort, and any
        /// other exception escapes the method uncaught.
        /// </summary>
        public static void ProcThreadMain()
        {
            try
            {
                while (true)
                {
                    // The loop blocks here until SendCommand signals, then casts the returned int
                    // back to CommandID.
                    CommandID eCmdID = (CommandID)RecvCommand();

                    // The loop does not reset m_eError, so a failure code stays in place and is
                    // recorded again after each later command until something assigns success.
                    if (m_eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
                    {
                        m_pError.SetError(m_eError);
                    }
                    // Clearing m_bExecute under the mutex lets the public calls, which check it
                    // under the same mutex, run again once the command has finished.
                    m_pMutex.WaitOne();
                    m_bExecute = false;
                    m_pMutex.ReleaseMutex();
                }
            }
            catch (ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// EndThread stops the worker. It refuses while m_bExecute is set. Otherwise it resumes a
        /// suspended thread, aborts it and waits for it to end. With no worker it simply returns
        /// success. It changes m_bPause and m_pProcThread after the mutex has already been
        /// released.
        /// </summary>
        public IGComp_ErrorCode EndThread()
        {
            m_pMutex.WaitOne();
            // Refusing here means Abort is never requested while a command is marked as running.
            if (m_bExecute == true)
            {
                m_pError.SetError(IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC);
                m_pMutex.ReleaseMutex();
                return IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC;
            }
            m_pMutex.ReleaseMutex();

            if (m_pProcThread != null)
            {
                // A suspended thread has to be resumed before Abort, because the abort is
                // delivered only when the thread runs.
                if (m_bPause)
                {
                    m_pProcThread.Resume();
                    m_bPause = false;
                }
                // ProcThreadMain catches ThreadAbortException, so the loop ends quietly and Join
                // returns.
                m_pProcThread.Abort();
                m_pProcThread.Join();
                // Clearing the reference makes later Cancel, Pause and Resume calls do nothing,
                // and makes CheckCommand report IGCOMP_ERROR_NO_CREATE_THREAD.
                m_pProcThread = null;
            }

            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        //Added BDCMF, pBDCMF
        public IGComp_ErrorCode SetFilePath(string[] pIgXml)
        {
            // The mutex is held through the whole method, so the stored paths cannot change
            // partway through another guarded call.
            m_pMutex.WaitOne();
            if (m_bExecute == true)
            {
                m_pError.SetError(IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC);
                m_pMutex.ReleaseMutex();
                return IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC;
            }

            // The array must hold at least three paths. Only the first two are checked to exist,
            // and the third is stored unchecked.
            m_pIgDescriptorXml = pIgXml[0];
            m_pDwDescriptorXml = pIgXml[1];
            m_pBDCMFXml = pIgXml[2];

            // The static path fields are assigned before the existence checks, so after a failed
            // call they already hold the rejected paths.
            if (File.Exists(m_pIgDescriptorXml) == false)
            {
                m_pError.SetError(IGComp_ErrorCode.IGCOMP_ERROR_INVALID_PARAMETER);
                m_pMutex.ReleaseMutex();
                return IGComp_ErrorCode.IGCOMP_ERROR_INVALID_PARAMETER;
            }

            if (File.Exists(m_pDwDescriptorXml) == false)
            {
                m_pError.SetError(IGComp_ErrorCode.IGCOMP_ERROR_INVALID_PARAMETER);
                m_pMutex.ReleaseMutex();
                return IGComp_ErrorCode.IGCOMP_ERROR_INVALID_PARAMETER;
            }

            m_pMutex.ReleaseMutex();
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }


        /// <summary>
        /// CreateHASH runs setDWPath and then ReadWriteOutFile on the calling thread while holding
        /// the mutex, so other guarded calls and Pause, Resume and Cancel wait until both finish.
        /// ReadWriteOutFile is skipped if setDWPath fails. A failure from either step is recorded
        /// in m_pError and returned.
        /// </summary>
        public IGComp_ErrorCode CreateHASH()
        {
            m_pMutex.WaitOne();
            if (m_bExecute == true)
            {
                m_pError.SetError(IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC);
                m_pMutex.ReleaseMutex();
                return IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC;
            }

            IGComp_ErrorCode eError;

            eError = setDWPath();
            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
            {
                m_pError.SetError(eError);
                m_pMutex.ReleaseMutex();
                return eError;
            }

            eError = ReadWriteOutFile();

            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
            {
                m_pError.SetError(eError);
            }
            m_pMutex.ReleaseMutex();
            return eError;
        }

        //Added BDCMF, pBDCMF, IGCOMP_CM_UPDATE_BDCMF 명령어 추가됨.
        public IGComp_ErrorCode UpdateBDCMF()
        {
            // This follows the same pattern as CreateHASH, with SetImageData as the second step
            // after setDWPath. Both steps run while the mutex is held.
            m_pMutex.WaitOne();
            if (m_bExecute == true)
            {
                m_pError.SetError(IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC);
                m_pMutex.ReleaseMutex();
                return IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC;
            }

            IGComp_ErrorCode eError;

            eError = setDWPath();

            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
            {
                m_pError.SetError(eError);
                m_pMutex.ReleaseMutex();
                return eError;
            }

            eError = SetImageData();
            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
            {
                m_pError.SetError(eError);
            }
            m_pMutex.ReleaseMutex();
            return eError;
        }

        /// <summary>
        /// CreatePIC calls ReadWritePIC under the mutex and records any failure in m_pError before
        /// returning it.
        /// </summary>
        public IGComp_ErrorCode CreatePIC()
        {
            m_pMutex.WaitOne();
            if (m_bExecute == true)
            {
                m_pError.SetError(IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC);
                m_pMutex.ReleaseMutex();
                return IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC;
            }

            IGComp_ErrorCode eError;
            eError = ReadWritePIC();

            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
            {
                m_pError.SetError(eError);
                m_pMutex.ReleaseMutex();
                return eError;
            }
            m_pMutex.ReleaseMutex();
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        /// <summary>
        /// This is the same as CreatePIC, but its one step is ReadWriteCONTROL.
        /// </summary>
        public IGComp_ErrorCode CreateCONTROL()
        {
            m_pMutex.WaitOne();
            if (m_bExecute == true)
            {
                m_pError.SetError(IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC);
                m_pMutex.ReleaseMutex();
                return IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC;
            }

            IGComp_ErrorCode eError;
            eError = ReadWriteCONTROL();

            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
            {
                m_pError.SetError(eError);
                m_pMutex.ReleaseMutex();
                return eError;
            }
            m_pMutex.ReleaseMutex();
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        /// <summary>
        /// CreateUCD calls hashLayerFiles with false while holding the mutex. This method itself
        /// does not pass the result to m_pError.
        /// </summary>
        public IGComp_ErrorCode CreateUCD()
        {
            m_pMutex.WaitOne();
            if (m_bExecute == true)
            {
                m_pError.SetError(IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC);
                m_pMutex.ReleaseMutex();
                return IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC;
            }
            IGComp_ErrorCode eError = hashLayerFiles(false);
            m_pMutex.ReleaseMutex();
            return eError;
        }

        /// <summary>
        /// This is the same as CreateUCD, except that hashLayerFiles receives true.
        /// </summary>
        public IGComp_ErrorCode CreateMSTBL()
        {
            m_pMutex.WaitOne();
            if (m_bExecute == true)
            {
                m_pError.SetError(IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC);
                m_pMutex.ReleaseMutex();
                return IGComp_ErrorCode.IGCOMP_ERROR_EXECUTE_PROC;
            }
            IGComp_ErrorCode eError = hashLayerFiles(true);
            m_pMutex.ReleaseMutex();
            return eError;
        }

        ///////////////////////////////////////////////////////////////////
        ////메소드 : 파일의 <DiscInformation> 부분에서 하위 항목을 설정한다.
        ////입력 : pNode - <DiscInformation> 부분의 Node
        ////출력 : IGCOMP_SUCCESSFUL이 반환되면 성공
        ///// <summary>
        ///// Sets the PIC_DI info.
        ///// </summary>
        ///// <param name="pNode">The PNode.</param>
        ///// <returns></returns>
        public IGComp_ErrorCode setPIC_DIInfo(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;

            // Children are matched by LocalName with an ordinal, case-sensitive comparison, so a
            // namespace prefix is ignored but the spelling must be exact. Text, comment and
            // whitespace nodes fail the Element test and are skipped, and so are elements with
            // other names. The other set* methods match the same way.
            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "DiscInformationUnit0"))
                    {
                        setDiscInformationUnit0(pChild.Item(i));
                    }
                    else if (string.Equals(str, "DiscInformationUnit1"))
                    {
                        setDiscInformationUnit1(pChild.Item(i));
                    }
                    else if (string.Equals(str, "EmergencyBreak"))
                    {
                        setDiscInformationEB(pChild.Item(i));
                    }
                    else if (string.Equals(str, "CPSSector"))
                    {
                        setCPSSector(pChild.Item(i));
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        public IGComp_ErrorCode setDiscInformationUnit0(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;

            // ListHeader and DISCInformationData go to the layer-0 field set. If an element
            // appears twice, the later one overwrites the values copied from the earlier one.
            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "ListHeader"))
                    {
                        setListHeader0(pChild.Item(i));
                    }
                    else if (string.Equals(str, "DISCInformationData"))
                    {
                        setDISCInformationData0(pChild.Item(i));
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        public IGComp_ErrorCode setDiscInformationUnit1(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;

            // This mirrors setDiscInformationUnit0 but fills the m_p1 fields.
            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "ListHeader"))
                    {
                        setListHeader1(pChild.Item(i));
                    }
                    else if (string.Equals(str, "DISCInformationData"))
                    {
                        setDISCInformationData1(pChild.Item(i));
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        /// <summary>
        /// This handles the EmergencyBreak element. EBHeader goes to setEBHeader, EBFooter text
        /// goes to m_ebFooter, and each EBData element goes to setEBData for its Field attribute.
        /// An EBData element without a Field attribute is ignored.
        /// </summary>
        public IGComp_ErrorCode setDiscInformationEB(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;

            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;

                    if (string.Equals(str, "EBHeader"))
                    {
                        setEBHeader(pChild.Item(i));
                    }
                    else if (string.Equals(str, "EBData"))
                    {
                        XmlAttributeCollection pAttribute;
                        XmlAttribute pAttr;
                        int j;
                        byte field;
                        pAttribute = pChild.Item(i).Attributes;

                        //pAttribute 가 null인 경우 처리안함.

                        for (j = 0; j < pAttribute.Count; j++)
                        {
                            pAttr = pAttribute[j];
                            str = pAttr.LocalName;
                            if (string.Equals(str, "Field"))
                            {
                                str = pAttr.InnerText;
                                field = Convert.ToByte(str);
                                // Field must be 1..254 and no larger than the number of attributes
                                // on this EBData element. Convert.ToByte throws on text outside
                                // 0..255, so such input surfaces as an exception, not as this
                                // error code.
                                if ((field > 254) || (field > pAttribute.Count) || (field < 1))
                                {
                                    // Returning here stops processing of the remaining children,
                                    // so an EBFooter that follows a rejected EBData element is not
                                    // read.
                                    return (IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_FORMAT);
                                }
                                // Example: an EBData element whose only attribute is Field="1" has
                                // an attribute count of 1, so field 1 passes and setEBData writes
                                // slot 0. Field="2" on the same element fails, because 2 exceeds
                                // that count of 1.
                                setEBData(pChild.Item(i), field);
                            }
                        }
                    }
                    else if (string.Equals(str, "EBFooter"))
                    {
                        // InnerText joins the text of all descendants, so any nested markup inside
                        // EBFooter is flattened into one string.
                        m_ebFooter = pChild.Item(i).InnerText;
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        /// <summary>
        /// This copies the RMF and RomMarkIV text into m_pRMF and m_pRomMarkIV, the pair that
        /// checkPICDAT requires.
        /// </summary>
        public IGComp_ErrorCode setCPSSector(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;

            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "RMF"))
                    {
                        m_pRMF = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "RomMarkIV"))
                    {
                        m_pRomMarkIV = pChild.Item(i).InnerText;
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        /// <summary>
        /// This copies the seven ListHeader values for layer 0 as raw text. No numeric parsing or
        /// range check happens here; later steps deal with the format.
        /// </summary>
        public IGComp_ErrorCode setListHeader0(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;

            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "DiscInformationIdentifier"))
                    {
                        m_p0DiscInformationIdentifier = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DIFormat"))
                    {
                        m_p0DIFormat = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "NumOfDIUnitsInEachDIBlock"))
                    {
                        m_p0NumOfDIUnitsInEachDIBlock = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "NumOfLayerToWhichThisDIUnitApplies"))
                    {
                        m_p0NumOfLayerToWhichThisDIUnitApplies = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DIUnitSeqNumInDIBlock"))
                    {
                        m_p0DIUnitSeqNumInDIBlock = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "ContinuationFlag"))
                    {
                        m_p0ContinuationFlag = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "NumOfDIBytesInUseInThisDIUnit"))
                    {
                        m_p0NumOfDIBytesInUseInThisDIUnit = pChild.Item(i).InnerText;
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        /// <summary>
        /// This is the layer-1 version of setListHeader0.
        /// </summary>
        public IGComp_ErrorCode setListHeader1(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;

            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "DiscInformationIdentifier"))
                    {
                        m_p1DiscInformationIdentifier = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DIFormat"))
                    {
                        m_p1DIFormat = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "NumOfDIUnitsInEachDIBlock"))
                    {
                        m_p1NumOfDIUnitsInEachDIBlock = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "NumOfLayerToWhichThisDIUnitApplies"))
                    {
                        m_p1NumOfLayerToWhichThisDIUnitApplies = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DIUnitSeqNumInDIBlock"))
                    {
                        m_p1DIUnitSeqNumInDIBlock = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "ContinuationFlag"))
                    {
                        m_p1ContinuationFlag = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "NumOfDIBytesInUseInThisDIUnit"))
                    {
                        m_p1NumOfDIBytesInUseInThisDIUnit = pChild.Item(i).InnerText;
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        /// <summary>
        /// This copies thirteen DISCInformationData values for layer 0. Here the allocation element
        /// is DataZoneAlloc_FirstAUN, while setDISCInformationData1 looks for
        /// DataZoneAlloc_LastAUN, so each layer accepts only its own name.
        /// </summary>
        public IGComp_ErrorCode setDISCInformationData0(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;

            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "DiscTypeIdentifier"))
                    {
                        m_p0DiscTypeIdentifier = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DiscSize"))
                    {
                        m_p0DiscSize = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DiscClass"))
                    {
                        m_p0DiscClass = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DiscVersion"))
                    {
                        m_p0DiscVersion = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DiscStructure_NumOfRecLayer"))
                    {
                        m_p0DiscStructure_NumOfRecLayer = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DiscStructure_TypeOfRecLayer"))
                    {
                        m_p0DiscStructure_TypeOfRecLayer = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DVDHybrid"))
                    {
                        m_p0DVDHybrid = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "CDHybrid"))
                    {
                        m_p0CDHybrid = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "ChannelBitLength"))
                    {
                        m_p0ChannelBitLength = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "PPPolarityFlagBits"))
                    {
                        m_p0PPPolarityFlagBits = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "BCADescriptor"))
                    {
                        m_p0BCADescriptor = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "MaxTransRateOfAPP"))
                    {
                        m_p0MaxTransRateOfAPP = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DataZoneAlloc_FirstAUN"))
                    {
                        m_p0DataZoneAlloc_FirstAUN = pChild.Item(i).InnerText;
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        /// <summary>
        /// This mirrors setDISCInformationData0 for layer 1 and accepts DataZoneAlloc_LastAUN in
        /// place of FirstAUN.
        /// </summary>
        public IGComp_ErrorCode setDISCInformationData1(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;

            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "DiscTypeIdentifier"))
                    {
                        m_p1DiscTypeIdentifier = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DiscSize"))
                    {
                        m_p1DiscSize = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DiscClass"))
                    {
                        m_p1DiscClass = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DiscVersion"))
                    {
                        m_p1DiscVersion = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DiscStructure_NumOfRecLayer"))
                    {
                        m_p1DiscStructure_NumOfRecLayer = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DiscStructure_TypeOfRecLayer"))
                    {
                        m_p1DiscStructure_TypeOfRecLayer = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DVDHybrid"))
                    {
                        m_p1DVDHybrid = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "CDHybrid"))
                    {
                        m_p1CDHybrid = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "ChannelBitLength"))
                    {
                        m_p1ChannelBitLength = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "PPPolarityFlagBits"))
                    {
                        m_p1PPPolarityFlagBits = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "BCADescriptor"))
                    {
                        m_p1BCADescriptor = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "MaxTransRateOfAPP"))
                    {
                        m_p1MaxTransRateOfAPP = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DataZoneAlloc_LastAUN"))
                    {
                        m_p1DataZoneAlloc_LastAUN = pChild.Item(i).InnerText;
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        /// <summary>
        /// This reads the PAC element. Simple values are copied as text, PACUnknownRules goes to
        /// setPACUnknownRules, and each Segment element is stored under its Number attribute
        /// through setSegment.
        /// </summary>
        public IGComp_ErrorCode setPACInformation(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;

            //initialize m_pacSegmentFirstPSN, m_pacSegmentLastPSN
            m_pacSegmentFirstPSN = new string[32];
            // The thirty-two slots match the Number limit of 31 that is checked for each Segment
            // below.
            m_pacSegmentLastPSN = new string[32];

            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "PAC_ID"))
                    {
                        m_pacID = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "PACformat"))
                    {
                        m_pacFormat = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "PACUpdateCount"))
                    {
                        m_pacUpdateCount = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "PACUnknownRules"))
                    {
                        setPACUnknownRules(pChild.Item(i));
                    }
                    else if (string.Equals(str, "UnknownPACEntire_Disc_Flags"))
                    {
                        m_pacUnknownEntireDiscFlags = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "NumberOfSegments"))
                    {
                        // NumberOfSegments is kept only as text. It is not compared with the
                        // number of Segment elements actually present.
                        m_pacNumberOfSegments = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "Segment"))
                    {
                        XmlAttributeCollection pAttribute;
                        XmlAttribute pAttr;
                        int j;
                        byte Number;
                        pAttribute = pChild.Item(i).Attributes;

                        //pAttribute가 null일 경우 처리 안함.
                        for (j = 0; j < pAttribute.Count; j++)
                        {
                            pAttr = pAttribute[j];
                            str = pAttr.LocalName;
                            if (string.Equals(str, "Number"))
                            {
                                str = pAttr.InnerText;
                                // Example: Number="5" gives index 5, so that segment's FirstPSN
                                // and LastPSN land in slot 5 of each array. Number="32" is
                                // rejected.
                                Number = Convert.ToByte(str);
                                // Segment numbers index the 32-slot arrays allocated at the start
                                // of setPACInformation, so 31 is the highest usable value.
                                // Convert.ToByte already rejects negatives by throwing.
                                if (Number > 31)
                                {
                                    // As with EBData, returning here skips every later child of
                                    // the PAC element, including status bits listed after the
                                    // segment.
                                    return (IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_FORMAT);
                                }
                                setSegment(pChild.Item(i), Number);
                            }
                        }
                    }
                    else if (string.Equals(str, "KnownPACEntire_Disc_Flags"))
                    {
                        m_pacKnownEntireDiscFlags = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "StatusBits_INFO1_PAC1_L0"))
                    {
                        m_pacStatusBitsINFO1_PAC1_L0 = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "StatusBits_INFO2_PAC2_L0"))
                    {
                        m_pacStatusBitsINFO2_PAC2_L0 = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "StatusBits_INFO1_PAC1_L1"))
                    {
                        m_pacStatusBitsINFO1_PAC1_L1 = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "StatusBits_INFO2_PAC2_L1"))
                    {
                        m_pacStatusBitsINFO2_PAC2_L1 = pChild.Item(i).InnerText;
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        /// <summary>
        /// This copies the read and write rule values of PACUnknownRules. The element
        /// INFO1_2_3_4Reserved0_W is the only one stored in m_pacINFO_w.
        /// </summary>
        public IGComp_ErrorCode setPACUnknownRules(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;

            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "PACCluster_R"))
                    {
                        m_pacCluster_r = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "PACCluster_W"))
                    {
                        m_pacCluster_w = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DataZone_R"))
                    {
                        m_pacDataZone_r = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DataZone_W"))
                    {
                        m_pacDataZone_w = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "ControlDataZones_R"))
                    {
                        m_pacControlDataZones_r = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "ControlDataZones_W"))
                    {
                        m_pacControlDataZones_w = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "Unused_W"))
                    {
                        m_pacUnused_w = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO1_2_3_4Reserved0_W"))
                    {
                        m_pacINFO_w = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO1Reserved1_R"))
                    {
                        m_pacINFO1Reserved1_r = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO1Reserved1_W"))
                    {
                        m_pacINFO1Reserved1_w = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO1Reserved2_R"))
                    {
                        m_pacINFO1Reserved2_r = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO1Reserved2_W"))
                    {
                        m_pacINFO1Reserved2_w = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO1Reserved3_R"))
                    {
                        m_pacINFO1Reserved3_r = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO1Reserved3_W"))
                    {
                        m_pacINFO1Reserved3_w = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO1Reserved4_R"))
                    {
                        m_pacINFO1Reserved4_r = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO1Reserved4_W"))
                    {
                        m_pacINFO1Reserved4_w = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO2Reserved5_R"))
                    {
                        m_pacINFO2Reserved5_r = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO2Reserved5_W"))
                    {
                        m_pacINFO2Reserved5_w = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO2Reserved6_R"))
                    {
                        m_pacINFO2Reserved6_r = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO2Reserved6_W"))
                    {
                        m_pacINFO2Reserved6_w = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO2Reserved7_R"))
                    {
                        m_pacINFO2Reserved7_r = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO2Reserved7_W"))
                    {
                        m_pacINFO2Reserved7_w = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO2Reserved8_R"))
                    {
                        m_pacINFO2Reserved8_r = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "INFO2Reserved8_W"))
                    {
                        m_pacINFO2Reserved8_w = pChild.Item(i).InnerText;
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        /// <summary>
        /// setSegment writes into slot number of the arrays that setPACInformation allocates, so it
        /// must run after that allocation. The caller has already limited number to 0..31. A second
        /// Segment with the same Number overwrites the earlier values.
        /// </summary>
        public IGComp_ErrorCode setSegment(XmlNode pNode, byte number)
        {
            XmlNodeList pChild;
            string str;
            int i;

            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "FirstPSN"))
                    {
                        m_pacSegmentFirstPSN[number] = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "LastPSN"))
                    {
                        m_pacSegmentLastPSN[number] = pChild.Item(i).InnerText;
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }


        /// <summary>
        /// This copies the input file names; the element file_add_map fills m_pFile_addr_map.
        /// Elements that are missing leave their fields as they were, which the check methods then
        /// treat as absent when still null.
        /// </summary>
        public IGComp_ErrorCode setInputFilename(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;
            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "PIC_Info_mux"))
                    {
                        m_pPIC_Info_mux = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "MDC_L0_IMAGE"))
                    {
                        m_pMDC_L0_IMAGE = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "MDC_L1_IMAGE"))
                    {
                        m_pMDC_L1_IMAGE = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "file_add_map"))
                    {
                        m_pFile_addr_map = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "FSDescriptorFile"))
                    {
                        m_pFSDescriptor = pChild.Item(i).InnerText;
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }


        /// <summary>
        /// This copies the five EBHeader values as text into the m_eb fields.
        /// </summary>
        public IGComp_ErrorCode setEBHeader(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;

            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "Identifier"))
                    {
                        m_ebIdentifier = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "Version"))
                    {
                        m_ebVersion = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "Reserved1"))
                    {
                        m_ebReserved1 = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "ListLength"))
                    {
                        m_ebListLength = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "Reserved2"))
                    {
                        m_ebReserved2 = pChild.Item(i).InnerText;
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        /// <summary>
        /// setEBData stores one EBData entry. field is the Field attribute that the caller has
        /// already validated, and it is shifted to a zero-based slot before use.
        /// </summary>
        public IGComp_ErrorCode setEBData(XmlNode pNode, byte field)
        {
            XmlNodeList pChild;
            string str;
            int i;

            // Adding 255 to a byte wraps, so this is field - 1: the Field attribute 1..254 becomes
            // array index 0..253. For example Field 1 gives index 0 and Field 254 gives index 253.
            field = (byte)(field + 255);

            // All four arrays are reallocated on every call, so only the entries from the last
            // EBData element processed survive. Earlier entries are replaced by fresh null-filled
            // arrays.
            m_ebDriveManufacturerID = new string[254];
            m_ebDriveModel = new string[254];
            m_ebFirmwareVersion = new string[254];
            m_ebDriveManufacturerActions = new string[254];

            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "DriveManufacturerID"))
                    {
                        m_ebDriveManufacturerID[field] = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DriveModel"))
                    {
                        m_ebDriveModel[field] = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "FirmwareVersion"))
                    {
                        m_ebFirmwareVersion[field] = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DriveManufacturerActions"))
                    {
                        m_ebDriveManufacturerActions[field] = pChild.Item(i).InnerText;
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }


        /// <summary>
        /// This fills the m_c fields that checkControlDAT requires and writeControlDAT compares. A
        /// nested CPSSector goes to setBD9CPSSector, so it never touches m_pRMF or m_pRomMarkIV.
        /// </summary>
        public IGComp_ErrorCode setBD9Info(XmlNode pNode)
        {
            XmlNodeList pChild;
            String str;
            int i;

            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "Version"))
                    {
                        m_cVersion = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DiscCategory"))
                    {
                        m_cDiscCategory = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "MaxTransferRate"))
                    {
                        m_cMaxTransferRate = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DiscSize"))
                    {
                        m_cDiscSize = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "TypeOfRecordedLayer"))
                    {
                        m_cTypeOfRecordedLayer = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "TrackPath"))
                    {
                        m_cTrackPath = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "DiscType"))
                    {
                        m_cDiscType = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "ChannelBitLength"))
                    {
                        m_cChannelBitLength = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "FirstPhysicalSectorNumber"))
                    {
                        m_cFirstPhysicalSectorNumber = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "BCAFlag"))
                    {
                        m_cBCAFlag = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "CPSSector"))
                    {
                        setBD9CPSSector(pChild.Item(i));
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        /// <summary>
        /// This fills m_cRMF and m_cRomMarkIV, which writeControlDAT combines into the CP byte of
        /// CONTROL.DAT.
        /// </summary>
        public IGComp_ErrorCode setBD9CPSSector(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;

            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "RMF"))
                    {
                        m_cRMF = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "RomMarkIV"))
                    {
                        m_cRomMarkIV = pChild.Item(i).InnerText;
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        /// <summary>
        /// Cancel does not look at m_bExecute and does not stop the thread itself. It only resumes
        /// a paused worker and asks m_pProgress to abort. m_bPause is cleared together with the
        /// resume, so a later Pause can suspend again.
        /// </summary>
        public IGComp_ErrorCode Cancel()
        {
            m_pMutex.WaitOne();
            if (m_pProcThread != null)
            {
                if (m_bPause)
                {
                    m_pProcThread.Resume();
                    m_bPause = false;
                }
                if (m_pProgress != null)
                {
                    m_pProgress.Abort();
                }
            }
            m_pMutex.ReleaseMutex();
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        /// <summary>
        /// The m_bPause test means repeated Pause calls suspend the worker only once, so one Resume
        /// call is enough to restore it.
        /// </summary>
        public IGComp_ErrorCode Pause()
        {
            m_pMutex.WaitOne();
            if ((m_pProcThread != null) && (m_bPause == false))
            {
                // Thread.Suspend stops the worker wherever it is, even while it holds m_pMutex. A
                // later call that waits on that mutex would then block until Resume.
                m_pProcThread.Suspend();
                m_bPause = true;
            }
            m_pMutex.ReleaseMutex();
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        /// <summary>
        /// This resumes only a worker that Pause suspended, as recorded in m_bPause.
        /// </summary>
        public IGComp_ErrorCode Resume()
        {
            m_pMutex.WaitOne();
            if ((m_pProcThread != null) && (m_bPause == true))
            {
                m_pProcThread.Resume();
                m_bPause = false;
            }
            m_pMutex.ReleaseMutex();
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        /// <summary>
        /// This reads m_pError without taking the mutex. CErrorDetail holds null until its first
        /// SetError, so this returns null when no error has been recorded since the last
        /// construction.
        /// </summary>
        public string GetLastError()
        {
            if (m_pError != null)
            {
                return (m_pError.GetLastErrorDescription());
            }
            else
            {
                return ((string)null);
            }
        }

        /// <summary>
        /// This copies the CPINFO text values. The m_Version group of fields describes how each one
        /// is used later.
        /// </summary>
        public IGComp_ErrorCode setCPInfo(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;

            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "Version"))
                    {
                        m_Version = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "Layer_Type"))
                    {
                        m_LayerType = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "BCA_Flag"))
                    {
                        m_BCAFlag = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "CP_Mode"))
                    {
                        m_CPMode = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "Region"))
                    {
                        m_Region = pChild.Item(i).InnerText;
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        /// <summary>
        /// This copies the CMFINFO text values for BDROM_CMF, SONY_CMF, BDP and SK.
        /// </summary>
        public IGComp_ErrorCode setCMFInfo(XmlNode pNode)
        {
            XmlNodeList pChild;
            string str;
            int i;

            pChild = pNode.ChildNodes;
            for (i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element)
                {
                    str = pChild.Item(i).LocalName;
                    if (string.Equals(str, "BDROM_CMF"))
                    {
                        m_BDCMF = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "SONY_CMF"))
                    {
                        m_SonyCMF = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "BDP"))
                    {
                        m_BDP = pChild.Item(i).InnerText;
                    }
                    else if (string.Equals(str, "SK"))
                    {
                        m_SK = pChild.Item(i).InnerText;
                    }
                }
            }
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }

        /// <summary>
        /// This reads four bytes from the reader passed in and returns them both as a number and as
        /// decimal text. The parameter named m_pBReader hides the field of the same name. The
        /// reader advances by four bytes and throws EndOfStreamException if fewer remain.
        /// </summary>
        public void DecimalToString(BinaryReader m_pBReader, ref String @string, ref uint value)
        {
            byte[] ucTemp1 = new byte[4];
            ucTemp1.Initialize();

            // The bytes are read one at a time so the byte order is explicit, because
            // BinaryReader.ReadUInt32 would read them little-endian.
            ucTemp1[0] = m_pBReader.ReadByte();
            ucTemp1[1] = m_pBReader.ReadByte();
            ucTemp1[2] = m_pBReader.ReadByte();
            ucTemp1[3] = m_pBReader.ReadByte();


            // The four bytes are read most-significant first, so the value is big-endian. For
            // example bytes 00 03 00 00 give 0x00030000, which is 196608.
            uint uiTemp1 = (((((uint)ucTemp1[0]) << 8 | ucTemp1[1]) << 8 | ucTemp1[2]) << 8 | ucTemp1[3]);

            value = uiTemp1;

            // The decimal text form is stored alongside the numeric value; both come from the same
            // four bytes.
            @string = Convert.ToString(uiTemp1);
        }

        /// <summary>
        /// This blocking receive is used by the worker loop. The wait has no timeout, so the worker
        /// sleeps until SendCommand sets the event.
        /// </summary>
        private static int RecvCommand()
        {
            // WaitOne with no timeout only returns true, so the UNKNOWN branch is not reached from
            // here.
            if (m_pEventCommandRecv.WaitOne() == true)
            {
                // A manual-reset event stays signalled until it is reset. The reset has to happen
                // before the next wait, or that wait would return at once with the same command.
                m_pEventCommandRecv.Reset();
                return (int)m_eCommandId;
            }
            else
            {
                return ((int)CommandID.COMMAND_ID_UNKNOWN);
            }
        }

        /// <summary>
        /// Set wakes the waiting worker. Because the event is manual-reset, it stays signalled
        /// until RecvCommand resets it, so a send made before the worker starts waiting is not
        /// lost. The method returns true in every case.
        /// </summary>
        static bool SendCommand(CommandID eCmmandId)
        {
            // The command ID is written before the event is set, so the worker reads the new ID
            // once it wakes. A second send before the worker reads overwrites the first.
            m_eCommandId = eCmmandId;

            m_pEventCommandRecv.Set();

            return true;
        }

        /// <summary>
        /// This returns IGCOMP_SUCCESSFUL when m_pProcThread is set and
        /// IGCOMP_ERROR_NO_CREATE_THREAD when it is null.
        /// </summary>
        static IGComp_ErrorCode CheckCommand(CommandID eCmmandId)
        {
            int l;

            if (m_pProcThread != null)
            {
                l = (int)IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
            }
            else
            {
                l = (int)IGComp_ErrorCode.IGCOMP_ERROR_NO_CREATE_THREAD;
            }
            return (IGComp_ErrorCode)l;
        }

        static void _DbgTrace(string pStr)
        {

        }

        /// <summary>
        /// This parses PIC_Info_mux: one byte of layer count, then per layer a layer-number byte, a
        /// max-rate byte and three four-byte big-endian values for data size, FAU and LAU. One
        /// layer uses 15 bytes and two use 29. Bytes past those are ignored, and a short file
        /// yields IGCOMP_ERROR_PIC_INFO_MUX_READ.
        /// </summary>
        IGComp_ErrorCode readPICInfoMux(string pFileName)
        {
            // The shared stream fields are cleared first, so the catch block can tell what was
            // opened in this call.
            m_pFs = null;
            m_pBReader = null;

            try
            {
                // FileMode.Open fails if the file does not exist. This FileStream constructor also
                // requests read and write access, so a read-only file fails here too, and either
                // failure becomes IGCOMP_ERROR_PIC_INFO_MUX_OPEN.
                m_pFs = new FileStream(pFileName, FileMode.Open);

                m_pBReader = new BinaryReader(m_pFs);
            }
            catch (System.Exception e)
            {

                if (m_pFs != null)
                {
                    // Only the reference is cleared here, so a stream opened before BinaryReader
                    // construction failed is not closed.
                    m_pFs = null;
                }
                if (m_pBReader != null)
                {
                    m_pBReader.Close();
                }
                m_pFs = null;
                m_pBReader = null;

                return IGComp_ErrorCode.IGCOMP_ERROR_PIC_INFO_MUX_OPEN;
            }

            try
            {
                byte[] Size_LayerData = new byte[4];
                byte[] Size_FAU = new byte[4];
                byte[] Size_LAU = new byte[4];

                

                // A layer count other than 1 or 2 is kept as read. Only 2 makes the method read
                // the second record below.
                m_NumberofLayer = m_pBReader.ReadByte();

                m_0LayerNumber = m_pBReader.ReadByte();
                m_0MaxRate = m_pBReader.ReadByte();

                Size_LayerData.Initialize();
                // The field aliases the local array, not a copy. The bytes are stored reversed, so
                // index 0 holds the least significant byte of a big-endian value from the file.
                m_0DataSize = Size_LayerData;
                m_0DataSize[3] = m_pBReader.ReadByte();
                m_0DataSize[2] = m_pBReader.ReadByte();
                m_0DataSize[1] = m_pBReader.ReadByte();
                m_0DataSize[0] = m_pBReader.ReadByte();

                Size_FAU.Initialize();
                m_0FAU = Size_FAU;
                m_0FAU[3] = m_pBReader.ReadByte();
                m_0FAU[2] = m_pBReader.ReadByte();
                m_0FAU[1] = m_pBReader.ReadByte();
                m_0FAU[0] = m_pBReader.ReadByte();

                Size_LAU.Initialize();
                m_0LAU = Size_LAU;
                m_0LAU[3] = m_pBReader.ReadByte();
                m_0LAU[2] = m_pBReader.ReadByte();
                m_0LAU[1] = m_pBReader.ReadByte();
                m_0LAU[0] = m_pBReader.ReadByte();
                // Only a value of exactly 2 reads the second layer record. Any other count leaves
                // the layer-1 arrays null, and later code that indexes them for layer 1 needs
                // m_NumberofLayer == 2.
                if (m_NumberofLayer == 2)
                {
                    m_1LayerNumber = m_pBReader.ReadByte();
                    m_1MaxRate = m_pBReader.ReadByte();

                    byte[] Size_LayerData2 = new byte[4];
                    Size_LayerData2.Initialize();
                    m_1DataSize = Size_LayerData2;
                    m_1DataSize[3] = m_pBReader.ReadByte();
                    m_1DataSize[2] = m_pBReader.ReadByte();
                    m_1DataSize[1] = m_pBReader.ReadByte();
                    m_1DataSize[0] = m_pBReader.ReadByte();

                    byte[] Size_FAU2 = new byte[4];
                    Size_FAU2.Initialize();
                    m_1FAU = Size_FAU2;
                    m_1FAU[3] = m_pBReader.ReadByte();
                    m_1FAU[2] = m_pBReader.ReadByte();
                    m_1FAU[1] = m_pBReader.ReadByte();
                    m_1FAU[0] = m_pBReader.ReadByte();

                    byte[] Size_LAU2 = new byte[4];
                    Size_LAU2.Initialize();
                    m_1LAU = Size_LAU2;
                    m_1LAU[3] = m_pBReader.ReadByte();
                    m_1LAU[2] = m_pBReader.ReadByte();
                    m_1LAU[1] = m_pBReader.ReadByte();
                    m_1LAU[0] = m_pBReader.ReadByte();
                }
                else
                {
                    // Zeroing the layer-1 values keeps the result of an earlier two-layer read
                    // from remaining in a one-layer result.
                    m_1LayerNumber = 0;
                    m_1MaxRate = 0;
                    m_1DataSize = null;
                    m_1FAU = null;
                    m_1LAU = null;
                }
            }
            catch (System.Exception e)
            {

                if (m_pFs != null)
                {
                    m_pFs = null;
                }
                // The BinaryReader is closed here, which also closes the underlying FileStream
                // before the references are cleared.
                m_pBReader.Close();

                m_pFs = null;
                m_pBReader = null;

                return IGComp_ErrorCode.IGCOMP_ERROR_PIC_INFO_MUX_READ;
            }

            // On success, closing the reader also closes m_pFs, and then both fields are cleared.
            m_pBReader.Close();

            m_pFs = null;
            m_pBReader = null;

            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }


        /// <summary>
        /// This requires only the output directory, the layer type and the BCA descriptors.
        /// m_Version and m_Region are not examined here, yet writeCPTBL indexes into both of them
        /// directly.
        /// </summary>
        IGComp_ErrorCode checkCPTBL()
        {
            // The layer-1 BCA descriptor is required of a two-layer disc only.
            if (m_pOutputDirectoryname == null ||
                m_LayerType == null || m_p0BCADescriptor == null || (m_NumberofLayer == 2 && m_p1BCADescriptor == null))
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_FORMAT;
            }
            else
            {
                return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
            }
        }



        /// <summary>
        /// writeCPTBL writes CPTBL0.DAT, and CPTBL1.DAT unless there is exactly one layer, into
        /// m_pOutputDirectoryname, creating the directory if needed. Each file is 256 bytes:
        /// 4+1+1+1+1+1 header bytes, a 16-byte ID, a region byte, 30 reserved bytes, two constant
        /// four-byte sizes, the FAU and data-size pair written twice, and 176 padding bytes.
        /// FileMode.Create replaces any existing file.
        /// </summary>
        IGComp_ErrorCode writeCPTBL()
        {
            int iCount;
            int loopCount;

            string strDirName;

            strDirName = m_pOutputDirectoryname;

            try
            {
                // Directory.CreateDirectory also creates any missing parent folders. Any failure,
                // such as an invalid path or denied access, becomes
                // IGCOMP_ERROR_CREATE_OUTPUT_DIRECTORY.
                if (!Directory.Exists(strDirName))
                {
                    DirectoryInfo pInfo = Directory.CreateDirectory(strDirName);
                }
            }
            catch (System.Exception e)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_CREATE_OUTPUT_DIRECTORY;
            }

            // Any layer count other than 1 writes two tables. The layer-1 pass dereferences m_1FAU
            // and m_1DataSize, which readPICInfoMux sets only for a count of 2.
            if (m_NumberofLayer == 1)
                loopCount = 1;
            else
                loopCount = 2;

            // Each pass opens, writes and closes its own file. The fields are cleared first so the
            // catch block below sees only what this pass opened.
            for (iCount = 0; iCount < loopCount; iCount++)
            {
                m_pFs = null;
                m_pBWriter = null;
                try
                {
                    // The file name is appended after a literal backslash separator.
                    if (iCount == 0)
                        m_pFs = new FileStream(m_pOutputDirectoryname + "\\CPTBL0.DAT", FileMode.Create);
                    else
                        m_pFs = new FileStream(m_pOutputDirectoryname + "\\CPTBL1.DAT", FileMode.Create);

                    m_pBWriter = new BinaryWriter(m_pFs);
                }
                catch (System.Exception e)
                {

                    // The stream reference is dropped without being closed. A writer exists only
                    // if construction succeeded, so this branch normally closes nothing.
                    if (m_pFs != null)
                    {
                        m_pFs = null;
                    }

                    if (m_pBWriter != null)
                    {
                        m_pBWriter.Close();
                    }
                    m_pFs = null;
                    m_pBWriter = null;

                    // A failure on pass 0 means CPTBL1.DAT is never attempted. A failure on pass 1
                    // leaves a complete CPTBL0.DAT in place.
                    if (iCount == 0)
                        return IGComp_ErrorCode.IGCOMP_ERROR_CPTBL0_DAT_OPEN;

                    return IGComp_ErrorCode.IGCOMP_ERROR_CPTBL1_DAT_OPEN;
                }
                //	Version

                for (int j = 0; j < 4; j++)
                {
                    // The first four characters of the Version string are each written as one
                    // byte. A Version shorter than four characters throws here.
                    m_pBWriter.Write((byte)m_Version[j]);
                }
                // The layer-type byte depends on both the layer count and the LayerType text. An
                // unmatched pair breaks out of the loop with the file still open, and that is
                // handled after the loop.
                if ((m_NumberofLayer == 1) && String.Equals(m_LayerType, "00"))		/* Layer type */
                {//Version = 0001, [1~2]
                    m_pBWriter.Write((byte)0x00);
                }
                else if ((m_NumberofLayer == 1) && String.Equals(m_LayerType, "10"))/* Layer type */
                {//Version = 0100, toc_format[1~2]=00 & WL=1
                    m_pBWriter.Write((byte)0x10);
                }
                else if ((m_NumberofLayer == 2) && String.Equals(m_LayerType, "01"))/* Layer type */
                {//Version = 0200, toc_format[1~2]=00 & WL=2
                    m_pBWriter.Write((byte)0x01);
                }
                else if ((m_NumberofLayer == 2) && String.Equals(m_LayerType, "11"))/* Layer type */
                {//Version = 0200, toc_format[1~2]=00 & WL=2
                    m_pBWriter.Write((byte)0x11);
                }
                else
                {
                    // After a break, iCount is below loopCount, and the code after the loop turns
                    // that into a CPTBL write error for the pass that failed.
                    break;
                }

                // Current_Layer is 0 in CPTBL0.DAT and 1 in CPTBL1.DAT. It comes from the pass
                // number, not from any descriptor value.
                if (iCount == 0)				/* Current_Layer */
                {
                    m_pBWriter.Write((byte)0x00);
                }
                else
                {
                    m_pBWriter.Write((byte)0x01);
                }

                m_pBWriter.Write((byte)0x00);		/* Reserved0 */

                // Only the exact text "00" writes 0. Any other BCA_Flag text, including null,
                // writes 1.
                if (String.Equals(m_BCAFlag, "00"))	/* BCA_Flag */
                {
                    m_pBWriter.Write((byte)0x00);

                }
                else
                {
                    m_pBWriter.Write((byte)0x01);
                }

                // 0x80 is written as a constant regardless of m_CPMode.
                m_pBWriter.Write((byte)0x80);		/* CP_mode, RandomNumberFalg=0 */

                //UniqueID
                for (int j = 0; j < 16; j++)
                {
                    // The UniqueID is the 16 bytes 1, 2, ..., 16.
                    m_pBWriter.Write((byte)(j + 1));
                }

                //Region
                string str = m_Region.Substring(0, 2);
                // Convert.ToByte with base 16 parses the two characters as hex, so "01" writes
                // 0x01 and "FF" writes 0xFF. A non-hex pair throws FormatException, and a Region
                // shorter than two characters throws in Substring.
                m_pBWriter.Write(Convert.ToByte(str, 16));

                //reserved
                uint iCount1 = 30;
                // A do-while body always runs at least once. Starting from 30, it writes exactly
                // 30 zero bytes.
                do
                {
                    m_pBWriter.Write((byte)0x00);
                    iCount1--;
                } while (iCount1 > 0);

                //size of location block
                m_pBWriter.Write((byte)0x00);
                m_pBWriter.Write((byte)0x00);
                m_pBWriter.Write((byte)0x00);
                m_pBWriter.Write((byte)0xc0);

                //size of encryption block entry
                m_pBWriter.Write((byte)0x00);
                m_pBWriter.Write((byte)0x00);
                m_pBWriter.Write((byte)0x00);
                m_pBWriter.Write((byte)0x10);

                if (iCount == 0)
                {
                    // The bytes were stored reversed on read, so writing index 3 down to 0
                    // restores the original big-endian order from PIC_Info_mux.
                    m_pBWriter.Write((byte)m_0FAU[3]);
                    m_pBWriter.Write((byte)m_0FAU[2]);
                    m_pBWriter.Write((byte)m_0FAU[1]);
                    m_pBWriter.Write((byte)m_0FAU[0]);
                }
                else
                {
                    m_pBWriter.Write((byte)m_1FAU[3]);
                    m_pBWriter.Write((byte)m_1FAU[2]);
                    m_pBWriter.Write((byte)m_1FAU[1]);
                    m_pBWriter.Write((byte)m_1FAU[0]);
                }

                if (iCount == 0)
                {
                    m_pBWriter.Write((byte)m_0DataSize[3]);
                    m_pBWriter.Write((byte)m_0DataSize[2]);
                    m_pBWriter.Write((byte)m_0DataSize[1]);
                    m_pBWriter.Write((byte)m_0DataSize[0]);
                }
                else
                {
                    m_pBWriter.Write((byte)m_1DataSize[3]);
                    m_pBWriter.Write((byte)m_1DataSize[2]);
                    m_pBWriter.Write((byte)m_1DataSize[1]);
                    m_pBWriter.Write((byte)m_1DataSize[0]);
                }

                // The FAU and DataSize pair is written twice in a row. The repeat is part of the
                // output layout, so removing it changes every offset that follows.
                if (iCount == 0)
                {
                    m_pBWriter.Write((byte)m_0FAU[3]);
                    m_pBWriter.Write((byte)m_0FAU[2]);
                    m_pBWriter.Write((byte)m_0FAU[1]);
                    m_pBWriter.Write((byte)m_0FAU[0]);
                }
                else
                {
                    m_pBWriter.Write((byte)m_1FAU[3]);
                    m_pBWriter.Write((byte)m_1FAU[2]);
                    m_pBWriter.Write((byte)m_1FAU[1]);
                    m_pBWriter.Write((byte)m_1FAU[0]);
                }

                if (iCount == 0)
                {
                    m_pBWriter.Write((byte)m_0DataSize[3]);
                    m_pBWriter.Write((byte)m_0DataSize[2]);
                    m_pBWriter.Write((byte)m_0DataSize[1]);
                    m_pBWriter.Write((byte)m_0DataSize[0]);
                }
                else
                {
                    m_pBWriter.Write((byte)m_1DataSize[3]);
                    m_pBWriter.Write((byte)m_1DataSize[2]);
                    m_pBWriter.Write((byte)m_1DataSize[1]);
                    m_pBWriter.Write((byte)m_1DataSize[0]);
                }

                // This pads with 176 zero bytes after the second pair.
                uint iCount2 = 176;
                do
                {
                    m_pBWriter.Write((byte)0x00);
                    iCount2--;
                } while (iCount2 > 0);

                // Closing the BinaryWriter flushes it and also closes the FileStream underneath.
                m_pBWriter.Close();

                m_pFs = null;
                m_pBWriter = null;
            }

            // Reaching loopCount means every pass finished. A smaller value can only come from the
            // layer-type break, and in that case the writer is still open and gets closed below.
            if (iCount == loopCount)
                return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;

            m_pBWriter.Close();

            m_pFs = null;
            m_pBWriter = null;

            // iCount is the pass that broke out, so 0 reports a CPTBL0 error and 1 reports a
            // CPTBL1 error.
            if (iCount == 0)
                return IGComp_ErrorCode.IGCOMP_ERROR_CPTBL0_DAT_WRITE;
            else
                return IGComp_ErrorCode.IGCOMP_ERROR_CPTBL1_DAT_WRITE;
        }

        /// <summary>
        /// checkPICDAT validates the PIC inputs. Every layer-0, PIC input-file, CPINFO and CMFINFO
        /// value must be present, with extra layer-1 requirements for two-layer discs and
        /// consistency rules linking BDROM_CMF, SONY_CMF and Version. Missing values give a format
        /// error, but the parsing steps can throw on malformed text.
        /// </summary>
        IGComp_ErrorCode checkPICDAT()
        {
            bool TrueFlag = true;

            // A null here means the element never appeared. An element that is present but empty
            // gives an empty string, which passes these checks.
            if (m_p0DiscInformationIdentifier == null ||
                m_p0DIFormat == null ||
                m_p0NumOfDIUnitsInEachDIBlock == null ||
                m_p0NumOfLayerToWhichThisDIUnitApplies == null ||
                m_p0DIUnitSeqNumInDIBlock == null ||
                m_p0ContinuationFlag == null ||
                m_p0NumOfDIBytesInUseInThisDIUnit == null ||
                m_p0DiscTypeIdentifier == null ||
                m_p0DiscSize == null ||
                m_p0DiscClass == null ||
                m_p0DiscVersion == null ||
                m_p0DiscStructure_NumOfRecLayer == null ||
                m_p0DiscStructure_TypeOfRecLayer == null ||
                m_p0DVDHybrid == null ||
                m_p0CDHybrid == null ||
                m_p0ChannelBitLength == null ||
                m_p0PPPolarityFlagBits == null ||
                m_p0BCADescriptor == null ||
                m_p0MaxTransRateOfAPP == null ||
                m_p0DataZoneAlloc_FirstAUN == null ||
                m_pRMF == null ||
                m_pRomMarkIV == null ||
                m_pMDC_L0_IMAGE == null ||
                m_pFile_addr_map == null ||
                m_pPIC_Info_mux == null ||
                m_pOutputDirectoryname == null ||
                m_Version == null ||
                m_LayerType == null ||
                m_BCAFlag == null ||
                m_CPMode == null ||
                m_Region == null ||
				m_BDCMF == null ||
				m_SonyCMF == null ||
				m_BDP == null ||
				m_SK == null
				)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_FORMAT;
            }



            // A layer count of 1, or any value other than 2, skips all the layer-1 checks and the
            // BCA comparison.
            if (m_NumberofLayer == 2)
            {
                // XmlConvert.ToBoolean accepts only "true", "false", "1" or "0" with surrounding
                // whitespace, and throws on anything else. A malformed BDROM_CMF value therefore
                // raises an exception rather than returning a format error.
                if (XmlConvert.ToBoolean(m_BDCMF) == TrueFlag)	//TP_Disc.
                {
                    if (m_p1DiscInformationIdentifier == null ||
                            m_p1DIFormat == null ||
                            m_p1NumOfDIUnitsInEachDIBlock == null ||
                            m_p1NumOfLayerToWhichThisDIUnitApplies == null ||
                            m_p1DIUnitSeqNumInDIBlock == null ||
                            m_p1ContinuationFlag == null ||
                            m_p1NumOfDIBytesInUseInThisDIUnit == null ||
                            m_p1DiscTypeIdentifier == null ||
                            m_p1DiscSize == null ||
                            m_p1DiscClass == null ||
                            m_p1DiscVersion == null ||
                            m_p1DiscStructure_NumOfRecLayer == null ||
                            m_p1DiscStructure_TypeOfRecLayer == null ||
                            m_p1DVDHybrid == null ||
                            m_p1CDHybrid == null ||
                            m_p1ChannelBitLength == null ||
                            m_p1PPPolarityFlagBits == null ||
                            m_p1BCADescriptor == null ||
                            m_p1MaxTransRateOfAPP == null ||
                            m_p1DataZoneAlloc_LastAUN == null
                            )
                    {
                        return IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_FORMAT;
                    }
                }
                else	//OTP_Disc for ROM.
                {
                    // The second branch additionally requires MDC_L1_IMAGE.
                    if (m_p1DiscInformationIdentifier == null ||
                    m_p1DIFormat == null ||
                    m_p1NumOfDIUnitsInEachDIBlock == null ||
                    m_p1NumOfLayerToWhichThisDIUnitApplies == null ||
                    m_p1DIUnitSeqNumInDIBlock == null ||
                    m_p1ContinuationFlag == null ||
                    m_p1NumOfDIBytesInUseInThisDIUnit == null ||
                    m_p1DiscTypeIdentifier == null ||
                    m_p1DiscSize == null ||
                    m_p1DiscClass == null ||
                    m_p1DiscVersion == null ||
                    m_p1DiscStructure_NumOfRecLayer == null ||
                    m_p1DiscStructure_TypeOfRecLayer == null ||
                    m_p1DVDHybrid == null ||
                    m_p1CDHybrid == null ||
                    m_p1ChannelBitLength == null ||
                    m_p1PPPolarityFlagBits == null ||
                    m_p1BCADescriptor == null ||
                    m_p1MaxTransRateOfAPP == null ||
                    m_p1DataZoneAlloc_LastAUN == null ||
                            m_pMDC_L1_IMAGE == null
                            )
                    {
                        return IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_FORMAT;
                    }
                }
                // Both layers must give the same numeric BCA descriptor. Convert.ToByte throws on
                // text that is not numeric or is outside 0..255.
                if (Convert.ToByte(m_p0BCADescriptor) != Convert.ToByte(m_p1BCADescriptor))
                {
                    return (IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_FORMAT);
                }
            }


			// BDROM_CMF and SONY_CMF may not both be true. Both false passes this check.
			if (XmlConvert.ToBoolean(m_BDCMF) == TrueFlag &&
				XmlConvert.ToBoolean(m_SonyCMF) == TrueFlag)
			{
				//DIC는 BDCMF, SonyCMF 중 1개만 가능
				return IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_FORMAT;
			}

			// Version is parsed as a signed 16-bit decimal and then cast to ushort. A negative
			// value wraps to a large number, so for example "-1" becomes 65535 and passes the 920
			// check.
			if (XmlConvert.ToBoolean(m_SonyCMF) == TrueFlag &&
				(ushort)Convert.ToInt16(m_Version) < 920)
			{
				//SonyCMF_Mode는 DIC Version 920 보다는 높아야 함.
				return IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_FORMAT;
			}

            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        /// <summary>
        /// checkControlDAT validates the CONTROL.DAT inputs. Every m_c value from setBD9Info, the
        /// input file names, the output directory, CPINFO and CMFINFO must be present, and the
        /// BDROM_CMF, SONY_CMF and Version rules match those in checkPICDAT. As there, only absent
        /// elements fail and empty text passes.
        /// </summary>
        IGComp_ErrorCode checkControlDAT()
        {
            bool TrueFlag = true;

            if (m_cVersion == null ||
                m_cDiscCategory == null ||
                m_cMaxTransferRate == null ||
                m_cDiscSize == null ||
                m_cTypeOfRecordedLayer == null ||
                m_cTrackPath == null ||
                m_cDiscType == null ||
                m_cChannelBitLength == null ||
                m_cFirstPhysicalSectorNumber == null ||
                m_cBCAFlag == null ||
                m_cRMF == null ||
                m_cRomMarkIV == null ||
                m_pMDC_L0_IMAGE == null ||
                m_pFile_addr_map == null ||
                m_pPIC_Info_mux == null ||
                m_pOutputDirectoryname == null ||
                m_Version == null ||
                m_LayerType == null ||
                m_BCAFlag == null ||
                m_CPMode == null ||
                m_Region == null ||
				m_BDCMF == null ||
				m_SonyCMF == null ||
				m_BDP == null ||
				m_SK == null)
                return IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_FORMAT;

            // This repeats a null check already made in the first condition, so it never rejects
            // anything that condition let through.
            if (m_NumberofLayer == 2)
            {
                if (m_pMDC_L0_IMAGE == null)
                    return IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_FORMAT;
            }

			// Example: BDROM_CMF "true" with SONY_CMF "false" passes, while both set to "1" fails.
			if (XmlConvert.ToBoolean(m_BDCMF) == TrueFlag && 
				XmlConvert.ToBoolean(m_SonyCMF) == TrueFlag)
			{
				//DIC는 BDCMF, SonyCMF 중 1개만 가능
				return IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_FORMAT;
			}

			// With SONY_CMF true, Version "0920" parses to 920 and passes, while "0900" gives 900
			// and fails. With SONY_CMF false, Version is not parsed at all.
			if (XmlConvert.ToBoolean(m_SonyCMF) == TrueFlag &&
				(ushort)Convert.ToInt16(m_Version) < 920)
			{
				//SonyCMF_Mode는 DIC Version 920 보다는 높아야 함.
				return IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_FORMAT;
			}
			return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }


        /// <summary>
        /// writeControlDAT creates CONTROL.DAT, validates its inputs, and then writes a fixed-size
        /// image. Its few non-zero bytes are chosen from the m_c values, the CPINFO CP mode, the
        /// layer count and the LAU values read from PIC_Info_mux. Finally the file is handed to
        /// calculateSHA1. Any value outside the accepted strings returns
        /// IGCOMP_ERROR_CONTROL_DAT_FORMAT with the writer closed.
        /// </summary>
        IGComp_ErrorCode writeControlDAT()
        {
            int iCount;
            String strDirName;
            IGComp_ErrorCode retVal;

            strDirName = m_pOutputDirectoryname;

            try
            {
                if (!Directory.Exists(strDirName))
                {
                    DirectoryInfo pInfo = Directory.CreateDirectory(strDirName);
                }
            }
            catch (System.Exception e)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_CREATE_OUTPUT_DIRECTORY;
            }

            m_pFs = null;
            m_pBWriter = null;
            try
            {
                // FileMode.Create truncates an existing CONTROL.DAT, so an earlier complete file
                // is replaced even when this run later fails.
                m_pFs = new FileStream(m_pOutputDirectoryname + "\\CONTROL.DAT",
                    FileMode.Create);

                m_pBWriter = new BinaryWriter(m_pFs);
            }
            catch (System.Exception e)
            {

                if (m_pFs != null)
                {
                    m_pFs = null;
                }

                if (m_pBWriter != null)
                {
                    m_pBWriter.Close();
                }
                m_pFs = null;
                m_pBWriter = null;

                return IGComp_ErrorCode.IGCOMP_ERROR_CONTROL_DAT_OPEN;
            }

            // The validation runs after CONTROL.DAT has been created, so a failed check still
            // leaves an empty or truncated file behind.
            retVal = checkControlDAT();
            if (retVal != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
            {
                m_pBWriter.Close();
                m_pFs = null;
                m_pBWriter = null;

                return (retVal);
            }
            //	Version
            if (String.Equals(m_cDiscCategory, "0000"))
            {
                // Only DiscCategory "0000", Version "0001", DiscSize "120" and TypeOfRecordedLayer
                // "0001" reach the write sequence. Any other value skips to the end of the method,
                // which closes the writer and returns IGCOMP_ERROR_CONTROL_DAT_FORMAT.
                if (String.Equals(m_cVersion, "0001"))
                {
                    if (String.Equals(m_cDiscCategory, "0000")) 	/* Disc Category */
                    {
                        // The first two bytes are fixed once these strings match: 0x01 here, and
                        // 0x03 after the disc-size and layer-type tests.
                        m_pBWriter.Write((byte)0x01);
                        if (String.Equals(m_cDiscSize, "120"))	/* Disc Size */
                        {
                            if (String.Equals(m_cTypeOfRecordedLayer, "0001"))	/* Type of recoreded layer */
                            {
                                m_pBWriter.Write((byte)0x03);
                                // Track path and layer count must agree: OTP requires 2 layers and
                                // PTP requires 1.
                                if (String.Equals(m_cTrackPath, "OTP") && m_NumberofLayer == 2)	/* Track path */
                                {
                                    // Worked case: OTP with 2 layers gives 0x11, and PTP with 1
                                    // layer gives 0x01. The disc-type test below may then add
                                    // 0x20.
                                    iCount = 0x11;
                                }
                                else if (String.Equals(m_cTrackPath, "PTP") && m_NumberofLayer == 1)
                                {
                                    iCount = 0x01;
                                }
                                else
                                {
                                    m_pBWriter.Close();

                                    m_pFs = null;
                                    m_pBWriter = null;

                                    return IGComp_ErrorCode.IGCOMP_ERROR_CONTROL_DAT_FORMAT;
                                }
                                // Disc type A needs 1 layer and leaves the byte unchanged. Type C
                                // needs 2 layers. Any other combination is rejected, even if the
                                // track path passed.
                                if (String.Equals(m_cDiscType, "A") && m_NumberofLayer == 1)	/* Disc type */
                                {
                                }
                                else if (String.Equals(m_cDiscType, "C") && m_NumberofLayer == 2)
                                {
                                    // Disc type C with 2 layers sets bit 0x20, so OTP and C gives
                                    // 0x31. Disc type A with 1 layer leaves PTP at 0x01.
                                    iCount = iCount | 0x20;
                                }
                                else
                                {
                                    m_pBWriter.Close();

                                    m_pFs = null;
                                    m_pBWriter = null;

                                    return IGComp_ErrorCode.IGCOMP_ERROR_CONTROL_DAT_FORMAT;
                                }
                                m_pBWriter.Write((byte)iCount);
                                // Channel bit length is matched as exact text, "0.133" for 1 layer
                                // and "0.147" for 2 layers. Any other spelling, such as "0.1330",
                                // is rejected.
                                if (String.Equals(m_cChannelBitLength, "0.133") && m_NumberofLayer == 1)	/* Channel bit length */
                                {
                                    iCount = 0x00;
                                }
                                else if (String.Equals(m_cChannelBitLength, "0.147") && m_NumberofLayer == 2)
                                {
                                    iCount = 0x10;
                                }
                                else
                                {
                                    m_pBWriter.Close();

                                    m_pFs = null;
                                    m_pBWriter = null;

                                    return IGComp_ErrorCode.IGCOMP_ERROR_CONTROL_DAT_FORMAT;
                                }
                                m_pBWriter.Write((byte)iCount);
                                // The first physical sector number must be the exact string
                                // "030000". It is written as the bytes 00 03 00 00.
                                if (String.Equals(m_cFirstPhysicalSectorNumber, "030000"))	/* First physical sector number */
                                {
                                    m_pBWriter.Write((byte)0x00);
                                    m_pBWriter.Write((byte)0x03);
                                    m_pBWriter.Write((byte)0x00);
                                    m_pBWriter.Write((byte)0x00);
                                    m_pBWriter.Write((byte)0x00);
                                    if (m_NumberofLayer == 1)
                                    {
                                        // Only the low three bytes of the LAU are written, in
                                        // big-endian order, so the upper byte is dropped. For two
                                        // layers the layer-0 slot takes the layer-1 LAU, and the
                                        // layer-1 slot takes the layer-0 LAU, but only for OTP.
                                        m_pBWriter.Write((byte)m_0LAU[2]);	/* Last sector number(layer #0) */
                                        m_pBWriter.Write((byte)m_0LAU[1]);
                                        m_pBWriter.Write((byte)m_0LAU[0]);
                                    }
                                    else
                                    {
                                        // Example: if the layer-1 LAU bytes in PIC_Info_mux were
                                        // 00 12 34 56, m_1LAU holds 56 34 12 00 from index 0
                                        // upward, and indices 2, 1, 0 write 12 34 56.
                                        m_pBWriter.Write((byte)m_1LAU[2]);	/* Last sector number(layer #0) */
                                        m_pBWriter.Write((byte)m_1LAU[1]);
                                        m_pBWriter.Write((byte)m_1LAU[0]);
                                    }
                                    m_pBWriter.Write((byte)0x00);
                                    // With two layers, the earlier track-path test has already
                                    // required OTP, so the OTP branch is the one taken for a
                                    // two-layer disc.
                                    if (m_NumberofLayer == 1)
                                    {
                                        m_pBWriter.Write((byte)0x00);			/* Last sector number(layer #1) */
                                        m_pBWriter.Write((byte)0x00);
                                        m_pBWriter.Write((byte)0x00);
                                    }
                                    else if (m_NumberofLayer == 2 && String.Equals(m_cTrackPath, "OTP"))
                                    {
                                        m_pBWriter.Write((byte)m_0LAU[2]);	/* Last sector number(layer #1) */
                                        m_pBWriter.Write((byte)m_0LAU[1]);
                                        m_pBWriter.Write((byte)m_0LAU[0]);
                                    }
                                    else
                                    {
                                        m_pBWriter.Write((byte)0x00);			/* Last sector number(layer #1) */
                                        m_pBWriter.Write((byte)0x00);
                                        m_pBWriter.Write((byte)0x00);
                                    }

                                    // Only the exact text "1" sets the flag byte to 0x80. Values
                                    // such as "01", "true" or null give 0x00.
                                    if (String.Equals(m_cBCAFlag, "1"))	/* BCA Flag */
                                    {
                                        iCount = 0x80;
                                    }
                                    else
                                    {
                                        iCount = 0x00;
                                    }
                                    m_pBWriter.Write((byte)iCount);
                                    // 2031 zero bytes are written here. Up to this point the block
                                    // holds 1+1+1+1+5+3+1+3+1 = 17 bytes, and 17 + 2031 = 2048,
                                    // which fills the first 2048-byte sector.
                                    iCount = 2031;
                                    do
                                    {
                                        m_pBWriter.Write((byte)0x00);
                                        iCount--;
                                    } while (iCount > 0);

                                    // A full zero sector of 2048 bytes follows.
                                    iCount = 2048;
                                    do
                                    {
                                        m_pBWriter.Write((byte)0x00);
                                        iCount--;
                                    } while (iCount > 0);

                                    // A CP_Mode of "00" or an RMF of "1" sets bit 0x80, and a
                                    // CP_Mode of "80" clears it. Any other CP_Mode with an RMF
                                    // other than "1" is a format error.
                                    if (String.Equals(m_CPMode, "00") || String.Equals(m_cRMF, "1"))
                                    {
                                        iCount = 0x80;
                                    }
                                    else if (String.Equals(m_CPMode, "80"))
                                    {
                                        iCount = 0x00;
                                    }
                                    else
                                    {
                                        m_pBWriter.Close();
                                        m_pFs = null;
                                        m_pBWriter = null;

                                        return IGComp_ErrorCode.IGCOMP_ERROR_CONTROL_DAT_FORMAT;
                                    }
                                    // The low three bits of RomMarkIV go into bits 4 to 6, so a
                                    // RomMarkIV of 5 with 0x80 gives 0xD0. Convert.ToByte throws
                                    // on text outside 0..255.
                                    iCount = (((Convert.ToByte(m_cRomMarkIV) & 0x07) << 4) | iCount);

                                    m_pBWriter.Write((byte)iCount);
                                    // Together with the flag byte this fills a third 2048-byte
                                    // sector, and 26624 zero bytes, which is 13 sectors, follow
                                    // it. The whole file is therefore 16 × 2048 = 32768 bytes.
                                    iCount = 2047;
                                    do
                                    {
                                        m_pBWriter.Write((byte)0x00);
                                        iCount--;
                                    } while (iCount > 0);

                                    iCount = 26624;
                                    do
                                    {
                                        m_pBWriter.Write((byte)0x00);
                                        iCount--;
                                    } while (iCount > 0);

                                    // The writer must be closed before hashing so that all data is
                                    // flushed to disk.
                                    m_pFs = null;
                                    m_pBWriter.Close();
                                    m_pBWriter = null;

                                    // The result of calculateSHA1 becomes this method's result. It
                                    // receives the CONTROL.DAT and CONTROL.SHA paths, and
                                    // m_control_size and m_control_hash are passed to it by
                                    // reference.
                                    return (calculateSHA1(m_pOutputDirectoryname + "\\CONTROL.DAT", m_pOutputDirectoryname + "\\CONTROL.SHA", ref m_control_size, ref m_control_hash));
                                }
                            }
                        }
                    }
                }
            }
            // Control reaches here when any of the nested string tests fails, including a
            // FirstPhysicalSectorNumber other than "030000". Bytes already written stay in the
            // truncated file.
            m_pBWriter.Close();
            m_pFs = null;
            m_pBWriter = null;

            return IGComp_ErrorCode.IGCOMP_ERROR_CONTROL_DAT_FORMAT;
        }

        /// <summary>
        /// This reads the number of CPS units from the layer-0 source image. It seeks to a position
        /// derived from m_0Content_Cert_Location_Value and m_0UD_START_Location_Value, reads two
        /// bytes, and stores the count in numeric and text form. Both location values must be set
        /// before it runs.
        /// </summary>
        IGComp_ErrorCode ReadNumOfCPSUnits()
        {
            System.IO.FileStream FileStream = null;
            BinaryReader BinReader = null;
            byte ucReadData1;
            byte ucReadData2;

            //Open the BD-ROM File System of Image #0.
            try
            {
                // This FileStream constructor also requests write access, so a read-only image
                // fails here with IGCOMP_ERROR_IMAGE0_OPEN.
                FileStream = new System.IO.FileStream(m_p0SourceImageFile, FileMode.Open);
                BinReader = new BinaryReader(FileStream);
            }
            catch (Exception e)
            {
                if (BinReader != null)
                {
                    BinReader.Close();
                }
                FileStream = null;
                BinReader = null;
                return (IGComp_ErrorCode.IGCOMP_ERROR_IMAGE0_OPEN);
            }

            //Seek the startaddress of number of CPS Units.
            //Seek offset of number of CPS Units = (SAU#n of Content Certificate - UD_START_Location) * 2048 + 66
            //Get the number of CPS units.		
            try
            {
                // The offset is (content-certificate location - UD start) × 2048 + 66. For example
                // locations 100 and 96 give 4 × 2048 + 66 = 8258. The subtraction is unsigned, so
                // a certificate location below the UD start wraps to a very large offset.
                FileStream.Seek((long)((m_0Content_Cert_Location_Value - m_0UD_START_Location_Value) * 2048 + 66), SeekOrigin.Begin);

                // The seek above also computes its product in 32-bit unsigned arithmetic before
                // casting to long. In the default unchecked context, a sector difference of
                // 2097152 or more wraps; the largest offset without wrapping is 2097151 × 2048 +
                // 66 = 4294965314. Seeking past the end succeeds, so that failure instead shows up
                // as EndOfStreamException here and becomes IGCOMP_ERROR_IMAGE0_READ.
                ucReadData2 = BinReader.ReadByte();
                ucReadData1 = BinReader.ReadByte();

                // The CPS unit count is stored as two bytes, high byte first.
                m_NumOfCPSUnits = (ushort)((ucReadData2 << 8) | ucReadData1);
                // Example: bytes 01 02 give (1 << 8) | 2 = 258, stored as the text "258".
                m_NumOfCPSUnitsString = Convert.ToString(m_NumOfCPSUnits);
            }
            catch (Exception e)
            {
                if (BinReader != null)
                {
                    BinReader.Close();
                }
                BinReader = null;
                return (IGComp_ErrorCode.IGCOMP_ERROR_IMAGE0_READ);
            }
            // Closing the reader also closes the FileStream it wraps.
            BinReader.Close();
            return (IGComp_ErrorCode.IGCOMP_SUCCESSFUL);
        }


        /// <summary>
        /// The signature matches ValidationEventHandler, so this can be attached to XML schema
        /// validation to receive both warnings and errors.
        /// </summary>
        void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            // Any schema validation event, warning or error, marks the XML invalid. The flag is
            // only ever set here, never cleared.
            m_bInvalidXML = true;

            // Debug.WriteLine is compiled only when the DEBUG symbol is defined, so release builds
            // produce no message here.
            Debug.WriteLine(args.Message);
        }


    }
}
