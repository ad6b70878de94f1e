using System;
using QuareTor.Objects;
using QuareTor.External.DWRemoting;
using QuareTor.External.DWRemoting.Client;
using QuareTor.UI.Common;

namespace QuareTor.External.DWControl
{
	/// <summary>
	/// Shows the stage and progress of the DW request of a DownloaderInfo, asking the DW service
	/// once a second, until the request ends or the user closes the dialog.
	/// </summary>
	public class DWMonitorDialog : RequestMonitorDialog
	{
		private DownloaderInfo m_dlInfo;
		private DWRemotingClient m_dwClient;

		public DWMonitorDialog( DownloaderInfo dlInfo ) : base( "Downloader" )
		{
			m_dlInfo = dlInfo;
			m_dwClient = new DWRemotingClient();
			m_dwClient.ConnectToService( dlInfo.DWServer );
			StartPolling();
		}

		protected override void Poll()
		{
			DWRequestInfo reqInfo;
			try
			{
				reqInfo = m_dwClient.GetRequestInfo( m_dlInfo.DWRequestID );
			}
			catch ( Exception ex )
			{
				StatusText = ex.Message;
				return;
			}

			// The request is no longer known to the service: nothing left to show.
			if ( reqInfo == null )
			{
				EndPolling( System.Windows.Forms.DialogResult.Cancel );
				return;
			}

			StatusText = String.Format( "{0}  {1}", reqInfo.StageName, reqInfo.TotalProgress );
			if ( ( reqInfo.Status & DWRequestStatus.EndFlag ) != 0 )
			{
				EndPolling( System.Windows.Forms.DialogResult.OK );
			}
		}
	}
}
