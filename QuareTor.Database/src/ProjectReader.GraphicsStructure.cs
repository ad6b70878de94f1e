/*
 * Reads the graphics-related sections of a project XML stream into data-set objects, using one
 * pull-style reader that every method advances in place. Block readers walk a wrapper element and
 * pass each matching child to a per-item reader. Entity readers take the ID attribute and build
 * one Db object. A per-type analyze table gets the first chance at each child, and the ID lists,
 * back colors, windows or composition parts it declines are read here. Each finished entity goes
 * through ConvertDateTime and is stored via m_dataSetAccessor before its end tag is consumed, and
 * unrecognised children are skipped rather than rejected.
 */
using System;
using System.Collections;
using System.Resources;
using System.Xml;

using QuareTor.Resource;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Library;
using QuareTor.Library.Mui;

using QuareTor.Database.DataSet;

namespace QuareTor.Database 
{
	/// ========================================================================
	/// <summary>
	/// ProjectReader のクラスです。
	/// </summary>
	/// ========================================================================
	public partial class ProjectReader
	{
		//========================================================================
		#region Read Control
  
        protected void ReadDialogStyleBlock(SafeXmlTextReader reader)
        {
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <DialogStyle_Block>  ... <DialogStyleBlock( 個数 = DIALOG_STYLE_COUNT ) 
            //  ・ ・ ・
            
            // <DialogStyle ID="XXX" >
            //  ・
            //  ・
            // </DialogStyle>

            //                ・
            //                ・
            //                ・
        
        
            // </DialogStyle_Block>
            //========================================================================
            if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "DialogStyle_Block"))
            {
                // A self-closing block has no end tag of its own. ReadStartElement followed by the
                // loop would therefore run on into the parent's remaining nodes, so Skip moves
                // past the empty tag in one step instead.
                if (reader.IsEmptyElement)
                {
                    // Skip consumes the whole empty element, so the caller resumes on the next
                    // sibling.
                    reader.Skip();
                }
                else
                {
	                // Consumes the opening tag so that the loop starts on the first child node.
	                reader.ReadStartElement("DialogStyle_Block");

		            // MoveToContent passes over whitespace, comments and processing instructions,
		            // so this test sees only elements, text and the block's end tag. Each pass
		            // must advance the reader, because a call that left it on the same element
		            // would be seen again and the loop would not end.
		            while (reader.MoveToContent() != XmlNodeType.EndElement)
		            {
			            // The loop does not count children: any number of DialogStyle elements,
			            // including none, is accepted.
			            if (reader.NodeType == XmlNodeType.Element)
			            {
				            // Example: for <DialogStyle_Block><DialogStyle
				            // ID="1">…</DialogStyle><Note/></DialogStyle_Block>, ReadDialogStyle
				            // is called once and Note is skipped with its subtree.
				            if (string.Equals(reader.Name, "DialogStyle"))
				            {
					            // ReadDialogStyle receives the reader on the DialogStyle start tag
					            // and has to leave it past that element for this loop to move on.
					            ReadDialogStyle(reader);
				            }
				            else
				            {
					            // Unknown child elements are passed over with their whole subtree
					            // rather than treated as errors.
					            reader.Skip();
				            }
			            }
			            else
			            {
				            // Non-element content such as text or CDATA is discarded; Skip on such
				            // a node just moves to the next one.
				            reader.Skip();
			            }
		            }

                    // Consumes the block's end tag so that the caller continues on the following
                    // sibling.
                    reader.ReadEndElement();
                }
            }
        }
        
        /// <summary>
        /// Same wrapper walk as ReadDialogStyleBlock, with RegionStyle children handed to
        /// ReadRegionStyle. If the current element is not RegionStyle_Block, only leading
        /// whitespace or comments are passed over and nothing else is consumed.
        /// </summary>
        protected void ReadRegionStyleBlock(SafeXmlTextReader reader)
        {
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <RegionStyle_Block>  ... <RegionStyleBlock( 個数 = REGION_STYLE_COUNT ) 
            //  ・ ・ ・

            // <RegionStyle ID="XXX" >
            //  ・
            //  ・
            // </RegionStyle>

            //                ・
            //                ・
            //                ・
        
        
            // </RegionStyle_Block>
            //========================================================================
            if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "RegionStyle_Block"))
            {
                // An empty RegionStyle_Block yields no calls to ReadRegionStyle.
                if (reader.IsEmptyElement)
                {
                    reader.Skip();
                }
                else
                {
	                reader.ReadStartElement("RegionStyle_Block");

		            // Stops only at </RegionStyle_Block>, because every other node is either
		            // dispatched or skipped.
		            while (reader.MoveToContent() != XmlNodeType.EndElement)
		            {
			            if (reader.NodeType == XmlNodeType.Element)
			            {
				            if (string.Equals(reader.Name, "RegionStyle"))
				            {
					            // ReadRegionStyle must move the reader past the RegionStyle
					            // element it is given.
					            ReadRegionStyle(reader);
				            }
				            else
				            {
					            reader.Skip();
				            }
			            }
			            else
			            {
				            reader.Skip();
			            }
		            }

                    // Leaves the reader after the block so that the caller's own loop can
                    // continue.
                    reader.ReadEndElement();
                }
            }
        }
        
        /// <summary>
        /// Same pattern again for the UserControlStyle_Block wrapper, dispatching UserControlStyle
        /// children to ReadUserControlStyle in document order.
        /// </summary>
        protected void ReadUserControlStyleBlock(SafeXmlTextReader reader)
        {
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <UserControlStyle_Block>  ... <UserControlStyleBlock( 個数 = USER_CONTROL_STYLE_COUNT ) 
            //  ・ ・ ・

            // <UserControlStyle ID="XXX" >
            //  ・
            //  ・
            // </UserControlStyle>

            //                ・
            //                ・
            //                ・
        
        
            // </UserControlStyle_Block>
            //========================================================================
            if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "UserControlStyle_Block"))
            {
                // A self-closing wrapper is skipped whole, since ReadEndElement would find no
                // matching end tag.
                if (reader.IsEmptyElement)
                {
                    reader.Skip();
                }
                else
                {
	                reader.ReadStartElement("UserControlStyle_Block");

		            while (reader.MoveToContent() != XmlNodeType.EndElement)
		            {
			            if (reader.NodeType == XmlNodeType.Element)
			            {
				            if (string.Equals(reader.Name, "UserControlStyle"))
				            {
					            // Each UserControlStyle child is handed over in document order.
					            // Other element names at this level are skipped.
					            ReadUserControlStyle(reader);
				            }
				            else
				            {
					            reader.Skip();
				            }
			            }
			            else
			            {
				            reader.Skip();
			            }
		            }

                    // Consumes </UserControlStyle_Block>.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Walks DialogPresentation_Block and calls ReadDialogPresentation for each
        /// DialogPresentation child. Siblings with other names are ignored.
        /// </summary>
        protected void ReadDialogPresentationBlock(SafeXmlTextReader reader)
        {
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <DialogPresentation_Block>  ... <DialogPresentationBlock( 個数 = DIALOG_PRESENTATION_COUNT ) 
            //  ・ ・ ・

            // <DialogPresentation ID="XXX" >
            //  ・
            //  ・
            // </DialogPresentation>

            //                ・
            //                ・
            //                ・
        
        
            // </DialogPresentation_Block>
            //========================================================================
            if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "DialogPresentation_Block"))
            {
                // The empty-element case is handled before ReadStartElement for the reason given
                // in ReadDialogStyleBlock.
                if (reader.IsEmptyElement)
                {
                    reader.Skip();
                }
                else
                {
	                reader.ReadStartElement("DialogPresentation_Block");

		            while (reader.MoveToContent() != XmlNodeType.EndElement)
		            {
			            if (reader.NodeType == XmlNodeType.Element)
			            {
				            if (string.Equals(reader.Name, "DialogPresentation"))
				            {
					            // ReadDialogPresentation is expected to consume its element
					            // completely; otherwise the loop would see the same start tag
					            // again.
					            ReadDialogPresentation(reader);
				            }
				            else
				            {
					            reader.Skip();
				            }
			            }
			            else
			            {
				            reader.Skip();
			            }
		            }

                    reader.ReadEndElement();
                }
            }
        }
        
        
        /// <summary>
        /// Walks DialogRegion_Block and calls ReadDialogRegion for each DialogRegion child,
        /// skipping everything else inside the wrapper.
        /// </summary>
        protected void ReadDialogRegionBlock(SafeXmlTextReader reader)
        {
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <DialogRegion_Block>  ... <DialogRegionBlock( 個数 = DIALOG_REGION_COUNT ) 
            //  ・ ・ ・

            // <DialogRegion ID="XXX" >
            //  ・
            //  ・
            // </DialogRegion>

            //                ・
            //                ・
            //                ・
        
        
            // </DialogRegion_Block>
            //========================================================================
            if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "DialogRegion_Block"))
            {
                if (reader.IsEmptyElement)
                {
                    reader.Skip();
                }
                else
                {
	                reader.ReadStartElement("DialogRegion_Block");

		            while (reader.MoveToContent() != XmlNodeType.EndElement)
		            {
			            if (reader.NodeType == XmlNodeType.Element)
			            {
				            if (string.Equals(reader.Name, "DialogRegion"))
				            {
					            // Order of calls follows the order of DialogRegion elements in the
					            // file.
					            ReadDialogRegion(reader);
				            }
				            else
				            {
					            reader.Skip();
				            }
			            }
			            else
			            {
				            reader.Skip();
			            }
		            }

                    // Consumes the wrapper's end tag, which ReadEndElement requires to be the
                    // current content node.
                    reader.ReadEndElement();
                }
            }
        }

        
        /// <summary>
        /// Walks RegionSubtitle_Block and hands each RegionSubtitle child to ReadRegionSubtitle. No
        /// count from the header comment is checked; the loop simply runs until the end tag.
        /// </summary>
        protected void ReadRegionSubtitleBlock(SafeXmlTextReader reader)
        {
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <RegionSubtitle_Block>  ... <RegionSubtitleBlock( 個数 = DIALOG_REGION_COUNT ) 
            //  ・ ・ ・
        
            // <RegionSubtitle ID="XXX" >
            //  ・
            //  ・
            // </RegionSubtitle>

            //                ・
            //                ・
            //                ・
        
        
            // </RegionSubtitle_Block>
            //========================================================================
            if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "RegionSubtitle_Block"))
            {
                if (reader.IsEmptyElement)
                {
                    reader.Skip();
                }
                else
                {
	                reader.ReadStartElement("RegionSubtitle_Block");

		            while (reader.MoveToContent() != XmlNodeType.EndElement)
		            {
			            if (reader.NodeType == XmlNodeType.Element)
			            {
				            if (string.Equals(reader.Name, "RegionSubtitle"))
				            {
					            // ReadRegionSubtitle must leave the reader past the RegionSubtitle
					            // element it is given.
					            ReadRegionSubtitle(reader);
				            }
				            else
				            {
					            reader.Skip();
				            }
			            }
			            else
			            {
				            reader.Skip();
			            }
		            }

                    // Consumes </RegionSubtitle_Block>.
                    reader.ReadEndElement();
                }
            }
        }
        
		//========================================================================
		// IGEpoch読み込み
		//========================================================================
		protected void ReadIGEpoch(SafeXmlTextReader reader)
		{
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <IGEpoch ID="XXX">     
            //  ･   ･
            //  ･   ･
            //  ･   ･

            // <DisplaySetIDList>  0イン <DisplaySetIDList List_Count = DEFAULT_ITEMS_IN_IG_EPOCH_ID_LIST> 
            //  <DisplaySetIDRef>    0イン <DisplaySetIDRef Index =(index) Link="XXX" />
            //    ・
            //  </DisplaySetIDRef>
            // </ DisplaySetIDList>

            //  ･   ･
            //  ･   ･
            //  ･   ･
            //  ･   ･
            //  ･   ･
        
        
            // </IGEpoch>
            //========================================================================
			if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "IGEpoch"))
			{
                // -1 is the ID kept when the ID attribute is absent, so an element without ID
                // produces an object stored with ID -1.
                long		id = -1L;
				DbDataObjectType	dataType = DbDataObjectType.UNKNOWN;				

				// XmlConvert.ToInt64 throws FormatException for non-integer text and
				// OverflowException outside the long range, so a malformed ID aborts reading this
				// element. For example, ID="12" gives 12.
				if (reader.MoveToAttribute("ID"))
					id = XmlConvert.ToInt64(reader.Value);				
				if (reader.MoveToAttribute("DataType"))
					dataType = (DbDataObjectType) XmlConvert.ToByte(reader.Value);				

				// The object is created before the children are read so that the analyze table and
				// the list handlers can fill it as they go.
				DbIgEpoch			dbIgEpoch	= new DbIgEpoch();
				dbIgEpoch.SetId(id);

				// MoveToAttribute left the reader on an attribute node; this returns it to the
				// IGEpoch element before the start tag is consumed.
				reader.MoveToElement();
				reader.ReadStartElement("IGEpoch");

				// Each child element goes first to IGEpochAnalyzeTable. Only when that returns
				// false are the names handled here checked.
				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// Analyze gets the reader on a child start tag together with the epoch to
						// fill. A true result means it dealt with the element, and the loop relies
						// on it having advanced the reader.
						if (!IGEpochAnalyzeTable.Analyze(reader,dbIgEpoch))
						{
							if (string.Equals(reader.Name, "DisplaySetIDList"))
							{
								// A fresh list per DisplaySetIDList element, so IDs from an
								// earlier occurrence are not added a second time.
								ArrayList	idList = new ArrayList();
				
								// InternalReadIDList consumes the whole list element and collects
								// its DisplaySetIDRef children into idList. The element and child
								// names are passed in, so the same helper serves every ID list in
								// this file.
								InternalReadIDList(reader, "DisplaySetIDList", "DisplaySetIDRef", idList);
				
								// The foreach unboxes each entry as long, so an entry that is not
								// a boxed long would raise InvalidCastException. IDs are added in
								// the order the list holds them.
								foreach (long val in idList)
								{	
									dbIgEpoch.AddDisplaySetIdList(val);				
								}
							}
							else
							{
								// Any other child the table declined is skipped with its subtree.
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}

				// ConvertDateTime runs after all children are read, so it sees every value the
				// analyze table set.
				ConvertDateTime(dbIgEpoch);
				// The epoch is stored only once fully built. Because this happens before
				// ReadEndElement, a failure on the end tag leaves the object already stored.
				m_dataSetAccessor.SetDbIgEpoch(dbIgEpoch);

				// Consumes </IGEpoch>, leaving the reader on the following node.
				reader.ReadEndElement();
			}
		}
		
		//========================================================================
		// PGEpoch読み込み
		//========================================================================
		protected void ReadPGEpoch(SafeXmlTextReader reader)
		{
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <PGEpoch ID="XXX">     
            //  ･   ･
            //  ･   ･
            //  ･   ･

            // <DisplaySetIDList>  0イン <DisplaySetIDList List_Count = DEFAULT_ITEMS_IN_IG_EPOCH_ID_LIST> 
            //  <DisplaySetIDRef>    0イン <DisplaySetIDRef Index =(index) Link="XXX" />
            //    ・
            //  </DisplaySetIDRef>
            // </ DisplaySetIDList>

            //  ･   ･
            //  ･   ･
            //  ･   ･
            //  ･   ･
            //  ･   ･
        
        
            // </PGEpoch>
            //========================================================================

			if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "PGEpoch"))
			{
                // As in ReadIGEpoch, a missing ID attribute leaves -1 and a non-integer ID throws.
                long		id = -1L;
				DbDataObjectType	dataType = DbDataObjectType.UNKNOWN;				

				if (reader.MoveToAttribute("ID"))
					id = XmlConvert.ToInt64(reader.Value);				
				if (reader.MoveToAttribute("DataType"))
					dataType = (DbDataObjectType) XmlConvert.ToByte(reader.Value);				

				// Built empty, then filled by PGEpochAnalyzeTable and the list handlers below.
				DbPgEpoch			dbPgEpoch	= new DbPgEpoch();
				dbPgEpoch.SetId(id);

				// Returns from the attribute node to the element so that ReadStartElement sees the
				// PGEpoch start tag.
				reader.MoveToElement();
				reader.ReadStartElement("PGEpoch");

				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// Names the table handles never reach the branches below. Those branches
						// only see elements for which Analyze returned false.
						if (!PGEpochAnalyzeTable.Analyze(reader,dbPgEpoch))
						{
							//========================================================================
							// DisplaySetIDList
							//========================================================================
							if (string.Equals(reader.Name, "DisplaySetIDList"))
							{
								ArrayList	idList = new ArrayList();
				
								// Display-set IDs are read the same way as for IG epochs and go to
								// AddDisplaySetIdList.
								InternalReadIDList(reader, "DisplaySetIDList", "DisplaySetIDRef", idList);
				
								foreach (long val in idList)
								{	
									dbPgEpoch.AddDisplaySetIdList(val);				
								}
							}
							//========================================================================
							// WindowIDList
							//========================================================================
							else if (string.Equals(reader.Name, "WindowIDList"))
							{
								ArrayList	idList = new ArrayList();
				
								// WindowIDList uses the same helper with WindowIDRef children. Its
								// IDs go to AddWindowIdList, kept apart from the display-set IDs.
								InternalReadIDList(reader, "WindowIDList", "WindowIDRef", idList);
				
								foreach (long val in idList)
								{	
									dbPgEpoch.AddWindowIdList(val);				
								}
							}
							//========================================================================
							// BackColorInfo
							//========================================================================
							else if (string.Equals(reader.Name, "BackColorInfo"))
							{
								// BackColorInfo is skipped here, so none of its content is read
								// into the PG epoch.
								reader.Skip();
							}
							else
							{
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}

				// Conversion runs on the completed object, after both ID lists have been applied.
				ConvertDateTime(dbPgEpoch);
				// Stored before the end tag is consumed, as in ReadIGEpoch.
				m_dataSetAccessor.SetDbPgEpoch(dbPgEpoch);

				reader.ReadEndElement();
			}
		}
		
		//========================================================================
		// IGDisplaySet読み込み
		//========================================================================
		protected void ReadIGDisplaySet(SafeXmlTextReader reader)
		{
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <IGDisplaySet ID="XXX">     
            //  ･   ･
            //  ･   ･
            //  ･   ･

            // <PaletteIDList>  0イン <PaletteIDList List_Count = DEFAULT_ITEMS_IN_IG_DISPLAY_SET_ID_LIST> 
            //  <PaletteIDRef>    0イン <PaletteIDRef Index =(index) Link="XXX" />
            //    ・
            //  </PaletteIDRef>
            // </ PaletteIDList>

            //  ･   ･
            //  ･   ･
            
            
            //  <PageIDList>  0イン <PaletteIDList List_Count = DEFAULT_ITEMS_IN_IG_DISPLAY_SET_ID_LIST> 
            //      <PageIDRef>    0イン <PageIDRef Index =(index) Link="XXX" />
            //        ・
            //      </PageIDRef>
            //  </PageIDList>

            //  ･   ･
            //  ･   ･
            //  ･   ･
            //  ･   ･
        
        
            // </IGDisplaySet>
            //========================================================================
			if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "IGDisplaySet"))
			{
                // Default ID of -1 when the attribute is missing. XmlConvert rejects non-integer
                // text by throwing.
                long		id = -1L;
				DbDataObjectType	dataType = DbDataObjectType.UNKNOWN;				

				if (reader.MoveToAttribute("ID"))
					id = XmlConvert.ToInt64(reader.Value);				
				if (reader.MoveToAttribute("DataType"))
					dataType = (DbDataObjectType) XmlConvert.ToByte(reader.Value);				

				// The display set is filled in place by the table, the ID lists and the
				// StreamModelInfo values.
				DbIgDisplaySet			dbIgDisplaySet	= new DbIgDisplaySet();
				dbIgDisplaySet.SetId(id);

				reader.MoveToElement();
				reader.ReadStartElement("IGDisplaySet");

				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// IGDisplaySetAnalyzeTable gets each child first. PaletteIDList,
						// StreamModelInfo, PageIDList and BackColorInfo are handled below only
						// when it returns false.
						if (!IGDisplaySetAnalyzeTable.Analyze(reader,dbIgDisplaySet))
						{
							//========================================================================
							// PaletteIDList
							//========================================================================
							if (string.Equals(reader.Name, "PaletteIDList"))
							{
								ArrayList	idList = new ArrayList();
				
								// Palette IDs come from PaletteIDRef children and are added in
								// list order.
								InternalReadIDList(reader, "PaletteIDList", "PaletteIDRef", idList);
				
								foreach (long val in idList)
								{	
									dbIgDisplaySet.AddPaletteIdList(val);				
								}

							}
							//========================================================================
							// StreamModelInfo
							//========================================================================
							else if (string.Equals(reader.Name, "StreamModelInfo"))
							{
								// An empty StreamModelInfo is skipped, so both timeout values keep
								// whatever a new DbIgDisplaySet starts with.
								if (reader.IsEmptyElement)
								{
									reader.Skip();
								}
								else
								{
									// StreamModelInfo is read inline rather than through a table:
									// its start tag is consumed here and its children are walked
									// by the nested loop.
									reader.ReadStartElement("StreamModelInfo");
									// The nested loop ends at </StreamModelInfo>, not at the
									// display set's end tag.
									while (reader.MoveToContent() != XmlNodeType.EndElement)
									{
										if (reader.NodeType == XmlNodeType.Element)
										{
											if (string.Equals(reader.Name, "CompositionTimeOutPts"))
											{
												// InternalReadElementString reads the element's text
												// and moves past it, and XmlConvert.ToUInt64 needs
												// non-negative integer text. For example, 90000
												// becomes 90000UL, while -1 throws
												// OverflowException.
												dbIgDisplaySet.SetCompositionTimeOutPts(XmlConvert.ToUInt64(InternalReadElementString(reader)));
											}
											else if (string.Equals(reader.Name, "SelectionTimeOutPts"))
											{
												// Same conversion for the selection timeout. If the
												// element appears twice, the later call to
												// SetSelectionTimeOutPts is the one made last.
												dbIgDisplaySet.SetSelectionTimeOutPts(XmlConvert.ToUInt64(InternalReadElementString(reader)));
											}
											else
											{
												// Other children of StreamModelInfo are ignored.
												reader.Skip();
											}
										}
										else
										{
											reader.Skip();
										}
									}
									// Ends StreamModelInfo only; the outer loop then continues
									// with the next child of IGDisplaySet.
									reader.ReadEndElement();
								}
							}
							//========================================================================
							// PageIDList
							//========================================================================
							else if (string.Equals(reader.Name, "PageIDList"))
							{
								ArrayList	idList = new ArrayList();
				
								// Page IDs come from PageIDRef children inside PageIDList.
								InternalReadIDList(reader, "PageIDList", "PageIDRef", idList);
				
								foreach (long val in idList)
								{	
									dbIgDisplaySet.AddPageIdList(val);				
								}
							}
							//========================================================================
							// BackColorInfo
							//========================================================================
							else if (string.Equals(reader.Name, "BackColorInfo"))
							{
								// BackColorInfo is passed over here, so an IG display set keeps no
								// back-color data from this element.
								reader.Skip();
							}
							else
							{
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}

				// Converts after every child, including the timeouts, has been applied.
				ConvertDateTime(dbIgDisplaySet);
				// Stored before </IGDisplaySet> is consumed.
				m_dataSetAccessor.SetDbIgDisplaySet(dbIgDisplaySet);

				reader.ReadEndElement();
			}
		}
		
		//========================================================================
		// PGDisplaySet読み込み
		//========================================================================
		protected void ReadPGDisplaySet(SafeXmlTextReader reader)
		{
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <PGDisplaySet ID="XXX">     
            //  ･   ･
            //  ･   ･
            //  ･   ･

            // <CompositionObjectIDList>  0イン <CompositionObjectIDList List_Count = DEFAULT_ITEMS_IN_PG_DISPLAY_SET_ID_LIST> 
            //  <CompositionObjectIDRef>    0イン <CompositionObjectIDRef Index =(index) Link="XXX" />
            //    ・
            //  </CompositionObjectIDRef>
            // </ CompositionObjectIDList>
            //  ･   ･
            //  ･   ･
            
            
            //  <BackColorInfo>  0  
            //     ・
            //  </BackColorInfo>

            //  ･   ･
            //  ･   ･
            //  ･   ･
            //  ･   ･
        
        
            // </PGDisplaySet>
            //========================================================================
			if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "PGDisplaySet"))
			{
                // -1 when the ID attribute is missing; malformed text throws.
                long		id = -1L;
				DbDataObjectType	dataType = DbDataObjectType.UNKNOWN;				

				if (reader.MoveToAttribute("ID"))
					id = XmlConvert.ToInt64(reader.Value);				
				if (reader.MoveToAttribute("DataType"))
					dataType = (DbDataObjectType) XmlConvert.ToByte(reader.Value);				

				// Filled by PGDisplaySetAnalyzeTable, the composition-object list and the
				// back-color reader.
				DbPgDisplaySet			dbPgDisplaySet	= new DbPgDisplaySet();
				dbPgDisplaySet.SetId(id);

				reader.MoveToElement();
				reader.ReadStartElement("PGDisplaySet");

				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// Children claimed by the table never reach the CompositionObjectIDList or
						// BackColorInfo branches.
						if (!PGDisplaySetAnalyzeTable.Analyze(reader,dbPgDisplaySet))
						{
							//========================================================================
							// CompositionObjectIDList
							//========================================================================
							if (string.Equals(reader.Name, "CompositionObjectIDList"))
							{
								ArrayList	idList = new ArrayList();
				
								// Composition-object IDs are read from CompositionObjectIDRef
								// children and added one by one in list order.
								InternalReadIDList(reader, "CompositionObjectIDList", "CompositionObjectIDRef", idList);
				
								foreach (long val in idList)
								{	
									dbPgDisplaySet.AddCompositionObjectId(val);				
								}
							}
							//========================================================================
							// BackColorInfo
							//========================================================================
							else if (string.Equals(reader.Name, "BackColorInfo"))
							{
								// A new DbBackColorInfo is filled by ReadBackColorInfo and
								// attached even if it ends up holding no palette, for example when
								// the element is empty.
								DbBackColorInfo	dbBackColorInfo	= new DbBackColorInfo();

								// ReadBackColorInfo consumes the whole BackColorInfo element, so
								// the loop resumes on the next sibling.
								ReadBackColorInfo(reader,dbBackColorInfo);
								// Setting it again for a second BackColorInfo element hands over
								// the later object.
								dbPgDisplaySet.SetBackColorInfo(dbBackColorInfo);
							}
							else
							{
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}

				// Conversion runs once the back-color and ID data are in place.
				ConvertDateTime(dbPgDisplaySet);
				// Stored before the end tag is consumed, as in the other entity readers.
				m_dataSetAccessor.SetDbPgDisplaySet(dbPgDisplaySet);

				reader.ReadEndElement();
			}
		}

		//========================================================================
		// BackColorInfo読み込み
		//========================================================================
		protected void ReadBackColorInfo(SafeXmlTextReader reader, DbBackColorInfo bcInfo)
		{
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <BackColorInfo OffsetID="1">  ... BackColorInfoの場合は、オフセットは、YUV形式であること    
            //  
            //   <BackColor>  ...5個(変わらなければ、EntryID, Y, Cr, Cb以外は、省略してもよいが、作成者は全部つけてます)
            //   ･   ･
            // </BackColor>
            //   <BackColor>  ...5個(変わらなければ、EntryID, Y, Cr, Cb以外は、省略してもよいが、作成者は全部つけてます)
            //   ･   ･
            // </BackColor>

            //  ･   ･
            //  ･   ･
            //  ･   ･
            //  ･   ･
        
        
            // </BackColorInfo>
            //========================================================================
            if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "BackColorInfo"))
            {
                // An empty BackColorInfo leaves bcInfo as the caller created it; no palette is
                // set.
                if (reader.IsEmptyElement)
                {
                    reader.Skip();
                }
                else
                {
					// bcInfo is filled in place, so the caller must pass the object it will attach
					// afterwards.
					reader.ReadStartElement("BackColorInfo");

					// Walks the children until </BackColorInfo>, skipping non-element nodes.
					while (reader.MoveToContent() != XmlNodeType.EndElement)
					{
					    if (reader.NodeType == XmlNodeType.Element)
					    {
							// BackColorInfoAnalyzeTable gets the first chance at every child, so a
							// BackColor element is parsed here only when the table returns false
							// for it.
							if (!BackColorInfoAnalyzeTable.Analyze(reader,bcInfo))
							{
								//========================================================================
								// BackColor
								//========================================================================
								if (string.Equals(reader.Name, "BackColor"))
								{
									// A separate palette object per BackColor element, so a
									// rejected entry cannot affect an accepted one.
									DbYUVPalette	dbYuvPalette	= new DbYUVPalette();

									// ReadAPalette reads the BackColor element into the palette.
									// The flag checks below then decide whether the palette is
									// kept.
									ReadAPalette(reader,dbYuvPalette);
									
									// Example: a BackColor with EntryID, Y, Cr and Cb but no T
									// fails IsTFlg and is dropped without error. Only entries with
									// all five flags reach bcInfo.
									if (	dbYuvPalette.IsEntryIdFlg() 
										&&	dbYuvPalette.IsYFlg()
										&&	dbYuvPalette.IsCrFlg()
										&&	dbYuvPalette.IsCbFlg()
										&&	dbYuvPalette.IsTFlg())
									{
										// Each complete entry is passed to SetYuvPalette in
										// document order.
										bcInfo.SetYuvPalette(dbYuvPalette);
									}
								}
								else
								{
									// Children other than BackColor that the table declined are
									// skipped.
									reader.Skip();
								}
							}
					    }
					    else
					    {
							reader.Skip();
					    }
					}

					// Consumes </BackColorInfo> so that the caller's loop continues after it.
					reader.ReadEndElement();
				}
			}
		}
		
		//========================================================================
		// IGPage読み込み
		//========================================================================
		protected void ReadIGPage(SafeXmlTextReader reader)
		{
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <IGPage ID="XXX" >
            //  ・    ・
            // 
            //  ・    ・
            //  ・    ・
            //  ・    ・
            // <BOGIDList>  0
            // <BOGIDRef Index="XX" Link="X000" />
            // </BOGIDList>

            // <BackColorInfo>    0
            //  ･   ･
            // </BackColorInfo>
        
        
            // </IGPage>
            //========================================================================
			if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "IGPage"))
			{
                // ID defaults to -1 when absent.
                long		id = -1L;
				DbDataObjectType	dataType = DbDataObjectType.UNKNOWN;				

				if (reader.MoveToAttribute("ID"))
					id = XmlConvert.ToInt64(reader.Value);				
				if (reader.MoveToAttribute("DataType"))
					dataType = (DbDataObjectType) XmlConvert.ToByte(reader.Value);				

				// The page object is filled by IGPageAnalyzeTable, the BOG ID list and the
				// back-color reader.
				DbIgPage			dbIgPage	= new DbIgPage();
				dbIgPage.SetId(id);

				reader.MoveToElement();
				reader.ReadStartElement("IGPage");

				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// Only children the table declines reach the BOGIDList and BackColorInfo
						// checks.
						if (!IGPageAnalyzeTable.Analyze(reader,dbIgPage))
						{
							//========================================================================
							// BOGIDList
							//========================================================================
							if (string.Equals(reader.Name, "BOGIDList"))
							{
								ArrayList	idList = new ArrayList();
				
								// BOG IDs come from BOGIDRef children inside BOGIDList and are
								// added in list order through AddBOGId.
								InternalReadIDList(reader, "BOGIDList", "BOGIDRef", idList);
				
								foreach (long val in idList)
								{	
									dbIgPage.AddBOGId(val);				
								}
							}

							//========================================================================
							// BackColorInfo
							//========================================================================
							else if (string.Equals(reader.Name, "BackColorInfo"))
							{
								// Unlike ReadIGDisplaySet, an IG page reads its BackColorInfo into
								// a new object and attaches it.
								DbBackColorInfo	dbBackColorInfo	= new DbBackColorInfo();

								ReadBackColorInfo(reader,dbBackColorInfo);
								dbIgPage.SetBackColorInfo(dbBackColorInfo);
							}
							else
							{
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}

				// Conversion runs after the BOG list and the back-color data are set.
				ConvertDateTime(dbIgPage);
				// Stored before </IGPage> is consumed.
				m_dataSetAccessor.SetDbIgPage(dbIgPage);

				reader.ReadEndElement();
			}
		}
		
		//========================================================================
		// PGPage読み込み
		//========================================================================
		protected void ReadPGPage(SafeXmlTextReader reader)
		{
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <PGPage ID="XXX" >
            //  ・    ・
            // 
            //  ・    ・
            //  ・    ・
            //  ・    ・
        
        
            // </PGPage>
            //========================================================================
			if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "PGPage"))
			{
                // ID defaults to -1 when absent; non-integer text throws.
                long		id = -1L;
				DbDataObjectType	dataType = DbDataObjectType.UNKNOWN;				

				if (reader.MoveToAttribute("ID"))
					id = XmlConvert.ToInt64(reader.Value);				
				if (reader.MoveToAttribute("DataType"))
					dataType = (DbDataObjectType) XmlConvert.ToByte(reader.Value);				

				// PG pages have no list or nested handlers, so PGPageAnalyzeTable is the only
				// thing that fills this object.
				DbPgPage			dbPgPage	= new DbPgPage();
				dbPgPage.SetId(id);

				reader.MoveToElement();
				reader.ReadStartElement("PGPage");

				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// Any child the table does not claim is skipped.
						if (!PGPageAnalyzeTable.Analyze(reader,dbPgPage))
						{
							reader.Skip();
						}
					}
					else
					{
						reader.Skip();
					}
				}

				// Conversion and storage follow the same order as in the other entity readers.
				ConvertDateTime(dbPgPage);
				m_dataSetAccessor.SetDbPgPage(dbPgPage);

				reader.ReadEndElement();
			}
		}
		
		//========================================================================
		// EffectSeq読み込み
		//========================================================================
		protected void ReadEffectSeq(SafeXmlTextReader reader)
		{
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <EffectSeq ID="XXX" >
            //  ・   ・
            //  ・   ・
 
            // <WindowIDList >
            //    <WindowIDRef INDEX="1" Link="XXX" />
            //    ・
            // </WindowIDList>

            // <EffectIDList >
            //   <EffectIDRef INDEX="1" Link="XXX" />
            //   ・
            // </EffectIDList>

            //           ・
            //           ・
            //           ・
        
        
            // </EffectSeq>
            //========================================================================
			if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "EffectSeq"))
			{
                // EffectSeq reads only the ID attribute; -1 is kept when it is missing.
                long		id = -1L;

				if (reader.MoveToAttribute("ID"))
					id = XmlConvert.ToInt64(reader.Value);				

				// Filled by EffectSequenceAnalyzeTable and the two ID lists below.
				DbEffectSequence			dbEffectSequence	= new DbEffectSequence();
				dbEffectSequence.SetId(id);

				reader.MoveToElement();
				reader.ReadStartElement("EffectSeq");

				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// The table gets each child first; WindowIDList, EffectIDList and
						// BackColorInfo are handled here only when it returns false.
						if (!EffectSequenceAnalyzeTable.Analyze(reader,dbEffectSequence))
						{
							//========================================================================
							// WindowIDList
							//========================================================================
							if (string.Equals(reader.Name, "WindowIDList"))
							{
								ArrayList	idList = new ArrayList();
				
								// Window IDs come from WindowIDRef children and go to
								// AddWindowIdList.
								InternalReadIDList(reader, "WindowIDList", "WindowIDRef", idList);
				
								foreach (long val in idList)
								{	
									dbEffectSequence.AddWindowIdList(val);				
								}
							}
							//========================================================================
							// EffectIDList
							//========================================================================
							else if (string.Equals(reader.Name, "EffectIDList"))
							{
								ArrayList	idList = new ArrayList();
				
								// Effect IDs come from EffectIDRef children and are added in list
								// order.
								InternalReadIDList(reader, "EffectIDList", "EffectIDRef", idList);
				
								foreach (long val in idList)
								{	
									dbEffectSequence.AddEffectId(val);				
								}
							}
							//========================================================================
							// BackColorInfo
							//========================================================================
							else if (string.Equals(reader.Name, "BackColorInfo"))
							{
								// BackColorInfo is skipped here, so an effect sequence keeps no
								// back-color data.
								reader.Skip();
							}
							else
							{
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}

				// Converted after both ID lists have been applied.
				ConvertDateTime(dbEffectSequence);
				// Stored before </EffectSeq> is consumed.
				m_dataSetAccessor.SetDbEffectSequence(dbEffectSequence);
				
				reader.ReadEndElement();
			}
		}
		
		//========================================================================
		// Window読み込み
		//========================================================================
		protected void ReadWindow(SafeXmlTextReader reader)
		{
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <Window ID="XXX" />
            //     ・
            //     ・
            //     ・

            // <AWindow WindowOffsetID="XXX"   WindowVersionNumber="XXX" />
            //            ・
            //            ・
            //            ・
        
        
            // </Window>
            //========================================================================
			if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "Window"))
			{
                // Window reads only the ID attribute; -1 is kept when it is missing.
                long		id = -1L;

				if (reader.MoveToAttribute("ID"))
					id = XmlConvert.ToInt64(reader.Value);				

				// Filled by WindowAnalyzeTable and by any AWindow child.
				DbWindow			dbWindow	= new DbWindow();
				dbWindow.SetId(id);

				reader.MoveToElement();
				reader.ReadStartElement("Window");

				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// Children claimed by WindowAnalyzeTable never reach the AWindow branch.
						if (!WindowAnalyzeTable.Analyze(reader,dbWindow))
						{
							//========================================================================
							// AWindow
							//========================================================================
							if (string.Equals(reader.Name, "AWindow"))
							{
								// A new DbAWindow per AWindow element.
								DbAWindow			dbAWindow	= new DbAWindow();

								// ReadAWindow fills dbAWindow in place and consumes the AWindow
								// element, including the self-closing form.
								ReadAWindow(reader,dbAWindow);
								// The window receives the filled object. An empty AWindow still
								// yields an attached DbAWindow in its initial state.
								dbWindow.SetAWindow(dbAWindow);
							}
							else
							{
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}

				// Conversion runs after the AWindow data is set.
				ConvertDateTime(dbWindow);
				// Stored before </Window> is consumed.
				m_dataSetAccessor.SetDbWindow(dbWindow);
				
				reader.ReadEndElement();
			}
		}
		
		//========================================================================
		// AWindow読み込み
		//========================================================================
		protected void ReadAWindow(SafeXmlTextReader reader, DbAWindow aWindow)
		{
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <AWindow WindowOffsetID="XXX"  />
            //     ・
            //     ・
            //     ・
        
        
            // </AWindow>
            //========================================================================
            if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "AWindow"))
            {
                // An empty AWindow leaves aWindow unchanged, because its attributes are not read
                // here.
                if (reader.IsEmptyElement)
                {
                    reader.Skip();
                }
                else
                {
	                // Only child elements are processed. Attributes of AWindow, such as those in
	                // the header comment, are not read by this method.
	                reader.ReadStartElement("AWindow");

		            while (reader.MoveToContent() != XmlNodeType.EndElement)
		            {
			            if (reader.NodeType == XmlNodeType.Element)
			            {
				            // AWindowAnalyzeTable fills aWindow from each child it recognises.
				            // Anything it declines is skipped.
				            if (!AWindowAnalyzeTable.Analyze(reader,aWindow))
				            {
								reader.Skip();
				            }
			            }
			            else
			            {
				            reader.Skip();
			            }
		            }

                    // Consumes </AWindow>, so ReadWindow's loop continues on the next sibling.
                    reader.ReadEndElement();
                }
            }
		}
		
		//========================================================================
		// Effect読み込み
		//========================================================================
		protected void ReadEffect(SafeXmlTextReader reader)
		{
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <Effect ID="XXX" >
            //  ・    ・
            // 
            //  ・    ・
            //  ・    ・
            //  ・    ・

            // <CompositionObjectIDList>    0
            // <CompositionObjectIDRef Index="XX" Link="X000" />
            // </CompositionObjectIDList>

            // <BackColorInfo>    0
            //  ･   ･
            // </BackColorInfo>
        
        
            // </Effect>
            //========================================================================
			if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "Effect"))
			{
                // Effect reads only the ID attribute; -1 is kept when it is missing.
                long		id = -1L;

				if (reader.MoveToAttribute("ID"))
					id = XmlConvert.ToInt64(reader.Value);				

				// Filled by EffectAnalyzeTable, the composition-object list and the back-color
				// reader.
				DbEffect			dbEffect	= new DbEffect();
				dbEffect.SetId(id);

				reader.MoveToElement();
				reader.ReadStartElement("Effect");

				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// The table gets each child first; the branches below see only what it
						// declines.
						if (!EffectAnalyzeTable.Analyze(reader,dbEffect))
						{
							//========================================================================
							// CompositionObjectIDList
							//========================================================================
							if (string.Equals(reader.Name, "CompositionObjectIDList"))
							{
								ArrayList	idList = new ArrayList();
				
								// Same helper and element names as in ReadPGDisplaySet, so both
								// read composition-object lists identically.
								InternalReadIDList(reader, "CompositionObjectIDList", "CompositionObjectIDRef", idList);
				
								foreach (long val in idList)
								{	
									dbEffect.AddCompositionObjectId(val);				
								}
							}
							//========================================================================
							// BackColorInfo
							//========================================================================
							else if (string.Equals(reader.Name, "BackColorInfo"))
							{
								// As in ReadIGPage, BackColorInfo is read into a new object that
								// is attached even when it holds no palette.
								DbBackColorInfo			dbBackColorInfo	= new DbBackColorInfo();

								ReadBackColorInfo(reader, dbBackColorInfo);
								dbEffect.SetBackColorInfo(dbBackColorInfo);
							}
							else
							{
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}

				// Conversion runs after the list and the back-color data are applied.
				ConvertDateTime(dbEffect);
				// Stored before </Effect> is consumed.
				m_dataSetAccessor.SetDbEffect(dbEffect);

				reader.ReadEndElement();
			}
		}
		
		//========================================================================
		// Composition読み込み
		//========================================================================
		protected void ReadComposition(SafeXmlTextReader reader)
		{
            //========================================================================
            // という構造を処理する
            // 
            // 
            // <Composition ID="XXX">     
            //  ･   ･

            // <CompositionInfo>
            //  -
            //  ･
            // </CompositionInfo>

            //  ･   ･

            // <Cropping>
            //  -
            //  ･
            // </Cropping>

            //  ･
            //  ･
            //  ･
            //  ･
        
        
            // </Composition>
            //========================================================================
			if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "Composition"))
			{
                // Composition reads only the ID attribute; -1 is kept when it is missing.
                long		id = -1L;

				if (reader.MoveToAttribute("ID"))
					id = XmlConvert.ToInt64(reader.Value);				

				// Filled by CompositionAnalyzeTable and by the two content readers below.
				DbComposition			dbComposition	= new DbComposition();
				dbComposition.SetId(id);

				reader.MoveToElement();
				reader.ReadStartElement("Composition");

				while (reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// CompositionInfo and Cropping are handled here only when
						// CompositionAnalyzeTable returns false for them.
						if (!CompositionAnalyzeTable.Analyze(reader, dbComposition))
						{
							//========================================================================
							// CompositionInfo
							//========================================================================
							if (string.Equals(reader.Name, "CompositionInfo"))
							{
                                // An empty CompositionInfo is skipped, since there is no inner
                                // content and no end tag to consume.
                                if (reader.IsEmptyElement)
                                {
                                    reader.Skip();
                                }
                                else
                                {
    					            // The wrapper's start tag is consumed here and its end tag
    					            // below, so the content reader deals with inner nodes only.
    					            reader.ReadStartElement("CompositionInfo");

    								// ReadContentOfCompositionInfo writes into the same
    								// dbComposition and must stop on </CompositionInfo>.
    								// ReadEndElement throws XmlException if the reader is left on
    								// any other element.
    								ReadContentOfCompositionInfo(reader, dbComposition);

    					            // Closes CompositionInfo; the outer loop then resumes on the
    					            // next child of Composition.
    					            reader.ReadEndElement();
                                }
							}
							//========================================================================
							// Cropping
							//========================================================================
							else if (string.Equals(reader.Name, "Cropping"))
							{
                                // Same handling as CompositionInfo: an empty Cropping element is
                                // skipped whole.
                                if (reader.IsEmptyElement)
                                {
                                    reader.Skip();
                                }
                                else
                                {
    					            reader.ReadStartElement("Cropping");

    								// ReadContentOfCropping also fills dbComposition and has to
    								// leave the reader on </Cropping> for the next call to
    								// succeed.
    								ReadContentOfCropping(reader, dbComposition);

    					            reader.ReadEndElement();
                                }
							}
							else
							{
								reader.Skip();
							}
						}
					}
					else
					{
						reader.Skip();
					}
				}

				// Conversion runs after the composition-info and cropping content have been read.
				ConvertDateTime(dbComposition);
				// Stored before </Composition> is consumed, so a failure on the end tag leaves it
				// already stored.
				m_dataSetAccessor.SetDbComposition(dbComposition);

				reader.ReadEndElement();
			}
		}
		#endregion
	}
}
