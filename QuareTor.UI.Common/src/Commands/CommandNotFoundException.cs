using System;

namespace QuareTor.UI.Common.Commands
{
	/// <summary>
	/// The exception that is thrown when the command to find doesn't exist. 
	/// </summary>
	public class CommandNotFoundException : System.ApplicationException 
	{
		/// <summary>
		/// Null when the parameterless constructor is used.
		/// </summary>
		private string m_command;

		/// <summary>
		/// Not found command name
		/// </summary>
		public string Command
		{
			get
			{
				return m_command;
			}
		}

		/// <summary>
		/// Creates an instance of CommandNotFoundException.
		/// </summary>
		public CommandNotFoundException() 
		{
		}

		/// <summary>
		/// Creates an instance of CommandNotFoundException with the command name.
		/// </summary>
		/// <param name="command">The command string which doesn't exist.</param>
		public CommandNotFoundException(string command) 
		{
			// No message is passed to the base, so Message is the default ApplicationException
			// text and does not name the command.
			m_command = command;
		}
    
		/// <summary>
		/// Creates an instance of CommandNotFoundException with an error message and the command name.
		/// </summary>
		/// <param name="command">The command string which doesn't exist.</param>
		/// <param name="message">An error message.</param>
		public CommandNotFoundException(string command, string message) : base(message)
		{
			m_command = command;
		}
	}
}
