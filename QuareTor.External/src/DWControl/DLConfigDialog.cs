using System;
using QuareTor.Objects;
using QuareTor.Objects.CPS;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Project;
using QuareTor.UI.Common;

namespace QuareTor.External.DWControl
{
	/// <summary>
	/// Setting dialog of a download request: the DW server (picked from, or added to, the server
	/// list) and the output folder. GetDlInfo gives the DownloaderInfo passed in, with the server,
	/// the output folder and the destinations in it set from the dialog.
	/// </summary>
	public class DLConfigDialog : RequestSettingsDialog
	{
		private DownloaderInfo m_dlInfo;
		private CPCMFAsset m_cpcmf;
		private bool m_isBD9;
		private MUXInfo m_muxInfo;
		private ProjectInfoAsset m_projectInfo;
		private LayoutLayerAsset m_layoutLayer;
		private LayerType m_layerType;

		public DLConfigDialog( DownloaderInfo dlInfo, CPCMFAsset cpcmf, bool isBD9, MUXInfo muxInfo, ProjectInfoAsset projectInfo )
			: base( "DW Server", "Downloader Settings", 0 )
		{
			m_dlInfo = dlInfo;
			m_cpcmf = cpcmf;
			m_isBD9 = isBD9;
			m_muxInfo = muxInfo;
			m_projectInfo = projectInfo;

			comboBox_Server.Text = dlInfo.DWServer;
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
		/// The DW server list shown in the server box.
		/// </summary>
		public string[] DWServers
		{
			get { return Servers; }
			set { Servers = value; }
		}

		public DownloaderInfo GetDlInfo()
		{
			m_dlInfo.DWServer = comboBox_Server.Text;
			m_dlInfo.OutputPath = textBox_OutputPath.Text;
			// The destinations in the output folder, as DLController.WriteDLFile names them: Dst0,
			// and Dst1 of a two-layer disc.
			DownloaderInfo.DWInfoStruct dwInfo = m_dlInfo.DWInfo;
			string folder = textBox_OutputPath.Text.TrimEnd( '\\' );
			dwInfo.destinationName0 = folder + @"\Dst0";
			dwInfo.destinationName1 = ( m_layerType == LayerType.LayerNum2 ) ? folder + @"\Dst1" : "";
			m_dlInfo.DWInfo = dwInfo;
			return m_dlInfo;
		}
	}
}
