using System;

namespace QuareTor.External.SimulatorProgressBar
{
    /// <summary>
    /// Progress window of the simulator data engine. The work is counted in transactions:
    /// SetNumberOfTotalTransaction starts a step, and each UpdateProgressWappar call marks one
    /// transaction of it as done.
    /// </summary>
    public class SimulatorProgressBar : QuareTor.UI.ProgressBar.ProgressBar
    {
        private string m_message = string.Empty;
        private uint m_numberOfTotalTransaction = 0;
        private uint m_numberOfDoneTransaction = 0;

        public SimulatorProgressBar()
        {
        }

        /// <summary>
        /// The window itself, for the controls that take a plain progress bar.
        /// </summary>
        public QuareTor.UI.ProgressBar.ProgressBar ProgressBar
        {
            get { return this; }
        }

        /// <summary>
        /// Starts a step of the given number of transactions, shown with the given message.
        /// </summary>
        public void SetNumberOfTotalTransaction(string message, uint numberOfTotalTransaction)
        {
            m_message = message;
            m_numberOfTotalTransaction = numberOfTotalTransaction;
            m_numberOfDoneTransaction = 0;
            UpdateProgressAndStatus(m_message, 0);
        }

        /// <summary>
        /// One transaction of the current step is done.
        /// </summary>
        public void UpdateProgressWappar()
        {
            if (m_numberOfDoneTransaction < m_numberOfTotalTransaction)
            {
                m_numberOfDoneTransaction++;
            }
            int percentage = 100;
            if (m_numberOfTotalTransaction != 0)
            {
                percentage = (int)((ulong)m_numberOfDoneTransaction * 100 / m_numberOfTotalTransaction);
            }
            UpdateProgressAndStatus(m_message, percentage);
        }
    }
}
