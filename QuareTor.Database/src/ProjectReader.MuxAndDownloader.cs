/*
 * Reads the MUX, downloader and scenario sections of a project XML document into dataset objects.
 * Each Read...Block method first checks that the reader sits on its own element and skips the
 * element if it is empty. It then walks the children until the matching end tag. Each child goes
 * either to an analyze table or to a nested reader, and unrecognized nodes are skipped. Nested
 * content readers start after the caller has consumed the start tag and stop on the end tag, which
 * the caller then consumes. MUX and downloader objects reach m_dataSetAccessor only after the
 * whole block is parsed, and scenario items are passed to ReadScenarioInfoItem.
 */
using System;
using System.Collections;
using System.Xml;
using QuareTor.Database.DataSet;
using QuareTor.Common;
#region mp
using QuareTor.Library;
#endregion

namespace QuareTor.Database
{
	public partial class ProjectReader
	{
		//---------------------------------------------------
		//
		//	MuxInfo
		//
		//---------------------------------------------------
		protected void ReadMUXInfoBlock( SafeXmlTextReader reader )
		{
			// When the next content node is not a MUXInfo element, the method returns without
			// consuming anything more, so the caller can try another block reader on the same
			// position.
			if( reader.MoveToContent() == XmlNodeType.Element && 
				string.Equals( reader.Name, "MUXInfo" ) )
			{
				// An empty <MUXInfo/> has no separate end tag to pair with
				// ReadStartElement/ReadEndElement, so it is skipped whole and nothing is stored.
				if( reader.IsEmptyElement )
				{
					reader.Skip();
				}
				else
				{
					DbMuxInfo	muxInfo = new DbMuxInfo();
					// isSaved becomes true once any recognized child is handled; if it stays
					// false, muxInfo is discarded and SetDbMuxInfo is never called.
					bool		isSaved = false;

					reader.ReadStartElement( "MUXInfo" );
					// The loop ends on MUXInfo's own end tag, so every branch below must consume
					// its whole child, or the loop would stay on the same node; text and other
					// non-element nodes are skipped.
					while( reader.MoveToContent() != XmlNodeType.EndElement )
					{
						if( reader.NodeType == XmlNodeType.Element )
						{
							// The analyze table gets the first chance at each child; only when it
							// returns false is the element matched against the names below.
							if( MUXInfoAnalyzeTable.Analyze( reader, muxInfo ) )
							{
								isSaved = true;
							}
							else if( string.Equals( reader.Name, "FSOutputFiles" ) )
							{
								// An empty <FSOutputFiles/> still sets isSaved, even though no
								// FsOutputFiles object is attached to muxInfo.
								if (reader.IsEmptyElement)
								{
									reader.Skip();
								}
								else
								{
									FsOutputFiles fsOutputFiles = new FsOutputFiles();
									reader.ReadStartElement("FSOutputFiles");
									// ReadContentOfFSOutputFiles stops on the end tag without
									// consuming it, so the following ReadEndElement closes
									// FSOutputFiles.
									ReadContentOfFSOutputFiles(reader, fsOutputFiles);
									reader.ReadEndElement();
									muxInfo.SetFsOutputFiles(fsOutputFiles);
								}
								isSaved = true;
							}
							else if( string.Equals( reader.Name, "CompletedFiles" ) )
							{
								if (reader.IsEmptyElement)
								{
									reader.Skip();
								}
								else
								{
									CompletedFiles compFiles = new CompletedFiles();
									reader.ReadStartElement("CompletedFiles");
									// Every child of CompletedFiles must be a FileInfo element,
									// because ReadFileInfo begins with
									// ReadStartElement("FileInfo") and consumes the whole element,
									// end tag included.
									while( reader.MoveToContent() != XmlNodeType.EndElement )
									{
										MuxFileInfo fInfo = new MuxFileInfo();
										ReadFileInfo(reader, fInfo);
										compFiles.AddFileInfo( fInfo );
									}
									reader.ReadEndElement();

									muxInfo.SetCompletedFiles(compFiles);
								}
								isSaved = true;
							}
							else if( string.Equals( reader.Name, "MuxResultInfo" ) )
							{
								if (reader.IsEmptyElement)
								{
									reader.Skip();
								}
								else
								{
									DbMuxResultStruct muxResult = new DbMuxResultStruct();
									reader.ReadStartElement("MuxResultInfo");
									InternalReadContent(reader, "MuxResultInfo", MUXResultAnalyzeTable, muxResult);
									reader.ReadEndElement();

									// MuxResultInfo fills slot 0 and MuxResultInfo_2nd fills slot
									// 1 of MuxResultList; a repeated element of the same name
									// overwrites its slot.
									muxInfo.MuxResultList[0] = muxResult;
								}
								isSaved = true;
							}
							else if( string.Equals( reader.Name, "MuxResultInfo_2nd" ) )
							{
								if (reader.IsEmptyElement)
								{
									reader.Skip();
								}
								else
								{
									DbMuxResultStruct muxResult = new DbMuxResultStruct();
									reader.ReadStartElement("MuxResultInfo_2nd");
									InternalReadContent(reader, "MuxResultInfo_2nd", MUXResultAnalyzeTable, muxResult);
									reader.ReadEndElement();

									muxInfo.MuxResultList[1] = muxResult;
								}
								isSaved = true;
							}
							else if( string.Equals( reader.Name, "MuxRequestInfo" ) )
							{
								if (reader.IsEmptyElement)
								{
									reader.Skip();
								}
								else
								{
									DbMuxRequestStruct muxRequest = new DbMuxRequestStruct();
									reader.ReadStartElement("MuxRequestInfo");
									ReadMuxRequestInfo( reader, muxRequest, "MuxRequestInfo" );
									reader.ReadEndElement();

									// The request pair follows the same slot rule: MuxRequestInfo
									// goes to index 0 and MuxRequestInfo_2nd to index 1.
									muxInfo.MuxRequestList[0] = muxRequest;
								}
								isSaved = true;
							}
							else if( string.Equals( reader.Name, "MuxRequestInfo_2nd" ) )
							{
								if (reader.IsEmptyElement)
								{
									reader.Skip();
								}
								else
								{
									DbMuxRequestStruct muxRequest = new DbMuxRequestStruct();
									reader.ReadStartElement("MuxRequestInfo_2nd");
									ReadMuxRequestInfo( reader, muxRequest, "MuxRequestInfo_2nd" );
									reader.ReadEndElement();

									muxInfo.MuxRequestList[1] = muxRequest;
								}
								isSaved = true;
							}
							else if( string.Equals( reader.Name, "MuxRequestDBProcess" ) )
							{
								// This element has been signed off, because of material does not exist.
								reader.Skip();
							}
							else if( string.Equals( reader.Name, "OptionInfo" ) )
							{
								// OptionInfo does not set isSaved, so a MUXInfo whose only
								// recognized child is OptionInfo is parsed but never stored.
								ReadOptionInfo( reader, muxInfo );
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

					if( isSaved )
					{
						// Called once, after the whole block has been read, so the accessor
						// receives the fully populated object.
						m_dataSetAccessor.SetDbMuxInfo( muxInfo );
					}
				}
			}
		}
		//---------------------------------------------------
		protected void ReadContentOfFSOutputFiles( SafeXmlTextReader reader, FsOutputFiles fsOutputFiles )
		{
			// Expects the FSOutputFiles start tag to be consumed already and returns on its end
			// tag; children unknown to the table are skipped.
			while( reader.MoveToContent() != XmlNodeType.EndElement )
			{
				if( reader.NodeType == XmlNodeType.Element )
				{
					if( !FsOutputFilesAnalyzeTable.Analyze( reader, fsOutputFiles ) )
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}
		//---------------------------------------------------
		protected void ReadFileInfo( SafeXmlTextReader reader, MuxFileInfo fileInfo )
		{
			// Unlike the other content readers, this one consumes both the start and the end tag
			// itself, so callers must leave the reader on the FileInfo start tag.
			reader.ReadStartElement( "FileInfo" );
			while( reader.MoveToContent() != XmlNodeType.EndElement )
			{
				if( reader.NodeType == XmlNodeType.Element )
				{
					if( !FileInfoAnalyzeTable.Analyze( reader, fileInfo ) )
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}
			// Runs only after every child field has been read, so it sees the complete set of
			// values whatever order the elements came in, and before the end tag is consumed.
			ConvertDateTime( fileInfo );
			reader.ReadEndElement();
		}
		//---------------------------------------------------
		protected void ReadMuxRequestInfo( SafeXmlTextReader reader, DbMuxRequestStruct muxRequestInfo, string elementName )
		{
			// Shares the content-reader contract: the caller consumes the start tag, and this loop
			// stops on the end tag. The table handles scalar fields first, and the file and path
			// lists are matched by name below.
			while( reader.MoveToContent() != XmlNodeType.EndElement )
			{
				if( reader.NodeType == XmlNodeType.Element )
				{
					if( !MuxRequestAnalyzeTable.Analyze( reader, muxRequestInfo ) )
					{
						if( string.Equals( reader.Name, "MuxRequestDBProcess" ) )
						{
							// This element has been signed off, because of material does not exist.
							reader.Skip();
						}
						else if( string.Equals( reader.Name, "MuxRequestCLPIFiles" ) )
						{
							if (reader.IsEmptyElement)
							{
								reader.Skip();
							}
							else
							{
								// InternalReadStringList is called on the list's start tag. No
								// ReadEndElement follows here, so it is relied on to consume the
								// whole list element while collecting each item's text into
								// strings.
								ArrayList strings = new ArrayList();
								InternalReadStringList( reader, "MuxRequestCLPIFiles", "MuxRequestCLPIFile", strings );
								// The collected items are copied in order into a typed array of
								// exactly strings.Count entries. For example, three
								// MuxRequestCLPIFile items give a three-element array.
								string[] requestFiles = new string[strings.Count];
								strings.CopyTo( requestFiles );
								muxRequestInfo.SetRequestClpiFiles(requestFiles);
							}
						}
						else if( string.Equals( reader.Name, "MuxRequestMPLSFiles" ) )
						{
							if (reader.IsEmptyElement)
							{
								// An empty list element is skipped, and the request's
								// corresponding file array is left unset.
								reader.Skip();
							}
							else
							{
								ArrayList strings = new ArrayList();
								InternalReadStringList( reader, "MuxRequestMPLSFiles", "MuxRequestMPLSFile", strings );
								string[] requestFiles = new string[strings.Count];
								strings.CopyTo( requestFiles );
								muxRequestInfo.SetRequestMplsFiles(requestFiles);
							}
						}
						else if( string.Equals( reader.Name, "MuxRequestFSFiles" ) )
						{
							if (reader.IsEmptyElement)
							{
								reader.Skip();
							}
							else
							{
								ArrayList strings = new ArrayList();
								InternalReadStringList( reader, "MuxRequestFSFiles", "MuxRequestFSFile", strings );
								string[] requestFiles = new string[strings.Count];
								strings.CopyTo( requestFiles );
								muxRequestInfo.SetRequestFsFiles(requestFiles);
							}
						}
						else if( string.Equals( reader.Name, "MuxRequestTSFiles" ) )
						{
							if (reader.IsEmptyElement)
							{
								reader.Skip();
							}
							else
							{
								ArrayList strings = new ArrayList();
								InternalReadStringList( reader, "MuxRequestTSFiles", "MuxRequestTSFile", strings );
								string[] requestFiles = new string[strings.Count];
								strings.CopyTo( requestFiles );
								muxRequestInfo.SetRequestTSFiles(requestFiles);
							}
						}
						else if( string.Equals( reader.Name, "MuxRequestESPaths" ) )
						{
							if (reader.IsEmptyElement)
							{
								reader.Skip();
							}
							else
							{
								ArrayList strings = new ArrayList();
								InternalReadStringList( reader, "MuxRequestESPaths", "MuxRequestESPath", strings );
								string[] requestFiles = new string[strings.Count];
								strings.CopyTo( requestFiles );
								muxRequestInfo.SetRequestESPaths(requestFiles);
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
		}
		//---------------------------------------------------
		protected void ReadOptionInfo( SafeXmlTextReader reader, DbMuxInfo muxInfo )
		{
			// The position and name are rechecked here, so if the reader is not on an OptionInfo
			// element the method reads nothing and leaves the reader where it was.
			if( reader.MoveToContent() == XmlNodeType.Element && 
				string.Equals( reader.Name, "OptionInfo" ) )
			{
				if( reader.IsEmptyElement )
				{
					reader.Skip();
				}
				else
				{
					reader.ReadStartElement( "OptionInfo" );
					while( reader.MoveToContent() != XmlNodeType.EndElement )
					{
						if( reader.NodeType == XmlNodeType.Element )
						{
							if( string.Equals( reader.Name, "KeepSameAngleExtentSize" ) )
							{
								// XmlConvert.ToBoolean accepts "true", "false", "1" or "0", with
								// surrounding whitespace trimmed, and throws FormatException for
								// any other text.
								muxInfo.SetKeepSameAngleExtentSize(XmlConvert.ToBoolean(InternalReadElementString( reader ) ));
							}
							else if( string.Equals( reader.Name, "DisableFSProcessing" ) )
							{
								muxInfo.SetDisableFSProcessing(XmlConvert.ToBoolean(InternalReadElementString( reader ) ));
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
		//---------------------------------------------------
		//
		//	DownloaderInfo
		//
		//---------------------------------------------------
		protected void ReadDownloaderInfoBlock( SafeXmlTextReader reader )
		{
			// Mirrors the MUXInfo block: table lookup first, then named children. isSaved decides
			// whether the DbDownloaderInfo is handed to the accessor.
			if( reader.MoveToContent() == XmlNodeType.Element && 
				string.Equals( reader.Name, "DownloaderInfo" ) )
			{
				if( reader.IsEmptyElement )
				{
					reader.Skip();
				}
				else
				{
					DbDownloaderInfo	dlInfo = new DbDownloaderInfo();
					bool				isSaved = false;

					reader.ReadStartElement( "DownloaderInfo" );
					while( reader.MoveToContent() != XmlNodeType.EndElement )
					{
						if( reader.NodeType == XmlNodeType.Element )
						{
							if( DownloaderInfoAnalyzeTable.Analyze(reader, dlInfo) )
							{
								isSaved = true;
							}
							else if( string.Equals( reader.Name, "DownloaderConfigInfo" ) )
							{
								if( reader.IsEmptyElement )
								{
									reader.Skip();
								}
								else
								{
									DownloaderConfigInfo	dlConfigInfo = new DownloaderConfigInfo();
									reader.ReadStartElement( "DownloaderConfigInfo" );
									ReadContentOfDownloaderConfigInfo( reader, dlConfigInfo );
									reader.ReadEndElement();

									dlInfo.SetDownloaderConfigInfo(dlConfigInfo);
								}
								// As in the MUX block, an empty DownloaderConfigInfo element still
								// marks the block as saved without attaching a config object.
								isSaved = true;
							}
							else if( string.Equals( reader.Name, "DownloaderResultData" ) )
							{
								if( reader.IsEmptyElement )
								{
									reader.Skip();
								}
								else
								{
									DownloaderResultData	dlResult = new DownloaderResultData();
									reader.ReadStartElement( "DownloaderResultData" );
									// InternalReadContent walks the children of
									// DownloaderResultData using the given analyze table. The
									// reader is left for the caller's ReadEndElement to close the
									// element.
									InternalReadContent(reader, "DownloaderResultData", DownloaderResultDataAnalyzeTable, dlResult);
									reader.ReadEndElement();

									dlInfo.SetDownloaderResultData(dlResult);
								}
								isSaved = true;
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

					if( isSaved )
					{
						m_dataSetAccessor.SetDbDownloaderInfo( dlInfo );
					}
				}
			}
		}
		//---------------------------------------------------
		protected void ReadContentOfDownloaderConfigInfo( SafeXmlTextReader reader, DownloaderConfigInfo dlConfigInfo )
		{
			// Every child here is matched by name alone, with no analyze-table pass first. Nothing
			// tracks whether anything was read, so an all-unknown config still produces an empty
			// DownloaderConfigInfo.
			while( reader.MoveToContent() != XmlNodeType.EndElement )
			{
				if( reader.NodeType == XmlNodeType.Element )
				{
					if( string.Equals( reader.Name, "OutputPath" ) )
					{
						// OutputPath is taken as the element's text through
						// InternalReadElementString, which advances the reader past the element.
						dlConfigInfo.SetOutputPath(InternalReadElementString( reader ));
					}
					else if( string.Equals( reader.Name, "MessageLevel" ) )
					{
						if( reader.IsEmptyElement )
						{
							reader.Skip();
						}
						else
						{
							// Each structured child follows one pattern. Skip it if it is empty;
							// otherwise open it, fill a fresh struct through its analyze table,
							// close it and hand the struct to the matching setter.
							MessageLevelStruct	messageLevel = new MessageLevelStruct();
							reader.ReadStartElement( "MessageLevel" );
							InternalReadContent(reader, "MessageLevel", MessageLevelStructAnalyzeTable, messageLevel);
							reader.ReadEndElement();

							dlConfigInfo.SetMessageLevelStruct(messageLevel);
						}
					}
					else if( string.Equals( reader.Name, "DWInfo" ) )
					{
						if( reader.IsEmptyElement )
						{
							reader.Skip();
						}
						else
						{
							DWInfoStruct	dwInfo = new DWInfoStruct();
							reader.ReadStartElement( "DWInfo" );
							InternalReadContent(reader, "DWInfo", DWInfoStructAnalyzeTable, dwInfo);
							reader.ReadEndElement();

							dlConfigInfo.SetDWInfoStruct(dwInfo);
						}
					}
					else if( string.Equals( reader.Name, "ProcessInfo" ) )
					{
						if( reader.IsEmptyElement )
						{
							reader.Skip();
						}
						else
						{
							ProcessInfoStruct	processInfo = new ProcessInfoStruct();
							reader.ReadStartElement( "ProcessInfo" );
							InternalReadContent(reader, "ProcessInfo", ProcessInfoStructAnalyzeTable, processInfo);
							reader.ReadEndElement();

							dlConfigInfo.SetProcessInfoStruct(processInfo);
						}
					}
					else if( string.Equals( reader.Name, "CPSSector" ) )
					{
						if( reader.IsEmptyElement )
						{
							reader.Skip();
						}
						else
						{
							CPSSectorStruct	cpsSector = new CPSSectorStruct();
							reader.ReadStartElement( "CPSSector" );
							InternalReadContent(reader, "CPSSector", CPSSectorStructAnalyzeTable, cpsSector);
							reader.ReadEndElement();

							dlConfigInfo.SetCpsSector(cpsSector);
						}
					}
					else if( string.Equals( reader.Name, "BD9Info" ) )
					{
						if( reader.IsEmptyElement )
						{
							reader.Skip();
						}
						else
						{
							BD9InfoStruct	bd9Info = new BD9InfoStruct();
							reader.ReadStartElement( "BD9Info" );
							InternalReadContent(reader, "BD9Info", BD9InfoStructAnalyzeTable, bd9Info);
							reader.ReadEndElement();

							dlConfigInfo.SetBD9InfoStruct(bd9Info);
						}
					}
					else if( string.Equals( reader.Name, "DiscInformationUnit0" ) )
					{
						if( reader.IsEmptyElement )
						{
							reader.Skip();
						}
						else
						{
							// DiscInformationUnit0 and DiscInformationUnit1 share the same type
							// and reader and differ only in which setter receives the result.
							DiscInformationUnit discInfoUnit = new DiscInformationUnit();
							reader.ReadStartElement( "DiscInformationUnit0" );
							ReadContentOfDiscInformationUnit( reader, discInfoUnit );
							reader.ReadEndElement();

							dlConfigInfo.SetDiscInformationUnit0(discInfoUnit);
						}
					}
					else if( string.Equals( reader.Name, "DiscInformationUnit1" ) )
					{
						if( reader.IsEmptyElement )
						{
							reader.Skip();
						}
						else
						{
							DiscInformationUnit discInfoUnit = new DiscInformationUnit();
							reader.ReadStartElement( "DiscInformationUnit1" );
							ReadContentOfDiscInformationUnit( reader, discInfoUnit );
							reader.ReadEndElement();

							dlConfigInfo.SetDiscInformationUnit1(discInfoUnit);
						}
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
		}
		//---------------------------------------------------
		protected void ReadContentOfDiscInformationUnit( SafeXmlTextReader reader, DiscInformationUnit discInfoUnit )
		{
			// Reads the two parts of a disc information unit. The caller has consumed the start
			// tag, and the reader is left on the end tag; an empty ListHeader or
			// DiscInformationData is skipped and left unset.
			while( reader.MoveToContent() != XmlNodeType.EndElement )
			{
				if( reader.NodeType == XmlNodeType.Element )
				{
					if( string.Equals( reader.Name, "ListHeader" ) )
					{
						if( reader.IsEmptyElement )
						{
							reader.Skip();
						}
						else
						{
							ListHeader	header = new ListHeader();
							reader.ReadStartElement( "ListHeader" );
							InternalReadContent(reader, "ListHeader", ListHeaderAnalyzeTable, header);
							reader.ReadEndElement();

							discInfoUnit.SetListHeader(header);
						}
					}
					else if( string.Equals( reader.Name, "DiscInformationData" ) )
					{
						if( reader.IsEmptyElement )
						{
							reader.Skip();
						}
						else
						{
							DiscInformationData	discInfoData = new DiscInformationData();
							reader.ReadStartElement( "DiscInformationData" );
							InternalReadContent(reader, "DiscInformationData", DiscInformationDataAnalyzeTable, discInfoData);
							reader.ReadEndElement();

							discInfoUnit.SetDiscInformationData(discInfoData);
						}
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
		}
		//---------------------------------------------------
		//
		//	ScenarioInfo
		//
		//---------------------------------------------------
		protected void ReadScenarioInfoBlock( SafeXmlTextReader reader )
		{
			// The scenario blocks are read in exactly this fixed order. Each call consumes its
			// block only when it is the current element, so a missing block is tolerated. A block
			// out of this order or an unknown element would still be current when ReadEndElement
			// runs, which requires the ScenarioInfo end tag.
			if( reader.MoveToContent() == XmlNodeType.Element && 
				string.Equals( reader.Name, "ScenarioInfo" ) )
			{
				if( reader.IsEmptyElement )
				{
					reader.Skip();
				}
				else
				{
					reader.ReadStartElement( "ScenarioInfo" );
					InternalReadScenarioInfo( reader, "INDEXINFO",	"INDEX"		);
					InternalReadScenarioInfo( reader, "TITLEINFO",	"TITLE"		);
					InternalReadScenarioInfo( reader, "MOINFO",		"MO"		);
					InternalReadScenarioInfo( reader, "BDJOINFO",	"BDJO"		);
					InternalReadScenarioInfo( reader, "JARINFO",	"JAR"		);
					InternalReadScenarioInfo( reader, "PLINFO",		"PL"		);
					InternalReadScenarioInfo( reader, "PIINFO",		"PI"		);
					InternalReadScenarioInfo( reader, "PLMKINFO",	"PLMK"		);
					InternalReadScenarioInfo( reader, "SPIINFO",	"SPI"		);
					InternalReadScenarioInfo( reader, "IGINFO",		"IG"		);
					InternalReadScenarioInfo( reader, "EPOCHINFO",	"EPOCH"		);
					InternalReadScenarioInfo( reader, "DISPSETINFO","DISPSET"	);
					InternalReadScenarioInfo( reader, "PAGEINFO",	"PAGE"		);
					InternalReadScenarioInfo( reader, "BOGINFO",	"BOG"		);
					InternalReadScenarioInfo( reader, "BOINFO",		"BO"		);

					reader.ReadEndElement();
				}
			}
		}
		//---------------------------------------------------
		protected void InternalReadScenarioInfo( SafeXmlTextReader reader, string blockName, string itemName )
		{
			// Returns without consuming anything when the current element is not blockName, which
			// is what lets ReadScenarioInfoBlock try every block in turn.
			if( reader.MoveToContent() == XmlNodeType.Element && 
				string.Equals( reader.Name, blockName ) )
			{
				if( reader.IsEmptyElement )
				{
					reader.Skip();
				}
				else
				{
					reader.ReadStartElement( blockName );
					while( reader.MoveToContent() != XmlNodeType.EndElement )
					{
						if( reader.NodeType == XmlNodeType.Element )
						{
							if( string.Equals( reader.Name, itemName ) )
							{
								// ReadScenarioInfoItem is relied on to consume the whole item
								// element, so that the loop moves on. Children whose name differs
								// from itemName are skipped.
								ReadScenarioInfoItem( reader );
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
					// Consumes the block's end tag, leaving the reader ready for the next
					// InternalReadScenarioInfo call in the fixed sequence.
					reader.ReadEndElement();
				}
			}
		}
	}
}
