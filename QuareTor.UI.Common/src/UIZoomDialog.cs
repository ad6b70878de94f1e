/*
 * Modal Windows Forms dialog that picks a zoom percentage from preset radio buttons or from a
 * typed number. A constructor seeds m_nowZoomValue and checks the matching preset button, or the
 * custom button with the value in the text box. Checking a preset writes its number into the text
 * box, and a key press in the box checks the custom button, so OK always reads the text box. OK
 * accepts whole numbers from 10 to 400 and closes with DialogResult.OK; otherwise it restores the
 * box and keeps the dialog open. ZoomValue reports the accepted value.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace QuareTor.UI.Common
{
	/// <summary>
	/// ‘{—¦Ý’èƒ_ƒCƒAƒƒO‚Å‚·B
	/// </summary>
	public class UIZoomDialog : System.Windows.Forms.Form
	{
		#region private constant
		/// <summary>
		/// Preset zoom percentages; 10 has no button and serves only as the lower bound when typed
		/// input is parsed.
		/// </summary>
		private const int    ZOOMVALUE_OF_400PER  = 400;
		private const int    ZOOMVALUE_OF_200PER  = 200;
		private const int    ZOOMVALUE_OF_100PER  = 100;
		private const int    ZOOMVALUE_OF_75PER   = 75;
		private const int    ZOOMVALUE_OF_50PER   = 50;
		private const int    ZOOMVALUE_OF_25PER   = 25;
		private const int    ZOOMVALUE_OF_10PER   = 10;
		private const string STRING_OF_FORMTITLE  = @"Zoom";
		private const string STRING_OF_GROUPTITLE = @"Zoom";
		/// <summary>
		/// Button captions; SetZoomValToTextBox matches a checked button's Text exactly against
		/// these, so a caption and its case label must stay equal.
		/// </summary>
		private const string STRING_OF_400PER     = @"400%";
		private const string STRING_OF_200PER     = @"200%";
		private const string STRING_OF_100PER     = @"100%";
		private const string STRING_OF_75PER      = @"75%";
		private const string STRING_OF_50PER      = @"50%";
		private const string STRING_OF_25PER      = @"25%";
		private const string STRING_OF_APPOINT    = @"Appoint:";
		private const string STRING_OF_PERCENT    = @"%";
		private const string STRING_OF_OK         = @"OK";
		private const string STRING_OF_CANCEL     = @"Cancel";
		#endregion

		#region private field
		private System.Windows.Forms.RadioButton    radioButton_400per;
		private System.Windows.Forms.RadioButton    radioButton_200per;
		private System.Windows.Forms.RadioButton    radioButton_100per;
		private System.Windows.Forms.RadioButton    radioButton_75per;
		private System.Windows.Forms.RadioButton    radioButton_50per;
		private System.Windows.Forms.RadioButton    radioButton_25per;
		private System.Windows.Forms.TextBox        textBox_Appoint;
		private System.Windows.Forms.RadioButton    radioButton_Appoint;
		private System.Windows.Forms.Button         button_OK;
		private System.Windows.Forms.Button         button_Cancel;
		private System.Windows.Forms.GroupBox       GroupBox_zoom;
		private System.Windows.Forms.Label          label_percent;
		/// <summary>
		/// Last accepted zoom value, set by a constructor and replaced only when OK accepts a typed
		/// or preset value; parsing failures fall back to it.
		/// </summary>
		private int                                 m_nowZoomValue = 0;
		private System.ComponentModel.Container     components = null;
		#endregion

		/// <summary>
		/// ˆø”–³‚¢ƒRƒ“ƒXƒgƒ‰ƒNƒ^
		/// </summary>
		public UIZoomDialog()
		{
			// InitDisplay must follow InitializeComponent because it writes to the controls
			// created there and replaces their designer texts with the constants.
			InitializeComponent();
			InitDisplay();
			m_nowZoomValue = ZOOMVALUE_OF_100PER;
			// Checking the 100% button fires radioButton_CheckedChanged, which writes 100 into the
			// text box.
			SelectZoomItem(ZOOMVALUE_OF_100PER);
		}

		/// <summary>
		/// ˆø”‚ ‚èƒRƒ“ƒXƒgƒ‰ƒNƒ^
		/// </summary>
		public UIZoomDialog(int zoomVal)
		{
			InitializeComponent();
			InitDisplay();

			m_nowZoomValue = zoomVal;
			// A value that is not a preset, such as 150, checks the custom button and puts "150"
			// in the text box; it is not range-checked here.
			SelectZoomItem(zoomVal);
		}
        
		/// <summary>
		/// –¢Žg—p‚ÌƒŠƒ\[ƒX‚ðƒNƒŠ[ƒ“ƒAƒbƒv‚µ‚Ü‚·B
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form ”z’u¶¬ ƒR[ƒh
		/// <summary>
		/// ƒfƒUƒCƒ“ ƒTƒ|[ƒg‚É•K—v‚Èƒƒ\ƒbƒh‚Å‚·B
		/// ‚±‚Ìƒƒ\ƒbƒh‚Ì“à—e‚ð
		/// ƒR[ƒh ƒGƒfƒBƒ^ ‚ÅC³‚µ‚È‚¢‚Å‚­‚¾‚³‚¢B
		/// </summary>
		private void InitializeComponent()
		{
			this.radioButton_400per = new System.Windows.Forms.RadioButton();
			this.radioButton_200per = new System.Windows.Forms.RadioButton();
			this.radioButton_100per = new System.Windows.Forms.RadioButton();
			this.radioButton_75per = new System.Windows.Forms.RadioButton();
			this.radioButton_50per = new System.Windows.Forms.RadioButton();
			this.radioButton_25per = new System.Windows.Forms.RadioButton();
			this.textBox_Appoint = new System.Windows.Forms.TextBox();
			this.radioButton_Appoint = new System.Windows.Forms.RadioButton();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.GroupBox_zoom = new System.Windows.Forms.GroupBox();
			this.label_percent = new System.Windows.Forms.Label();
			this.GroupBox_zoom.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioButton_400per
			// 
			this.radioButton_400per.Location = new System.Drawing.Point(8, 16);
			this.radioButton_400per.Name = "radioButton_400per";
			this.radioButton_400per.Size = new System.Drawing.Size(56, 16);
			this.radioButton_400per.TabIndex = 0;
			this.radioButton_400per.TabStop = true;
			this.radioButton_400per.Text = STRING_OF_400PER;
			this.radioButton_400per.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButton_200per
			// 
			this.radioButton_200per.Location = new System.Drawing.Point(8, 32);
			this.radioButton_200per.Name = "radioButton_200per";
			this.radioButton_200per.Size = new System.Drawing.Size(56, 16);
			this.radioButton_200per.TabIndex = 1;
			this.radioButton_200per.TabStop = true;
			this.radioButton_200per.Text = STRING_OF_200PER;
			this.radioButton_200per.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButton_100per
			// 
			this.radioButton_100per.Location = new System.Drawing.Point(8, 48);
			this.radioButton_100per.Name = "radioButton_100per";
			this.radioButton_100per.Size = new System.Drawing.Size(56, 16);
			this.radioButton_100per.TabIndex = 2;
			this.radioButton_100per.TabStop = true;
			this.radioButton_100per.Text = STRING_OF_100PER;
			this.radioButton_100per.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButton_75per
			// 
			this.radioButton_75per.Location = new System.Drawing.Point(8, 64);
			this.radioButton_75per.Name = "radioButton_75per";
			this.radioButton_75per.Size = new System.Drawing.Size(56, 16);
			this.radioButton_75per.TabIndex = 3;
			this.radioButton_75per.TabStop = true;
			this.radioButton_75per.Text = STRING_OF_75PER;
			this.radioButton_75per.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButton_50per
			// 
			this.radioButton_50per.Location = new System.Drawing.Point(8, 80);
			this.radioButton_50per.Name = "radioButton_50per";
			this.radioButton_50per.Size = new System.Drawing.Size(56, 16);
			this.radioButton_50per.TabIndex = 4;
			this.radioButton_50per.TabStop = true;
			this.radioButton_50per.Text = STRING_OF_50PER;
			this.radioButton_50per.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButton_25per
			// 
			this.radioButton_25per.Location = new System.Drawing.Point(8, 96);
			this.radioButton_25per.Name = "radioButton_25per";
			this.radioButton_25per.Size = new System.Drawing.Size(56, 16);
			this.radioButton_25per.TabIndex = 5;
			this.radioButton_25per.TabStop = true;
			this.radioButton_25per.Text = STRING_OF_25PER;
			this.radioButton_25per.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// textBox_Appoint
			// 
			this.textBox_Appoint.Location = new System.Drawing.Point(80, 112);
			this.textBox_Appoint.Name = "textBox_Appoint";
			this.textBox_Appoint.Size = new System.Drawing.Size(32, 19);
			this.textBox_Appoint.TabIndex = 7;
			this.textBox_Appoint.Text = "100";
			this.textBox_Appoint.WordWrap = false;
			this.textBox_Appoint.Enter += new System.EventHandler(this.textBox_Appoint_Enter);
			this.textBox_Appoint.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_Appoint_KeyDown);
			// 
			// radioButton_Appoint
			// 
			this.radioButton_Appoint.Location = new System.Drawing.Point(8, 112);
			this.radioButton_Appoint.Name = "radioButton_Appoint";
			this.radioButton_Appoint.Size = new System.Drawing.Size(72, 16);
			this.radioButton_Appoint.TabIndex = 6;
			this.radioButton_Appoint.TabStop = true;
			this.radioButton_Appoint.Text = STRING_OF_APPOINT;
			this.radioButton_Appoint.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// button_OK
			// 
			this.button_OK.Location = new System.Drawing.Point(8, 160);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(72, 24);
			this.button_OK.TabIndex = 9;
			this.button_OK.Text = STRING_OF_OK;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(88, 160);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(72, 24);
			this.button_Cancel.TabIndex = 10;
			this.button_Cancel.Text = STRING_OF_CANCEL;
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// GroupBox_zoom
			// 
			this.GroupBox_zoom.Controls.Add(this.radioButton_Appoint);
			this.GroupBox_zoom.Controls.Add(this.radioButton_400per);
			this.GroupBox_zoom.Controls.Add(this.radioButton_200per);
			this.GroupBox_zoom.Controls.Add(this.radioButton_100per);
			this.GroupBox_zoom.Controls.Add(this.radioButton_75per);
			this.GroupBox_zoom.Controls.Add(this.radioButton_50per);
			this.GroupBox_zoom.Controls.Add(this.radioButton_25per);
			this.GroupBox_zoom.Controls.Add(this.textBox_Appoint);
			this.GroupBox_zoom.Controls.Add(this.label_percent);
			this.GroupBox_zoom.Location = new System.Drawing.Point(8, 8);
			this.GroupBox_zoom.Name = "GroupBox_zoom";
			this.GroupBox_zoom.Size = new System.Drawing.Size(152, 144);
			this.GroupBox_zoom.TabIndex = 8;
			this.GroupBox_zoom.TabStop = false;
			this.GroupBox_zoom.Text = "”{—¦";
			// 
			// label_percent
			// 
			this.label_percent.Location = new System.Drawing.Point(112, 120);
			this.label_percent.Name = "label_percent";
			this.label_percent.Size = new System.Drawing.Size(16, 16);
			this.label_percent.TabIndex = 8;
			this.label_percent.Text = "%";
			// 
			// UIZoomDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(170, 192);
			this.Controls.Add(this.GroupBox_zoom);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.button_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UIZoomDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Zoom";
			this.GroupBox_zoom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region property
		/// <summary>
		/// Œ»Ý‚Ì‘{—¦’l î•ñ‚ð—˜—p‚Ü‚½‚Íƒ_ƒCƒAƒƒO‚ÅÝ’è‚Ý’è‚·‚é.
		/// </summary>
		/// <value>Œ»Ý‚Ì‘{—¦’l(min=10%,max=400%)</value>
		public int ZoomValue
		{
			// Returns the value accepted by OK, or the constructor's value if OK never succeeded,
			// as after Cancel.
			get{ return m_nowZoomValue; }
		}
		#endregion

		#region private method

		/// <summary>
		/// ƒ_ƒCƒAƒƒO‚Ì•\Ž¦‚ðÝ’è‚·‚é
		/// </summary>
		private void InitDisplay()
		{
			this .ShowInTaskbar        = false;
			// Turns off IME input for the number box, so its input goes straight to the digit
			// check.
			this .textBox_Appoint.ImeMode = System.Windows.Forms.ImeMode.Disable;

			this .Text                 = STRING_OF_FORMTITLE;
			this .GroupBox_zoom.Text   = STRING_OF_GROUPTITLE;
			this .radioButton_400per.Text = STRING_OF_400PER;
			this .radioButton_200per.Text = STRING_OF_200PER;
			this .radioButton_100per.Text = STRING_OF_100PER;
			this .radioButton_75per.Text  = STRING_OF_75PER;
			this .radioButton_50per.Text  = STRING_OF_50PER;
			this .radioButton_25per.Text  = STRING_OF_25PER;
			this .radioButton_Appoint.Text = STRING_OF_APPOINT;
			this .label_percent.Text   = STRING_OF_PERCENT;
			this .button_OK.Text       = STRING_OF_OK;
			this .button_Cancel.Text   = STRING_OF_CANCEL;
		}

		/// <summary>
		/// ‘{—¦Žw’èƒ_ƒCƒAƒƒO‚Ì‘I‘ðŽ˜‚ð‘I‘ð‚·‚é
		/// </summary>
		private void SelectZoomItem(int zoomVal)
		{
			// For a preset, the button's handler writes the same number into the text box. For any
			// other value the custom button is checked first and the text is set afterward,
			// because that button's handler only focuses the box.
			switch (zoomVal)
			{
			case ZOOMVALUE_OF_400PER : radioButton_400per.Checked = true; break;
			case ZOOMVALUE_OF_200PER : radioButton_200per.Checked = true; break;
			case ZOOMVALUE_OF_100PER : radioButton_100per.Checked = true; break;
			case ZOOMVALUE_OF_75PER  : radioButton_75per.Checked  = true; break;
			case ZOOMVALUE_OF_50PER  : radioButton_50per.Checked  = true; break;
			case ZOOMVALUE_OF_25PER  : radioButton_25per.Checked  = true; break;
			default                  :
				radioButton_Appoint.Checked = true;
				textBox_Appoint.Text = zoomVal.ToString();
				break;
			}
		}

		/// <summary>
		/// ‘I‘ð‚µ‚½ƒ‰ƒWƒIƒ{ƒ^ƒ“•\Ž¦—p•¶Žš—ñ‚©‚琔’l•¶Žš‚ðŽæ‚èo‚·
		/// </summary>
		/// <param name="zoomVal">ƒ‰ƒWƒIƒ{ƒ^ƒ“‚É•\Ž¦‚³‚ê‚é•¶Žš—ñ</param>
		/// <returns>void - </returns>
		private void SetZoomValToTextBox(string zoomVal)
		{
			// Maps a checked button's caption back to its number, so "75%" gives "75". The custom
			// caption matches no case, so the box keeps its text and gets focus for typing.
			switch (zoomVal)
			{
			case STRING_OF_400PER :textBox_Appoint.Text = ZOOMVALUE_OF_400PER.ToString(); break;
			case STRING_OF_200PER :textBox_Appoint.Text = ZOOMVALUE_OF_200PER.ToString(); break;
			case STRING_OF_100PER :textBox_Appoint.Text = ZOOMVALUE_OF_100PER.ToString(); break;
			case STRING_OF_75PER  :textBox_Appoint.Text = ZOOMVALUE_OF_75PER.ToString();  break;
			case STRING_OF_50PER  :textBox_Appoint.Text = ZOOMVALUE_OF_50PER.ToString();  break;
			case STRING_OF_25PER  :textBox_Appoint.Text = ZOOMVALUE_OF_25PER.ToString();  break;
			default               :textBox_Appoint.Select();  break;
			}
		}

		/// <summary>
		/// textboxã‚Ì‚Ì•¶Žš—ñ‚ð®”‚É•ÏŠ·‚·‚é
		/// </summary>
		/// <param name="zoomString">ƒeƒLƒXƒgƒ{ƒbƒNƒX‚É“ü—Í‚³‚ê‚Ä‚¢‚é‘{—¦‚Ì’l</param>
		/// <param name="zoomValue">ƒeƒLƒXƒgƒ{ƒbƒNƒX‚É“ü—Í‚³‚ê‚Ä‚¢‚é‘{—¦‚Ì’l(•ÏŠ·‚É¬Œ÷‚·‚é‚ÆL.2“ú~‚ÊÄ²­É‚É‹Áw”­Info.Fp”‚ª•Ô‚³‚ê‚é</param>
		/// <returns>true - •¶Žš—ñ‚ð®”’l‚É•ÏŠ·‚µ‚½ê‡/false - •¶Žš—ñ‚ð®”’l‚É•ÏŠ·‚Å‚«‚È‚©‚Á‚½ê‡</returns>
		private bool ConvertStringToInt(string zoomString, ref int zoomValue)
		{
			// Trimming first stops leading or trailing spaces from failing the digit test.
			zoomString = zoomString.Trim();

			//“ü—Í‚³‚ê‚½•¶Žš—ñ‚É”’l‚©‚çŒ©‚ÄŠY“–‚·‚é‚à‚Ì‚ª‚È‚¢‚©‚ñ‚·‚é
			string     strRegularExpression = @"[^0-9]";// Å‰‚ª”’l‚Åˆá‚Á‚½‚Ç‚Á‚©‚È‚¢‚©
			// Any character outside 0-9 fails the input, including a sign or a decimal point, so
			// "-5" and "1.5" are rejected.
			Match      checkMatch = Regex.Match(zoomString, strRegularExpression);
			// A string that is empty after trimming, such as only spaces, also fails; on each
			// failure zoomValue is reset to the current value.
			if ("" == zoomString || checkMatch.Success)
			{
				zoomValue = m_nowZoomValue;// •ÏŠ·‚Å‚«‚È‚¯‚ê‚Î¡‚Ì•¶Žš—ñ‚æ‚è
				return false;
			}

			//10`400‚Ì”’l‚©ŒŸˆõ‚·‚é
			int  result;
			try
			{
				// With only digits left, the one remaining failure is an overflow past Int32 from
				// a very long digit string, which the catch handles.
				result = Convert.ToInt32(zoomString);
				// Accepts 10 through 400 inclusive; 5 or 401 skip this and reach the final return
				// false with zoomValue left as the caller passed it.
				if (ZOOMVALUE_OF_10PER <= result && result <= ZOOMVALUE_OF_400PER)
				{
					zoomValue = result;
					return true;								
				}
			}
			catch
			{
				zoomValue = m_nowZoomValue;// •ÏŠ·‚Å‚«‚È‚¯‚ê‚Î¡‚Ì•¶Žš—ñ‚æ‚è
				return false;
			}
			return false;
		}
		#endregion

		#region component_event
		/// <summary>
		/// Shared by all seven radio buttons.
		/// </summary>
		private void radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			//ŒðŠ·«‚ð‚½‚à‚½‚¹‚é
			RadioButton itemObject = ((RadioButton)sender);
			// Unchecking the previous button also raises this event; only the newly checked button
			// updates the text box.
			if (itemObject.Checked)
				SetZoomValToTextBox(itemObject.Text);
		}

		private void button_OK_Click(object sender, System.EventArgs e)
		{
			// Seeded with the current value so that zoomval holds a defined value even if parsing
			// fails.
			int zoomval = m_nowZoomValue;
			if (string.Empty != textBox_Appoint.Text && true == ConvertStringToInt(textBox_Appoint.Text, ref zoomval))
			{
				// Only a value that parsed within 10 to 400 is stored, and setting DialogResult to
				// OK closes the modal dialog.
				m_nowZoomValue    = zoomval;
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				// Invalid input such as "abc" or "500" is replaced with the last accepted value,
				// and DialogResult.None keeps the dialog open.
				textBox_Appoint.Text = m_nowZoomValue.ToString();
				this.DialogResult = DialogResult.None;
			}
		}

		private void button_Cancel_Click(object sender, System.EventArgs e)
		{
			// The button also has DialogResult.Cancel set, and the form's CancelButton maps Escape
			// to it.
			this.DialogResult = DialogResult.Cancel;
		}

		private void textBox_Appoint_Enter(object sender, System.EventArgs e)
		{
			// Selecting all text on entry lets a typed value replace the old one.
			textBox_Appoint.SelectAll();
		}

		private void textBox_Appoint_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Any key press in the box, navigation keys included, checks the custom button; if it
			// was not already checked, its handler runs and focuses the box.
			radioButton_Appoint.Checked = true;
		}
		#endregion
	}
}
