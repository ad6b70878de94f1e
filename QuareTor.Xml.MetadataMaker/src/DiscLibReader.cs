/*
 * Parses a disc library metadata XML document into a DiscLib object graph using a forward-only
 * XmlReader. Read opens the file and hands the reader to ReadDocument, which checks that the root
 * is disclib. ReadDiscLibBlock then dispatches each discinfo and titleinfo child to a block
 * reader, and block readers descend into their children through further block readers, consuming
 * their element from start tag to end tag so the caller's loop resumes at the next sibling. Scalar
 * children go through static AnalyzeTable instances, which map element names to setters found by
 * reflection and convert the text to each setter's parameter type. Empty elements that should hold
 * content become warning strings in ErrorElementList, while a wrong root or an unnamed title
 * throws; the last title name read is kept in shared state so later warnings can say which title
 * they concern.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;

namespace QuareTor.Xml.MetadataMaker {

	/// <summary>
	/// Holds one DiscLib being filled and the warnings gathered while filling it; Read clears
	/// neither, so calling it twice on one instance adds to both.
	/// </summary>
	public class DiscLibReader {
		/// <summary>
		/// Warning strings of the form There is no contents in "element" : context, appended when
		/// an element that should carry children or text is empty; parsing continues after each
		/// one.
		/// </summary>
		ArrayList m_errorElementList;
		/// <summary>
		/// Name of the most recently read title, set only by ReadTitleBlock and never cleared, so a
		/// warning inside a titleinfo block names that block's title only if its title element came
		/// earlier; otherwise it carries the previous block's name or the starting value.
		/// </summary>
		string    m_titleName;
		/// <summary>
		/// Target object graph that receives each discinfo and titleinfo as it is read; also
		/// exposed through the DiscLib property, so replacing it before Read changes where results
		/// go.
		/// </summary>
		public DiscLib m_discLib;
		
		#region Constructor

		public DiscLibReader() {
			m_discLib  = new DiscLib();
			m_errorElementList = new ArrayList();
			m_titleName = string.Empty;
		}

		#endregion

		#region DiscLib

		/*
		 * ディスクライブラリプロパティ
		 */
		public DiscLib DiscLib {
			get {
				return m_discLib;
			}
			set {
				m_discLib = value;
			}
		}

		#endregion

		#region ErrorElementList

		/// <summary>
		/// Returns the field itself, so callers holding it see warnings added by later reads.
		/// </summary>
		public ArrayList ErrorElementList {
			get { return m_errorElementList; }
		}

		#endregion

		#region DocumentReader

		/// <summary>
		/// Setting XmlResolver to null stops the reader from resolving external resources such as a
		/// referenced DTD. The finally block closes the file even when parsing throws, whether on
		/// malformed XML or on the exceptions raised by the block readers.
		/// </summary>
		public void Read(string path) {
			XmlTextReader reader = null;

			try {
				reader = new XmlTextReader(path);
				reader.XmlResolver = null;
				ReadDocument(reader);
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}

		/// <summary>
		/// MoveToContent skips the XML declaration, comments and whitespace so the root element
		/// itself is tested. A root other than disclib throws; an empty disclib element is accepted
		/// and leaves DiscLib untouched.
		/// </summary>
		protected void ReadDocument(XmlReader reader) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "disclib") {
				if (!reader.IsEmptyElement) {

                    ReadDiscLibBlock(reader);

				}
			} else {
				throw new Exception("not a metadata file.");
			}
		}

		#endregion

		#region DiscLibBlockReader

        /// <summary>
        /// ReadStartElement(name) compares the qualified name, so a prefixed root would fail here
        /// although its local name passed the check. Each discinfo and titleinfo child gets a fresh
        /// object that is filled and then handed to DiscLib; anything else, including text, is
        /// skipped, and ReadEndElement consumes the disclib end tag.
        /// </summary>
        protected void ReadDiscLibBlock(XmlReader reader) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "disclib") {
				if (reader.IsEmptyElement) {
					reader.Skip();
				} else {
					reader.ReadStartElement("disclib");

					// MoveToContent skips comments and whitespace between children; the loop stops
					// at the end tag because every branch consumes a whole child node.
					while (reader.MoveToContent() != XmlNodeType.EndElement) {
						if (reader.NodeType == XmlNodeType.Element) {
							if (reader.LocalName == "discinfo") {
								DiscInfo discInfo = new DiscInfo();

								ReadDiscInfoBlock(reader, discInfo);

								m_discLib.SetDiscInfo(discInfo);
							} else if (reader.LocalName == "titleinfo") {
								TitleInfo titleInfo = new TitleInfo();

								ReadTitleInfoBlock(reader, titleInfo);

								m_discLib.SetTitleInfo(titleInfo);
							} else {
								reader.Skip();
							}
						} else {
							reader.Skip();
						}
					}

					reader.ReadEndElement();
				}
			}
		}

		#endregion

		#region DiscInfoBlockReader

        /// <summary>
        /// The discinfo element must be in the urn:BDA:bdmv;discinfo namespace or ReadStartElement
        /// throws XmlException, while the local-name tests in the loop ignore namespaces. An empty
        /// discinfo is skipped with a warning.
        /// </summary>
        protected void ReadDiscInfoBlock(XmlReader reader, DiscInfo discInfo) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "discinfo") {
				if (reader.IsEmptyElement) {
					reader.Skip();
					m_errorElementList.Add("There is no contents in \"discinfo\" : discinfo");
				} else {
					reader.ReadStartElement("discinfo", "urn:BDA:bdmv;discinfo");

					while (reader.MoveToContent() != XmlNodeType.EndElement) {
						if (reader.NodeType == XmlNodeType.Element) {
							// Scalar children such as rights or date are read and set inside
							// Analyze; when it returns true the element is already consumed, so
							// nothing remains to do here and the named branches below are never
							// tried for those names.
							if (DiscInfoAnalyzeTable.Analyze(reader, discInfo)) {

							} else if (reader.LocalName == "title") {
								// Empty title and description elements are recorded as warnings
								// rather than creating empty objects.
								if (reader.IsEmptyElement) {
									reader.Skip();
									m_errorElementList.Add("There is no contents in \"title\" : discinfo");
								} else {
									TitleType titleType = new TitleType();

									ReadTitleTypeBlock(reader, titleType);

									discInfo.SetTitle(titleType);
								}
							} else if (reader.LocalName == "description") {
								if (reader.IsEmptyElement) {
									reader.Skip();
									m_errorElementList.Add("There is no contents in \"description\" : discinfo");
								} else {
									DescriptionType descriptionType = new DescriptionType();

									ReadDescriptionTypeBlock(reader, descriptionType);

									discInfo.SetDescription(descriptionType);
								}
							} else if (reader.LocalName == "subject") {
								// Each repeated element such as subject is added once per
								// occurrence in document order; an empty one adds the empty value
								// InternalReadElementString returns.
								discInfo.AddSubject(InternalReadElementString(reader));
							} else if (reader.LocalName == "relation") {
								discInfo.AddRelation(InternalReadElementString(reader));
							} else if (reader.LocalName == "creator") {
								discInfo.AddCreator(InternalReadElementString(reader));
							} else if (reader.LocalName == "publisher") {
								discInfo.AddPublisher(InternalReadElementString(reader));
							} else if (reader.LocalName == "contributor") {
								discInfo.AddContributor(InternalReadElementString(reader));
							} else if (reader.LocalName == "format") {
								discInfo.AddFormat(InternalReadElementString(reader));
							} else if (reader.LocalName == "source") {
								discInfo.AddSource(InternalReadElementString(reader));
							} else if (reader.LocalName == "language") {
								discInfo.AddLanguage(InternalReadElementString(reader));
							} else if (reader.LocalName == "identifier") {
								discInfo.AddIdentifier(InternalReadElementString(reader));
							} else if (reader.LocalName == "authordef") {
								// An empty authordef is skipped without a warning, unlike title
								// and description.
								if (reader.IsEmptyElement) {
									reader.Skip();
								} else {
									AuthorDefType_DiscLib authorDefType = new AuthorDefType_DiscLib();

									ReadDiscAuthorDefTypeBlock(reader, authorDefType);

									discInfo.SetAuthorDef(authorDefType);
								}
							} else {
								reader.Skip();
							}
						} else {
							reader.Skip();
						}
					}

					reader.ReadEndElement();
				}
			}
		}

		#endregion

		#region TitleTypeBlockReader

        /// <summary>
        /// Reads the discinfo variant of title: name, numSets and setNumber pass through
        /// TitleTypeAnalyzeTable and are converted to their setters' parameter types, and every
        /// alternative child is appended.
        /// </summary>
        protected void ReadTitleTypeBlock(XmlReader reader, TitleType titleType) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "title") {
				if (reader.IsEmptyElement) {
					reader.Skip();
				} else {
					reader.ReadStartElement("title", "urn:BDA:bdmv;discinfo");

					while (reader.MoveToContent() != XmlNodeType.EndElement) {
						if (reader.NodeType == XmlNodeType.Element) {
							if (TitleTypeAnalyzeTable.Analyze(reader, titleType)) {

							} else if (reader.LocalName == "alternative") {
								titleType.AddAlternative(InternalReadElementString(reader));
							} else {
								reader.Skip();
							}
						} else {
							reader.Skip();
						}
					}

					reader.ReadEndElement();
				}
			}
		}

		#endregion

		#region DescriptionTypeBlockReader

        /// <summary>
        /// Reads the discinfo description: each tableOfContents is read into this same
        /// DescriptionType, and each thumbnail contributes its href and size attributes while any
        /// content it has is ignored.
        /// </summary>
        protected void ReadDescriptionTypeBlock(XmlReader reader, DescriptionType descriptionType) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "description") {
				if (reader.IsEmptyElement) {
					reader.Skip();
				} else {
					reader.ReadStartElement("description", "urn:BDA:bdmv;discinfo");

					while (reader.MoveToContent() != XmlNodeType.EndElement) {
						if (reader.NodeType == XmlNodeType.Element) {
							if (reader.LocalName == "tableOfContents") {
								if (reader.IsEmptyElement) {
									reader.Skip();
								} else {
									ReadTableOfContentsTypeBlock(reader, descriptionType);
								}
							} else if (reader.LocalName == "thumbnail") {
								ThumbnailType thumbnail = new ThumbnailType();

								// MoveToAttribute moves the reader onto the attribute node; when
								// the attribute is absent the reader stays on the element and the
								// setter is not called.
								if (reader.MoveToAttribute("href")) {
									thumbnail.SetHref(reader.Value);
								}
								if (reader.MoveToAttribute("size")) {
									thumbnail.SetSize(reader.Value);
								}

								// Returning to the element first lets Skip pass the whole
								// thumbnail element so the loop resumes at its next sibling.
								reader.MoveToElement();
								reader.Skip();

								descriptionType.AddThumbnail(thumbnail);
							} else {
								reader.Skip();
							}
						} else {
							reader.Skip();
						}
					}

					reader.ReadEndElement();
				}
			}
		}

		#endregion

		#region TableOfContentsTypeBlockReader

        /// <summary>
        /// Each titleName child becomes its own TableOfContentsType passed to SetTableOfContents.
        /// For &lt;titleName titleNumber="2" titleLink="t2"&gt;Intro&lt;/titleName&gt; the entry
        /// gets number 2, link t2 and name Intro; a titleNumber that is not an integer makes
        /// XmlConvert.ToInt32 throw and ends the whole read.
        /// </summary>
        protected void ReadTableOfContentsTypeBlock(XmlReader reader, DescriptionType descriptionType) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "tableOfContents") {
				if (reader.IsEmptyElement) {
					reader.Skip();
				} else {
					reader.ReadStartElement("tableOfContents", "urn:BDA:bdmv;discinfo");

					while (reader.MoveToContent() != XmlNodeType.EndElement) {
						if (reader.NodeType == XmlNodeType.Element) {
							if (reader.LocalName == "titleName") {
								if (reader.IsEmptyElement) {
									reader.Skip();
								} else {
									TableOfContentsType tableOfContents = new TableOfContentsType();

									if (reader.MoveToAttribute("titleNumber")) {
										tableOfContents.SetTitleNumber(System.Xml.XmlConvert.ToInt32(reader.Value));
									}
									if (reader.MoveToAttribute("titleLink")) {
										tableOfContents.SetTitleLink(reader.Value);
									}

									// InternalReadElementString reads only when the current node
									// is an element; left on the attribute node it would return
									// without consuming anything, and the loop would come back to
									// the same titleName again and again.
									reader.MoveToElement();

									tableOfContents.SetTitleName(InternalReadElementString(reader));

									descriptionType.SetTableOfContents(tableOfContents);
								}
							} else {
								reader.Skip();
							}
						} else {
							reader.Skip();
						}
					}

					reader.ReadEndElement();
				}
			}
		}

		#endregion

		#region DiscAuthorDefTypeBlockReader

        /// <summary>
        /// Reads a discinfo authordef tree: name sets this node's name and each non-empty nested
        /// authordef is read recursively into a new child node, so the depth follows the document's
        /// nesting. Nested levels must also use the discinfo namespace.
        /// </summary>
        protected void ReadDiscAuthorDefTypeBlock(XmlReader reader, AuthorDefType_DiscLib authorDefType) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "authordef") {
				if (reader.IsEmptyElement) {
					reader.Skip();
				} else {
					reader.ReadStartElement("authordef", "urn:BDA:bdmv;discinfo");

					while (reader.MoveToContent() != XmlNodeType.EndElement) {
						if (reader.NodeType == XmlNodeType.Element) {
							if (reader.LocalName == "name") {
								authorDefType.SetName(InternalReadElementString(reader));
							} else if (reader.LocalName == "authordef") {
								if (reader.IsEmptyElement) {
									reader.Skip();
								} else {
									AuthorDefType_DiscLib newAuthorDefType = new AuthorDefType_DiscLib();

									ReadDiscAuthorDefTypeBlock(reader, newAuthorDefType);

									authorDefType.AddAuthorDefType(newAuthorDefType);
								}
							} else {
								reader.Skip();
							}
						} else {
							reader.Skip();
						}
					}

					reader.ReadEndElement();
				}
			}
		}

		#endregion

		#region TitleInfoBlockReader

        /// <summary>
        /// The titleinfo element must be in the urn:BDA:bdmv;titleinfo namespace. rights, date and
        /// authorfree go through TitleinfoAnalyzeTable; structured children go to block readers
        /// that each build their own object and hand it to titleInfo. Warnings for empty children
        /// use m_titleName, so they name this title only if its title element appeared earlier.
        /// </summary>
        protected void ReadTitleInfoBlock(XmlReader reader, TitleInfo titleInfo) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "titleinfo") {
				if (reader.IsEmptyElement) {
					reader.Skip();
					m_errorElementList.Add("There is no contents in \"titleinfo\" : new title");
				} else {
					reader.ReadStartElement("titleinfo", "urn:BDA:bdmv;titleinfo");

					while (reader.MoveToContent() != XmlNodeType.EndElement) {
						if (reader.NodeType == XmlNodeType.Element) {
							if (TitleinfoAnalyzeTable.Analyze(reader, titleInfo)) {

							} else if (reader.LocalName == "title") {
								// An empty title is skipped silently, so it neither updates
								// m_titleName nor reaches the no-name check in ReadTitleBlock.
								if (reader.IsEmptyElement) {
									reader.Skip();
								} else {
									ReadTitleBlock(reader, titleInfo);
								}
							} else if (reader.LocalName == "creator") {
								if (reader.IsEmptyElement) {
									reader.Skip();
									m_errorElementList.Add("There is no contents in \"creator\" : " + m_titleName);
								} else {
									ReadCreatorBlock(reader, titleInfo);
								}
							} else if (reader.LocalName == "contributor") {
								if (reader.IsEmptyElement) {
									reader.Skip();
									m_errorElementList.Add("There is no contents in \"contributor\" : " + m_titleName);
								} else {
									ReadContributorBlock(reader, titleInfo);
								}
							} else if (reader.LocalName == "format") {
								if (reader.IsEmptyElement) {
									reader.Skip();
									m_errorElementList.Add("There is no contents in \"format\" : " + m_titleName);
								} else {
									ReadFormatBlock(reader, titleInfo);
								}
							} else if (reader.LocalName == "publisher") {
								titleInfo.AddPublisher(InternalReadElementString(reader));
							} else if (reader.LocalName == "language") {
								titleInfo.AddLanguage(InternalReadElementString(reader));
							} else if (reader.LocalName == "relation") {
								titleInfo.AddRelation(InternalReadElementString(reader));
							} else if (reader.LocalName == "coverage") {
								titleInfo.AddCoverage(InternalReadElementString(reader));
							} else if (reader.LocalName == "source") {
								titleInfo.AddSource(InternalReadElementString(reader));
							} else if (reader.LocalName == "subject") {
								titleInfo.AddSubject(InternalReadElementString(reader));
							} else if (reader.LocalName == "identifier") {
								titleInfo.AddIdentifier(InternalReadElementString(reader));
							} else if (reader.LocalName == "type") {
								if (reader.IsEmptyElement) {
									reader.Skip();
									m_errorElementList.Add("There is no contents in \"type\" : " + m_titleName);
								} else {
									ReadTypeBlock(reader, titleInfo);
								}
							} else if (reader.LocalName == "description") {
								if (reader.IsEmptyElement) {
									reader.Skip();
									m_errorElementList.Add("There is no contents in \"description\" : " + m_titleName);
								} else {
									ReadDescriptionBlock(reader, titleInfo);
								}
							} else if (reader.LocalName == "authordef") {
								// Uses the titleinfo-namespace authordef reader; an empty
								// authordef is skipped without a warning.
								if (reader.IsEmptyElement) {
									reader.Skip();
								} else {
									AuthorDefType_DiscLib titleAuthorDefType = new AuthorDefType_DiscLib();

									ReadTitleAuthorDefTypeBlock(reader, titleAuthorDefType);

									titleInfo.SetAuthorDef(titleAuthorDefType);
								}
							} else {
								reader.Skip();
							}
						} else {
							reader.Skip();
						}
					}

					reader.ReadEndElement();
				}
			} else {
				// Reached only if the reader is not on a titleinfo element; ReadDiscLibBlock calls
				// this method only after matching that name.
				throw new Exception("not a metadata file.");
			}
		}

		#endregion

		#region TitleBlockReader

        /// <summary>
        /// Builds a TitleType and passes it to titleInfo only after the name check. If GetName
        /// gives back an empty string once the children are read, an exception ends the whole read
        /// instead of adding a warning.
        /// </summary>
        protected void ReadTitleBlock(XmlReader reader, TitleInfo titleInfo) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "title") {
				if (reader.IsEmptyElement) {
					reader.Skip();
				} else {
					TitleType titleType = new TitleType();

					// repTitle is read before ReadStartElement, which moves past the start tag and
					// its attributes. XmlConvert.ToBoolean accepts true, false, 1 and 0, so
					// repTitle="1" sets true and any other text throws.
					if (reader.MoveToAttribute("repTitle")) {
						titleType.SetRepTitle(System.Xml.XmlConvert.ToBoolean(reader.Value));
					}

					reader.ReadStartElement("title", "urn:BDA:bdmv;titleinfo");

					while (reader.MoveToContent() != XmlNodeType.EndElement) {
						if (reader.NodeType == XmlNodeType.Element) {
							if (TitleAnalyzeTable.Analyze(reader, titleType)) {

							} else if (reader.LocalName == "alternative") {
								titleType.AddAlternative(InternalReadElementString(reader));
							} else {
								reader.Skip();
							}
						} else {
							reader.Skip();
						}
					}

					reader.ReadEndElement();

					// Stored before the check so that later warnings in this titleinfo block carry
					// this title's name.
					m_titleName = titleType.GetName();

					if (m_titleName == "") {
						throw new Exception("There is no TitleName");
					}

					titleInfo.SetTitle(titleType);
				}
			}
		}

		#endregion

		#region CreatorBlockReader

        /// <summary>
        /// Each child role is appended as a string. Unrecognized children are skipped.
        /// </summary>
        protected void ReadCreatorBlock(XmlReader reader, TitleInfo titleInfo) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "creator") {
				if (reader.IsEmptyElement) {
					reader.Skip();
				} else {
					CreatorType creatorType = new CreatorType();

					reader.ReadStartElement("creator", "urn:BDA:bdmv;titleinfo");

					while (reader.MoveToContent() != XmlNodeType.EndElement) {
						if (reader.NodeType == XmlNodeType.Element) {
							if (reader.LocalName == "actor") {
								creatorType.AddActor(InternalReadElementString(reader));
							} else if (reader.LocalName == "producer") {
								creatorType.AddProducer(InternalReadElementString(reader));
							} else if (reader.LocalName == "director") {
								creatorType.AddDirector(InternalReadElementString(reader));
							} else if (reader.LocalName == "writer") {
								creatorType.AddWriter(InternalReadElementString(reader));
							} else if (reader.LocalName == "arrangedBy") {
								creatorType.AddArrangedBy(InternalReadElementString(reader));
							} else if (reader.LocalName == "composer") {
								creatorType.AddComposer(InternalReadElementString(reader));
							} else if (reader.LocalName == "organization") {
								creatorType.AddOrganization(InternalReadElementString(reader));
							} else {
								reader.Skip();
							}
						} else {
							reader.Skip();
						}
					}

					reader.ReadEndElement();

					// The CreatorType is handed over only after its end tag is consumed, so an
					// exception inside the block leaves titleInfo without it.
					titleInfo.SetCreator(creatorType);
				}
			}
		}

		#endregion

		#region ContributorBlockReader

        /// <summary>
        /// Same pattern as ReadCreatorBlock for contributor roles: each recognised child's text is
        /// appended to a fresh ContributorType, which is set on titleInfo once the end tag is
        /// consumed.
        /// </summary>
        protected void ReadContributorBlock(XmlReader reader, TitleInfo titleInfo) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "contributor") {
				if (reader.IsEmptyElement) {
					reader.Skip();
				} else {
					ContributorType contributorType = new ContributorType();

					reader.ReadStartElement("contributor", "urn:BDA:bdmv;titleinfo");

					while (reader.MoveToContent() != XmlNodeType.EndElement) {
						if (reader.NodeType == XmlNodeType.Element) {
							if (reader.LocalName == "editor") {
								contributorType.AddEditor(InternalReadElementString(reader));
							} else if (reader.LocalName == "execProducer") {
								contributorType.AddExecProducer(InternalReadElementString(reader));
							} else if (reader.LocalName == "CG") {
								contributorType.AddCG(InternalReadElementString(reader));
							} else if (reader.LocalName == "costumes") {
								contributorType.AddCostumes(InternalReadElementString(reader));
							} else if (reader.LocalName == "sound") {
								contributorType.AddSound(InternalReadElementString(reader));
							} else if (reader.LocalName == "musicBy") {
								contributorType.AddMusicBy(InternalReadElementString(reader));
							} else if (reader.LocalName == "performer") {
								contributorType.AddPerfomer(InternalReadElementString(reader));
							} else if (reader.LocalName == "principalArtist") {
								contributorType.AddPrincipalArtist(InternalReadElementString(reader));
							} else if (reader.LocalName == "organization") {
								contributorType.AddOrganization(InternalReadElementString(reader));
							} else {
								reader.Skip();
							}
						} else {
							reader.Skip();
						}
					}

					reader.ReadEndElement();

					titleInfo.SetContributor(contributorType);
				}
			}
		}

		#endregion

		#region FormatBlockReader

        /// <summary>
        /// runTime goes through FormatAnalyzeTable and is converted to whatever type SetRunTime
        /// takes; the other recognised children are appended as raw strings.
        /// </summary>
        protected void ReadFormatBlock(XmlReader reader, TitleInfo titleInfo) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "format") {
				if (reader.IsEmptyElement) {
					reader.Skip();
				} else {
					FormatType formatType = new FormatType();

					reader.ReadStartElement("format", "urn:BDA:bdmv;titleinfo");

					while (reader.MoveToContent() != XmlNodeType.EndElement) {
						if (reader.NodeType == XmlNodeType.Element) {
							if (FormatAnalyzeTable.Analyze(reader, formatType)) {

							} else if (reader.LocalName == "aspectRatio") {
								formatType.AddAspectRatio(InternalReadElementString(reader));
							} else if (reader.LocalName == "subtitleLang") {
								formatType.AddSubtitleLang(InternalReadElementString(reader));
							} else if (reader.LocalName == "supportedAudio") {
								formatType.AddSupportedAudio(InternalReadElementString(reader));
							} else if (reader.LocalName == "tempo") {
								formatType.AddTempo(InternalReadElementString(reader));
							} else {
								reader.Skip();
							}
						} else {
							reader.Skip();
						}
					}

					reader.ReadEndElement();

					titleInfo.SetFormat(formatType);
				}
			}
		}

		#endregion

		#region TypeBlockReader

        /// <summary>
        /// titleType, pg and contentType pass through TypeAnalyzeTable with conversion to their
        /// setters' parameter types; each genre is appended as a string.
        /// </summary>
        protected void ReadTypeBlock(XmlReader reader, TitleInfo titleInfo) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "type") {
				if (reader.IsEmptyElement) {
					reader.Skip();
				} else {
					TypeType typeType = new TypeType();

					reader.ReadStartElement("type", "urn:BDA:bdmv;titleinfo");

					while (reader.MoveToContent() != XmlNodeType.EndElement) {
						if (reader.NodeType == XmlNodeType.Element) {
							if (TypeAnalyzeTable.Analyze(reader, typeType)) {

							} else if (reader.LocalName == "genre") {
								typeType.AddGenre(InternalReadElementString(reader));
							} else {
								reader.Skip();
							}
						} else {
							reader.Skip();
						}
					}

					reader.ReadEndElement();

					titleInfo.SetTypeType(typeType);
				}
			}
		}

		#endregion

		#region DescriptionTypeBlockReader

        /// <summary>
        /// Reads the titleinfo description: abstracts are appended, a non-empty award is read into
        /// this DescriptionType by ReadAwardBlock, and a thumbnail contributes only its href
        /// attribute.
        /// </summary>
        protected void ReadDescriptionBlock(XmlReader reader, TitleInfo titleInfo) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "description") {
				if (reader.IsEmptyElement) {
					reader.Skip();
				} else {
					DescriptionType descriptionType = new DescriptionType();

					reader.ReadStartElement("description", "urn:BDA:bdmv;titleinfo");

					while (reader.MoveToContent() != XmlNodeType.EndElement) {
						if (reader.NodeType == XmlNodeType.Element) {
							if (reader.LocalName == "abstract") {
								descriptionType.AddAbstract(InternalReadElementString(reader));
							} else if (reader.LocalName == "award") {
								if (reader.IsEmptyElement) {
									reader.Skip();
									m_errorElementList.Add("There is no contents in \"award\" : " + m_titleName);
								} else {
									ReadAwardBlock(reader, descriptionType);
								}
							} else if (reader.LocalName == "thumbnail") {
								ThumbnailType thumbnail = new ThumbnailType();

								if (reader.MoveToAttribute("href")) {
									thumbnail.SetHref(reader.Value);
								}

								reader.MoveToElement();
								reader.Skip();

								descriptionType.AddThumbnail(thumbnail);
							} else {
								reader.Skip();
							}
						} else {
							reader.Skip();
						}
					}

					reader.ReadEndElement();

					titleInfo.SetDescription(descriptionType);
				}
			}
		}

		#endregion

		#region AwardBlockReader

        /// <summary>
        /// Every recognised award child (name, year, field) is scalar and handled by
        /// AwardAnalyzeTable; others are skipped, and the AwardType is set on the description only
        /// after the end tag.
        /// </summary>
        protected void ReadAwardBlock(XmlReader reader, DescriptionType description) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "award") {
				if (reader.IsEmptyElement) {
					reader.Skip();
				} else {
					AwardType award = new AwardType();

					reader.ReadStartElement("award", "urn:BDA:bdmv;titleinfo");

					while (reader.MoveToContent() != XmlNodeType.EndElement) {
						if (reader.NodeType == XmlNodeType.Element) {
							if (AwardAnalyzeTable.Analyze(reader, award)) {

							} else {
								reader.Skip();
							}
						} else {
							reader.Skip();
						}
					}

					reader.ReadEndElement();

					description.SetAward(award);
				}
			}
		}

		#endregion

		#region TitleAuthorDefTypeBlockReader

        /// <summary>
        /// Same recursion as ReadDiscAuthorDefTypeBlock, but every level must be in the
        /// urn:BDA:bdmv;titleinfo namespace.
        /// </summary>
        protected void ReadTitleAuthorDefTypeBlock(XmlReader reader, AuthorDefType_DiscLib authorDefType) {
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "authordef") {
				if (reader.IsEmptyElement) {
					reader.Skip();
				} else {
					reader.ReadStartElement("authordef", "urn:BDA:bdmv;titleinfo");

					while (reader.MoveToContent() != XmlNodeType.EndElement) {
						if (reader.NodeType == XmlNodeType.Element) {
							if (reader.LocalName == "name") {
								authorDefType.SetName(InternalReadElementString(reader));
							} else if (reader.LocalName == "authordef") {
								if (reader.IsEmptyElement) {
									reader.Skip();
								} else {
									AuthorDefType_DiscLib newAuthorDefType = new AuthorDefType_DiscLib();

									ReadTitleAuthorDefTypeBlock(reader, newAuthorDefType);

									authorDefType.AddAuthorDefType(newAuthorDefType);
								}
							} else {
								reader.Skip();
							}
						} else {
							reader.Skip();
						}
					}

					reader.ReadEndElement();
				}
			}
		}

		#endregion

		#region ReadElementString

		/// <summary>
		/// Returns the text of a simple element and leaves the reader after its end tag. For
		/// &lt;a&gt;Text&lt;/a&gt;, Read lands on the text node, its value is taken, Skip moves to
		/// the end tag and that is skipped too, giving Text. For
		/// &lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;/a&gt; the first child has no value, Skip passes all of
		/// b, and the result is the starting value, as it is for an empty element.
		/// </summary>
		internal static string InternalReadElementString(XmlReader reader) {
			string value = string.Empty;

			if (reader.NodeType == XmlNodeType.Element) {
				if (reader.IsEmptyElement) {
					reader.Skip();
				} else {
					if (reader.Read()) {
						// Only the first child node is examined; an entity reference there yields
						// no text.
						if (reader.HasValue && reader.NodeType != XmlNodeType.EntityReference) {
							value = reader.Value;
						}
						
						reader.Skip();
                    }

					// The end tag is consumed only when the reader has reached it after the first
					// child.
					if (reader.NodeType == XmlNodeType.EndElement) {
						reader.Skip();
					}
				}
			}
			
			return value;
		}

		#endregion

		#region Conversion Method

		/// <summary>
		/// Identity conversion registered for string parameters, so Analyze can handle string
		/// setters the same way as typed ones.
		/// </summary>
		internal static string NoConvertMethod(string value) {
			return value;
		}

		/// <summary>
		/// Parses hexadecimal text two digits at a time and stops at the first pair that fails. For
		/// "0A1F" the result is {0x0A, 0x1F}; for "0A1" the lone trailing digit makes ToString(0,
		/// 2) throw and the result is {0x0A}; for "ZZ" it is empty.
		/// </summary>
		internal static byte[] InternalConvertToByteArray(string value) {
			ArrayList byteValue = new ArrayList();
			StringBuilder stringValue = new StringBuilder(value);

			while (stringValue.Length > 0) {
				try {
					// Convert.ToByte with base 16 parses one pair, so "1F" gives 31; the pair is
					// removed only after it parses.
					byteValue.Add(Convert.ToByte(stringValue.ToString(0, 2), 16));
					stringValue.Remove(0, 2);
				} catch (Exception) {
					break;
				}
			}

			byte[] result = new byte[byteValue.Count];
			byteValue.CopyTo(result);

			return result;
		}

		#endregion

		#region private

		#region Analyze Table

		/// <summary>
		/// Per-block tables mapping an element's local name to the setter that receives its
		/// converted text. A setter name that GetMethod does not find is left out of its table, so
		/// that element falls through to the named branches or is skipped.
		/// </summary>
		static AnalyzeTable DiscInfoAnalyzeTable = new AnalyzeTable(typeof(DiscInfo),
			new object [,] {
							  {"rights", "SetRights"}, 
							  {"date", "SetDate"}, 
							  {"coverage", "SetCoverage"}, 
							  {"type", "SetType"}, 
							  {"authorfree", "SetAuthorFree"}, 
						  });
		static AnalyzeTable TitleTypeAnalyzeTable = new AnalyzeTable(typeof(TitleType),
			new object [,] {
							  {"name", "SetName"}, 
							  {"numSets", "SetNumSets"}, 
							  {"setNumber", "SetSetNumber"}, 
						  });
		static AnalyzeTable TitleinfoAnalyzeTable = new AnalyzeTable(typeof(TitleInfo),
			new object [,] {
							  {"rights", "SetRights"}, 
							  {"date", "SetDate"}, 
							  {"authorfree", "SetAuthorFree"}, 
						  });
		static AnalyzeTable TitleAnalyzeTable = new AnalyzeTable(typeof(TitleType),
			new object [,] {
							  {"name", "SetName"}, 
						  });
		static AnalyzeTable ContributorAnalyzeTable = new AnalyzeTable(typeof(ContributorType),
			new object [,] {
							  {"editor", "SetEditor"}, 
							  {"execProducer", "SetExecProducer"}, 
							  {"CG", "SetCG"}, 
							  {"costumes", "SetCostumes"}, 
							  {"sound", "SetSound"}, 
							  {"musicBy", "SetMusicBy"}, 
							  {"performer", "SetPerfomer"}, 
							  {"principalArtist", "SetPrincipalArtist"}, 
							  {"organization", "SetOrganization"}, 
						  });
		static AnalyzeTable FormatAnalyzeTable = new AnalyzeTable(typeof(FormatType),
			new object [,] {
							  {"runTime", "SetRunTime"}, 
						  });
		static AnalyzeTable TypeAnalyzeTable = new AnalyzeTable(typeof(TypeType),
			new object [,] {
							  {"titleType", "SetTitleType"}, 
							  {"pg", "SetPg"}, 
							  {"contentType", "SetContentType"}, 
						  });
		static AnalyzeTable AwardAnalyzeTable = new AnalyzeTable(typeof(AwardType),
			new object [,] {
							  {"name", "SetName"}, 
							  {"year", "SetYear"}, 
							  {"field", "SetField"}, 
						  });
		
		#endregion

		internal delegate void SetMethodDelegate(object value);

		/// <summary>
		/// Maps element local names to setter methods on one target type. The constructor stores
		/// each setter's first parameter type with its MethodInfo, so a pair like {"date",
		/// "SetDate"} sends the text of a date element to SetDate after converting it to that
		/// parameter's type.
		/// </summary>
		internal class AnalyzeTable {
			internal AnalyzeTable(Type type, object [,] array) {
				innerTable = new Hashtable();

				for (int i = 0; i < array.GetLength(0); i++) {
					System.Reflection.MethodInfo method = type.GetMethod((string)array[i, 1]);

					if (method != null) {
						System.Reflection.ParameterInfo [] parameters = method.GetParameters();
						innerTable.Add(array[i, 0], new object[] {parameters[0].ParameterType, method});
					}
				}
			}

			/// <summary>
			/// Returns true only when the current element's name is in the table, and in that case
			/// the element has been consumed and its setter invoked. A parameter type not listed in
			/// ConversionTable leaves the argument null. A failing conversion or setter throws out
			/// of Invoke wrapped in TargetInvocationException and aborts the read.
			/// </summary>
			internal bool Analyze(XmlReader reader, object target) {
				bool result = false;

				if (reader.NodeType == XmlNodeType.Element && innerTable.Contains(reader.LocalName)) {
					Type type = (Type)(((object [])innerTable[reader.LocalName])[0]);
					System.Reflection.MethodInfo method = (System.Reflection.MethodInfo)(((object [])innerTable[reader.LocalName])[1]);
					string value = InternalReadElementString(reader);
					object realValue = null;

					if (ConversionTable.Contains(type)) {
						System.Reflection.MethodInfo convertMethod = (System.Reflection.MethodInfo)ConversionTable[type];
                        realValue = convertMethod.Invoke(null, new object [] {value});
					}

					method.Invoke(target, new object [] {realValue});

					result = true;
				}

				return result;
			}

			/// <summary>
			/// Built on first use and cached in a static field, so all AnalyzeTable instances share
			/// one map from parameter type to a static string-to-value method. ToDateTime is looked
			/// up with an explicit string signature because XmlConvert has several ToDateTime
			/// overloads and a lookup by name alone would be ambiguous.
			/// </summary>
			internal Hashtable ConversionTable {
				get {
					if (_conversionTable == null) {
						_conversionTable = new Hashtable();

						_conversionTable.Add(typeof(bool), typeof(XmlConvert).GetMethod("ToBoolean"));
						_conversionTable.Add(typeof(byte), typeof(XmlConvert).GetMethod("ToByte"));
						_conversionTable.Add(typeof(char), typeof(XmlConvert).GetMethod("ToChar"));
						_conversionTable.Add(typeof(DateTime), typeof(XmlConvert).GetMethod("ToDateTime", new Type[] {typeof(string)}));
						_conversionTable.Add(typeof(decimal), typeof(XmlConvert).GetMethod("ToDecimal"));
						_conversionTable.Add(typeof(double), typeof(XmlConvert).GetMethod("ToDouble"));
						_conversionTable.Add(typeof(Guid), typeof(XmlConvert).GetMethod("ToGuid"));
						_conversionTable.Add(typeof(short), typeof(XmlConvert).GetMethod("ToInt16"));
						_conversionTable.Add(typeof(int), typeof(XmlConvert).GetMethod("ToInt32"));
						_conversionTable.Add(typeof(long), typeof(XmlConvert).GetMethod("ToInt64"));
						_conversionTable.Add(typeof(sbyte), typeof(XmlConvert).GetMethod("ToSByte"));
						_conversionTable.Add(typeof(float), typeof(XmlConvert).GetMethod("ToSingle"));
						_conversionTable.Add(typeof(TimeSpan), typeof(XmlConvert).GetMethod("ToTimeSpan"));
						_conversionTable.Add(typeof(ushort), typeof(XmlConvert).GetMethod("ToUInt16"));
						_conversionTable.Add(typeof(uint), typeof(XmlConvert).GetMethod("ToUInt32"));
						_conversionTable.Add(typeof(ulong), typeof(XmlConvert).GetMethod("ToUInt64"));
						// byte[] and string map to this class's non-public static helpers, so the
						// lookup needs both the NonPublic and Static binding flags to find them.
						_conversionTable.Add(typeof(byte []), typeof(DiscLibReader).GetMethod("InternalConvertToByteArray", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static));
						_conversionTable.Add(typeof(string), typeof(DiscLibReader).GetMethod("NoConvertMethod", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));
					}
						
					return _conversionTable;
				}
			}

			Hashtable innerTable;
			static Hashtable _conversionTable = null;
		}

		/// <summary>
		/// Runs the generic child loop for one block: children known to the table are set on
		/// target, and all other nodes are skipped until the enclosing end tag. It reads neither
		/// the start tag nor the end tag, so the caller must consume both.
		/// </summary>
		internal void InternalReadContent(XmlReader reader, string blockName, AnalyzeTable analyzeTable, object target) {

			while (reader.MoveToContent() != XmlNodeType.EndElement) {
				if (reader.NodeType == XmlNodeType.Element) {
					if (analyzeTable.Analyze(reader, target)) {

					} else {
						reader.Skip();
					}
				} else {
					reader.Skip();
				}
			}
		}

		#endregion
	}
}
