/*
 * Shared declarations for the MUI library: the public callback and status-message types returned
 * to callers, enums for stream, frame, message, status and timecode kinds, and internal structs
 * that hold per-stream input settings, multi-channel WAV inputs, per-unit positions and
 * timestamps, and stream summary data.
 */
namespace MUI
{
    /// <summary>
    /// Public callback that receives each MUIStatusMsg; its int result goes back to whoever invoked
    /// it.
    /// </summary>
    public delegate int CallBackFunc(MUIStatusMsg StsMsg);

    public enum MUICCMode : int
    {
        REGISTRY = 0,
        DELETE = 1,
    }

    /// <summary>
    /// Internal progress callback that takes a mode byte, an item index, a percentage and a
    /// message, and returns a bool.
    /// </summary>
    internal delegate bool MUIDLLCallBack(byte mode, int itemNo, int per, string msg);

    /// <summary>
    /// Video kinds use values 256 to 258 (0x100 to 0x102), audio kinds 512 to 517 (0x200 to 0x205),
    /// and the two _2ND kinds 592 and 593 (0x250, 0x251).
    /// </summary>
    public enum MUIESType : int
    {
        UNKNOWN = 0,
        MPEG2 = 256,
        AVC = 257,
        VC1 = 258,
        AC3 = 512,
        DTS = 513,
        LPCM = 514,
        DLL = 515,
        DDP = 516,
        DTS_HD = 517,
        DDP_2ND = 592,
        DTS_2ND = 593,
    }

    /// <summary>
    /// Two groups of names share values: FR_CORE equals FR_START (0), FR_EXTENTION equals FR_I (1),
    /// and so on, so a switch on this enum cannot list both names of one value as cases.
    /// </summary>
    public enum MUIFrameType : int
    {
        FR_START = 0,
        FR_I = 1,
        FR_P = 2,
        FR_B = 3,
        FR_END = 255,
        FR_CORE = 0,
        FR_EXTENTION = 1,
        FR_MLP_MAJOR = 2,
        FR_MLP_MINOR = 3,
        FR_UNKNOWN = -1,
    }

    public enum MUIMessageType : int
    {
        STATUS = 0,
        ERROR = 1,
        WARNING = 2,
    }

    public enum MUIStatusCode : int
    {
        S_SUCCESS = 0,
        S_PROC = 1,
        S_DONE = 2,
        E_INV_PARAM = 3,
        E_IO = 4,
        E_EXCEPTION = 5,
        E_ABORTED = 6,
    }

    /// <summary>
    /// Status report passed to CallBackFunc; MsgType says whether StatusNum and pMsgStr describe
    /// status, an error or a warning.
    /// </summary>
    public struct MUIStatusMsg
    {
        public MUIMessageType MsgType;
        public MUIStatusCode StatusNum;
        public string pMsgStr;
        public string pFileName;
        public float Perc;
    }

    public enum MUITCType : int
    {
        NDF = 0,
        DF = 1,
    }

    /// <summary>
    /// Settings for one input stream: the path, the type, the LPCM parameters, and the cc fields,
    /// which include a timecode split into hour, minute, second and frame bytes.
    /// </summary>
    internal struct StMUIESItem
    {
        public string esPath;
        public int type;
        public int lpcmSampleFrequency;
        public int lpcmSampleSize;
        public int lpcmChAssign;
        private int lpcmMultiChAssign;
        public bool ccSpec;
        public int ccMode;
        public string ccPath;
        public byte ccTC_h;
        public byte ccTC_m;
        public byte ccTC_s;
        public byte ccTC_f;
        public int ccTC_type;
    }

    internal struct StMltWavItem
    {
        public int nInpWavChAssgn;
        public int nMltWavChNum;
        public string cInpWavPath;
    }

    /// <summary>
    /// One unit of a stream: where it lies in its file, its DTS and PTS, and its GOP flags.
    /// </summary>
    internal struct StUnitInfo
    {
        public int type;
        public int size;
        public long offsetInFile;
        public string esName;
        public long DTS;
        public long PTS;
        public bool closedGOP;
        public bool sequenceEnd;
        public bool beginningOfGop;
    }

    internal struct StVesInfo
    {
        public int version;
        public byte subVersion;
        public int esType;
        public long startUpTS;
        public long duration;
        public int unitCount;
        public int GOPCount;
        public int closedGOPCount;
        public int m_nForVesInfoMltiChnnlAssign;
        public int m_nForVesInfoMltiFileCount;
        public int m_nForVesInfoMltiChnnlNo;
        public string videoUsage;
        public int specUnitOffset;
        public int specUnitCount;
        public long specPTSOffset;
        public long specDuration;
        public string originalVES;
    }
}
