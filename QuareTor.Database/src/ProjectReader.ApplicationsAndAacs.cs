/*
 * Reads the application, BDJ profile, BDJ application name, jar, simulator, file record and AACS
 * sections of a project XML document with a forward-only reader. It turns each element into a Db
 * object and hands finished objects to m_dataSetAccessor. Block readers walk their children and
 * pass each recognised child to a single-item reader. That reader takes attributes first, consumes
 * the start tag, fills its object through an analyze table or explicit name checks, then consumes
 * the end tag. Every method does nothing unless the reader, after MoveToContent, sits on an
 * element of the expected name, and each is expected to leave the reader past the element it
 * handled so the caller's loop moves on.
 */
using System;
using System.Collections;
using System.Xml;
using QuareTor.Database.DataSet;

namespace QuareTor.Database
{
	/// <summary>
	/// プロジェクト作成読み込みクラス
	/// </summary>
	public partial class ProjectReader {


		/// <summary>
		/// ApplicationIdentifierを読み込みます。
		/// 
		/// </summary>
		/// <param name="reader">識別子XMLを読み込むXmlReader</param>
		/// <param name="application">ApplicationIdentifierの要素が格納されるDBApplicationクラス</param>
		protected void ReadApplicationIdentifier(SafeXmlTextReader reader, DbBDJApplication application)
		{
			// When the reader is on any other element, nothing is consumed and application is left
			// unfilled.
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"ApplicationIdentifier"))
			{
				// A self-closing element has no end tag, so ReadStartElement plus the loop would
				// run into the parent's content and ReadEndElement would consume the parent's end
				// tag; the whole element is skipped instead. The same guard in the other readers
				// has the same reason.
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}

				// ReadStartElement checks the name again and moves to the first child node.
				reader.ReadStartElement("ApplicationIdentifier");

				// MoveToContent passes over whitespace, comments and processing instructions, so
				// the loop stops at this element's end tag. Every branch must move the reader past
				// the current node; a branch that leaves it in place keeps the loop on the same
				// node forever.
				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						// Analyze returns false for child elements it does not take, and those are
						// skipped so the loop advances; when it returns true it is relied on to
						// have consumed the element.
						if (!ApplicationAnalyzeTable.Analyze(reader, application))
						{
							reader.Skip();
						}
						continue;
					} 

					// Text or CDATA directly inside the element carries nothing here and is
					// stepped over.
					reader.Skip();
				}

				reader.ReadEndElement();
			}
		}

		
		/// <summary>
		/// ApplicationDescription を読み込みます。
		/// </summary>
		/// <param name="reader">ApplicationDescription を読み込むXmlReader</param>
		/// <param name="appDescripter">ApplicationDescription の要素が格納される DBApplicationDescripterクラス</param>
		protected void ReadApplicationDescriptor(SafeXmlTextReader reader, DbApplicationDescriptor appDescripter)
		{
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"ApplicationDescriptor"))
			{
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}

				reader.ReadStartElement("ApplicationDescriptor");

				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						// Children the descriptor table does not take fall through to three lists
						// handled here by name; any other element is skipped.
						if (!ApplicationDescripterAnalyzeTable.Analyze(reader, appDescripter))
						{
							if(String.Equals(reader.Name,"BDJProfileIDList"))
							{
								// BDJプロファイル
								ArrayList idList = new ArrayList();
								// InternalReadIDList collects the BDJProfileID values of the list
								// into idList, and each is then added to the descriptor as a long.
								InternalReadIDList(reader, "BDJProfileIDList", "BDJProfileID", idList);
								foreach ( long id in idList ) {
									appDescripter.AddApplicationProfileIdList(id);
								}
							}
							else
							if(String.Equals(reader.Name,"ApplicationNameIDList"))
							{
								// BDJアプリケーション名
								ArrayList idList = new ArrayList();
								// Same pattern for application name IDs, read from
								// ApplicationNameID children.
								InternalReadIDList(reader, "ApplicationNameIDList", "ApplicationNameID", idList);
								foreach ( long id in idList ) {
									appDescripter.AddApplicationNameIdList(id);
								}
							}
							else
							if(String.Equals(reader.Name,"ParameterList"))
							{
								// パラメータリスト
								ReadParameterList(reader, appDescripter);
							}
							else
							{
								reader.Skip();
							}
						}
						continue;
					} 
					reader.Skip();
				}

				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// BDJProfile_Block  を読み込みます。
		/// 
		/// </summary>
		///  <param name="reader">BDJProfile_Block を読み込むXmlReader</param>
		protected void ReadBDJProfile_Block(SafeXmlTextReader  reader)
		{
			// Only BDJProfile children are read; each is stored on its own through ReadBDJProfile,
			// so the block itself builds no object.
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"BDJProfile_Block"))
			{
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}

				reader.ReadStartElement("BDJProfile_Block");
			
				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if(String.Equals(reader.Name, "BDJProfile"))
							ReadBDJProfile(reader);
						else
							reader.Skip();
						continue;
					} 
					reader.Skip();
				}
				reader.ReadEndElement();
			}
		}
			
		/// <summary>
		/// BDJProfile を読み込みます。
		/// </summary>
		///  <param name="reader">BDJProfile しか含まれていない XmlReader</param>
		protected void ReadBDJProfile(SafeXmlTextReader  reader)
		{
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"BDJProfile"))
			{
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}

				// A new profile per element; it reaches the data set only after the end tag is
				// read, so an exception while reading the children leaves nothing stored.
				DbBDJProfile bdjProfile = new DbBDJProfile();

				// The ID attribute is read before ReadStartElement moves past the start tag.
				// Without the attribute the profile keeps the Id DbBDJProfile starts with;
				// XmlConvert.ToInt64 throws FormatException on non-integer text such as "1a".
				if(reader.MoveToAttribute("ID"))
				{
					bdjProfile.SetId(System.Xml.XmlConvert.ToInt64(reader.Value));
				}

				reader.ReadStartElement("BDJProfile");

				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if (!ApplicationProfileAnalyzeTable.Analyze(reader, bdjProfile))
						{
							reader.Skip();
						}
						continue;
					} 

					reader.Skip();
				}
			
				reader.ReadEndElement();

				m_dataSetAccessor.SetDbBDJProfile( bdjProfile);
			}
		}

		/// <summary>
		/// BDJApplicationName_Block  を読み込みます。
		/// </summary>
		/// <param name="reader">BDJApplicationName_Block を読み込むXmlReader</param>
		protected void ReadBDJApplicationName_Block(SafeXmlTextReader  reader)
		{
			// Mirrors ReadBDJProfile_Block for BDJApplicationName children.
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"BDJApplicationName_Block"))
			{
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}
				reader.ReadStartElement("BDJApplicationName_Block");

				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if(String.Equals(reader.Name, "BDJApplicationName"))
							ReadBDJApplicationName(reader);
						else
							reader.Skip();
						continue;
					} 
					reader.Skip();
				}
				reader.ReadEndElement();
			}
		}
			
		/// <summary>
		/// BDJApplicationNameを読み込みます。
		/// </summary>
		///  <param name="reader">BDJApplicationName しか含まれていないXmlReader</param>
		protected void ReadBDJApplicationName(SafeXmlTextReader  reader)
		{
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"BDJApplicationName"))
			{
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}
				DbBDJApplicationName application = new DbBDJApplicationName();

				// As in ReadBDJProfile: the ID attribute is taken before the start tag is
				// consumed, the children fill the object through ApplicationNameAnalyzeTable, and
				// the object is stored after the end tag.
				if(reader.MoveToAttribute("ID"))
				{
					application.SetId(System.Xml.XmlConvert.ToInt64(reader.Value));
				}

				reader.ReadStartElement("BDJApplicationName");
			
				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if (!ApplicationNameAnalyzeTable.Analyze(reader, application))
						{
							reader.Skip();
						}
						continue;
					} 

					reader.Skip();
				}
			
				reader.ReadEndElement();

				m_dataSetAccessor.SetDbBDJApplicationName(application);
			}
		}

		/// <summary>
		///  ParameterListを読み込みます。
		/// </summary>
		/// <param name="reader">アプリケーション記述子 を読み込む XmlReader</param>
		/// <param name="appDescripter"> アプリケーション記述子 の要素が格納される DbApplicationDescripter</param>
		protected void ReadParameterList(SafeXmlTextReader reader, DbApplicationDescriptor appDescripter)
		{
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"ParameterList"))
			{
				// A self-closing ParameterList is skipped whole, like the other block readers.
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}

				reader.ReadStartElement("ParameterList");

				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if(String.Equals(reader.Name,"Parameter"))
						{
							// Each Parameter element's string goes to AddParameterList in the
							// order the elements appear, so repeated Parameter elements give
							// repeated calls.
							appDescripter.AddParameterList(InternalReadElementString(reader));
						}
						else
						{
							reader.Skip();
						}
						continue;
					} 
					reader.Skip();
				}

				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// Jar_Blockを読み込みます。　
		/// 
		/// </summary>
		///  <param name="reader">Jar_Block を読み込むXmlReader</param>
		protected void ReadJar_Block(SafeXmlTextReader  reader)
		{
			// Same block pattern: each Jar child goes to ReadJar, other children are skipped.
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"Jar_Block"))
			{
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}

				reader.ReadStartElement("Jar_Block");
			
				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if(String.Equals(reader.Name, "Jar"))
							ReadJar(reader);
						else
							reader.Skip();
						continue;
					} 
					reader.Skip();
				}
				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// Jar と JarRecord を読み込みます
		/// </summary>
		///  <param name="reader">Jarと JarRecord が含まれているXmlReader</param>
		protected void ReadJar(SafeXmlTextReader  reader)
		{
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"Jar"))
			{
				// Defaults for missing attributes are ID -1, BDID 0 and UpdateFlag false; for
				// example <Jar BDID="5"> gives id -1, bdid 5, update false.
				long id = -1;

				long bdid = 0;
				
				bool update = false;

				if(reader.MoveToAttribute("ID")) {
					id = System.Xml.XmlConvert.ToInt64(reader.Value);
				}
				if(reader.MoveToAttribute("BDID")) {
					bdid = System.Xml.XmlConvert.ToInt64(reader.Value);
				}
				if(reader.MoveToAttribute("EncodeType")) {
					System.Xml.XmlConvert.ToInt32(reader.Value);
				}
				if (reader.MoveToAttribute("UpdateFlag")) {
					// XmlConvert.ToBoolean accepts true, false, 1 and 0; any other text throws
					// FormatException.
					update = System.Xml.XmlConvert.ToBoolean(reader.Value);
				}
				
				
				DbJar jar = new DbJar();
				
				// mg_jarテーブル・Idフィールド
				jar.SetId(id);
				
				// mg_jarテーブル・BDIDフィールド
				jar.SetBDID(bdid);

				// mg_jarテーブル・UpdateFlagフィールド
				jar.SetIsUpdate(update);
				
				// MoveToAttribute left the reader on an attribute node; this returns it to the Jar
				// element so ReadStartElement can consume the start tag.
				reader.MoveToElement();

				reader.ReadStartElement("Jar");

				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						// Every child element goes to JarAnalyzeTable with no skip fallback here,
						// so the loop depends on Analyze moving past each child.
						JarAnalyzeTable.Analyze(reader, jar);
						continue;
					} 

					reader.Skip();
				}

				//update用
				if(jar.GetFilePath() != null)
				{
					// The path is rewritten through ConvertPath only when one was read; a null
					// path stays null.
					jar.SetFilePath(ConvertPath(jar.GetFilePath()));
				}	
				// ConvertDateTime runs on every jar, stored or not.
				ConvertDateTime(jar);

				//update用
				if(jar.GetParentFolderId() != -7)
				{
					// Stored only when GetParentFolderId() is not -7; such a jar is read fully but
					// not handed to the data set.
					m_dataSetAccessor.SetDbJar( jar );
				}	

				reader.ReadEndElement();
			}
		}

	
		
		
		/// <summary>
		///  シミュレータのJarに固有の要素SimulatorInfoを読み込みます。 
		/// </summary>
		///  <param name="reader">SimulatorInfoを読み込む XmlReader</param>
		protected void ReadSimulatorInfoBlock(SafeXmlTextReader reader)
		{
			// Handles three kinds of children: Command text and the PSRs and GPRs register tables,
			// each sent to the data set on its own.
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"SimulatorInfo"))
			{
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}
				reader.MoveToElement();
				reader.ReadStartElement("SimulatorInfo");

				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if(String.Equals(reader.Name, "Command"))
						{
							// The Command text goes straight to the data set; a second Command
							// element calls SetDbCommand again.
							string command = InternalReadElementString(reader);
							m_dataSetAccessor.SetDbCommand(command);
						}
						else
						if(String.Equals(reader.Name, "PSRs"))
						{
							ReadPSRs(reader);
						}
						else
						if(String.Equals(reader.Name, "GPRs"))
						{
							ReadGPRs(reader);
						}
						else
						{
							reader.Skip();
						}
						continue;
					} 
					reader.Skip();
				}

				reader.ReadEndElement();  
			}
		}

		/// <summary>
		///  SimulatorInfoに固有の要素を読み込みます。 
		/// </summary>
		///  <param name="reader">PSRs を読み込む XmlReader</param>
		protected void ReadPSRs(SafeXmlTextReader  reader)
		{
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"PSRs"))
			{
				if(reader.IsEmptyElement)
				{
					// An empty PSRs still stores an empty table, so the data set receives a table
					// instead of no call.
					this.m_dataSetAccessor.SetDbPSRs( new Hashtable() );
					reader.Skip();
					return;
				}
				reader.MoveToElement();
				reader.ReadStartElement("PSRs");

				Hashtable psrHashMap = new Hashtable();

				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if(String.Equals(reader.Name, "PSR"))
						{
							// A PSR without a number attribute is keyed under 0.
							int psrNumber = 0;
							if(reader.MoveToAttribute("number"))
							{
								psrNumber = System.Xml.XmlConvert.ToInt32(reader.Value);
							}
							reader.MoveToElement();
							// MoveToElement returns from the number attribute so the element text
							// can be read. XmlConvert.ToUInt32 accepts 0 to 4294967295; "-1" or
							// non-numeric text throws.
							uint psrValue = System.Xml.XmlConvert.ToUInt32(InternalReadElementString(reader));
							
							// Hashtable.Add throws ArgumentException on a repeated key, so two
							// PSRs with the same number, or two without one, end the read.
							// Example: <PSR number="3">16</PSR> maps int key 3 to uint value 16.
							psrHashMap.Add(psrNumber, psrValue);
						}
						else
						{
							reader.Skip();
						}
						continue;
					} 
					reader.Skip();
				}
				// The whole table is set once, after all children, and before the end tag is
				// consumed.
				this.m_dataSetAccessor.SetDbPSRs( psrHashMap );
				reader.ReadEndElement();  
			}
		}

		/// <summary>
		/// SimulatorInfoに固有の要素を読み込みます。 
		/// </summary>
		///  <param name="reader">GPRs を読み込む XmlReader</param>
		protected void ReadGPRs(SafeXmlTextReader  reader)
		{
			// Same as ReadPSRs for GPR elements, keyed by their number attribute with the same
			// duplicate-key and range rules.
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"GPRs"))
			{
				reader.MoveToElement();
				reader.ReadStartElement("GPRs");

				Hashtable gprHashMap = new Hashtable();

				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if(String.Equals(reader.Name, "GPR"))
						{
							int gprNumber = 0;
							if(reader.MoveToAttribute("number"))
							{
								gprNumber = System.Xml.XmlConvert.ToInt32(reader.Value);
							}
							reader.MoveToElement();
							uint gprValue = System.Xml.XmlConvert.ToUInt32(InternalReadElementString(reader));
							gprHashMap.Add(gprNumber, gprValue);
						}
						else
						{
							reader.Skip();
						}
						continue;
					} 
					reader.Skip();
				}
				this.m_dataSetAccessor.SetDbGPRs( gprHashMap );
				// ReadEndElement runs only when the reader stands on a node named GPRs.
				if(String.Equals(reader.Name, "GPRs")) reader.ReadEndElement();
			}
		}

		/// <summary>
		///  FileRecordsを読み込みます。
		/// </summary>
		///  <param name="reader"> FileRecordを読み込む XmlReader</param>
		protected void ReadFileRecordsBlock(SafeXmlTextReader  reader)
		{
			// Each FileRecord child becomes one stored DbFileRecord through ReadFileRecord.
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"FileRecords"))
			{
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}

				reader.ReadStartElement("FileRecords");
			
				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if(String.Equals(reader.Name, "FileRecord"))
							ReadFileRecord(reader);
						else
							reader.Skip();
						continue;
					} 
					reader.Skip();
				}
				reader.ReadEndElement();
			}
		}


		/// <summary>
		///  FileRecord を読み込みます。
		/// </summary>
		///  <param name="reader">FileRecord を含む XmlReader</param>
		protected void ReadFileRecord(SafeXmlTextReader  reader)
		{
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"FileRecord"))
			{
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}

				DbFileRecord fileRecord = new DbFileRecord();

				reader.ReadStartElement("FileRecord");

				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if(String.Equals(reader.Name, "FilePath"))
						{
							// ReadElementString reads a text-only element and moves past its end
							// tag; it throws if the element holds child elements. FilePath and
							// Checksum keep the raw text.
							fileRecord.FilePath = reader.ReadElementString("FilePath");
						}
						else if(String.Equals(reader.Name, "Size"))
						{
							// Size is parsed as Int64, e.g. "1048576" gives 1048576; non-numeric
							// text throws FormatException.
							fileRecord.Size = System.Xml.XmlConvert.ToInt64(reader.ReadElementString("Size"));
						}
						else if(String.Equals(reader.Name, "CreationTimeUtc"))
						{
							// Both timestamps are parsed by DBUtil.ParseISO8601DateTimeString.
							fileRecord.CreationTimeUtc = DBUtil.ParseISO8601DateTimeString(reader.ReadElementString("CreationTimeUtc"));
						}
						else if(String.Equals(reader.Name, "LastWriteTimeUtc"))
						{
							fileRecord.LastWriteTimeUtc = DBUtil.ParseISO8601DateTimeString(reader.ReadElementString("LastWriteTimeUtc"));
						}
						else if(String.Equals(reader.Name, "Checksum"))
						{
							fileRecord.Checksum = reader.ReadElementString("Checksum");
						}
						else
						{
							reader.Skip();
						}
						continue;
					} 
					reader.Skip();
				}
				reader.ReadEndElement();

				// Stored only after the whole element, end tag included, has been read; children
				// that are absent leave those properties at their DbFileRecord defaults.
				m_dataSetAccessor.SetDbFileRecord(fileRecord);

			}
		}

		/// <summary>
		///  AACSInfo_Blockを読み込みます。　
		/// 
		/// </summary>
		///  <param name="reader">AACSInfo_Block を読み込むXmlReader</param>
		protected void ReadAACSInfoBlock(SafeXmlTextReader  reader)
		{
			// Each AACSInfo child is read and stored separately through ReadAACSInfo.
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"AACSInfo_Block"))
			{
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}

				reader.ReadStartElement("AACSInfo_Block");
			
				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if(String.Equals(reader.Name, "AACSInfo"))
						{
							ReadAACSInfo(reader);
						}
						else
						{
							reader.Skip();
						}
						continue;
					} 
					reader.Skip();
				}
				reader.ReadEndElement();
			}
		}
		
		/// <summary>
		/// AACSInfo を読み込みます
		/// </summary>
		///  <param name="reader"> AACSInfo を含むXmlReader</param>
		protected void ReadAACSInfo(SafeXmlTextReader  reader)
		{
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"AACSInfo"))
			{
				// A self-closing AACSInfo still holds an AACS info, with nothing set in it.
				if(reader.IsEmptyElement)
				{
					m_dataSetAccessor.SetDbAACSInfo(new DbAACSInfo());
					reader.Skip();
					return;
				}
				DbAACSInfo aacs = new DbAACSInfo();
				
				reader.ReadStartElement("AACSInfo");

				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						// Children AACSInfoAnalyzeTable does not take are routed by name:
						// certificate and CPS unit lists are read into aacs, while the sequence
						// key block file size list and any other element are skipped.
						if (!AACSInfoAnalyzeTable.Analyze(reader, aacs))
						{
							if(String.Equals(reader.Name, "ContentCertificateList"))
							{
								ReadContentCertificateBlock(reader, aacs );
							}
							else 
							if(String.Equals(reader.Name, "SequenceKeyBlockFileSizeList"))
							{
								reader.Skip();
							}
							else if(String.Equals(reader.Name, "CPSUnitInfoList"))
							{
								ReadCpsUnitInfoBlock(reader, aacs);
							}
							else
							{
								reader.Skip();
							}
						}
						continue;
					} 

					reader.Skip();
				}

				// Stored after all children have been added to aacs and before the end tag is
				// consumed.
				m_dataSetAccessor.SetDbAACSInfo(aacs);

				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// ContentCertificate を読み込みます
		/// </summary>
		///  <param name="reader">复数の ContentCertificate が含まれているXmlReader</param>
		///  <param name="aacs"> ContentCertificate を代入するAACSInfo</param>
		protected void ReadContentCertificateBlock(SafeXmlTextReader  reader, DbAACSInfo aacs)
		{
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"ContentCertificateList"))
			{
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}

				reader.ReadStartElement("ContentCertificateList");
			
				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if(String.Equals(reader.Name, "ContentCertificate"))
						{
							// A new certificate per element, filled by ReadContentCertificate and
							// only then added to aacs.
							DbContentCertificate certificate = new DbContentCertificate();

							ReadContentCertificate(reader, certificate);
							aacs.AddContentCertificateList( certificate );
						}
						else
						{
							reader.Skip();
						}
						continue;
					} 

					reader.Skip();
				}

				reader.ReadEndElement();
			}
		}
		
		/// <summary>
		/// ContentCertificate を読み込みます
		/// </summary>
		///  <param name="reader">ContentCertificate が含まれているXmlReader</param>
		///  <param name="content"> ContentCertificate を代入する DbContentCertificate</param>
		protected void ReadContentCertificate(SafeXmlTextReader  reader, DbContentCertificate content)
		{
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"ContentCertificate"))
			{
				// Children are filled through ContentCertificateAnalyzeTable; those it does not
				// take are skipped.
				reader.ReadStartElement("ContentCertificate");
			
				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if( !ContentCertificateAnalyzeTable.Analyze(reader, content))
						{
							reader.Skip();
						}
						continue;
					} 
					reader.Skip();
				}
				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// CPSUnitInfoの一束を抜き出します
		/// </summary>
		///  <param name="reader">CPSUnitInfoが複数含まれているXmlReader</param>
		///  <param name="aacs"> CPSUnitInfo を代入するAACSInfo</param>
		protected void ReadCpsUnitInfoBlock(SafeXmlTextReader  reader, DbAACSInfo aacs)
		{
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"CPSUnitInfoList"))
			{
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}

				reader.ReadStartElement("CPSUnitInfoList");
			
				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if(String.Equals(reader.Name, "CPSUnitInfo"))
						{
							// A new CPS unit per element, filled by ReadCpsUnitInfo and then added
							// to aacs.
							DbCPSUnitInfo cpsUnit = new DbCPSUnitInfo();

							ReadCpsUnitInfo(reader, cpsUnit);
					
							aacs.AddCPSUnitInfoAssetList( cpsUnit );
						}
						else
						{
							reader.Skip();
						}
						continue;
					} 
					reader.Skip();
				}
				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// CPSUnitInfoの一つを取り出します
		/// </summary>
		///  <param name="reader">TitleCommonFlagがある場所を指し示すXmlReader</param>
		///  <param name="cpsUnit"> CPSUnitInfo を代入するCPSUpsUnit</param>
		protected void ReadCpsUnitInfo(SafeXmlTextReader  reader, DbCPSUnitInfo cpsUnit)
		{
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"CPSUnitInfo"))
			{
				// CpsUnitNo and UpdateFlag come from attributes before the start tag is consumed;
				// absent ones leave cpsUnit as constructed, and bad text makes XmlConvert throw.
				if(reader.MoveToAttribute("CpsUnitNo")) {
					cpsUnit.SetCpsUnitNo( XmlConvert.ToInt32(reader.Value));
				}

				if (reader.MoveToAttribute("UpdateFlag")) {
					cpsUnit.SetUpdateFlag( XmlConvert.ToBoolean(reader.Value));
				}


				reader.MoveToElement();


				reader.ReadStartElement("CPSUnitInfo");
			
				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if ( !CPSUnitInfoAnalyzeTable.Analyze(reader, cpsUnit) )
						{

							if(String.Equals(reader.Name,"TitleList"))
							{
								ReadTitleList(reader, cpsUnit);
							}
							else if(String.Equals(reader.Name,"ClipList"))
							{
								ArrayList idList = new ArrayList();
								// Clip IDs are read as longs and narrowed with an int cast; in an
								// unchecked context 2147483648 would become -2147483648.
								InternalReadIDList(reader, "ClipList", "ClipID", idList);
								foreach ( long id in idList ) {
									cpsUnit.AddClipList((int)id);
								}
							}
							else if(String.Equals(reader.Name,"CPSUnitUsageFile"))
							{
								// A new usage file is filled by ReadCPSUnitUsageFile and then set
								// on cpsUnit; a second CPSUnitUsageFile element sets another new
								// object.
								DbCPSUnitUsageFile usageFile = new DbCPSUnitUsageFile();
								
								// CPSUsageFile内の値を取得し、引数で与えられた、usageFileオブジェクトに代入する
								ReadCPSUnitUsageFile( reader, usageFile );

								cpsUnit.SetCpsUnitUsageFile( usageFile );
							}
							else
							{
								reader.Skip();
							}
						}

						continue;
					} 

					reader.Skip();
				}

				reader.ReadEndElement();
			}
		}
		
		
		/// <summary>
		/// ReadCpsUnitInfo()からコールされます。
		///  TitleList を読み込みます。
		/// </summary>
		///  <param name="reader">TitleList を含むXmlReader</param>
		///  <param name="cpsUnit"> Title を代入するCPSUnit</param>
		/// 
		protected void ReadTitleList(SafeXmlTextReader  reader, DbCPSUnitInfo cpsUnit)
		{
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"TitleList"))
			{
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}

				reader.ReadStartElement("TitleList");
			
				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if(String.Equals(reader.Name, "TitleInfo"))
						{
							// TitleInfo entries are written straight into cpsUnit; the list itself
							// builds no object.
							ReadTitleInfo(reader, cpsUnit);
						}
						else
						{
							reader.Skip();
						}
						continue;
					} 
					reader.Skip();
				}

				reader.ReadEndElement();
			}
		}


		/// <summary>
		/// ReadTitleListからコールされます。
		///  TitleInfo を読み込みます。
		/// </summary>
		///  <param name="reader">TitleInfo を含むXmlReader</param>
		///  <param name="cpsUnit"> Title を代入するCPSUnit</param>
		///  
		protected void ReadTitleInfo(SafeXmlTextReader  reader, DbCPSUnitInfo cpsUnit)
		{
			if(reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name,"TitleInfo"))
			{
				// -1 stands for a TitleInfo without a TitleBDID attribute; XmlConvert.ToInt32
				// throws on non-integer text.
				int titleBDID = -1;
				if(reader.MoveToAttribute("TitleBDID"))
				{
					titleBDID = System.Xml.XmlConvert.ToInt32(reader.Value);
				}

				reader.MoveToElement();
				reader.ReadStartElement("TitleInfo");
			
				while (reader.MoveToContent() != XmlNodeType.EndElement) 
				{
					if (reader.NodeType == XmlNodeType.Element) 
					{		
						if(String.Equals(reader.Name, "TitleType"))
						{
							// Each TitleType child adds one (titleBDID, type) pair, so two
							// TitleType children add two pairs under the same BDID.
							// XmlConvert.ToByte accepts 0 to 255; "256" throws OverflowException.
							cpsUnit.AddTitleInfoList( titleBDID, System.Xml.XmlConvert.ToByte(InternalReadElementString(reader)));
						}
						else
						{
							reader.Skip();
						}
						continue;
					} 
					reader.Skip();
				}

				reader.ReadEndElement();
			}
		}

	}
}
