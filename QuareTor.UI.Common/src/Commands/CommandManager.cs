using System;
using System.Collections;

namespace QuareTor.UI.Common.Commands
{
	/// <summary>
	/// Command Manager
	/// </summary>
	public class CommandManager
	{
		/// <summary>
		/// Nothing shown ever sets this, so command names are compared case-sensitively.
		/// </summary>
		private static bool ignoreCaseWhenCompareCommand = false;
		// event delegates
		public event CommandManagerEventHandler BeforeExecCommand;
		public event CommandManagerEventHandler ExecCommandFailed;
		public event CommandManagerEventHandler AfterExecCommand;
		public event CommandManagerEventHandler CommandAdded;
		public event CommandManagerEventHandler CommandArgumentSetRequested;
		public event CommandManagerEventHandler CommandIconSetRequested;
		public event CommandManagerEventHandler CommandCaptionSetRequested;

		// m_commands holds map of command name to command data
		private Hashtable m_commands;

		// m_categories holds map of category to command list
		private Hashtable m_categories;

		/// <summary>
		/// Priority handlers always come before static handlers in CommandHandlers, and the most
		/// recently added priority handler comes first.
		/// </summary>
		private ArrayList m_priorityCommandHandlers;
		private ArrayList m_staticCommandHandlers;
		private bool m_isCommandExecuting;

		public ICommandHandler[] CommandHandlers
		{
			get
			{
				// Returns a copy, so handlers can be added or removed while a command is running
				// without breaking the loop over them.
				ICommandHandler[] handlers = new ICommandHandler[m_priorityCommandHandlers.Count + m_staticCommandHandlers.Count];
				m_priorityCommandHandlers.CopyTo(handlers, 0);
				m_staticCommandHandlers.CopyTo(handlers, m_priorityCommandHandlers.Count);

				return handlers;
			}
		}

		/// <summary>
		/// true while command is being executed.
		/// </summary>
		public bool IsCommandExecuting
		{
			get
			{
				return m_isCommandExecuting;
			}
		}

		/// <summary>
		/// Creates an instance of CommandManager.
		/// </summary>
		public CommandManager()
		{
			// Command names and category names both use the command comparison rule.
			m_commands = new Hashtable(CommandHashCodeProvider, CommandComparer);
			m_categories = new Hashtable(CommandHashCodeProvider, CommandComparer);
			m_priorityCommandHandlers = new ArrayList();
			m_staticCommandHandlers = new ArrayList();
		}

		/// <summary>
		/// Registers the command in this CommandManager.
		/// </summary>
		/// <param name="command">The command string to register.</param>
		/// <param name="category">The category of the command</param>
		public void AddCommand(string command, string category)
		{
			AddCommandCore(command, category, null, System.Windows.Forms.Shortcut.None, null, CommandUIType.None, CommandData.UnspecifiedWidth);
		}

		/// <summary>
		/// Registers the command in this CommandManager.
		/// </summary>
		/// <param name="command">The command string to register.</param>
		/// <param name="category">The category of the command</param>
		/// <param name="caption">The caption of the command</param>
		/// <param name="shortcut">The shortcut of the command</param>
		/// <param name="icon">The icon of the command</param>
		public void AddCommand(string command, string category, string caption, System.Windows.Forms.Shortcut shortcut, object icon)
		{
			AddCommandCore(command, category, caption, shortcut, icon, CommandUIType.None, CommandData.UnspecifiedWidth);
		}

		/// <summary>
		/// Registers the command in this CommandManager.
		/// </summary>
		/// <param name="command">The command string to register.</param>
		/// <param name="category">The category of the command</param>
		/// <param name="caption">The caption of the command</param>
		/// <param name="shortcut">The shortcut of the command</param>
		/// <param name="icon">The icon of the command</param>
		/// <param name="uiType">The CommandUI the command is handled by</param>
		/// <param name="width">The width of the command</param>
		public void AddCommand(string command, string category, string caption, 
			System.Windows.Forms.Shortcut shortcut, object icon, CommandUIType uiType, int width)
		{
			AddCommandCore(command, category, caption, shortcut, icon, uiType, width);
		}

		/// <summary>
		/// Register the command in this CommandManager
		/// </summary>
		/// <param name="command">The command string to register</param>
		/// <param name="category">The category of the command</param>
		/// <param name="caption">The caption of the command</param>
		/// <param name="shortcut"></param>
		/// <param name="icon"></param>
		/// <param name="uiType"></param>
		/// <param name="width"></param>
		protected void AddCommandCore(string command, string category, string caption,
			System.Windows.Forms.Shortcut shortcut, object icon, CommandUIType uiType, int width)
		{
			// Registering a name that already exists does nothing: the first definition is kept
			// and no CommandAdded event is raised.
			if (m_commands.ContainsKey(command))
			{
				return;
			}

			CommandData data = new CommandData(command, category, caption, shortcut, icon, uiType, width);
			m_commands.Add(command, data);

			// A category is created when its first command is added; it is never removed, because
			// commands cannot be removed.
			if (! m_categories.ContainsKey(category))
			{
				m_categories.Add(category, new ArrayList());
			}
			((ArrayList)m_categories[category]).Add(command);

			// Raised only after the command has been stored, so CommandAdded handlers can already
			// look it up.
			OnCommandAdded(new CommandManagerEventArgs(command, CommandManagerEventReason.CommandAdded));
		}

		/// <summary>
		/// Returns true if the request command is registered, otherwise false.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <returns>true if the command is registered; otherwise false.</returns>
		public bool ExistsCommand(string command)
		{
			return m_commands.ContainsKey(command);
		}

		/// <summary>
		/// Returns true if the request category is registered, otherwise false.
		/// </summary>
		/// <param name="category">The category name.</param>
		/// <returns>true if the command is registered; otherwise false.</returns>
		public bool ExistsCategory(string category)
		{
			return m_categories.ContainsKey(category);
		}

		/// <summary>
		/// Returns all commands registered this CommandManager.
		/// </summary>
		/// <returns>A array of the commands.</returns>
		public string[] GetAllCommands()
		{
			string[] commands = new string[m_commands.Count];
			// Hashtable key order is not defined, so the result has no fixed order.
			m_commands.Keys.CopyTo(commands, 0);

			return commands;
		}

		/// <summary>
		/// Returns all categories registered this CommandManager.
		/// </summary>
		/// <returns>A array of the category.</returns>
		public string[] GetCategories()
		{
			string[] categories = new string[m_categories.Count];
			m_categories.Keys.CopyTo(categories, 0);

			return categories;
		}

		/// <summary>
		/// Returns the category name of the request command.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <returns>The category name of the command.</returns>
		public string GetCategoryOfCommand(string command)
		{
			if (m_commands.ContainsKey(command))
			{
				return ((CommandData)m_commands[command]).Category;
			}
			return null;
		}

		/// <summary>
		/// Returns all commands registered in the category.
		/// </summary>
		/// <param name="category">The category name.</param>
		/// <returns>A array of the command belongs to the category.</returns>
		public string[] GetCommandsOfCategory(string category)
		{
			if (m_categories.ContainsKey(category))
			{
				// Commands in a category are returned in the order they were added.
				string[] commands = new string[((ArrayList)m_categories[category]).Count];
				((ArrayList)m_categories[category]).CopyTo(commands, 0);
				return commands;
			}
			else
			{
				// An unknown category gives an empty array, never null.
				string[] commands = new string[] {};			
				return commands;
			}
		}

		/// <summary>
		/// Returns the command data of the command.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <returns>The command data of the command.</returns>
		public CommandData GetCommandData(string command)
		{
			// Gives null for an unknown command, because the Hashtable indexer returns null for a
			// missing key.
			return (CommandData)m_commands[command];
		}

		/// <summary>
		/// Sets a argument of the command.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <param name="argument">The commnad argument.</param>
		public void SetCommandArgument(string command, object argument)
		{
			SetCommandArgumentCore(command, argument);
		}

		/// <summary>
		/// Sets a argument of the command.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <param name="argument">The commnad argument.</param>
		private void SetCommandArgumentCore(string command, object argument)
		{
			// The argument is not stored here; it is only passed to CommandArgumentSetRequested
			// subscribers, and no check is made that the command exists.
			OnCommandArgumentSetRequested(new CommandManagerEventArgs(command, argument, CommandManagerEventReason.CommandArgumentSetRequested));
		}

		/// <summary>
		/// Sets a icon of the command.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <param name="icon">The icon of the command.</param>
		public void SetCommandIcon(string command, object icon)
		{
			SetCommandIconCore(command, icon);
		}

		/// <summary>
		/// Sets a icon of the command.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <param name="icon">The icon of the command.</param>
		private void SetCommandIconCore(string command, object icon)
		{
			// The icon is not stored in the CommandData here; it is only passed on through the
			// event.
			OnCommandIconSetRequested(new CommandManagerEventArgs(command, icon, CommandManagerEventReason.CommandIconSetRequested));
		}

		/// <summary>
		/// Sets a caption of the command.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <param name="caption">The caption of the command.</param>
		public void SetCommandCaption(string command, string caption)
		{
			SetCommandCaptionCore(command, caption);
		}

		/// <summary>
		/// Sets a caption of the command.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <param name="caption">The caption of the command.</param>
		private void SetCommandCaptionCore(string command, string caption)
		{
			// The caption is not stored in the CommandData here; it is only passed on through the
			// event.
			OnCommandCaptionSetRequested(new CommandManagerEventArgs(command, caption, CommandManagerEventReason.CommandCaptionSetRequested));
		}

		/// <summary>
		/// Add the static command handler.
		/// </summary>
		/// <param name="handler">A static command handler.</param>
		public void AddStaticCommandHandler(ICommandHandler handler)
		{
			m_staticCommandHandlers.Add(handler);
		}

		/// <summary>
		/// Remove the static command handler.
		/// </summary>
		/// <param name="handler">A static command handler.</param>
		public void RemoveStaticCommandHandler(ICommandHandler handler)
		{
			m_staticCommandHandlers.Remove(handler);
		}

		/// <summary>
		/// Add the priority command handler.
		/// </summary>
		/// <param name="handler">A priority command handler.</param>
		public void AddPriorityCommandHandler(ICommandHandler handler)
		{
			// Adding a handler that is already present moves it to the front instead of adding it
			// twice.
			if (m_priorityCommandHandlers.Contains(handler))
			{
				m_priorityCommandHandlers.Remove(handler);
			}
			m_priorityCommandHandlers.Insert(0, handler);
		}

		/// <summary>
		/// Remove the priority command handler.
		/// </summary>
		/// <param name="handler">A priority command handler.</param>
		public void RemovePriorityCommandHandler(ICommandHandler handler)
		{
			m_priorityCommandHandlers.Remove(handler);
		}

		/// <summary>
		/// Queries the state of the command.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <param name="argument">The command argument.</param>
		/// <param name="state">The command state</param>
		public void QueryCommandState(string command, object argument, ref CommandState state)
		{
			// An unknown command leaves the state exactly as the caller passed it.
			if (! m_commands.ContainsKey(command))
			{
				return;
			}

			QueryCommandStateCore((CommandData)m_commands[command], argument, ref state);
		}

		/// <summary>
		/// Queries the state of the command.
		/// </summary>
		/// <param name="commandData">The command data.</param>
		/// <param name="argument">The command argument.</param>
		/// <param name="state">The command state</param>
		protected void QueryCommandStateCore(CommandData commandData, object argument, ref CommandState state)
		{
			ICommandHandler[] handlers = this.CommandHandlers;
			foreach (ICommandHandler handler in handlers)
			{
				handler.QueryCommandState(commandData.Name, commandData.Category, argument, ref state);
				// Stops at the first handler whose answer sets any of the low 16 bits of the
				// state; later handlers are not asked.
				if (CommandStateUtil.IsValidAnswer(state))
				{
					break;
				}
			}
		}
		/// <summary>
		/// Executes the command.
		/// This method is used by a user when he wants to execute the command without argument.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <param name="argument">The commnad argument.</param>
		/// <param name="result"></param>
		/// <param name="consumed"></param>
		public void ExecCommand(string command, object argument, ref object result, ref bool consumed)
		{
			ExecCommandCore(command, argument, ref result, ref consumed);
		}

		/// <summary>
		/// Execute the command.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <param name="argument">The command argument.</param>
		/// <param name="result">The execution result.</param>
		/// <param name="consumed"></param>
		protected void ExecCommandCore(string command, object argument, ref object result, ref bool consumed)
		{
			// find the command
			CommandData data = (CommandData)m_commands[command];
			if (data == null)
			{
				// Unlike QueryCommandState, running an unknown command throws instead of being
				// ignored.
				throw new CommandNotFoundException(command);
			}

			// Cleared so that a value passed in by the caller cannot stop the loop before the
			// first handler runs.
			consumed = false;
			OnBeforeExecCommand(new CommandManagerEventArgs(data.Name, argument, CommandManagerEventReason.BeforeExec));
			bool beginRootCommand = false;
			try
			{
				if (! m_isCommandExecuting)
				{
					// Only the outermost call sets and clears the flag, so a command run from
					// inside another one leaves IsCommandExecuting true until the outer call ends.
					beginRootCommand = true;
					m_isCommandExecuting = true;
				}
				// ask handlers to execute the command
				ICommandHandler[] handlers = this.CommandHandlers;
				foreach (ICommandHandler handler in handlers)
				{
					handler.ExecCommand(data.Name, data.Category, argument, ref result, ref consumed);
					if (consumed)
					{
						// The first handler that consumes the command ends the search, so priority
						// handlers can override static ones.
						break;
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions from handlers are not rethrown; they are reported only through
				// ExecCommandFailed, and the caller just sees the result as it stands.
				OnExecCommandFailed(new CommandManagerEventArgs(data.Name, argument, CommandManagerEventReason.ExecFailed, e));
			}
			finally
			{
				if (beginRootCommand)
				{
					m_isCommandExecuting = false;
				}
				// AfterExecCommand is raised whether the command succeeded, failed or was not
				// consumed.
				OnAfterExecCommand(new CommandManagerEventArgs(data.Name, argument, CommandManagerEventReason.AfterExec));
			}
		}

		/// <summary>
		/// Execute the command.
		/// This method is usually used by a user when he wants to execute the command without argument.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <returns>The result of the execution.</returns>
		public object ExecCommand(string command)
		{
			object result = null;
			bool consumed = false;
			// The consumed flag is dropped, so a null return cannot tell an unhandled command from
			// one that returned null.
			ExecCommand(command, null, ref result, ref consumed);
			return result;
		}

		/// <summary>
		/// Execute the command.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <param name="argument">The command argument.</param>
		/// <returns>The result of the execution.</returns>
		public object ExecCommand(string command, object argument)
		{
			object result = null;
			bool consumed = false;
			ExecCommand(command, argument, ref result, ref consumed);
			return result;
		}

		// event dispatchers
		#region OnBeforeExecCommand
		private void OnBeforeExecCommand(CommandManagerEventArgs e)
		{
			if (BeforeExecCommand != null)
			{
				BeforeExecCommand(this, e);
			}
		}
		#endregion

		#region OnExecCommandFailed
		private void OnExecCommandFailed(CommandManagerEventArgs e)
		{
			if (ExecCommandFailed != null)
			{
				ExecCommandFailed(this, e);
			}
		}
		#endregion

		#region OnAfterExecCommand
		private void OnAfterExecCommand(CommandManagerEventArgs e)
		{
			if (AfterExecCommand != null)
			{
				AfterExecCommand(this, e);
			}
		}
		#endregion

		#region OnCommandAdded
		private void OnCommandAdded(CommandManagerEventArgs e)
		{
			if (CommandAdded != null)
			{
				CommandAdded(this, e);
			}
		}
		#endregion

		#region OnCommandArgumentSetRequested
		private void OnCommandArgumentSetRequested(CommandManagerEventArgs e)
		{
			if (CommandArgumentSetRequested != null)
			{
				CommandArgumentSetRequested(this, e);
			}
		}
		#endregion

		#region OnCommandIconSetRequested
		private void OnCommandIconSetRequested(CommandManagerEventArgs e)
		{
			if (CommandIconSetRequested != null)
			{
				CommandIconSetRequested(this, e);
			}
		}
		#endregion

		#region OnCommandCaptionSetRequested
		private void OnCommandCaptionSetRequested(CommandManagerEventArgs e)
		{
			if (CommandCaptionSetRequested != null)
			{
				CommandCaptionSetRequested(this, e);
			}
		}
		#endregion

		/// <summary>
		/// Compares two command.
		/// This methods considers of ignoreCaseWhenCompareCommand.
		/// </summary>
		/// <param name="command1">Command 1</param>
		/// <param name="command2">Command 2</param>
		/// <returns>true if command1 equals command2</returns>
		public static bool CommandEquals(string command1, string command2)
		{
			// Case-insensitive only when ignoreCaseWhenCompareCommand is set; String.Compare with
			// true for ignoreCase uses the current culture.
			if (CommandManager.ignoreCaseWhenCompareCommand)
			{
				if (String.Compare(command1, command2, true) != 0)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			else
			{
				if (String.Compare(command1, command2, false) != 0)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		/// <summary>
		/// Returns a IHashCodeProvider suitable for comparing command names.
		/// This method considers of whether a command name should be compared in a case insensitive way, or not.
		/// </summary>
		/// <returns>IHashCodeProvider suitable for comparing command names</returns>
		public static IHashCodeProvider CommandHashCodeProvider
		{
			get
			{
				if (CommandManager.ignoreCaseWhenCompareCommand)
				{
					return new CaseInsensitiveHashCodeProvider();
				}
				else
				{
					// A null provider and comparer make Hashtable fall back to each key's own
					// GetHashCode and Equals, which for strings is ordinal and case-sensitive.
					return null;
				}
			}
		}

		/// <summary>
		/// Returns a IComparer suitable for comparing command names.
		/// This method considers of whether a command name should be compared in a case insensitive way, or not.
		/// </summary>
		/// <returns>IComparer suitable for comparing command names</returns>
		public static IComparer CommandComparer
		{
			get
			{
				if (CommandManager.ignoreCaseWhenCompareCommand)
				{
					return new CaseInsensitiveComparer();
				}
				else
				{
					return null;
				}
			}
		}
	}
}
