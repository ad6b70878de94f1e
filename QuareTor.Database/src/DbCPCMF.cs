/*
 * Holds the values of a content provider change mode file as a plain value object. The two string
 * fields use null to mean unset. Each of the four numeric and boolean fields pairs with a flag
 * that only its setter raises, so callers check the matching IsXxxFlg before trusting a value that
 * may just be its default.
 */
namespace QuareTor.Database
{
    /// <summary>
    /// Class provides for Processing of Content Provider Channge Mode File[CPChangeModeFile]
    /// </summary>
    public class DbCPCMF
    {
        protected string m_cptblVer;
        protected string m_uniqueID;

        /// <summary>
        /// m_cpMode, m_bcaFlag and m_regionCode get no value in the constructor, so their getters
        /// return 0 until the matching setter runs.
        /// </summary>
        protected int    m_cpMode;
        protected byte   m_bcaFlag;
        protected bool   m_updateFlag;
        protected int    m_regionCode;
              
        protected bool m_cpModeFlg;
        protected bool m_bcaFlagFlg;
        protected bool m_updateFlagFlg;
        protected bool m_regionCodeFlg;

        /// <summary>
        /// Constructor
        /// </summary>
        public DbCPCMF()
        {
            m_cptblVer = null;
            m_uniqueID = null;
            m_updateFlag = false;
            
            m_cpModeFlg = false;
            m_bcaFlagFlg = false;
            m_updateFlagFlg = false;
            m_regionCodeFlg = false;
        }

        public string GetCptblVer() { return m_cptblVer; }
        public void SetCptblVer(string cptblVer) { m_cptblVer = cptblVer; }

        public string GetUniqueID() { return m_uniqueID; }
        public void SetUniqueID(string uniqueID) { m_uniqueID = uniqueID; }

        public int GetCpMode() { return m_cpMode; }
        public void SetCpMode(int cpMode)
        {
            m_cpMode = cpMode;
            m_cpModeFlg = true;
        }
        public bool IsCpModeFlg() { return m_cpModeFlg; }

        public byte GetBcaFlag() { return m_bcaFlag; }
        public void SetBcaFlag(byte bcaFlag)
        {
            m_bcaFlag = bcaFlag;
            m_bcaFlagFlg = true;
        }
        public bool IsBcaFlagFlg() { return m_bcaFlagFlg; }

        public bool GetUpdateFlag() { return m_updateFlag; }
        /// <summary>
        /// Setting a value again keeps its flag true; no member here ever resets a flag to false.
        /// </summary>
        public void SetUpdateFlag(bool updateFlag)
        {
            m_updateFlag = updateFlag;
            m_updateFlagFlg = true;
        }
        public bool IsUpdateFlagFlg() { return m_updateFlagFlg; }

        public int GetRegionCode() { return m_regionCode; }
        public void SetRegionCode(int regionCode)
        {
            m_regionCode = regionCode;
            m_regionCodeFlg = true;
        }
        public bool IsRegionCodeFlg() { return m_regionCodeFlg; }
    }
}
