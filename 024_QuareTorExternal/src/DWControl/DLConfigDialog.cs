using System;
using QuareTor.Objects;
using QuareTor.Objects.CPS;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Project;

namespace QuareTor.External.DWControl
{
	/// <summary>
	/// Setting dialog of a download request: the DW server (picked from, or added to, the server
	/// list) and the output folder. GetDlInfo gives the DownloaderInfo passed in, with the two
	/// values set from the dialog.
	/// </summary>
	public class DLConfigDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label_DWServer;
		private System.Windows.Forms.ComboBox comboBox_DWServer;
		private System.Windows.Forms.Label label_OutputPath;
		private System.Windows.Forms.TextBox textBox_OutputPath;
		private System.Windows.Forms.Button button_Browse;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
		private System.ComponentModel.Container components = null;

		private DownloaderInfo m_dlInfo;
		private CPCMFAsset m_cpcmf;
		private bool m_isBD9;
		private MUXInfo m_muxInfo;
		private ProjectInfoAsset m_projectInfo;
		private LayoutLayerAsset m_layoutLayer;
		private LayerType m_layerType;

		public DLConfigDialog( DownloaderInfo dlInfo, CPCMFAsset cpcmf, bool isBD9, MUXInfo muxInfo, ProjectInfoAsset projectInfo )
		{
			InitializeComponent();

			m_dlInfo = dlInfo;
			m_cpcmf = cpcmf;
			m_isBD9 = isBD9;
			m_muxInfo = muxInfo;
			m_projectInfo = projectInfo;

			comboBox_DWServer.Text = dlInfo.DWServer;
			textBox_OutputPath.Text = dlInfo.OutputPath;
		}

		public LayoutLayerAsset LayoutLayer
		{
			get { return m_layoutLayer; }
			set { m_layoutLayer = value; }
		}

		public LayerType LayerType
		{
			get { return m_layerType; }
			set { m_layerType = value; }
		}

		/// <summary>
		/// The DW server list shown in the server box; a server entered by hand is added to it
		/// when OK is pressed.
		/// </summary>
		public string[] DWServers
		{
			get
			{
				string[] servers = new string[comboBox_DWServer.Items.Count];
				comboBox_DWServer.Items.CopyTo( servers, 0 );
				return servers;
			}
			set
			{
				string text = comboBox_DWServer.Text;
				comboBox_DWServer.Items.Clear();
				if ( value != null )
				{
					comboBox_DWServer.Items.AddRange( value );
				}
				comboBox_DWServer.Text = text;
			}
		}

		public DownloaderInfo GetDlInfo()
		{
			m_dlInfo.DWServer = comboBox_DWServer.Text;
			m_dlInfo.OutputPath = textBox_OutputPath.Text;
			return m_dlInfo;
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
			this.label_DWServer = new System.Windows.Forms.Label();
			this.comboBox_DWServer = new System.Windows.Forms.ComboBox();
			this.label_OutputPath = new System.Windows.Forms.Label();
			this.textBox_OutputPath = new System.Windows.Forms.TextBox();
			this.button_Browse = new System.Windows.Forms.Button();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_DWServer
			// 
			this.label_DWServer.Location = new System.Drawing.Point(16, 16);
			this.label_DWServer.Name = "label_DWServer";
			this.label_DWServer.Size = new System.Drawing.Size(88, 20);
			this.label_DWServer.TabIndex = 0;
			this.label_DWServer.Text = "DW Server";
			// 
			// comboBox_DWServer
			// 
			this.comboBox_DWServer.Location = new System.Drawing.Point(112, 16);
			this.comboBox_DWServer.Name = "comboBox_DWServer";
			this.comboBox_DWServer.Size = new System.Drawing.Size(240, 20);
			this.comboBox_DWServer.TabIndex = 1;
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
			// button_OK
			// 
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(200, 88);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(72, 23);
			this.button_OK.TabIndex = 5;
			this.button_OK.Text = "OK";
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(280, 88);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(72, 23);
			this.button_Cancel.TabIndex = 6;
			this.button_Cancel.Text = "Cancel";
			// 
			// DLConfigDialog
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
			this.Controls.Add(this.comboBox_DWServer);
			this.Controls.Add(this.label_DWServer);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DLConfigDialog";
			this.Text = "Downloader Settings";
			this.ResumeLayout(false);
		}

		private void button_Browse_Click( object sender, EventArgs e )
		{
			System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
			dialog.SelectedPath = textBox_OutputPath.Text;
			if ( dialog.ShowDialog( this ) == System.Windows.Forms.DialogResult.OK )
			{
				textBox_OutputPath.Text = dialog.SelectedPath;
			}
		}

		private void button_OK_Click( object sender, EventArgs e )
		{
			string server = comboBox_DWServer.Text;
			if ( server.Length != 0 && !comboBox_DWServer.Items.Contains( server ) )
			{
				comboBox_DWServer.Items.Add( server );
			}
		}
	}
}
