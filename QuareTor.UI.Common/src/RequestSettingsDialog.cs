/*
 * Lays out a server box, an output-folder box with a folder-browser button, and OK and Cancel,
 * then moves both buttons and the form's bottom edge down by the height a subclass asks for.
 * Subclasses fill and read the protected server box, path box and Servers list. Pressing OK also
 * adds a hand-typed server to the list before the dialog closes with OK.
 */
using System;

namespace QuareTor.UI.Common
{
	/// <summary>
	/// What the mux and disc-writing setting dialogs share: the server (picked from, or added to,
	/// the server list), the output folder with its browse button, and OK and Cancel, which sit
	/// below whatever rows a dialog adds in the extra height it asks for.
	/// </summary>
	public class RequestSettingsDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label_Server;
		protected System.Windows.Forms.ComboBox comboBox_Server;
		private System.Windows.Forms.Label label_OutputPath;
		protected System.Windows.Forms.TextBox textBox_OutputPath;
		private System.Windows.Forms.Button button_Browse;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
		private System.ComponentModel.Container components = null;

		/// <param name="serverLabel">The caption of the server box.</param>
		/// <param name="title">The dialog's caption.</param>
		/// <param name="extraHeight">The height a dialog adds for its own rows, from y = 80.</param>
		protected RequestSettingsDialog( string serverLabel, string title, int extraHeight )
		{
			InitializeComponent();
			this.label_Server.Text = serverLabel;
			this.Text = title;
			// Example: an extraHeight of 64 moves OK from y 88 to 152 and makes the client area
			// 368 by 184.
			this.button_OK.Top += extraHeight;
			this.button_Cancel.Top += extraHeight;
			this.ClientSize = new System.Drawing.Size(368, 120 + extraHeight);
		}

		/// <summary>
		/// The server list shown in the server box; a server entered by hand is added to it when
		/// OK is pressed.
		/// </summary>
		protected string[] Servers
		{
			get
			{
				string[] servers = new string[comboBox_Server.Items.Count];
				comboBox_Server.Items.CopyTo( servers, 0 );
				return servers;
			}
			set
			{
				// The text is saved and put back so the server shown or typed stays after the list
				// is replaced; a null value just empties the list.
				string text = comboBox_Server.Text;
				comboBox_Server.Items.Clear();
				if ( value != null )
				{
					comboBox_Server.Items.AddRange( value );
				}
				comboBox_Server.Text = text;
			}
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
			this.label_Server = new System.Windows.Forms.Label();
			this.comboBox_Server = new System.Windows.Forms.ComboBox();
			this.label_OutputPath = new System.Windows.Forms.Label();
			this.textBox_OutputPath = new System.Windows.Forms.TextBox();
			this.button_Browse = new System.Windows.Forms.Button();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_Server
			// 
			this.label_Server.Location = new System.Drawing.Point(16, 16);
			this.label_Server.Name = "label_Server";
			this.label_Server.Size = new System.Drawing.Size(88, 20);
			this.label_Server.TabIndex = 0;
			// 
			// comboBox_Server
			// 
			this.comboBox_Server.Location = new System.Drawing.Point(112, 16);
			this.comboBox_Server.Name = "comboBox_Server";
			this.comboBox_Server.Size = new System.Drawing.Size(240, 20);
			this.comboBox_Server.TabIndex = 1;
			// 
			// label_OutputPath
			// 
			this.label_OutputPath.Location = new System.Drawing.Point(16, 48);
			this.label_OutputPath.Name = "label_OutputPath";
			this.label_OutputPath.Size = new System.Drawing.Size(88, 20);
			this.label_OutputPath.TabIndex = 2;
			this.label_OutputPath.Text = "Output Folder";
			// 
			// textBox_OutputPath
			// 
			this.textBox_OutputPath.Location = new System.Drawing.Point(112, 48);
			this.textBox_OutputPath.Name = "textBox_OutputPath";
			this.textBox_OutputPath.Size = new System.Drawing.Size(208, 19);
			this.textBox_OutputPath.TabIndex = 3;
			// 
			// button_Browse
			// 
			this.button_Browse.Location = new System.Drawing.Point(328, 47);
			this.button_Browse.Name = "button_Browse";
			this.button_Browse.Size = new System.Drawing.Size(24, 21);
			this.button_Browse.TabIndex = 4;
			this.button_Browse.Text = "...";
			this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
			// 
			// button_OK (after the rows a dialog adds: tab index 20 and 21)
			// 
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(200, 88);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(72, 23);
			this.button_OK.TabIndex = 20;
			this.button_OK.Text = "OK";
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(280, 88);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(72, 23);
			this.button_Cancel.TabIndex = 21;
			this.button_Cancel.Text = "Cancel";
			// 
			// RequestSettingsDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(368, 120);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.button_Browse);
			this.Controls.Add(this.textBox_OutputPath);
			this.Controls.Add(this.label_OutputPath);
			this.Controls.Add(this.comboBox_Server);
			this.Controls.Add(this.label_Server);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = GetType().Name;
			this.ResumeLayout(false);
		}

		private void button_Browse_Click( object sender, EventArgs e )
		{
			System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
			// The browser opens at the folder already typed.
			dialog.SelectedPath = textBox_OutputPath.Text;
			if ( dialog.ShowDialog( this ) == System.Windows.Forms.DialogResult.OK )
			{
				textBox_OutputPath.Text = dialog.SelectedPath;
			}
		}

		private void button_OK_Click( object sender, EventArgs e )
		{
			string server = comboBox_Server.Text;
			// Empty text is skipped, and the exact-match Contains test keeps duplicates out,
			// though a name differing only in case is added again.
			if ( server.Length != 0 && !comboBox_Server.Items.Contains( server ) )
			{
				comboBox_Server.Items.Add( server );
			}
		}
	}
}
