/*
 * Contract for a content unit that handles commands and holds a selection, and supplies command,
 * menu, toolbar and context-menu sources plus a title with a change event.
 */
using System;

using QuareTor.UI.Common.Commands;

namespace QuareTor.UI.Common
{
	/// <summary>
	/// AppCenter‚ðŠÜ‚ñ‚¾UI‚ÌŠî–{‚Æ‚È‚éˆÊ’u–‚ðŽQl‚É
	/// </summary>
	public interface IUIContent : ICommandHandler, IUISelectionContainer
	{
		object CommandSource
		{
			get;
		}

		object MainMenuSource
		{
			get;
		}

		object ToolbarsSource
		{
			get;
		}

		object ContextMenusSource
		{
			get;
		}

		void OnGotUIContentReady(IAppCenter appCenter);

		#region Title support

		string Title
		{
			get;
		}

		event EventHandler TitleChanged;

		#endregion
	}
}
