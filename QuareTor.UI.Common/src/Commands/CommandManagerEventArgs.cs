using System;

namespace QuareTor.UI.Common.Commands
{
	/// <summary>
	/// Represents the event object passed to the CommandManager's event handler.
	/// <remarks>
	/// <para>
	/// You must check the Reason before accessing the argument.
	/// </para>
	/// </remarks>
	/// </summary>
	public class CommandManagerEventArgs : EventArgs
	{
		/// <summary>
		/// Which other fields are filled in depends on the reason; for example, Exception is set
		/// only on the ExecFailed path.
		/// </summary>
		private CommandManagerEventReason m_reason;
		private string m_command;
		private object m_argument;
		/// <summary>
		/// Null for every reason except ExecFailed.
		/// </summary>
		private Exception m_exception;

		/// <summary>
		/// Gets the command name.
		/// </summary>
		public string Command
		{
			get
			{
				return m_command;
			}
		}

		/// <summary>
		/// Gets the command argument if event cause is command exection.
		/// </summary>
		public object Argument
		{
			get
			{
				return m_argument;
			}
		}

		/// <summary>
		/// Gets the event reason.
		/// </summary>
		public CommandManagerEventReason Reason
		{
			get
			{
				return m_reason;
			}
		}

		/// <summary>
		/// Gets the happend exception if event cause is command execute failed.
		/// </summary>
		public Exception Exception
		{
			get
			{
				return m_exception;
			}
		}

		/// <summary>
		/// Constructor for ReasonCommandAdded and ReasonCommandArgumentSetRequested events.
		/// </summary>
		public CommandManagerEventArgs(string command, CommandManagerEventReason reason) : this(command, null, reason, null)
		{
		}

		/// <summary>
		/// Constructor for ReasonBeforeExec and ReasonAfterExec events.
		/// </summary>
		public CommandManagerEventArgs(string command, object argument, CommandManagerEventReason reason) : this(command, argument, reason, null)
		{
		}

		/// <summary>
		/// Constructor for ReasonExecFailed events
		/// </summary>
		public CommandManagerEventArgs(string command, object argument, CommandManagerEventReason reason, Exception exception)
		{
			m_command = command;
			m_argument = argument;
			m_reason = reason;
			m_exception = exception;
		}
	}
}
