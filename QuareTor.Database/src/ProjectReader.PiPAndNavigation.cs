/*
 * Parses several sections of a project XML stream with a forward-only reader and turns them into
 * DataSet objects such as DbPiPMetadataBlock, DbSkInfo, DbTitle, DbMovieObject and CmdList, which
 * are handed to m_dataSetAccessor. Each reader method first checks that the reader is on its
 * expected element and returns without consuming it otherwise, so a caller can try several readers
 * in turn. When the element matches, the method consumes all of it up to and including its end
 * tag. Nesting is handled by descending calls: a block method loops over its children and passes
 * each recognised child to a child reader, which either fills an object passed in by its parent or
 * builds its own and stores it. Unknown elements and non-element nodes are passed over with Skip,
 * and at several levels each child is first offered to an AnalyzeTable class, whose false result
 * means the element was not taken.
 */
using System;
using System.Xml;
using QuareTor.Database.DataSet;
using System.Collections;

namespace QuareTor.Database
{
	public partial class ProjectReader
	{
		/// <summary>
		/// Reads only the wrapper around PiPMetadata elements; the block itself produces no object,
		/// because each ReadPiPMetadata call stores its own result.
		/// </summary>
		protected void ReadPiPMetadataBlock(SafeXmlTextReader reader)
		{
			// The guard leaves the reader where it is on a mismatch, so this method can be tried
			// against whatever node comes next without disturbing it.
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "PiPMetadata_Block")))
				return;

			// A self-closing element has no EndElement node, so after ReadStartElement the loop
			// would run on into the following siblings; Skip consumes it in one step instead.
			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}
			
			reader.ReadStartElement("PiPMetadata_Block");
			// The loop stops at this element's end tag; every branch must advance the reader,
			// through a child reader or Skip, or the loop would never leave the current node.
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					if (string.Equals(reader.Name, "PiPMetadata"))
					{
						ReadPiPMetadata(reader);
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
		
		/// <summary>
		/// Builds one DbPiPMetadataBlock from the ID attribute and the children, and stores it in
		/// the accessor only once every child, including all loop headers, has been attached.
		/// </summary>
		protected void ReadPiPMetadata(SafeXmlTextReader reader)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "PiPMetadata")))
				return;

			long id = -1;
			// A missing ID leaves -1; a present but non-numeric ID makes XmlConvert.ToInt64 throw
			// a FormatException, which ends the read.
			if (reader.MoveToAttribute("ID"))
				id = XmlConvert.ToInt64(reader.Value);

			DbPiPMetadataBlock pipMetadata = new DbPiPMetadataBlock();
			pipMetadata.SetId(id);
			// MoveToAttribute leaves the reader on an attribute node; this returns it to the
			// owning element so ReadStartElement acts on the element itself.
			reader.MoveToElement();
			
			reader.ReadStartElement("PiPMetadata");
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					// The analyze table gets the first chance at each child; the element names
					// below are checked only when it returns false.
					if (!PiPMetadataBlockAnalyzeTable.Analyze(reader, pipMetadata))
					{
						if (string.Equals(reader.Name, "LoopPiPMetadataBlockHeader"))
						{
							ReadLoopPiPMetadataHeader(reader, pipMetadata);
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

			m_dataSetAccessor.SetDbPiPMetadataBlock(pipMetadata);

			reader.ReadEndElement();
		}
		
		/// <summary>
		/// Turns each PiPMetadataBlockHeader child into a new header object and appends it to
		/// pipMetadata, so headers keep their document order.
		/// </summary>
		protected void ReadLoopPiPMetadataHeader(SafeXmlTextReader reader, DbPiPMetadataBlock pipMetadata)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "LoopPiPMetadataBlockHeader")))
				return;
			
			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}
			
			reader.ReadStartElement("LoopPiPMetadataBlockHeader");
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					if (string.Equals(reader.Name, "PiPMetadataBlockHeader"))
					{
						// The header is created here and appended after ReadPiPMetadataHeader
						// returns, so a self-closing header element is still added, holding only
						// its default values.
						DbPiPMetadataBlockHeader metadataHeader = new DbPiPMetadataBlockHeader();
						ReadPiPMetadataHeader(reader, metadataHeader);
						
						pipMetadata.AddLoopPiPMetadataBlockHeader(metadataHeader);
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

		/// <summary>
		/// Fills the header passed in: fields come from PiPMetadataHeaderAnalyzeTable, and each
		/// PiPMetadataBlockData child becomes a data object appended to the header in document
		/// order.
		/// </summary>
		protected void ReadPiPMetadataHeader(SafeXmlTextReader reader, DbPiPMetadataBlockHeader metadataHeader)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "PiPMetadataBlockHeader")))
				return;

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}
			
			reader.ReadStartElement("PiPMetadataBlockHeader");
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					if (!PiPMetadataHeaderAnalyzeTable.Analyze(reader, metadataHeader))
					{
						if (string.Equals(reader.Name, "PiPMetadataBlockData"))
						{
							DbPiPMetadataBlockData metadataData = new DbPiPMetadataBlockData();
							ReadPiPMetadataData(reader, metadataData);
							
							metadataHeader.AddLoopPiPMetadataBlockData(metadataData);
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

			reader.ReadEndElement();
		}
		
		/// <summary>
		/// Innermost PiP level: every field comes from PiPMetadataDataAnalyzeTable, and any child
		/// the table does not take is skipped.
		/// </summary>
		protected void ReadPiPMetadataData(SafeXmlTextReader reader, DbPiPMetadataBlockData metadataData)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "PiPMetadataBlockData")))
				return;
			
			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}


			reader.ReadStartElement("PiPMetadataBlockData");
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					if (!PiPMetadataDataAnalyzeTable.Analyze(reader, metadataData))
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
		
		/// <summary>
		/// Forwards each SKBs child to ReadSKBs, which builds and stores its own DbSkInfo, so two
		/// SKBs children lead to two SetDbSkInfo calls.
		/// </summary>
		protected void ReadSkInfoBlock(SafeXmlTextReader reader)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "SK_Info")))
				return;

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}
			
			reader.ReadStartElement("SK_Info");
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					if (string.Equals(reader.Name, "SKBs"))
					{
						ReadSKBs(reader);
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
		
		protected void ReadSKBs(SafeXmlTextReader reader)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "SKBs")))
				return;

			// When sk_map is absent, null is what reaches SetSkMap; count defaults to 0.
			string skMap = null;
			int count = 0;

			if (reader.MoveToAttribute("count"))
				count = XmlConvert.ToInt32(reader.Value);
			if (reader.MoveToAttribute("sk_map"))
				skMap = reader.Value;
			
			DbSkInfo skInfo = new DbSkInfo();
			skInfo.SetSkMap(skMap);
			
			// Returning to the element matters for both branches below: ReadStartElement and Skip
			// must act on the SKBs element, not on the attribute last visited.
			reader.MoveToElement();

			// The count attribute only decides whether children are read at all; it does not limit
			// how many. With count="2" and three SKB children, all three are read, while a missing
			// or zero count skips the whole element even if SKB children exist.
			if (count != 0)
			{
				reader.ReadStartElement("SKBs");
				while ((reader.MoveToContent() != XmlNodeType.EndElement))
				{
					if ((reader.NodeType == XmlNodeType.Element))
					{
						if (string.Equals(reader.Name, "SKB"))
						{
							ReadSkb(reader, skInfo);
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
			else
			{
				reader.Skip();
			}

			// The DbSkInfo is stored in both branches, so a skipped SKBs element still records its
			// sk_map with an empty SKB list.
			m_dataSetAccessor.SetDbSkInfo(skInfo);


		}

		/// <summary>
		/// Builds a DbSkb from four attributes, each defaulting to -1 when absent;
		/// start_sk_playlist_bdid is parsed as int while the other two references are parsed as
		/// long.
		/// </summary>
		protected void ReadSkb(SafeXmlTextReader reader, DbSkInfo skInfo)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "SKB")))
				return;
		  
			int id = -1;
			long basePlaylistId = -1;
			int startSkPlaylistId = -1;
			long skbFolderId = -1;
			
			// 属性読み込み
			if (reader.MoveToAttribute("id"))
			{
				id = XmlConvert.ToInt32(reader.Value);
			}
			if (reader.MoveToAttribute("base_playlist_id_ref"))
			{
				basePlaylistId = XmlConvert.ToInt64(reader.Value);
			}
			if (reader.MoveToAttribute("start_sk_playlist_bdid"))
			{
				startSkPlaylistId = XmlConvert.ToInt32(reader.Value);
			}
			if (reader.MoveToAttribute("skb_folder_id_ref"))
			{
				skbFolderId = XmlConvert.ToInt64(reader.Value);
			}
			
			DbSkb skb = new DbSkb();
			skb.SetId(id);
			skb.SetBasePlaylistIdRef(basePlaylistId);
			skb.SetStartSkPlaylistIdRef(startSkPlaylistId);
			skb.SetSkbFolderIdRef(skbFolderId);
			
			reader.MoveToElement();
		
			// 要素読み込み
			reader.ReadStartElement("SKB");
			
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					if (string.Equals(reader.Name, "Segment"))
					{
						ReadSegment(reader, skb);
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

			// The SKB is attached to skInfo only after all its segments have been read, so skInfo
			// never holds a partly built entry.
			skInfo.AddSkbList(skb);

			reader.ReadEndElement();
	  }

		/// <summary>
		/// Builds a DbSegment from its id and base_playitem_id_ref attributes, each defaulting to
		/// -1, then adds one variant per Variant child through ReadVariant.
		/// </summary>
		protected void ReadSegment(SafeXmlTextReader reader, DbSkb skb)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "Segment")))
				return;
		  
			int id = -1;
			long basePlayitemId = -1;
			
			// 属性読み込み
			if (reader.MoveToAttribute("id"))
			{
				id = XmlConvert.ToInt32(reader.Value);
			}
			if (reader.MoveToAttribute("base_playitem_id_ref"))
			{
				basePlayitemId = XmlConvert.ToInt64(reader.Value);
			}
			
			DbSegment segment = new DbSegment();
			segment.SetId(id);
			segment.SetBasePlayitemIdRef(basePlayitemId);

			reader.MoveToElement();
		
			// 要素読み込み
			reader.ReadStartElement("Segment");
			
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					if (string.Equals(reader.Name, "Variant"))
					{
						ReadVariant(reader, segment);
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
			
			skb.AddSegmentList(segment);


			reader.ReadEndElement();
		}

		/// <summary>
		/// Builds a DbVariant from its id attribute plus two kinds of child element: a single
		/// clip_info_id_ref whose text is parsed as long, and a multi_angle list of references.
		/// </summary>
		protected void ReadVariant(SafeXmlTextReader reader, DbSegment segment)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "Variant")))
				return;
		  
			int id = -1;
			
			// 属性読み込み
			if (reader.MoveToAttribute("id"))
			{
				id = XmlConvert.ToInt32(reader.Value);
			}
			
			DbVariant itemInfo = new DbVariant();
			itemInfo.SetId(id);

			reader.MoveToElement();
		
			// 要素読み込み
			reader.ReadStartElement("Variant");
			
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					if (string.Equals(reader.Name, "clip_info_id_ref"))
					{
						// If clip_info_id_ref appears more than once, each later value is passed
						// to SetClipInfoIdRef again, after the earlier one.
						itemInfo.SetClipInfoIdRef(XmlConvert.ToInt64(InternalReadElementString(reader)));
					}
					else if (string.Equals(reader.Name, "multi_angle"))
					{
						ArrayList multiAngles = new ArrayList();
						// The foreach unboxes every entry as long, so InternalReadIDList must fill
						// the list with boxed long values; any other type throws
						// InvalidCastException. The entries are added in list order.
						InternalReadIDList(reader, "multi_angle", "clip_info_id_ref", multiAngles);
						
						foreach(long clipInfoIdRef in multiAngles)
							itemInfo.AddMultiAngleList(clipInfoIdRef);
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
			
			segment.AddVariantList(itemInfo);

			reader.ReadEndElement();
		}
		

		/// <summary>
		/// There is no loop here: the four readers run once in this fixed order, and each returns
		/// without consuming if its element is not current. Any of them may be missing, but order
		/// matters: with FirstPlayback, Title_Block, TopMenu, MovieObject_Block, ReadTopMenu passes
		/// over Title_Block, ReadTitleBlock reads it, ReadMovieObjectBlock meets TopMenu and
		/// returns, and ReadEndElement then faces TopMenu's start tag instead of the end tag it
		/// expects.
		/// </summary>
		protected void ReadIndexBlock(SafeXmlTextReader reader)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "Index_Block")))
				return;

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}
			
			// 要素読み込み
			reader.ReadStartElement("Index_Block");
			
			ReadFirstPlayback(reader);
			ReadTopMenu(reader);	
			ReadTitleBlock(reader);
			ReadMovieObjectBlock(reader);

			reader.ReadEndElement();
		}
		
		/// <summary>
		/// Reads ID as long and BDID as int, both defaulting to -1, and UpdateFlag through
		/// XmlConvert.ToBoolean, which accepts "true", "false", "1" and "0" and defaults to false
		/// here.
		/// </summary>
		protected void ReadFirstPlayback(SafeXmlTextReader reader)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "FirstPlayback")))
				return;
			
			// 属性読み込み
			long id = -1;
			int bdId = -1;
			bool isUpdate = false;
			
			if (reader.MoveToAttribute("ID"))
			{
				id = XmlConvert.ToInt64(reader.Value);
			}
			if (reader.MoveToAttribute("BDID"))
			{
				bdId = XmlConvert.ToInt32(reader.Value);
			}
			if (reader.MoveToAttribute("UpdateFlag"))
			{
				isUpdate = XmlConvert.ToBoolean(reader.Value);
			}
			
			DbFirstPlayback indexElement = new DbFirstPlayback();
			indexElement.SetId(id);
			indexElement.SetBdId(bdId);
			indexElement.SetIsUpdate(isUpdate);
			
			reader.MoveToElement();
			
			// 要素読み込み
			reader.ReadStartElement("FirstPlayback");
			
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					//非選択フィールドの読み込みはAnalyzeTableのみ行う様にする。
					if (!FirstPlaybackAnalyzeTable.Analyze(reader, indexElement))
					{
						// These named editor elements end up skipped, just like any other element
						// the table does not take.
						if (string.Equals(reader.Name, "BD-J_EditorProjectName")
							|| string.Equals(reader.Name, "BD-J_EditorRootFolderPath")
							|| string.Equals(reader.Name, "BD-J_EditorWorkspaceFolderPath")
							|| string.Equals(reader.Name, "TeatroProjectName")
							|| string.Equals(reader.Name, "TeatroRootFolderPath")
							|| string.Equals(reader.Name, "TeatroWorkspaceFolderPath"))
						{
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
			
			// The name is always this literal, set after the children are read, not taken from the
			// XML.
			indexElement.SetName("FirstPlayback");
	   
			 
			m_dataSetAccessor.SetDbFirstPlayback(indexElement);

			reader.ReadEndElement();
		}
		
		/// <summary>
		/// Same shape as ReadFirstPlayback, but produces a DbTopMenu and passes it to SetDbTopMenu.
		/// </summary>
		protected void ReadTopMenu(SafeXmlTextReader reader)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "TopMenu")))
				return;
			
			// 属性読み込み
			long id = -1;
			int bdId = -1;
			bool isUpdate = false;
			
			if (reader.MoveToAttribute("ID"))
			{
				id = XmlConvert.ToInt64(reader.Value);
			}
			if (reader.MoveToAttribute("BDID"))
			{
				bdId = XmlConvert.ToInt32(reader.Value);
			}
			if (reader.MoveToAttribute("UpdateFlag"))
			{
				isUpdate = XmlConvert.ToBoolean(reader.Value);
			}
			
			DbTopMenu indexElement = new DbTopMenu();
			indexElement.SetId(id);
			indexElement.SetBdId(bdId);
			indexElement.SetIsUpdate(isUpdate);
			
			reader.MoveToElement();
			
			// 要素読み込み
			reader.ReadStartElement("TopMenu");
			
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					//非選択フィールドの読み込みはAnalyzeTableのみ行う様にする。
					if (!TopMenuAnalyzeTable.Analyze(reader, indexElement))
					{
						if (string.Equals(reader.Name, "BD-J_EditorProjectName")
							|| string.Equals(reader.Name, "BD-J_EditorRootFolderPath")
							|| string.Equals(reader.Name, "BD-J_EditorWorkspaceFolderPath")
							|| string.Equals(reader.Name, "TeatroProjectName")
							|| string.Equals(reader.Name, "TeatroRootFolderPath")
							|| string.Equals(reader.Name, "TeatroWorkspaceFolderPath"))
						{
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
			
			indexElement.SetName("TopMenu");
	   
			m_dataSetAccessor.SetDbTopMenu(indexElement);

			reader.ReadEndElement();
		}
		
		/// <summary>
		/// Each Title child is read and stored by ReadTitle; this block only walks them.
		/// </summary>
		protected void ReadTitleBlock(SafeXmlTextReader reader)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "Title_Block")))
				return;

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}
			
			// 要素読み込み
			reader.ReadStartElement("Title_Block");
			
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					if (string.Equals(reader.Name, "Title"))
					{
						ReadTitle(reader);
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
		
		/// <summary>
		/// Unlike FirstPlayback and TopMenu, BDID is stored as the title number, and a missing BDID
		/// gives 0 rather than -1.
		/// </summary>
		protected void ReadTitle(SafeXmlTextReader reader)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "Title")))
				return;
			
			int number = 0;
			long id = -1;
			bool isUpdate = false;
			
			// 属性読み込み
			if (reader.MoveToAttribute("ID"))
			{
				id = XmlConvert.ToInt64(reader.Value);
			}
			if (reader.MoveToAttribute("BDID"))
			{
				number = XmlConvert.ToInt32(reader.Value);
			}
			if (reader.MoveToAttribute("UpdateFlag"))
			{
				isUpdate = XmlConvert.ToBoolean(reader.Value);
			}
			
			DbTitle title = new DbTitle();
			title.SetId(id);
			title.SetNumber(number);
			title.SetIsUpdate(isUpdate);
		
			reader.MoveToElement();
			
			// 要素読み込み
			reader.ReadStartElement("Title");
			
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{

					if (!TitleAnalyzeTable.Analyze(reader, title))
					{
						if (string.Equals(reader.Name, "BD-J_EditorProjectName")
							|| string.Equals(reader.Name, "BD-J_EditorRootFolderPath")
							|| string.Equals(reader.Name, "BD-J_EditorWorkspaceFolderPath")
							|| string.Equals(reader.Name, "TeatroProjectName")
							|| string.Equals(reader.Name, "TeatroRootFolderPath")
							|| string.Equals(reader.Name, "TeatroWorkspaceFolderPath"))
						{		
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
			
			// After all children are read, a title whose IsTitleMobjIdRefFlg is false is marked
			// for update, even when UpdateFlag was false or absent.
			if (title.IsTitleMobjIdRefFlg() == false)
				title.SetIsUpdate(true);

			// Every title read here gets the same parent folder id, whatever the XML contains.
			title.SetParentFolderId(-3);
			m_dataSetAccessor.SetDbTitle(title);

			reader.ReadEndElement();
		}
		
		protected void ReadMovieObjectBlock(SafeXmlTextReader reader)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "MovieObject_Block")))
				return;

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}
			
			// 要素読み込み
			reader.ReadStartElement("MovieObject_Block");
			
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					if (string.Equals(reader.Name, "MovieObject"))
					{
						ReadMovieObject(reader);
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
		
		/// <summary>
		/// Builds a DbMovieObject in the same way as ReadTitle (BDID into number, default 0),
		/// taking all child fields from MovieObjectAnalyzeTable and skipping the rest.
		/// </summary>
		protected void ReadMovieObject(SafeXmlTextReader reader)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "MovieObject")))
				return;
			
			int number = 0;
			long id = -1;
			bool isUpdate = false;
			
			// 属性読み込み
			if (reader.MoveToAttribute("ID"))
			{
				id = XmlConvert.ToInt64(reader.Value);
			}
			if (reader.MoveToAttribute("BDID"))
			{
				number = XmlConvert.ToInt32(reader.Value);
			}
			if (reader.MoveToAttribute("UpdateFlag"))
			{
				isUpdate = XmlConvert.ToBoolean(reader.Value);
			}
			
			DbMovieObject movieObject = new DbMovieObject();
			movieObject.SetId(id);
			movieObject.SetNumber(number);
			movieObject.SetIsUpdate(isUpdate);
			
			reader.MoveToElement();
			
			// 要素読み込み
			reader.ReadStartElement("MovieObject");
			
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					if (!MovieObjectAnalyzeTable.Analyze(reader, movieObject))
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}
			
			m_dataSetAccessor.SetDbMovieObject(movieObject);

			reader.ReadEndElement();
		}
		
		
		/// <summary>
		/// Walks the CmdList children; each ReadCmdList call stores its own list through the
		/// accessor.
		/// </summary>
		protected void ReadCmdListBlock(SafeXmlTextReader reader)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "CmdList_Block")))
				return;

			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}
			
			// 要素読み込み
			reader.ReadStartElement("CmdList_Block");
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					if (string.Equals(reader.Name, "CmdList"))
					{
						ReadCmdList(reader);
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
		
		/// <summary>
		/// Builds a CmdList from ID (long, default -1), Name (default empty string) and
		/// MovieOrButton (int, default 0), then fills it from the table and from the CmdInfo and
		/// LabelInfo children.
		/// </summary>
		protected void ReadCmdList(SafeXmlTextReader reader)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "CmdList")))
				return;
			
			long id = -1;
			string name = "";
			int movieOrBurron = 0;
			
			// 属性読み込み
			if (reader.MoveToAttribute("ID"))
			{
				id = XmlConvert.ToInt64(reader.Value);
			}
			if (reader.MoveToAttribute("Name"))
			{
				name = reader.Value;
			}
			if (reader.MoveToAttribute("MovieOrButton"))
			{
				movieOrBurron = XmlConvert.ToInt32(reader.Value);
			}
			
			CmdList cmdList = new CmdList();
			cmdList.SetId(id);
			cmdList.SetName(name);
			cmdList.SetMovieOrBurron(movieOrBurron);
			
			reader.MoveToElement();
			
			// 要素読み込み
			reader.ReadStartElement("CmdList");
			
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					if (!CmdListAnalyzeTable.Analyze(reader, cmdList))
					{
						if (string.Equals(reader.Name, "CmdInfo"))
						{
							// Commands are first collected into a temporary list, then handed to
							// SetCmd one at a time in document order.
							ArrayList cmds = new ArrayList();
							ReadContentOfCmdInfo(reader, cmds);
							
							foreach(Cmd cmd in cmds)
							{
								cmdList.SetCmd(cmd);
							}
						}
						else if (string.Equals(reader.Name, "LabelInfo"))
						{
							// Label entries follow the same pattern: ReadContentOfLabelInfo fills
							// a temporary list, and each entry is added through AddLabelInfo in
							// order.
							ArrayList labelInfos = new ArrayList();
							ReadContentOfLabelInfo(reader, labelInfos);
							
							foreach(LabelInfo labelInfo in labelInfos)
							{
								cmdList.AddLabelInfo(labelInfo);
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

			m_dataSetAccessor.SetCmdList(cmdList);

			reader.ReadEndElement();
		}
		
		/// <summary>
		/// Appends one Cmd per Cmd child to the caller's list; a non-matching or self-closing
		/// CmdInfo leaves the list unchanged.
		/// </summary>
		protected void ReadContentOfCmdInfo(SafeXmlTextReader reader, ArrayList cmds)
		{
			if ((reader.MoveToContent() != XmlNodeType.Element) || !(string.Equals(reader.Name, "CmdInfo")))
				return;


			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}
			reader.ReadStartElement("CmdInfo");
			
			while ((reader.MoveToContent() != XmlNodeType.EndElement))
			{
				if ((reader.NodeType == XmlNodeType.Element))
				{
					if (string.Equals(reader.Name, "Cmd"))
					{
						// A new Cmd is created for each element and filled by ReadCmd before it is
						// added, so every list entry is a separate object.
						Cmd command = new Cmd();
						this.ReadCmd(reader, command);
						
						cmds.Add(command);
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
