using System;
using System.Threading;

namespace MUI
{
	/// <summary>
	/// Control main class of MUI Range
	/// </summary>
	public class MUIRangeCtrl
	{
		/// <summary>
		/// Starts a worker thread for the range cut and a watch thread for progress; both share
		/// m_st under m_mx.
		/// </summary>
		private string m_srcVesPath;
		private string m_dstVesPath;
		private int m_unitOffset;
		private int m_unitCount;
		private bool m_outText;
		private StatusInfo m_st;
		private CallBackFunc m_callBack;
		private MUIRangeThread m_mui;
		private WatchThread m_watch;
		private Mutex m_mx;
		private bool m_pause;

		/// <summary>
		/// Constructor
		/// </summary>
		public MUIRangeCtrl()
		{
			Init();
		}

		#region Properties
		/// <summary>
		/// Get or set the path of source VES file
		/// </summary>
		public string SourcePath
		{
			get { return m_srcVesPath; }
			set { m_srcVesPath = value; }
		}

		/// <summary>
		/// Get or set the path of output file
		/// </summary>
		public string DestPath
		{
			get { return m_dstVesPath; }
			set { m_dstVesPath = value; }
		}

		/// <summary>
		/// Get or set output flag of text file
		/// </summary>
		public bool OutText
		{
			get { return m_outText; }
			set { m_outText = value; }
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Set the information range
		/// </summary>
		/// <param name="unitOffset">Unit Offset</param>
		/// <param name="unitCount">Number of unit</param>
		public void SetRange(int unitOffset, int unitCount)
		{
			m_unitOffset = unitOffset;
			m_unitCount = unitCount;
		}

		/// <summary>
		/// Specified range began cut off a designated by the range change the information was set VES file, output to another file
		/// </summary>
		/// <param name="CallBack">method delegate</param>
		/// <returns>
		/// S_SUCCESS:Success
		/// S_PROC:While running
		/// other:Failure
		/// </returns>
		public MUIStatusCode Start(CallBackFunc CallBack)
		{
			// Only one run at a time; a second Start while the worker reports S_PROC returns
			// S_PROC and changes nothing.
			if (m_mui != null && m_mui.IsExecute())
			{
				return MUIStatusCode.S_PROC;
			}

			// Initialization of status
			m_st.Clear();
			// The status is cleared before the threads start so a new run never reports the
			// previous run's result.
			m_callBack = CallBack;
			try
			{
				// Create classes
				m_mui = new MUIRangeThread();

				// Both threads get the same status object and mutex, so the watch thread sees the
				// worker's progress.
				m_mui.SetMUIRangeCtrl(this);
				m_mui.SetStatus(m_st);
				m_mui.SetMutex(m_mx);
				// The watcher runs before the worker: a worker that ends at once stops it in
				// MUICallBack.
				m_watch = new WatchThread();

				m_watch.SetMUIRangeCtrl(this);
				m_watch.SetStatus(m_st);
				m_watch.SetMutex(m_mx);
				if (!m_watch.Start())
				{
					return m_st.StatusNum;
				}

				if (!m_mui.Start(m_srcVesPath, m_dstVesPath, m_unitOffset, m_unitCount, m_outText))
				{
					// On failure the worker has already written its error into m_st, so its code
					// is returned.
					m_watch.Abort();
					return m_st.StatusNum;
				}

				return MUIStatusCode.S_SUCCESS;
			}
			catch (Exception e)
			{
				SetError(MUIStatusCode.E_EXCEPTION,
						 	e.Message);
			}

			return MUIStatusCode.E_EXCEPTION;
		}

		/// <summary>
		/// Media callback
		/// </summary>
		/// <remarks>API Internal Use Only</remarks>
		internal int MUICallBack()
		{
			// Non-existent thread
			if (m_mui == null)
			{
				return 1;
			}

			// Execution state is read before the client callback runs so that the decision to stop
			// the watch thread matches the status the client was shown.
			bool	fExec = m_mui.IsExecute();
			int		ret = 0;

			// Call the client callback
			if (m_callBack != null)
			{
				MUIStatusMsg	tmpMsg = CreateStatusMsg();

				m_callBack(tmpMsg);
			}

			// Once the worker has left S_PROC the watch thread is stopped and 1 is returned to
			// mark the end.
			if (!fExec)
			{
				// Stop the watch thread
				m_watch.Abort();

				ret = 1;
			}

			return ret;
		}

		/// <summary>
		/// Cancel the processing
		/// </summary>
		/// <returns>
		/// S_SUCCESS:Success
		/// S_PROC:While running
		/// other:Failure
		/// </returns>
		public MUIStatusCode Cancel()
		{
			if (m_mui == null)
			{
				return MUIStatusCode.S_SUCCESS;
			}

			if (!m_mui.IsExecute())
			{
				return MUIStatusCode.S_SUCCESS;
			}

			// Release the paused thread
			if (m_pause)
			{
				Resume();
			}

			// Wait for the thread handle parity is already generated
			Thread.Sleep(500);

			try
			{
				// Stop generating thread
				m_mui.Abort();

				// Stop the watch thread
				m_watch.Abort();

				// Wait for the end of the thread of work
				while (true)
				{
					// Polls every 200 ms until the worker leaves S_PROC; this loop has no timeout.
					if (!m_mui.IsExecute())
					{
						break;
					}

					Thread.Sleep(200);
				}

				// The client gets one final status after cancellation.
				if (m_callBack != null)
				{
					m_callBack(CreateStatusMsg());
				}
				return MUIStatusCode.S_SUCCESS;
			}
			catch (Exception e)
			{
				SetError(MUIStatusCode.E_EXCEPTION,
					e.Message);
			}

			return MUIStatusCode.E_EXCEPTION;
		}

		/// <summary>
		/// Pause the process
		/// </summary>
		/// <returns>
		/// S_SUCCESS:Success
		/// Other:Failure
		/// </returns>	
		public MUIStatusCode Pause()
		{
			// Pausing twice is a no-op that still reports success.
			if (m_pause)
			{
				return MUIStatusCode.S_SUCCESS;
			}

			try
			{
				if (m_mui != null)
				{
					if (m_mui.IsExecute())
					{
						// The flag is set only when the worker is running, so pausing an idle
						// control leaves Resume with nothing to undo.
						m_pause = true;
						m_mui.Pause();
					}
				}
				if (m_watch != null)
				{
					if (m_watch.IsExecute())
					{
						m_watch.Pause();
					}
				}

				return MUIStatusCode.S_SUCCESS;
			}
			catch (Exception e)
			{
				SetError(MUIStatusCode.E_EXCEPTION,
					e.Message);
			}

			return MUIStatusCode.E_EXCEPTION;
		}

		/// <summary>
		/// Resume of process has been paused
		/// </summary>
		/// <returns>
		/// S_SUCCESS:Success
		/// Other:Failure
		/// </returns>	
		public MUIStatusCode Resume()
		{
			// Resume does nothing unless Pause actually paused the worker.
			if (!m_pause)
			{
				return MUIStatusCode.S_SUCCESS;
			}

			try
			{
				if (m_mui != null)
				{
					m_pause = false;

					m_mui.Resume();
				}
				if (m_watch != null)
				{
					m_watch.Resume();
				}

				return MUIStatusCode.S_SUCCESS;
			}
			catch (Exception e)
			{
				SetError(MUIStatusCode.E_EXCEPTION,
					e.Message);
			}

			return MUIStatusCode.E_EXCEPTION;
		}

		/// <summary>
		/// Status of Multiplex processing for the running, obtain the information of there or not
		/// </summary>
		/// <param name="sMsg">Status message</param>
		/// <returns>True:Success</returns>
		public bool GetStatus(ref MUIStatusMsg sMsg)
		{
			try
			{
				// Fields are copied under the mutex so the message never mixes values from two
				// status updates.
				m_mx.WaitOne();
				sMsg.MsgType = m_st.MsgType;
				sMsg.Perc = m_st.Perc;
				sMsg.pFileName = m_st.pFileName;
				sMsg.pMsgStr = m_st.pMsgStr;
				sMsg.StatusNum = m_st.StatusNum;
			}
			finally
			{
				m_mx.ReleaseMutex();
			}
		
			return true;
		}
		#endregion

		#region Helper methods

		/// <summary>
		/// Initialization
		/// </summary>
		private void Init()
		{
			m_srcVesPath = "";
			m_dstVesPath = "";
			m_unitOffset = -1;
			m_unitCount = -1;
			m_outText = false;

			// One mutex guards m_st for this control and both of its threads.
			m_mx = new Mutex();
			m_st = new StatusInfo();

			m_pause = false;
		}

		/// <summary>
		/// Create status message
		/// </summary>
		/// <returns>Status message</returns>
		private MUIStatusMsg CreateStatusMsg()
		{
			MUIStatusMsg	msg = new MUIStatusMsg();

			try
			{
				m_mx.WaitOne();
				msg.MsgType = m_st.MsgType;
				msg.StatusNum = m_st.StatusNum;
				msg.pMsgStr = m_st.pMsgStr;
				msg.pFileName = m_st.pFileName;
				msg.Perc = m_st.Perc;
			}
			catch (Exception)
			{

			}
			finally
			{
				m_mx.ReleaseMutex();
			}
			
			return msg;
		}

		/// <summary>
		/// Set the error
		/// </summary>
		/// <param name="code">Status code</param>
		/// <param name="msg">Error message</param>
		private void SetError(MUIStatusCode code, string msg)
		{
			try
			{
				m_mx.WaitOne();
				m_st.MsgType = MUIMessageType.ERROR;
				m_st.StatusNum = code;
				m_st.pMsgStr = msg;
				m_st.Perc = 0;
			}
			catch (Exception)
			{

			}
			finally
			{
				m_mx.ReleaseMutex();
			}
		}
		#endregion
	}
}
