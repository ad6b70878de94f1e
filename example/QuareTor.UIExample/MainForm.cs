/*
 * Sets up the UI library around a single window. The constructor registers the form with ACU,
 * loads the environment and message resources, creates the project and event managers, lets
 * LogCtrl add its panes as tabs, and builds the command set and main menu from XML files beside
 * the executable. Menu items made by MenuHook run commands through the CommandManager, which has
 * this form as its static handler. The commands work on the project through EventMng and
 * ProjectMng and write their results to the log. A project named on the command line opens once
 * the window is first shown.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuareTor.Client.EventManager;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Environment;
using QuareTor.External.DWControl;
using QuareTor.External.MuxControl;
using QuareTor.Resource;
using QuareTor.UI.Common;
using QuareTor.UI.Common.Commands;
using QuareTor.UI.Common.Settings;
using QuareTor.UI.Log;

namespace QuareTor.UIExample
{
    /// <summary>
    /// Does the desktop host's part for the UI library: the main form is the app centre (IAppCenter,
    /// and IACUImpl for ACU), hosts the log window's panes, builds its menu from Commands.xml and
    /// MainMenu.xml, and opens the project named on the command line through EventMng.
    /// usage: QuareTor.UIExample [PROJECT_FILE]
    /// </summary>
    public class MainForm : Form, IAppCenter, IACUImpl
    {
        private readonly CommandManager m_commandManager = new CommandManager();
        private readonly TabControl m_logPanes = new TabControl();
        private readonly ProjectMng m_projectMng;
        private readonly EventMng m_eventMng;
        private string m_projectFilePath;

        [STAThread]
        static void Main(string[] args)
        {
            // With no argument the form starts without a project; a given path is made absolute
            // against the current directory.
            Application.Run(new MainForm(args.Length > 0 ? Path.GetFullPath(args[0]) : null));
        }

        public MainForm(string projectFilePath)
        {
            Text = "QuareTor UI example";
            ClientSize = new Size(900, 560);
            // Registers this form with ACU; its AppCenter and MainForm members below both return
            // this form.
            ACU.SetACUImpl(this);
            AppEnv.Init();
            MessageResourceAccessor.CreateMessageResource(AppEnv.ResourceFolderPath);

            m_projectMng = new ProjectMng();
            // EventMng works on the same ProjectMng that the commands below read from, and is
            // given this form.
            m_eventMng = new EventMng(m_projectMng, this);

            m_logPanes.Dock = DockStyle.Fill;
            Controls.Add(m_logPanes);
            // The log panes arrive through AddContent, each becoming a tab of m_logPanes, which
            // already exists as a field.
            new LogCtrl().InitializeEditors(this);

            // Both XML files are looked up beside the executable, not in the current directory.
            string dir = Path.GetDirectoryName(Application.ExecutablePath);
            m_commandManager.AddStaticCommandHandler(new CommandHandlerHelper(this));
            // A failing command is written to the Result log as an error, with its name and the
            // exception's message.
            m_commandManager.ExecCommandFailed += (s, e) =>
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, "{0}: {1}", e.Command, e.Exception.Message);
            // Commands are read before the menu is built because MenuHook takes a button's caption
            // from the command data when the menu XML gives none.
            new CommandReader(m_commandManager).ReadCommandsFromXmlFile(Path.Combine(dir, "Commands.xml"));
            MainMenuStrip = (MenuStrip)new MenuBuilder(new MenuHook(m_commandManager))
                .CreateMainMenuFromXmlFile(Path.Combine(dir, "MainMenu.xml"));
            // Added after the fill-docked panes, so docking places the menu at the top first and
            // the panes take the remaining area.
            Controls.Add(MainMenuStrip);

            if (projectFilePath != null)
            {
                // Opening waits for Shown, so the load runs with the window and its log panes
                // already on screen.
                Shown += (s, e) => OpenProject(projectFilePath);
            }
        }

        private AuthAppResultCode OpenProject(string path)
        {
            // The title and ProjectFilePath change only on Success; the result is logged either
            // way.
            AuthAppResultCode code = m_eventMng.LoadProject(path, AuthAppUIType.UI_TYPE_APP_CENTER).Code;
            if (code == AuthAppResultCode.Success)
            {
                m_projectFilePath = path;
                Text = "QuareTor UI example - " + path;
            }
            LogCtrl.OutPut(LogWindowType.Result, LogType.Info, "Open {0}: {1}", path, code);
            return code;
        }

        #region Commands (Commands.xml)
        [CommandExecMethod("File.Exit")]
        private void ExitCommand() { Close(); }

        [CommandExecMethod("Edit.RemovePlayLists")]
        private void RemovePlayListsCommand()
        {
            // Each play list is removed and logged on its own, so a failed removal does not stop
            // the rest.
            foreach (IAssetObject playList in m_projectMng.GetPlayListAll())
            {
                AuthAppResultCode code = m_eventMng.RemoveObject(playList, AuthAppUIType.UI_TYPE_TREE_STREAM).Code;
                LogCtrl.OutPut(LogWindowType.Result, LogType.Info, "Remove play list {0}: {1}", playList.Name, code);
            }
        }

        [CommandExecMethod("Tools.Mux")]
        private void MuxCommand() { new MuxController(this, m_eventMng, m_projectMng).Execute(); }

        [CommandExecMethod("Tools.DiscWriting")]
        private void DiscWritingCommand() { new DLController(m_projectMng).Execute(); }
        #endregion

        #region IAppCenter, IACUImpl: what the library calls
        /// <summary>
        /// Null until a project loads successfully.
        /// </summary>
        public string ProjectFilePath { get { return m_projectFilePath; } }

        // LogCtrl adds each log pane here and activates it when it writes a line.
        public void AddContent(IUIContent content, string key)
        {
            TabPage page = new TabPage(key);
            // Each content must be a Control, or the cast throws InvalidCastException.
            Control control = (Control)content;
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            m_logPanes.TabPages.Add(page);
        }

        public void ActivateContent(IUIContent content)
        {
            // Finds the tab through the control's parent, so this holds only for contents added by
            // AddContent.
            m_logPanes.SelectedTab = (TabPage)((Control)content).Parent;
        }

        public CommandManager CommandManager { get { return m_commandManager; } }
        IAppCenter IACUImpl.AppCenter { get { return this; } }
        Form IACUImpl.MainForm { get { return this; } }
        #endregion

        #region IAppCenter: not called by the library; this host has no editors or other contents
        /// <summary>
        /// Handlers are dropped on add, so neither event ever reaches a subscriber.
        /// </summary>
        public event ActiveEditorChangedEventHandler ActiveEditorChanged { add { } remove { } }
        public event ActiveContentChangedEventHandler ActiveContentChanged { add { } remove { } }
        public IUIEditor ActiveEditor { get { return null; } }
        public IUIContent ActiveContent { get { return null; } }
        public SettingsManager SettingsManager { get { return null; } }
        public IIconProvider IconProvider { get { return null; } }
        public void UpdateAllCommandUIStates() { }
        public void RegisterContextMenu(Control target, string key) { }
        public void ShowContent(IUIContent content) { }
        public void HideContent(IUIContent content) { }
        public void SetIconProvider(IIconProvider iconProvider) { }
        public void AddActiveContent(IUIContent content) { }
        public void DeleteActiveContent(IUIContent content) { }
        public void QueryCommandState(string command, string category, object argument, ref CommandState state) { }
        public void ExecCommand(string command, string category, object argument, ref object result, ref bool consumed) { }
        #endregion
    }

    /// <summary>
    /// Makes the menu items that MenuBuilder asks for: a popup per menu with children, an item
    /// per command that runs it through the CommandManager.
    /// </summary>
    internal class MenuHook : ICommandUIBuilderHook
    {
        private readonly CommandManager m_commandManager;
        /// <summary>
        /// Set by OnCreateMainMenu and cleared by Reset; Add needs it for top-level items, so the
        /// main menu must be created before them.
        /// </summary>
        private MenuStrip m_root;

        public MenuHook(CommandManager commandManager) { m_commandManager = commandManager; }

        public object RootObject { get { return m_root; } }

        public object OnCreateMainMenu(string rootKey, string caption)
        {
            m_root = new MenuStrip();
            return m_root;
        }

        public object OnCreatePopupMenu(string rootKey, string key, string caption, object parent,
            bool isFirstInGroup, int mergeOrder, object argument, bool allowMultiple)
        {
            // A popup without a caption shows its key.
            return Add(new ToolStripMenuItem(caption ?? key), parent, isFirstInGroup);
        }

        public object OnCreateButton(string rootKey, string key, string caption, object parent,
            bool isFirstInGroup, int mergeOrder, object argument, bool allowMultiple)
        {
            // Without a caption from the menu XML, the command's own caption is used; key and
            // argument are captured for the click.
            ToolStripMenuItem item = new ToolStripMenuItem(caption ?? m_commandManager.GetCommandData(key).Caption);
            item.Click += (s, e) => m_commandManager.ExecCommand(key, argument);
            return Add(item, parent, isFirstInGroup);
        }

        private ToolStripMenuItem Add(ToolStripMenuItem item, object parent, bool isFirstInGroup)
        {
            ToolStripItemCollection items = parent == null ? m_root.Items : ((ToolStripMenuItem)parent).DropDownItems;
            // A group gets a leading separator only when items precede it, so a group at the top
            // of a menu starts without one.
            if (isFirstInGroup && items.Count > 0)
            {
                items.Add(new ToolStripSeparator());
            }
            items.Add(item);
            return item;
        }

        /// <summary>
        /// This host builds only the main menu, so context menus and toolbars get no object.
        /// </summary>
        public object OnCreateContextMenu(string rootKey, string caption) { return null; }
        public object OnCreateToolbar(string rootKey, string caption) { return null; }
        public void Reset() { m_root = null; }
    }
}
