using System;
using QuareTor.Objects;
using QuareTor.External.MuxRemoting;
using QuareTor.External.MuxRemoting.Client;
using QuareTor.UI.Common;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// Shows the stage and progress of the mux requests of a MUXInfo (the disc slot and the local
	/// storage slot, those whose request ID is set), asking the mux service on MuxServer once a
	/// second, until every request has ended or the user closes the dialog.
	/// </summary>
	public class MuxMonitorDialog : RequestMonitorDialog
	{
		private MUXInfo m_muxInfo;
		private MuxRemotingClient m_muxClient;

		public MuxMonitorDialog( MUXInfo muxInfo ) : base( "MUX" )
		{
			m_muxInfo = muxInfo;
			m_muxClient = new MuxRemotingClient();
			m_muxClient.ConnectToService( muxInfo.MuxServer );
			StartPolling();
		}

		protected override void Poll()
		{
			Guid[] requestIDs = new Guid[] { m_muxInfo.MuxRequestID, m_muxInfo.MuxRequestID_2nd };
			string text = "";
			bool running = false;

			for ( int i = 0; i < requestIDs.Length; i++ )
			{
				if ( requestIDs[i] == Guid.Empty )
				{
					continue;
				}

				MuxRequestInfo reqInfo;
				try
				{
					reqInfo = m_muxClient.GetRequestInfo( requestIDs[i] );
				}
				catch ( Exception ex )
				{
					StatusText = ex.Message;
					return;
				}

				// The request is no longer known to the service: nothing left to show for it.
				if ( reqInfo == null )
				{
					continue;
				}

				text += String.Format( "{0}  {1}\r\n", reqInfo.StageName, reqInfo.TotalProgress );
				if ( ( reqInfo.Status & MuxRequestStatus.EndFlag ) == 0 )
				{
					running = true;
				}
			}

			StatusText = text;
			if ( !running )
			{
				EndPolling( System.Windows.Forms.DialogResult.OK );
			}
		}
	}
}
