/*
 * Collects the settings and outcome of a mux job: a message level, three output folders, the FS
 * output file set, the completed-file list, processing and output type codes, two option switches,
 * a CMF output type and a last output disc type, plus request and result arrays. Each scalar
 * option pairs a value with a presence flag that only its setter turns on, so a reader can tell an
 * unset option from a zero or false value. The three folder setters accept null or a string of at
 * most 512 characters, and refuse anything longer by returning false.
 */
using System;

namespace QuareTor.Database
{
    public class DbMuxInfo
    {
        #region 宣言
        /// <summary>
        /// A numeric level; messageLevelFlg, not a zero value, tells whether it was supplied.
        /// </summary>
        protected uint messageLevel;

        protected string outputRootFolder;
        protected string diskImageFolder;
        protected string esOutputFolder;
        protected FsOutputFiles fsOutputFiles;
        protected CompletedFiles completedFiles;

        protected Int32 muxProcessingType;
        protected Int32 muxOutputType;

        protected DbMuxResultStruct[] muxResultList;

        protected DbMuxRequestStruct[] muxRequestList;

        protected bool m_keepSameAngleExtentSize;
        protected bool m_disableFSProcessing;

        protected bool m_keepSameAngleExtentSizeFlg;
        protected bool m_disableFSProcessingFlg;
        protected bool isMuxProcessingTypeFlg = false;
        protected bool muxOutputTypeFlg = false;
        protected bool messageLevelFlg = false;
        #endregion
        #region プロパティ
        /// <summary>
        /// Exposes the array itself, not a copy, so writing an element through the getter changes
        /// this object's list.
        /// </summary>
        public DbMuxResultStruct[] MuxResultList
        {
            get { return muxResultList; }
            set { muxResultList = value; }
        }

        public DbMuxRequestStruct[] MuxRequestList
        {
            get { return muxRequestList; }
            set { muxRequestList = value; }
        }
        #endregion

        #region コントラクタ
        public DbMuxInfo()
        {
            messageLevelFlg = false;
            fsOutputFiles = null;
            isMuxProcessingTypeFlg = false;
            // Both arrays are created with two null slots; each slot has to be filled with an
            // object before its members are used, and the property setters can replace a whole
            // array, even with null or an array of another length.
            muxResultList = new DbMuxResultStruct[2];
            muxRequestList = new DbMuxRequestStruct[2];
            m_keepSameAngleExtentSize = false;
            m_disableFSProcessing = false;
            m_keepSameAngleExtentSizeFlg = false;
            m_disableFSProcessingFlg = false;
            // These two flags belong to the CMF output type and last output disc type fields
            // declared further down the class; in C# the position of a field does not matter, so
            // they can be set here.
            m_cmfOutputTypeFlg = false;
            m_lastOutputDiscTypeFlg = false;
        }
        #endregion

        #region メソッド
        public void SetMessageLevel(uint messageLevel)
        {
            this.messageLevel = messageLevel;
            this.messageLevelFlg = true;
        }
        public uint GetMessageLevel()
        {
            return this.messageLevel;
        }
        public bool IsMessageLevelFlg()
        {
            return this.messageLevelFlg;
        }

        public bool SetOutputRootFolder(string outputRootFolder)
        {
            bool f = false;

            // Null is accepted: it clears the folder and returns true.
            if (outputRootFolder == null)
            {
                this.outputRootFolder = null;
                f = true;
            }
            else
            {
                // Length is counted in UTF-16 chars, so 512 passes and 513 fails; on failure the
                // method returns false and the previously stored folder is kept.
                if (outputRootFolder.Length <= 512)
                {
                    this.outputRootFolder = outputRootFolder;
                    f = true;
                }
            }

            return f;
        }
        public string GetOutputRootFolder()
        {
            return this.outputRootFolder;
        }

        /// <summary>
        /// Same rule as SetOutputRootFolder: null or up to 512 chars is stored and returns true,
        /// while anything longer returns false and changes nothing.
        /// </summary>
        public bool SetDiskImageFolder(string diskImageFolder)
        {
            bool f = false;

            if (diskImageFolder == null)
            {
                this.diskImageFolder = null;
                f = true;
            }
            else
            {
                if (diskImageFolder.Length <= 512)
                {
                    this.diskImageFolder = diskImageFolder;
                    f = true;
                }
            }

            return f;
        }
        public string GetDiskImageFolder()
        {
            return this.diskImageFolder;
        }

        /// <summary>
        /// Same 512-character rule as the other two folder setters.
        /// </summary>
        public bool SetEsOutputFolder(string esOutputFolder)
        {
            bool f = false;

            if (esOutputFolder == null)
            {
                this.esOutputFolder = null;
                f = true;
            }
            else
            {
                if (esOutputFolder.Length <= 512)
                {
                    this.esOutputFolder = esOutputFolder;
                    f = true;
                }
            }

            return f;
        }
        public string GetEsOutputFolder()
        {
            return this.esOutputFolder;
        }

        public void SetFsOutputFiles(FsOutputFiles fsOutputFiles)
        {
            this.fsOutputFiles = fsOutputFiles;
        }
        public FsOutputFiles GetFsOutputFiles()
        {
            return this.fsOutputFiles;
        }

        /// <summary>
        /// Stores the CompletedFiles reference as given; the constructor never assigns this field,
        /// so it is null until set.
        /// </summary>
        public void SetCompletedFiles(CompletedFiles completedFiles)
        {
            this.completedFiles = completedFiles;
        }
        public CompletedFiles GetCompletedFiles()
        {
            return this.completedFiles;
        }

        /// <summary>
        /// Always returns true; any Int32, negative ones included, is accepted.
        /// </summary>
        public bool SetMuxProcessingType(Int32 muxProcessingType)
        {
            this.muxProcessingType = muxProcessingType;
            this.isMuxProcessingTypeFlg = true;
            return true;
        }
        public Int32 GetMuxProcessingType()
        {
            return this.muxProcessingType;
        }
        public bool IsMuxProcessingTypeFlg()
        {
            return this.isMuxProcessingTypeFlg;
        }

        /// <summary>
        /// Unlike SetMuxProcessingType this returns nothing, but it works the same way: it stores
        /// the code and sets its flag.
        /// </summary>
        public void SetMuxOutputType(Int32 muxOutputType)
        {
            this.muxOutputType = muxOutputType;
            this.muxOutputTypeFlg = true;
        }
        public Int32 GetMuxOutputType()
        {
            return this.muxOutputType;
        }
        public bool IsMuxOutputTypeFlg()
        {
            return this.muxOutputTypeFlg;
        }
        /// <summary>
        /// The switch and its flag both start false in the constructor, so
        /// GetKeepSameAngleExtentSize alone cannot tell a false value from one never set.
        /// </summary>
        public void SetKeepSameAngleExtentSize(bool keepSameAngleExtentSize)
        {
            m_keepSameAngleExtentSize = keepSameAngleExtentSize;
            m_keepSameAngleExtentSizeFlg = true;
        }
        public bool GetKeepSameAngleExtentSize()
        {
            return m_keepSameAngleExtentSize;
        }
        public bool IsKeepSameAngleExtentSizeFlg()
        {
            return m_keepSameAngleExtentSizeFlg;
        }
        /// <summary>
        /// Uses the same pairing as the keep-same-angle switch, a value plus a flag, and there is
        /// no method to reset either.
        /// </summary>
        public void SetDisableFSProcessing(bool disableFSProcessing)
        {
            m_disableFSProcessing = disableFSProcessing;
            m_disableFSProcessingFlg = true;
        }
        public bool GetDisableFSProcessing()
        {
            return m_disableFSProcessing;
        }
        public bool IsDisableFSProcessingFlg()
        {
            return m_disableFSProcessingFlg;
        }

        /// <summary>
        /// CMF 作成種別設定情報 (任意)
        /// </summary>
        private Int32 m_cmfOutputType;
        /// <summary>
        /// Set only by SetCmfOutputType and never cleared, so once true it stays true.
        /// </summary>
        private bool m_cmfOutputTypeFlg;

        /// <summary>
        /// 最終ディスク種別設定情報 (任意)
        /// </summary>
        private Int32 m_lastOutputDiscType;
        private bool m_lastOutputDiscTypeFlg;

        /// <summary>
        /// CMF 作成種別設定情報 のセット
        /// </summary>
        /// <param name="cmfOutputType">によって、xsd型が違うのでねInt32とする</param>
        public void SetCmfOutputType(int cmfOutputType)
        {
            m_cmfOutputType = cmfOutputType;
            m_cmfOutputTypeFlg = true;
        }

        /// <summary>
        /// CMF 作成種別設定情報 の取得
        /// </summary>
        public Int32 GetCmfOutputType()
        {
            return m_cmfOutputType;
        }

        /// <summary>
        /// CMF 作成種別設定情報 のフラグ値取得
        /// </summary>
        public bool IsCmfOutputTypeFlg()
        {
            return m_cmfOutputTypeFlg;
        }

        /// <summary>
        /// 最終ディスク種別設定情報 の設定
        /// </summary>
        /// <param name="lastOutputDiscType">によって、xsd型が違うのでねInt32とする</param>
        public void SetLastOutputDiscType(int lastOutputDiscType)
        {
            // Accepts any int; no range check is made here.
            m_lastOutputDiscType = lastOutputDiscType;
            m_lastOutputDiscTypeFlg = true;
        }

        /// <summary>
        /// 最終ディスク種別設定情報 の取得
        /// </summary>
        public Int32 GetLastOutputDiscType()
        {
            return m_lastOutputDiscType;
        }

        /// <summary>
        /// 最終ディスク種別設定情報 のフラグ値取得
        /// </summary>
        public bool IsLastOutputDiscTypeFlg()
        {
            return m_lastOutputDiscTypeFlg;
        }
        #endregion

    } // public class DbMuxInfo{} の終わり
} // namespace QuareTor.Database{} の終わり
