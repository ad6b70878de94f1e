/*
 * Stores five process switches for a downloader run (BD-CMF, PIC, control file, data download and
 * verify), which DownloaderConfigInfo holds through SetProcessInfoStruct. Each switch pairs a
 * boolean value with a presence flag that starts false, is turned on by its setter and is never
 * turned off, so a reader can tell a switch the caller set to false from one never set. The
 * switches are independent; nothing here enforces any combination or order.
 */
namespace QuareTor.Database
{
    public class ProcessInfoStruct
    {
        #region 宣言

        protected bool m_bdCmfProcess;
        protected bool m_picProcess;
        protected bool m_controlProcess;
        protected bool m_downloadProcess;
        protected bool m_verifyProcess;

        /// <summary>
        /// There is one flag per value, because the Get methods alone cannot show whether a switch
        /// was given.
        /// </summary>
        protected bool m_bdCmfProcessFlg;
        protected bool m_picProcessFlg;
        protected bool m_controlProcessFlg;
        protected bool m_downloadProcessFlg;
        protected bool m_verifyProcessFlg;

        #endregion
        #region コンストラクタ

        public ProcessInfoStruct()
        {
            // All values and flags start false, so a new object reports every process as off and
            // unset.
            m_bdCmfProcess = false;
            m_picProcess = false;
            m_controlProcess = false;
            m_downloadProcess = false;
            m_verifyProcess = false;
            m_bdCmfProcessFlg = false;
            m_picProcessFlg = false;
            m_controlProcessFlg = false;
            m_downloadProcessFlg = false;
            m_verifyProcessFlg = false;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// BD-CMF処理フラグのセッター
        /// </summary>
        /// <param name="bdCmfProcess">BD-CMF処理フラグ</param>
        public void SetBdCmfProcess(bool bdCmfProcess)
        {
            m_bdCmfProcess = bdCmfProcess;
            // The flag is set on every call, including with false, and repeated calls keep it
            // true.
            m_bdCmfProcessFlg = true;
        }

        /// <summary>
        /// BD-CMF処理フラグのゲッター
        /// </summary>
        public bool GetBdCmfProcess()
        {
            return m_bdCmfProcess;
        }

        /// <summary>
        /// BD-CMF処理フラグのexists取得
        /// </summary>
        public bool IsBdCmfProcessFlg()
        {
            return m_bdCmfProcessFlg;
        }

        /// <summary>
        /// コントロールファイル処理フラグのセッター
        /// </summary>
        /// <param name="controlProcess">コントロールファイル処理フラグ</param>
        public void SetControlProcess(bool controlProcess)
        {
            // Affects only the control switch and its flag; the other switches keep their state.
            m_controlProcess = controlProcess;
            m_controlProcessFlg = true;
        }

        /// <summary>
        /// コントロールファイル処理フラグのゲッター
        /// </summary>
        public bool GetControlProcess()
        {
            return m_controlProcess;
        }

        /// <summary>
        /// コントロールファイル処理フラグのexists取得
        /// </summary>
        public bool IsControlProcessFlg()
        {
            return m_controlProcessFlg;
        }

        /// <summary>
        /// PIC処理フラグのセッター
        /// </summary>
        /// <param name="picProcess">PIC処理フラグ</param>
        public void SetPICProcess(bool picProcess)
        {
            m_picProcess = picProcess;
            m_picProcessFlg = true;
        }

        /// <summary>
        /// PIC処理フラグのゲッター
        /// </summary>
        public bool GetPICProcess()
        {
            // Returns false on a new object, the same as an explicit false; check IsPICProcessFlg
            // first.
            return m_picProcess;
        }

        /// <summary>
        /// PIC処理フラグのexists取得
        /// </summary>
        public bool IsPICProcessFlg()
        {
            return m_picProcessFlg;
        }

        /// <summary>
        /// データダウンロード処理フラグのセッター
        /// </summary>
        /// <param name="downloadProcess">データダウンロード処理フラグ</param>
        public void SetDownloadProcess(bool downloadProcess)
        {
            m_downloadProcess = downloadProcess;
            // The last call wins, and there is no method to clear the download flag again.
            m_downloadProcessFlg = true;
        }

        /// <summary>
        /// データダウンロード処理フラグのゲッター
        /// </summary>
        public bool GetDownloadProcess()
        {
            return m_downloadProcess;
        }

        /// <summary>
        /// データダウンロード処理フラグのexists取得
        /// </summary>
        public bool IsDownloadProcessFlg()
        {
            // Reads the download presence flag; false means the switch still holds its constructor
            // default.
            return m_downloadProcessFlg;
        }

        /// <summary>
        /// 検証処理フラグのセッター
        /// </summary>
        /// <param name="verifyProcess">検証処理フラグ</param>
        public void SetVerifyProcess(bool verifyProcess)
        {
            m_verifyProcess = verifyProcess;
            // The verify switch is stored like the others; nothing here requires download to be
            // set before it.
            m_verifyProcessFlg = true;
        }

        /// <summary>
        /// 検証処理フラグのゲッター
        /// </summary>
        public bool GetVerifyProcess()
        {
            return m_verifyProcess;
        }

        /// <summary>
        /// 検証処理フラグのexists取得
        /// </summary>
        public bool IsVerifyProcessFlg()
        {
            // True only after SetVerifyProcess has run at least once.
            return m_verifyProcessFlg;
        }

        #endregion

    }
}
