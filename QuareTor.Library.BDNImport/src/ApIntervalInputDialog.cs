/*
 * Dialog for editing an interval as an hh:mm:ss:ff time code while storing it as a PTS value. The
 * constructor turns the frame rate into a frame mode and shows the starting interval as text.
 * Pressing Enter or leaving the text box runs FixTimeCode. FixTimeCode parses the text with
 * CheckTimeCode, normalizes it for that frame mode and converts it to PTS. It then rewrites the
 * text box, so the text and APInterval stay in step. Bad input is flagged with the error icon and
 * leaves the previous value in place.
 */
using System;


namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// アクイジションポイント間隔の入力ダイアログです。
	/// </summary>
	public class APIntervalInputDialog : System.Windows.Forms.Form
	{
        private System.Windows.Forms.TextBox textBox_APInterval;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Label label_APInterval;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.ErrorProvider m_errorIcon;

        /// <summary>
        /// PTS value returned by APInterval. It changes only when FixTimeCode parses successfully,
        /// so after a rejected entry it still holds the last accepted interval.
        /// </summary>
        private ulong m_APInterval = 0;
        public ulong APInterval { get { return m_APInterval; } }
        private TCFrameMode m_frameMode;

        private System.ComponentModel.Container components = null;

        public APIntervalInputDialog( QuareTor.Objects.Asset.VideoFrameRate frameRate, ulong APInterval )
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

            m_APInterval = APInterval;
            // Every later conversion uses this frame mode, so the same digits can give a different
            // PTS at another frame rate.
            m_frameMode = QuareTor.Objects.Asset.VideoAsset.ConvertToTCFrameMode( frameRate );

            m_errorIcon = new System.Windows.Forms.ErrorProvider();
            m_errorIcon.ContainerControl = this;
            // A negative padding pulls the error icon in toward the text box instead of leaving a
            // gap beside it.
            m_errorIcon.SetIconPadding( textBox_APInterval, -10 );

            textBox_APInterval.Text = AssetGenerator.GetStringTimeCode( m_APInterval, frameRate, false );
		}
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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
		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.textBox_APInterval = new System.Windows.Forms.TextBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.label_APInterval = new System.Windows.Forms.Label();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox_APInterval
            // 
            this.textBox_APInterval.Location = new System.Drawing.Point(104, 56);
            this.textBox_APInterval.Name = "textBox_APInterval";
            this.textBox_APInterval.Size = new System.Drawing.Size(60, 19);
            this.textBox_APInterval.TabIndex = 0;
            this.textBox_APInterval.Text = "00:00:00:00";
            this.textBox_APInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_timeCode_KeyPress);
            this.textBox_APInterval.Leave += new System.EventHandler(this.textBox_timeCode_Leave);
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(72, 96);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(56, 23);
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "OK";
            // 
            // label_APInterval
            // 
            this.label_APInterval.Location = new System.Drawing.Point(40, 24);
            this.label_APInterval.Name = "label_APInterval";
            this.label_APInterval.Size = new System.Drawing.Size(208, 23);
            this.label_APInterval.TabIndex = 2;
            this.label_APInterval.Text = "Auto Encode Acquisition Point Interval";
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(144, 96);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(56, 23);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "Cancel";
            // 
            // APIntervalInputDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(272, 126);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.label_APInterval);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.textBox_APInterval);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "APIntervalInputDialog";
            this.Text = "Acquisition Point Interval";
            this.ResumeLayout(false);

        }
        #endregion         

        private void textBox_timeCode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Digits, backspace and ':' reach the box and every other key is swallowed. Enter is
            // swallowed too, but the separate check below still runs FixTimeCode for it.
            if( ( e.KeyChar >= '0' && e.KeyChar <= '9' ) || e.KeyChar == (char)System.Windows.Forms.Keys.Back || e.KeyChar == ':' )
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }

            if ( e.KeyChar == '\r' )
            {
                FixTimeCode();
            }
        }

        private void textBox_timeCode_Leave(object sender, System.EventArgs e)
        {
            FixTimeCode();
        }

        private void FixTimeCode()
        {
            QuareTor.Library.TimeCode tc = new TimeCode();            
            if( CheckTimeCode( textBox_APInterval.Text, ref tc ) )
            {
                // The parsed code is normalized before conversion, and the stored PTS and the
                // redisplayed text both come from this one normalized code.
                TimeCode newTc = TimeConverter.ConvertToValidTimeCode( tc, m_frameMode, false );
                m_APInterval = TimeConverter.TimeCodeToPTS( newTc, m_frameMode, false );

                textBox_APInterval.Text = String.Format( "{0:D2}:{1:D2}:{2:D2}:{3:D2}"
                    , newTc.Hours 
                    , newTc.Minutes
                    , newTc.Seconds
                    , newTc.Frames 
                    );
            }            
        } 

        private bool CheckTimeCode( string timeCode_str, ref QuareTor.Library.TimeCode timeCode )
        {
            string timeCode_str_trim = timeCode_str.Trim();
            // Blank text counts as success without touching timeCode, so the caller converts the
            // freshly constructed TimeCode.
            if (timeCode_str_trim.Length == 0)
                return true;
            string[] time_strs = null;
            // Colon form needs exactly three colons with up to two digits per field. Each field is
            // left-padded, so "1:2:3:4" becomes 01,02,03,04 and ":5::" becomes 00,05,00,00.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex( @"^[0-9]{0,2}:[0-9]{0,2}:[0-9]{0,2}:[0-9]{0,2}$" );
            if( regex.IsMatch(timeCode_str_trim) )
            {
                // hh:mm:ss:ff
                time_strs = timeCode_str_trim.Split(":".ToCharArray() );

                for( int index=0; index<time_strs.Length; index++ )
                {
                    time_strs[index] = time_strs[index].PadLeft(2, '0');

                }
            }
            else
            {
                // hhmmssff
                string timeCode_str_convert1 = timeCode_str.Replace(":", "").PadRight( 8, '0' );
                // Compact form drops the colons and right-pads to eight digits, so "0130" becomes
                // "01300000", which is 01:30:00:00. Text with two colons lands here too: "1:2:3"
                // becomes 12:30:00:00.
                if( timeCode_str_convert1.Length > 8
                    || System.Text.RegularExpressions.Regex.IsMatch( timeCode_str_trim, @"[^0-9:]" ) )
                {
                    m_errorIcon.SetError( textBox_APInterval, "Please input it by 00:00:00:00 or 00000000" );
                    return false;
                }

                char[] cs = timeCode_str_convert1.ToCharArray();
                object[]  cos = new object[cs.Length];
                for( int i=0; i<cs.Length; i++ )
                {
                    cos[i] = cs[i];
                }

                // Regroups the eight characters into four two-digit fields joined by colons, so
                // the split below always yields four parts.
                string timeCode_str_convert2 = String.Format( "{0}{1}:{2}{3}:{4}{5}:{6}{7}", cos );
                time_strs = timeCode_str_convert2.Split(":".ToCharArray() );
            }
            int[] times = new int[time_strs.Length];
            for( int index=0; index<times.Length; index++ )
            {
                times[index] = Int32.Parse( time_strs[index] );
            }

            if( times.Length != 4 )
            {
                m_errorIcon.SetError( textBox_APInterval, "Invalid Time Code" );
                return false;
            }
            timeCode.Hours = times[0];
            timeCode.Minutes = times[1];
            timeCode.Seconds = times[2];
            timeCode.Frames = times[3]; 
            return true;
        }
    }
}
