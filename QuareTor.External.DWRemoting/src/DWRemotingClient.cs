using System;

namespace QuareTor.External.DWRemoting.Client
{
	/// <summary>
	/// Client of the DW remoting service. ConnectToService points it at the service on the named
	/// server (port and path from DWRemotingConsts); the other calls go to that service.
	/// </summary>
	public class DWRemotingClient
	{
		private IDWRemotingService m_service;

		/// <summary>
		/// Gets the proxy of the service on the server. Nothing is sent until the first call, so
		/// an unreachable server shows up as an exception from that call.
		/// </summary>
		public void ConnectToService( string server )
		{
			string url = string.Format( "tcp://{0}:{1}/{2}", server,
				DWRemotingConsts.DWServiceDefaultPort, DWRemotingConsts.DWServiceDefaultPath );
			m_service = (IDWRemotingService)Activator.GetObject( typeof(IDWRemotingService), url );
		}

		public Guid Enqueue( string request )
		{
			return m_service.Enqueue( request );
		}

		public DWRequestInfo GetRequestInfo( Guid guid )
		{
			return m_service.GetRequestInfo( guid );
		}

		public bool Confirm( Guid guid )
		{
			return m_service.Confirm( guid );
		}
	}
}
