///////////////////////////////////////////////////////////////////////////
// !!CAUTION!!
// Don't manually edit this file.
// Changes made to this file may have no effect or cause errors.
///////////////////////////////////////////////////////////////////////////
using System;
using System.Xml;
using System.Collections;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Reflection;

//インスタンスクラスを記述
namespace QuareTor.Xml.MetadataMaker {
    /// <summary>
    /// Reads an XML file whose root element is "search" into the Search held in m_search.
    /// ReadDocument walks the root's children, and ReadSceneInfoBlock turns each "scene" into a
    /// SceneType and hands it to m_search. ReadSceneTypeInfoBlock fills the nested blocks, using
    /// the static SceneTypeInfoAnalyzeTable for their "description" and "name" children.
    /// </summary>
    public class SceneSearchReader {
        /// <summary>
        /// Every SetScene call in ReadSceneInfoBlock goes to this object; the constructor creates
        /// it, and the Search property lets a caller read it or replace it before or after Read.
        /// </summary>
        private Search m_search;

        public SceneSearchReader() {
            m_search = new Search();
        }

        public Search Search {
            get {
                return m_search;
            }

            set {
                m_search = (Search)value;
            }
        }

        /// <summary>
        /// Opens the file at path and parses it, closing the reader in the finally block even when
        /// parsing throws.
        /// </summary>
        public void Read(string path) {
            XmlTextReader xmlTextReader = null;
            try {
                xmlTextReader = new XmlTextReader(path);
                // With no resolver the reader does not fetch external resources, such as an
                // external DTD or entities named in the file.
                xmlTextReader.XmlResolver = null;
                ReadDocument(xmlTextReader);
            } finally {
                if (xmlTextReader != null) {
                    xmlTextReader.Close();
                }
            }
        }

        protected void ReadDocument(XmlReader reader) {
            // MoveToContent skips the XML declaration, comments and whitespace, so the check lands
            // on the root element. A root other than "search", or no element at all, ends in the
            // exception below, while an empty <search/> is accepted and adds nothing.
            if (reader.MoveToContent() == XmlNodeType.Element) {
                if (reader.Name.Equals("search")) {
                    if (!reader.IsEmptyElement) {
                        reader.ReadStartElement("search");

                        // Each pass moves the reader forward: "scene" elements are consumed by
                        // ReadSceneInfoBlock and every other node by Skip. The loop stops at
                        // </search>, which ReadEndElement then consumes.
                        while (reader.MoveToContent() != XmlNodeType.EndElement) {
                            if (reader.NodeType == XmlNodeType.Element && reader.Name.Equals("scene")) {
                                ReadSceneInfoBlock(reader);
                            } else {
                                reader.Skip();
                            }
                        }

                        reader.ReadEndElement();
                    } else {
                        reader.Skip();
                    }

                    return;
                }
            }
            
            // Reached when the first content node is not an element named "search".
            throw new Exception("not a metadata file.");
        }

        /// <summary>
        /// Reads one "scene" child of the root. The caller passes only "scene" elements and
        /// skips the others itself.
        /// </summary>
        protected void ReadSceneInfoBlock(XmlReader reader) {
            // All the block branches below share this variable, but each non-empty block gets a
            // new instance, so objects already handed to search are not reused.
            SceneSearchCommonType sceneType = null;
            if (reader.MoveToContent() == XmlNodeType.Element) {
                if (reader.Name.Equals("scene")) {
                    // An empty <scene/> is skipped whole, so its attributes are not read and no
                    // SceneType reaches m_search.
                    if (!reader.IsEmptyElement) {
                        SceneType search = new SceneType();

                        // Attributes are read while the reader is still on the start tag.
                        // ReadStartElement below moves from the attribute back to the element and
                        // then past it, after which the attributes can no longer be reached.
                        if (reader.MoveToAttribute("entry_point")) {
                            search.SetEntryPoint(reader.Value);
                        }
                        if (reader.MoveToAttribute("duration")) {
                            search.SetDuration(reader.Value);
                        }
                        if (reader.MoveToAttribute("angle_num")) {
                            search.SetAngleNum(reader.Value);
                        }
                        if (reader.MoveToAttribute("thumbnail")) {
                            search.SetThumbnail(reader.Value);
                        }

                        reader.ReadStartElement("scene");

                        while (reader.MoveToContent() != XmlNodeType.EndElement) {
                            if (reader.NodeType == XmlNodeType.Element) {
                                if (reader.Name.Equals("scenetype")) {
                                    // Empty <scenetype/>, <character/>, <actor/> and <authordef/>
                                    // elements are skipped without creating an object. The ref
                                    // elements are read even when empty, since their only data is
                                    // the idref attribute.
                                    if (!reader.IsEmptyElement) {
                                        sceneType = new SceneSearchCommonType();

                                        ReadSceneTypeInfoBlock(reader, ref sceneType, "scenetype");
                                        search.SetSceneType(sceneType);
                                    } else {
                                        reader.Skip();
                                    }
                                } else if (reader.Name.Equals("scenetyperef")) {
                                    if (reader.MoveToAttribute("idref")) {
                                        search.SetSceneTypeRef(reader.Value);
                                    }
                                    // MoveToAttribute leaves the reader on the attribute node, so
                                    // this returns to the element before Skip passes over the
                                    // element and any content it has.
                                    reader.MoveToElement();
                                    reader.Skip();
                                } else if (reader.Name.Equals("character")) {
                                    if (!reader.IsEmptyElement) {
                                        sceneType = new SceneSearchCommonType();
                                        
                                        ReadSceneTypeInfoBlock(reader, ref sceneType, "character");
                                        search.SetCharacter(sceneType);
                                    } else {
                                        reader.Skip();
                                    }
                                } else if (reader.Name.Equals("characterref")) {
                                    if (reader.MoveToAttribute("idref")) {
                                        search.SetCharacterRef(reader.Value);
                                    }
                                    reader.MoveToElement();
                                    reader.Skip();
                                } else if (reader.Name.Equals("actor")) {
                                    if (!reader.IsEmptyElement) {
                                        sceneType = new SceneSearchCommonType();
                                        
                                        ReadSceneTypeInfoBlock(reader, ref sceneType, "actor");
                                        search.SetActor(sceneType);
                                    } else {
                                        reader.Skip();
                                    }
                                } else if (reader.Name.Equals("actorref")) {
                                    if (reader.MoveToAttribute("idref")) {
                                        search.SetActorRef(reader.Value);
                                    }
                                    reader.MoveToElement();
                                    reader.Skip();
                                } else if (reader.Name.Equals("authordef")) {
                                    if (!reader.IsEmptyElement) {
                                        // The AuthorDefType_Search is held in a
                                        // SceneSearchCommonType variable because a ref argument
                                        // must match the parameter type exactly; it is cast back
                                        // for SetAuthorDef.
                                        sceneType = new AuthorDefType_Search();

                                        ReadSceneTypeInfoBlock(reader, ref sceneType, "authordef");
                                        search.SetAuthorDef((AuthorDefType_Search)sceneType);
                                    } else {
                                        reader.Skip();
                                    }
                                } else if (reader.Name.Equals("authordefref")) {
                                    if (reader.MoveToAttribute("idref")) {
                                        search.SetAuthorDefRef(reader.Value);
                                    }
                                    reader.MoveToElement();
                                    reader.Skip();
                                } else {
                                    reader.Skip();
                                }
                            } else {
                                reader.Skip();
                            }
                        }

                        reader.ReadEndElement();

                        // Called only after the scene's end tag is consumed, so m_search receives
                        // the SceneType with all its children already set.
                        m_search.SetScene(search);
                    } else {
                        reader.Skip();
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Fills the object passed in sceneType from the element named elementName: its id,
        /// relation and thumbnail attributes, its "description" and "name" children through
        /// SceneTypeInfoAnalyzeTable, and, for AuthorDefType_Search targets, nested "authordef"
        /// blocks by recursion. The shown body fills that object and does not replace it.
        /// </summary>
        protected void ReadSceneTypeInfoBlock(XmlReader reader, ref SceneSearchCommonType sceneType, string elementName) {
            if (reader.MoveToContent() == XmlNodeType.Element) {
                if (reader.Name.Equals(elementName)) {
                    if (!reader.IsEmptyElement) {
                        if (reader.MoveToAttribute("id")) {
                            sceneType.SetId(reader.Value);
                        }
                        if (reader.MoveToAttribute("relation")) {
                            sceneType.SetRelation(reader.Value);
                        }
                        if (reader.MoveToAttribute("thumbnail")) {
                            sceneType.SetThumbnail(reader.Value);
                        }

                        reader.ReadStartElement(elementName);

                        while (reader.MoveToContent() != XmlNodeType.EndElement) {
                            if (reader.NodeType == XmlNodeType.Element) {
                                // When the element's name is in the table, Analyze consumes the
                                // element and returns true. On false the reader is still on the
                                // element's start tag for the checks below.
                                if (!SceneTypeInfoAnalyzeTable.Analyze(reader, sceneType)) {
                                    // Any other child element is skipped.
                                    if (reader.Name.Equals("authordef")) {
                                        if (!reader.IsEmptyElement) {
                                            // Nesting is followed only under an authordef; an
                                            // authordef inside character, actor or scenetype is
                                            // skipped. For <authordef id="x"><authordef
                                            // id="y"><name>n</name></authordef></authordef>, the
                                            // inner block becomes a new object with id "y" and
                                            // name "n", which is passed to SetAuthorDefType of the
                                            // "x" object.
                                            if (sceneType is AuthorDefType_Search) {
                                                SceneSearchCommonType searchType = new AuthorDefType_Search();

                                                ReadSceneTypeInfoBlock(reader, ref searchType, "authordef");
                                                ((AuthorDefType_Search)sceneType).SetAuthorDefType((AuthorDefType_Search)searchType);
                                            } else {
                                                reader.Skip();
                                            }
                                        } else {
                                            reader.Skip();
                                        }
                                    } else {
                                        reader.Skip();
                                    }
                                }
                            } else {
                                reader.Skip();
                            }
                        }

                        reader.ReadEndElement();
                    } else {
                        reader.Skip();
                    }
                }
            }
        }

        internal delegate void SetMethodDelegate(object value);

        /// <summary>
        /// Maps element names to setter methods on one type. Analyze uses it to read an element's
        /// text, convert it to the setter's parameter type and call the setter on a target object.
        /// </summary>
        internal class AnalyzeTable {
            private Hashtable innerTable;
            /// <summary>
            /// Static, so one conversion map is built on first use and shared by every
            /// AnalyzeTable.
            /// </summary>
            private static Hashtable _conversionTable = null;

            /// <summary>
            /// Each key is a setter's parameter type and each value a static method taking one
            /// string. If a parameter type is not listed here, Analyze's result stays null and the
            /// setter is called with null.
            /// </summary>
            internal Hashtable ConversionTable {
                get {
                    if (_conversionTable == null) {
                        _conversionTable = new Hashtable();

                        _conversionTable.Add(typeof(bool), typeof(XmlConvert).GetMethod("ToBoolean"));
                        _conversionTable.Add(typeof(byte), typeof(XmlConvert).GetMethod("ToByte"));
                        _conversionTable.Add(typeof(char), typeof(XmlConvert).GetMethod("ToChar"));
                        // XmlConvert.ToDateTime has several overloads, so the string-only
                        // signature is named; looking it up by name alone would throw
                        // AmbiguousMatchException.
                        _conversionTable.Add(typeof(DateTime), typeof(XmlConvert).GetMethod("ToDateTime", new Type[] { typeof(string) }));
                        _conversionTable.Add(typeof(decimal), typeof(XmlConvert).GetMethod("ToDecimal"));
                        _conversionTable.Add(typeof(double), typeof(XmlConvert).GetMethod("ToDouble"));
                        _conversionTable.Add(typeof(Guid), typeof(XmlConvert).GetMethod("ToGuid"));
                        _conversionTable.Add(typeof(Int16), typeof(XmlConvert).GetMethod("ToInt16"));
                        _conversionTable.Add(typeof(Int32), typeof(XmlConvert).GetMethod("ToInt32"));
                        _conversionTable.Add(typeof(Int64), typeof(XmlConvert).GetMethod("ToInt64"));
                        _conversionTable.Add(typeof(SByte), typeof(XmlConvert).GetMethod("ToSByte"));
                        _conversionTable.Add(typeof(float), typeof(XmlConvert).GetMethod("ToSingle"));
                        _conversionTable.Add(typeof(TimeSpan), typeof(XmlConvert).GetMethod("ToTimeSpan"));
                        _conversionTable.Add(typeof(UInt16), typeof(XmlConvert).GetMethod("ToUInt16"));
                        _conversionTable.Add(typeof(UInt32), typeof(XmlConvert).GetMethod("ToUInt32"));
                        _conversionTable.Add(typeof(UInt64), typeof(XmlConvert).GetMethod("ToUInt64"));
                        // These two helpers are internal static, which reflection counts as
                        // NonPublic, hence the binding flags.
                        _conversionTable.Add(typeof(byte[]), typeof(SceneSearchReader).GetMethod("InternalConvertToByteArray", BindingFlags.Static | BindingFlags.NonPublic));
                        _conversionTable.Add(typeof(string), typeof(SceneSearchReader).GetMethod("NoConvertMethod", BindingFlags.Static | BindingFlags.NonPublic));
                    }
                    return _conversionTable;
                }
            }

            /// <summary>
            /// Each row of array is {element name, setter method name}. A row whose setter is not
            /// found on type is dropped, and the setter's first parameter type is stored beside its
            /// MethodInfo. An overloaded setter name makes GetMethod throw, and a duplicate element
            /// name makes Hashtable.Add throw.
            /// </summary>
            internal AnalyzeTable(Type type, object[,] array) {
                this.innerTable = new Hashtable();

                for (int i = 0; i < array.GetLength(0); i++) {
                    MethodInfo setMethodInfo = type.GetMethod((string)array[i, 1]);
                    if (setMethodInfo != null) {
                        ParameterInfo[] paramInfArray = setMethodInfo.GetParameters();
                        this.innerTable.Add(array[i, 0], new object[] { paramInfArray[0].ParameterType, setMethodInfo });
                    }
                }
            }

            /// <summary>
            /// Worked case with the table from the static constructor: &lt;name&gt;abc&lt;/name&gt;
            /// finds SetName. If its parameter is a string, NoConvertMethod returns "abc" and
            /// SetName("abc") is invoked on target. Exceptions from a conversion or a setter come
            /// out of Invoke wrapped in TargetInvocationException.
            /// </summary>
            internal bool Analyze(XmlReader reader, object target) {
                if (reader.NodeType == XmlNodeType.Element) {
                    if (this.innerTable.Contains(reader.Name)) {
                        Type parameterType = (Type)((object[])this.innerTable[reader.Name])[0];
                        MethodInfo setMethodInfo = (MethodInfo)((object[])this.innerTable[reader.Name])[1];
                        // Consumes the whole element, so after a true return the caller's loop is
                        // already on the next node.
                        string val = SceneSearchReader.InternalReadElementString(reader);
                        object result = null;
                        if (this.ConversionTable.Contains(parameterType)) {
                            MethodInfo converMethodInfo = (MethodInfo)this.ConversionTable[parameterType];
                            result = converMethodInfo.Invoke(null, new object[] { val });
                        }
                        setMethodInfo.Invoke(target, new object[] { result });

                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Built once, in the static constructor, before the class is first used.
        /// </summary>
        private static SceneSearchReader.AnalyzeTable SceneTypeInfoAnalyzeTable;

        static SceneSearchReader() {
            // Maps "description" and "name" to setters of SceneSearchCommonType.
            // AuthorDefType_Search objects are passed where that type is expected, so the same
            // MethodInfo is invoked on them too.
            SceneTypeInfoAnalyzeTable = new SceneSearchReader.AnalyzeTable(typeof(SceneSearchCommonType), new object[,] {
                {"description", "SetDescription"},
                {"name", "SetName"},
            });
        }

        /// <summary>
        /// Returns the value of the first node inside the element, or "" when the element is empty
        /// or that node is whitespace or has no value. For &lt;name&gt;abc&lt;/name&gt; it reads
        /// the text "abc", skips it, lands on &lt;/name&gt; and skips that too, leaving the reader
        /// on the next node.
        /// </summary>
        internal static string InternalReadElementString(XmlReader reader) {
            string val = String.Empty;

            if (reader.NodeType == XmlNodeType.Element) {
                if (!reader.IsEmptyElement) {
                    if (reader.Read()) {
                        if (reader.HasValue && reader.NodeType != XmlNodeType.Whitespace) {
                            val = reader.Value;
                        }
                        reader.Skip();
                    }

                    // The end tag is skipped only when it directly follows that first node; if
                    // more content follows, the reader stays inside the element.
                    if (reader.NodeType == XmlNodeType.EndElement) {
                        reader.Skip();
                    }
                } else {
                    reader.Skip();
                }
            }

            return val;
        }

        /// <summary>
        /// Reads a list element named listName whose elementName children each hold one integer,
        /// adding each to idList as a boxed long. Other children are skipped. A value
        /// XmlConvert.ToInt64 cannot parse, including the "" from an empty child, throws
        /// FormatException.
        /// </summary>
        internal void InternalReadIDList(XmlReader reader, string listName, string elementName, ArrayList idList) {
            if (!reader.IsEmptyElement) {
                reader.ReadStartElement(listName);

                while (reader.MoveToContent() != XmlNodeType.EndElement) {
                    if (reader.NodeType == XmlNodeType.Element) {
                        if (reader.Name.Equals(elementName)) {
                            long id = System.Xml.XmlConvert.ToInt64(InternalReadElementString(reader));
                            idList.Add(id);
                        } else {
                            reader.Skip();
                        }
                    } else {
                        reader.Skip();
                    }
                }

                reader.ReadEndElement();
            } else {
                reader.Skip();
            }
        }

        /// <summary>
        /// Same walk as InternalReadIDList, but keeps the text as strings, so an empty child adds
        /// "".
        /// </summary>
        internal void InternalReadStringList(XmlReader reader, string listName, string elementName, ArrayList stringList) {
            if (!reader.IsEmptyElement) {
                reader.ReadStartElement(listName);
                
                while (reader.MoveToContent() != XmlNodeType.EndElement) {
                    if (reader.NodeType == XmlNodeType.Element) {
                        if (reader.Name.Equals(elementName)) {
                            stringList.Add(InternalReadElementString(reader));
                        } else {
                            reader.Skip();
                        }
                    } else {
                        reader.Skip();
                    }
                }

                reader.ReadEndElement();
            } else {
                reader.Skip();
            }
        }

        /// <summary>
        /// Loops over the current element's children only. The caller must already have consumed
        /// the start tag and must consume the end tag after this returns; children the table does
        /// not know are skipped.
        /// </summary>
        internal void InternalReadContent(XmlReader reader, string blockName, AnalyzeTable analyzeTable, object target) {
            while (reader.MoveToContent() != XmlNodeType.EndElement) {
                if (reader.NodeType == XmlNodeType.Element) {
                    if (!analyzeTable.Analyze(reader, target)) {
                        reader.Skip();
                    }
                } else {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// Conversion for string parameters, passing the element text through unchanged.
        /// </summary>
        internal static string NoConvertMethod(string value) {
            return value;
        }

        /// <summary>
        /// Parses text as hex, two characters per byte: "0aFF" gives {0x0A, 0xFF}. Parsing stops at
        /// the first pair that fails and keeps the bytes before it, so "0az1" gives {0x0A}. The
        /// odd-length "abc" gives {0xAB}, because ToString(0, 2) throws on the last lone character;
        /// "" gives an empty array.
        /// </summary>
        internal static byte[] InternalConvertToByteArray(string value) {
            ArrayList byteArray = new ArrayList();

            StringBuilder strHex = new StringBuilder(value);
            while (strHex.Length > 0) {
                try {
                    byteArray.Add(Convert.ToByte(strHex.ToString(0, 2), 16));
                    strHex.Remove(0, 2);
                } catch (Exception) {
                    break;
                }
            }

            byte[] byteHex = new byte[byteArray.Count];
            byteArray.CopyTo(byteHex);

            return byteHex;
        }
    }
}
