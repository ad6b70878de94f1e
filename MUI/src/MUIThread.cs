using System;
using System.Threading;

namespace MUI
{
	/// <summary>
	///	MUI generation processing thread class
	/// </summary>
	internal class MUIThread : MUICommon
	{
		#region Member variables
		/// <summary>
		/// Worker thread that generates one VES item; it follows the same status sequence as the
		/// range worker.
		/// </summary>
		private MUICtrl m_muiCtrl;
		private Thread m_thread;
		private MUICaller m_caller;
		private MUIVESItem m_vesItem;
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public MUIThread()
		{
			m_caller = new MUICaller();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Set the MUI control information
		/// </summary>
		/// <param name="ctrl">Description information</param>
		public void SetMUICtrl(MUICtrl ctrl)
		{
			m_muiCtrl = ctrl;
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Start the MUI file generation process
		/// </summary>
		/// <param name="vesItem">Generation information</param>
		/// <returns>True:Success</returns>
		public bool Start(MUIVESItem vesItem)
		{
			m_vesItem = vesItem;
			// Status and mutex are shared with the owning control so progress shows without
			// copying.
			m_caller.SetMutex(m_mx);
			m_caller.SetStatus(m_st);

			try
			{
				m_thread = new Thread(new ThreadStart(ThreadMain));
				m_thread.Name = "MUI Generator Process Thread";
				m_mx.WaitOne();
				m_st.StatusNum = MUIStatusCode.S_PROC;
				m_mx.ReleaseMutex();
				m_thread.Start();

				return true;
			}
			catch (Exception e)
			{
				SetError(MUIStatusCode.E_EXCEPTION,
						 e.Message + " (MUIThread.Start)",
						 "");
			}
			return false;
		}

		/// <summary>
		/// Main process
		/// </summary>
		public void ThreadMain()
		{
			StartGeneration();
		}

		/// <summary>
		/// Stop the thread
		/// </summary>
		public void Stop()
		{
			m_thread.Abort();
			m_thread.Join();
		}

		/// <summary>
		/// Pause the process
		/// </summary>
		public void Pause()
		{
			m_caller.SetPause(true);
		}

		/// <summary>
		/// Resume of process has been paused
		/// </summary>
		public void Resume()
		{
			// The paused worker sees the cleared flag at its next check; no interrupt is sent.
			m_caller.SetPause(false);
		}

		/// <summary>
		/// Cancel the process
		/// </summary>
		public void Abort()
		{
			try
			{
				m_mx.WaitOne();
				m_caller.Abort();
			}
			catch (Exception) {}
			finally
			{
				m_mx.ReleaseMutex();
			}
		}

		/// <summary>
		/// Perform the actual process of generating and MUI file
		/// </summary>
		/// <returns>True:Success</returns>
		public bool StartGeneration()
		{
			bool	ret;

			try
			{
				m_mx.WaitOne();
				// IsExecute reports true only once S_PROC is written here.
				m_st.StatusNum = MUIStatusCode.S_PROC;
				m_mx.ReleaseMutex();
				
				ret = m_caller.StartGenerate(m_vesItem);

				if (ret)
				{
					m_mx.WaitOne();
					m_st.StatusNum = MUIStatusCode.S_DONE;
					m_mx.ReleaseMutex();
				}
			}
			catch (Exception e)
			{
				SetError(MUIStatusCode.E_EXCEPTION,
						 e.Message,
						 "");
				ret = false;
			}

			// After an abort the end callback is left to the canceller.
			if (!m_caller.IsAborted())
			{
				// Notify the end of processing to the calling application
				m_muiCtrl.MUICallBack();
			}

			return ret;
		}

		/// <summary>
		/// Obtain the status of executable thread
		/// </summary>
		/// <returns>True:Running</returns>
		public bool IsExecute()
		{
			bool	retVal = false;

			m_mx.WaitOne();
			retVal = (m_st.StatusNum == MUIStatusCode.S_PROC);
			m_mx.ReleaseMutex();

			return retVal;
		}
		#endregion
	}
}
