using System;
using QuareTor.Objects;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Project;
using QuareTor.UI.Common;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// Setting dialog of a mux request: the mux server (picked from, or added to, the server list),
	/// the output root folder, which outputs to make (disc and/or local storage, as far as the
	/// layout has files for them, see MuxDBAccess.GetOutputType) and, when the BD-RE function is
	/// enabled, a BD-RE test disc without AACS. GetUserConfigInfo gives the MUXInfo passed in, with
	/// these values set from the dialog.
	/// </summary>
	public class MuxConfigDialog : RequestSettingsDialog
	{
		private System.Windows.Forms.CheckBox checkBox_Disc;
		private System.Windows.Forms.CheckBox checkBox_Local;
		private System.Windows.Forms.CheckBox checkBox_REDisc;

		private MUXInfo m_muxInfo;
		private ProjectInfoAsset m_projectInfo;
		private int m_outputType;
		private LayoutLayerAsset m_layoutLayer;
		private bool m_reDiscFunctionEnabled;

		/// <param name="outputType">MuxDBAccess.GetOutputType: DISC_OUTPUT_FLAG and/or LOCAL_OUTPUT_FLAG.</param>
		public MuxConfigDialog( MUXInfo muxInfo, ProjectInfoAsset projectInfo, int outputType, LayoutLayerAsset layoutLayer )
			: base( "MUX Server", "MUX Settings", 72 )
		{
			InitializeComponent();

			m_muxInfo = muxInfo;
			m_projectInfo = projectInfo;
			m_outputType = outputType;
			m_layoutLayer = layoutLayer;

			comboBox_Server.Text = muxInfo.MuxServer;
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
		/// The mux server list shown in the server box.
		/// </summary>
		public string[] MuxServers
		{
			get { return Servers; }
			set { Servers = value; }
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
			m_muxInfo.MuxServer = comboBox_Server.Text;
			m_muxInfo.MuxServer_2nd = comboBox_Server.Text;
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

		/// <summary>
		/// The rows this dialog adds below the output folder.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBox_Disc = new System.Windows.Forms.CheckBox();
			this.checkBox_Local = new System.Windows.Forms.CheckBox();
			this.checkBox_REDisc = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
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
			// MuxConfigDialog
			// 
			this.Controls.Add(this.checkBox_REDisc);
			this.Controls.Add(this.checkBox_Local);
			this.Controls.Add(this.checkBox_Disc);
			this.ResumeLayout(false);
		}
	}
}
