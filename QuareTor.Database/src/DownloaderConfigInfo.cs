namespace QuareTor.Database
{
    /// <summary>
    /// Downloader settings grouped into sub-objects. Every member starts null and there are no Flg
    /// fields, so null means the section was not given.
    /// </summary>
    public class DownloaderConfigInfo
    {
        #region 宣言

        protected string m_outputPath;
        protected MessageLevelStruct m_messageLevel;
        protected DWInfoStruct m_dwInfo;
        protected ProcessInfoStruct m_processInfo;
        /// <summary>
        /// Unit0 and Unit1 are separate slots; a null in either one means that unit is absent.
        /// </summary>
        protected DiscInformationUnit m_discInformationUnit0;
        protected DiscInformationUnit m_discInformationUnit1;
        protected CPSSectorStruct m_cpsSector;
        protected BD9InfoStruct m_bd9Info;

        #endregion
        #region コンストラクタ
        public DownloaderConfigInfo()
        {
            m_outputPath = null;
            m_messageLevel = null;
            m_dwInfo = null;
            m_processInfo = null;
            m_discInformationUnit0 = null;
            m_discInformationUnit1 = null;
            m_cpsSector = null;
            m_bd9Info = null;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 出力先フォルター
        /// </summary>
        /// <param name="outputPath">出力先フォルター</param>
        public void SetOutputPath(string outputPath)
        {
            // The path is stored without any checks; null is allowed.
            m_outputPath = outputPath;
        }
        /// <summary>
        /// 出力先フォルター
        /// </summary>
        public string GetOutputPath()
        {
            return m_outputPath;
        }

        /// <summary>
        /// メッセージレベル情報 設定
        /// </summary>
        /// <param name="messageLevelStruct">メッセージレベル情報</param>
        public void SetMessageLevelStruct(MessageLevelStruct messageLevelStruct)
        {
            m_messageLevel = messageLevelStruct;
        }

        /// <summary>
        /// メッセージレベル情報 ゲッター
        /// </summary>
        public MessageLevelStruct GetMessageLevelStruct()
        {
            return m_messageLevel;
        }

        /// <summary>
        /// CMF情報 セッター
        /// </summary>
        /// <param name="dwInfoStruct">CMF情報</param>
        public void SetDWInfoStruct(DWInfoStruct dwInfoStruct)
        {
            m_dwInfo = dwInfoStruct;
        }

        /// <summary>
        /// CMF情報 ゲッター
        /// </summary>
        public DWInfoStruct GetDWInfoStruct()
        {
            return m_dwInfo;
        }

        /// <summary>
        /// 処理フラグ情報のセッター
        /// </summary>
        /// <param name="processInfoStruct">処理フラグ情報</param>
        public void SetProcessInfoStruct(ProcessInfoStruct processInfoStruct)
        {
            m_processInfo = processInfoStruct;
        }

        /// <summary>
        /// 処理フラグ情報 ゲッター
        /// </summary>
        public ProcessInfoStruct GetProcessInfoStruct()
        {
            return m_processInfo;
        }

        /// <summary>
        /// CPS ビット情報のセッター
        /// </summary>
        /// <param name="cpsSector">CPS ビット情報</param>
        public void SetCpsSector(CPSSectorStruct cpsSector)
        {
            m_cpsSector = cpsSector;
        }

        /// <summary>
        /// CPS ビット情報のゲッター
        /// </summary>
        public CPSSectorStruct GetCpsSector()
        {
            return m_cpsSector;
        }

        /// <summary>
        /// BD ROM 付加情報の設定
        /// </summary>
        /// <param name="bd9InfoStruct">BD ROM 付加情報</param>
        public void SetBD9InfoStruct(BD9InfoStruct bd9InfoStruct)
        {
            m_bd9Info = bd9InfoStruct;
        }

        /// <summary>
        /// BD ROM 付加情報 ゲッター
        /// </summary>
        public BD9InfoStruct GetBD9InfoStruct()
        {
            return m_bd9Info;
        }

        /// <summary>
        /// Disc Information ユニット１のセッター
        /// </summary>
        /// <param name="discInformationUnit">Disc Information ユニット１</param>
        public void SetDiscInformationUnit0(DiscInformationUnit discInformationUnit)
        {
            // Stores the reference, so changes made to the unit later are seen through this
            // config.
            m_discInformationUnit0 = discInformationUnit;
        }

        /// <summary>
        /// Disc Information ユニット１のゲッター
        /// </summary>
        public DiscInformationUnit GetDiscInformationUnit0()
        {
            return m_discInformationUnit0;
        }

        /// <summary>
        /// Disc Information ユニット２のセッター
        /// </summary>
        /// <param name="discInformationUnit">Disc Information ユニット２</param>
        public void SetDiscInformationUnit1(DiscInformationUnit discInformationUnit)
        {
            m_discInformationUnit1 = discInformationUnit;
        }

        /// <summary>
        /// Disc Information ユニット２のゲッター
        /// </summary>
        public DiscInformationUnit GetDiscInformationUnit1()
        {
            return m_discInformationUnit1;
        }

        #endregion

    }
}
