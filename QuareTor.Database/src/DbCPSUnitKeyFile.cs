/*
 * Holds two settings of a content provider server unit key file. Each is stored with a flag that
 * only its setter raises, so an unset value can be told from an assigned 0 or false.
 */
namespace QuareTor.Database
{
    /// <summary>
    /// Class provides for Processing of Content Provider Server Unit Key File[CPSUnitKeyFile]
    /// </summary>
    public class DbCPSUnitKeyFile
    {
        /// <summary>
        /// Never initialized, so GetUnitkeyBlockStartAddress returns 0 before any set; as a uint it
        /// cannot hold a negative address.
        /// </summary>
        protected uint m_unitkeyBlockStartAddress;
        protected bool m_useSKBFlag;

        protected bool m_unitkeyBlockStartAddressFlg;
        protected bool m_useSKBFlagFlg;

        /// <summary>
        /// Constructor
        /// </summary>
        public DbCPSUnitKeyFile()
        {
            m_useSKBFlag = false;

            m_unitkeyBlockStartAddressFlg = false;
            m_useSKBFlagFlg = false;
        }

        public uint GetUnitkeyBlockStartAddress() { return m_unitkeyBlockStartAddress; }
        public void SetUnitkeyBlockStartAddress(uint unitkeyBlockStartAddress) 
        { 
            m_unitkeyBlockStartAddress = unitkeyBlockStartAddress;
            m_unitkeyBlockStartAddressFlg = true;
        }
        public bool IsUnitkeyBlockStartAddressFlg() { return m_unitkeyBlockStartAddressFlg; }

        public bool GetUseSKBFlag() { return m_useSKBFlag; }
        public void SetUseSKBFlag(bool useSKBFlag)
        {
            m_useSKBFlag = useSKBFlag;
            m_useSKBFlagFlg = true;
        }
        public bool IsUseSKBFlagFlg() { return m_useSKBFlagFlg; }
    }
}
