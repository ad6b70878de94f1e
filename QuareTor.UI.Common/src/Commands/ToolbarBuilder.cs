using System;
using System.Xml;
using System.IO;
using System.Collections;

namespace QuareTor.UI.Common.Commands
{
	/// <summary>
	/// ToolbarBuilder create ToolBar from Xml file or xmlized stream. 
	/// </summary>
	/// <example>The following example indicates a xml for a toolbar which contains 
	/// ten tools for data conversion between clipborad and C# object.
	/// <code>
	/// &lt;toolbars&gt;
	///		&lt;toolbar key="mcd.model.BasketCalibrator.ToolBar.OutRightParamConverter"  caption="Param Converter"&gt;
	///			&lt;tool key="mcd.servicer.ClipboardServicer.get_ZCurve_DataFormat" isFirstInGroup="true" caption="Get_ZCurve" argument="DotNetMcd"/&gt;
	///			&lt;tool key="mcd.servicer.ClipboardServicer.set_ZCurve_DataFormat" caption="Set_ZCurve" argument="DotNetMcd"/&gt;
	///			&lt;tool key="mcd.servicer.ClipboardServicer.get_Volatility_DataFormat" isFirstInGroup="true" caption="Get_Volatility" argument="DotNetMcd"/&gt;
	///			&lt;tool key="mcd.servicer.ClipboardServicer.set_Volatility_DataFormat" caption="Set_Volatility" argument="DotNetMcd"/&gt;
	///		&lt;/toolbar&gt;
	///	&lt;/toolbars&gt;
	/// </code>
	/// </example>
	public class ToolbarBuilder : ICommandUIBuilder
	{
		/// <summary>
		/// Same parsing rules as the menu builder, with "toolbars", "toolbar" and "tool" in place
		/// of the menu element names.
		/// </summary>
		private const string ToolbarsNodeName = "toolbars";
		private const string ToolbarNodeName = "toolbar";
		private const string ToolNodeName = "tool";
		private const string VersionString = "version";

		private const string defaultToolbarsVersion = "1.0";
		private const string defaultToolbarVersion = "1.0";
		
		/// <summary>
		/// Both builders construct a switch with the same name, so one configuration entry controls
		/// tracing for both.
		/// </summary>
		private static System.Diagnostics.TraceSwitch _trcSwitch = new System.Diagnostics.TraceSwitch("QuareTor.UI.Common.EntireTraceSwitch", "TraceSwitch of UI.Common");	// Log only non-information log.

		protected ICommandUIBuilderHook m_hook;
		/// <summary>
		/// Keys from every toolbar built by this instance accumulate here and are never removed.
		/// </summary>
		private ArrayList m_rootKeys;

		#region Constructor

		/// <summary>
		/// Constructs a ToolbarBuilder class.
		/// </summary>
		public ToolbarBuilder() : this(null)
		{
		}

		/// <summary>
		/// Constructs a ToolbarBuilder class with a factory to be used for this instance.
		/// </summary>
		/// <param name='hook'>A factory object.</param>
		public ToolbarBuilder(ICommandUIBuilderHook hook)
		{  
			// A null hook is accepted, yet the toolbar core calls OnCreateToolbar without a null
			// check, so a hook must be set before building.
			m_hook = hook;
			m_rootKeys = new ArrayList();
		}

		#endregion

		#region ICommandUIBuilder members

		/// <summary>
		/// Gets key objects of root toolbar which are created by builder functions.
		/// </summary>
		/// <value>
		/// Array of keys.
		/// </value>
		public string[] RootKeys  
		{
			get 
			{
				// A copy is returned, so callers cannot change the internal key list.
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
			// The change applies only to builds that start after this call.
			ICommandUIBuilderHook hook = m_hook;
			m_hook = newHook;
			return hook;
		}

		#endregion

		#region Methods for toolbars

		/// <summary>
		/// Creates toolbars from Xml file.
		/// The Xml file has to be valid according to ToolBuildeSchema.xsd.
		/// </summary>
		/// <param name='path'>Path of xml file</param>
		/// <returns>An array of ToolBar objects</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		public object[] CreateToolbarsFromXmlFile(string path)
		{	
			// Clearing XmlResolver keeps external entities and DTDs from being resolved.
			XmlTextReader reader = new XmlTextReader(path);
			reader.XmlResolver = null;
			try
			{
				return CreateToolbarsFromXmlCore(reader);
			}
			finally
			{
				reader.Close();
			}
		}

		/// <summary>
		/// Creates toolbars from a xmlized text.
		/// The Xml has to be valid according to ToolBuildeSchema.xsd.
		/// </summary>
		/// <param name='xmltext'>Xmlized text.</param>
		/// <returns>An array of ToolBar objects</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		public object[] CreateToolbarsFromXml(string xmltext)
		{	
			StringReader strReader = new StringReader(xmltext);
			XmlTextReader reader = new XmlTextReader(strReader);
			reader.XmlResolver = null;

			try
			{
				return CreateToolbarsFromXmlCore(reader);
			}
			finally
			{
				reader.Close();
				strReader.Close();
			}
		}

		/// <summary>
		/// Creates toolbars from xmlized bit stream.
		/// The Xml has to be valid according to ToolBuildeSchema.xsd.
		/// </summary>
		/// <param name='stream'>Xml bit stream.</param>
		/// <returns>An array of ToolBar objects</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		public object[] CreateToolbarsFromStream(Stream stream)
		{	
			// Closing the StreamReader also closes the caller's stream.
			StreamReader streamReader = new StreamReader(stream);
			XmlTextReader reader = new XmlTextReader(streamReader);
			reader.XmlResolver = null;

			try
			{
				return CreateToolbarsFromXmlCore(reader);
			}
			finally
			{
				reader.Close();
				streamReader.Close();
			}
		}

		/// <summary>
		/// Creates a toolbar from a xmlized text.
		/// The Xml has to be valid according to ToolBuildeSchema.xsd.
		/// </summary>
		/// <param name='xmltext'>Xmlized text.</param>
		/// <returns>A ToolBar object</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		public object CreateToolbarFromXml(string xmltext)
		{	
			// These single-toolbar entry points take the first "toolbar" element directly, without
			// a "toolbars" wrapper.
			StringReader strReader = new StringReader(xmltext);
			XmlTextReader reader = new XmlTextReader(strReader);
			reader.XmlResolver = null;

			try
			{
				return CreateToolbarFromXmlCore(reader, false);
			}
			finally
			{
				reader.Close();
				strReader.Close();
			}
		}

		/// <summary>
		/// Creates a toolbar from a Xml file.
		/// The Xml file has to be valid according to ToolBuildeSchema.xsd.
		/// </summary>
		/// <param name='path'>Path of xml file</param>
		/// <returns>A ToolBar object</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		public object CreateToolbarFromXmlFile(string path)
		{	
			XmlTextReader reader = new XmlTextReader(path);
			reader.XmlResolver = null;
			try
			{
				return CreateToolbarFromXmlCore(reader, false);
			}
			finally
			{
				reader.Close();
			}
		}

		/// <summary>
		/// Creates a toolbar from xmlized bit stream.
		/// The Xml has to be valid according to ToolBuildeSchema.xsd.
		/// </summary>
		/// <param name='stream'>Xml bit stream.</param>
		/// <returns>a ToolBar object</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		public object CreateToolbarFromStream(Stream stream)
		{	
			StreamReader streamReader = new StreamReader(stream);
			XmlTextReader reader = new XmlTextReader(streamReader);
			reader.XmlResolver = null;

			try
			{
				return CreateToolbarFromXmlCore(reader, false);
			}
			finally
			{
				reader.Close();
				streamReader.Close();
			}
		}

		/// <summary>
		/// Creates a toolbar from Xml reader.
		/// </summary>
		/// <remarks>
		/// This method does not repeat creating toolbars.
		/// </remarks>
		/// <param name='reader'>XmlReader.</param>
		/// <returns>A ToolBar object</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		public object CreateToolbarFromXmlReader(XmlReader reader)
		{
			
			// The reader is not closed here; the caller keeps ownership of it.
			return CreateToolbarFromXmlCore(reader, false);
		}



		/// <summary>
		/// Creates toolbars from Xml reader.
		/// </summary>
		/// <param name='reader'>XmlReader.</param>
		/// <returns>An array of ToolBar objects</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		protected object[] CreateToolbarsFromXmlCore(XmlReader reader)
		{	
			// Only the first "toolbars" element is processed; without one the result is an empty
			// array.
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

				if(string.Equals(reader.Name, ToolbarsNodeName))
				{
					string version = defaultToolbarsVersion;
					if(reader.MoveToAttribute(VersionString))
					{
						version = reader.Value;
						// The reader returns to the element only if the attribute was found, as
						// ReadStartElement cannot start from an attribute.
						reader.MoveToElement();
					}
					reader.ReadStartElement(ToolbarsNodeName);

					if(string.Equals(version, defaultToolbarsVersion))
					{
						// shouldRepeat true guarantees an object[] result, so the cast holds.
						object[] toolbars = (object[])CreateToolbarFromXmlCore(reader, true);
						builtUpMenus.AddRange(toolbars);
					}
					else
					{
						System.Diagnostics.Trace.WriteLineIf(_trcSwitch.TraceError, "Unknown version of toolbars xml : " + version);
					}

					reader.ReadEndElement();

					break;
				}
				else if(reader.NodeType != XmlNodeType.EndElement)
				{
					// if the node is not "toolbars" then continue searching
					reader.Skip();
					continue;
				}
			}

			object[] objs = new object[builtUpMenus.Count];
			builtUpMenus.CopyTo(objs);
			return objs;
		}

		/// <summary>
		/// Creates one or some toolbars from xmlreader.
		/// </summary>
		/// <param name='reader'>XmlReader</param>
		/// <param name='shouldRepeat'>
		/// true : Create toolbars repeatedly. 
		/// false : Create just one toolbar.
		/// </param>
		/// <returns>
		/// An array of toolbars if shouldRepeat is true.
		/// A toolbar if shouldRepeat is false.
		/// </returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		protected object CreateToolbarFromXmlCore(XmlReader reader, bool shouldRepeat)
		{	
			ArrayList builtUpMenus = new ArrayList();

			// start to read xml
			while(true)
			{
				reader.MoveToContent(); 
				// Stopping at an end element leaves the enclosing end tag for the caller's
				// ReadEndElement.
				if(reader.EOF || reader.NodeType == XmlNodeType.EndElement)
				{
					break;
				}
				else if(reader.NodeType != XmlNodeType.Element)
				{
					reader.Skip();
					continue;
				}

				if(string.Equals(reader.Name, ToolbarNodeName))
				{
					string rootKey = null;
					// The key is recorded before the version check, so a skipped toolbar still
					// appears in RootKeys.
					if(reader.MoveToAttribute("key"))
					{
						rootKey = reader.Value;
						m_rootKeys.Add(rootKey);
					}

					string caption = null;
					if(reader.MoveToAttribute("caption"))
						caption = reader.Value;

					string version = defaultToolbarVersion;
					if(reader.MoveToAttribute(VersionString))
						version = reader.Value;

					reader.MoveToElement();
					reader.ReadStartElement(ToolbarNodeName);

					if(string.Equals(version, defaultToolbarVersion))
					{
						// OnCreateToolbar must make RootObject refer to the new toolbar, since
						// that object is collected after the tools are built.
						m_hook.OnCreateToolbar(rootKey, caption);
						CreateToolbarRecursivelyV1(reader, rootKey, null);
						builtUpMenus.Add(m_hook.RootObject);
					}
					else
					{
						System.Diagnostics.Trace.WriteLineIf(_trcSwitch.TraceError, "Unknown version of toolbar xml : " + version);
					}

					reader.ReadEndElement();

					if(!shouldRepeat)
						break;

					// Reset happens only between toolbars in repeat mode; in single mode the hook
					// keeps the built toolbar's state.
					m_hook.Reset();

					if(reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.Element)
					{
						// if the node is not "toolbars" then continue searching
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
				// Returns null when no "toolbar" element was found or its version was not "1.0".
				if(builtUpMenus.Count > 0)
					return builtUpMenus[0];
				else
					return null;
			}
		}

		/// <summary>
		/// Create tools for toolbar from Xml. 
		/// </summary>
		/// <param name='reader'>Xml reader.</param>
		/// <param name='rootKey'>Root key.</param>
		/// <param name='parent'>Parent.</param>
		/// <returns>A built-up object.</returns>
		/// <exception cref="Exception">Any exception generated in building process.</exception>
		protected object CreateToolbarRecursivelyV1(XmlReader reader, string rootKey, object parent)
		{
			object returnValue = null;
			try
			{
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

					if(string.Equals(reader.Name, ToolNodeName))
					{
						// Iterate for each tool
						object childMenu = null;

						bool isPopup = false;
						// Any non-empty "tool" element is handed to OnCreatePopupMenu rather than
						// OnCreateButton.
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
							// Convert.ToBoolean throws FormatException for text other than "true"
							// or "false", which aborts the build.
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

						// Tools without a key are skipped together with their children.
						if(key != null)
						{	
							// Create a tool of a instance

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
							// The subtree is read only when the hook returned an object to act as
							// parent.
							if(childMenu != null && !reader.IsEmptyElement)
							{
								reader.ReadStartElement(ToolNodeName);
								returnValue = CreateToolbarRecursivelyV1(reader, rootKey, childMenu);
								reader.ReadEndElement();
								continue; 
							}
						}
					}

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
				System.Diagnostics.Trace.WriteLineIf(_trcSwitch.TraceError, "An error in CreateToolbarRecursivelyV1() : " + ex.Message);
				// Rethrowing with "throw ex" replaces the original stack trace.
				throw ex;
			}
		}

		#endregion
	}
}
