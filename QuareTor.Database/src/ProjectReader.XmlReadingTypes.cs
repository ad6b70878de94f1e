/*
 * Maps XML element names to setter methods on a target object, converting each element's text to
 * the setter's parameter type through XmlConvert, and wraps XmlTextReader so cursor moves run
 * under a shared lock. An AnalyzeTable is built from a type and a table of element and method
 * names; Analyze is then called on the reader's current node and, on a match, reads the element
 * text and passes the converted value to the setter. SafeXmlTextReader holds the lock only around
 * each base Read, Skip or MoveTo call.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Library;
using QuareTor.Resource;

namespace QuareTor.Database
{
	public partial class ProjectReader
	{
		internal delegate void SetMethodDelegate(object value);

		internal class AnalyzeTable
		{
			#region fields
			private Hashtable innerTable;
			#endregion

			#region properties
			/// <summary>
			/// Static, so one cache serves every AnalyzeTable; it is filled on first access and
			/// maps a parameter type to a static method taking the element string.
			/// </summary>
			private static Hashtable _conversionTable = null;
			internal Hashtable ConversionTable
			{
				get
				{
					if(_conversionTable == null)
					{
						_conversionTable = new Hashtable();
						_conversionTable.Add(typeof(bool), typeof(XmlConvert).GetMethod("ToBoolean"));
						_conversionTable.Add(typeof(byte), typeof(XmlConvert).GetMethod("ToByte"));
						_conversionTable.Add(typeof(char), typeof(XmlConvert).GetMethod("ToChar"));
						// ToDateTime has several overloads, so the string overload is named
						// explicitly; GetMethod by name alone would be ambiguous.
						_conversionTable.Add(typeof(DateTime), typeof(XmlConvert).GetMethod("ToDateTime", new Type[] { typeof(String) }));
						_conversionTable.Add(typeof(decimal), typeof(XmlConvert).GetMethod("ToDecimal"));
						_conversionTable.Add(typeof(double), typeof(XmlConvert).GetMethod("ToDouble"));
						_conversionTable.Add(typeof(Guid), typeof(XmlConvert).GetMethod("ToGuid"));
						_conversionTable.Add(typeof(Int16), typeof(XmlConvert).GetMethod("ToInt16"));
						_conversionTable.Add(typeof(Int32), typeof(XmlConvert).GetMethod("ToInt32"));
						_conversionTable.Add(typeof(Int64), typeof(XmlConvert).GetMethod("ToInt64"));
						_conversionTable.Add(typeof(sbyte), typeof(XmlConvert).GetMethod("ToSByte"));
						_conversionTable.Add(typeof(float), typeof(XmlConvert).GetMethod("ToSingle"));
						_conversionTable.Add(typeof(TimeSpan), typeof(XmlConvert).GetMethod("ToTimeSpan"));
						_conversionTable.Add(typeof(ushort), typeof(XmlConvert).GetMethod("ToUInt16"));
						_conversionTable.Add(typeof(uint), typeof(XmlConvert).GetMethod("ToUInt32"));
						_conversionTable.Add(typeof(ulong), typeof(XmlConvert).GetMethod("ToUInt64"));
						_conversionTable.Add(typeof(byte[]), typeof(ProjectReader).GetMethod("InternalConvertToByteArray", BindingFlags.NonPublic | BindingFlags.Static));
						_conversionTable.Add(typeof(string), typeof(ProjectReader).GetMethod("NoConvertMethod", BindingFlags.NonPublic | BindingFlags.Static));
					}

					return _conversionTable;
				}
			}
			#endregion

			#region methods
			/// <summary>
			/// Row column 0 is the element name used as key, column 1 a method name on type; rows
			/// whose method is not found are skipped, a repeated element name makes Hashtable.Add
			/// throw, and a found method must take at least one parameter.
			/// </summary>
			internal AnalyzeTable(Type type, object[,] array)
			{
				innerTable = new Hashtable();
				for(int i = 0; i < array.GetLength(0); ++i)
				{
					MethodInfo mi = type.GetMethod((string)array[i, 1]);
					if(mi != null)
					{
						ParameterInfo[] parameter = mi.GetParameters();
						innerTable.Add(array[i, 0], new object[] { parameter[0].ParameterType, mi });
					}
				}
			}

			/// <summary>
			/// Returns false without reading anything unless the reader stands on an element whose
			/// name is in the table.
			/// </summary>
			internal bool Analyze(SafeXmlTextReader reader, object target){
				if(reader.NodeType == XmlNodeType.Element && innerTable.Contains(reader.Name))
				{
					Type paraType = (Type)((object[])innerTable[reader.Name])[0];
					MethodInfo mi = (MethodInfo)((object[])innerTable[reader.Name])[1];

					string str = ProjectReader.InternalReadElementString(reader);
					object obj = null;
					// With no converter for the parameter type, obj stays null and the setter
					// receives null; for an int setter, text "12" goes through ToInt32 and the
					// setter receives 12.
					if(ConversionTable.Contains(paraType))
					{
						MethodInfo cvm = (MethodInfo)ConversionTable[paraType];
						obj = cvm.Invoke(null, new object[] { (object)str });
					}
					mi.Invoke(target, new object[] { (object)obj });
					return true;
				}
				return false;
			}
			#endregion
		}

		public delegate bool ProcessingHandler(int percentage);
	}

	public class SafeXmlTextReader : XmlTextReader
	{
		private object m_lockObject;
		public SafeXmlTextReader(string path, object lockObject) : base(path){
			m_lockObject = lockObject;
			// A null resolver keeps the reader from fetching external DTDs or entities.
			XmlResolver = null;
		}

		/// <summary>
		/// Here the stream itself serves as the lock object.
		/// </summary>
		public SafeXmlTextReader(System.IO.Stream lockObject) : base(lockObject){
			m_lockObject = lockObject;
			XmlResolver = null;
		}

		public override XmlNodeType MoveToContent() {
			XmlNodeType retVal;
			lock(m_lockObject)
			{
				retVal = base.MoveToContent ();
			}
			
			return retVal;
		}

		public override bool MoveToElement() {
			bool retVal = false;
			lock(m_lockObject)
			{
				retVal = base.MoveToElement ();
			}
			
			return retVal;
		}

		public override void Skip() {
			lock(m_lockObject)
			{
				base.Skip ();
			}
		}

		public override bool Read() {
			bool retVal = false;
			lock(m_lockObject)
			{
				retVal = base.Read ();
			}
			
			return retVal;
		}

		public override bool MoveToAttribute(string name) {
			bool retVal = false;
			lock(m_lockObject)
			{
				retVal = base.MoveToAttribute(name);
			}
			
			return retVal;
		}		

	}
}
