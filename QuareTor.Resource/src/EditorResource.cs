/*
 * Builds the string keys for each editor view's menu, toolbar, context-menu, command and
 * display-name entries, and reads them from the editor_Common resource file through
 * ResourceAccesser. Each public key joins a view prefix such as UI.DataEditor. to one of five
 * suffixes at compile time. A caller passes one of these constants to GetString or GetEditorName
 * and gets back the stored value. The keys that end in .xml only name entries in the resource
 * file; this class never opens or parses any XML itself.
 */
using System.Text;
using System.Resources;
using System.IO;

namespace QuareTor.Resource
{
    public class EditorResource : ResourceAccesser
    {
        #region 各顔のリソースのタグ名

        #region 各種リソースファイル名
        /// <summary>
        /// Every instance reads this one file; only the directory changes, through the
        /// constructor's resPath.
        /// </summary>
        private const string m_editorResFileName = "editor_Common.resources";
        /// <summary>
        /// Suffixes are appended after a prefix's trailing dot; MenuXml, for example, turns
        /// UI.AppCenter. into UI.AppCenter.MainMenu.xml.
        /// </summary>
        private const string MenuXml = "MainMenu.xml";
        private const string ToolbarXml = "Toolbar.xml";
        private const string ContextMenuXml = "ContextMenu.xml";
        private const string CommandXml = "Commands.xml";
        #endregion

        #region リソースキーパス
        /// <summary>
        /// Unlike the other suffixes, Name has no extension, which gives keys like
        /// UI.Simulator.Name.
        /// </summary>
        private const string Name = "Name";
        /// <summary>
        /// Every prefix ends with a dot so that joining it to a suffix gives a dotted key; without
        /// the dot, UI.AppCenter plus Name would become UI.AppCenterName, and every derived key
        /// would change.
        /// </summary>
        private const string UI_AppCenter = "UI.AppCenter.";
        private const string UI_TreeView_Data = "UI.TreeView.Data.";
        private const string UI_TreeViewStream = "UI.TreeView.Stream.";
        private const string UI_TreeViewScenario = "UI.TreeView.Scenario.";
        private const string UI_DataEditor = "UI.DataEditor.";
        private const string UI_StreamEditor = "UI.StreamEditor.";
        private const string UI_ScenarioEditor = "UI.ScenarioEditor.";
        private const string UI_IGEditor = "UI.IGEditor.";
        private const string UI_IGEffectEditor = "UI.IGEffectEditor.";
        private const string UI_PGEditor = "UI.PGEditor.";
        private const string UI_TextSTEditor = "UI.TextSTEditor.";
        private const string UI_Property = "UI.Property.";
        private const string UI_NaviCommand = "UI.NaviCommand.";
        private const string UI_Log = "UI.Log.";
        /// <summary>
        /// The three Log window prefixes are combined only with Name below, so these windows get
        /// display-name keys but no menu, toolbar, context-menu or command keys of their own.
        /// </summary>
        private const string UI_Log_Window1 = "UI.Log.Window1.";
        private const string UI_Log_Window2 = "UI.Log.Window2.";
        private const string UI_Log_Window3 = "UI.Log.Window3.";
        private const string UI_Simulator = "UI.Simulator.";
        private const string UI_ClipEditor = "UI.ClipEditor.";


        /// <summary>
        /// There are sixteen menu keys, one for each view prefix except the Log windows. The
        /// constant name and the prefix need not match: Menu_NaviCommandEditor is
        /// UI.NaviCommand.MainMenu.xml.
        /// </summary>
        public const string Menu_AppCenter = UI_AppCenter + MenuXml;
        public const string Menu_TreeView_Data = UI_TreeView_Data + MenuXml;
        public const string Menu_TreeViewStream = UI_TreeViewStream + MenuXml;
        public const string Menu_TreeViewScenario = UI_TreeViewScenario + MenuXml;
        public const string Menu_DataEditor = UI_DataEditor + MenuXml;
        public const string Menu_StreamEditor = UI_StreamEditor + MenuXml;
        public const string Menu_ScenarioEditor = UI_ScenarioEditor + MenuXml;
        public const string Menu_IGEditor = UI_IGEditor + MenuXml;
        public const string Menu_IGEffectEditor = UI_IGEffectEditor + MenuXml;
        public const string Menu_PGEditor = UI_PGEditor + MenuXml;
        public const string Menu_TextSTEditor = UI_TextSTEditor + MenuXml;
        public const string Menu_Property = UI_Property + MenuXml;
        public const string Menu_NaviCommandEditor = UI_NaviCommand + MenuXml; 
        public const string Menu_Log = UI_Log + MenuXml; 
        public const string Menu_Simulator = UI_Simulator + MenuXml;
        public const string Menu_ClipEditor = UI_ClipEditor + MenuXml;


        /// <summary>
        /// Toolbar keys cover the same sixteen views as the menu keys; Toolbar_Log, for example, is
        /// UI.Log.Toolbar.xml.
        /// </summary>
        public const string Toolbar_AppCenter = UI_AppCenter + ToolbarXml;
        public const string Toolbar_TreeView_Data = UI_TreeView_Data + ToolbarXml;
        public const string Toolbar_TreeViewStream = UI_TreeViewStream + ToolbarXml;
        public const string Toolbar_TreeViewScenario = UI_TreeViewScenario + ToolbarXml;
        public const string Toolbar_DataEditor = UI_DataEditor + ToolbarXml;
        public const string Toolbar_StreamEditor = UI_StreamEditor + ToolbarXml;
        public const string Toolbar_ScenarioEditor = UI_ScenarioEditor + ToolbarXml;
        public const string Toolbar_IGEditor = UI_IGEditor + ToolbarXml;
        public const string Toolbar_IGEffectEditor = UI_IGEffectEditor + ToolbarXml;
        public const string Toolbar_PGEditor = UI_PGEditor + ToolbarXml;
        public const string Toolbar_TextSTEditor = UI_TextSTEditor + ToolbarXml;
        public const string Toolbar_Property = UI_Property + ToolbarXml;
        public const string Toolbar_NaviCommandEditor = UI_NaviCommand + ToolbarXml;
        public const string Toolbar_Log = UI_Log + ToolbarXml;
        public const string Toolbar_Simulator = UI_Simulator + ToolbarXml;
        public const string Toolbar_ClipEditor = UI_ClipEditor + ToolbarXml;

        /// <summary>
        /// Context-menu keys follow the same sixteen-view list; ContextMenu_PGEditor is
        /// UI.PGEditor.ContextMenu.xml.
        /// </summary>
        public const string ContextMenu_AppCenter = UI_AppCenter + ContextMenuXml;
        public const string ContextMenu_TreeView_Data = UI_TreeView_Data + ContextMenuXml;
        public const string ContextMenu_TreeViewStream = UI_TreeViewStream + ContextMenuXml;
        public const string ContextMenu_TreeViewScenario = UI_TreeViewScenario + ContextMenuXml;
        public const string ContextMenu_DataEditor = UI_DataEditor + ContextMenuXml;
        public const string ContextMenu_StreamEditor = UI_StreamEditor + ContextMenuXml;
        public const string ContextMenu_ScenarioEditor = UI_ScenarioEditor + ContextMenuXml;
        public const string ContextMenu_IGEditor = UI_IGEditor + ContextMenuXml;
        public const string ContextMenu_IGEffectEditor = UI_IGEffectEditor + ContextMenuXml;
        public const string ContextMenu_PGEditor = UI_PGEditor + ContextMenuXml;
        public const string ContextMenu_TextSTEditor = UI_TextSTEditor + ContextMenuXml;
        public const string ContextMenu_Property = UI_Property + ContextMenuXml;
        public const string ContextMenu_NaviCommandEditor = UI_NaviCommand + ContextMenuXml;
        public const string ContextMenu_Log = UI_Log + ContextMenuXml;
        public const string ContextMenu_Simulator = UI_Simulator + ContextMenuXml;
        public const string ContextMenu_ClipEditor = UI_ClipEditor + ContextMenuXml;

        /// <summary>
        /// The stored suffix is plural even though the constant names are singular:
        /// Command_ClipEditor is UI.ClipEditor.Commands.xml.
        /// </summary>
        public const string Command_AppCenter = UI_AppCenter + CommandXml;
        public const string Command_TreeView_Data = UI_TreeView_Data + CommandXml;
        public const string Command_TreeViewStream = UI_TreeViewStream + CommandXml;
        public const string Command_TreeViewScenario = UI_TreeViewScenario + CommandXml;
        public const string Command_DataEditor = UI_DataEditor + CommandXml;
        public const string Command_StreamEditor = UI_StreamEditor + CommandXml;
        public const string Command_ScenarioEditor = UI_ScenarioEditor + CommandXml;
        public const string Command_IGEditor = UI_IGEditor + CommandXml;
        public const string Command_IGEffectEditor = UI_IGEffectEditor + CommandXml;
        public const string Command_PGEditor = UI_PGEditor + CommandXml;
        public const string Command_TextSTEditor = UI_TextSTEditor + CommandXml;
        public const string Command_Property = UI_Property + CommandXml;
        public const string Command_NaviCommandEditor = UI_NaviCommand + CommandXml;
        public const string Command_Log = UI_Log + CommandXml;
        public const string Command_Simulator = UI_Simulator + CommandXml;
        public const string Command_ClipEditor = UI_ClipEditor + CommandXml;

        /// <summary>
        /// Name keys are the only group with nineteen entries: the sixteen views plus the three Log
        /// windows.
        /// </summary>
        public const string Name_AppCenter = UI_AppCenter + Name;
        public const string Name_TreeView_Data = UI_TreeView_Data + Name;
        public const string Name_TreeViewStream = UI_TreeViewStream + Name;
        public const string Name_TreeViewScenario = UI_TreeViewScenario + Name;
        public const string Name_DataEditor = UI_DataEditor + Name;
        public const string Name_StreamEditor = UI_StreamEditor + Name;
        public const string Name_ScenarioEditor = UI_ScenarioEditor + Name;
        public const string Name_IGEditor = UI_IGEditor + Name;
        public const string Name_IGEffectEditor = UI_IGEffectEditor + Name;
        public const string Name_PGEditor = UI_PGEditor + Name;
        public const string Name_TextSTEditor = UI_TextSTEditor + Name;
        public const string Name_Property = UI_Property + Name;
        public const string Name_NaviCommandEditor = UI_NaviCommand + Name;
        public const string Name_Log = UI_Log + Name;
        /// <summary>
        /// Name_Log_Window1 resolves to UI.Log.Window1.Name, a key separate from Name_Log at
        /// UI.Log.Name.
        /// </summary>
        public const string Name_Log_Window1 = UI_Log_Window1 + Name;
        public const string Name_Log_Window2 = UI_Log_Window2 + Name;
        public const string Name_Log_Window3 = UI_Log_Window3 + Name;
        public const string Name_Simulator = UI_Simulator + Name;
        public const string Name_ClipEditor = UI_ClipEditor + Name;
        


        #endregion
        #endregion

        /// <summary>
        /// Passes the fixed file name to the base constructor, which builds the file-based resource
        /// manager straight away.
        /// </summary>
        public EditorResource(string resPath)
            : base(resPath, m_editorResFileName)
        { }

        /// <summary>
        /// Calls the virtual GetString, so an override in a further subclass also changes what this
        /// returns. A null key gives null.
        /// </summary>
        public string GetEditorName(string key)
        {
            return GetString(key);
        }
        #region 自動生成
        /// <summary>
        /// Hands the key unchanged to ResourceAccesser.GetString, which returns null for a null key
        /// and otherwise the resource manager's value for the current UI culture.
        /// </summary>
        public override string GetString(string key)
        {
            return base.GetString(key);
        }
        #endregion
    }
}
