/*
 * Stores seven message-level switches: three for IG (file progress, file process end, process
 * end), the same three for DW, and a warning switch. Each is a boolean paired with a presence flag
 * that only its setter sets, so a reader can treat an unset switch differently from one set to
 * false. DownloaderConfigInfo holds an instance through SetMessageLevelStruct.
 */
namespace QuareTor.Database
{
    public class MessageLevelStruct
    {
        #region 宣言

        protected bool m_igFileProgress;
        protected bool m_igFileProcessEnd;
        protected bool m_igProcessEnd;

        protected bool m_dwFileProgress;
        protected bool m_dwFileProcessEnd;
        protected bool m_dwProcessEnd;

        protected bool m_waring;

        /// <summary>
        /// The presence flags mirror the seven values one to one; each becomes true on the first
        /// call to the matching setter and stays true.
        /// </summary>
        protected bool m_igFileProgressFlg;
        protected bool m_igFileProcessEndFlg;
        protected bool m_igProcessEndFlg;

        protected bool m_dwFileProgressFlg;
        protected bool m_dwFileProcessEndFlg;
        protected bool m_dwProcessEndFlg;

        protected bool m_waringFlg;

        #endregion

        #region コンストラクタ

        public MessageLevelStruct()
        {
            // Values and flags are reset explicitly, though C# would give false anyway, so a new
            // object reports every switch as unset.
            m_igFileProgress = false;
            m_igFileProcessEnd = false;
            m_igProcessEnd = false;

            m_dwFileProgress = false;
            m_dwFileProcessEnd = false;
            m_dwProcessEnd = false;

            m_waring = false;

            m_igFileProgressFlg = false;
            m_igFileProcessEndFlg = false;
            m_igProcessEndFlg = false;

            m_dwFileProgressFlg = false;
            m_dwFileProcessEndFlg = false;
            m_dwProcessEndFlg = false;

            m_waringFlg = false;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// IGメッセージレベルファイル進捗のセッター
        /// </summary>
        /// <param name="igFileProgress">ファイル進捗</param>
        public void SetIGFileProgress(bool igFileProgress)
        {
            m_igFileProgress = igFileProgress;
            // Marks the IG file progress switch as given, even when the value is false.
            m_igFileProgressFlg = true;
        }

        /// <summary>
        /// IGメッセージレベルファイル進捗のゲッター
        /// </summary>
        public bool GetIGFileProgress()
        {
            // Returns false both when the switch is unset and when it is set to false;
            // IsIGFileProgressFlg separates the two.
            return m_igFileProgress;
        }

        /// <summary>
        /// IGメッセージレベルファイル進捗のexists取得
        /// </summary>
        public bool IsIGFileProgressFlg()
        {
            return m_igFileProgressFlg;
        }

        /// <summary>
        /// IGメッセージレベルファイル処理の終了のセッター
        /// </summary>
        /// <param name="igFileProcessEnd">ファイル処理の終了</param>
        public void SetIGFileProcessEnd(bool igFileProcessEnd)
        {
            m_igFileProcessEnd = igFileProcessEnd;
            // The IG file end switch follows the same pattern: the value is stored, the flag is
            // raised, and there is no reset method.
            m_igFileProcessEndFlg = true;
        }

        /// <summary>
        /// IGメッセージレベルファイル処理の終了のゲッター
        /// </summary>
        public bool GetIGFileProcessEnd()
        {
            return m_igFileProcessEnd;
        }

        /// <summary>
        /// IGメッセージレベルファイル処理の終了のexists取得
        /// </summary>
        public bool IsIGFileProcessEndFlg()
        {
            return m_igFileProcessEndFlg;
        }

        /// <summary>
        /// IG処理の終了のセッター
        /// </summary>
        /// <param name="igProcessEnd">処理の終了</param>
        public void SetIGProcessEnd(bool igProcessEnd)
        {
            m_igProcessEnd = igProcessEnd;
            // The last call wins; earlier values are overwritten without a trace.
            m_igProcessEndFlg = true;
        }

        /// <summary>
        /// IG処理の終了のゲッター
        /// </summary>
        public bool GetIGProcessEnd()
        {
            return m_igProcessEnd;
        }

        /// <summary>
        /// IG処理の終了のexists取得
        /// </summary>
        public bool IsIGProcessEndFlg()
        {
            return m_igProcessEndFlg;
        }

        /// <summary>
        /// DWメッセージレベルファイル進捗のセッター
        /// </summary>
        /// <param name="dwFileProgress">ファイル進捗</param>
        public void SetDWFileProgress(bool dwFileProgress)
        {
            m_dwFileProgress = dwFileProgress;
            // The DW switches work exactly like the IG ones but are independent of them; setting
            // one group never touches the other.
            m_dwFileProgressFlg = true;
        }

        /// <summary>
        /// DWメッセージレベルファイル進捗のゲッター
        /// </summary>
        public bool GetDWFileProgress()
        {
            return m_dwFileProgress;
        }

        /// <summary>
        /// DWメッセージレベルファイル進捗のexists取得
        /// </summary>
        public bool IsDWFileProgressFlg()
        {
            return m_dwFileProgressFlg;
        }

        /// <summary>
        /// DWメッセージレベルファイル処理の終了のセッター
        /// </summary>
        /// <param name="dwFileProcessEnd">ファイル処理の終了</param>
        public void SetDWFileProcessEnd(bool dwFileProcessEnd)
        {
            m_dwFileProcessEnd = dwFileProcessEnd;
            // Raises only this switch's flag, leaving the DW progress and end flags as they were.
            m_dwFileProcessEndFlg = true;
        }

        /// <summary>
        /// DWメッセージレベルファイル処理の終了のゲッター
        /// </summary>
        public bool GetDWFileProcessEnd()
        {
            return m_dwFileProcessEnd;
        }

        /// <summary>
        /// DWメッセージレベルファイル処理の終了のexists取得
        /// </summary>
        public bool IsDWFileProcessEndFlg()
        {
            return m_dwFileProcessEndFlg;
        }

        /// <summary>
        /// DW処理の終了のセッター
        /// </summary>
        /// <param name="dwProcessEnd">処理の終了</param>
        public void SetDWProcessEnd(bool dwProcessEnd)
        {
            m_dwProcessEnd = dwProcessEnd;
            // The flag goes true on any call, so a caller cannot return this switch to the unset
            // state.
            m_dwProcessEndFlg = true;
        }

        /// <summary>
        /// DW処理の終了のゲッター
        /// </summary>
        public bool GetDWProcessEnd()
        {
            return m_dwProcessEnd;
        }

        /// <summary>
        /// DW処理の終了のexists取得
        /// </summary>
        public bool IsDWProcessEndFlg()
        {
            return m_dwProcessEndFlg;
        }

        /// <summary>
        /// ワーニングレベルのセッター
        /// </summary>
        /// <param name="waring">ワーニングレベル</param>
        public void SetWaring(bool waring)
        {
            m_waring = waring;
            // The warning switch uses the same value-plus-flag pairing as the six progress and end
            // switches.
            m_waringFlg = true;
        }

        /// <summary>
        /// ワーニングレベルのゲッター
        /// </summary>
        public bool GetWaring()
        {
            return m_waring;
        }

        /// <summary>
        /// ワーニングレベルのexists取得
        /// </summary>
        public bool IsWaringFlg()
        {
            // True once SetWaring has run, and false on a new object.
            return m_waringFlg;
        }
        #endregion

    }
}
