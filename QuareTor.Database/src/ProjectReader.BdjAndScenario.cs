/*
 * Reads the BDJava part and the scenario-info items of a project XML stream into database objects,
 * and hands each finished object to m_dataSetAccessor, the one piece of state these methods share.
 * ReadBDJavaBlock walks down through block readers to per-item readers. Each item reader fills one
 * new Db object: it offers child elements first to an analyze table, reads the ones the table
 * declines by name, and then stores the object. ReadScenarioInfoItem is a separate entry point
 * that turns one item element, with its LOCATION, EXTEND and ID-list children, into a
 * DbScenarioObjectInfo. Each reader returns without moving when it is not on its own element, and
 * otherwise leaves the reader past its end tag, so calls can be chained.
 */
using System;
using System.Collections;
using System.Xml;

namespace QuareTor.Database
{
    public partial class ProjectReader
    {
        #region データベースに記録するクラスの情報収集メソッド

        #region BDJavaブロック情報読み込みメソッド

        /// <summary>
        /// BDJava_Block情報を読み込む
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadBDJavaBlock(SafeXmlTextReader reader)
        {
            // MoveToContent skips whitespace, comments and processing instructions, so the name
            // test sees the next real node. On a mismatch nothing is consumed, and the same node
            // is still current for whatever the caller reads next.
            if ((reader.MoveToContent() != XmlNodeType.Element)
                || !String.Equals(reader.Name, "BDJava_Block"))
            {
                return;	// <BDJava_Block> Element ではない
            }

            // An empty element has no end tag, so ReadStartElement followed by ReadEndElement
            // cannot be used on it. Returning here also means nothing inside is read.
            if (reader.IsEmptyElement)
            {
                reader.Skip();						//＜BDJava_Block＞空要素  
                return;
            }
            reader.ReadStartElement("BDJava_Block");

            // The five sub-readers run in this fixed order, and each one reads only when its own
            // block is the current element. A missing block is passed over, but the children must
            // appear in this order for all of them to be read.
            ReadBDObject_Block(reader);
            ReadBDJApplication_Block(reader);
            ReadBDJProfile_Block(reader);
            ReadBDJApplicationName_Block(reader);
            ReadJar_Block(reader);

            // This consumes </BDJava_Block>, so after the five calls the reader must stand on that
            // end tag.
            reader.ReadEndElement();
            return;
        }

        /// <summary>
        /// BDJObject_Block情報を読み込む
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadBDObject_Block(SafeXmlTextReader reader)
        {
            if ((reader.MoveToContent() != XmlNodeType.Element)
                || !String.Equals(reader.Name, "BDJObject_Block"))
            {
                return;	// <BDJObject_Block> Element ではない
            }

            if (reader.IsEmptyElement)
            {
                reader.Skip();						//＜BDJObject_Block＞空要素  
                return;
            }
            reader.ReadStartElement("BDJObject_Block");

            // Reads children until the closing tag. Only BDJO elements are parsed; every other
            // element, and any non-element content such as text, is skipped whole, so unknown
            // markup does not stop the loop.
            while (reader.MoveToContent() != XmlNodeType.EndElement)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (String.Equals(reader.Name, "BDJO"))
                        {
                            // ReadBDJO leaves the reader past </BDJO>, or past <BDJO/> when it is
                            // empty, so the loop resumes on the next sibling.
                            ReadBDJO(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }

                        break;

                    default:
                        reader.Skip();
                        break;
                }
            }

            reader.ReadEndElement();
            return;
        }

        /// <summary>
        /// BDJO情報を読み込む
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadBDJO(SafeXmlTextReader reader)
        {
            if ((reader.MoveToContent() != XmlNodeType.Element)
                || !String.Equals(reader.Name, "BDJO"))
            {
                return;	// <BDJO> Element ではない
            }

            // BDJOの情報
            long id = -1;
            // These are the values kept when an attribute is absent: ID -1, BDID 0, UpdateFlag
            // false.
            long bdid = 0;
            bool updateFlg = false;
            
            // XmlConvert.ToInt64 throws FormatException for non-numeric text and OverflowException
            // outside the long range, so a malformed ID aborts the read. For example, ID="12"
            // gives 12.
            if (reader.MoveToAttribute("ID"))
            {
                id = XmlConvert.ToInt64(reader.Value);
            }
            if (reader.MoveToAttribute("BDID"))
            {
                bdid = XmlConvert.ToInt64(reader.Value);
            }
            // XmlConvert.ToBoolean accepts only "true", "1", "false" and "0", with surrounding
            // whitespace ignored. It is case-sensitive, so "True" throws FormatException.
            if (reader.MoveToAttribute("UpdateFlag"))
            {
                updateFlg = XmlConvert.ToBoolean(reader.Value);
            }

            // The object is built before the children are read so that the analyze table and the
            // named branches below can fill it in place.
            DbBDJObject dbBDJObject = new DbBDJObject();
			dbBDJObject.
SetId(id);
			dbBDJObject.
SetBDID(bdid);
			dbBDJObject.
SetIsUpdate(updateFlg);

            // After MoveToAttribute the reader sits on an attribute, where IsEmptyElement is
            // false. Returning to the element makes the empty test and the name check in
            // ReadStartElement see <BDJO>.
            reader.MoveToElement();
            // The flag must be taken before ReadStartElement, which moves past the tag. For <BDJO
            // .../>, ReadStartElement consumes the whole element, the loop does not run, and
            // ReadEndElement is not called because there is no end tag.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement("BDJO");

            while (!isEmpty && reader.MoveToContent() != XmlNodeType.EndElement)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // The table gets the first look at each child. Only when it returns false
                        // is the element matched by name below, so a name the table accepts never
                        // reaches these branches.
                        if (!BDJOAnalyzeTable.Analyze(reader, dbBDJObject))
                        {
                           // These three ID lists are passed over whole, and nothing from them is
                           // kept on the object.
                           if (String.Equals(reader.Name, "RefAssetIDList"))
                            {
                                reader.Skip();
                            }
                            else if (String.Equals(reader.Name, "TargetTitleBDIDList"))
                            {
                                reader.Skip();
                            }
                            else if (String.Equals(reader.Name, "JarIDList"))
                            {
                                reader.Skip();
                            }
                            else if (String.Equals(reader.Name, "TerminalInfo"))
                            {
                                // A new DbTerminalInfo is made for each TerminalInfo element and
                                // attached after reading. An empty <TerminalInfo/> is still
                                // attached, with nothing read into it.
                                DbTerminalInfo dbTerminalInfo = new DbTerminalInfo();
                                ReadTerminalInfo(reader, dbTerminalInfo);
                                dbBDJObject.
SetTerminalInfo(dbTerminalInfo);
                            }
                            else if (String.Equals(reader.Name, "EntryList"))
                            {
                                // ReadEntryList adds each entry straight to this object, so
                                // nothing is attached afterwards here.
                                ReadEntryList(reader, dbBDJObject);
                            }
                            else if (String.Equals(reader.Name, "TableOfAccessiblePlayLists"))
                            {
                                DbTableOfAccessiblePlayLists dbTableOfAccessiblePlayLists = new DbTableOfAccessiblePlayLists();
                                ReadTableOfAccessiblePlayLists(reader, dbTableOfAccessiblePlayLists);
                                dbBDJObject.
SetTableOfAccessiblePlayLists(dbTableOfAccessiblePlayLists);
                            }
                            else if (String.Equals(reader.Name, "ApplicationIDList"))
                            {
                                // InternalReadIDList collects the ApplicationID values into the
                                // untyped list.
                                ArrayList list = new ArrayList();
                                InternalReadIDList(
                                    reader, "ApplicationIDList", "ApplicationID", list);

                                // The foreach unboxes each element as long and adds it to the
                                // object in document order.
                                foreach (long applicationId in list)
                                {
                                    dbBDJObject.AddApplicationIdList(applicationId);
                                }
                            }
                            else
                            {
                                reader.Skip();
                            }
                        }

                        break;

                    default:
                        reader.Skip();
                        break;
                }
            }

            // Only objects whose IsParentObjectIdFlg is true are stored. Any other BDJO is still
            // read completely, so the stream stays in step, and is then dropped.
            if (dbBDJObject.IsParentObjectIdFlg())
            {
                // ConvertPath is applied only to a non-null path. ConvertDateTime then runs on the
                // object before SetDbBDJObject receives it.
                if (dbBDJObject.GetFilePath() != null)
                {
                    dbBDJObject.SetFilePath(
                        ConvertPath(dbBDJObject.GetFilePath()));
                }
                ConvertDateTime(dbBDJObject);
                m_dataSetAccessor.SetDbBDJObject(dbBDJObject);
            }

            // For a non-empty element the reader now stands on </BDJO>. The empty form already had
            // its single tag consumed by ReadStartElement.
            if (!isEmpty)
            {
                reader.ReadEndElement();
            }

            return;
        }

        /// <summary>
        /// TerminalInfo情報を読み込む
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadTerminalInfo(SafeXmlTextReader reader, DbTerminalInfo terminalInfo)
        {
            // Same entry contract as the other readers: if TerminalInfo is not the current
            // element, the caller's terminalInfo is left as it was and the reader does not move.
            if ((reader.MoveToContent() != XmlNodeType.Element)
                || !String.Equals(reader.Name, "TerminalInfo"))
            {
                return;	// <TerminalInfo> Element ではない
            }

            if (reader.IsEmptyElement)
            {
                reader.Skip();						//＜TerminalInfo＞空要素  
                return;
            }
            reader.ReadStartElement("TerminalInfo");

            while (reader.MoveToContent() != XmlNodeType.EndElement)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // The table writes straight into the caller's terminalInfo. Children it
                        // does not take are skipped whole, so they leave no trace.
                        if (!TerminalInfoAnalyzeTable.Analyze(reader, terminalInfo))
                        {
                            reader.Skip();
                        }

                        break;

                    default:
                        reader.Skip();
                        break;
                }
            }

            reader.ReadEndElement();
            return;
        }

        /// <summary>
        /// EntryList情報を読み込む
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadEntryList(SafeXmlTextReader reader, DbBDJObject bdjo)
        {
            // Mismatch or empty element leaves bdjo without new entries.
            if ((reader.MoveToContent() != XmlNodeType.Element)
                || !String.Equals(reader.Name, "EntryList"))
            {
                return;	// <EntryList> Element ではない
            }

            if (reader.IsEmptyElement)
            {
                reader.Skip();						//＜EntryList＞空要素  
                return;
            }
            reader.ReadStartElement("EntryList");

            while (reader.MoveToContent() != XmlNodeType.EndElement)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Every Entry element yields one DbEntry, added to the BDJO in document
                        // order. This includes an empty <Entry/>: ReadEntry skips it, and the
                        // entry is added with nothing read into it.
                        if (String.Equals(reader.Name, "Entry"))
                        {
                            DbEntry entry = new DbEntry();
                            ReadEntry(reader, entry);
                            bdjo.AddEntryList(entry);
                        }
                        else
                        {
                            reader.Skip();
                        }

                        break;

                    default:
                        reader.Skip();
                        break;
                }
            }

            reader.ReadEndElement();
            return;
        }

        /// <summary>
        /// Entry情報を読み込む
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadEntry(SafeXmlTextReader reader, DbEntry entry)
        {
            // As in the block readers, an empty element is consumed with Skip.
            if ((reader.MoveToContent() != XmlNodeType.Element)
                || !String.Equals(reader.Name, "Entry"))
            {
                return;	// <Entry> Element ではない
            }

            if (reader.IsEmptyElement)
            {
                reader.Skip();						//＜Entry＞空要素  
                return;
            }
            reader.ReadStartElement("Entry");

            while (reader.MoveToContent() != XmlNodeType.EndElement)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Only EntryAnalyzeTable reads Entry children. A child the table does not
                        // accept is skipped and leaves no trace on the entry.
                        if(!EntryAnalyzeTable.Analyze(reader, entry))
                        {
                            reader.Skip();
                        }

                        break;

                    default:
                        reader.Skip();
                        break;
                }
            }

            // This consumes </Entry> so that ReadEntryList resumes on the next sibling.
            reader.ReadEndElement();
            return;
        }

        /// <summary>
        /// TableOfAccessiblePlayLists情報を読み込む
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadTableOfAccessiblePlayLists(SafeXmlTextReader reader, DbTableOfAccessiblePlayLists accPlayLists)
        {
            if ((reader.MoveToContent() != XmlNodeType.Element)
                || !String.Equals(reader.Name, "TableOfAccessiblePlayLists"))
            {
                return;	// <TableOfAccessiblePlayLists> Element ではない
            }

            if (reader.IsEmptyElement)
            {
                reader.Skip();						//＜TableOfAccessiblePlayLists＞空要素  
                return;
            }
            reader.ReadStartElement("TableOfAccessiblePlayLists");

            while (reader.MoveToContent() != XmlNodeType.EndElement)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // The table is tried first. AccessiblePlayList is read by name only when
                        // the table declines it.
                        if (!TableOfAccessiblePlayListsTable.Analyze(reader, accPlayLists))
                        {
                            if (String.Equals(reader.Name, "AccessiblePlayList"))
                            {
                                // Each AccessiblePlayList appends to the same accPlayLists. For
                                // example, two AccessiblePlayList elements with two file names
                                // each yield four strings in one collection, in document order.
                                ReadAccessiblePlayList(reader, accPlayLists);
                            }
                            else
                            {
                                reader.Skip();
                            }
                        }

                        break;

                    default:
                        reader.Skip();
                        break;
                }
            }

            reader.ReadEndElement();
            return;
        }

        /// <summary>
        /// AccessiblePlayList情報を読み込む
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadAccessiblePlayList(SafeXmlTextReader reader, DbTableOfAccessiblePlayLists accPlayLists)
        {
            if ((reader.MoveToContent() != XmlNodeType.Element)
                || !String.Equals(reader.Name, "AccessiblePlayList"))
            {
                return;	// <AccessiblePlayList> Element ではない
            }

            if (reader.IsEmptyElement)
            {
                reader.Skip();						//＜AccessiblePlayList＞空要素  
                return;
            }
            reader.ReadStartElement("AccessiblePlayList");

            while (reader.MoveToContent() != XmlNodeType.EndElement)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Only PlayListFileName children count. The text of each one is appended
                        // as it is read; other children are skipped.
                        if (String.Equals(reader.Name, "PlayListFileName"))
                        {
                            accPlayLists.AddAccessiblePlayListsStr(InternalReadElementString(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }

                        break;

                    default:
                        reader.Skip();
                        break;
                }
            }

            reader.ReadEndElement();
            return;
        }

        #region BDJApplication情報読み込みメソッド

        /// <summary>
        /// BDJApplication_Block情報を読み込む
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadBDJApplication_Block(SafeXmlTextReader reader)
        {
            if ((reader.MoveToContent() != XmlNodeType.Element)
                || !String.Equals(reader.Name, "BDJApplication_Block"))
            {
                return;	// <BDJApplication_Block> Element ではない
            }

            if (reader.IsEmptyElement)
            {
                reader.Skip();						//＜BDJApplication_Block＞空要素  
                return;
            }
            reader.ReadStartElement("BDJApplication_Block");

            while (reader.MoveToContent() != XmlNodeType.EndElement)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Each Application element is read into its own DbBDJApplication, which
                        // ReadBDJApplication stores itself.
                        if (String.Equals(reader.Name, "Application"))
                        {
                            ReadBDJApplication(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }

                        break;

                    default:
                        reader.Skip();
                        break;
                }
            }

            reader.ReadEndElement();
            return;
        }

        /// <summary>
        /// BDJApplication情報を読み込む
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadBDJApplication(SafeXmlTextReader reader)
        {
            if ((reader.MoveToContent() != XmlNodeType.Element)
                || !String.Equals(reader.Name, "Application"))
            {
                return;	// <BDJApplication> Element ではない
            }

            // Unlike BDJO, an empty <Application/> is skipped before any object is created, so
            // nothing is stored for it.
            if (reader.IsEmptyElement)
            {
                reader.Skip();						//＜BDJApplication＞空要素  
                return;
            }

            DbBDJApplication dbBDJApplication = new DbBDJApplication();

            // Only the ID attribute is read. Without it, the id stays at whatever a new
            // DbBDJApplication holds.
            if (reader.MoveToAttribute("ID"))
            {
                dbBDJApplication.
SetId(XmlConvert.ToInt64(reader.Value));
            }
            
            // The reader is still on the ID attribute here. ReadStartElement first calls
            // MoveToContent, which returns from an attribute to its element, so the name check
            // still sees Application.
            reader.ReadStartElement("Application");

            while (reader.MoveToContent() != XmlNodeType.EndElement)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (!ApplicationAnalyzeTable.Analyze(reader, dbBDJApplication))
                        {
                            if (String.Equals(reader.Name, "ApplicationIdentifier"))
                            {
                                ReadApplicationIdentifier(reader, dbBDJApplication);
                            }
                            else if (String.Equals(reader.Name, "ApplicationDescriptor"))
                            {
                                // A new descriptor is made for each ApplicationDescriptor and
                                // attached once it has been read.
                                DbApplicationDescriptor dbApplicationDescriptor = new DbApplicationDescriptor();
                                ReadApplicationDescriptor(reader, dbApplicationDescriptor);
                                dbBDJApplication.
SetApplicationDescriptor(dbApplicationDescriptor);
                            }
                            else
                            {
                                reader.Skip();
                            }
                        }

                        break;

                    default:
                        reader.Skip();
                        break;
                }
            }

            reader.ReadEndElement();

            // The application is stored only after its end tag is consumed, so an exception from a
            // child leaves nothing stored for it.
            m_dataSetAccessor.SetDbBDJApplication(dbBDJApplication);

            return;
        }
        #endregion

        #endregion

        #region 付加情報読み込みメソッド

        /// <summary>
        /// ScenarioInfo情報を読み込む
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadScenarioInfoItem(SafeXmlTextReader reader)
        {
            // An element of any name is accepted. If the current node is not an element, the
            // method returns without reading anything, and the caller must move past that node.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // An empty item element is skipped, and no DbScenarioObjectInfo is stored for it.
                if (reader.IsEmptyElement)
                {
                    reader.Skip();						//＜ITEM＞空要素
                    return;
                }

                DbScenarioObjectInfo scenarioInfo = new DbScenarioObjectInfo();
                // The name is saved now because MoveToAttribute changes reader.Name to the
                // attribute's name. ReadStartElement needs the element's name after the attributes
                // are read.
                string blockName = reader.Name;
                		
				// INDEX takes its object type from the type attribute. XmlConvert.ToByte accepts
				// only 0 to 255, and the cast does not check that the number is a defined
				// DbDataObjectType member.
				if (string.Equals (reader.Name, "INDEX")) 
                {
                    if (reader.MoveToAttribute("id"))
                    {
                        scenarioInfo.SetID(XmlConvert.ToInt64(reader.Value));
                    }
                    if (reader.MoveToAttribute("type"))
                    {
                        scenarioInfo.SetUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
                    if (reader.MoveToAttribute("parentId"))
                    {
                        scenarioInfo.SetParentId(XmlConvert.ToInt64(reader.Value));
                    }
                    if (reader.MoveToAttribute("parentType"))
                    {
                        scenarioInfo.SetParentUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
				} 
                else if (string.Equals (reader.Name, "TITLE")) 
                {
                    // TITLE, MO, BDJO, JAR, PL, PI, PLMK and SPI each read id, parentId and
                    // parentType.
                    if (reader.MoveToAttribute ("id")) 
                    {
                        scenarioInfo.
SetID(XmlConvert.ToInt64(reader.Value));
                    }
                    // The type is fixed by the element name, so any type attribute on these
                    // elements is ignored.
                    scenarioInfo.
SetUserInfoType(DbDataObjectType.TITLE);
                    if (reader.MoveToAttribute ("parentId")) 
                    {
                        scenarioInfo.
SetParentId(XmlConvert.ToInt64(reader.Value));
                    }
                    if (reader.MoveToAttribute("parentType"))
                    {
                        scenarioInfo.SetParentUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
                }
                else if (string.Equals(reader.Name, "MO"))
                {
                    if (reader.MoveToAttribute("id"))
                    {
                        scenarioInfo.
SetID(XmlConvert.ToInt64(reader.Value));
                    }
                    scenarioInfo.
SetUserInfoType(DbDataObjectType.MOVIE_OBJECT);
                    if (reader.MoveToAttribute("parentId"))
                    {
                        scenarioInfo.
SetParentId(XmlConvert.ToInt64(reader.Value));
                    }
                    if (reader.MoveToAttribute("parentType"))
                    {
                        scenarioInfo.SetParentUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
                }
                else if (string.Equals(reader.Name, "BDJO"))
                {
                    if (reader.MoveToAttribute("id"))
                    {
                        scenarioInfo.
SetID(XmlConvert.ToInt64(reader.Value));
                    }
                    scenarioInfo.
SetUserInfoType(DbDataObjectType.BDJO);
                    if (reader.MoveToAttribute("parentId"))
                    {
                        scenarioInfo.
SetParentId(XmlConvert.ToInt64(reader.Value));
                    }
                    if (reader.MoveToAttribute("parentType"))
                    {
                        scenarioInfo.SetParentUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
                }
                else if (string.Equals(reader.Name, "JAR"))
                {
                    if (reader.MoveToAttribute("id"))
                    {
                        scenarioInfo.
SetID(XmlConvert.ToInt64(reader.Value));
                    }
                    scenarioInfo.
SetUserInfoType(DbDataObjectType.JAR);
                    if (reader.MoveToAttribute("parentId"))
                    {
                        scenarioInfo.
SetParentId(XmlConvert.ToInt64(reader.Value));
                    }
                    if (reader.MoveToAttribute("parentType"))
                    {
                        scenarioInfo.SetParentUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
                }
                else if (string.Equals(reader.Name, "PL"))
                {
                    if (reader.MoveToAttribute("id"))
                    {
                        scenarioInfo.
SetID(XmlConvert.ToInt64(reader.Value));
                    }
                    scenarioInfo.
SetUserInfoType(DbDataObjectType.PLAYLIST);
                    if (reader.MoveToAttribute("parentId"))
                    {
                        scenarioInfo.
SetParentId(XmlConvert.ToInt64(reader.Value));
                    }
                    if (reader.MoveToAttribute("parentType"))
                    {
                        scenarioInfo.SetParentUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
                }
                else if (string.Equals (reader.Name, "PI"))
                 {
                     if (reader.MoveToAttribute("id"))
                     {
                         scenarioInfo.
SetID(XmlConvert.ToInt64(reader.Value));
                     }
					 scenarioInfo.
SetUserInfoType(DbDataObjectType.PLAYITEM);
                     if (reader.MoveToAttribute("parentId"))
                     {
                         scenarioInfo.
SetParentId(XmlConvert.ToInt64(reader.Value));
                     }
                     if (reader.MoveToAttribute("parentType"))
                     {
                         scenarioInfo.SetParentUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                     }
				 } 
                 else if (string.Equals (reader.Name, "PLMK")) 
                {
					if (reader.MoveToAttribute ("id")) 
                    {
						 scenarioInfo.
SetID (XmlConvert.ToInt64 (reader.Value));
					}
                    scenarioInfo.
SetUserInfoType(DbDataObjectType.PLMARK);
                    if (reader.MoveToAttribute("parentId"))
                    {
                        scenarioInfo.
SetParentId(XmlConvert.ToInt64(reader.Value));
                    }
                    if (reader.MoveToAttribute("parentType"))
                    {
                        scenarioInfo.SetParentUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
				} 
                else if (string.Equals(reader.Name, "SPI"))
                {
					if (reader.MoveToAttribute ("id")) 
                    {
						 scenarioInfo.
SetID (XmlConvert.ToInt64 (reader.Value));
					}
                    scenarioInfo.
SetUserInfoType(DbDataObjectType.SUB_PLAYITEM);
                    if (reader.MoveToAttribute("parentId"))
                    {
                        scenarioInfo.
SetParentId(XmlConvert.ToInt64(reader.Value));
                    }
                    if (reader.MoveToAttribute("parentType"))
                    {
                        scenarioInfo.SetParentUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
				} 
                else if (string.Equals (reader.Name, "EPOCH")) 
                {
                    // EPOCH, PAGE and DISPSET take the type from the attribute, like INDEX, and
                    // also read an index attribute as Int32.
                    if (reader.MoveToAttribute("id"))
                    {
                        scenarioInfo.
SetID(XmlConvert.ToInt64(reader.Value));
                    }
                    if (reader.MoveToAttribute("type"))
                    {
                        scenarioInfo.SetUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
                    if (reader.MoveToAttribute("parentId"))
                    {
                        scenarioInfo.
SetParentId(XmlConvert.ToInt64(reader.Value));
                    }
                    if (reader.MoveToAttribute("parentType"))
                    {
                        scenarioInfo.SetParentUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
                    if (reader.MoveToAttribute("index"))
                    {
                        scenarioInfo.
SetIndex(XmlConvert.ToInt32(reader.Value));
                    }
				} 
                else if (string.Equals(reader.Name, "PAGE"))
                {
                    if (reader.MoveToAttribute("id"))
                    {
                        scenarioInfo.
SetID(XmlConvert.ToInt64(reader.Value));
                    }
                    if (reader.MoveToAttribute("type"))
                    {
                        scenarioInfo.SetUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
                    if (reader.MoveToAttribute("parentId"))
                    {
                        scenarioInfo.
SetParentId(XmlConvert.ToInt64(reader.Value));
                    }
                    if (reader.MoveToAttribute("parentType"))
                    {
                        scenarioInfo.SetParentUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
                    if (reader.MoveToAttribute("index"))
                    {
                        scenarioInfo.
SetIndex(XmlConvert.ToInt32(reader.Value));
                    }
				} 
                else if (string.Equals (reader.Name, "BOG")) 
                {
                    // BOG, BO and IG combine a fixed type with an index attribute.
                    if (reader.MoveToAttribute ("id")) 
                    {
						 scenarioInfo.
SetID (XmlConvert.ToInt64 (reader.Value));
					}
                    scenarioInfo.
SetUserInfoType(DbDataObjectType.BOG);
                    if (reader.MoveToAttribute ("parentId")) 
                    {
						 scenarioInfo.
SetParentId (XmlConvert.ToInt64 (reader.Value));
					}
                    if (reader.MoveToAttribute("parentType"))
                    {
                        scenarioInfo.SetParentUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
                    if (reader.MoveToAttribute("index"))
                    {
						 scenarioInfo.
SetIndex (XmlConvert.ToInt32 (reader.Value));
					}
				} 
                else if (string.Equals (reader.Name, "BO")) 
                {
                    if (reader.MoveToAttribute ("id")) 
                    {
						 scenarioInfo.
SetID (XmlConvert.ToInt64 (reader.Value));
					}
                    scenarioInfo.
SetUserInfoType(DbDataObjectType.BO);
                    if (reader.MoveToAttribute ("parentId")) 
                    {
						 scenarioInfo.
SetParentId (XmlConvert.ToInt64 (reader.Value));
					}
                    if (reader.MoveToAttribute("parentType"))
                    {
                        scenarioInfo.SetParentUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
                    if (reader.MoveToAttribute("index"))
                    {
						 scenarioInfo.
SetIndex (XmlConvert.ToInt32 (reader.Value));
					}
				} 
                else if (string.Equals (reader.Name, "IG")) 
                {
                    if (reader.MoveToAttribute ("id")) 
                    {
						 scenarioInfo.
SetID (XmlConvert.ToInt64 (reader.Value));
					}
                    scenarioInfo.
SetUserInfoType(DbDataObjectType.IG);
                    if (reader.MoveToAttribute ("parentId")) 
                    {
						 scenarioInfo.
SetParentId (XmlConvert.ToInt64 (reader.Value));
					}
                    if (reader.MoveToAttribute("parentType"))
                    {
                        scenarioInfo.SetParentUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
                    if (reader.MoveToAttribute("index"))
                    {
						 scenarioInfo.
SetIndex (XmlConvert.ToInt32 (reader.Value));
					}
				} 
                else if (string.Equals(reader.Name, "DISPSET"))
                {
                    if (reader.MoveToAttribute("id"))
                    {
                        scenarioInfo.
SetID(XmlConvert.ToInt64(reader.Value));
                    }
                    if (reader.MoveToAttribute("type"))
                    {
                        scenarioInfo.SetUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
                    if (reader.MoveToAttribute("parentId"))
                    {
                        scenarioInfo.
SetParentId(XmlConvert.ToInt64(reader.Value));
                    }
                    if (reader.MoveToAttribute("parentType"))
                    {
                        scenarioInfo.SetParentUserInfoType((DbDataObjectType)XmlConvert.ToByte(reader.Value));
                    }
                    if (reader.MoveToAttribute("index"))
                    {
                        scenarioInfo.
SetIndex(XmlConvert.ToInt32(reader.Value));
                    }
                }

                // An element name matched by none of the branches arrives here with no attributes
                // read, yet its object is still filled from its children and stored. MoveToElement
                // returns from the last attribute so that ReadStartElement checks the element
                // itself.
                reader.MoveToElement();
                reader.ReadStartElement(blockName);
                // Children are read up to the item's end tag. ReadContentOfScenarioInfo does not
                // consume that tag; ReadEndElement below does.
                ReadContentOfScenarioInfo (reader, blockName, scenarioInfo);
				reader.ReadEndElement ();

                // The object is stored only after the item's end tag is consumed.
                m_dataSetAccessor.SetDbScenarioObjectInfo(scenarioInfo);
            }
        }
        #endregion

        /// <summary>
        /// ScenarioObjectInfoの内容（付加情報）を読み込む
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        protected void ReadContentOfScenarioInfo(SafeXmlTextReader reader, string blockName,  DbScenarioObjectInfo si)
        {
			// The loop stops on the item's end tag without consuming it; the caller reads that
			// tag.
			while (reader.MoveToContent () != XmlNodeType.EndElement)
            {
				switch (reader.NodeType) 
                {
                    case XmlNodeType.Element:
                    {
						if (string.Equals (reader.Name, "LOCATION")) 
                        {
							// The coordinates come from the x and y attributes. For example,
							// <LOCATION x="10" y="-4"/> sets X to 10 and Y to -4. A missing
							// attribute leaves that coordinate as it was.
							if (reader.MoveToAttribute ("x")) 
                            {
								si.
SetX (XmlConvert.ToInt32 (reader.Value));
							}
							if (reader.MoveToAttribute ("y"))
							{
								si.
SetY (XmlConvert.ToInt32 (reader.Value));
							}

							// This returns from the x or y attribute to LOCATION, so that Skip
							// passes over the whole element, including any children.
							reader.MoveToElement ();
							reader.Skip ();
						} 
                        else if (String.Equals(reader.Name, "EXTEND"))
                        {
                            // EXTEND and IsDispPlmark hold their boolean as element text, which
                            // XmlConvert.ToBoolean parses strictly: only "true", "1", "false" or
                            // "0".
                            si.SetExtend(XmlConvert.ToBoolean(InternalReadElementString(reader)));
                        }
                        else if (String.Equals(reader.Name, "IsDispPlmark"))
                        {
                            si.SetIsDispPlmark(XmlConvert.ToBoolean(InternalReadElementString(reader)));
                        }
                        else if (string.Equals(reader.Name, "SelectedIGIDList"))
                        {
                            // The IDs are collected into an untyped list, then unboxed as long and
                            // added in document order.
                            ArrayList list = new ArrayList();
                            InternalReadIDList(reader, "SelectedIGIDList", "SelectedIGID", list);
                            foreach (long id in list)
                            {
                                si.AddSelectedIGID(id);
                            }
                        }
                        else if (string.Equals(reader.Name, "SelectedIGIndexList"))
                        {
                            ArrayList list = new ArrayList();
                            InternalReadIDList(reader, "SelectedIGIndexList", "SelectedIGIndex", list);
                            foreach (long id in list)
                            {
                                si.AddSelectedIGID(id);
                            }
                        }
                        else
                        {
                            // Any other child element is skipped whole, so unknown additions to an
                            // item do not break the read.
                            reader.Skip();
                        }

                        break;
                    }

                    default:
                        reader.Skip();
                        break;
                }
            }

            return;
        }

        #endregion
	}
}
