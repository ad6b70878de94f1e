namespace IGComp
{
    /// <summary>
    /// Progress notice of the IG component's worker; Cancel asks the work to stop through it.
    /// </summary>
    public class CProgress
    {
        private bool m_bAborted;

        public CProgress()
        {
            m_bAborted = false;
        }

        public virtual void Abort()
        {
            m_bAborted = true;
        }
    }
}
