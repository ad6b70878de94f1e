// Stand-in for MuxBase.CMuxBase of the mux core's base library (not in this code, can't be had):
// the base class of the mux components, with their error and warning reporting through the
// callbacks they were given.
using MuxCommon;

namespace MuxBase
{
	public class CMuxBase : MuxWNotice
	{
		private ErrorDelegate m_pED;

		public CMuxBase( ErrorDelegate pED, WarningDelegate pWD ) : base( pWD )
		{
			m_pED = pED;
		}

		public ErrorDelegate ErrDelegate
		{
			get { return m_pED; }
		}

		// The run control that each component overrides. The base has no work of its own, so
		// there is nothing to start, stop or wait for, and each call answers true.
		public virtual bool Initialize()
		{
			return true;
		}

		public virtual bool Cancel()
		{
			return true;
		}

		public virtual bool Pause()
		{
			return true;
		}

		public virtual bool Resume()
		{
			return true;
		}

		public virtual bool Termination( int millisecondsTimeout )
		{
			return true;
		}

		// With no command of its own the base has nothing in progress and answers the end.
		public virtual ProgressRetCode GetProgress( ref StatusInfo ExecuteStatusInfo )
		{
			ExecuteStatusInfo.Status = MuxStatusCode.NoError;
			return ProgressRetCode.PROCESS_END;
		}

		/// <summary>
		/// Reports the error through the error callback, if there is one. percentage is the
		/// progress reached (-1: none), fileName the file concerned.
		/// </summary>
		public void SetErrorInfo( MuxStatusCode code, string[] errorInfo, float percentage, string fileName )
		{
			if ( m_pED != null )
			{
				m_pED( code, errorInfo, percentage, fileName );
			}
		}

		public void SetErrorInfo( MuxStatusCode code, string[] errorInfo )
		{
			SetErrorInfo( code, errorInfo, -1f, null );
		}

		public void SetErrorInfo( MuxStatusCode code, string message )
		{
			SetErrorInfo( code, new string[] { message }, -1f, null );
		}

		public void SetErrorInfo( MuxApplicationException ex )
		{
			SetErrorInfo( ex.StatusCode, ex.Message );
		}
	}
}
