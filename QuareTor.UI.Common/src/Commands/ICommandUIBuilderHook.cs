/*
 * Callbacks for creating UI objects, each returned as a plain object so that the implementer picks
 * the concrete types. Main menu, context menu and toolbar creators take a root key and a caption.
 * Button and popup creators also take a parent object, a group-start flag, a merge order, an
 * argument and a multiple-instance flag. Reset takes no arguments and returns nothing.
 */
namespace QuareTor.UI.Common.Commands
{
    /// <summary>
    /// WindowsUI׏ž“®ì¬Ÿ®‚á‚è‚‚à‚è
    /// </summary>
    public interface ICommandUIBuilderHook
    {

        /// <summary>
        /// A read-only object the hook exposes as its root; the interface leaves its type to the
        /// implementer.
        /// </summary>
        object RootObject
        {
            get;
        }

        /// <summary>
        /// ƒƒCƒ“ƒƒjƒ…[ì¬
        /// </summary>
        object OnCreateMainMenu(string rootKey, string caption);
        
        /// <summary>
        /// ‰EƒNƒŠƒbƒNƒƒjƒ…[‚Ìì¬
        /// </summary>
        object OnCreateContextMenu(string rootKey, string caption);
        
        /// <summary>
        /// ƒc[ƒ‹ƒo[ì¬
        /// </summary>
        object OnCreateToolbar(string rootKey, string caption);
        
        /// <summary>
        /// ƒƒjƒ…[‚à‚µ‚­‚Ífƒc[ƒ‹ƒo[‚É”z’uƒ{ƒ^ƒ“ì¬
        /// </summary>
        object OnCreateButton(string rootKey, string key, string caption, object parent,
            bool isFirstInGroup, int mergeOrder, object argument, bool allowMultiple);
        
        /// <summary>
        /// ƒƒjƒ…[‚à‚µ‚­‚Ífƒc[ƒ‹ƒo[‚É”z’uƒ{ƒ^ƒ“ì¬
        /// </summary>
        object OnCreatePopupMenu(string rootKey, string key, string caption, object parent,
            bool isFirstInGroup, int mergeOrder, object argument, bool allowMultiple);
        
        /// <summary>
        /// ƒuƒ‰ƒ“ƒ`‚«‚èŽÌ‚Ä
        /// </summary>
        void Reset();
    }
}
