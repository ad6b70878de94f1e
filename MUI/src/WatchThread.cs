/*
 * A background thread that polls the shared status every 500 ms and, while it is S_PROC, calls
 * MUICallBack on whichever of the two controllers has been set, ending when that call returns
 * nonzero or when Abort sets the abort flag. The controllers must be set before Start. The
 * inherited mutex m_mx guards m_abort, m_execute and the status in m_st, so IsExecute can report
 * from another thread whether the loop is still running. Pause and Resume hold the loop in a sleep
 * without ending it.
 */
using System;
using System.Threading;

namespace MUI
{
    // auto monitoring status of encoding internally
    class WatchThread : MUICommon
    {
        /// <summary>
        /// Either controller, or both, may stay null; the loop only calls the ones that are set.
        /// </summary>
        private MUI.MUICtrl m_muiCtrl;
        private MUI.MUIRangeCtrl m_muiRangeCtrl;
        private Thread m_thread;
        private bool m_abort;
        private bool m_execute;
        private bool m_pause;

        public WatchThread()
        {
            m_muiCtrl = null;
            m_muiRangeCtrl = null;
            m_abort = false;
            m_pause = false;
        }

        public void SetMUICtrl(MUICtrl ctrl)
        {
            m_muiCtrl = ctrl;
        }

        public void SetMUIRangeCtrl(MUIRangeCtrl ctrl)
        {
            m_muiRangeCtrl = ctrl;
        }

        // creates and starts the watch thread
        // return: success:true, failure:false
        public bool Start()
        {
            // Cleared here so that a flag left by an earlier Abort does not end the new thread at
            // its first check.
            m_abort = false;
            
            try{
                m_thread = new Thread(new ThreadStart(ThreadMain));
                m_thread.Name = "MUI Generator Watch Thread";
                m_thread.Start();
                return true;
            }
            catch (Exception ex) 
            {
                // On failure the exception text is recorded through SetError as E_EXCEPTION, and
                // false is returned.
                SetError(MUIStatusCode.E_EXCEPTION, ex.Message + " (WatchThread.Start)", "");
            }
            return false;
        }

        // Watch Thread main proc
        public void ThreadMain()
        {
            // m_execute is set under the mutex, so IsExecute returns true once the thread has
            // begun.
            m_mx.WaitOne();
            MUIStatusCode nSts = m_st.StatusNum;
            m_execute = true;
            m_mx.ReleaseMutex();

            Thread.Sleep(500);

            try{
                while(true)
                {
                    // Status and the abort flag are copied while the mutex is held, and the lock
                    // is released before any MUICallBack runs.
                    m_mx.WaitOne();
                    nSts = m_st.StatusNum;
                    bool abort = m_abort;
                    m_mx.ReleaseMutex();

                    // && binds tighter than ||, so abort alone breaks the loop, and the callbacks
                    // are only polled while the status is S_PROC; when m_muiCtrl returns nonzero,
                    // m_muiRangeCtrl is not called in that pass.
                    if(abort 
                        || nSts == MUIStatusCode.S_PROC && 
                        ((m_muiCtrl != null && m_muiCtrl.MUICallBack() != 0) || 
                        (m_muiRangeCtrl != null && m_muiRangeCtrl.MUICallBack() != 0)))
                        break;

                    // waits 500ms
                    Thread.Sleep(500);

                    try
                    {
                        // m_pause is read without the mutex; Resume clears it and the loop
                        // below sees that within 500ms. No interrupt is sent.
                        while(m_pause)
                        {
                            Thread.Sleep(500);
                        }
                    }
                    catch (ThreadInterruptedException) { }
                }
            }
            catch (Exception) { }
            finally {
                // The finally block clears m_execute even when the loop ends through an exception,
                // including the one raised by Stop.
                m_mx.WaitOne();
                m_execute = false;
                m_mx.ReleaseMutex();
            }
        }

        // informs that Watch Thread has to terminate - for internal use
        public void Abort()
        {
            try{
                m_mx.WaitOne();
                // This only sets the flag, so the thread leaves at its next check, up to about 500
                // ms later; while paused, the inner loop does not look at the flag, so the thread
                // stays until Resume.
                m_abort = true;
            }
            catch (Exception e) {
                e = e;
            }
            finally{
                m_mx.ReleaseMutex();
            }
        }

        // terminates Watch Thread - for external use
        public void Stop()
        {
            // Needs a prior Start, since m_thread is only assigned there; Join blocks until
            // ThreadMain has run its finally block.
            m_thread.Abort();
            m_thread.Join();
        }

        // pauses Watch Thread
        public void Pause()
        {
            m_pause = true;
        }

        // resumes Watch Thread
        public void Resume()
        {
            m_pause = false;
        }

        public bool IsExecute()
        {
            bool execute = false;
            m_mx.WaitOne();
            execute = m_execute;
            m_mx.ReleaseMutex();
            return execute;
        }
    }
}
