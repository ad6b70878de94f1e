using System;
using QuareTor.Objects;
using QuareTor.External.MuxRemoting;
using QuareTor.External.MuxRemoting.Client;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// Shows the stage and progress of the mux requests of a MUXInfo (the disc slot and the local
	/// storage slot, those whose request ID is set), asking the mux service on MuxServer once a
	/// second, until every request has ended or the user closes the dialog.
	/// </summary>
	public class MuxMonitorDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label_Status;
		private System.Windows.Forms.Button button_Close;
		private System.Windows.Forms.Timer timer_Poll;
		private System.ComponentModel.IContainer components;

		private MUXInfo m_muxInfo;
		private MuxRemotingClient m_muxClient;

		public MuxMonitorDialog( MUXInfo muxInfo )
		{
			InitializeComponent();

			m_muxInfo = muxInfo;
			m_muxClient = new MuxRemotingClient();
			m_muxClient.ConnectToService( muxInfo.MuxServer );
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
			// MuxMonitorDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.button_Close;
			this.ClientSize = new System.Drawing.Size(360, 104);
			this.Controls.Add(this.button_Close);
			this.Controls.Add(this.label_Status);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MuxMonitorDialog";
			this.Text = "MUX";
			this.ResumeLayout(false);
		}

		private void timer_Poll_Tick( object sender, EventArgs e )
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
					label_Status.Text = ex.Message;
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

			label_Status.Text = text;
			if ( !running )
			{
				timer_Poll.Stop();
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}
	}
}
