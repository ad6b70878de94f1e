// Stand-in for Ctrl.CCtrl_Main, the engine of the mux core (not in this code, can't be had). It is
// not rebuilt: it muxes nothing. It takes the calls its callers make (start, cancel, pause, resume,
// status of a mux run) and reports, through the same status calls, what it did and did not do:
// every call leaves a status message saying so, and the calls that would act on a run answer
// Process_Stop_MPToolProcessingError, because no run ever starts.
using MuxCommon;

namespace Ctrl
{
	public class CCtrl_Main
	{
		private StatusMsg m_status;

		public CCtrl_Main()
		{
			m_status.MsgType = MessageType.STATUS;
			m_status.StatusNum = MuxStatusCode.NoError;
			m_status.Perc = -1;
			m_status.pMsgStr = "Mux core stand-in: no mux run requested.";
			m_status.pMsgStr2 = "";
			m_status.pFileName = "";
		}

		/// <summary>
		/// Would start a mux run of the project file fileName, reporting the events iEvents through
		/// pCallBack. The stand-in starts nothing and calls no callback.
		/// </summary>
		public MuxStatusCode Start( string fileName, CallBackFunc pCallBack, MuxEvent iEvents )
		{
			return Report( "Start", "the mux core is not present, so no mux run was started; nothing was muxed", fileName );
		}

		public MuxStatusCode Cancel()
		{
			return Report( "Cancel", "no mux run is going, so nothing was canceled", m_status.pFileName );
		}

		public MuxStatusCode Pause()
		{
			return Report( "Pause", "no mux run is going, so nothing was paused", m_status.pFileName );
		}

		public MuxStatusCode Resume()
		{
			return Report( "Resume", "no mux run is going, so nothing was resumed", m_status.pFileName );
		}

		/// <summary>
		/// Gives the last status message: what the last call did and did not do.
		/// </summary>
		public void GetStatus( ref StatusMsg pStatusMsg )
		{
			pStatusMsg = m_status;
		}

		public string GetStatusString( MuxStatusCode statusNum )
		{
			return statusNum.ToString();
		}

		private MuxStatusCode Report( string call, string what, string fileName )
		{
			m_status.MsgType = MessageType.ERROR;
			m_status.StatusNum = MuxStatusCode.Process_Stop_MPToolProcessingError;
			m_status.Perc = -1;
			m_status.pMsgStr = "Mux core stand-in: " + call + ": " + what + ".";
			m_status.pMsgStr2 = "";
			m_status.pFileName = fileName;
			return m_status.StatusNum;
		}
	}
}
