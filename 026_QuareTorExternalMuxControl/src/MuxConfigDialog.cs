using System;
using QuareTor.Objects;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Project;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// Setting dialog of a mux request: the mux server (picked from, or added to, the server list),
	/// the output root folder, which outputs to make (disc and/or local storage, as far as the
	/// layout has files for them, see MuxDBAccess.GetOutputType) and, when the BD-RE function is
	/// enabled, a BD-RE test disc without AACS. GetUserConfigInfo gives the MUXInfo passed in, with
	/// these values set from the dialog.
	/// </summary>
	public class MuxConfigDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label_MuxServer;
		private System.Windows.Forms.ComboBox comboBox_MuxServer;
		private System.Windows.Forms.Label label_OutputPath;
		private System.Windows.Forms.TextBox textBox_OutputPath;
		private System.Windows.Forms.Button button_Browse;
		private System.Windows.Forms.CheckBox checkBox_Disc;
		private System.Windows.Forms.CheckBox checkBox_Local;
		private System.Windows.Forms.CheckBox checkBox_REDisc;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
		private System.ComponentModel.Container components = null;

		private MUXInfo m_muxInfo;
		private ProjectInfoAsset m_projectInfo;
		private int m_outputType;
		private LayoutLayerAsset m_layoutLayer;
		private bool m_reDiscFunctionEnabled;

		/// <param name="outputType">MuxDBAccess.GetOutputType: DISC_OUTPUT_FLAG and/or LOCAL_OUTPUT_FLAG.</param>
		public MuxConfigDialog( MUXInfo muxInfo, ProjectInfoAsset projectInfo, int outputType, LayoutLayerAsset layoutLayer )
		{
			InitializeComponent();

			m_muxInfo = muxInfo;
			m_projectInfo = projectInfo;
			m_outputType = outputType;
			m_layoutLayer = layoutLayer;

			comboBox_MuxServer.Text = muxInfo.MuxServer;
			textBox_OutputPath.Text = muxInfo.OutputRootFolder;

			// DISC_OUTPUT_FLAG and LOCAL_OUTPUT_FLAG have the values of BDDisc and LocalStorage.
			bool hasDisc = ( ( MUXInfo.MuxOutputType )outputType & MUXInfo.MuxOutputType.BDDisc ) != 0;
			bool hasLocal = ( ( MUXInfo.MuxOutputType )outputType & MUXInfo.MuxOutputType.LocalStorage ) != 0;
			checkBox_Disc.Enabled = hasDisc;
			checkBox_Disc.Checked = hasDisc;
			checkBox_Local.Enabled = hasLocal;
			checkBox_Local.Checked = hasLocal;

			checkBox_REDisc.Checked = ( muxInfo.SelectedOutputDiscType == MUXInfo.MuxDiscType.BDRE );
			this.REDiscFunctionEnabled = false;
		}

		/// <summary>
		/// The mux server list shown in the server box; a server entered by hand is added to it
		/// when OK is pressed.
		/// </summary>
		public string[] MuxServers
		{
			get
			{
				string[] servers = new string[comboBox_MuxServer.Items.Count];
				comboBox_MuxServer.Items.CopyTo( servers, 0 );
				return servers;
			}
			set
			{
				string text = comboBox_MuxServer.Text;
				comboBox_MuxServer.Items.Clear();
				if ( value != null )
				{
					comboBox_MuxServer.Items.AddRange( value );
				}
				comboBox_MuxServer.Text = text;
			}
		}

		/// <summary>
		/// Whether the BD-RE test disc output may be chosen; when false the choice is hidden and
		/// the output is a BD-ROM.
		/// </summary>
		public bool REDiscFunctionEnabled
		{
			get { return m_reDiscFunctionEnabled; }
			set
			{
				m_reDiscFunctionEnabled = value;
				checkBox_REDisc.Visible = value;
			}
		}

		public MUXInfo GetUserConfigInfo()
		{
			m_muxInfo.MuxServer = comboBox_MuxServer.Text;
			m_muxInfo.MuxServer_2nd = comboBox_MuxServer.Text;
			m_muxInfo.OutputRootFolder = textBox_OutputPath.Text;

			MUXInfo.MuxOutputType outputType = MUXInfo.MuxOutputType.None;
			if ( checkBox_Disc.Checked )
			{
				outputType |= MUXInfo.MuxOutputType.BDDisc;
			}
			if ( checkBox_Local.Checked )
			{
				outputType |= MUXInfo.MuxOutputType.LocalStorage;
			}
			m_muxInfo.OutputType = outputType;

			if ( this.REDiscFunctionEnabled && checkBox_REDisc.Checked )
			{
				m_muxInfo.SelectedOutputDiscType = MUXInfo.MuxDiscType.BDRE;
			}
			else
			{
				m_muxInfo.SelectedOutputDiscType = MUXInfo.MuxDiscType.BDROM;
			}
			return m_muxInfo;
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
			this.label_MuxServer = new System.Windows.Forms.Label();
			this.comboBox_MuxServer = new System.Windows.Forms.ComboBox();
			this.label_OutputPath = new System.Windows.Forms.Label();
			this.textBox_OutputPath = new System.Windows.Forms.TextBox();
			this.button_Browse = new System.Windows.Forms.Button();
			this.checkBox_Disc = new System.Windows.Forms.CheckBox();
			this.checkBox_Local = new System.Windows.Forms.CheckBox();
			this.checkBox_REDisc = new System.Windows.Forms.CheckBox();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_MuxServer
			// 
			this.label_MuxServer.Location = new System.Drawing.Point(16, 16);
			this.label_MuxServer.Name = "label_MuxServer";
			this.label_MuxServer.Size = new System.Drawing.Size(88, 20);
			this.label_MuxServer.TabIndex = 0;
			this.label_MuxServer.Text = "MUX Server";
			// 
			// comboBox_MuxServer
			// 
			this.comboBox_MuxServer.Location = new System.Drawing.Point(112, 16);
			this.comboBox_MuxServer.Name = "comboBox_MuxServer";
			this.comboBox_MuxServer.Size = new System.Drawing.Size(240, 20);
			this.comboBox_MuxServer.TabIndex = 1;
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
			// checkBox_Disc
			// 
			this.checkBox_Disc.Location = new System.Drawing.Point(112, 80);
			this.checkBox_Disc.Name = "checkBox_Disc";
			this.checkBox_Disc.Size = new System.Drawing.Size(240, 20);
			this.checkBox_Disc.TabIndex = 5;
			this.checkBox_Disc.Text = "Disc (BDMV)";
			// 
			// checkBox_Local
			// 
			this.checkBox_Local.Location = new System.Drawing.Point(112, 104);
			this.checkBox_Local.Name = "checkBox_Local";
			this.checkBox_Local.Size = new System.Drawing.Size(240, 20);
			this.checkBox_Local.TabIndex = 6;
			this.checkBox_Local.Text = "Local Storage";
			// 
			// checkBox_REDisc
			// 
			this.checkBox_REDisc.Location = new System.Drawing.Point(112, 128);
			this.checkBox_REDisc.Name = "checkBox_REDisc";
			this.checkBox_REDisc.Size = new System.Drawing.Size(240, 20);
			this.checkBox_REDisc.TabIndex = 7;
			this.checkBox_REDisc.Text = "BD-RE test disc (without AACS)";
			// 
			// button_OK
			// 
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(200, 160);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(72, 23);
			this.button_OK.TabIndex = 8;
			this.button_OK.Text = "OK";
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(280, 160);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(72, 23);
			this.button_Cancel.TabIndex = 9;
			this.button_Cancel.Text = "Cancel";
			// 
			// MuxConfigDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(368, 192);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.checkBox_REDisc);
			this.Controls.Add(this.checkBox_Local);
			this.Controls.Add(this.checkBox_Disc);
			this.Controls.Add(this.button_Browse);
			this.Controls.Add(this.textBox_OutputPath);
			this.Controls.Add(this.label_OutputPath);
			this.Controls.Add(this.comboBox_MuxServer);
			this.Controls.Add(this.label_MuxServer);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MuxConfigDialog";
			this.Text = "MUX Settings";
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
			string server = comboBox_MuxServer.Text;
			if ( server.Length != 0 && !comboBox_MuxServer.Items.Contains( server ) )
			{
				comboBox_MuxServer.Items.Add( server );
			}
		}
	}
}
