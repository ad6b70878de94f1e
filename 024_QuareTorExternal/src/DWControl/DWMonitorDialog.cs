using System;
using QuareTor.Objects;
using QuareTor.External.DWRemoting;
using QuareTor.External.DWRemoting.Client;

namespace QuareTor.External.DWControl
{
	/// <summary>
	/// Shows the stage and progress of the DW request of a DownloaderInfo, asking the DW service
	/// once a second, until the request ends or the user closes the dialog.
	/// </summary>
	public class DWMonitorDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label_Status;
		private System.Windows.Forms.Button button_Close;
		private System.Windows.Forms.Timer timer_Poll;
		private System.ComponentModel.IContainer components;

		private DownloaderInfo m_dlInfo;
		private DWRemotingClient m_dwClient;

		public DWMonitorDialog( DownloaderInfo dlInfo )
		{
			InitializeComponent();

			m_dlInfo = dlInfo;
			m_dwClient = new DWRemotingClient();
			m_dwClient.ConnectToService( dlInfo.DWServer );
			timer_Poll.Start();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label_Status = new System.Windows.Forms.Label();
			this.button_Close = new System.Windows.Forms.Button();
			this.timer_Poll = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// label_Status
			// 
			this.label_Status.Location = new System.Drawing.Point(16, 16);
			this.label_Status.Name = "label_Status";
			this.label_Status.Size = new System.Drawing.Size(328, 40);
			this.label_Status.TabIndex = 0;
			// 
			// button_Close
			// 
			this.button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Close.Location = new System.Drawing.Point(272, 72);
			this.button_Close.Name = "button_Close";
			this.button_Close.Size = new System.Drawing.Size(72, 23);
			this.button_Close.TabIndex = 1;
			this.button_Close.Text = "Close";
			// 
			// timer_Poll
			// 
			this.timer_Poll.Interval = 1000;
			this.timer_Poll.Tick += new System.EventHandler(this.timer_Poll_Tick);
			// 
			// DWMonitorDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.button_Close;
			this.ClientSize = new System.Drawing.Size(360, 104);
			this.Controls.Add(this.button_Close);
			this.Controls.Add(this.label_Status);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DWMonitorDialog";
			this.Text = "Downloader";
			this.ResumeLayout(false);
		}

		private void timer_Poll_Tick( object sender, EventArgs e )
		{
			DWRequestInfo reqInfo;
			try
			{
				reqInfo = m_dwClient.GetRequestInfo( m_dlInfo.DWRequestID );
			}
			catch ( Exception ex )
			{
				label_Status.Text = ex.Message;
				return;
			}

			// The request is no longer known to the service: nothing left to show.
			if ( reqInfo == null )
			{
				timer_Poll.Stop();
				this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				return;
			}

			label_Status.Text = String.Format( "{0}  {1}", reqInfo.StageName, reqInfo.TotalProgress );
			if ( ( reqInfo.Status & DWRequestStatus.EndFlag ) != 0 )
			{
				timer_Poll.Stop();
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}
	}
}
