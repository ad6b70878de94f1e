using System;

namespace QuareTor.UI.Common
{
	/// <summary>
	/// What the mux and disc-writing monitor dialogs share: a status line and a Close button, and
	/// a timer that calls Poll once a second until EndPolling.
	/// </summary>
	public abstract class RequestMonitorDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label_Status;
		private System.Windows.Forms.Button button_Close;
		private System.Windows.Forms.Timer timer_Poll;
		private System.ComponentModel.IContainer components;

		/// <param name="title">The dialog's caption.</param>
		protected RequestMonitorDialog( string title )
		{
			InitializeComponent();
			this.Text = title;
		}

		/// <summary>
		/// Asks the service for the requests' state and shows it; called once a second.
		/// </summary>
		protected abstract void Poll();

		protected void StartPolling()
		{
			timer_Poll.Start();
		}

		/// <summary>
		/// Stops asking and closes the dialog with result.
		/// </summary>
		protected void EndPolling( System.Windows.Forms.DialogResult result )
		{
			timer_Poll.Stop();
			this.DialogResult = result;
		}

		protected string StatusText
		{
			set { label_Status.Text = value; }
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
			// RequestMonitorDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.button_Close;
			this.ClientSize = new System.Drawing.Size(360, 104);
			this.Controls.Add(this.button_Close);
			this.Controls.Add(this.label_Status);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = GetType().Name;
			this.ResumeLayout(false);
		}

		private void timer_Poll_Tick( object sender, EventArgs e )
		{
			Poll();
		}
	}
}
