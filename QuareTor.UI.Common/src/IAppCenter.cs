/*
 * Contract for the application hub. It is itself a command handler and raises events when the
 * active editor or the active content changes. It exposes the command manager, settings manager,
 * icon provider and project file path. Its methods register contents under a key, show, hide and
 * activate them, add them to or remove them from the active contents, attach context menus to
 * controls by key, and refresh the UI state of all commands.
 */
using System.Windows.Forms;

using QuareTor.UI.Common.Commands;
using QuareTor.UI.Common.Settings;

namespace QuareTor.UI.Common
{
    /// <summary>
    /// MainForm‚ª‚Á‚Ä‚éCommandManeger‚âSettingsManeger‚ðŽ‚ÂAppCenter‚ÌAIÝ’èÌ§‚Ì‚à‚Ì
    /// </summary>
    public interface IAppCenter : ICommandHandler
    {

        event ActiveEditorChangedEventHandler ActiveEditorChanged;
        event ActiveContentChangedEventHandler ActiveContentChanged;

        IUIEditor ActiveEditor
        {
            get;
        }

        IUIContent ActiveContent
        {
            get;
        }

        CommandManager CommandManager
        {
            get;
        }

        SettingsManager SettingsManager
        {
            get;
        }

        IIconProvider IconProvider
        {
            get;
        }

        string ProjectFilePath
        {
            get;
        }

		void UpdateAllCommandUIStates();

		void RegisterContextMenu(Control target, string key);

		void AddContent(IUIContent content, string key);

		void ShowContent(IUIContent content);

		void HideContent(IUIContent content);

		void ActivateContent(IUIContent content);

		/// <summary>
		/// The only member here that sets the provider; IconProvider itself is get-only.
		/// </summary>
		void SetIconProvider(IIconProvider iconProvider);

		void AddActiveContent(IUIContent content);

		void DeleteActiveContent(IUIContent content);

   
    }
}
