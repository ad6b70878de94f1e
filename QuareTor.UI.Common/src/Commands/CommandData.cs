using System;

namespace QuareTor.UI.Common.Commands
{
	/// <summary>
	/// This contains information about a command.
	/// </summary>
	[Serializable]
	public class CommandData
	{
		/// <summary>
		/// Name and category are set only through the constructor, so a command never changes its
		/// identity or category once registered.
		/// </summary>
		private string m_name = null;
		private string m_category = null;
		private string m_caption = null;
		private System.Windows.Forms.Shortcut m_shortcut = System.Windows.Forms.Shortcut.None;
		private object m_icon = null;
		private CommandUIType m_uiType = CommandUIType.None;
		/// <summary>
		/// Starts as UnspecifiedWidth (-1) so that a command with no width can be told apart from
		/// one given a real width.
		/// </summary>
		private int m_width = UnspecifiedWidth;

		/// <summary>
		/// Used when no width applies; CommandReader and the shorter constructors fall back to it
		/// when no width is given.
		/// </summary>
		public const int UnspecifiedWidth = -1;

		/// <summary>
		/// This command category.
		/// </summary>
		public string Category
		{
			get
			{
				return m_category;
			}
		}

		/// <summary>
		/// This command name.
		/// </summary>
		public string Name
		{
			get
			{
				return m_name;
			}
		}

		/// <summary>
		/// This command caption
		/// </summary>
		public string Caption
		{
			get
			{
				return m_caption;
			}
			set
			{
				m_caption = value;
			}
		}

		/// <summary>
		/// This command shortcut
		/// </summary>
		public System.Windows.Forms.Shortcut Shortcut
		{
			get
			{
				return m_shortcut;
			}
			set
			{
				m_shortcut = value;
			}
		}

		/// <summary>
		/// Get or set the icon of this command.
		/// This property manage an object representing an icon.
		/// The format depends only on Command UIs that will handle with the object.
		/// </summary>
		public object Icon
		{
			get
			{
				return m_icon;
			}
			set
			{
				m_icon = value;
			}
		}

		/// <summary>
		/// This attribute represents what CommandUI handles this command
		/// </summary>
		public CommandUIType UIType
		{
			get
			{
				return m_uiType;
			}
			set
			{
				m_uiType = value;
			}
		}

		/// <summary>
		/// This attribute represents the width of the command in CommandUI
		/// </summary>
		public int Width
		{
			get
			{
				return m_width;
			}
			set
			{
				m_width = value;
			}
		}

		/// <summary>
		/// CommandData default constructor
		/// </summary>
		/// <param name="name"></param>
		/// <param name="category"></param>
		public CommandData(string name, string category) : this (name, category, null, System.Windows.Forms.Shortcut.None, null)
		{
		}

		/// <summary>
		/// CommandData constructor. 
		/// This constructor is usually used for CommandUIVisibleCommands command which consists of parent and children commands.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="category"></param>
		/// <param name="caption">This is used when this is a parent command of CommandUIVisibleCommands </param>
		/// <param name="shortcut">This is used when this is a parent command of CommandUIVisibleCommands </param>
		/// <param name="icon">This is used when this is a parent command of CommandUIVisibleCommands </param>
		public CommandData(string name, string category, string caption, System.Windows.Forms.Shortcut shortcut, object icon)
			: this(name, category, caption, shortcut, icon, CommandUIType.None)
		{
		}

		/// <summary>
		/// CommandData constructor. 
		/// </summary>
		/// <param name="name"></param>
		/// <param name="category"></param>
		/// <param name="caption">This is used when this is a parent command of CommandUIVisibleCommands </param>
		/// <param name="shortcut">This is used when this is a parent command of CommandUIVisibleCommands </param>
		/// <param name="icon">This is used when this is a parent command of CommandUIVisibleCommands </param>
		/// <param name="uiType"></param>
		public CommandData(string name, string category, string caption, System.Windows.Forms.Shortcut shortcut, object icon, CommandUIType uiType)
			: this(name, category, caption, shortcut, icon, uiType, UnspecifiedWidth)
		{
		}

		/// <summary>
		/// CommandData constructor. 
		/// </summary>
		/// <param name="name"></param>
		/// <param name="category"></param>
		/// <param name="caption">This is used when the command is instance of CommandUIMenu or CommandUIToolBarButton </param>
		/// <param name="shortcut">This is used when the command is instance of CommandUIMenu or CommandUIToolBarButton </param>
		/// <param name="icon">This is used when the command is instance of CommandUIMenu or CommandUIToolBarButton </param>
		/// <param name="uiType"></param>
		/// <param name="width">This is used when the command is instance of CommandUIToolBarTextBox or CommandUIComboBox </param>
		public CommandData(string name, string category, string caption, System.Windows.Forms.Shortcut shortcut, object icon, CommandUIType uiType, int width)
		{
			// No argument is checked here; a null name, category or caption is stored just as it
			// is.
			m_name = name;
			m_category = category;
			m_caption = caption;
			m_shortcut = shortcut;
			m_icon = icon;
			m_uiType = uiType;
			m_width = width;
		}
	}
}
