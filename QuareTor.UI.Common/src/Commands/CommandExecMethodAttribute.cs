using System;

namespace QuareTor.UI.Common.Commands
{
	/// <summary>
	/// Methods which have this attribute will be called back when the command named command is executed.
	/// The method should have a form like :
	/// [CommandExecMethodAttribute(CommandString.CommandName)]
	/// public void ExecCommandName(object argument)
	/// {
	/// }
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple=true)]
	public class CommandExecMethodAttribute : System.Attribute
	{
		private string m_command;

		/// <summary>
		/// Command name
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
		public CommandExecMethodAttribute(string command)
		{
			m_command = command;
		}
	}
}
