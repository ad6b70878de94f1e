/*
 * Provides a bordered label that hosts four two-digit text boxes for hours, minutes, seconds and
 * frames, with the label's own text drawing the colons between them. SetTime splits an
 * "HH:MM:SS:FF" string into the boxes, and GetTime rebuilds a zero-padded string from them. Each
 * box's TextChanged handler accepts new text only if it parses as an integer, clamps minutes and
 * seconds to 59 and frames to FrameRate, and otherwise restores the last accepted text kept in the
 * matching m_save field. KeyPress drops every key except digits, Backspace and Enter; Enter, or
 * focus leaving the control, raises ChangePTSTime.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace QuareTor.UI.Common
{
	/// <summary>
	/// PTS time code edit control
	/// </summary>
	public class SetPTSTimeCtrl : Label
	{
		/// <summary>
		/// Raised with no arguments when Enter is pressed in any of the four boxes and again
		/// whenever focus leaves the control.
		/// </summary>
		public event ChangePTSTimeHandler ChangePTSTime;
		/// <summary>
		/// Upper bound for the frames box; while it is 0, any typed frame value above 0 is clamped,
		/// e.g. typing "5" turns the box into "0".
		/// </summary>
		private int m_frameRate = 0;
		/// <summary>
		/// Write-only; the new bound applies from the next frames text change and does not re-clamp
		/// the text already shown.
		/// </summary>
		public int FrameRate { set { m_frameRate = value; } }
		/// <summary>
		/// The m_save fields hold the last accepted text of each box; they are rewritten in every
		/// handler's finally block, so a rejected edit reverts to the previous valid value.
		/// </summary>
		private string m_saveHour = "00";
		private string m_saveMin = "00";
		private string m_saveSec = "00";
		private string m_saveFrame = "00";

		private System.Windows.Forms.TextBox m_hourBox;
		private System.Windows.Forms.TextBox m_minBox;
		private System.Windows.Forms.TextBox m_secBox;
		private System.Windows.Forms.TextBox m_frameBox;


		/// <summary>
		/// Leaves the frame bound at 0 until FrameRate is assigned.
		/// </summary>
		public SetPTSTimeCtrl()
		{
			InitControls();
		}

		/// <param name="frameRate"></param>
		public SetPTSTimeCtrl(int frameRate)
		{
			InitControls();

			m_frameRate = frameRate;
		}


		/// <summary>
		/// Creates and lays out the child controls
		/// </summary>
		private void InitControls()
		{
			//
			// SetPTSTimeCtrl
			//
			this.m_hourBox = new System.Windows.Forms.TextBox();
			this.m_minBox = new System.Windows.Forms.TextBox();
			this.m_secBox = new System.Windows.Forms.TextBox();
			this.m_frameBox = new System.Windows.Forms.TextBox();
			// Layout stays suspended while the four boxes are configured and added, and resumes at
			// the end of InitControls.
			this.SuspendLayout();
//
			// m_hourBox
//
			this.m_hourBox.BackColor = SystemColors.ControlLightLight;
			this.m_hourBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_hourBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            // Boxes sit at x 9, 49, 86 and 124, in the gaps between the colons of the label text
            // set further down.
            this.m_hourBox.Location = new System.Drawing.Point(9, 3);
			// MaxLength limits typed input to two digits, so hours can reach 99 because the hours
			// handler has no upper clamp.
			this.m_hourBox.MaxLength = 2;
            this.m_hourBox.Name = "m_hourBox";
			this.m_hourBox.Size = new System.Drawing.Size(31, 14);
			this.m_hourBox.TabIndex = 1;
			this.m_hourBox.Text = "00";
			this.m_hourBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// Assigning an empty ContextMenu replaces the text box's default edit menu, so
			// right-click offers no paste.
			this.m_hourBox.ContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_hourBox.TextChanged += new System.EventHandler(this.m_hourBox_TextChanged);
			this.m_hourBox.KeyPress += new KeyPressEventHandler(this.TextBoxKeyPress);
			// m_minBox
//
			this.m_minBox.BackColor = SystemColors.ControlLightLight;
			this.m_minBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_minBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_minBox.Location = new System.Drawing.Point(49, 3);
			this.m_minBox.MaxLength = 2;
            this.m_minBox.Name = "m_minBox";
			this.m_minBox.Size = new System.Drawing.Size(31, 14);
			this.m_minBox.TabIndex = 2;
			this.m_minBox.Text = "00";
			this.m_minBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_minBox.ContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_minBox.TextChanged += new System.EventHandler(this.m_minBox_TextChanged);
			this.m_minBox.KeyPress += new KeyPressEventHandler(this.TextBoxKeyPress);
			// m_secBox
//
			this.m_secBox.BackColor = SystemColors.ControlLightLight;
			this.m_secBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_secBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_secBox.Location = new System.Drawing.Point(86, 3);
			this.m_secBox.MaxLength = 2;
            this.m_secBox.Name = "m_secBox";
			this.m_secBox.Size = new System.Drawing.Size(31, 14);
			this.m_secBox.TabIndex = 3;
			this.m_secBox.Text = "00";
			this.m_secBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_secBox.ContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_secBox.TextChanged += new System.EventHandler(this.m_secBox_TextChanged);
			this.m_secBox.KeyPress += new KeyPressEventHandler(this.TextBoxKeyPress);
			// m_frameBox
//
			this.m_frameBox.BackColor = SystemColors.ControlLightLight;
			this.m_frameBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_frameBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_frameBox.Location = new System.Drawing.Point(124, 3);
			this.m_frameBox.MaxLength = 2;
            this.m_frameBox.Name = "m_frameBox";
			this.m_frameBox.Size = new System.Drawing.Size(31, 14);
			this.m_frameBox.TabIndex = 4;
			this.m_frameBox.Text = "00";
			this.m_frameBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_frameBox.ContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_frameBox.TextChanged += new System.EventHandler(this.m_frameBox_TextChanged);
			this.m_frameBox.KeyPress += new KeyPressEventHandler(this.TextBoxKeyPress);
			// m_baseLabel
//
			this.Controls.Add(this.m_hourBox);
			this.Controls.Add(this.m_minBox);
			this.Controls.Add(this.m_secBox);
			this.Controls.Add(this.m_frameBox);
			this.BackColor = SystemColors.ControlLightLight;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Size = new System.Drawing.Size(161, 20);
			this.TabIndex = 0;
			this.Name = "m_baseLabel";
			// The spaces push the colons between the boxes, and BottomRight alignment lines them
			// up with the boxes' text.
			this.Text = "        :        :        :";
			this.TextAlign = ContentAlignment.BottomRight;
			// Leave reports an edit even when the user never presses Enter.
			this.Leave += new System.EventHandler(this.SetPTSTimeCtrl_Leave);
			this.ResumeLayout(false);
		}


		/// <summary>
		/// Assigns the timecode
		/// </summary>
		/// <param name="time"></param>
		public void SetTime(string time)
		{
			// Any string shorter than 11 characters shows "--" in every box as an unset marker;
			// e.g. "" gives "--:--:--:--".
			if (time.Length < 11)
			{
				this.m_hourBox.Text = "--";
				this.m_minBox.Text = "--";
				this.m_secBox.Text = "--";
				this.m_frameBox.Text = "--";
				return;
			}

			// Fields are read at offsets 0, 3, 6 and 9, and the characters at 2, 5 and 8 are
			// skipped whatever they are; each assignment runs the box's TextChanged handler, so
			// "00:75:00:00" shows 59 minutes.
			this.m_hourBox.Text = time.Substring(0, 2);
			this.m_minBox.Text = time.Substring(3, 2);
			this.m_secBox.Text = time.Substring(6, 2);
			this.m_frameBox.Text = time.Substring(9, 2);
		}

		/// <summary>
		/// Gets the timecode
		/// </summary>
		/// <returns></returns>
		public string GetTime()
		{
			// Empty or "--" boxes are rewritten to "00" on screen as well, so the Convert calls
			// below never see them.
			if (this.m_hourBox.Text.Length == 0
				|| this.m_hourBox.Text == "--")
			{
				this.m_hourBox.Text = "00";
			}
			if (this.m_minBox.Text.Length == 0 ||
				this.m_minBox.Text == "--")
			{
				this.m_minBox.Text = "00";
			}
			if (this.m_secBox.Text.Length == 0 ||
				this.m_secBox.Text == "--")
			{
				this.m_secBox.Text = "00";
			}
			if (this.m_frameBox.Text.Length == 0 ||
				this.m_frameBox.Text == "--")
			{
				this.m_frameBox.Text = "00";
			}

			string kannping = "";
			// Each field is parsed and padded to two digits, e.g. boxes "7", "5", "0", "12" give
			// "07:05:00:12".
			kannping = Convert.ToInt32(this.m_hourBox.Text).ToString("D2")
				+ ":" + Convert.ToInt32(this.m_minBox.Text).ToString("D2")
				+ ":" + Convert.ToInt32(this.m_secBox.Text).ToString("D2")
				+ ":" + Convert.ToInt32(this.m_frameBox.Text).ToString("D2");

			return kannping;
		}

		/// <summary>
		/// Hour TimeCode TextChange
		/// </summary>
		private void m_hourBox_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (this.m_hourBox.Text.Length > 0
					&& this.m_hourBox.Text != "--")
				{
					// The result is discarded; the call only makes non-numeric text throw so the
					// catch restores m_saveHour.
					Convert.ToInt32(this.m_hourBox.Text);
				}
			}
			catch
			{
				this.m_hourBox.Text = this.m_saveHour;
			}
			finally
			{
				this.m_saveHour = this.m_hourBox.Text;
			}
		}

		/// <summary>
		/// Min TimeCode TextChange
		/// </summary>
		private void m_minBox_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// Convert runs only after the empty and "--" checks, so those two values pass
				// through unchanged.
				if (this.m_minBox.Text.Length > 0
					&& this.m_minBox.Text != "--"
					&& 59 < Convert.ToInt32(this.m_minBox.Text)
					)
				{
					// Assigning "59" re-enters this handler, which accepts it, so "75" ends as
					// "59" with m_saveMin also "59".
					this.m_minBox.Text = "59";
				}
			}
			catch
			{
				this.m_minBox.Text = this.m_saveMin;
			}
			finally
			{
				// Runs after the clamp or the restore, so the saved value is always the text left
				// in the box.
				this.m_saveMin = this.m_minBox.Text;
			}
		}

		/// <summary>
		/// Sec TimeCode TextChange
		/// </summary>
		private void m_secBox_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (this.m_secBox.Text.Length > 0
					&& this.m_secBox.Text != "--"
					&& 59 <  Convert.ToInt32(this.m_secBox.Text)
					)
				{
					// Same clamp as minutes, e.g. "60" becomes "59".
					this.m_secBox.Text = "59";
				}
			}
			catch
			{
				this.m_secBox.Text = this.m_saveSec;
			}
			finally
			{
				this.m_saveSec = this.m_secBox.Text;
			}
		}

		/// <summary>
		/// Frame TimeCode TextChange
		/// </summary>
		private void m_frameBox_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (this.m_frameBox.Text.Length > 0
					&& this.m_frameBox.Text != "--"
					&& m_frameRate < Convert.ToInt32(this.m_frameBox.Text)
					)
				{
					this.m_frameBox.Text = this.m_frameRate.ToString();
				}
			}
			catch
			{
				this.m_frameBox.Text = this.m_saveFrame;
			}
			finally
			{
				this.m_saveFrame = this.m_frameBox.Text;
			}
		}


		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextBoxKeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter.
			if (e.KeyChar == '\r') 
			{
				// Enter is not marked handled, so the key still reaches the text box after the
				// event is raised.
				if (null != ChangePTSTime)
				{
					ChangePTSTime();
				}
			}
			// Numeric.
			else if ('0' <= e.KeyChar && e.KeyChar <= '9')
			{
			}
			// BackSpace
			else if (e.KeyChar == '\b')
			{
			}
			else
			{
				// Marking the key handled keeps it out of the box, so only digits, Backspace and
				// Enter are typed.
				e.Handled = true;
			}
		}

		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SetPTSTimeCtrl_Leave(object sender, System.EventArgs e)
		{
			// Raised even if no box was edited while the control had focus.
			if (null != ChangePTSTime)
			{
				ChangePTSTime();
			}
		}


	}
}
