/*
 * Asks the user whether an object that other objects still refer to may be deleted.
 * IsDeletionOfRefObject fetches the referrers from the project manager and returns true at once
 * when there are none or the object is a ClipInfo. Otherwise it fills the list view and shows the
 * form modally, and the OK or Cancel handler sets m_isOK, which becomes the result. The "Apply to
 * all" box sets a field that makes later calls on the same instance reuse the last answer without
 * showing the form. Column clicks install a ListViewItemComparer, and SetResource builds an
 * ImageList whose order must match the IconIndex enum that GetIconIndex returns.
 */
using System;
using QuareTor.Resource;
using QuareTor.Environment;
using QuareTor.Common;
using QuareTor.Common.Error;

namespace QuareTor.UI.Common
{
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// DeleteReferencedObjectDlg の概要の説明です。
	/// </summary>
	public class DeleteReferencedObjectDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.CheckBox chk_DialogDisp;
		private System.Windows.Forms.ListView liv_RefObj;
		private System.Windows.Forms.Button btn_OK;
		/// <summary>
		/// Set only by the constructor and used for both the reference lookup and the row names, so
		/// it must be non-null before IsDeletionOfRefObject is called.
		/// </summary>
		private QuareTor.Client.ProjectManager.ProjectMng m_prgMng;
		private System.Windows.Forms.Label lbl_DeleteMsg;
		private System.Windows.Forms.Label lbl_DeleteObjName;
		private System.Windows.Forms.Label lbl_DeleteObjIDType;
		/// <summary>
		/// 個別にダイアログ表示するかどうか。falseのとき個別にダイアログ表示。
		/// </summary>
		private bool m_isDispDialog = false;
		/// <summary>
		/// OKボタンが押されたかどうか。
		/// </summary>
		private bool m_isOK = false;
		/// <summary>
		/// 参照しているオブジェクトリスト
		/// </summary>
		private System.Collections.Hashtable m_refObjectList = new Hashtable();
		/// <summary>
		/// 参照しているオブジェクトリストの並び順を保存する
		/// </summary>
		private System.Windows.Forms.SortOrder m_sortOrder = System.Windows.Forms.SortOrder.Ascending;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DeleteReferencedObjectDlg(QuareTor.Client.ProjectManager.ProjectMng prgMng)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// InitializeComponent must run before SetResource, because SetResource assigns the
			// image list to liv_RefObj, which is created there.
			m_prgMng = prgMng;
			SetResource();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not when called from
			// the finalizer.
			if( disposing )
			{
				if (components != null) 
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
			this.liv_RefObj = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.chk_DialogDisp = new System.Windows.Forms.CheckBox();
			this.lbl_DeleteMsg = new System.Windows.Forms.Label();
			this.lbl_DeleteObjName = new System.Windows.Forms.Label();
			this.lbl_DeleteObjIDType = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// liv_RefObj
			// 
			this.liv_RefObj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.liv_RefObj.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader1,
																						 this.columnHeader2,
																						 this.columnHeader3});
			this.liv_RefObj.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.liv_RefObj.FullRowSelect = true;
			this.liv_RefObj.GridLines = true;
			this.liv_RefObj.Location = new System.Drawing.Point(8, 64);
			this.liv_RefObj.MultiSelect = false;
			this.liv_RefObj.Name = "liv_RefObj";
			this.liv_RefObj.Size = new System.Drawing.Size(448, 320);
			this.liv_RefObj.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.liv_RefObj.TabIndex = 3;
			this.liv_RefObj.View = System.Windows.Forms.View.Details;
			this.liv_RefObj.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.liv_RefObj_ColumnClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 234;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "ID";
			this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader2.Width = 47;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "ObjectType";
			this.columnHeader3.Width = 163;
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_OK.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn_OK.Location = new System.Drawing.Point(312, 392);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(64, 32);
			this.btn_OK.TabIndex = 0;
			this.btn_OK.Text = "OK";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn_Cancel.Location = new System.Drawing.Point(384, 392);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(64, 32);
			this.btn_Cancel.TabIndex = 1;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// chk_DialogDisp
			// 
			this.chk_DialogDisp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chk_DialogDisp.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chk_DialogDisp.Location = new System.Drawing.Point(24, 396);
			this.chk_DialogDisp.Name = "chk_DialogDisp";
			this.chk_DialogDisp.Size = new System.Drawing.Size(264, 20);
			this.chk_DialogDisp.TabIndex = 4;
			this.chk_DialogDisp.Text = "Apply to all";
			this.chk_DialogDisp.CheckedChanged += new System.EventHandler(this.chk_DialogDisp_CheckedChanged);
			// 
			// lbl_DeleteMsg
			// 
			this.lbl_DeleteMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbl_DeleteMsg.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_DeleteMsg.Location = new System.Drawing.Point(8, 40);
			this.lbl_DeleteMsg.Name = "lbl_DeleteMsg";
			this.lbl_DeleteMsg.Size = new System.Drawing.Size(448, 16);
			this.lbl_DeleteMsg.TabIndex = 8;
			this.lbl_DeleteMsg.Text = "is referred to the following objects, but may delete it?";
			// 
			// lbl_DeleteObjName
			// 
			this.lbl_DeleteObjName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbl_DeleteObjName.AutoSize = true;
			this.lbl_DeleteObjName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_DeleteObjName.Location = new System.Drawing.Point(8, 8);
			this.lbl_DeleteObjName.Name = "lbl_DeleteObjName";
			this.lbl_DeleteObjName.Size = new System.Drawing.Size(0, 18);
			this.lbl_DeleteObjName.TabIndex = 9;
			// 
			// lbl_DeleteObjIDType
			// 
			this.lbl_DeleteObjIDType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbl_DeleteObjIDType.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_DeleteObjIDType.Location = new System.Drawing.Point(8, 24);
			this.lbl_DeleteObjIDType.Name = "lbl_DeleteObjIDType";
			this.lbl_DeleteObjIDType.Size = new System.Drawing.Size(448, 16);
			this.lbl_DeleteObjIDType.TabIndex = 9;
			// 
			// DeleteReferencedObjectDlg
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(466, 434);
			this.Controls.Add(this.lbl_DeleteObjName);
			this.Controls.Add(this.lbl_DeleteMsg);
			this.Controls.Add(this.chk_DialogDisp);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.liv_RefObj);
			this.Controls.Add(this.lbl_DeleteObjIDType);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(472, 460);
			this.Name = "DeleteReferencedObjectDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Delete Referenced Object Dialog";
			this.ResumeLayout(false);

		}
		#endregion

		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			// m_isOK is what IsDeletionOfRefObject returns after ShowDialog comes back.
			m_isOK = true;
			// For a form shown with ShowDialog, Close only hides it and ends ShowDialog, so the
			// same instance can be filled and shown again on the next call.
			this.Close();
		}

		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			// btn_Cancel is also the form's CancelButton, so pressing Esc clicks it and runs this
			// handler as well.
			m_isOK = false;
			this.Close();
		}

		private void chk_DialogDisp_CheckedChanged(object sender, System.EventArgs e)
		{
			// The value is read only on the next call, so checking the box and then pressing
			// Cancel makes every later call return false without asking.
			m_isDispDialog = chk_DialogDisp.Checked;
		}

		// 削除可否を確認する
		public bool IsDeletionOfRefObject(string objectName, long objectId, ObjectType objType)
		{
			// The table maps a referring object's ID to its ObjectType; the property RefObjectList
			// returns this same table after the call.
			m_refObjectList = m_prgMng.GetRefInfoByRefObjectId(objectId, objType);

			if(m_refObjectList.Count == 0)
			{// リストが0の場合は削除できる
				// No referrers means nothing can be left dangling, so the dialog is skipped and
				// RefObjectList is empty.
				return true;
			}

			// This check runs after the lookup, so RefObjectList still holds the ClipInfo's
			// referrers even though deletion is allowed without asking.
			if(objType == ObjectType.ClipInfo)
			{
				// ClipInfoは共有しているのが普通なので
				// 除外
				return true;
			}
			
			// Once "Apply to all" has been checked, later calls skip the dialog and return
			// whatever m_isOK the last shown dialog left, so one answer covers every later
			// deletion made with this instance.
			if(m_isDispDialog == false)
			{// 個別にダイアログを表示する場合
				lbl_DeleteObjName.Text = objectName;
				// The ID and type go on a separate label below the bold name, for example "(ID =
				// 12, ObjectType = PlayItem)".
				lbl_DeleteObjIDType.Text = "(ID = " + objectId.ToString() + ", ObjectType = " + objType.ToString() + ")";

				// Cleared each time because one dialog instance can be shown for several deletions
				// in turn.
				liv_RefObj.Items.Clear();
				// Each key is cast to long, so the table's keys must be boxed longs or the loop
				// throws InvalidCastException; Hashtable order is not defined, so rows end up
				// ordered by the list view's own sorting or by a comparer left from an earlier
				// column click.
				foreach(long id in m_refObjectList.Keys)
				{
					System.Windows.Forms.ListViewItem li = new ListViewItem();
					// Add(string) creates the row with the referrer's name as the first column;
					// the item it returns is the one kept and filled in.
					li = liv_RefObj.Items.Add(m_prgMng.GetObjectName(id));
					li.SubItems.Add(id.ToString());
					// The table value is an ObjectType, so ToString gives the enum member name
					// shown in the third column, and the cast below depends on the same type.
					li.SubItems.Add(m_refObjectList[id].ToString());
					// The list view font is bold, so each row is set to regular and only the
					// headers stay bold.
					li.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
					li.ImageIndex = this.GetIconIndex((ObjectType)m_refObjectList[id]);
				}

				m_isOK = false;
				// ShowDialog blocks until a button handler or the close box ends it; its
				// DialogResult is ignored because m_isOK carries the answer.
				this.ShowDialog();
			}
		
			// If the dialog is closed with the window's close box, neither button handler runs and
			// m_isOK stays false, as it is cleared before each showing.
			return m_isOK;
		}

		/// <summary>
		/// 列がクリックされたときに発生
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void liv_RefObj_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Sort direction is one shared toggle, not kept per column, so clicking a new column
			// flips the direction from whatever the last click left.
			if( SortOrder.Ascending == m_sortOrder)
			{
				// The field starts at Ascending, matching the designer's initial sort, so the
				// first click on any column sorts that column descending and the next click on any
				// column sorts ascending.
				m_sortOrder = SortOrder.Descending;	
			}
			else
			{
				m_sortOrder = SortOrder.Ascending;
			}
			// Assigning a new comparer makes the ListView sort again at once.
			liv_RefObj.ListViewItemSorter = new ListViewItemComparer(e.Column, m_sortOrder);
		}

		/// <summary>
		/// リソースの取得
		/// </summary>
		private void SetResource()
		{
			// Every icon is loaded at 16 pixels from the application's resource folder for the
			// list view's small-image mode.
			IconResource icon = new IconResource(AppEnv.ResourceFolderPath);
			ImageList imageList = new ImageList();
			// Images are added in IconIndex order, so each Add's position is its enum value: Epoch
			// is 0, DisplaySet 1 and so on up to NoImage at 24.
			imageList.Images.Add(icon.GetIcon("EpochIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("DisplaySetIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("PageIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("EffectIcon",IconResource.IconSize.Iconsize16));

			imageList.Images.Add(icon.GetIcon("CompositionObjectIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("BoGIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("ButtonIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("RegionStyleIcon",IconResource.IconSize.Iconsize16));
			
			imageList.Images.Add(icon.GetIcon("DialogRegionIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("DialogPresentationIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("RegionSubTitleIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("InteractiveGraphicsIcon",IconResource.IconSize.Iconsize16));
			
			imageList.Images.Add(icon.GetIcon("PresentionGraphicsIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("TextSTIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("PlayListIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("PlayItemIcon",IconResource.IconSize.Iconsize16));

			imageList.Images.Add(icon.GetIcon("SubPathIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("SubPlayItemIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("PlayListMarkIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("ClipIcon",IconResource.IconSize.Iconsize16));

			imageList.Images.Add(icon.GetIcon("FirstPlayBackIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("TopMenuIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("TitleIcon",IconResource.IconSize.Iconsize16));
			imageList.Images.Add(icon.GetIcon("MovieObjectIcon",IconResource.IconSize.Iconsize16));

			// Added last so its index, 24, equals IconIndex.NoImage, the fallback for types
			// without their own icon.
			imageList.Images.Add(icon.GetIcon("NoImageIcon",IconResource.IconSize.Iconsize16));

			// Row ImageIndex values set in IsDeletionOfRefObject index into this list.
			this.liv_RefObj.SmallImageList = imageList;
		}

		/// <summary>
		/// オブジェクトタイプからアイコンのインデックスを取得
		/// </summary>
		private int GetIconIndex(QuareTor.Common.ObjectType objectType)
		{
			// Every branch of the switch, including default, overwrites this starting value.
			DeleteReferencedObjectDlg.IconIndex index = DeleteReferencedObjectDlg.IconIndex.Epoch;
			switch(objectType)
			{
					//Epoch
				case ObjectType.IGEpoch :
				// IG and PG epochs share one icon, as do the two display-set types below.
				case ObjectType.PGEpoch :
					index = DeleteReferencedObjectDlg.IconIndex.Epoch;
					break;

					//DisplaySet
				case ObjectType.IGDisplaySet :
				case ObjectType.PGDisplaySet :
					index = DeleteReferencedObjectDlg.IconIndex.DisplaySet;
					break;

					//Page
				case ObjectType.IGPage :
					index = DeleteReferencedObjectDlg.IconIndex.Page;
					break;

				case ObjectType.IGPGCompositionObject :
					index = DeleteReferencedObjectDlg.IconIndex.CompositionObject;
					break;
					
					//Effect
				case ObjectType.IGEffect :
					index = DeleteReferencedObjectDlg.IconIndex.Effect;
					break;

					//BOG
				case ObjectType.IGButtonOverlapGroup :
					index = DeleteReferencedObjectDlg.IconIndex.BOG;
					break;

					//Button
				case ObjectType.IGButton :
					index = DeleteReferencedObjectDlg.IconIndex.Button;
					break;

					//RegionStyle
				case ObjectType.TextSTRegionStyle :
					index = DeleteReferencedObjectDlg.IconIndex.RegionStyle;
					break;

					//DialogRegion
				case ObjectType.TextSTDialogRegion :
					index = DeleteReferencedObjectDlg.IconIndex.DialogRegion;
					break;

					//DialogPresentation
				case ObjectType.TextSTDialogPresentation :
					index = DeleteReferencedObjectDlg.IconIndex.DialogPresentation;
					break;

					//RegionSubtitle
				case ObjectType.TextSTRegionSubtitle :
					index = DeleteReferencedObjectDlg.IconIndex.RegionSubTitle;
					break;

					//IG
				case ObjectType.IG :
					index = DeleteReferencedObjectDlg.IconIndex.IG;
					break;

					//PG
				case ObjectType.PG :
					index = DeleteReferencedObjectDlg.IconIndex.PG;
					break;

					//TextST
				case ObjectType.TextST :
					index = DeleteReferencedObjectDlg.IconIndex.TextST;
					break;

					//PlayList
				case ObjectType.PlayList :
					index = DeleteReferencedObjectDlg.IconIndex.PlayList;
					break;

				case ObjectType.PlayItem :
					index = DeleteReferencedObjectDlg.IconIndex.PlayItem;
					break;

				case ObjectType.SubPath :
					index = DeleteReferencedObjectDlg.IconIndex.SubPath;
					break;

				case ObjectType.SubPlayItem :
					index = DeleteReferencedObjectDlg.IconIndex.SubPlayItem;
					break;

				case ObjectType.PlayListMarkData :
					index = DeleteReferencedObjectDlg.IconIndex.PlayListMark;
					break;

				case ObjectType.ClipInfo :
					// ClipInfo referrers still get an icon here, even though deleting a ClipInfo
					// itself never shows the dialog.
					index = DeleteReferencedObjectDlg.IconIndex.ClipInfo;
					break;

					//TopMenu
				case ObjectType.FirstPlayback :
					index = DeleteReferencedObjectDlg.IconIndex.FirstPlayback;
					break;

				case ObjectType.TopMenu :
					index = DeleteReferencedObjectDlg.IconIndex.TopMenu;
					break;

				case ObjectType.Title :
					index = DeleteReferencedObjectDlg.IconIndex.Title;
					break;

				case ObjectType.MovieObject :
					index = DeleteReferencedObjectDlg.IconIndex.MovieObject;
					break;

				// Types with no icon of their own show the NoImage icon instead of failing.
				default:
					index = DeleteReferencedObjectDlg.IconIndex.NoImage;
					break;
			}
			// The enum value is the image position, for example Title gives 22 and any unlisted
			// type gives 24.
			return (int)index;
		}

		public Hashtable RefObjectList
		{
			// Holds the table from the latest IsDeletionOfRefObject call, including the ClipInfo
			// case; before any call it is the empty table from the field initializer.
			get { return m_refObjectList; }
		}

		/// <summary>
		/// ウィンドウスタイルにサイズ変更可能な枠を追加します。
		/// </summary>
		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				// The base parameters carry the FixedDialog style chosen in InitializeComponent,
				// and only the frame bit is added on top.
				CreateParams createParams = base.CreateParams;
				// The designer sets a fixed dialog border; adding this style makes the window
				// resizable, while MinimumSize keeps it from shrinking below 472 x 460.
				createParams.Style |= 0x40000; //WS_THICKFRAME
				return createParams;
			}
		}

		/// <summary>
		/// ImageListのインデックスと対応
		/// </summary>
		private enum IconIndex
		{
			/// <summary>
			/// Members take implicit values 0 to 24 in order, matching the Add order in
			/// SetResource; a new member needs an Add at the same position.
			/// </summary>
			Epoch,
			DisplaySet,
			Page,
			Effect,

			CompositionObject,
			BOG,
			Button,
			RegionStyle,

			DialogRegion,
			DialogPresentation,
			RegionSubTitle,
			IG,

			PG,
			TextST,
			PlayList,
			PlayItem,

			SubPath,
			SubPlayItem,
			PlayListMark,
			ClipInfo,

			FirstPlayback,
			TopMenu,
			Title,
			MovieObject,

			NoImage,
		}
	}

	/// <summary>
	/// ListView の並べ替え（ソート）ができるように定義したクラスを生成
	/// </summary>
	class ListViewItemComparer : IComparer
	{
		/// <summary>
		/// Index into SubItems, where 0 is the item text (Name), 1 is ID and 2 is ObjectType.
		/// </summary>
		private int col;
		private System.Windows.Forms.SortOrder m_sortOrder;
		
		/// <summary>
		/// 初期コンストラクタ
		/// </summary>
		public ListViewItemComparer()
		{
			// The default constructor leaves m_sortOrder at its default value, which is not
			// Ascending, so results come out reversed.
			col = 0;
		}

		/// <summary>
		/// リストビューの列を指定する
		/// </summary>
		/// <param name="column"></param>
		public ListViewItemComparer(int column, System.Windows.Forms.SortOrder sortOrder)
		{
			// The column comes from ColumnClickEventArgs.Column, so it is always an existing
			// column of liv_RefObj.
			col = column;
			m_sortOrder = sortOrder;
		}

		/// <summary>
		/// 文字列の比較を行う
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public int Compare(Object x, Object y)
		{
			// Starts at -1 so that only a completed comparison changes the result.
			int val = -1;

			try
			{
				// Column 1 is the ID column, compared as numbers so that 9 sorts before 10; text
				// comparison would put "10" first.
				if(col == 1)
				{
					// Text that is not a whole number, such as "abc", makes Convert.ToInt64 throw
					// FormatException, which the catch below turns into -1.
					long val1 = Convert.ToInt64(((ListViewItem)x).SubItems[col].Text);
					long val2 = Convert.ToInt64(((ListViewItem)y).SubItems[col].Text);
				
					if(val1 == val2)
					{
						val = 0;
					}
					else
					{
						// Only the sign matters to the sort, so ordering is reduced to -1 or 1,
						// for example 9 against 10 gives -1.
						val = (val1 > val2) ? 1 : -1;
					}
				}
				else
				{
					// Name and ObjectType columns use culture-sensitive string comparison.
					val = string.Compare(((ListViewItem)x).SubItems[col].Text,((ListViewItem)y).SubItems[col].Text);
				}
			}
			catch
			{
				// Any failure, such as a bad cast, a parse error or a missing subitem, reports x
				// before y even when both hold equal text.
				val = -1;
			}

			if(System.Windows.Forms.SortOrder.Ascending == m_sortOrder)
			{
				// Ascending returns the raw comparison; Descending and None both take the negated
				// branch.
				return val;
			}
			else
			{
				// Negating flips the order for descending; val is only -1, 0 or 1 here or a
				// string.Compare result, so negation cannot overflow.
				return -val;
			}
		}
	}
}
