/*
 * Confirms whether a replaced still image's palette should be applied to a PG display set that
 * references the original image. The caller builds the dialog with the project manager and both
 * images, fills the labels through SetStillImageReferenceObjejct, shows it, then reads UpdateYes,
 * ApplyThisPG and ApplyAllPG. GetYUVPalette reads the replacement file and caches one palette per
 * colour mode, so repeated calls for PGs with the same mode reuse it.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using QuareTor.Resource;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.UI.ProgressBar;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Client.ProjectManager;
using QuareTor.Library;
using QuareTor.Environment;

namespace QuareTor.Engine.Data
{
	/// <summary>
	/// Summary description for PaletteUpdateConfirmDialog.
	/// </summary>
	public class PaletteUpdateConfirmDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button Yes;
		private System.Windows.Forms.Button No;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.CheckBox applyThisPG;
		private System.Windows.Forms.CheckBox applyAllPG;
		private System.Windows.Forms.Label message;
		private System.Windows.Forms.Label referred;
		private System.Windows.Forms.Label message_2;

		public bool ApplyThisPG
		{
			get {return this.applyThisPG.Checked;}
		}
		
		public bool ApplyAllPG
		{
			get {return this.applyAllPG.Checked;}
		}

		/// <summary>
		/// Cancel does not change this flag, so after Cancel it keeps its earlier value (false for
		/// a new dialog).
		/// </summary>
		public bool UpdateYes
		{
			get {return this.m_updateYes;}
		}
	    /// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		private ProjectMng m_pmng = null;
		private StillImage m_stillImage_notReplaced = null;
		private StillImage m_stillImage_replaced = null;
		/// <summary>
		/// Keyed by ColorMode; holds only palettes that were extracted successfully.
		/// </summary>
		private Hashtable m_yuvPaletteList;
		private bool	  m_updateYes = false;

		public PaletteUpdateConfirmDialog(ProjectMng pmng,StillImage stillImage_notReplaced,StillImage stillImage_replaced)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			m_pmng	= pmng;
			m_stillImage_notReplaced = stillImage_notReplaced;
			m_stillImage_replaced	 = stillImage_replaced;
			m_yuvPaletteList = new Hashtable();

			// If the icon file cannot be loaded, the form shows no icon instead of failing to
			// construct.
			try
			{
				this.Icon = new System.Drawing.Icon(	Path.Combine(AppEnv.AppStartUpPath, "01_Authring_48_32_16.ico"));
			}
			catch (Exception ex)
			{
				this.Icon = null;
			}
		}

		/// <summary>
		/// 使用されているリソースをすべてクリーンアップします。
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
			this.message = new System.Windows.Forms.Label();
			this.Yes = new System.Windows.Forms.Button();
			this.No = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.applyThisPG = new System.Windows.Forms.CheckBox();
			this.applyAllPG = new System.Windows.Forms.CheckBox();
			this.referred = new System.Windows.Forms.Label();
			this.message_2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// message
			// 
			this.message.Location = new System.Drawing.Point(24, 16);
			this.message.Name = "message";
			this.message.Size = new System.Drawing.Size(376, 32);
			this.message.TabIndex = 0;
			this.message.Text = "xxx is referred to .....";
			// 
			// Yes
			// 
			this.Yes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.Yes.Location = new System.Drawing.Point(432, 8);
			this.Yes.Name = "Yes";
			this.Yes.TabIndex = 1;
			this.Yes.Text = "Yes";
			this.Yes.Click += new System.EventHandler(this.Yes_Click);
			// 
			// No
			// 
			this.No.DialogResult = System.Windows.Forms.DialogResult.No;
			this.No.Location = new System.Drawing.Point(432, 40);
			this.No.Name = "No";
			this.No.TabIndex = 2;
			this.No.Text = "No";
			this.No.Click += new System.EventHandler(this.No_Click);
			// 
			// Cancel
			// 
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.Location = new System.Drawing.Point(256, 144);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new System.Drawing.Size(248, 23);
			this.Cancel.TabIndex = 3;
			this.Cancel.Text = "Cancel replacement (or update) of this asset";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// applyThisPG
			// 
			this.applyThisPG.Location = new System.Drawing.Point(24, 144);
			this.applyThisPG.Name = "applyThisPG";
			this.applyThisPG.Size = new System.Drawing.Size(216, 24);
			this.applyThisPG.TabIndex = 4;
			this.applyThisPG.Text = "Apply to all Composition's of this PG";
			this.applyThisPG.CheckedChanged += new System.EventHandler(this.applyThisPG_CheckedChanged);
			// 
			// applyAllPG
			// 
			this.applyAllPG.Location = new System.Drawing.Point(24, 168);
			this.applyAllPG.Name = "applyAllPG";
			this.applyAllPG.Size = new System.Drawing.Size(216, 24);
			this.applyAllPG.TabIndex = 5;
			this.applyAllPG.Text = "Apply to all Composition's of all PG's";
			this.applyAllPG.CheckedChanged += new System.EventHandler(this.applyAllPG_CheckedChanged);
			// 
			// referred
			// 
			this.referred.Location = new System.Drawing.Point(24, 48);
			this.referred.Name = "referred";
			this.referred.Size = new System.Drawing.Size(376, 48);
			this.referred.TabIndex = 6;
			// 
			// message_2
			// 
			this.message_2.Location = new System.Drawing.Point(24, 104);
			this.message_2.Name = "message_2";
			this.message_2.Size = new System.Drawing.Size(384, 16);
			this.message_2.TabIndex = 7;
			this.message_2.Text = "Are you sure...";
			// 
			// PaletteUpdateConfirmDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(522, 200);
			this.Controls.Add(this.message_2);
			this.Controls.Add(this.referred);
			this.Controls.Add(this.applyAllPG);
			this.Controls.Add(this.applyThisPG);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.No);
			this.Controls.Add(this.Yes);
			this.Controls.Add(this.message);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(300, 300);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PaletteUpdateConfirmDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Palette Replacement Confirm Dialog";
			this.ResumeLayout(false);

		}
		#endregion

		public AuthAppResult GetYUVPalette(PGAsset pg,out YUVPalette yuvPalette)
		{
			// The colour mode comes from the PG's video height, so PGs with the same height share
			// one cached palette.
			ColorMode yuvColorMode	= ColorCoefficient.GetColorModeByScanLine(pg.VideoHeight);

			if(m_yuvPaletteList.Contains(yuvColorMode))
			{
				yuvPalette	= (YUVPalette)m_yuvPaletteList[yuvColorMode];
			}
			else
			{
				yuvPalette	= new YUVPalette();
				
				StillImage stillImage_readFile = null;

				// Any coding type other than Still_PNG is read as TIFF.
				if(m_stillImage_replaced.CodingType == CodingType.Still_PNG)
					stillImage_readFile = new PngAsset(0,String.Empty,false,m_stillImage_replaced.FilePath);
				else
					stillImage_readFile = new TiffAsset(0,String.Empty,false,m_stillImage_replaced.FilePath);


				AuthAppResult ret = null;
				// On a read failure the read result is returned, and the out value is the empty
				// palette created above.
				if((ret=stillImage_readFile.ReadFile(stillImage_readFile.FilePath)).IsResultSuccess == false)
				{
					return ret;
				}
			
				stillImage_readFile.ColorMode = yuvColorMode;

				// A nonzero return means failure, and it is reported as Error.
				if(stillImage_readFile.GetPaletteData(out yuvPalette) != 0)
				{
					return new AuthAppResult( AuthAppResultCode.Error );
				}

				// The palette is cached only after extraction succeeds, so a failed colour mode is
				// read again on the next call.
				m_yuvPaletteList.Add(yuvColorMode,yuvPalette);

				// The image data is released once the palette has been taken out; the cached
				// palette stays in use.
				stillImage_readFile.FreeData();
				stillImage_readFile = null;
			}
			return new AuthAppResult( AuthAppResultCode.Success );
		}

		public void SetStillImageReferenceObjejct(PGAsset pg,PGDisplaySet displaySet)
		{
			// The epoch is found through the display set's parent ID, and the labels show the
			// original image name and the PG - epoch - display set path.
			PGEpoch epoch						= (PGEpoch)m_pmng.GetAsset(displaySet.ParentObjectID,ObjectType.PGEpoch);
			message.Text			= String.Format(MessageResourceAccessor.GetMessage("ReplacePalette_referred"),m_stillImage_notReplaced.Name);
			referred.Text			= String.Format("{0} - {1} - {2}",pg.Name,epoch.Name,displaySet.Name);
			message_2.Text			= MessageResourceAccessor.GetMessage("ReplacePalette_confirmation");
		}

		/// <summary>
		/// The Yes and No buttons also set DialogResult, so these handlers only record the choice
		/// for UpdateYes.
		/// </summary>
		private void Yes_Click(object sender, System.EventArgs e)
		{
			m_updateYes = true;
		}

		private void No_Click(object sender, System.EventArgs e)
		{
			m_updateYes = false;
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// The two check boxes exclude each other: checking one clears the other, and unchecking
		/// leaves the other as it is.
		/// </summary>
		private void applyThisPG_CheckedChanged(object sender, System.EventArgs e)
		{
			if(applyThisPG.Checked == true)
			{
				applyAllPG.Checked = false;
			}
		}

		private void applyAllPG_CheckedChanged(object sender, System.EventArgs e)
		{
			if(applyAllPG.Checked == true)
			{
				applyThisPG.Checked = false;
			}
		}




	}
}
