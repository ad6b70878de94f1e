using System;

namespace QuareTor.Objects.BD
{
    /// <summary>
    /// Summary description for BDJKeyInterestTable.
    /// </summary>
    [Serializable]
    public class BDJKeyInterestTable
    {
        /// <summary>
        /// Held as a raw 32-bit value with no interpretation or range check here.
        /// </summary>
        uint m_keyInterestTable;
        public BDJKeyInterestTable()
        {

        }
        #region "Properties"
        /// <summary>
        /// Gets or sets the key interest table value.
        /// </summary>
        /// <value>Key Interest Table Value.</value>
        public uint KeyInterestTableValue
        {
            get { return this.m_keyInterestTable; }
            set { this.m_keyInterestTable = value; }
        }
        #endregion
    }
}
