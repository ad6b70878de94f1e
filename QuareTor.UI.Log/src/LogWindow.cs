/*
 * A user control holding one docked RichTextBox. LogCtrl writes to it through SelectionColor,
 * SelectionFont, AppendText and Clear, and a context menu offers Clear and Copy. It also
 * implements the host's content and command interfaces: setting Title to a different value raises
 * TitleChanged. Command queries and executions are passed to a CommandHandlerHelper created with
 * this control. The attributed methods report Normal for the Edit commands.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

using QuareTor.UI.Common;
using QuareTor.UI.Common.Commands;
using QuareTor.Resource;
using QuareTor.Environment;


namespace QuareTor.UI.Log
{
	/// <summary>
	/// ログウィンド
	/// </summary>
	public class LogWindow : UserControl , 
		IUIConsole ,
		IUIContent ,
		ICommandHandler ,
		IUISelectionContainer
	{
        #region メンバ変数

        private System.ComponentModel.Container components = null;
        public ContextMenu m_logContextMenu;
        private RichTextBox m_logWindowTextBox;
        private MenuItem LogClear;
        private MenuItem LogCopy;

        // 他クラスとのメソッド連携用クラス
        private CommandHandlerHelper m_commandHandlerHelper;

    
        #endregion

        #region 公開メソッド
        /// <summary>
		/// ログウィンドウクラスのインスタンスを生成します。
		/// </summary>
		public LogWindow()
		{
            // コンポーネント初期化処理
			InitializeComponent();
            // Created after InitializeComponent and given this control; QueryCommandState and
            // ExecCommand forward to it.
            m_commandHandlerHelper = new CommandHandlerHelper( this );
        }
        #endregion

        #region " Component Designer generated code "

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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


        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.m_logWindowTextBox = new System.Windows.Forms.RichTextBox();
            this.m_logContextMenu = new System.Windows.Forms.ContextMenu();
            this.LogClear = new System.Windows.Forms.MenuItem();
            this.LogCopy = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // m_logWindowTextBox
            // 
            this.m_logWindowTextBox.ContextMenu = this.m_logContextMenu;
            this.m_logWindowTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_logWindowTextBox.HideSelection = false;
            this.m_logWindowTextBox.Location = new System.Drawing.Point(0, 0);
            this.m_logWindowTextBox.Name = "m_logWindowTextBox";
            this.m_logWindowTextBox.Size = new System.Drawing.Size(150, 100);
            this.m_logWindowTextBox.TabIndex = 0;
            this.m_logWindowTextBox.Text = "";
            this.m_logWindowTextBox.WordWrap = false;
            // 
            // m_logContextMenu
            // 
            this.m_logContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.LogClear,
            this.LogCopy});
            // 
            // LogClear
            // 
            this.LogClear.Index = 0;
            this.LogClear.Text = "Clear";
            this.LogClear.Click += new System.EventHandler(this.LogClear_Click);
            // 
            // LogCopy
            // 
            this.LogCopy.Index = 1;
            this.LogCopy.Text = "Copy";
            this.LogCopy.Click += new System.EventHandler(this.LogCopy_Click);
            // 
            // LogWindow
            // 
            this.Controls.Add(this.m_logWindowTextBox);
            this.Name = "LogWindow";
            this.Size = new System.Drawing.Size(150, -6);
            this.ResumeLayout(false);

        }
        #endregion

        #region delegate メソッド
        public Color SelectionColor
        {
            get { return this.m_logWindowTextBox.SelectionColor; }
            set
            {
                // Moving the caret to the end first makes the colour apply to the text appended
                // next, not to a range the user has selected. The getter reads whatever selection
                // is current.
                this.m_logWindowTextBox.SelectionStart = this.m_logWindowTextBox.TextLength;
                this.m_logWindowTextBox.SelectionColor = value;
            }
        }

        public Font SelectionFont
        {
            get { return this.m_logWindowTextBox.SelectionFont; }
            set
            {
                // Same caret move as SelectionColor, so the font applies to the next appended
                // text.
                this.m_logWindowTextBox.SelectionStart = this.m_logWindowTextBox.TextLength;
                this.m_logWindowTextBox.SelectionFont = value;
            }
        }

        public void AppendText(string text)
        {
            this.m_logWindowTextBox.AppendText(text);
            // Clearing the undo buffer after each append keeps logged lines out of the box's undo
            // history.
            this.m_logWindowTextBox.ClearUndo();
        }

        public void Clear()
        {
            this.m_logWindowTextBox.Clear();
        }

        private void LogClear_Click(object sender, EventArgs e)
        {
            this.Clear();
        }

        private void LogCopy_Click(object sender, EventArgs e)
        {
            // Copies only the current selection to the clipboard.
            this.m_logWindowTextBox.Copy();
        }
        #endregion

        #region ICommandHandler メンバ

        /// <summary>
        /// This and the three menu and toolbar sources return null, so the control supplies no
        /// command UI of its own.
        /// </summary>
        public object CommandSource
        {
            // コマンドは不要であり、nullを返す
            get { return null; }
        }

        public object MainMenuSource
        {
            get { return null; }
        }

        public object ToolbarsSource
        {
            get { return null; }
        }

        public object ContextMenusSource
        {
            get { return null; }
        }

        #endregion

        #region IUIContent メンバ

        public void OnGotUIContentReady(IAppCenter appCenter)
        {
        }

        public event EventHandler TitleChanged;
        private string m_title;

        public string Title
        {
            get { return m_title; }

            set {
                // string.Equals accepts null on either side, so TitleChanged fires only when the
                // value really changes; setting null twice, for example, raises nothing.
                if (!string.Equals(m_title, value)) {
                    m_title = value;
                    OnTitleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// TitleChangedイベントを発生させます。
        /// </summary>
        protected virtual void OnTitleChanged(EventArgs e)
        {
            // Checking for null avoids a call when no handler is subscribed.
            if (TitleChanged != null) {
                TitleChanged(this, e);
            }
        }

        #endregion

        #region ICommandHandler メンバ

        public void QueryCommandState(string command, string category, object argument, ref CommandState state)
        {
            // The helper is given the command, category and argument together with the state by
            // reference, so any state it sets reaches the caller.
            m_commandHandlerHelper.QueryCommandState(command, category, argument, ref state);
        }

        public void ExecCommand(string command, string category, object argument, ref object result, ref bool consumed)
        {
            m_commandHandlerHelper.ExecCommand(command, category, argument, ref result, ref consumed);
        }

        [CommandQueryStateMethod("Edit.Undo")]
        private CommandState CheckUndo()
        {
            return CommandState.Normal;
        }

        [CommandQueryStateMethod("Edit.Redo")]
        private CommandState CheckRedo()
        {
            return CommandState.Normal;
        }

        [CommandQueryStateMethod("Edit.Cut")]
        [CommandQueryStateMethod("Edit.Copy")]
        private CommandState CheckSelection()
        {
            return CommandState.Normal;
        }

        [CommandQueryStateMethod("Edit.Paste")]
        private CommandState CheckPaste()
        {
            return CommandState.Normal;
        }

        [CommandQueryStateMethod("Edit.Delete")]
        private CommandState CheckDelete()
        {
            return CommandState.Normal;
        }

        [CommandExecMethod("Edit.Copy")]
        private void DoCopy()
        {
        }

        [CommandExecMethod("Edit.Cut")]
        private void DoCut()
        {
        }

        [CommandExecMethod("Edit.Paste")]
        private void DoPaste()
        {
        }

        [CommandExecMethod("Edit.Delete")]
        private void DoDelete()
        {
        }
        #endregion

        #region IUIConsole メンバ

        public IUISelection Selection
        {
            get
            {
                return null;
            }
        }
        #endregion
    }
}
