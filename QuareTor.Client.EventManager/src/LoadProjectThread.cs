/*
 * Loads a project file on a separate thread while reporting progress to a progress bar. The
 * constructor starts the thread at once, LoadProject passes UpdateProgressBar to the project
 * manager as its progress callback, and the outcome is kept for the Result property.
 */
#region Usings
using System.Threading;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Common.CopyCutPaste;
using QuareTor.UI.Common;
using QuareTor.UI.Log;
using QuareTor.UI.ProgressBar;
using QuareTor.External.SimulatorProgressBar;
using QuareTor.Library.BD;
using QuareTor.Resource;
using QuareTor.Client.ProjectManager;
using QuareTor.Database;
#endregion

namespace QuareTor.Client.EventManager
{
    /// <summary>
    /// Summary description for LoadProjectThread.
    /// </summary>
    public class LoadProjectThread
    {
        private Thread m_thread;
        private ProjectMng m_prgMng;
        private AuthAppResult m_result;

        private string m_filePath;
        private ProgressBar m_progBar;

        /// <summary>
        /// The thread starts before the constructor returns, so Result stays null until LoadProject
        /// has finished.
        /// </summary>
        public LoadProjectThread(string filePath, ProjectMng prjMng, ProgressBar progBar)
        {
            m_filePath = filePath;
            m_prgMng = prjMng;
            m_progBar = progBar;

            m_thread = new Thread(new ThreadStart(LoadProject));                      
            m_thread.Start();           
        }

        public AuthAppResult Result
        {
            get
            {
                return m_result;
            }
        }

        /// <summary>
        /// The finally block closes the progress bar even when loading fails or throws.
        /// </summary>
        public void LoadProject()
        {
            ProjectReader.ProcessingHandler processHandler = new ProjectReader.ProcessingHandler(UpdateProgressBar);

            try
            {
                m_result = m_prgMng.LoadProject(m_filePath, processHandler);

                if (m_result.IsResultSuccess)
                {
                    // Only a successful load reaches 100 percent.
                    UpdateProgressBar(100);
                }
            }
            finally
            {
                m_progBar.Close();
            }
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool UpdateProgressBar(int percentage)
        {
            m_progBar.UpdateProgressAndStatus("Now Loading...", percentage);

            return true;
        }

        /// <summary>
        /// Aborts the loading thread if one exists and drops the reference, so a second call does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if (null != m_thread)
            {
                m_thread.Abort();
                m_thread = null;
            }
        }
    }
}
