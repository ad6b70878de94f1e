/*
 * Lets the user edit the extensions stored for each coding type in a SortedList that maps a type
 * name to an ArrayList of extension strings. The caller passes the list to the constructor, then
 * calls InitDialog, which fills the combo box with the keys and the list view with the chosen
 * type's extensions. Each combo change writes the list view back into the ArrayList of the type
 * being left before the new type's entries are shown. OK writes back the current type, sets IsOK
 * and closes. All writes go into the caller's own ArrayLists in place.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuareTor.UI.Common
{
	#region EditExtensionDlg
	/// <summary>
	/// This control is a editing the extention in Making Dialog
	/// </summary>
	public class EditExtensionDlg : System.Windows.Forms.Form
	{
		///<summary>new extension name when ext is add</summary>
		private const string DEFAULT_EXTNAME="New Extension";
		
		private System.Windows.Forms.ComboBox comb_CodingType;
		private System.Windows.Forms.Button btn_Add;
		private System.Windows.Forms.Button btn_Ok;
		private System.Windows.Forms.Button btn_Remove;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView list_Ext;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		
		/// <summary>selected type</summary>
		private string m_selectType;
		
		/// <summary>extention list</summary>		
		private SortedList m_extentionList;
		
		/// <summary>
		/// a flg shows if user click ok button or not.
		/// </summary>
		private bool m_isOk=false;
	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region EditExtensionDlg
		/// <summary>
		/// constructor
		/// </summary>
		public EditExtensionDlg(SortedList extentionList)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Only the reference is kept, so every write-back changes the caller's SortedList and
			// its ArrayLists directly.
			m_extentionList=extentionList;
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.comb_CodingType = new System.Windows.Forms.ComboBox();
			this.btn_Add = new System.Windows.Forms.Button();
			this.btn_Remove = new System.Windows.Forms.Button();
			this.btn_Ok = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.list_Ext = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// comb_CodingType
			// 
			this.comb_CodingType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comb_CodingType.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
			this.comb_CodingType.Location = new System.Drawing.Point(8, 24);
			this.comb_CodingType.Name = "comb_CodingType";
			this.comb_CodingType.Size = new System.Drawing.Size(232, 24);
			this.comb_CodingType.TabIndex = 1;
			this.comb_CodingType.SelectedIndexChanged += new System.EventHandler(this.comb_CodingType_SelectedIndexChanged);
			// 
			// btn_Add
			// 
			this.btn_Add.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btn_Add.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.btn_Add.Location = new System.Drawing.Point(160, 64);
			this.btn_Add.Name = "btn_Add";
			this.btn_Add.Size = new System.Drawing.Size(72, 23);
			this.btn_Add.TabIndex = 3;
			this.btn_Add.Text = "Add";
			this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
			// 
			// btn_Remove
			// 
			this.btn_Remove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btn_Remove.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.btn_Remove.Location = new System.Drawing.Point(160, 96);
			this.btn_Remove.Name = "btn_Remove";
			this.btn_Remove.Size = new System.Drawing.Size(72, 23);
			this.btn_Remove.TabIndex = 4;
			this.btn_Remove.Text = "Remove";
			this.btn_Remove.Click += new System.EventHandler(this.btn_Remove_Click);
			// 
			// btn_Ok
			// 
			this.btn_Ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btn_Ok.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.btn_Ok.Location = new System.Drawing.Point(88, 192);
			this.btn_Ok.Name = "btn_Ok";
			this.btn_Ok.Size = new System.Drawing.Size(72, 23);
			this.btn_Ok.TabIndex = 6;
			this.btn_Ok.Text = "OK";
			this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btn_Cancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.btn_Cancel.Location = new System.Drawing.Point(168, 192);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(72, 23);
			this.btn_Cancel.TabIndex = 7;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.TabIndex = 9;
			this.label1.Text = "CodingType";
			// 
			// list_Ext
			// 
			this.list_Ext.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.list_Ext.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeader1});
			this.list_Ext.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.list_Ext.HideSelection = false;
			this.list_Ext.LabelEdit = true;
			this.list_Ext.Location = new System.Drawing.Point(9, 58);
			this.list_Ext.Name = "list_Ext";
			this.list_Ext.Size = new System.Drawing.Size(135, 126);
			this.list_Ext.TabIndex = 10;
			this.list_Ext.View = System.Windows.Forms.View.Details;
			this.list_Ext.KeyDown += new System.Windows.Forms.KeyEventHandler(this.list_Ext_KeyDown);
			this.list_Ext.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.list_Ext_AfterLabelEdit);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Extension";
			this.columnHeader1.Width = 109;
			// 
			// EditExtensionDlg
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(250, 220);
			this.Controls.Add(this.list_Ext);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_Ok);
			this.Controls.Add(this.btn_Remove);
			this.Controls.Add(this.comb_CodingType);
			this.Controls.Add(this.btn_Add);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditExtensionDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Extension Dialog";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
		
		#region ExtentionList
		/// <summary>
		/// Returns the same list that was edited, so after the dialog closes it holds every change
		/// written back.
		/// </summary>
		public SortedList ExtentionList
		{
			get{return m_extentionList;}
			set{m_extentionList=value;}
		}
		#endregion
		#region IsOK
		public bool IsOK
		{
			get{return m_isOk;}
		}
		#endregion
		#region InitDialog
		/// <summary>
		/// Initialize this dialog
		/// </summary>
		/// <param name="selectType">Select type</param>
		public void InitDialog(string selectType)
		{
			// This is set before SelectedIndex is assigned below, because that assignment raises
			// SelectedIndexChanged, which writes the list view back into this type and then
			// reloads it.
			this.m_selectType=selectType;
			
			//set items to type combobox
			foreach(string type in m_extentionList.Keys)
			{
				comb_CodingType.Items.Add(type);
			}
			
			//find index
			int index=comb_CodingType.Items.IndexOf(selectType);
			// If selectType is not a key, nothing is loaded and the combo box keeps no selection.
			if(-1!=index)
			{
				//set items to extention listview
				ArrayList extlist=(ArrayList)m_extentionList[selectType];
				foreach(string extention in extlist)
				{
					this.list_Ext.Items.Add(extention);
				}
				
				//select type
				comb_CodingType.SelectedIndex=index;
			}
		}
		#endregion
		#region comb_Type_SelectedIndexChanged
		private void comb_CodingType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(null!=m_selectType && ""!=m_selectType)
			{
				UpdateExtentionList();
			}
			
			//update items of listview
			list_Ext.Items.Clear();
			// Each value in the SortedList must be an ArrayList of strings, or these casts throw.
			foreach(string extention in (ArrayList)m_extentionList[(string)comb_CodingType.SelectedItem])
			{
				list_Ext.Items.Add(extention);
			}
			
			// This is updated only after the write-back, so the save goes to the type being left.
			// For example, when switching from "A" to "B", the list view is saved into A, then
			// filled from B, and only then does m_selectType become "B".
			m_selectType=(string)comb_CodingType.SelectedItem;
		}
		#endregion
		#region btn_Add_Click
		private void btn_Add_Click(object sender, System.EventArgs e)
		{
			//add 
			if(null!=comb_CodingType.SelectedItem && ""!=(string)comb_CodingType.SelectedItem)
			{
				ListViewItem lvi=new ListViewItem(DEFAULT_EXTNAME);
				// The placeholder row opens straight into in-place editing. If it keeps the
				// placeholder text, UpdateExtentionList never saves it.
				list_Ext.Items.Add(lvi).BeginEdit();
			}
		}
		#endregion
		#region btn_Remove_Click
		private void btn_Remove_Click(object sender, System.EventArgs e)
		{
			//delete
			if(0!=list_Ext.SelectedIndices.Count)
			{
				RemoveExtention();
			}
		}
		#endregion
		#region btn_Ok_Click
		private void btn_Ok_Click(object sender, System.EventArgs e)
		{
			//make extentionlist
			UpdateExtentionList();
			
			// IsOK becomes true only here. Cancel closes the form through its DialogResult without
			// a final write-back.
			m_isOk=true;
			
			//close dialog
			Close();
		
		}
		#endregion
		#region btn_Cancel_Click
		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
		}
		#endregion
		#region list_Ext_KeyDown
		private void list_Ext_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Delete)
			{
				if(0!=list_Ext.SelectedIndices.Count)
				{
					RemoveExtention();
				}
			}
		}
		#endregion
		#region UpdateExtentionList
		/// <summary>
		/// Update extention list
		/// </summary>
		private void UpdateExtentionList()
		{
			// Nothing is written before a type has been chosen, or when the chosen type is not a
			// key.
			if(null==m_selectType || !m_extentionList.ContainsKey(m_selectType))
			{
				return;
			}
			((ArrayList)m_extentionList[m_selectType]).Clear();
			
			foreach( ListViewItem lvi in this.list_Ext.Items)
			{
				// Rows still holding the placeholder name are dropped.
				if(DEFAULT_EXTNAME!=lvi.Text)
				{
					((ArrayList)m_extentionList[m_selectType]).Add(lvi.Text);
				}
			}
		}
		#endregion
		#region list_Ext_AfterLabelEdit
		private void list_Ext_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			//if cancel edit is not done yet, want to check if my input data is valid or not
			if(null!=e.Label )
			{
				// e.Label is null when the edit is cancelled. e.Item is the edited row's index, so
				// the row is not compared with itself.
				if(null!=FindListViewItemByExtentionName(e.Label,e.Item) || false==ValidExtentionName(e.Label))
				{
					// Cancelling the edit puts the row's previous text back.
					e.CancelEdit=true;
				}
			}
		}
		#endregion
		#region ValidExtentionName
		/// <summary>
		/// check if the name is valid or not. 
		/// When bad charctor is input,this function return false and display warning message box.
		/// </summary>
		/// <param name="extName">new item name</param>
		/// <returns>true:valid name,false:invalid name</returns>
		public bool ValidExtentionName(string extName)
		{
			//null check
			if(null==extName)
			{
				return false;
			}
			
			//if input bad charctor, show warning message box and return false
			string subject="\\/:*?\"<>| ";	
			
			// The first forbidden character found shows the error box and stops the check.
			foreach(char ch in subject)
			{
					int temp=extName.IndexOf(ch);
					if(-1!=temp)
					{
						MessageBox.Show("The following characters cannot be used : \\ / : * ? \" < > |","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						return false;
					}
			}

			//input length check
			if(0==extName.Length ||255<=extName.Length)
			{
				// Only lengths from 1 to 254 pass. An empty or too-long name is rejected without
				// any message.
				return false;
			}
			
			return true;
		}
		#endregion
		/// <summary>
		/// listview item find follow listview item name
		/// </summary>
		/// <param name="extentionName">find name</param>
		/// <param name="index">index of the item to skip</param>
		/// <returns>if not find ,return null</returns>
		private ListViewItem FindListViewItemByExtentionName(string extentionName,int index)
		{
			// Both sides are lowered before comparing, so "TXT" counts as a duplicate of "txt".
			string text=extentionName.ToLower();
			for(int ii=0;ii<list_Ext.Items.Count;ii++)
			{
				if(ii!=index)
				{
					ListViewItem item=list_Ext.Items[ii];
					if(System.String.Equals(item.Text.ToLower(),text))
					{
						return item;
					}
				}
			}
			return null;
		}
		#region RemoveExtention
		/// <summary>
		/// remove selected extentions from extention list
		/// </summary>
		public void RemoveExtention()
		{
			//show confirm messagebox
			System.Windows.Forms.DialogResult result=MessageBox.Show(this,"Are you sure to remove selected extension(s)?","Confirm to remove",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			// Rows are removed only on Yes. The ArrayList changes only when UpdateExtentionList
			// next runs.
			if(DialogResult.Yes==result)
			{
				
				foreach(ListViewItem item in list_Ext.SelectedItems)
				{
					//remove extention from list
					list_Ext.Items.Remove(item);
				}
			}
		}
		#endregion
		
		
	}
	#endregion
}
