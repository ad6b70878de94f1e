/*
 * Lays out a fixed, centred dialog of three radio buttons, a check box and OK and Cancel buttons.
 * Enter presses OK and Esc presses Cancel, and RadioButton1 starts checked, so OK with no change
 * picks the first option.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuareTor.UI.Common
{
	/// <summary>
	/// Asks which palette a BDN import uses when two images of one event have different palettes:
	/// the first image's, the second image's, or the entries of both as far as the palette holds them (RadioButton1 to 3). CheckBox keeps
	/// the choice for the rest of the import.
	/// </summary>
	public class UISelectUsePaletteDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Public so the caller can read the chosen option and the check box once the dialog has
		/// closed.
		/// </summary>
		public RadioButton RadioButton1;
		public RadioButton RadioButton2;
		public RadioButton RadioButton3;
		public CheckBox CheckBox;
		public ToolTip ToolTip1;
		public ToolTip ToolTip2;
		private Button m_okButton;
		private Button m_cancelButton;
		private System.ComponentModel.Container components = null;

		public UISelectUsePaletteDialog()
		{
			InitializeComponent();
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.RadioButton1 = new RadioButton();
			this.RadioButton2 = new RadioButton();
			this.RadioButton3 = new RadioButton();
			this.CheckBox = new CheckBox();
			this.ToolTip1 = new ToolTip(this.components);
			this.ToolTip2 = new ToolTip(this.components);
			this.m_okButton = new Button();
			this.m_cancelButton = new Button();
			this.RadioButton1.Location = new Point(16, 16);
			this.RadioButton1.Size = new Size(260, 20);
			this.RadioButton1.Checked = true;
			this.RadioButton2.Location = new Point(16, 40);
			this.RadioButton2.Size = new Size(260, 20);
			this.RadioButton3.Location = new Point(16, 64);
			this.RadioButton3.Size = new Size(260, 20);
			this.RadioButton3.Text = "Both images, up to 255 entries";
			this.CheckBox.Location = new Point(16, 96);
			this.CheckBox.Size = new Size(260, 20);
			this.CheckBox.Text = "Use this palette for all";
			this.m_okButton.DialogResult = DialogResult.OK;
			this.m_okButton.Location = new Point(120, 128);
			this.m_okButton.Text = "OK";
			this.m_cancelButton.DialogResult = DialogResult.Cancel;
			this.m_cancelButton.Location = new Point(204, 128);
			this.m_cancelButton.Text = "Cancel";
			this.AcceptButton = this.m_okButton;
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new Size(292, 164);
			this.Controls.AddRange(new Control[] { this.RadioButton1, this.RadioButton2, this.RadioButton3,
				this.CheckBox, this.m_okButton, this.m_cancelButton });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UISelectUsePaletteDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
		}
		#endregion
	}
}
