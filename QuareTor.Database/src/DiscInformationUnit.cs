namespace QuareTor.Database
{
    /// <summary>
    /// One disc information unit: a list header and its data. Both start null, and null means that
    /// part is absent.
    /// </summary>
    public class DiscInformationUnit
    {
        #region 宣言

        protected ListHeader m_listHeader;
        protected DiscInformationData m_discInformationData;
        #endregion

        #region コンストラクタ

        public DiscInformationUnit()
        {
            m_listHeader = null;
            m_discInformationData = null;
        }
        #endregion

        #region メソッド

        /// <summary>
        /// list_header のセッター
        /// </summary>
        /// <param name="listHeader">list_header</param>
        public void SetListHeader(ListHeader listHeader)
        {
            // Stores the reference as given; null is accepted.
            this.m_listHeader = listHeader;
        }

        /// <summary>
        /// list_header のゲッター
        /// </summary>
        public ListHeader GetListHeader()
        {
            return this.m_listHeader;
        }

        /// <summary>
        /// Disc Information Data のセッター
        /// </summary>
        /// <param name="discInformationData">Disc Information Data</param>
        public void SetDiscInformationData(DiscInformationData discInformationData)
        {
            this.m_discInformationData = discInformationData;
        }

        /// <summary>
        /// Disc Information Data のゲッター
        /// </summary>
        public DiscInformationData GetDiscInformationData()
        {
            return this.m_discInformationData;
        }
        #endregion

    }
}
