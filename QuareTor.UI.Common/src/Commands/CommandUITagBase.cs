using System;
using System.Runtime.Serialization;

namespace QuareTor.UI.Common.Commands
{
	/// <summary>
	/// This is a data-bound tag class.
	/// This class is used in CommandUIContextMenuHandler class or CommandUI class object for binding data.
	/// </summary>
	[Serializable()]
	public class CommandUITagBase : ISerializable
	{
		#region Command-related members
		/// <summary>
		/// This specify the exact context menu as a target. 
		/// This is usually used when the context menu belongs to a tab page or a tree view node.
		/// </summary>
		protected string m_rootKey;
		/// <summary>
		/// The command name
		/// </summary>
		protected string m_command;

		/// <summary>
		/// This value indicates the sequence of the menu items.
		/// </summary>
		protected int m_mergeOrder = 0;

		/// <summary>
		/// This is an argument object for the command.
		/// </summary>
		protected object m_argument;

		/// <summary>
		/// The order in which the menus are merged.
		/// </summary>
		public int MergeOrder
		{
			get
			{
				return m_mergeOrder;
			}
			set
			{
				m_mergeOrder = value;
			}
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// This represents the command name.
		/// </summary>
		public string Command
		{
			get
			{
				return m_command;
			}
			set
			{
				m_command = value;
			}
		}
		/// <summary>
		/// The root key for the context menu to be updated.
		/// </summary>
		public string RootKey
		{
			get
			{
				return m_rootKey;
			}
			set
			{
				m_rootKey = value;
			}
		}

		/// <summary>
		/// This is an argument object for the command.
		/// </summary>
		public object Argument
		{
			get
			{
				return m_argument;
			}
			set
			{
				m_argument = value;
			}
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public CommandUITagBase()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="command">A command name.</param>
		public CommandUITagBase(string command)
			: this(command, 0)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="command">A command name.</param>
		/// <param name="mergeOrder">A merge order for context menu.</param>
		public CommandUITagBase(string command, int mergeOrder)
			: this(command, (string)null, mergeOrder)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="command">A command name.</param>
		/// <param name="rootKey">A root key for context menu.</param>
		/// <param name="mergeOrder">A merge order for context menu.</param>
		public CommandUITagBase(string command, string rootKey, int mergeOrder)
			: this(command, rootKey, mergeOrder, (object)null)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="command">A command name.</param>
		/// <param name="rootKey">A root key for context menu.</param>
		/// <param name="mergeOrder">A merge order for context menu.</param>
		/// <param name="argument"></param>
		public CommandUITagBase(string command, string rootKey, int mergeOrder, object argument)
		{
			m_rootKey = rootKey;
			m_command = command;
			m_mergeOrder = mergeOrder;
			m_argument = argument;
		}
		#endregion

		#region ISerializable メンバ

		/// <summary>
		/// Constructor for deserialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected CommandUITagBase(SerializationInfo info, StreamingContext context)
		{
			// The key names must match those written in GetObjectData; a missing key throws
			// SerializationException.
			m_rootKey = info.GetString("rootKey");
			m_command = info.GetString("command");
			m_mergeOrder = info.GetInt32("mergeOrder");
			// The argument must itself be serializable, or GetObjectData fails when this tag is
			// serialized.
			m_argument = info.GetValue("argument", typeof(object));
		}

		/// <summary>
		/// Serialization method
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Subclasses that add fields should override this, call the base, and read the same
			// keys back in their own deserialization constructor.
			info.AddValue("rootKey", m_rootKey);
			info.AddValue("command", m_command);
			info.AddValue("mergeOrder", m_mergeOrder);
			info.AddValue("argument", m_argument);
		}
		#endregion
	}
}
