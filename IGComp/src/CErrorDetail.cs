namespace IGComp
{
    /// <summary>
    /// Error detail of the IG component: holds the last error code set and a description of it,
    /// the name of the code.
    /// </summary>
    public class CErrorDetail
    {
        private IGComp_ErrorCode m_eErrorCode;
        private string m_pDetail;

        public CErrorDetail()
        {
            m_eErrorCode = IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
            m_pDetail = null;
        }

        public void SetError(IGComp_ErrorCode code)
        {
            m_eErrorCode = code;
            m_pDetail = code.ToString();
        }

        public string GetLastErrorDescription()
        {
            return m_pDetail;
        }
    }
}
