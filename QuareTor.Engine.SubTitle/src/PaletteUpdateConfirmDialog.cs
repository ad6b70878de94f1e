/*
 * A fixed-size modal form that asks a yes/no question, with the question text taken from the
 * localized message resources. The two buttons carry DialogResult values, so ShowDialog returns
 * Yes or No without any click handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using QuareTor.Resource;

namespace QuareTor.Engine.SubTitle
{
    public class PaletteUpdateConfirmDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.ComponentModel.Container components = null;

        public PaletteUpdateConfirmDialog()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            // Set Application icon
            try
            {
                // If the icon file in the startup folder fails to load for any reason, the dialog
                // opens with no icon instead of failing.
                this.Icon = new System.Drawing.Icon(Path.Combine(QuareTor.Environment.AppEnv.AppStartUpPath, "01_Authring_48_32_16.ico"));
            }
            catch (Exception)
            {
                this.Icon = null;
            }

            // Set Localized resource
            this.label1.Text = MessageResourceAccessor.GetMessage("ReplacePalette_confirmation");
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(296, 23);
            this.label1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.DialogResult = ((System.Windows.Forms.DialogResult)(System.Windows.Forms.DialogResult.Yes));
            this.button1.Location = new System.Drawing.Point(320, 8);
            this.button1.Name = "button1";
            this.button1.TabIndex = 1;
            this.button1.Text = "Yes";
            // 
            // button2
            // 
            this.button2.DialogResult = ((System.Windows.Forms.DialogResult)(System.Windows.Forms.DialogResult.No));
            this.button2.Location = new System.Drawing.Point(320, 40);
            this.button2.Name = "button2";
            this.button2.TabIndex = 2;
            this.button2.Text = "No";
            // 
            // PaletteUpdateConfirmDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(410, 72);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.button2,
                                                                          this.button1,
                                                                          this.label1});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PaletteUpdateConfirmDialog";
            this.Text = "Palette Replacement Confirm Dialog";
            this.ResumeLayout(false);
        }
        #endregion

    }
}
