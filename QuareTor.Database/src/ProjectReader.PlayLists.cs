/*
 * Builds DataSet records from the play-list sections of a project XML stream: dialog
 * presentations, dialog regions, region subtitles, folder trees, play lists and play items,
 * including their multi-angle and STN table sub-blocks. Each reader first checks that the reader
 * sits on its own element and otherwise returns without reading. It then reads the ID-style
 * attributes and walks the child elements in a MoveToContent loop. Known children go first to a
 * shared analyze table, then to the method's own branches or nested helpers, and anything else is
 * skipped. The finished object is stored through m_dataSetAccessor and the closing tag is
 * consumed, so the caller resumes at the next sibling.
 */
using System;
using System.Collections;
using System.Xml;
using QuareTor.Common;
using QuareTor.Database.DataSet;

namespace QuareTor.Database
{
	/// <summary>
	/// プロジェクトを解析するクラス。
	/// </summary>
	public partial class ProjectReader
	{
		#region DialogPresentationの読み込み
		/// <summary>
		/// DialogPresentationを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		protected void ReadDialogPresentation( SafeXmlTextReader reader )
		{
			// MoveToContent skips whitespace, comments and processing instructions first. If the
			// node it lands on is not a DialogPresentation element, nothing is read and the reader
			// is left where it is.
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "DialogPresentation" ) ) {
				// IDを取得します。
				long  id = -1;
				if ( reader.MoveToAttribute( "ID" ) ) {
					id = XmlConvert.ToInt64( reader.Value );
				}

				DbDialogPresentation  item = new DbDialogPresentation();
				item.SetId( id );

				// MoveToAttribute left the reader on the attribute node, so it is returned to the
				// owning element before the start tag is consumed.
				reader.MoveToElement();

				reader.ReadStartElement( "DialogPresentation" );
				
				// The loop stops at the parent's end tag. Every pass has to move the reader
				// forward, so when Analyze returns true it must already have read past the
				// element, or the loop would never end.
				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					// Text or CDATA between children carries no data here and is skipped.
					if ( reader.NodeType != XmlNodeType.Element ) {
						reader.Skip();
						continue;
					}

					// The analyze table gets the first chance at every child. Only the names it
					// rejects (returns false for) reach the explicit branches below.
					if ( !DialogPresentationAnalyzeTable.Analyze( reader, item ) ) {
						if ( string.Equals( reader.Name, "DialogRegionIDList" ) ) {
							// InternalReadIDList collects the child reference IDs into this list.
							// The foreach unboxes each entry as long, so an entry of any other
							// boxed type would throw InvalidCastException.
							ArrayList  idList = new ArrayList();
							InternalReadIDList( reader, "DialogRegionIDList", "DialogRegionIDRef", idList );
							foreach ( long  id2 in idList ) {
								item.AddDialogRegionId( id2 );
							}
						}
						else if ( string.Equals( reader.Name, "BackColorInfo" ) ) {
							// The back-color data is read into a fresh object and then attached,
							// so the item receives it only after the whole BackColorInfo element
							// has been parsed.
							DbBackColorInfo  info = new DbBackColorInfo();
							ReadBackColorInfo( reader, info );
							item.SetBackColorInfo( info );
						}
						else {
							reader.Skip();
						}
					}
				}

				// Runs once on the fully populated item, after all children have been read and
				// before it is stored.
				ConvertDateTime( item );

				// 取得したデータをDataSetに格納します。
				m_dataSetAccessor.SetDbDialogPresentation( item );

				// Consumes </DialogPresentation>, which the loop above stopped on.
				reader.ReadEndElement();
			}
		}
		#endregion

		#region DialogRegionの読み込み
		/// <summary>
		/// DialogRegionを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		protected void ReadDialogRegion( SafeXmlTextReader reader )
		{
			// Same pattern as ReadDialogPresentation, but every child that
			// DialogRegionAnalyzeTable does not accept is skipped, because this element has no
			// nested blocks.
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "DialogRegion" ) ) {

				// IDを取得します。
				long  id = -1;
				// Missing ID leaves -1; malformed ID throws from XmlConvert.
				if ( reader.MoveToAttribute( "ID" ) ) {
					id = XmlConvert.ToInt64( reader.Value );
				}
				
				DbDialogRegion  item = new DbDialogRegion();
				item.SetId( id );

				reader.MoveToElement();

				reader.ReadStartElement( "DialogRegion" );
				
				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					if ( reader.NodeType != XmlNodeType.Element ) {
						reader.Skip();
						continue;
					}

					// A false return means the table does not handle this element name, and Skip
					// discards the element together with its subtree.
					if ( !DialogRegionAnalyzeTable.Analyze( reader, item ) ) {
						reader.Skip();
					}
				}

				// Applied only after all fields have been filled, just before the item is stored.
				ConvertDateTime( item );

				// 取得したデータをDataSetに格納します。
				m_dataSetAccessor.SetDbDialogRegion( item );

				reader.ReadEndElement();
			}
		}
		#endregion

		#region RegionSubtitleの読み込み
		/// <summary>
		/// RegionSubtitleを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		protected void ReadRegionSubtitle( SafeXmlTextReader reader )
		{
			// Mirrors ReadDialogRegion for RegionSubtitle elements, using
			// RegionSubtitleAnalyzeTable.
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "RegionSubtitle" ) ) {

				// IDを取得します。
				long  id = -1;
				if ( reader.MoveToAttribute( "ID" ) ) {
					id = XmlConvert.ToInt64( reader.Value );
				}
				
				DbRegionSubtitle  item = new DbRegionSubtitle();
				item.SetId( id );

				reader.MoveToElement();

				reader.ReadStartElement( "RegionSubtitle" );
				
				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					if ( reader.NodeType != XmlNodeType.Element ) {
						reader.Skip();
						continue;
					}

					// Unhandled child names are skipped whole, so unknown elements do not stop the
					// parse.
					if ( !RegionSubtitleAnalyzeTable.Analyze( reader, item ) ) {
						reader.Skip();
					}
				}

				ConvertDateTime( item );

				// 取得したデータをDataSetに格納します。
				m_dataSetAccessor.SetDbRegionSubtitle( item );

				reader.ReadEndElement();
			}
		}
		#endregion

		#region Folder_Blockの読み込み
		/// <summary>
		/// Folder_Blockを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		protected void ReadFolderBlock( SafeXmlTextReader reader )
		{
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "Folder_Block" ) ) {
				// An empty element has no end tag, so the ReadStartElement/ReadEndElement pair
				// below would fail. Skip consumes the single self-closing node instead.
				if ( reader.IsEmptyElement ) {
					reader.Skip();
					return;
				}

				// Each editor section below hands a fixed negative parent ID to its top-level
				// folders: DataEditor -1, StreamEditor -2, StreamClip -8, StreamSequenceKey -9.
				// Nested folders get their own parent's ID instead.
				reader.ReadStartElement( "Folder_Block" );
				
				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					if ( reader.NodeType != XmlNodeType.Element ) {
						reader.Skip();
						continue;
					}
					
					if ( string.Equals( reader.Name, "DataEditor" ) ) {
						// An empty section has no folders and no end tag, so it is skipped and the
						// loop continues with the next sibling.
						if ( reader.IsEmptyElement ) {
							reader.Skip();
							continue;
						}

						reader.ReadStartElement( "DataEditor" );

						// The reader is already inside <DataEditor>. ReadContentOfFolders stops on
						// </DataEditor>, and the next line consumes it.
						ReadContentOfFolders( reader, -1 );

						reader.ReadEndElement();
					}
					else if ( string.Equals( reader.Name, "StreamEditor" ) ) {
						if ( reader.IsEmptyElement ) {
							reader.Skip();
							continue;
						}

						reader.ReadStartElement( "StreamEditor" );

						ReadContentOfFolders( reader, -2 );

						reader.ReadEndElement();
					}
					else if ( string.Equals( reader.Name, "StreamClip" ) ) {
						if ( reader.IsEmptyElement ) {
							reader.Skip();
							continue;
						}

						reader.ReadStartElement( "StreamClip" );

						// For example, a top-level <Folder ID="7"> under StreamClip is stored with
						// parent ID -8.
						ReadContentOfFolders( reader, -8 );

						reader.ReadEndElement();
					}
					else if ( string.Equals( reader.Name, "StreamSequenceKey" ) ) {
						if ( reader.IsEmptyElement ) {
							reader.Skip();
							continue;
						}

						reader.ReadStartElement( "StreamSequenceKey" );

						// スプリットネーションの下位フォルダには、データ属性を持たないため、
						// 親IDのフォルダの下に格納されます。
						ReadContentOfFolders( reader, -9 );

						reader.ReadEndElement();
					}
					else {
						// Unknown sections inside Folder_Block are ignored.
						reader.Skip();
					}
				}
				
				// Consumes </Folder_Block> after all sections have been read.
				reader.ReadEndElement();
			}
		}
		#endregion
		
		#region Folderの読み込み
		/// <summary>
		/// Folderを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		/// <param name="parentID">フォルダーノード</param>
		protected void ReadContentOfFolders( SafeXmlTextReader reader, long parentID )
		{
			// The caller has already consumed the container's start tag. The loop reads sibling
			// Folder elements until the container's end tag and leaves that tag for the caller.
			while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
				if ( reader.NodeType != XmlNodeType.Element ) {
					reader.Skip();
					continue;
				}

				if ( string.Equals( reader.Name, "Folder" ) ) {
					// Every direct Folder child receives the same parentID. ReadFolderHierarchy
					// consumes the whole subtree, so the loop advances.
					ReadFolderHierarchy( reader, parentID );
				}
				else {
					reader.Skip();
				}
			}
		}
		#endregion

		#region フォルダ階層情報の読み込み
		/// <summary>
		/// フォルダ階層情報を読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		/// <param name="parentID">親ID</param>
		protected void ReadFolderHierarchy( SafeXmlTextReader reader, long parentID )
		{
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "Folder" ) ) {
				// Unlike the other readers, a Folder with no ID attribute defaults to 0 rather
				// than -1. A missing Name defaults to an empty string.
				long    id   = 0;
				string  name = "";

				if ( reader.MoveToAttribute( "ID" ) ) {
					id = XmlConvert.ToInt64( reader.Value );
				}
				if ( reader.MoveToAttribute( "Name" ) ) {
					name = reader.Value;
				}

				// The reader is returned from the Name or ID attribute to the element, so that
				// IsEmptyElement and ReadStartElement act on the Folder element.
				reader.MoveToElement();

				DbFolder  item = new DbFolder();
				item.SetId( id );
				item.SetName( name );
				// Example: <Folder ID="5"><Folder ID="6"/></Folder> inside DataEditor stores
				// folder 5 with parent -1 and folder 6 with parent 5.
				item.SetParentFolderId( parentID );

				// 取得したデータをDataSetに格納します。
				m_dataSetAccessor.SetDbFolder( item );

				// 子フォルダの読み込みへ。
				if ( !reader.IsEmptyElement ) {
					// The folder row has already been stored, so each parent reaches the DataSet
					// before any of its children. Recursion depth equals the folder nesting depth.
					reader.ReadStartElement( "Folder" );
					
					while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
						// Only nested Folder elements are read. Any other child, including text,
						// is skipped.
						if ( reader.NodeType != XmlNodeType.Element ||
							!string.Equals( reader.Name, "Folder" ) ) {
							reader.Skip();
							continue;
						}

						// 再帰処理で子フォルダを読み込みます。
						ReadFolderHierarchy( reader, id );
					}
					
					// Consumes this folder's </Folder> after all of its child folders.
					reader.ReadEndElement();
				}
				else {
					// おそらく必ず<Folder />にはなってないはず。
					reader.Skip();
				}
			}
		}
		#endregion

		#region PlayList_Blockの読み込み
		/// <summary>
		/// PlayList_Blockを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		protected void ReadPlayListBlock( SafeXmlTextReader reader )
		{
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "PlayList_Block" ) ) {
				// An empty PlayList_Block holds no play lists; Skip consumes it because there is
				// no end tag to pair with.
				if ( reader.IsEmptyElement ) {
					reader.Skip();
					return;
				}

				reader.ReadStartElement( "PlayList_Block" );
				
				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					if ( reader.NodeType != XmlNodeType.Element ) {
						reader.Skip();
						continue;
					}
					
					if ( string.Equals( reader.Name, "PlayList" ) ) {
						// ReadPlayList reads the whole PlayList element including its end tag,
						// which keeps this loop moving.
						ReadPlayList( reader );
					}
					else {
						reader.Skip();
					}
				}

				reader.ReadEndElement();
			}
		}
		#endregion
		
		#region PlayListの読み込み
		/// <summary>
		/// PlayListを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		protected void ReadPlayList( SafeXmlTextReader reader )
		{
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "PlayList" ) ) {
				// Defaults used when attributes are absent: ID -1, BDID number 0, update false and
				// IsUsedContent true.
				long  id          = -1;
				int   number      = 0;
				bool  update      = false;
				bool  usedContent = true;

				if ( reader.MoveToAttribute( "ID" ) ) {
					id = XmlConvert.ToInt64( reader.Value );
				}
				if ( reader.MoveToAttribute( "BDID" ) ) {
					number = XmlConvert.ToInt32( reader.Value );
				}
				if ( reader.MoveToAttribute( "UpdateFlag" ) ) {
					// XmlConvert.ToBoolean accepts only "true", "false", "1" or "0" (surrounding
					// whitespace allowed). Any other value throws FormatException.
					update = XmlConvert.ToBoolean( reader.Value );
				}
				if ( reader.MoveToAttribute( "IsUsedContent" ) ) {
					usedContent = XmlConvert.ToBoolean( reader.Value );
				}

				DbPlayList  item = new DbPlayList();;
				item.SetId( id );
				item.SetNumber( number );
				item.SetIsUpdate( update );
				item.SetIsUsedContent( usedContent );
				// PlayListType属性が記述されていなかった場合は、0で初期化する
				if( reader.MoveToAttribute( "PlayListType" ) ){
					item.SetPlayListType( XmlConvert.ToInt32( reader.Value ) );
				}else{
					item.SetPlayListType(0);
				}

				reader.MoveToElement();

				reader.ReadStartElement( "PlayList" );
				
				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					if ( reader.NodeType != XmlNodeType.Element ) {
						reader.Skip();
						continue;
					}

					// Fields known to PlayListAnalyzeTable are handled first. The branches below
					// cover nested lists and blocks that need their own readers.
					if ( !PlayListAnalyzeTable.Analyze( reader, item ) ) {
						if ( string.Equals( reader.Name, "AppInfoPlayList" ) ) {
							AppInfoPlayList  appInfoPlayList = new AppInfoPlayList();
							ReadAppInfoPlayList( reader, appInfoPlayList );
							item.SetAppInfoPlayList( appInfoPlayList );
						}
						else if ( string.Equals( reader.Name, "PlayItemIDList" ) ) {
							ArrayList  idList = new ArrayList();
							// The element name and child reference name are passed explicitly
							// because every ID list in the file uses a different pair. Here the
							// pair is PlayItemIDList and PlayItem_id_ref.
							InternalReadIDList( reader, "PlayItemIDList", "PlayItem_id_ref", idList );
							foreach ( long  id2 in idList ) {
								// The setter is called once for each ID, in document order.
								item.SetPlayItemIdList( id2 );
							}
						}
						else if ( string.Equals( reader.Name, "SubPathIDList" ) ) {
							ArrayList  idList = new ArrayList();
							InternalReadIDList( reader, "SubPathIDList", "SubPath_id_ref", idList );
							foreach ( long  id2 in idList ) {
								item.SetSubPathIdList( id2 );
							}
						}
						else if ( string.Equals( reader.Name, "PlayListMarkIDList" ) ) {
							ArrayList  idList = new ArrayList();
							InternalReadIDList( reader, "PlayListMarkIDList", "PL_Mark_id_ref", idList );
							foreach ( long  id2 in idList ) {
								item.SetPlMarkIdList( id2 );
							}
						}
						else if ( string.Equals( reader.Name, "ExtensionDataID" ) ) {
							// The extension block's children are written onto this same play list
							// object, not onto a separate record.
							ReadExtensionDataID( reader, item );
						}
						else {
							reader.Skip();
						}
					}
				}

				// 取得したデータをDataSetに格納します。
				m_dataSetAccessor.SetDbPlayList( item );
				
				// Consumes </PlayList> after the item has already been stored.
				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// AppInfoPlayListを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		/// <param name="appInfoPlayList">AppInfoPlayListへのポインタ</param>
		protected void ReadAppInfoPlayList( SafeXmlTextReader reader, AppInfoPlayList appInfoPlayList )
		{
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "AppInfoPlayList" ) ) {
				// An empty AppInfoPlayList leaves the caller's new object with its default values.
				if ( reader.IsEmptyElement ) {
					reader.Skip();
					return;
				}

				reader.ReadStartElement( "AppInfoPlayList" );
				
				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					if ( reader.NodeType != XmlNodeType.Element ) {
						reader.Skip();
						continue;
					}

					// Only AppInfoPlayListAnalyzeTable decides which children are kept. Everything
					// else is skipped.
					if ( !AppInfoPlayListAnalyzeTable.Analyze( reader, appInfoPlayList ) ) {
						reader.Skip();
					}
				}

				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// ExtensionDataIDを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		/// <param name="playList">PlayListへのポインタ</param>
		protected void ReadExtensionDataID( SafeXmlTextReader reader, DbPlayList playList )
		{
			// Reads the children of ExtensionDataID as if they were direct children of PlayList,
			// so both locations fill the same fields.
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "ExtensionDataID" ) ) {
				if ( reader.IsEmptyElement ) {
					reader.Skip();
					return;
				}

				reader.ReadStartElement( "ExtensionDataID" );
				
				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					if ( reader.NodeType != XmlNodeType.Element ) {
						reader.Skip();
						continue;
					}

					// playListの属性に代入する。
					if ( !PlayListAnalyzeTable.Analyze( reader, playList ) ) {
						reader.Skip();
					}
				}

				reader.ReadEndElement();
			}
		}
		#endregion

		#region PlayItemの読み込み
		/// <summary>
		/// PlayItem_Blockを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		protected void ReadPlayItemBlock( SafeXmlTextReader reader )
		{
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "PlayItem_Block" ) ) {
				// An empty block is skipped because it has no end tag and contains no play items.
				if ( reader.IsEmptyElement ) {
					reader.Skip();
					return;
				}

				reader.ReadStartElement( "PlayItem_Block" );
				
				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					if ( reader.NodeType != XmlNodeType.Element ) {
						reader.Skip();
						continue;
					}
					
					if ( string.Equals( reader.Name, "PlayItem" ) ) {
						// ReadPlayItem consumes the whole PlayItem element, including its end tag.
						ReadPlayItem( reader );
					}
					else {
						reader.Skip();
					}
				}

				reader.ReadEndElement();
			}
		}
		#endregion
		
		#region PlayItemの読み込み
		/// <summary>
		/// PlayItemを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		protected void ReadPlayItem( SafeXmlTextReader reader )
		{
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "PlayItem" ) ) {
				// Defaults are an ID of -1 and update false when the attributes are absent.
				long  id = -1;
				bool  update = false;

				if ( reader.MoveToAttribute( "ID" ) ) {
					id = XmlConvert.ToInt64( reader.Value );
				}
				if ( reader.MoveToAttribute( "UpdateFlag" ) ) {
					update = XmlConvert.ToBoolean( reader.Value );
				}

				DbPlayItem  item = new DbPlayItem();;
				item.SetId( id );
				item.SetIsUpdate( update );

				reader.MoveToElement();

				reader.ReadStartElement( "PlayItem" );
				
				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					if ( reader.NodeType != XmlNodeType.Element ) {
						reader.Skip();
						continue;
					}

					if ( !PlayItemAnalyzeTable.Analyze( reader, item ) ) {
						if ( string.Equals( reader.Name, "multi_angle_Block" ) ) {
							// A new MultiAngleBlock is filled by the helper and attached only
							// afterwards.
							MultiAngleBlock  multiAngleBlock = new MultiAngleBlock();
							ReadMultiAngleBlock( reader, multiAngleBlock );
							item.SetMultiAngleBlock( multiAngleBlock );
						}
						else if ( string.Equals( reader.Name, "STN_table" ) ) {
							// A bare STN_table element is skipped without being read. Only
							// STN_table_Block is parsed.
							reader.Skip();
						}
						else if ( string.Equals( reader.Name, "STN_table_Block" ) ) {
							// ReadSTNTable attaches the table to the item itself, so nothing is
							// set here.
							ReadSTNTable( reader, item );
						}
						else {
							reader.Skip();
						}
					}
				}

				// 取得したデータをDataSetに格納します。
				m_dataSetAccessor.SetDbPlayItem( item );

				reader.ReadEndElement();
			}
		}
		#endregion
		
		#region multi_angle_Blockの読み込み
		/// <summary>
		/// multi_angle_Blockを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		/// <param name="mab">MultiAngleBlockへのポインタ</param>
		protected void ReadMultiAngleBlock( SafeXmlTextReader reader, MultiAngleBlock mab )
		{
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "multi_angle_Block" ) ) {
				// With an empty block the caller's MultiAngleBlock is still attached, but it keeps
				// its default values.
				if ( reader.IsEmptyElement ) {
					reader.Skip();
					return;
				}

				reader.ReadStartElement( "multi_angle_Block" );
				
				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					// Only multi_clip_entries children are read. Every other node is skipped.
					if ( reader.NodeType != XmlNodeType.Element ||
							!string.Equals( reader.Name, "multi_clip_entries" ) ) {
						reader.Skip();
						continue;
					}

					if ( reader.IsEmptyElement ) {
						reader.Skip();
						continue;
					}

					reader.ReadStartElement( "multi_clip_entries" );

					// Several multi_clip_entries elements all write into the same MultiAngleBlock,
					// in document order.
					ReadContentOfMultiClipEntries( reader, mab );
					
					reader.ReadEndElement();
				}

				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// multi_clip_entriesの中身を読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		/// <param name="mab">MultiAngleBlockへのポインタ</param>
		protected void ReadContentOfMultiClipEntries( SafeXmlTextReader reader, MultiAngleBlock mab )
		{
			// The caller has consumed <multi_clip_entries>. The loop ends on its end tag, which
			// the caller then consumes.
			while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
				if ( reader.NodeType != XmlNodeType.Element ) {
					reader.Skip();
					continue;
				}

				if ( string.Equals( reader.Name, "is_seamless_angle_change" ) ) {
					// The element's text is converted with XmlConvert.ToBoolean, so any value
					// other than true/false/1/0 throws.
					mab.SetIsSeamlessAngleChange( XmlConvert.ToBoolean( InternalReadElementString( reader ) ) );
				}
				else if ( string.Equals( reader.Name, "Loop_angle" ) ) {
					// Each Loop_angle gets a fresh list, which is handed to SetAllAngle once all
					// of its angles have been read.
					ArrayList  angleList = new ArrayList();
					ReadLoopAngle( reader, angleList );

					mab.SetAllAngle( angleList );
				}
				else {
					reader.Skip();
				}
			}
		}

		/// <summary>
		/// Loop_angleを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		/// <param name="angleList">Angleを格納するリスト</param>
		protected void ReadLoopAngle( SafeXmlTextReader reader, ArrayList angleList )
		{
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "Loop_angle" ) ) {
				// An empty Loop_angle adds nothing, so the caller passes an empty list to
				// SetAllAngle.
				if ( reader.IsEmptyElement ) {
					reader.Skip();
					return;
				}

				reader.ReadStartElement( "Loop_angle" );

				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					if ( reader.NodeType != XmlNodeType.Element ||
							!string.Equals( reader.Name, "angle" ) ) {
						reader.Skip();
						continue;
					}
					
					// Empty angle elements are skipped and never added. Example: three <angle>
					// children, one of them self-closing, leave two entries in angleList.
					if ( reader.IsEmptyElement ) {
						reader.Skip();
						continue;
					}

					Angle  ang = new Angle();
					reader.ReadStartElement( "angle" );

					ReadContentOfAngle( reader, ang );

					reader.ReadEndElement();
					
					// The angle is added only after its end tag has been consumed, so entries keep
					// document order.
					angleList.Add( ang );
				}

				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// angleの中身を読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		/// <param name="ang">Angleへのポインタ</param>
		protected void ReadContentOfAngle( SafeXmlTextReader reader, Angle ang )
		{
			// The caller has already consumed <angle>. This loop stops on </angle> without
			// consuming it.
			while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
				if ( reader.NodeType != XmlNodeType.Element ) {
					reader.Skip();
					continue;
				}

				// AngleAnalyzeTable fills the Angle's fields; children it does not handle are
				// skipped.
				if ( !AngleAnalyzeTable.Analyze( reader, ang ) ) {
					reader.Skip();
				}
			}
		}
		#endregion

		#region STN_table_Blockの読み込み
		/// <summary>
		/// STN_table_Blockを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		/// <param name="playItem">PlayItemへのポインタ</param>
		protected void ReadSTNTable( SafeXmlTextReader reader, DbPlayItem playItem )
		{
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "STN_table_Block" ) ) {
				// For an empty block no table object is created and the play item's STN table is
				// never set.
				if ( reader.IsEmptyElement ) {
					reader.Skip();
					return;
				}

				// The table is built completely before it is attached to the play item.
				DbStnTableBlock  stnTable = new DbStnTableBlock();

				reader.ReadStartElement( "STN_table_Block" );
				
				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					if ( reader.NodeType != XmlNodeType.Element ) {
						reader.Skip();
						continue;
					}
					
					// Each Loop_* element goes to its own reader, which consumes the whole
					// element, including the end tag.
					if ( string.Equals( reader.Name, "Loop_VideoStream" ) ) {
						ReadLoopVideoStream( reader, stnTable );
					}
					else if ( string.Equals( reader.Name, "Loop_PrimaryAudioStream" ) ) {
						ReadLoopPrimaryAudioStream( reader, stnTable );
					}
					else if ( string.Equals( reader.Name, "Loop_PG_textSTStream" ) ) {
						ReadLoopPgTextStStream( reader, stnTable );
					}
					else if ( string.Equals( reader.Name, "Loop_IGStream" ) ) {
						ReadLoopIgStream( reader, stnTable );
					}
					else if( string.Equals( reader.Name,"Loop_SecondaryAudioStream" ) ) {
						ReadLoopSecondaryAudioStream( reader, stnTable );
					}
					else if(string.Equals(reader.Name,"Loop_SecondaryVideoStream" ) ) {
						ReadLoopSecondaryVideoStream( reader, stnTable );
					}
					else {
						reader.Skip();
					}
				}

				// Attached only after every stream loop has been read.
				playItem.SetStnTableBlock( stnTable );

				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// Loop_VideoStreamを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		/// <param name="stnTable">STN_tableのポインタ</param>
		protected void ReadLoopVideoStream( SafeXmlTextReader reader, DbStnTableBlock stnTable )
		{
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "Loop_VideoStream" ) ) {
				// An empty loop adds no streams to the table.
				if ( reader.IsEmptyElement ) {
					reader.Skip();
					return;
				}

				reader.ReadStartElement( "Loop_VideoStream" );

				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					// Only PlayItemStreamInf children are stream entries. Anything else inside the
					// loop is skipped.
					if ( reader.NodeType != XmlNodeType.Element ||
							!string.Equals( reader.Name, "PlayItemStreamInf" ) ) {
						reader.Skip();
						continue;
					}
					
					// An empty PlayItemStreamInf is skipped, and no stream entry is added for it.
					if ( reader.IsEmptyElement ) {
						reader.Skip();
						continue;
					}

					// The start tag is consumed here, so ReadPlayItemStreamInf reads only the
					// contents. It has to stop on the end tag that ReadEndElement consumes below.
					reader.ReadStartElement( "PlayItemStreamInf" );

					DbPlayItemStreamInfo  streamInfo = new DbPlayItemStreamInfo();
					ReadPlayItemStreamInf( reader, streamInfo );
					// Streams are added in document order, one for each non-empty
					// PlayItemStreamInf.
					stnTable.AddLoopVideoStream( streamInfo );

					reader.ReadEndElement();
				}
				
				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// Loop_PrimaryAudioStramを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		/// <param name="stnTable">STN_tableのポインタ</param>
		protected void ReadLoopPrimaryAudioStream( SafeXmlTextReader reader, DbStnTableBlock stnTable )
		{
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "Loop_PrimaryAudioStream" ) ) {
				if ( reader.IsEmptyElement ) {
					reader.Skip();
					return;
				}

				reader.ReadStartElement( "Loop_PrimaryAudioStream" );

				// Same entry handling as ReadLoopVideoStream; only the list that receives the
				// streams differs.
				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					if ( reader.NodeType != XmlNodeType.Element ||
							!string.Equals( reader.Name, "PlayItemStreamInf" ) ) {
						reader.Skip();
						continue;
					}
					
					if ( reader.IsEmptyElement ) {
						reader.Skip();
						continue;
					}

					reader.ReadStartElement( "PlayItemStreamInf" );

					DbPlayItemStreamInfo  streamInfo = new DbPlayItemStreamInfo();
					ReadPlayItemStreamInf( reader, streamInfo );
					// Each non-empty entry becomes one primary audio stream, in document order.
					stnTable.AddLoopPrimaryAudioStream( streamInfo );

					reader.ReadEndElement();
				}
				
				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// Loop_PG_textSTStramを読み込みます。
		/// </summary>
		/// <param name="reader">XML読み込みオブジェクト</param>
		/// <param name="stnTable">STN_tableのポインタ</param>
		protected void ReadLoopPgTextStStream( SafeXmlTextReader reader, DbStnTableBlock stnTable )
		{
			if ( reader.MoveToContent() == XmlNodeType.Element &&
					string.Equals( reader.Name, "Loop_PG_textSTStream" ) ) {
				if ( reader.IsEmptyElement ) {
					reader.Skip();
					return;
				}

				reader.ReadStartElement( "Loop_PG_textSTStream" );

				// Same entry handling as ReadLoopVideoStream, but here the entries go to the
				// PG/text subtitle stream list.
				while ( reader.MoveToContent() != XmlNodeType.EndElement ) {
					if ( reader.NodeType != XmlNodeType.Element ||
							!string.Equals( reader.Name, "PlayItemStreamInf" ) ) {
						reader.Skip();
						continue;
					}
					
					if ( reader.IsEmptyElement ) {
						reader.Skip();
						continue;
					}

					reader.ReadStartElement( "PlayItemStreamInf" );

					DbPlayItemStreamInfo  streamInfo = new DbPlayItemStreamInfo();
					ReadPlayItemStreamInf( reader, streamInfo );
					// One entry is added for each non-empty PlayItemStreamInf, after its contents
					// have been read.
					stnTable.AddLoopPgTextStStream( streamInfo );

					reader.ReadEndElement();
				}
				
				// Consumes </Loop_PG_textSTStream>, and control returns to the ReadSTNTable loop.
				reader.ReadEndElement();
			}
		}
		#endregion
	}
}
