using System;
using System.Collections;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;

namespace QuareTor.Common
{
	/// <summary>
	/// The publishing of a service on its TCP port, for the server programs, and the check that a
	/// server takes connections, for the controllers that start one.
	/// </summary>
	public sealed class RemotingServer
	{
		#region constructors
		private RemotingServer()
		{
		}
		#endregion

		#region service method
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
		#endregion
	}
}
