/*
 * Shows a settings window with a category tree on the left and one settings panel at a time on the
 * right. Given a SettingsManager, it builds one panel per registered path by creating the
 * registered panel type. It then stays in step with the manager through its Changed event, adding
 * or removing panels as settings are registered or unregistered. Each panel sits under a two-level
 * tree node (category, then item) whose Tag holds the panel. Panels that raise Validated are
 * collected; OK applies them and Cancel rejects them through ISettingPanel, and the list is
 * emptied afterwards.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace QuareTor.UI.Common.Settings
{
	public class SettingsDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TreeView tvCategory;
		private System.Windows.Forms.Panel pnlPlaceHolder;
		/// <summary>
		/// Panels that have raised Validated since the last apply or reject, each held once; only
		/// these are applied or rejected.
		/// </summary>
		private ArrayList m_validatedPanels;
		private SettingsManager m_settingsManager;
		private System.Windows.Forms.Label lblSeparator;

		#region Win32
		[DllImport("user32.dll" ,EntryPoint="SetWindowLong")]
		private static extern int SetWindowLong(IntPtr hwnd, int nIndex,int value);
		[DllImport("user32.dll" ,EntryPoint="GetWindowLong")]
		private static extern int GetWindowLong(IntPtr hwnd,int nIndex);

		private const int GWL_STYLE = -16;			// 获取窗口风格
		private const int TVS_SINGLEEXPAND = 0x400; // 树形视图风格：选中节点时只展开该节点
		#endregion

		// panels
		ArrayList m_panels;

		/// <summary>
		/// Adds the thick-frame window style on top of the FixedDialog border, giving the dialog a
		/// sizing frame; MinimumSize bounds how small it can get.
		/// </summary>
		protected override CreateParams CreateParams 
		{
			get
			{  
				CreateParams   cp   =   base.CreateParams;
				cp.Style   |=   (int)0x40000;    //   WS_THICKFRAME
				return   cp;
			}
		}

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SettingsDialog()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Both lists must exist before the manager constructor starts adding panels.
			m_panels = new ArrayList();
			m_validatedPanels = new ArrayList();
		}
		
		public SettingsDialog(SettingsManager settingsManager) : this()
		{
			m_settingsManager = settingsManager;

			// Builds panels for settings registered before the dialog was created; later
			// registrations arrive through Changed.
			SetUpPanelsFromSettingsManager(settingsManager);

			// 监听 SettingsManager 的变化
			m_settingsManager.Changed += new SettingsManagerEventHandler(m_settingsManager_Changed);
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(m_settingsManager != null)
				{
					// Removing a new delegate instance works because delegate equality compares
					// target and method, so this detaches the handler added in the constructor.
					m_settingsManager.Changed -= new SettingsManagerEventHandler(m_settingsManager_Changed);
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tvCategory = new System.Windows.Forms.TreeView();
			this.pnlPlaceHolder = new System.Windows.Forms.Panel();
			this.lblSeparator = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(456, 386);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(536, 386);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 25);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tvCategory
			// 
			this.tvCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.tvCategory.HideSelection = false;
			this.tvCategory.ImageIndex = -1;
			this.tvCategory.Indent = 24;
			this.tvCategory.Location = new System.Drawing.Point(8, 8);
			this.tvCategory.Name = "tvCategory";
			this.tvCategory.Scrollable = false;
			this.tvCategory.SelectedImageIndex = -1;
			this.tvCategory.Size = new System.Drawing.Size(176, 366);
			this.tvCategory.TabIndex = 2;
			this.tvCategory.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvCategory_AfterSelect);
			// 
			// pnlPlaceHolder
			// 
			this.pnlPlaceHolder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlPlaceHolder.BackColor = System.Drawing.SystemColors.Window;
			this.pnlPlaceHolder.Location = new System.Drawing.Point(192, 8);
			this.pnlPlaceHolder.Name = "pnlPlaceHolder";
			this.pnlPlaceHolder.Size = new System.Drawing.Size(432, 364);
			this.pnlPlaceHolder.TabIndex = 3;
			// 
			// lblSeparator
			// 
			this.lblSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblSeparator.BackColor = System.Drawing.SystemColors.ControlDark;
			this.lblSeparator.Location = new System.Drawing.Point(192, 372);
			this.lblSeparator.Name = "lblSeparator";
			this.lblSeparator.Size = new System.Drawing.Size(432, 3);
			this.lblSeparator.TabIndex = 5;
			// 
			// SettingsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(634, 420);
			this.Controls.Add(this.lblSeparator);
			this.Controls.Add(this.pnlPlaceHolder);
			this.Controls.Add(this.tvCategory);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(608, 456);
			this.Name = "SettingsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Settings";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SettingsDialog_Closing);
			this.Load += new System.EventHandler(this.SettingsDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Initialization and tear down
		private void SetUpPanelsFromSettingsManager(SettingsManager settingsManager)
		{
			string[] paths = settingsManager.GetAllPaths();
			foreach(string path in paths)
			{
				SetUpPanel(settingsManager, path);
			}
		}

		private void SetUpPanel(SettingsManager settingsManager, string path)
		{
			// The registered type is created by reflection with no arguments and cast to Control,
			// so it needs a public parameterless constructor and must derive from Control.
			Type settingPanelType = settingsManager.GetTypeOfSettingPanelByPath(path);
			Control panel = (Control)Activator.CreateInstance(settingPanelType);

			// Example: path "General/Fonts" splits into "General" and "Fonts", which become the
			// category node text and the item node text.
			string[] parts = settingsManager.ParsePath(path);

			AddPanel(panel, parts[0], parts[1]);
		}

		private void TearDownPanel(SettingsManager settingsManager, string path)
		{
			string[] parts = settingsManager.ParsePath(path);

			RemovePanel(parts[0], parts[1]);
		}
		#endregion

		#region Public Interface
		/// <summary>
		/// Adds a panel that is not tied to the manager; it is shown under category/itemName
		/// exactly like manager-built panels.
		/// </summary>
		public void AddPanel(Control panel, string category, string itemName)
		{
			AddPanelCore(panel, category, itemName, -1);
		}
		#endregion

		#region Internal Panel Operation
		private void AddPanelCore(Control panel, string category, string itemName, int order)
		{
			// The panel takes the placeholder's bounds and all four anchors, so it fills the
			// right-hand area and resizes with the dialog.
			m_panels.Add(panel);
			panel.Bounds = pnlPlaceHolder.Bounds;
			panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			// Hooking Validated is what puts the panel into the pending list once focus leaves it
			// after successful validation.
			panel.Validated += new EventHandler(panel_Validated);
			Controls.Add(panel);

			// If category/itemName already has a node, that node and its existing Tag are kept.
			AddCategoryNode(category, itemName, panel);
		}

		public void RemovePanel(string category, string itemName)
		{
			RemovePanelCore(category, itemName);
		}

		private void RemovePanelCore(string category, string itemName)
		{
			// Does nothing when either the category or the item is not in the tree.
			TreeNode categoryNode = FindCategoryNode(category);
			if(categoryNode == null) return;

			TreeNode node = FindNodeByText(categoryNode.Nodes, itemName);
			if(node == null) return;

			// The node's Tag is the panel, so the panel leaves both the panel list and the form.
			m_panels.Remove((Control)node.Tag);
			Controls.Remove((Control)node.Tag);

			categoryNode.Nodes.Remove(node);

			// Removing a category's last item also removes the category node.
			if(categoryNode.Nodes.Count == 0)
			{
				if(categoryNode.Parent != null)
				{
					categoryNode.Parent.Nodes.Remove(categoryNode);
				}
				else
				{
					tvCategory.Nodes.Remove(categoryNode);
				}
			}
		}
		#endregion

		#region Category Node Operations
		private void AddCategoryNode(string category, string itemName, object tag)
		{		
			// Categories are only top-level nodes and items only their children, matched by exact,
			// case-sensitive text.
			TreeNode categoryNode = FindCategoryNode(category);
			if(categoryNode == null)
			{
				categoryNode = new TreeNode(category);
				tvCategory.Nodes.Add(categoryNode);
			}

			TreeNode node = FindNodeByText(categoryNode.Nodes, itemName);

			if(node == null)
			{
				node = new TreeNode(itemName);
				node.Tag = tag;
				categoryNode.Nodes.Add(node);
			}
		}

		private TreeNode FindCategoryNode(string category)
		{
			return FindNodeByText(tvCategory.Nodes, category);
		}

		private TreeNode FindNodeByText(System.Collections.ICollection nodes, string name)
		{
			// Linear search returning the first node whose Text equals name, or null when none
			// matches.
			foreach(TreeNode node in nodes)
			{
				if(System.String.Equals(node.Text, name))
					return node;
			}
			return null;
		}
		#endregion

		/// <summary>
		/// Calls ApplySettings on each pending panel that implements ISettingPanel and skips the
		/// rest, then clears the list so a later OK or Cancel does not act on the same panels
		/// again.
		/// </summary>
		private void ApplyAllValidatedPanels()
		{
			foreach(Control control in m_validatedPanels)
			{
				ISettingPanel panel = control as ISettingPanel;
				if(panel != null)
				{
					panel.ApplySettings();
				}
			}

			m_validatedPanels.Clear();
			UpdateApplyButtonEnabled();
		}

		private void RejectAllValidatedPanels()
		{
			foreach(Control control in m_validatedPanels)
			{
				ISettingPanel panel = control as ISettingPanel;
				if(panel != null)
				{
					panel.RejectSettings();
				}
			}

			m_validatedPanels.Clear();
			UpdateApplyButtonEnabled();
		}

		private void UpdateApplyButtonEnabled()
		{
		}

		/// <summary>
		/// Only the chosen panel stays visible; BringToFront also lifts it above the other controls
		/// in z-order.
		/// </summary>
		private void BringPanelToFront(Control panel)
		{
			foreach(Control p in m_panels)
			{
				if(p != panel) p.Hide();
				else p.Show();
			}

			panel.BringToFront();
		}

		#region Event handlers
		private void SettingsDialog_Load(object sender, System.EventArgs e)
		{     
			// Reading Handle forces the tree's native window to exist, so its style can be read
			// and changed.
			IntPtr tvHwnd = tvCategory.Handle;
			int lStyle;

			lStyle = GetWindowLong(tvHwnd, GWL_STYLE);
			// TVS_SINGLEEXPAND makes selecting a node collapse the others, so one category is
			// expanded at a time.
			lStyle = lStyle |(int) TVS_SINGLEEXPAND;
			SetWindowLong(tvHwnd, GWL_STYLE, lStyle);

			// The placeholder only supplies bounds for panels, so it is hidden once they have been
			// laid out.
			pnlPlaceHolder.Visible = false;

			// Selecting the first category raises AfterSelect, which shows that category's first
			// panel.
			if (tvCategory.SelectedNode == null && tvCategory.GetNodeCount(false) > 0)
			{
				tvCategory.SelectedNode = tvCategory.Nodes[0];
			}

			m_validatedPanels.Clear();
			UpdateApplyButtonEnabled();
		}

		private void SettingsDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = false;
		}

		/// <summary>
		/// An item node shows its own panel; a category node shows the panel of its first item.
		/// </summary>
		private void tvCategory_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// 若选中的点为子节点
			if(e.Node.Parent != null)
			{
				Control control = e.Node.Tag as Control;
				if(control != null)
				{
					// 显示 Node 的 Panel(Node.Tag)
					BringPanelToFront(control);
				}
			}
			else if(e.Node.FirstNode != null)
			{
				Control control = e.Node.FirstNode.Tag as Control;
				if(control != null)
				{
					// 切换显示 Node 的 Panel(Node.FirstNode.Tag) 
					BringPanelToFront(control);
				}
			}
		}

		private void panel_Validated(object sender, System.EventArgs e)
		{
			// A panel validated several times is still applied or rejected once.
			if(!m_validatedPanels.Contains(sender))
			{
				m_validatedPanels.Add(sender);
			}

			UpdateApplyButtonEnabled();
		}

		private void btnApply_Click(object sender, System.EventArgs e)
		{
			ApplyAllValidatedPanels();
		}

		/// <summary>
		/// Cancel has CausesValidation off, so invalid input in a panel does not block it; the
		/// pending panels are rejected.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			RejectAllValidatedPanels();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			ApplyAllValidatedPanels();
		}

		private void m_settingsManager_Changed(object sender, SettingsManagerEventArgs e)
		{
			SettingsManager manager = sender as SettingsManager;

			// Registration builds a panel and tree node; unregistration removes them by the same
			// path.
			if(e.Reason == SettingsManagerEventReason.SettingRegistered)
			{
				SetUpPanel(manager, e.AffectedPath);
			}
			else if(e.Reason == SettingsManagerEventReason.SettingUnregistered)
			{
				TearDownPanel(manager, e.AffectedPath);
			}
		}
		#endregion
	} 

} // end namespace QuareTor.UI.Common.Settings
