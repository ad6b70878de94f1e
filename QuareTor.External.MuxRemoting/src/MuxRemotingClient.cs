using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace QuareTor.External.MuxRemoting.Client
{
	/// <summary>
	/// Client side of the mux service: connects to the IMuxRemotingService published by a mux
	/// server (TCP, MuxRemotingConsts.MuxServiceDefaultPort and MuxServiceDefaultPath) and passes
	/// the calls the mux controller makes on to it.
	/// </summary>
	public class MuxRemotingClient
	{
		//--------
		#region fields
		//--------
		private static readonly object s_channelLock = new object();
		private IMuxRemotingService m_service = null;
		//--------
		#endregion
		//--------
		#region service method
		//--------
		/// <summary>
		/// Gets the proxy of the service on the given server, registering a TCP client channel
		/// first when no "tcp" channel is registered in the process. No call goes over the network
		/// here; an unreachable server shows as an exception on the first request.
		/// </summary>
		public void ConnectToService( string server )
		{
			lock( s_channelLock )
			{
				if( ChannelServices.GetChannel( "tcp" ) == null )
				{
					ChannelServices.RegisterChannel( new TcpClientChannel(), false );
				}
			}
			string url = string.Format( "tcp://{0}:{1}/{2}", server,
				MuxRemotingConsts.MuxServiceDefaultPort, MuxRemotingConsts.MuxServiceDefaultPath );
			m_service = ( IMuxRemotingService )Activator.GetObject( typeof( IMuxRemotingService ), url );
		}
		//--------
		#endregion
		//--------
		#region request method
		//--------
		public Guid Enqueue( MuxEnqueueStruct request )
		{
			return Service.Enqueue( request );
		}
		//--------
		public MuxRequestInfo GetRequestInfo( Guid guid )
		{
			return Service.GetRequestInfo( guid );
		}
		//--------
		public bool Confirm( Guid guid )
		{
			return Service.Confirm( guid );
		}
		//--------
		#endregion
		//--------
		/// <summary>
		/// Throws RemotingException when ConnectToService has not been called.
		/// </summary>
		private IMuxRemotingService Service
		{
			get
			{
				if( m_service == null )
				{
					throw new RemotingException( "MuxRemotingClient is not connected to a mux service." );
				}
				return m_service;
			}
		}
	}
}
