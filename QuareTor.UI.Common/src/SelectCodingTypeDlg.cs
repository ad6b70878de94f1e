/*
 * Shows a modal, topmost dialog with a file name and a list of coding types supplied by the
 * caller, and lets the user pick one; the choice is read through ESType after the dialog closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace QuareTor.UI.Common
{
	/// <summary>
	/// SelectCodingTypeDlg の概要.
	/// </summary>
	public class SelectCodingTypeDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox comb_esTypeList;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label_FileName;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SelectCodingTypeDlg(String fileName)
		{
			InitializeComponent();

			this.label_FileName.Text = fileName;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.comb_esTypeList = new System.Windows.Forms.ComboBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label_FileName = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// comb_esTypeList
			// 
			this.comb_esTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comb_esTypeList.Font = new System.Drawing.Font("Arial", 9.75F);
			this.comb_esTypeList.Location = new System.Drawing.Point(8, 64);
			this.comb_esTypeList.Name = "comb_esTypeList";
			this.comb_esTypeList.Size = new System.Drawing.Size(232, 24);
			this.comb_esTypeList.TabIndex = 1;
			// 
			// btn_OK
			// 
			this.btn_OK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btn_OK.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.btn_OK.Location = new System.Drawing.Point(248, 64);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(72, 23);
			this.btn_OK.TabIndex = 6;
			this.btn_OK.Text = "OK";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 9.75F);
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(312, 16);
			this.label1.TabIndex = 7;
			this.label1.Text = "is related to two or more CodingTypes.";
			// 
			// label_FileName
			// 
			this.label_FileName.Font = new System.Drawing.Font("Arial", 9.75F);
			this.label_FileName.Location = new System.Drawing.Point(8, 8);
			this.label_FileName.Name = "label_FileName";
			this.label_FileName.Size = new System.Drawing.Size(312, 16);
			this.label_FileName.TabIndex = 7;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Arial", 9.75F);
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(312, 16);
			this.label2.TabIndex = 7;
			this.label2.Text = "Please select the generated CodingType. ";
			// 
			// SelectCodingTypeDlg
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(330, 100);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.comb_esTypeList);
			this.Controls.Add(this.label_FileName);
			this.Controls.Add(this.label2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectCodingTypeDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Select CodingType Dialog";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// ES_Types の設定
		/// </summary>
		public void SetESTypeList(ArrayList esTypeList)
		{
			// Every element must be a string, and the list must not be empty, because element 0
			// becomes the initial selection.
			foreach(String str in esTypeList)
			{
				this.comb_esTypeList.Items.Add(str);
			}
			// In a DropDownList combo box, setting Text selects the matching item added above.
			this.comb_esTypeList.Text = (String)esTypeList[0];
		}

		/// <summary>
		/// プロパティ ESType
		/// </summary>
		public String ESType
		{
			get{ return this.comb_esTypeList.Text; }
		}

		/// <summary>
		/// OK ボタン
		/// </summary>
		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			// The form has no control box, so this button, which is also the accept button, is how
			// the dialog is dismissed.
			this.Close();
		}
	}
}
