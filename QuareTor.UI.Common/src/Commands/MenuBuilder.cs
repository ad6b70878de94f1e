using System;
using System.Xml;
using System.IO;
using System.Collections;

namespace QuareTor.UI.Common.Commands
{
	/// <summary>
	/// MenuBuilder create ContextMenu from Xml file or xmlized stream. 
	/// </summary>
	/// <example>The following example indicates a xml for a context menu which contains 
	/// a popup menu named "&quot;PutArgument" 
	/// that contains four items for a buy put option red bond swap.
	/// <code>
	/// &lt;contextmenus&gt;
	///		&lt;contextmenu key="mcd.option.buyput.Red_bond_swap" caption="Option Pricer"&gt;
	///			&lt;menu key="mcd.option.buyput.EnvResource" caption="Market Environment" argument="QuareTor.Petal.GuiEnvironment.GuiMarketEnvironment"/&gt;
	///			&lt;menu key="mcd.option.buyput.PutArgument" caption="Buy put option"&gt;
	///				&lt;menu key="mcd.option.buyput.PARR_N3" caption="Red_PARR_N3"/&gt; 
	///				&lt;menu key="mcd.option.buyput.PARR_N4" caption="Red_PARR_N4"/&gt; 
	///				&lt;menu key="mcd.option.buyput.PARRPR_N3" caption="Red_PARRPR_N3"/&gt; 
	///				&lt;menu key="mcd.option.buyput.PARRPR_N4" caption="Red_PARRPR_N4"/&gt; 
	///			&lt;/menu&gt;
	///		&lt;/contextmenu&gt;
	///	&lt;/contextmenus&gt;
	/// </code>
	/// </example>
	public class MenuBuilder : ICommandUIBuilder
	{
		/// <summary>
		/// Element names are compared with string.Equals, so matching is case-sensitive and ignores
		/// namespaces; "ContextMenus" would be skipped.
		/// </summary>
		private const string ContextMenusNodeName = "contextmenus";
		private const string ContextMenuNodeName = "contextmenu";

		private const string MainMenuNodeName = "mainmenu";
		private const string MenuNodeName = "menu";
		private const string VersionString = "version";

		/// <summary>
		/// Each level only understands version "1.0"; any other version string is traced and that
		/// subtree is skipped, not parsed.
		/// </summary>
		private const string defaultContextMenusVersion = "1.0";
		private const string defaultContextMenuVersion = "1.0";
		private const string defaultVersion = "1.0";
		
		private static System.Diagnostics.TraceSwitch _trcSwitch = new System.Diagnostics.TraceSwitch("QuareTor.UI.Common.EntireTraceSwitch", "TraceSwitch of UI.Common");	// Log only non-information log.
		
		protected ICommandUIBuilderHook m_hook;
		/// <summary>
		/// Root keys accumulate across every build call on this instance and are never cleared, so
		/// building the same XML twice lists each key twice.
		/// </summary>
		private ArrayList m_rootKeys;

		#region Constructor

		/// <summary>
		/// Constructs a MenuBuilder class.
		/// </summary>
		public MenuBuilder() : this(null)
		{
		}

		/// <summary>
		/// Constructs a MenuBuilder class with a factory to be used for this instance.
		/// </summary>
		/// <param name='hook'>A factory object.</param>
		public MenuBuilder(ICommandUIBuilderHook hook)
		{  
			// A null hook is accepted here, but the context menu and main menu paths call m_hook
			// without a null check, so a hook must be set before building those.
			m_hook = hook;
			m_rootKeys = new ArrayList();
		}

		#endregion

		#region ICommandUIBuilder members

		/// <summary>
		/// Gets key objects of root menu which are created by builder functions.
		/// </summary>
		/// <value>
		/// Array of keys.
		/// </value>
		public string[] RootKeys  
		{
			get 
			{
				// Returns a copy, so callers cannot change the builder's own list through the
				// returned array.
				string[] keys = new string[m_rootKeys.Count];
				m_rootKeys.CopyTo(keys, 0);
				return keys;
			}
		}

		/// <summary>
		/// Gets the current factory.
		/// </summary>
		/// <value>
		/// A current used factory object.
		/// </value>
		public ICommandUIBuilderHook CommandUIBuilderHook
		{
			get { return m_hook; }
		}

		/// <summary>
		/// Changes the current factory and returns the old one.
		/// </summary>
		/// <param name='newHook'>New factory object.</param>
		/// <returns>A current(old) used factory object.</returns>
		public ICommandUIBuilderHook SetCommandUIBuilderHook(ICommandUIBuilderHook newHook)
		{
			// Swapping the hook affects only builds started afterwards; the previous hook is
			// returned so a caller can restore it.
			ICommandUIBuilderHook hook = m_hook;
			m_hook = newHook;
			return hook;
		}

		#endregion

		#region Methods for context menu

		/// <summary>
		/// Creates a context menu from .
		/// The Xml file has to be valid according to MenuBuildeSchema.xsd.
		/// </summary>
		/// <param name='path'>Path of xml file</param>
		/// <returns>An array of contextMenu objects</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		public object[] CreateContextMenusFromXmlFile(string path)
		{	
			// XmlResolver is cleared on every reader so DTDs and external entities in the menu XML
			// are never fetched.
			XmlTextReader reader = new XmlTextReader(path);
			reader.XmlResolver = null;
			try
			{
				return CreateContextMenusFromXmlCore(reader);
			}
			finally
			{
				reader.Close();
			}
		}

		/// <summary>
		/// Creates a context menu from a xmlized text.
		/// The Xml has to be valid according to MenuBuildeSchema.xsd.
		/// </summary>
		/// <param name='xmltext'>Xmlized text.</param>
		/// <returns>An array of ContextMenu objects</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		public object[] CreateContextMenusFromXml(string xmltext)
		{	
			// The reader is closed before the underlying text reader in each finally block, and
			// both are closed even when building throws.
			StringReader strReader = new StringReader(xmltext);
			XmlTextReader reader = new XmlTextReader(strReader);
			reader.XmlResolver = null;

			try
			{
				return CreateContextMenusFromXmlCore(reader);
			}
			finally
			{
				reader.Close();
				strReader.Close();
			}
		}

		/// <summary>
		/// Creates a context menu from xmlized bit stream.
		/// The Xml has to be valid according to MenuBuildeSchema.xsd.
		/// </summary>
		/// <param name='stream'>Xml bit stream.</param>
		/// <returns>An array of ContextMenu objects</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		public object[] CreateContextMenusFromStream(Stream stream)
		{	
			// Closing the StreamReader also closes the caller's stream, so the stream cannot be
			// reused after this call.
			StreamReader streamReader = new StreamReader(stream);
			XmlTextReader reader = new XmlTextReader(streamReader);
			reader.XmlResolver = null;

			try
			{
				return CreateContextMenusFromXmlCore(reader);
			}
			finally
			{
				reader.Close();
				streamReader.Close();
			}
		}

		/// <summary>
		/// Creates a context menu from Xml reader.
		/// </summary>
		/// <param name='reader'>XmlReader.</param>
		/// <returns>An array of ContextMenu objects</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		protected object[] CreateContextMenusFromXmlCore(XmlReader reader)
		{	
			// Only the first "contextmenus" element is processed; the loop breaks right after it,
			// so later siblings are ignored. With none present the result is an empty array, not
			// null.
			ArrayList builtUpMenus = new ArrayList();

			// start to read xml
			while(true)
			{
				reader.MoveToContent(); 
				if(reader.EOF)
					break;
				else if(reader.NodeType != XmlNodeType.Element)
				{
					reader.Skip();
					continue;
				}

				if(string.Equals(reader.Name, ContextMenusNodeName))
				{
					string version = defaultContextMenusVersion;
					// MoveToElement is needed only when the attribute was found, because
					// ReadStartElement requires the reader to be on the element, not an attribute.
					if(reader.MoveToAttribute(VersionString))
					{
						version = reader.Value;
						reader.MoveToElement();
					}
					reader.ReadStartElement(ContextMenusNodeName);

					// For an unknown version the children are not consumed, so ReadEndElement
					// below would meet the first child instead of the end tag unless the element
					// is empty.
					if(string.Equals(version, defaultContextMenusVersion))
					{
						// With shouldRepeat true the core always returns an object[], so this cast
						// holds.
						object[] menus = (object[])CreateContextMenuFromXmlCore(reader, true);
						builtUpMenus.AddRange(menus);
					}
					else
					{
						System.Diagnostics.Trace.WriteLineIf(_trcSwitch.TraceError, "Unknown version of context menus xml : " + version);
					}

					reader.ReadEndElement();

					break;
				}
				else if(reader.NodeType != XmlNodeType.EndElement)
				{
					// if the node is not "contextmenus" then continue searching
					reader.Skip();
					continue;
				}
			}

			object[] objs = new object[builtUpMenus.Count];
			builtUpMenus.CopyTo(objs);
			return objs;
		}

		/// <summary>
		/// Creates one or some context menus from xmlreader.
		/// </summary>
		/// <param name='reader'>XmlReader</param>
		/// <param name='shouldRepeat'>
		/// true : Create context menus repeatedly. 
		/// false : Create just one context menu.
		/// </param>
		/// <returns>
		/// An array of context menus if shouldRepeat is true.
		/// A context menu if shouldRepeat is false.
		/// </returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		protected object CreateContextMenuFromXmlCore(XmlReader reader, bool shouldRepeat)
		{	
			// Stops at the enclosing end element, so the caller is left positioned on the
			// "contextmenus" end tag for its ReadEndElement.
			ArrayList builtUpMenus = new ArrayList();

			// start to read xml
			while(true)
			{

				reader.MoveToContent(); 
				if(reader.EOF || reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}
				else if(reader.NodeType != XmlNodeType.Element)
				{
					reader.Skip();
					continue;
				}

				// Elements other than "contextmenu" are skipped with their subtrees in the else
				// branch below.
				if(string.Equals(reader.Name, ContextMenuNodeName))
				{
					string rootKey = null;
					// The key is recorded as a root key before the version is checked, so it is
					// listed even if the menu is then skipped for an unknown version.
					if(reader.MoveToAttribute("key"))
					{
						rootKey = reader.Value;
						m_rootKeys.Add(rootKey);
					}

					string caption = null;
					if(reader.MoveToAttribute("caption"))
						caption = reader.Value;

					string version = defaultContextMenuVersion;
					if(reader.MoveToAttribute(VersionString))
						version = reader.Value;

					// Attribute reads leave the reader on the last attribute found; it must return
					// to the element before ReadStartElement.
					reader.MoveToElement();
					reader.ReadStartElement(ContextMenuNodeName);

					if(string.Equals(version, defaultContextMenuVersion))
					{
						// The hook is told about the root first so that RootObject refers to this
						// menu when children are added and when it is collected below.
						m_hook.OnCreateContextMenu(rootKey, caption);
						CreateMenuRecursivelyV1(reader, rootKey, null);
						builtUpMenus.Add(m_hook.RootObject);
					}
					else
					{
						System.Diagnostics.Trace.WriteLineIf(_trcSwitch.TraceError, "Unknown version of context menu xml : " + version);
					}

					// After ReadEndElement the reader is already on the next node, so the Skip
					// below is applied only when that node is not an element.
					reader.ReadEndElement();

					if(!shouldRepeat)
						break;

					// Reset is called only between menus in repeat mode, so the hook keeps the
					// state of the last (or only) menu after the loop.
					m_hook.Reset();

					if(reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.Element)
					{
						// if the node is not "contextmenus" then continue searching
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}

			if(shouldRepeat)
			{
				object[] objs = new object[builtUpMenus.Count];
				builtUpMenus.CopyTo(objs);
				return objs;
			}
			else
			{
				// With shouldRepeat false the result is the first built menu, or null when no
				// "contextmenu" element was found or its version was unknown.
				if(builtUpMenus.Count > 0)
					return builtUpMenus[0];
				else
					return null;
			}
		}

		#endregion

		#region Methods for main menu

		/// <summary>
		/// Create main menu from Xml.
		/// </summary>
		/// <example>
		/// the xml is like this.
		/// <code>
		/// &lt;mainmenu caption="Quaretor"  key="QuareTor" version="1.0"&gt; 
		///   &lt;menu key="File" caption="&amp;File"&gt;
		///     &lt;menu key="File.New"  caption="&amp;New Project" /&gt;
		///     &lt;menu key="File.Open" caption="&amp;Open Project" /&gt;
		///     &lt;menu key="File.Close" caption="&amp;Close Project" /&gt;
		///     &lt;menu key="File.Save" caption="&amp;Save Project" /&gt;
		/// 	&lt;menu key="File.ExportParticipantsCollection" caption="Export Participant Collection To An &amp;Excel File" /&gt;
		///     &lt;menu key="File.ImportParticipantsCollection" caption="Imp&amp;ort Participant Collection From An Excel File" /&gt;
		///     &lt;menu key="File.MostRecentlyUsedList" isFirstInGroup="false" &gt;
		///       &lt;menu key="QuareTor.MRUFile0" isFirstInGroup="false" visible="false" /&gt;
		///       &lt;menu key="QuareTor.MRUFile1" isFirstInGroup="false" visible="false" /&gt;
		///       &lt;menu key="QuareTor.MRUFile2" isFirstInGroup="false" visible="false" /&gt;
		///       &lt;menu key="QuareTor.MRUFile3" isFirstInGroup="false" visible="false" /&gt;
		///       &lt;menu key="QuareTor.MRUFile4" isFirstInGroup="false" visible="false" /&gt;
		///       &lt;menu key="QuareTor.MRUFile5" isFirstInGroup="false" visible="false" /&gt;
		///       &lt;menu key="QuareTor.MRUFile6" isFirstInGroup="false" visible="false" /&gt;
		///       &lt;menu key="QuareTor.MRUFile7" isFirstInGroup="false" visible="false" /&gt;
		///       &lt;menu key="QuareTor.MRUFile8" isFirstInGroup="false" visible="false" /&gt;
		///       &lt;menu key="QuareTor.MRUFile9" isFirstInGroup="false" visible="false" /&gt;
		///     &lt;/menu&gt;
		///     &lt;menu key="File.AppExit" caption="E&amp;xit" /&gt;
		///   &lt;/menu&gt;
		/// &lt;/mainmenu&gt;
		/// </code>
		/// </example>
		/// <param name='xmltext'>Xmlized text</param>
		/// <returns>main menu</returns>
		public object CreateMainMenuFromXml(string xmltext)
		{	
			StringReader strReader = new StringReader(xmltext);
			XmlTextReader reader = new XmlTextReader(strReader);
			reader.XmlResolver = null;
			
			try
			{
				return CreateMainMenuFromXmlCore(reader);
			}
			finally
			{
				reader.Close();
				strReader.Close();
			}
		}

		/// <summary>
		/// Creates a main menu from Xml file.
		/// The Xml file has to be valid according to MenuBuildeSchema.xsd.
		/// </summary>
		/// <param name='path'>Xml file path.</param>
		/// <returns>A MainMenu object.</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		public object CreateMainMenuFromXmlFile(string path)
		{	
			XmlTextReader reader = new XmlTextReader(path);
			reader.XmlResolver = null;
			try
			{
				return CreateMainMenuFromXmlCore(reader);
			}
			finally
			{
				reader.Close();
			}
		}

		/// <summary>
		/// Create menu from xmlized bit stream.
		/// The Xml has to be valid according to MenuBuildeSchema.xsd.
		/// </summary>
		/// <param name='stream'>Xml bit stream</param>
		/// <returns>A MainMenu object.</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		public object CreateMainMenuFromStream(Stream stream)
		{	
			StreamReader streamReader = new StreamReader(stream);
			XmlTextReader reader = new XmlTextReader(streamReader);
			reader.XmlResolver = null;
			
			try
			{
				return CreateMainMenuFromXmlCore(reader);
			}
			finally
			{
				reader.Close();
				streamReader.Close();
			}
		}

		/// <summary>
		/// Create menu from Xml reader.
		/// </summary>
		/// <param name='reader'>XmlReader</param>
		/// <returns>A MainMenu object.</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		protected object CreateMainMenuFromXmlCore(XmlReader reader)
		{	
			// Returns null when no "mainmenu" element occurs before end of file.
			object mainMenu = null;// builder instance

			// start to read xml
			while(true)
			{
				reader.MoveToContent(); 
				if(reader.EOF)
					return mainMenu;
				else if(reader.NodeType != XmlNodeType.Element)
				{
					reader.Skip();
					continue;
				}

				// As in the context menu search, a non-matching element is skipped with its
				// subtree before the search continues.
				if(string.Equals(reader.Name, MainMenuNodeName))
					break;
				reader.Skip();
				continue;
			}

			// Key, caption and version default to null, null and "1.0" when their attributes are
			// absent.
			string rootKey = null;
			if(reader.MoveToAttribute("key"))
			{
				rootKey = reader.Value;
				m_rootKeys.Add(rootKey);
			}

			string caption = null;
			if(reader.MoveToAttribute("caption"))
				caption = reader.Value;

			string version = defaultVersion;
			if(reader.MoveToAttribute(VersionString))
				version = reader.Value;

			reader.MoveToElement();
			reader.ReadStartElement(MainMenuNodeName);

			if(string.Equals(version, defaultVersion))
			{
				// A null key or caption is passed on to the hook as it is.
				m_hook.OnCreateMainMenu(rootKey, caption);
				CreateMenuRecursivelyV1(reader, rootKey, null);
				mainMenu = m_hook.RootObject;
			}
			else
			{
				System.Diagnostics.Trace.WriteLineIf(_trcSwitch.TraceError, "Unknown version of mainmenu xml : " + version);
			}

			reader.ReadEndElement();

			return mainMenu;	// top level
		}

		#endregion

		#region Methods common for context menu and main menu

		/// <summary>
		/// Create menus for context or main menu from Xml. 
		/// </summary>
		/// <param name='reader'>Xml reader.</param>
		/// <param name='rootKey'>Root key.</param>
		/// <param name='parent'>Parent.</param>
		/// <returns>A built-up object.</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		public object CreateMenuRecursivelyV1(XmlReader reader, string rootKey, object parent)
		{
			// Holds the result of the last nested popup only; a list of buttons with no popup
			// yields null.
			object returnValue = null;
			try
			{
				while(true)
				{
					reader.MoveToContent(); 
					// Stopping at an end element hands control back to the caller, which consumes
					// that end tag with ReadEndElement.
					if(reader.EOF || reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					else if(reader.NodeType != XmlNodeType.Element)
					{
						reader.Skip();
						continue;
					}

					if(string.Equals(reader.Name, MenuNodeName))
					{
						// Iterate for each menu
						object childMenu = null;

						bool isPopup = false;
						// A non-empty element is treated as a popup even if it contains only
						// whitespace or comments.
						if(!reader.IsEmptyElement)
						{
							// must be a popup menu
							isPopup = true;
						}

						string key = null;
						if(reader.MoveToAttribute("key"))
						{
							key = reader.Value;
						}

						bool isFirstInGroup = false;
						if(reader.MoveToAttribute("isFirstInGroup"))
						{
							// Convert.ToBoolean accepts only "True" or "False" in any case; other
							// text such as "1" throws FormatException and aborts the whole build.
							isFirstInGroup = Convert.ToBoolean(reader.Value);
						}

						string caption = null;
						if(reader.MoveToAttribute("caption"))
						{
							caption = reader.Value;
						}

						int mergeOrder = 0;
						if(reader.MoveToAttribute("mergeOrder"))
						{
							// mergeOrder must parse as an Int32; non-numeric or out-of-range text
							// throws and aborts the build.
							mergeOrder = Convert.ToInt32(reader.Value);
						}

						string arg = null;
						if(reader.MoveToAttribute("argument"))
						{
							arg = reader.Value;
						}

						bool allowMultiple = false;
						if(reader.MoveToAttribute("allowMultiple"))
						{
							allowMultiple = Convert.ToBoolean(reader.Value);
						}

						// A "menu" element without a key creates nothing; it and all its children
						// are skipped.
						if(key != null)
						{		
							// Create a menu of a instance	
							if(isPopup)
							{
								// Popup menu						
								if(m_hook != null)
									childMenu = m_hook.OnCreatePopupMenu(rootKey, key, caption, parent, isFirstInGroup, mergeOrder, arg,allowMultiple);
							}
							else
							{
								// Button					
								if(m_hook != null)
									childMenu = m_hook.OnCreateButton(rootKey, key, caption, parent, isFirstInGroup, mergeOrder, arg, allowMultiple);
							}

							// if popup or button of which has children
							reader.MoveToElement();
							// Children are read only when the hook returned a non-null object, so
							// a popup the hook declines has its whole subtree skipped.
							if(childMenu != null && !reader.IsEmptyElement)
							{
								reader.ReadStartElement(MenuNodeName);
								returnValue = CreateMenuRecursivelyV1(reader, rootKey, childMenu);
								reader.ReadEndElement();
								// The continue avoids the Skip below, because ReadEndElement has
								// already advanced past this element.
								continue; 
							}
						}
					}

					// Skip steps over this element and any children, so unknown elements and their
					// subtrees are ignored.
					if(reader.NodeType != XmlNodeType.EndElement)
					{
						// Read the another node
						reader.Skip();
					}
				}//while

				return returnValue; // built-up top object
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLineIf(_trcSwitch.TraceError, "An error in CreateMenuRecursivelyV1() : " + ex.Message);
				// "throw ex" restarts the stack trace at this method, so the original throw
				// location inside the hook or parser is lost.
				throw ex;
			}
		}

		#endregion
	}
}
