using System;
using System.Reflection;
using System.Collections;

namespace QuareTor.UI.Common.Commands
{
	/// <summary>
	/// This class helps a Command Handler to manage ExecMethod and QueryMethod.
	/// </summary>
	public class CommandHandlerHelper : ICommandHandler
	{
		/// <summary>
		/// The object whose methods are looked up and invoked; it must not be null, because the
		/// constructor calls GetType on it.
		/// </summary>
		private object m_target;

		private Hashtable m_execMethodTable;
		private Hashtable m_queryStateMethodTable;

		/// <summary>
		/// This class helps a Command Handler object to manage ExecMethod and QueryMethod.
		/// </summary>
		/// <param name="target"></param>
		public CommandHandlerHelper(object target)
		{
			m_target = target;
			// Uses the same hash provider and comparer as CommandManager, so that handler lookups
			// match command names with the same case rule as the manager.
			m_execMethodTable = new Hashtable(CommandManager.CommandHashCodeProvider, CommandManager.CommandComparer);
			m_queryStateMethodTable = new Hashtable(CommandManager.CommandHashCodeProvider, CommandManager.CommandComparer);

			// Search the attributes for get or set command methods
			SearchAttributes(m_target.GetType());
		}

		#region ICommandHandler メンバ

		/// <summary>
		/// Restores or changes the state of the command.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <param name="category"></param>
		/// <param name="argument">An argument object for the command.</param>
		/// <param name="state">The state of the command.</param>
#pragma warning disable 1591
		public void QueryCommandState(string command, string category, object argument, ref CommandState state)
#pragma warning restore 1591
		{
			if (m_queryStateMethodTable.ContainsKey(command))
			{
				// The state is passed in by value, so a two-parameter query method sees it but
				// cannot change it; only its return value counts.
				object result = InvokeMethod((MethodInfo)m_queryStateMethodTable[command], argument, state);
				if (result is CommandState)
				{
					state = (CommandState)result;
					return;
				}
				if (result is bool)
				{
					// A bool answer maps true to Enabled and false to Disabled.
					state = (((bool)result) ? CommandState.Normal : CommandState.Inactive);
					return;
				}
			}
			else if (m_execMethodTable.ContainsKey(command))
			{
				// A command with an exec method but no query method reports Normal, so an
				// executable command still answers a state query.
				state = CommandState.Normal;
			}
		}

		/// <summary>
		/// Returns a value of whether the command has been handled or not.
		/// </summary>
		/// <param name="command">The command string.</param>
		/// <param name="category"></param>
		/// <param name="argument">An argument object for the command.</param>
		/// <param name="result"></param>
		/// <param name="consumed"></param>
#pragma warning disable 1591
		public void ExecCommand(string command, string category, object argument, ref object result, ref bool consumed)
#pragma warning restore 1591
		{
			if (m_execMethodTable.ContainsKey(command))
			{
				try
				{
					// MethodInfo.Invoke wraps exceptions from the target in
					// TargetInvocationException.
					result = InvokeMethod((MethodInfo)m_execMethodTable[command], argument);
				}
				catch (Exception e)
				{
					if (e.InnerException != null)
					{
						// Rethrows the target method's own exception so that callers see it
						// instead of the reflection wrapper, but this loses its original stack
						// trace.
						throw e.InnerException;
					}
					throw;
				}
				finally
				{
					// command is consumed regard less of exec command failure on the assumption that if the method is found, this helper plays a role of Command Handler.
					consumed = true;
				}
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Only members declared on the target's own type are scanned, not members inherited from
		/// base types.
		/// </summary>
		private void SearchAttributes(Type type)
		{
			MemberInfo[] members = type.GetMembers(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			foreach (MemberInfo info in members)
			{
				object[] attributes = info.GetCustomAttributes(true);
				foreach (object o in attributes)
				{
					CommandExecMethodAttribute execMethodAttribute = o as CommandExecMethodAttribute;
					if (execMethodAttribute != null)
					{
						// One method may carry several attributes, because AllowMultiple is true,
						// and then handles several commands.
						AddExecMethod(execMethodAttribute.Command, info);
						continue;
					}
					CommandQueryStateMethodAttribute queryStateMethodAttribute = o as CommandQueryStateMethodAttribute;
					if (queryStateMethodAttribute != null)
					{
						AddQueryStateMethod(queryStateMethodAttribute.Command, info);
						continue;
					}
				}
			}
		}

		private void AddExecMethod(string command, MemberInfo memberInfo)
		{
			MethodInfo methodInfo = memberInfo as MethodInfo;

			if (methodInfo == null)
			{
				return;
			}

			// Hashtable.Add throws on a duplicate key, so two exec methods for the same command
			// make the constructor fail.
			m_execMethodTable.Add(command, methodInfo);
		}

		private void AddQueryStateMethod(string command, MemberInfo memberInfo)
		{
			MethodInfo methodInfo = memberInfo as MethodInfo;

			if (methodInfo == null)
			{
				return;
			}

			// A query method returning anything but CommandState or bool is ignored without an
			// error.
			if (methodInfo.ReturnType != typeof(CommandState) && methodInfo.ReturnType != typeof(bool))
			{
				return;
			}

			m_queryStateMethodTable.Add(command, methodInfo);
		}

		private object InvokeMethod(MethodInfo methodInfo, object argument)
		{
			return InvokeMethod(methodInfo, argument, CommandState.None);
		}

		private object InvokeMethod(MethodInfo methodInfo, object argument, CommandState state)
		{
			// Methods are matched by parameter count only: one parameter gets the argument, two
			// get the argument and the state, and any other count gets no arguments.
			if (methodInfo.GetParameters().Length == 1)
			{
				return methodInfo.Invoke(m_target, new object[] {argument});
			}
			else if (methodInfo.GetParameters().Length == 2)
			{
				return methodInfo.Invoke(m_target, new object[] {argument, state});
			}
			else
			{
				return methodInfo.Invoke(m_target, new object[] {});
			}
		}

		#endregion
	}
}
