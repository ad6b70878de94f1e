using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Diagnostics;
using System.Windows.Forms;

using QuareTor.Common;

namespace QuareTor.UI.Common.Commands
{
	#region CommandReader
	/// <summary>
	/// CommandReader is a class which read xml data and execute command specified in the xml or return a TaskDescriptor object or...
	/// </summary>
	public class CommandReader
	{
		/// <summary>
		/// Errors are written to the trace only when this switch is set to Error level or higher.
		/// </summary>
		static private TraceSwitch _trcSwitch = new TraceSwitch("QuareTor.UI.Common.EntireTraceSwitch", "TraceSwitch of UI.Common");

		private const string CommandsNodeName = "commands";
		private const string CategoryNodeName = "category";
		private const string CommandNodeName = "command";
		private const string VersionString = "version";
		private const string ValueItemNodeName = "valueItem";
		/// <summary>
		/// The only version that is understood; a commands element without a version attribute is
		/// treated as this version.
		/// </summary>
		private const string defaultVersion = "1.0";

		protected CommandManager m_commandManager;

		/// <summary>
		/// The CommandManager manages the command information to be read.
		/// </summary>
		public CommandManager CommandManager
		{
			get
			{
				return m_commandManager;
			}
		}

		/// <summary>
		/// CommandReader constructor
		/// </summary>
		/// <param name="commandManager">The CommandManager manages the command information to be read.</param>
		public CommandReader(CommandManager commandManager)
		{
			m_commandManager = commandManager;
		}

		/// <summary>
		/// Read commands from the xml string text.
		/// </summary>
		/// <param name="xmltext"></param>
		public object ReadCommandsFromXml(string xmltext)
		{
			StringReader sr = new StringReader(xmltext);
			XmlTextReader reader = new XmlTextReader(sr);
			// With no resolver, external entities and DTDs referenced by the XML are not fetched.
			reader.XmlResolver = null;
			try
			{
				return ReadCommandsFromXmlCore(reader);
			}
			finally
			{
				reader.Close();
				sr.Close();
			}

		}

		/// <summary>
		/// Read commands from the xml file
		/// </summary>
		/// <param name="path"></param>
		public object ReadCommandsFromXmlFile(string path)
		{
			XmlTextReader reader = new XmlTextReader(path);
			reader.XmlResolver = null;
			try
			{
				return ReadCommandsFromXmlCore(reader);
			}
			finally
			{
				reader.Close();
			}

		}

		/// <summary>
		/// Read commands from the stream.
		/// </summary>
		/// <param name="stream"></param>
		public object ReadCommandsFromStream(Stream stream)
		{
			StreamReader sr = new StreamReader(stream);
			XmlTextReader reader = new XmlTextReader(sr);
			reader.XmlResolver = null;
			try
			{
				return ReadCommandsFromXmlCore(reader);
			}
			finally
			{
				reader.Close();
				sr.Close();
			}

		}

		/// <summary>
		/// Actually read commands from XmlReader.
		/// </summary>
		/// <param name="reader"></param>
		/// <returns></returns>
		public object ReadCommandsFromXmlCore(XmlReader reader)
		{
			object result = null;

			// Skips the prolog and any other top-level elements until it reaches the first
			// commands element; with no such element the result is null.
			while (true)
			{
				reader.MoveToContent();
				if (reader.EOF)
				{
					return result;
				}

				if (reader.NodeType != XmlNodeType.Element)
				{
					reader.Skip();
					continue;
				}

				// Element names are matched with case-sensitive ordinal comparison.
				if (string.Equals(reader.Name, CommandsNodeName))
				{
					break;
				}
				reader.Skip();
			}

			string version = defaultVersion;
			if (reader.MoveToAttribute(VersionString))
			{
				version = reader.Value;
				reader.MoveToElement();
			}

			// Throws if the commands element is empty, because the ReadEndElement after the
			// version branch expects a matching end tag.
			reader.ReadStartElement(CommandsNodeName);

			if (string.Equals(version, defaultVersion))
			{
				result = ReadCommandsV1(reader);
			}
			else
			{
				// The children of an unknown version are not read, so the ReadEndElement that
				// follows throws unless the element has no children.
				Trace.WriteLineIf(_trcSwitch.TraceError, "Unknown version of command xml : " + version);
			}

			reader.ReadEndElement();

			return result;
		}

		/// <summary>
		/// Read commands from the xml.
		/// </summary>
		/// <param name="reader">
		/// reader that position is just after the Commands element.
		/// </param>
		/// <returns>
		/// </returns>
		protected object ReadCommandsV1(XmlReader reader)
		{
			object result = null;

			while (true)
			{
				reader.MoveToContent();
				if (reader.EOF || reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}

				if (reader.NodeType != XmlNodeType.Element)
				{
					reader.Skip();
					continue;
				}

				if (string.Equals(reader.Name, CategoryNodeName))
				{
					string name = null;
					if (reader.MoveToAttribute("name"))
					{
						name = reader.Value;
					}
					reader.MoveToElement();
					// An empty category element is skipped by the Skip below.
					if (! reader.IsEmptyElement)
					{
						reader.ReadStartElement(CategoryNodeName);
						// Only the last category's result is kept, and ReadCategoryV1 always
						// returns null.
						result = ReadCategoryV1(reader, name);
						reader.ReadEndElement();
						continue;
					}
				}

				// Unknown elements are skipped together with their whole subtree.
				if (reader.NodeType != XmlNodeType.EndElement)
				{
					reader.Skip();
					continue;
				}
			}

			return result;
		}


		/// <summary>
		/// Read the category from the xml.
		/// </summary>
		/// <param name="reader">reader that position is just after the Category element.</param>
		/// <param name="categoryName">The current category name</param>
		/// <returns></returns>
		protected object ReadCategoryV1(XmlReader reader, string categoryName)
		{
			object result = null;
			try
			{
				while (true)
				{
					reader.MoveToContent();
					if (reader.EOF || reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}

					if (reader.NodeType != XmlNodeType.Element)
					{
						reader.Skip();
						continue;
					}

					if (string.Equals(reader.Name, CommandNodeName))
					{
						string name = null;
						if (reader.MoveToAttribute("name"))
						{
							name = reader.Value;
						}
						string caption = null;
						if (reader.MoveToAttribute("caption"))
						{
							caption = reader.Value;
						}
						string icon = null;
						if (reader.MoveToAttribute("icon"))
						{
							icon = reader.Value;
						}
						Shortcut shortcut = Shortcut.None;
						if (reader.MoveToAttribute("shortcut"))
						{
							// Case-insensitive; an unknown name throws ArgumentException, and a
							// number is accepted even if it is not a defined Shortcut value.
							shortcut = (Shortcut)Enum.Parse(typeof(Shortcut), reader.Value, true);
						}
						CommandUIType uiType = CommandUIType.None;
						if (reader.MoveToAttribute("uiType"))
						{
							uiType = (CommandUIType)Enum.Parse(typeof(CommandUIType), reader.Value, true);
						}
						int width = CommandData.UnspecifiedWidth;
						if (reader.MoveToAttribute("width"))
						{
							// Convert.ToInt32 throws FormatException on a non-numeric value and
							// OverflowException when the value is outside the int range.
							width = Convert.ToInt32(reader.Value);
						}
						reader.MoveToElement();
						// A command without a name is not registered, but its value items are
						// still read below and sent with a null name.
						if (name != null)
						{
							// The icon is passed on as the raw attribute string; CommandData.Icon
							// leaves the format up to the command UIs.
							m_commandManager.AddCommand(name, categoryName, caption, shortcut, icon, uiType, width);
						}
						reader.MoveToElement();
						if (! reader.IsEmptyElement)
						{
							reader.ReadStartElement(CommandNodeName);
							object[] valueItems = ReadValueItems(reader);
							// Value items are sent only through CommandArgumentSetRequested; they
							// are lost if nobody has subscribed at load time.
							m_commandManager.SetCommandArgument(name, valueItems);
							reader.ReadEndElement();
							continue;
						}
					}

					if (reader.NodeType != XmlNodeType.EndElement)
					{
						reader.Skip();
						continue;
					}
				}

				return result;
			}
			catch (Exception e)
			{
				Trace.WriteLineIf(_trcSwitch.TraceError, "An error in ReadCategoryV1() : " + e.Message);
				// Rethrowing with "throw e" resets the exception's stack trace to this line.
				throw e;
			}
		}

		/// <summary>
		/// Read the value items from the xml. 
		/// </summary>
		/// <param name="reader">reader that position is just after the command element.</param>
		/// <returns>The array that has value items.</returns>
		protected object[] ReadValueItems(XmlReader reader)
		{
			ArrayList valueArray = new ArrayList();
			string value;

			while (true)
			{
				reader.MoveToContent();
				if (reader.EOF || reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}

				if (reader.NodeType != XmlNodeType.Element)
				{
					reader.Skip();
					continue;
				}

				if (string.Equals(reader.Name, ValueItemNodeName))
				{
					// A valueItem without a value attribute adds an empty string, which keeps item
					// positions aligned.
					value = "";
					if (reader.MoveToAttribute("value"))
					{
						value = reader.Value;
					}
					valueArray.Add(value);
					reader.MoveToElement();
				}

				// After a valueItem the reader is still on that element, so Skip moves past it and
				// past any children it has.
				if (reader.NodeType != XmlNodeType.EndElement)
				{
					reader.Skip();
					continue;
				}
			}

			object[] valueItems = new object[valueArray.Count];
			valueArray.CopyTo(valueItems);

			return valueItems;
		}
	}
	#endregion
}
