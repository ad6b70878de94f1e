using System;

namespace QuareTor.UI.Common.Commands
{
	/// <summary>
	/// Methods which have this attribute will be called back when the command named command is queried by CommandManager and Command UIs.
	/// The method should have a form like :
	/// [CommandQueryStateMethod(CommandString.CommandName)]
	/// public CommandState QueryCommandName(object argument, CommandState state)
	/// or
	/// [CommandQueryStateMethod(CommandString.CommandName)]
	/// public bool QueryCommandName(object argument, CommandState state)
	/// {
	///		return true;
	/// }
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple=true)]
	public class CommandQueryStateMethodAttribute : System.Attribute
	{
		/// <summary>
		/// Compared using CommandManager's comparer when the handler table is built.
		/// </summary>
		private string m_command;

		/// <summary>
		/// Name of the command.
		/// </summary>
		public string Command
		{
			get
			{
				return m_command;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="command">Command name</param>
		public CommandQueryStateMethodAttribute(string command)
		{
			m_command = command;
		}
	}
}
