/*
 * Describes one mux request: a target server string, a request Guid, switches choosing which
 * stages to run (TS, DB, FS, index, Mo, Mpls, Clpi) plus one for keeping the same extent size, and
 * string arrays listing input files or paths. Every boolean and the Guid are paired with a
 * presence flag set only by its setter, so a reader can tell which switches a caller actually set.
 * The server string and the arrays have no flag; null stands for not given, and each array is kept
 * by reference, not copied.
 */
using System;

namespace QuareTor.Database
{
    public class DbMuxRequestStruct
    {
        #region 宣言

        protected string muxServer;
        /// <summary>
        /// A Guid cannot be null, so isMuxRequestIDFlg records whether this value was set.
        /// </summary>
        protected Guid muxRequestID;

        protected bool m_requestTSProcess;
        protected bool m_requestDBProcess;
        protected bool m_requestFSProcess;

        /// <summary>
        /// These arrays have no presence flag: null means no list was given, while an empty array
        /// is a list that was given but holds nothing.
        /// </summary>
        protected string[] m_requestTSFiles;
        protected string[] m_requestESPaths;
        protected bool m_requestIndexProcess;
        protected bool m_requestMoProcess;
        protected bool m_requestMplsProcess;
        protected bool m_requestClpiProcess;
        protected string[] m_requestClpiFiles;
        protected string[] m_requestMplsFiles;
        protected string[] m_requestFsFiles;

        protected bool m_requestIndexProcessFlg;
        protected bool m_requestMoProcessFlg;
        protected bool m_requestMplsProcessFlg;
        protected bool m_requestClpiProcessFlg;

        protected bool isMuxRequestIDFlg;
        
        protected bool m_requestTSProcessFlg;
        protected bool m_requestDBProcessFlg;
        protected bool m_requestFSProcessFlg;

        /// <summary>
        /// 同一エクステントサイズ保持の要求情報
        /// </summary>
        protected bool m_requestKeepSameExtentSize;
        /// <summary>
        /// 同一エクステントサイズ保持の要求情報exist判定用
        /// </summary>
        protected bool m_requestKeepSameExtentSizeFlg;
        #endregion
        #region コンストラクタ

        /// <summary>
        /// Only the presence flags are reset here; the values they guard keep their C# defaults
        /// (false, the default Guid, null arrays) until set.
        /// </summary>
        public DbMuxRequestStruct()
        {
            this.isMuxRequestIDFlg = false;

            this.m_requestTSProcessFlg = false;
            this.m_requestDBProcessFlg = false;
            this.m_requestFSProcessFlg = false;
            this.m_requestIndexProcessFlg = false;
            this.m_requestMoProcessFlg = false;
            this.m_requestMplsProcessFlg = false;
            this.m_requestClpiProcessFlg = false;
            m_requestKeepSameExtentSizeFlg = false;
        }
        #endregion

        public bool SetMuxServer(string muxServer)
        {
            this.muxServer = muxServer;
            // Always returns true; the server string is not checked.
            return true;
        }
        public string GetMuxServer()
        {
            return this.muxServer;
        }

        public bool SetMuxRequestID(Guid muxRequestID)
        {
            this.muxRequestID = muxRequestID;
            // The flag is never cleared; a second call overwrites the ID and leaves the flag true.
            this.isMuxRequestIDFlg = true;

            return true;
        }
        public Guid GetMuxRequestID()
        {
            return this.muxRequestID;
        }
        /// <summary>
        /// Check this before using GetMuxRequestID, which returns the default Guid until an ID is
        /// set.
        /// </summary>
        public bool IsMuxRequestIDFlg()
        {
            return this.isMuxRequestIDFlg;
        }

        public void SetRequestTSProcess(bool requestTSProcess)
        {
            this.m_requestTSProcess = requestTSProcess;
            // The flag records that the caller decided on TS processing, whether the value is true
            // or false.
            m_requestTSProcessFlg = true;
        }
        public bool GetRequestTSProcess()
        {
            return this.m_requestTSProcess;
        }
        public bool IsRequestTSProcessFlg()
        {
            return this.m_requestTSProcessFlg;
        }

        public void SetRequestDBProcess(bool requestDBProcess)
        {
            this.m_requestDBProcess = requestDBProcess;
            this.m_requestDBProcessFlg = true;
        }
        public bool GetRequestDBProcess()
        {
            return this.m_requestDBProcess;
        }
        public bool IsRequestDBProcessFlg()
        {
            return this.m_requestDBProcessFlg;
        }

        public void SetRequestFSProcess(bool requestFSProcess)
        {
            this.m_requestFSProcess = requestFSProcess;
            // As with TS and DB, the flag stays true after the first call, even if the value is
            // later set back to false.
            this.m_requestFSProcessFlg = true;
        }
        public bool GetRequestFSProcess()
        {
            return this.m_requestFSProcess;
        }
        public bool IsRequestFSProcessFlg()
        {
            return this.m_requestFSProcessFlg;
        }

        public bool SetRequestTSFiles(string[] requestTSFiles)
        {
            // Keeps the caller's array instance, so changes the caller makes to it afterwards are
            // visible through GetRequestTSFiles.
            this.m_requestTSFiles = requestTSFiles;
            return true;
        }
        public string[] GetRequestTSFiles()
        {
            // Returns the stored array itself, so a caller that modifies its elements changes this
            // request.
            return this.m_requestTSFiles;
        }

        public bool SetRequestESPaths(string[] requestESPaths)
        {
            this.m_requestESPaths = requestESPaths;
            return true;
        }
        public string[] GetRequestESPaths()
        {
            return this.m_requestESPaths;
        }

        /// <summary>
        /// The index, Mo, Mpls and Clpi switches follow the same pattern: a value plus a flag that
        /// every call sets to true.
        /// </summary>
        public void SetRequestIndexProcess(bool requestIndexProcess)
        {
            this.m_requestIndexProcess = requestIndexProcess;
            this.m_requestIndexProcessFlg = true;
        }
        public bool GetRequestIndexProcess()
        {
            return this.m_requestIndexProcess;
        }
        public bool IsRequestIndexProcessFlg()
        {
            return this.m_requestIndexProcessFlg;
        }

        public void SetRequestMoProcess(bool requestMoProcess)
        {
            this.m_requestMoProcess = requestMoProcess;
            this.m_requestMoProcessFlg = true;
        }
        public bool GetRequestMoProcess()
        {
            return this.m_requestMoProcess;
        }
        public bool IsRequestMoProcessFlg()
        {
            return this.m_requestMoProcessFlg;
        }

        public void SetRequestMplsProcess(bool requestMplsProcess)
        {
            this.m_requestMplsProcess = requestMplsProcess;
            this.m_requestMplsProcessFlg = true;
        }
        public bool GetRequestMplsProcess()
        {
            return this.m_requestMplsProcess;
        }
        public bool IsRequestMplsProcessFlg()
        {
            return this.m_requestMplsProcessFlg;
        }

        public void SetRequestClpiProcess(bool requestClpiProcess)
        {
            this.m_requestClpiProcess = requestClpiProcess;
            this.m_requestClpiProcessFlg = true;
        }
        public bool GetRequestClpiProcess()
        {
            return this.m_requestClpiProcess;
        }
        public bool IsRequestClpiProcessFlg()
        {
            return this.m_requestClpiProcessFlg;
        }
        /// <summary>
        /// The Clpi and Mpls file lists are independent of their process switches; nothing here
        /// requires a list when a switch is true, or the reverse.
        /// </summary>
        public bool SetRequestClpiFiles(string[] requestClpiFiles)
        {
            this.m_requestClpiFiles = requestClpiFiles;
            return true;
        }
        public string[] GetRequestClpiFiles()
        {
            return this.m_requestClpiFiles;
        }

        public bool SetRequestMplsFiles(string[] requestMplsFiles)
        {
            this.m_requestMplsFiles = requestMplsFiles;
            return true;
        }
        public string[] GetRequestMplsFiles()
        {
            return this.m_requestMplsFiles;
        }

        /// <summary>
        /// Like the other array setters, this always returns true and stores the reference
        /// unchanged.
        /// </summary>
        public bool SetRequestFsFiles(string[] requestFsFiles)
        {
            this.m_requestFsFiles = requestFsFiles;
            return true;
        }

        public string[] GetRequestFsFiles()
        {
            return this.m_requestFsFiles;
        }

        /// <summary>
        /// 同一エクステントサイズ保持の要求情報セッター
        /// </summary>
        /// <param name="requestKeepSameExtentSize">同一エクステントサイズを保持するか</param>
        public void SetRequestKeepSameExtentSize(bool requestKeepSameExtentSize)
        {
            m_requestKeepSameExtentSize = requestKeepSameExtentSize;
            // The flag is set together with the value, so an explicit false differs from a request
            // that never mentioned the option.
            m_requestKeepSameExtentSizeFlg = true;
        }

        /// <summary>
        /// 同一エクステントサイズ保持の要求情報ゲッター
        /// </summary>
        public bool GetRequestKeepSameExtentSize()
        {
            return m_requestKeepSameExtentSize;
        }

        /// <summary>
        /// 同一エクステントサイズ保持の要求情報exist判定
        /// </summary>
        public bool IsRequestKeepSameExtentSizeFlg()
        {
            // Returns true once SetRequestKeepSameExtentSize has run at least once.
            return m_requestKeepSameExtentSizeFlg;
        }
    }
}
