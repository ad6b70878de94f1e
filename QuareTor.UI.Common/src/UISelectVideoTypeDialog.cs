/*
 * Builds a fixed-size dialog titled Select Video Type, centred on its parent, kept off the taskbar
 * and without maximize or minimize boxes.
 */
using System;
using System.Windows.Forms;

namespace QuareTor.UI.Common
{
	/// <summary>
	/// Dialog to select the video type (BDMV, VIDEO_TS, HV_HD) of a data import.
	/// </summary>
	public class UISelectVideoTypeDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;

		public UISelectVideoTypeDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Disposes the components container only when called from Dispose() and only if one
		/// exists.
		/// </summary>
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			// 
			// UISelectVideoTypeDialog
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UISelectVideoTypeDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Video Type";
		}
		#endregion
	}
}
