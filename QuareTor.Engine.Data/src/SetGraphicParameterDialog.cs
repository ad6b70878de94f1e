/*
 * A fixed-size form shows two numeric boxes for width and height and three drop-down lists, each
 * filled from its enum, and the constructor puts the passed values into them. The
 * GraphicParameterInfo property builds a new object from the controls each time it is read. OK and
 * Cancel close the form with their DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuareTor.Common;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;

namespace QuareTor.Engine.Data
{
	/// <summary>
	/// Lets the user choose the graphic parameters (video size, frame rate, progressive or
	/// interlace, and for text subtitles the character code) of a new IG, PG or TextST asset.
	/// The dialog starts from the values passed in; after OK, GraphicParameterInfo holds the choice.
	/// </summary>
	public class SetGraphicParameterDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.NumericUpDown horizontalSize;
		private System.Windows.Forms.NumericUpDown verticalSize;
		private System.Windows.Forms.ComboBox frameRate;
		private System.Windows.Forms.ComboBox progressiveInterlace;
		private System.Windows.Forms.ComboBox charactorCode;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;

		/// <summary>
		/// Used by InitializeComponent for the form's title, so it has to be set before that call.
		/// </summary>
		private ObjectType m_objType;

		public SetGraphicParameterDialog(ObjectType objType, GraphicParameterInfo graphicParamInfo)
		{
			m_objType = objType;
			InitializeComponent();

			// With no parameters passed, the dialog starts from a default-constructed
			// GraphicParameterInfo.
			if (graphicParamInfo == null)
			{
				graphicParamInfo = new GraphicParameterInfo();
			}
			// NumericUpDown.Value throws when the value is outside Minimum (0) to Maximum
			// (ushort.MaxValue).
			this.horizontalSize.Value = graphicParamInfo.HorizontalSize;
			this.verticalSize.Value = graphicParamInfo.VerticalSize;
			this.frameRate.SelectedItem = graphicParamInfo.FrameRate;
			this.progressiveInterlace.SelectedItem = graphicParamInfo.PI;
			this.charactorCode.SelectedItem = graphicParamInfo.CharactorCode;
			// The character code applies to text subtitles only.
			this.charactorCode.Enabled = (ObjectType.TextST == objType);
		}

		/// <summary>
		/// The parameters as they stand in the dialog.
		/// </summary>
		public GraphicParameterInfo GraphicParameterInfo
		{
			get
			{
				// An empty selection falls back to Rate_Unknown, Progressive or Reserved.
				VideoFrameRate rate = (this.frameRate.SelectedItem is VideoFrameRate)
					? (VideoFrameRate)this.frameRate.SelectedItem : VideoFrameRate.Rate_Unknown;
				GraphicParameterInfo.ProgressiveInterlace pi = (this.progressiveInterlace.SelectedItem is GraphicParameterInfo.ProgressiveInterlace)
					? (GraphicParameterInfo.ProgressiveInterlace)this.progressiveInterlace.SelectedItem : GraphicParameterInfo.ProgressiveInterlace.Progressive;
				TextSTCharactorCode code = (this.charactorCode.SelectedItem is TextSTCharactorCode)
					? (TextSTCharactorCode)this.charactorCode.SelectedItem : TextSTCharactorCode.Reserved;
				// The casts cannot overflow, because both boxes are limited to 0..ushort.MaxValue
				// with no decimal places.
				return new GraphicParameterInfo((ushort)this.horizontalSize.Value, (ushort)this.verticalSize.Value, rate, pi, code);
			}
		}

		private void InitializeComponent()
		{
			this.horizontalSize = new System.Windows.Forms.NumericUpDown();
			this.verticalSize = new System.Windows.Forms.NumericUpDown();
			this.frameRate = new System.Windows.Forms.ComboBox();
			this.progressiveInterlace = new System.Windows.Forms.ComboBox();
			this.charactorCode = new System.Windows.Forms.ComboBox();
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();

			this.horizontalSize.Maximum = ushort.MaxValue;
			this.horizontalSize.Location = new Point(12, 12);
			this.verticalSize.Maximum = ushort.MaxValue;
			this.verticalSize.Location = new Point(140, 12);

			this.frameRate.DropDownStyle = ComboBoxStyle.DropDownList;
			this.frameRate.Location = new Point(12, 44);
			foreach (VideoFrameRate rate in Enum.GetValues(typeof(VideoFrameRate)))
			{
				if (VideoFrameRate.Rate_Unknown != rate && VideoFrameRate.Rate_Reserved_0 != rate)
				{
					this.frameRate.Items.Add(rate);
				}
			}

			this.progressiveInterlace.DropDownStyle = ComboBoxStyle.DropDownList;
			this.progressiveInterlace.Location = new Point(140, 44);
			foreach (GraphicParameterInfo.ProgressiveInterlace pi in Enum.GetValues(typeof(GraphicParameterInfo.ProgressiveInterlace)))
			{
				this.progressiveInterlace.Items.Add(pi);
			}

			this.charactorCode.DropDownStyle = ComboBoxStyle.DropDownList;
			this.charactorCode.Location = new Point(12, 76);
			foreach (TextSTCharactorCode code in Enum.GetValues(typeof(TextSTCharactorCode)))
			{
				if (!this.charactorCode.Items.Contains(code))
				{
					this.charactorCode.Items.Add(code);
				}
			}

			this.ok.Text = "OK";
			this.ok.DialogResult = DialogResult.OK;
			this.ok.Location = new Point(60, 112);
			this.cancel.Text = "Cancel";
			this.cancel.DialogResult = DialogResult.Cancel;
			this.cancel.Location = new Point(140, 112);

			this.AcceptButton = this.ok;
			this.CancelButton = this.cancel;
			this.ClientSize = new Size(276, 148);
			this.Controls.Add(this.horizontalSize);
			this.Controls.Add(this.verticalSize);
			this.Controls.Add(this.frameRate);
			this.Controls.Add(this.progressiveInterlace);
			this.Controls.Add(this.charactorCode);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = m_objType.ToString();
		}
	}
}
