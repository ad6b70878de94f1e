using System;
using System.Collections;
using System.Text;
using System.Threading;

namespace QuareTor.External.MuxRemoting
{
	/// <summary>
	/// What the mux service and the disc-writing service (046) share: the requests Enqueue takes
	/// in, run one at a time in their order on one worker thread, and their state as both
	/// services report it (MuxRequestStatus and DWRequestStatus number the states alike);
	/// cancel, pause, resume, confirm and the log of each request.
	/// </summary>
	public abstract class RequestQueueService : MarshalByRefObject
	{
		//--------
		#region Request
		//--------
		/// <summary>
		/// One request: the file it names and what the service reports of it.
		/// </summary>
		protected class Request
		{
			public Guid Guid = Guid.NewGuid();
			public string Path;
			public MuxRequestStatus Status = MuxRequestStatus.WaitingToProcess;
			public DateTime AcceptTime = DateTime.UtcNow;
			public DateTime StartTime = DateTime.MinValue;
			public DateTime EndTime = DateTime.MinValue;
			public int LastStatusCode;
			public string LastStatusString = "";
			public string StageName = "Waiting";
			public float StageProgress;
			public float TotalProgress;
			public bool CancelRequested;
			public StringBuilder Log = new StringBuilder();
		}
		//--------
		#endregion
		//--------
		#region fields
		//--------
		/// <summary>
		/// The requests by their Guid. Its lock guards every request and the queue; the worker
		/// waits on it.
		/// </summary>
		protected Hashtable m_requests = new Hashtable();
		/// <summary>
		/// The request the worker runs, null between requests.
		/// </summary>
		protected Request m_current = null;
		private Queue m_waiting = new Queue();
		private Thread m_worker;
		private int m_exceptionCode;
		//--------
		#endregion
		//--------
		#region constructors
		//--------
		/// <summary>
		/// Starts the worker. exceptionCode is the status a request ends with when its run throws.
		/// </summary>
		protected RequestQueueService( int exceptionCode )
		{
			m_exceptionCode = exceptionCode;
			m_worker = new Thread( new ThreadStart( WorkerThreadProc ) );
			m_worker.Name = GetType().Name;
			m_worker.IsBackground = true;
			m_worker.Start();
		}
		//--------
		#endregion
		//--------
		#region service method
		//--------
		public string Version
		{
			get { return GetType().Assembly.GetName().Version.ToString(); }
		}
		//--------
		/// <summary>
		/// The service lives as long as the server, not for a remoting lease.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
		//--------
		#endregion
		//--------
		#region request method
		//--------
		public int GetCountOfWaitingRequests()
		{
			lock( m_requests )
			{
				int count = 0;
				foreach( Request request in m_waiting )
				{
					if( request.Status == MuxRequestStatus.WaitingToProcess )
					{
						count++;
					}
				}
				return count;
			}
		}
		//--------
		/// <summary>
		/// A waiting request ends at once; a running one ends at its next step.
		/// </summary>
		public bool Cancel( Guid guid )
		{
			lock( m_requests )
			{
				Request request = ( Request )m_requests[guid];
				if( request == null || ( request.Status & MuxRequestStatus.EndFlag ) != 0 )
				{
					return false;
				}
				request.CancelRequested = true;
				if( request.Status == MuxRequestStatus.WaitingToProcess )
				{
					request.Status = MuxRequestStatus.Canceled;
					request.EndTime = DateTime.UtcNow;
				}
				Monitor.PulseAll( m_requests );
				return true;
			}
		}
		//--------
		public bool[] Cancel( Guid[] guids )
		{
			bool[] results = new bool[guids.Length];
			for( int i = 0; i < guids.Length; i++ )
			{
				results[i] = Cancel( guids[i] );
			}
			return results;
		}
		//--------
		/// <summary>
		/// A running request stops before its next step until Resume.
		/// </summary>
		public bool Pause( Guid guid )
		{
			return Change( guid, MuxRequestStatus.Processing, MuxRequestStatus.Paused );
		}
		//--------
		public bool[] Pause( Guid[] guids )
		{
			bool[] results = new bool[guids.Length];
			for( int i = 0; i < guids.Length; i++ )
			{
				results[i] = Pause( guids[i] );
			}
			return results;
		}
		//--------
		public bool Resume( Guid guid )
		{
			return Change( guid, MuxRequestStatus.Paused, MuxRequestStatus.Processing );
		}
		//--------
		public bool[] Resume( Guid[] guids )
		{
			bool[] results = new bool[guids.Length];
			for( int i = 0; i < guids.Length; i++ )
			{
				results[i] = Resume( guids[i] );
			}
			return results;
		}
		//--------
		public string GetLogMessage( Guid guid )
		{
			return GetLogMessage( guid, 0 );
		}
		//--------
		public string GetLogMessage( Guid guid, int startPosition )
		{
			lock( m_requests )
			{
				Request request = ( Request )m_requests[guid];
				if( request == null || startPosition >= request.Log.Length )
				{
					return "";
				}
				return request.Log.ToString( startPosition, request.Log.Length - startPosition );
			}
		}
		//--------
		public string[] GetLogMessages( Guid[] guids )
		{
			string[] results = new string[guids.Length];
			for( int i = 0; i < guids.Length; i++ )
			{
				results[i] = GetLogMessage( guids[i] );
			}
			return results;
		}
		//--------
		/// <summary>
		/// The client has taken the result of an ended request.
		/// </summary>
		public bool Confirm( Guid guid )
		{
			lock( m_requests )
			{
				Request request = ( Request )m_requests[guid];
				if( request == null || ( request.Status & MuxRequestStatus.EndFlag ) == 0 )
				{
					return false;
				}
				request.Status |= MuxRequestStatus.ConfirmedFlag;
				return true;
			}
		}
		//--------
		public bool[] Confirm( Guid[] guids )
		{
			bool[] results = new bool[guids.Length];
			for( int i = 0; i < guids.Length; i++ )
			{
				results[i] = Confirm( guids[i] );
			}
			return results;
		}
		//--------
		#endregion
		//--------
		#region worker
		//--------
		/// <summary>
		/// Runs one request on the worker; it reports its stages and result (Stage, Report) and
		/// asks IsCanceled between its steps.
		/// </summary>
		protected abstract void Run( Request request );
		//--------
		/// <summary>
		/// The request's state; None for a request the service does not know.
		/// </summary>
		protected MuxRequestStatus StatusOf( Guid guid )
		{
			lock( m_requests )
			{
				Request request = ( Request )m_requests[guid];
				return ( request == null ) ? MuxRequestStatus.None : request.Status;
			}
		}
		//--------
		/// <summary>
		/// Queues the request for the worker and answers its Guid.
		/// </summary>
		protected Guid Accept( Request request )
		{
			lock( m_requests )
			{
				m_requests[request.Guid] = request;
				m_waiting.Enqueue( request );
				request.Log.Append( "Accepted: " + request.Path + "\r\n" );
				Monitor.PulseAll( m_requests );
			}
			return request.Guid;
		}
		//--------
		/// <summary>
		/// Shows the stage the request is at (a new stage goes to its log).
		/// </summary>
		protected void Stage( Request request, string name, float progress )
		{
			lock( m_requests )
			{
				if( request.StageName != name )
				{
					request.Log.Append( name + "\r\n" );
				}
				request.StageName = name;
				request.StageProgress = progress;
			}
		}
		//--------
		/// <summary>
		/// Records the request's last status: code and text.
		/// </summary>
		protected void Report( Request request, int code, string text )
		{
			lock( m_requests )
			{
				request.LastStatusCode = code;
				request.LastStatusString = text;
				request.Log.Append( code + ": " + text + "\r\n" );
			}
		}
		//--------
		/// <summary>
		/// Waits while the request is paused; true when it is to be canceled.
		/// </summary>
		protected bool IsCanceled( Request request )
		{
			lock( m_requests )
			{
				while( request.Status == MuxRequestStatus.Paused && !request.CancelRequested )
				{
					Monitor.Wait( m_requests );
				}
				return request.CancelRequested;
			}
		}
		//--------
		private bool Change( Guid guid, MuxRequestStatus from, MuxRequestStatus to )
		{
			lock( m_requests )
			{
				Request request = ( Request )m_requests[guid];
				if( request == null || request.Status != from )
				{
					return false;
				}
				request.Status = to;
				Monitor.PulseAll( m_requests );
				return true;
			}
		}
		//--------
		/// <summary>
		/// Takes the waiting requests in their order, one at a time, and runs each.
		/// </summary>
		private void WorkerThreadProc()
		{
			while( true )
			{
				Request request;
				lock( m_requests )
				{
					while( m_waiting.Count == 0 )
					{
						Monitor.Wait( m_requests );
					}
					request = ( Request )m_waiting.Dequeue();
					// a request canceled while it waited is not run
					if( request.Status != MuxRequestStatus.WaitingToProcess )
					{
						continue;
					}
					request.Status = MuxRequestStatus.Processing;
					request.StartTime = DateTime.UtcNow;
					m_current = request;
				}
				try
				{
					Run( request );
				}
				catch( Exception e )
				{
					Report( request, m_exceptionCode, e.Message );
				}
				lock( m_requests )
				{
					request.Status = request.CancelRequested ? MuxRequestStatus.Canceled : MuxRequestStatus.Processed;
					request.EndTime = DateTime.UtcNow;
					request.TotalProgress = 1;
					request.StageName = ( request.CancelRequested ? "Canceled: " : "Processed: " ) + request.LastStatusString;
					request.Log.Append( request.StageName + "\r\n" );
					m_current = null;
				}
			}
		}
		//--------
		#endregion
		//--------
	}
}
