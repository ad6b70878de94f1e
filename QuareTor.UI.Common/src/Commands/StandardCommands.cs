namespace QuareTor.UI.Common.Commands
{
	/// <summary>
	/// Contains keys of commands QuareTor.UI suppots.
	/// </summary>
	public sealed class StandardCommands
	{
		#region Command key " File " group on the main menu

		/// <summary>
		/// Command key of "File-Create new project" on the main menu.
		/// </summary>
		public const string FileNew = "File.NewProject";
		/// <summary>
		/// Command key of "File-Open existing project" on the main menu.
		/// </summary>
		public const string FileOpen = "File.OpenProject";
		/// <summary>
		/// Command key of "File-Close current project" on the main menu.
		/// </summary>
		public const string FileClose = "File.CloseProject";
		/// <summary>
		/// Command key of "File-Save current project" on the main menu.
		/// </summary>
		public const string FileSave = "File.SaveProject";
		/// <summary>
		/// Command key of "File-Save current project as" on the main menu.
		/// </summary>
		public const string FileSaveAs = "File.SaveProjectAs";
		/// <summary>
		/// Command key of "File-Exit application" on the main menu.
		/// </summary>
		public const string FileAppExit = "File.AppExit";

		#endregion

		#region Command key " Edit " group on the main menu

		/// <summary>
		/// Command key of "Edit-Undo" on the main menu.
		/// </summary>
		public const string EditUndo = "Edit.Undo";
		/// <summary>
		/// Command key of "Edit-Redo" on the main menu.
		/// </summary>
		public const string EditRedo = "Edit.Redo";
		/// <summary>
		/// Command key of "Edit-Cut" on the main menu.
		/// </summary>
		public const string EditCut = "Edit.Cut";
		/// <summary>
		/// Command key of "Edit-Copy" on the main menu.
		/// </summary>
		public const string EditCopy = "Edit.Copy";
		/// <summary>
		/// Command key of "Edit-Paste" on the main menu.
		/// </summary>
		public const string EditPaste = "Edit.Paste";
		/// <summary>
		/// Command key of "Edit-Delete" on the main menu.
		/// </summary>
		public const string EditDelete = "Edit.Delete";
		/// <summary>
		/// Command key of "Edit-SelectAll" on the main menu.
		/// </summary>
		public const string EditSelectAll = "Edit.SelectAll";
		/// <summary>
		/// Command key of "Edit-ClearSelection" on the main menu.
		/// </summary>
		public const string EditClearSelection = "Edit.ClearSelection";

		#endregion

		/// <summary>
		/// The private constructor keeps this holder of key constants from being instantiated.
		/// </summary>
		private StandardCommands()
		{
		}
	}
}
