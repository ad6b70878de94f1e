using System;
using System.Windows.Forms;

namespace QuareTor.Common
{
	#region -- Enums Define Date:12/11/2007

    /// <summary>
    /// Define Authapp Module Type
    /// </summary>
    public enum AuthAppUIType
    {
        /// <summary>
        /// if not define return -1
        /// </summary>
        BC_UNKNOWN = -1,
        /// <summary>
        /// For AppCenter Type
        /// </summary>
        UI_TYPE_APP_CENTER = 1,
        /// <summary>
        /// For DataEditor Type
        /// </summary>
        UI_TYPE_DATA = 2,
        /// <summary>
        /// For StreamEditor Type
        /// </summary>
        UI_TYPE_STREAM = 4,
        /// <summary>
        /// For ScenarioEditor Type
        /// </summary>
        UI_TYPE_SCENARIO = 8,
        /// <summary>
        /// For IGEditor Type
        /// </summary>
        UI_TYPE_IG = 16,
        /// <summary>
        /// For PGEditor Type
        /// </summary>
        UI_TYPE_PG = 18,
        /// <summary>
        /// For TestEditor Type
        /// </summary>
        UI_TYPE_TextST = 20,
        /// <summary>
        /// For PropertyWindows Type
        /// </summary>
        UI_TYPE_PROPERTY = 24,
        /// <summary>
        /// For NaviCommandWindows Type
        /// </summary>
        UI_TYPE_NAVICOMMAND = 32,
        /// <summary>
        /// For LogDockView Type
        /// </summary>
        UI_TYPE_LOG = 34,
        /// <summary>
        /// For DataTreeView Type
        /// </summary>
        UI_TYPE_TREE_DATA = 36,
        /// <summary>
        /// For StreamTreeView Type
        /// </summary>
        UI_TYPE_TREE_STREAM = 40,
        /// <summary>
        /// For ScenarioTreeView Type
        /// </summary>
        UI_TYPE_TREE_SCENARIO = 64,
        /// <summary>
        /// For IGButtonDialogWindow Type
        /// </summary>
        UI_TYPE_IG_BTN_DLG = 66,
        /// <summary>
        /// For IGEffectWindow Type
        /// </summary>
        UI_TYPE_IG_EFFECT = 68,
        /// <summary>
        /// For IGEffectWizardtype
        /// </summary>
        UI_TYPE_IG_EFFECTWIZARD = 72,
        /// <summary>
        /// For LayoutEditorWindow Type
        /// </summary>
        UI_TYPE_LAYOUT = 128,
        /// <summary>
        /// For ClipEditorWindows Type
        /// </summary>
        UI_TYPE_CLIP = 130,
        /// <summary>
        /// For CPSWindow Type
        /// </summary>
        UI_TYPE_CPS = 132,
        /// <summary>
        /// for Menu Level Mux Ctrl
        /// </summary>
        UI_TYPE_MUX_CTRL = 144,
        /// <summary>
        /// For SequenceKey PlayList generation
        /// </summary>
        SK_AUTH_PLAYLIST = 256,
        /// <summary>
        /// Library view; EventMng leaves removing its folders to the engines
        /// </summary>
        LIB = 512,
        /// <summary>
        /// NM library view; EventMng leaves removing its folders to the engines
        /// </summary>
        NMLib = 1024,
        /// <summary>
        /// Subtitle stream resource view; EventMng leaves removing its folders to the engines
        /// </summary>
        SubTitleStreamResource = 2048,
    }
    #endregion

    /// <summary>
    /// Define Clipboard Format
    /// </summary>
    public enum ClipBoardFormat
    {
        /// <summary>
        /// for Custom Type
        /// </summary>
        CLIPBOARD_FORMAT_AUTHAPP = 1,
        /// <summary>
        /// for Text
        /// </summary>
        CLIPBOARD_FORMAT_TEXT = 2,
    }

    /// <summary>
    /// Kind of object held on the clipboard. The value 0 marks content that is not recognized.
    /// </summary>
    public enum ClipBoardObjectType
    {
        CLIPBOARD_OBJECT_TYPE_UNKNOWN = 0,
        CLIPBOARD_OBJECT_TYPE_ASSETS = 1,
        CLIPBOARD_OBJECT_TYPE_IG = 2,
        CLIPBOARD_OBJECT_TYPE_PG = 3,
        CLIPBOARD_OBJECT_TYPE_TEXTST = 4,
        CLIPBOARD_OBJECT_TYPE_UO_MASK = 5,
        CLIPBOARD_OBJECT_TYPE_NAVI_COMMAND = 6,
        CLIPBOARD_OBJECT_TYPE_PLAYITEM = 7,
        CLIPBOARD_OBJECT_TYPE_SUBPATH = 8,
        CLIPBOARD_OBJECT_TYPE_PLAYLIST = 9,
        CLIPBOARD_OBJECT_TYPE_TITLE = 10,
        CLIPBOARD_OBJECT_TYPE_MO = 11,
    }
}
