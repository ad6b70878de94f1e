using System;
using System.Threading;

namespace MUI
{
	/// <summary>
	/// Worker thread for a range cut; its status moves from S_PROC to S_DONE on success, or to an
	/// error.
	/// </summary>
	internal class MUIRangeThread : MUICommon
	{
		#region Member variables
		private string m_srcVesPath;
		private string m_dstVesPath;
		private int m_unitOffset;
		private int m_unitCount;
		private bool m_outText;
		private MUIRangeCtrl m_muiRangeCtrl;
		private Thread m_thread;
		private MUICaller m_caller;
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public MUIRangeThread()
		{
			m_caller = new MUICaller();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Set the range control
		/// </summary>
		/// <param name="ctrl">class event</param>
		public void SetMUIRangeCtrl(MUIRangeCtrl ctrl)
		{
			m_muiRangeCtrl = ctrl;
		}
		#endregion

		#region Public method
		/// <summary>
		/// Start the process
		/// </summary>
		/// <param name="srcVesPath">Path of source VES file</param>
		/// <param name="dstVesPath">Path of destination VES file</param>
		/// <param name="unitOffset">Unit Offset</param>
		/// <param name="unitCount">Number of unit</param>
		/// <param name="outText">True:Text file output</param>
		/// <returns>True:Success</returns>
		public bool Start(string srcVesPath,
						  string dstVesPath,
						  int unitOffset,
						  int unitCount,
						  bool outText)
		{
			m_srcVesPath = srcVesPath;
			m_dstVesPath = dstVesPath;
			m_unitOffset = unitOffset;
			m_unitCount = unitCount;
			m_outText = outText;
			// Pass a mutex and status information to the MUICaller
			m_caller.SetMutex(m_mx);
			m_caller.SetStatus(m_st);

			try
			{
				m_thread = new Thread(new ThreadStart(ThreadMain));
				m_thread.Name = "MUI Generator SetRange Process Thread";
				m_mx.WaitOne();
				m_st.StatusNum = MUIStatusCode.S_PROC;
				m_mx.ReleaseMutex();
				m_thread.Start();

				return true;
			}
			catch (Exception e)
			{
				SetError(MUIStatusCode.E_EXCEPTION,
						 e.Message,
						 "");
			}
			return false;
		}

		/// <summary>
		/// Thread of main flow
		/// </summary>
		public void ThreadMain()
		{
			StartRange();
		}

		/// <summary>
		/// Thread stop
		/// </summary>
		public void Stop()
		{
			m_thread.Abort();
			m_thread.Join();
		}

		/// <summary>
		/// Pause the Process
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
		/// Perform the actual process of Get the information range
		/// </summary>
		/// <returns>True:Success</returns>
		public bool StartRange()
		{
			bool	ret;

			try
			{
				m_mx.WaitOne();
				// Setting S_PROC before the work starts is what makes IsExecute report true.
				m_st.StatusNum = MUIStatusCode.S_PROC;
				m_mx.ReleaseMutex();
				
				ret = m_caller.StartRange(m_srcVesPath,
										m_dstVesPath,
										m_unitOffset,
										m_unitCount,
										m_outText);

				// On a false result the caller is expected to have set the error status already;
				// S_DONE is written only on success.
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

			// After an abort no end notification is sent; Cancel sends the final callback itself.
			if (!m_caller.IsAborted())
			{
				// Notify the end of processing to the calling application
				m_muiRangeCtrl.MUICallBack();
			}

			return ret;
		}

		/// <summary>
		/// Obtain the status of executable thread
		/// </summary>
		/// <returns>True:Running</returns>
		public bool IsExecute()
		{
			// The worker counts as running only while the status is S_PROC, so any error or S_DONE
			// ends the wait loops.
			bool	retVal = false;

			m_mx.WaitOne();
			retVal = (m_st.StatusNum == MUIStatusCode.S_PROC);
			m_mx.ReleaseMutex();

			return retVal;
		}
		#endregion
	}
}
