/*
 * Shows a modal form with a SetPTSTimeCtrl for the sync start offset and OK and Cancel buttons.
 * The form reads FrameRate from the SyncSPISettingDlgIO it is given and writes Result and Offset
 * back to it. The constructor resets Result to false and shows 00:00:00:00. Only OK sets Result to
 * true and stores the entered time; Cancel or Escape just close the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuareTor.UI.Common
{
	public class SyncSPISettingDlg : System.Windows.Forms.Form
	{
		private SetPTSTimeCtrl m_SyncStartPTS;
		private System.Windows.Forms.Button m_BtnCancel;
		private System.Windows.Forms.Button m_BtnOK;
		private System.Windows.Forms.GroupBox m_GrpSyncPI;
		private System.Windows.Forms.GroupBox m_GrpSetTime;

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.m_BtnOK = new System.Windows.Forms.Button();
            this.m_BtnCancel = new System.Windows.Forms.Button();
            this.m_SyncStartPTS = new QuareTor.UI.Common.SetPTSTimeCtrl();
            this.m_GrpSyncPI = new System.Windows.Forms.GroupBox();
            this.m_GrpSetTime = new System.Windows.Forms.GroupBox();
            this.m_GrpSyncPI.SuspendLayout();
            this.m_GrpSetTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_BtnOK
            // 
            this.m_BtnOK.BackColor = System.Drawing.SystemColors.Control;
            this.m_BtnOK.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_BtnOK.Location = new System.Drawing.Point(34, 136);
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.TabIndex = 0;
            this.m_BtnOK.Text = "OK";
            this.m_BtnOK.Click += new System.EventHandler(this.m_BtnOK_Click);
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.m_BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_BtnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_BtnCancel.Location = new System.Drawing.Point(116, 136);
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.TabIndex = 1;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.Click += new System.EventHandler(this.m_BtnCancel_Click);
            // 
            // m_SyncStartPTS
            // 
            this.m_SyncStartPTS.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_SyncStartPTS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_SyncStartPTS.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SyncStartPTS.Location = new System.Drawing.Point(8, 24);
            this.m_SyncStartPTS.Name = "m_SyncStartPTS";
            this.m_SyncStartPTS.Size = new System.Drawing.Size(168, 20);
            this.m_SyncStartPTS.TabIndex = 0;
            this.m_SyncStartPTS.Text = "        :        :        :";
            this.m_SyncStartPTS.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // m_GrpSyncPI
            // 
            this.m_GrpSyncPI.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_GrpSyncPI.Location = new System.Drawing.Point(8, 8);
            this.m_GrpSyncPI.Name = "m_GrpSyncPI";
            this.m_GrpSyncPI.Size = new System.Drawing.Size(184, 56);
            this.m_GrpSyncPI.TabIndex = 2;
            this.m_GrpSyncPI.TabStop = false;
            this.m_GrpSyncPI.Text = "Sync PlayItem";
            // 
            // m_GrpSetTime
            // 
            this.m_GrpSetTime.Controls.Add(this.m_SyncStartPTS);
            this.m_GrpSetTime.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_GrpSetTime.Location = new System.Drawing.Point(8, 72);
            this.m_GrpSetTime.Name = "m_GrpSetTime";
            this.m_GrpSetTime.Size = new System.Drawing.Size(184, 56);
            this.m_GrpSetTime.TabIndex = 3;
            this.m_GrpSetTime.TabStop = false;
            this.m_GrpSetTime.Text = "Sync Start Offset PTS of PlayItem";
            // 
            // SyncSPISettingDlg
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.m_BtnCancel;
            this.ClientSize = new System.Drawing.Size(202, 168);
            this.Controls.Add(this.m_GrpSetTime);
            this.Controls.Add(this.m_BtnCancel);
            this.Controls.Add(this.m_BtnOK);
            this.Controls.Add(this.m_GrpSyncPI);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncSPISettingDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SubPlayItem Setting";
            this.Load += new System.EventHandler(this.SyncSPISettingDlg_Load);
            this.m_GrpSyncPI.ResumeLayout(false);
            this.m_GrpSetTime.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private SyncSPISettingDlgIO m_IOData;

		/// <summary>
		/// The IO object is shared with the caller, so values written here are what
		/// ShowSyncPISettingDialog reads after ShowDialog returns.
		/// </summary>
		public SyncSPISettingDlg(ref SyncSPISettingDlgIO IOData)
		{
			InitializeComponent();
			m_IOData = IOData;
			m_IOData.Result = false;

			// The frame bound is passed on before the initial time is set, so the frames box uses
			// the caller's limit from the start.
			m_SyncStartPTS.FrameRate = m_IOData.FrameRate;
			m_SyncStartPTS.SetTime("00:00:00:00");
		}

		private void SyncSPISettingDlg_Load(object sender, System.EventArgs e)
		{
			if (null != m_IOData.PlayItemList
				&& m_IOData.PlayItemList.Count > 0)
			{
				for (int i = 0; i < m_IOData.PlayItemList.Count; i++)
				{
					System.Object obj = m_IOData.PlayItemList[i];
					Type objType = obj.GetType();
					if (typeof(System.String) == objType)
					{
					}
				}
			}
		}

		private void m_BtnOK_Click(object sender, EventArgs e)
		{
			m_IOData.Result = true;
			// GetTime turns blank or "--" boxes into "00" before building the string, so the
			// caller parses a complete "HH:MM:SS:FF" value.
			m_IOData.Offset = m_SyncStartPTS.GetTime();
			this.Close();
		}
		private void m_BtnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

	}	
}
