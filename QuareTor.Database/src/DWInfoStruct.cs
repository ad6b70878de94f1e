/*
 * Carries the DW output settings of a DownloaderConfigInfo as five plain strings: an IG output
 * directory, a source device, two destination names and a destination device. Unlike the other
 * settings classes it has no presence flags, so null is the only sign that a value was not given.
 * Setters store what they receive without checking length or content.
 */
namespace QuareTor.Database
{
    public class DWInfoStruct
    {
        #region 宣言

        protected string m_igOutputDirectory;
        protected string m_sourceDevice;
        /// <summary>
        /// The two destination names sit side by side, but each is set and read on its own, and
        /// either can stay null while the other is filled.
        /// </summary>
        protected string m_destinationName0;
        protected string m_destinationName1;
        protected string m_destinationDevice;

        #endregion

        #region コンストラクタ

        public DWInfoStruct()
        {
            // The explicit nulls match the field defaults, so every getter returns null until its
            // setter runs.
            m_igOutputDirectory = null;
            m_sourceDevice = null;
            m_destinationName0 = null;
            m_destinationName1 = null;
            m_destinationDevice = null;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// IG出力ディレクトリのセッター
        /// </summary>
        /// <param name="igOutputDirectory">IG出力ディレクトリ</param>
        public void SetIGOutputDirectory(string igOutputDirectory)
        {
            // Stores the reference as given, including null or an empty string; no validation is
            // done.
            m_igOutputDirectory = igOutputDirectory;
        }

        /// <summary>
        /// IG出力ディレクトリのゲッター
        /// </summary>
        public string GetIGOutputDirectory()
        {
            return m_igOutputDirectory;
        }

        /// <summary>
        /// 出力元デバイスのセッター
        /// </summary>
        /// <param name="sourceDevice">出力元デバイス</param>
        public void SetSourceDevice(string sourceDevice)
        {
            m_sourceDevice = sourceDevice;
        }

        /// <summary>
        /// 出力元デバイスのゲッター
        /// </summary>
        public string GetSourceDevice()
        {
            return m_sourceDevice;
        }

        /// <summary>
        /// 出力先ディレクトリ名０のセッター
        /// </summary>
        /// <param name="destinationName0">出力先ディレクトリ名０</param>
        public void SetDestinationName0(string destinationName0)
        {
            m_destinationName0 = destinationName0;
        }

        /// <summary>
        /// 出力先ディレクトリ名０のゲッター
        /// </summary>
        public string GetDestinationName0()
        {
            return m_destinationName0;
        }

        /// <summary>
        /// 出力先ディレクトリ名１のセッター
        /// </summary>
        /// <param name="destinationName1">出力先ディレクトリ名１</param>
        public void SetDestinationName1(string destinationName1)
        {
            m_destinationName1 = destinationName1;
        }

        /// <summary>
        /// 出力先ディレクトリ名１のゲッター
        /// </summary>
        public string GetDestinationName1()
        {
            return m_destinationName1;
        }

        /// <summary>
        /// 出力先デバイスのセッター
        /// </summary>
        /// <param name="destinationDevice">出力先デバイス</param>
        public void SetDestinationDevice(string destinationDevice)
        {
            // Works like the other setters: the last call wins, and null clears the value.
            m_destinationDevice = destinationDevice;
        }

        /// <summary>
        /// 出力先デバイスのゲッター
        /// </summary>
        public string GetDestinationDevice()
        {
            return m_destinationDevice;
        }

        #endregion

    }
}
