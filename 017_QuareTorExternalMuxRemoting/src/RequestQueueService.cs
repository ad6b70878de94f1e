using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;
using System.Threading;

namespace QuareTor.External.MuxRemoting
{
	/// <summary>
	/// What the mux service and the disc-writing service (046) share: the requests Enqueue takes
	/// in, run one at a time in their order on one worker thread, and their state as both
	/// services report it (MuxRequestStatus and DWRequestStatus number the states alike);
	/// cancel, pause, resume, confirm and the log of each request. TStatus and TInfo are the
	/// service's request status and request info types.
	/// </summary>
	public abstract class RequestQueueService<TStatus, TInfo> : MarshalByRefObject
	{
		protected const int WaitingToProcess = ( int )MuxRequestStatus.WaitingToProcess;
		protected const int Processing = ( int )MuxRequestStatus.Processing;
		protected const int Paused = ( int )MuxRequestStatus.Paused;
		protected const int Processed = ( int )MuxRequestStatus.Processed;
		protected const int Canceled = ( int )MuxRequestStatus.Canceled;
		protected const int EndFlag = ( int )MuxRequestStatus.EndFlag;
		protected const int ConfirmedFlag = ( int )MuxRequestStatus.ConfirmedFlag;

		/// <summary>
		/// One request: the file it names and what the service reports of it.
		/// </summary>
		protected class Request
		{
			public Guid Guid = Guid.NewGuid();
			public string Path;
			public int Status = WaitingToProcess;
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

		/// <summary>Guards every request and the queue; the worker waits on it.</summary>
		protected readonly object m_lock = new object();
		private Dictionary<Guid, Request> m_requests = new Dictionary<Guid, Request>();
		private Queue<Request> m_waiting = new Queue<Request>();
		private Thread m_worker;
		private bool m_running;

		/// <summary>
		/// Runs one request on the worker; it reports its stages and result (Stage, Report) and
		/// asks IsCanceled between its steps.
		/// </summary>
		protected abstract void Run( Request request );

		/// <summary>The status code a request ends with when Run throws.</summary>
		protected abstract int ExceptionCode { get; }

		/// <summary>The request's info as the service reports it; called under m_lock.</summary>
		protected abstract TInfo Info( Request request );

		/// <summary>Null for a request the service does not know.</summary>
		public TInfo GetRequestInfo( Guid guid )
		{
			lock( m_lock )
			{
				Request request = Find( guid );
				return ( request == null ) ? default( TInfo ) : Info( request );
			}
		}

		public TInfo[] GetRequestInfos( Guid[] guids )
		{
			return Array.ConvertAll<Guid, TInfo>( guids, GetRequestInfo );
		}

		public string Version
		{
			get { return GetType().Assembly.GetName().Version.ToString(); }
		}

		/// <summary>The service lives as long as the server, not for a remoting lease.</summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		protected bool IsRunning
		{
			get { lock( m_lock ) { return m_running; } }
		}

		protected Guid Accept( Request request )
		{
			lock( m_lock )
			{
				m_requests[request.Guid] = request;
				m_waiting.Enqueue( request );
				request.Log.AppendLine( "Accepted: " + request.Path );
				if( m_worker == null )
				{
					m_worker = new Thread( new ThreadStart( Work ) );
					m_worker.Name = GetType().Name;
					m_worker.IsBackground = true;
					m_worker.Start();
				}
				Monitor.PulseAll( m_lock );
			}
			return request.Guid;
		}

		/// <summary>The request of guid, or null; call under m_lock.</summary>
		protected Request Find( Guid guid )
		{
			Request request;
			return m_requests.TryGetValue( guid, out request ) ? request : null;
		}

		/// <summary>None (0) for a request the service does not know.</summary>
		public TStatus GetRequestStatus( Guid guid )
		{
			lock( m_lock )
			{
				Request request = Find( guid );
				return ( TStatus )Enum.ToObject( typeof( TStatus ), ( request == null ) ? 0 : request.Status );
			}
		}

		public TStatus[] GetRequestStatus( Guid[] guids )
		{
			return Array.ConvertAll<Guid, TStatus>( guids, GetRequestStatus );
		}

		private void Work()
		{
			while( true )
			{
				Request request;
				lock( m_lock )
				{
					while( m_waiting.Count == 0 )
					{
						Monitor.Wait( m_lock );
					}
					request = m_waiting.Dequeue();
					if( request.Status != WaitingToProcess )
					{
						continue;
					}
					request.Status = Processing;
					request.StartTime = DateTime.UtcNow;
					m_running = true;
				}
				try
				{
					Run( request );
				}
				catch( Exception e )
				{
					Report( request, ExceptionCode, e.Message );
				}
				lock( m_lock )
				{
					request.Status = request.CancelRequested ? Canceled : Processed;
					request.EndTime = DateTime.UtcNow;
					request.TotalProgress = 1;
					request.StageName = ( request.CancelRequested ? "Canceled: " : "Processed: " ) + request.LastStatusString;
					request.Log.AppendLine( request.StageName );
					m_running = false;
				}
			}
		}

		/// <summary>Shows the stage the request is at (a new stage goes to its log).</summary>
		protected void Stage( Request request, string name, float progress )
		{
			lock( m_lock )
			{
				if( request.StageName != name )
				{
					request.Log.AppendLine( name );
				}
				request.StageName = name;
				request.StageProgress = progress;
			}
		}

		/// <summary>Records the request's last status: code and text.</summary>
		protected void Report( Request request, int code, string text )
		{
			lock( m_lock )
			{
				request.LastStatusCode = code;
				request.LastStatusString = text;
				request.Log.AppendLine( code + ": " + text );
			}
		}

		/// <summary>
		/// Waits while the request is paused; true when it is to be canceled.
		/// </summary>
		protected bool IsCanceled( Request request )
		{
			lock( m_lock )
			{
				while( request.Status == Paused && !request.CancelRequested )
				{
					Monitor.Wait( m_lock );
				}
				return request.CancelRequested;
			}
		}

		public int GetCountOfWaitingRequests()
		{
			lock( m_lock )
			{
				int count = 0;
				foreach( Request request in m_waiting )
				{
					if( request.Status == WaitingToProcess )
					{
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// A waiting request ends at once; a running one ends at its next step.
		/// </summary>
		public bool Cancel( Guid guid )
		{
			lock( m_lock )
			{
				Request request = Find( guid );
				if( request == null || ( request.Status & EndFlag ) != 0 )
				{
					return false;
				}
				request.CancelRequested = true;
				if( request.Status == WaitingToProcess )
				{
					request.Status = Canceled;
					request.EndTime = DateTime.UtcNow;
				}
				Monitor.PulseAll( m_lock );
				return true;
			}
		}

		public bool[] Cancel( Guid[] guids )
		{
			return Array.ConvertAll<Guid, bool>( guids, Cancel );
		}

		/// <summary>A running request stops before its next step until Resume.</summary>
		public bool Pause( Guid guid )
		{
			return Change( guid, Processing, Paused );
		}

		public bool[] Pause( Guid[] guids )
		{
			return Array.ConvertAll<Guid, bool>( guids, Pause );
		}

		public bool Resume( Guid guid )
		{
			return Change( guid, Paused, Processing );
		}

		public bool[] Resume( Guid[] guids )
		{
			return Array.ConvertAll<Guid, bool>( guids, Resume );
		}

		private bool Change( Guid guid, int from, int to )
		{
			lock( m_lock )
			{
				Request request = Find( guid );
				if( request == null || request.Status != from )
				{
					return false;
				}
				request.Status = to;
				Monitor.PulseAll( m_lock );
				return true;
			}
		}

		/// <summary>The client has taken the result of an ended request.</summary>
		public bool Confirm( Guid guid )
		{
			lock( m_lock )
			{
				Request request = Find( guid );
				if( request == null || ( request.Status & EndFlag ) == 0 )
				{
					return false;
				}
				request.Status |= ConfirmedFlag;
				return true;
			}
		}

		public bool[] Confirm( Guid[] guids )
		{
			return Array.ConvertAll<Guid, bool>( guids, Confirm );
		}

		public string GetLogMessage( Guid guid )
		{
			return GetLogMessage( guid, 0 );
		}

		public string GetLogMessage( Guid guid, int startPosition )
		{
			lock( m_lock )
			{
				Request request = Find( guid );
				if( request == null || startPosition >= request.Log.Length )
				{
					return "";
				}
				return request.Log.ToString( startPosition, request.Log.Length - startPosition );
			}
		}

		public string[] GetLogMessages( Guid[] guids )
		{
			return Array.ConvertAll<Guid, string>( guids, GetLogMessage );
		}
	}

	/// <summary>
	/// The publishing of a service on its TCP port, for the server programs, and the check that a
	/// server takes connections, for the controllers that start one.
	/// </summary>
	public static class RemotingServer
	{
		/// <summary>
		/// Publishes service as tcp://this machine:port/path on a TCP channel (client and server)
		/// and answers the channel, which the caller unregisters to free the port.
		/// </summary>
		public static IChannel Publish( MarshalByRefObject service, int port, string path, Type type )
		{
			Hashtable properties = new Hashtable();
			properties["name"] = path;
			properties["port"] = port;
			TcpChannel channel = new TcpChannel( properties, null, null );
			ChannelServices.RegisterChannel( channel, false );
			RemotingServices.Marshal( service, path, type );
			return channel;
		}

		/// <summary>
		/// A server program's start: publishes service and serves until the process is ended.
		/// </summary>
		public static void Serve( MarshalByRefObject service, int port, string path, Type type )
		{
			Publish( service, port, path, type );
			Console.WriteLine( "{0}: serving tcp://localhost:{1}/{2}", service.GetType().Name, port, path );
			Thread.Sleep( Timeout.Infinite );
		}

		/// <summary>
		/// Whether a server is taking connections on port of the named machine.
		/// </summary>
		public static bool Answers( string server, int port )
		{
			try
			{
				using( TcpClient client = new TcpClient( server, port ) )
				{
					return true;
				}
			}
			catch( SocketException )
			{
				return false;
			}
		}
	}
}
