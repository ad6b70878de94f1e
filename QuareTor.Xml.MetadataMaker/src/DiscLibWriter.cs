/*
 * Serializes an in-memory DiscLib model into an indented UTF-8 XML file, then reads that file back
 * to collect the list that DiscLibReader exposes. Write drives everything. WriteDocument emits the
 * root disclib element. WriteDisclibInfoBlock adds an optional discinfo block and one titleinfo
 * block per title, and each block hands nested structures to its own protected method. The two
 * InternalWrite helpers let optional single values be skipped through a presence flag, while
 * list-valued fields produce one element per entry, so an empty list writes nothing. The only
 * state is the model passed to the constructor.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;

namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// Xmlの出力を行うクラス。
	/// </summary>
	public class DiscLibWriter {
		/// <summary>
		/// Model that every Write call serializes. It is assigned only in the constructor, so
		/// writing twice reflects any changes made to that same object in between.
		/// </summary>
		private DiscLib m_discLib; // disclibのDOMツリー

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="discLib">disclibのDOMツリー</param>
		public DiscLibWriter(DiscLib discLib) {
			m_discLib = discLib;
		}

		/// <summary>
		/// 指定された名前でXMLを出力する。
		/// その後、逆パースしてValidateのエラーを返す。
		/// </summary>
		/// <param name="path">ファイルの出力パス</param>
		/// <returns>Xmlの逆パースエラー</returns>
		public ArrayList Write(string path) {
			// Declared outside the try so the finally block can close it. It stays null if the
			// constructor throws, for example on an unusable path, which is why the null check
			// below exists.
			XmlTextWriter writer = null;
			try {
				// Opens the file at path for writing with UTF-8 encoding, replacing any existing
				// file. Indented formatting puts each child element on its own line.
				writer = new XmlTextWriter(path, Encoding.UTF8);
				writer.Formatting = Formatting.Indented;
				WriteDocument(writer);
			} finally {
				// Closing flushes buffered output and releases the file, and this must happen
				// before the read-back below opens the same path. If WriteDocument throws, the
				// file is still closed and the exception propagates, so the read-back never runs.
				if (writer != null) {
					writer.Close();
				}
			}

			// Validation parses the finished file rather than the in-memory model, so the result
			// reflects exactly what was written. The return value is whatever the reader gathers
			// in ErrorElementList.
			DiscLibReader reader = new DiscLibReader();
			reader.Read(path);
			return reader.ErrorElementList;
		}

		/// <summary>
		/// disclib文書全体を出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		protected void WriteDocument(XmlWriter writer) {
			// Writes the XML declaration. The matching WriteEndDocument closes any element still
			// left open.
			writer.WriteStartDocument();

			// The root element is placed in the disclib namespace without a prefix, making that
			// the default namespace of the document.
			writer.WriteStartElement("disclib",  "urn:BDA:bdmv;disclib");

			// Adds the default namespace declaration, the XML Schema instance prefix, and a
			// schemaLocation that pairs the disclib namespace with disclib.xsd. These must come
			// before any child element starts, because attributes can only be written while the
			// start tag is open.
			writer.WriteAttributeString("xmlns", null, "urn:BDA:bdmv;disclib");
			writer.WriteAttributeString("xmlns:xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
			writer.WriteAttributeString("xsi:schemaLocation", null, "urn:BDA:bdmv;disclib disclib.xsd");
			// All content goes inside the root, so this call has to sit between the root
			// attributes and WriteEndElement.
			WriteDisclibInfoBlock(writer);

			writer.WriteEndElement();

			writer.WriteEndDocument();
		}

		/// <summary>
		/// disclibInfoBlockを出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		protected void WriteDisclibInfoBlock(XmlWriter writer) {
			// Disc-level information is optional. When GetDiscInfo returns null, no discinfo
			// element is written and only title blocks follow.
			DiscInfo discInfo = m_discLib.GetDiscInfo();

			if (discInfo != null) {
				WriteDiscInfoBlock(writer, discInfo);
			}

			// Emits one titleinfo element per entry, in list order. An empty list yields a root
			// holding at most the discinfo block. foreach casts each entry to TitleInfo, so any
			// other object type in the list throws InvalidCastException.
			foreach (TitleInfo titleInfo in m_discLib.GetTitleInfo()) {
				WriteTitleInfoBlock(writer, titleInfo);
			}
		}

		/// <summary>
		/// discInfoBlockを出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="discInfo">discInfoBlock</param>
		protected void WriteDiscInfoBlock(XmlWriter writer, DiscInfo discInfo) {
			string ns = "urn:BDA:bdmv;discinfo";
			// Starts discinfo with the di prefix bound to the discinfo namespace. Child elements
			// written later with the same ns find that binding in scope and reuse the di prefix
			// instead of declaring a new one.
			writer.WriteStartElement("di", "discinfo", ns);

			TitleType title = discInfo.GetTitle();
			if (title != null) {
				WriteTitleType(writer, title, ns);
			}

			DescriptionType description = discInfo.GetDescription();
			if (description != null) {
				WriteDescriptionType(writer, description, ns);
			}

			// Single-valued text fields pass a null check as the flag. A null value omits the
			// element, while an empty string still produces an empty element.
			InternalWriteElementString(writer, (discInfo.GetRights() != null), "rights", ns, discInfo.GetRights());

			InternalWriteElementString(writer, (discInfo.GetDate() != null), "date", ns, discInfo.GetDate());

			InternalWriteElementString(writer, (discInfo.GetCoverage() != null), "coverage", ns, discInfo.GetCoverage());

			// Multi-valued fields write one repeated element per string. The sequence of these
			// blocks fixes the order of child elements in the output, and that output is what the
			// read-back in Write parses.
			foreach (string subject in discInfo.GetSubject()) {
				writer.WriteElementString("subject", ns, subject); 
			}

			foreach (string relation in discInfo.GetRelation()) {
				writer.WriteElementString("relation", ns, relation); 
			}

			foreach (string creator in discInfo.GetCreator()) {
				writer.WriteElementString("creator", ns, creator); 
			}

			foreach (string publisher in discInfo.GetPublisher()) {
				writer.WriteElementString("publisher", ns, publisher); 
			}

			foreach (string contributor in discInfo.GetContributor()) {
				writer.WriteElementString("contributor", ns, contributor); 
			}

			// The type value from GetTypeType is written here as a plain text element. In the
			// titleinfo block, type is instead a structured element built by WriteTypeDocument.
			InternalWriteElementString(writer, (discInfo.GetTypeType() != null), "type", ns, discInfo.GetTypeType());

			foreach (string format in discInfo.GetFormat()) {
				writer.WriteElementString("format", ns, format); 
			}

			foreach (string source in discInfo.GetSource()) {
				writer.WriteElementString("source", ns, source); 
			}

			foreach (string language in discInfo.GetLanguage()) {
				writer.WriteElementString("language", ns, language); 
			}

			foreach (string identifier in discInfo.GetIdentifier()) {
				writer.WriteElementString("identifier", ns, identifier); 
			}

			foreach (AuthorDefType_DiscLib authorDef in discInfo.GetAuthorDef()) {
				WriteDiscAuthorDefType(writer, authorDef, ns);
			}

			InternalWriteElementString(writer, (discInfo.GetAuthorFree() != null), "authorfree", ns, discInfo.GetAuthorFree());

			writer.WriteEndElement();
		}

		/// <summary>
		/// TitleTypeを出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="titleType">TitleType</param>
		/// <param name="ns">名前空間</param>
		protected void WriteTitleType(XmlWriter writer, TitleType titleType, string ns) {
			// Used for the discinfo title. Unlike WriteTitleDocument, it writes no repTitle
			// attribute but may add numSets and setNumber.
			writer.WriteStartElement("title", ns);

			// The name element is always written. When GetName returns null, the writer emits an
			// empty name element.
			writer.WriteElementString("name", ns, titleType.GetName());

			foreach (string alternative in titleType.GetAlternative()) {
				writer.WriteElementString("alternative", ns, alternative); 
			}

			InternalWriteElementString(writer, (titleType.GetNumSets() != null), "numSets", ns, titleType.GetNumSets());
			InternalWriteElementString(writer, (titleType.GetSetNumber() != null), "setNumber", ns, titleType.GetSetNumber());

			writer.WriteEndElement();
		}

		/// <summary>
		/// DescriptionTypeを出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="descriptionType">DescriptionType</param>
		/// <param name="ns">名前空間</param>
		protected void WriteDescriptionType(XmlWriter writer, DescriptionType descriptionType, string ns) {
			writer.WriteStartElement("description", ns);

			// tableOfContents is written even when the list is empty or holds only nulls, and then
			// appears as an empty element. Null entries are skipped so they never reach
			// WriteTableOfContentsType.
			writer.WriteStartElement("tableOfContents", ns);
			foreach (TableOfContentsType tableOfContentsType in descriptionType.GetTableOfContents()) {
				if (tableOfContentsType != null) {
					WriteTableOfContentsType(writer, tableOfContentsType, ns);
				}
			}
			writer.WriteEndElement();

			foreach (ThumbnailType thumbnailType in descriptionType.GetThumbnail()) {
				writer.WriteStartElement("thumbnail", ns);
				// Thumbnails here carry href and size attributes, each written only when non-null.
				// The titleinfo variant in WriteDescriptionDocument writes href only.
				InternalWriteAttributeString(writer, (thumbnailType.GetHref() != null), "href", thumbnailType.GetHref());
				InternalWriteAttributeString(writer, (thumbnailType.GetSize() !=  null), "size", thumbnailType.GetSize());
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// TableOfContentsTypeを出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="tableOfContentsType">TableOfContentsType</param>
		/// <param name="ns">名前空間</param>
		protected void WriteTableOfContentsType(XmlWriter writer, TableOfContentsType tableOfContentsType, string ns) {
			// An entry is written only when its title name is neither null nor empty. Otherwise
			// the whole titleName element is dropped, together with its titleNumber and titleLink
			// attributes.
			if ((tableOfContentsType.GetTitleName() != null) && (!tableOfContentsType.GetTitleName().Equals(""))) {
				writer.WriteStartElement("titleName", ns);
				// XmlConvert.ToString formats the number independently of the current culture.
				// Both attributes must be written before WriteString, because text content closes
				// the start tag.
				writer.WriteAttributeString("titleNumber", System.Xml.XmlConvert.ToString(tableOfContentsType.GetTitleNumber()));
				writer.WriteAttributeString("titleLink", tableOfContentsType.GetTitleLink());
				writer.WriteString(tableOfContentsType.GetTitleName());
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// AuthorDefType_DiscLibを出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="authorDef">AuthorDefType_DiscLib</param>
		/// <param name="ns">名前空間</param>
		protected void WriteDiscAuthorDefType(XmlWriter writer, AuthorDefType_DiscLib authorDef, string ns) {
			writer.WriteStartElement("authordef", ns);

			InternalWriteElementString(writer, (authorDef.GetName() != null), "name", ns, authorDef.GetName());

			// Child definitions are written recursively inside the current authordef, so the
			// nesting depth of the output matches the depth of the object tree. The ns argument
			// passes unchanged to every level.
			foreach (AuthorDefType_DiscLib type in authorDef.GetAuthorDefType()) {
				WriteDiscAuthorDefType(writer, type, ns);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// titleInfoBlockを出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="titleInfo">titleInfo</param>
		protected void WriteTitleInfoBlock(XmlWriter writer, TitleInfo titleInfo) {
			string ns = "urn:BDA:bdmv;titleinfo";
			// Each title gets its own titleinfo element with the ti prefix. Because that element
			// is closed at the end of this method, the ti binding is declared again on every title
			// block.
			writer.WriteStartElement("ti", "titleinfo", ns);

			TitleType title = titleInfo.GetTitle();
			if (title != null) {
				WriteTitleDocument(writer, title, ns);
			}

			foreach (CreatorType creator in titleInfo.GetCreator()) {
				WriteCreatorDocument(writer, creator, ns);
			}

			foreach (ContributorType contributor in titleInfo.GetContributor()) {
				WriteContributorDocument(writer, contributor, ns);
			}

			FormatType format = titleInfo.GetFormat();
			if (format != null) {
				WriteFormatDocument(writer, format, ns);
			}

			// Format and type are single optional objects, written only when present.
			// WriteTypeDocument can still write nothing if the type object has no content.
			TypeType type = titleInfo.GetTypeType();
			if (type != null) {
				WriteTypeDocument(writer, type, ns);
			}

			foreach (string publisher in titleInfo.GetPublisher()) {
				writer.WriteElementString("publisher", ns, publisher);
			}

			foreach (string language in titleInfo.GetLanguage()) {
				writer.WriteElementString("language", ns, language);
			}

			foreach (DescriptionType description in titleInfo.GetDescription()) {
				WriteDescriptionDocument(writer, description, ns);
			}

			foreach (string relation in titleInfo.GetRelation()) {
				writer.WriteElementString("relation", ns, relation);
			}

			foreach (string coverage in titleInfo.GetCoverage()) {
				writer.WriteElementString("coverage", ns, coverage);
			}

			foreach (string source in titleInfo.GetSource()) {
				writer.WriteElementString("source", ns, source);
			}

			foreach (string subject in titleInfo.GetSubject()) {
				writer.WriteElementString("subject", ns, subject);
			}

			InternalWriteElementString(writer, (titleInfo.GetRights() != null), "rights", ns, titleInfo.GetRights());

			foreach (string identifier in titleInfo.GetIdentifier()) {
				writer.WriteElementString("identifier", ns, identifier);
			}

			InternalWriteElementString(writer, (titleInfo.GetDate() != null), "date", ns, titleInfo.GetDate());

			// Title-level author definitions go through WriteTitleAuthorDefType, which mirrors the
			// disc version but names the titleinfo namespace directly for the authordef element.
			foreach (AuthorDefType_DiscLib authorDef in titleInfo.GetAuthorDef()) {
				WriteTitleAuthorDefType(writer, authorDef, ns);
			}

			InternalWriteElementString(writer, (titleInfo.GetAuthorFree() != null), "authorfree", ns, titleInfo.GetAuthorFree());

			writer.WriteEndElement();
		}

		/// <summary>
		/// TitleTypeを出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="title">TitleType</param>
		/// <param name="ns">名前空間</param>
		protected void WriteTitleDocument(XmlWriter writer, TitleType title, string ns) {
			writer.WriteStartElement("title", ns);
			// repTitle is always present on the titleinfo title and is converted with XmlConvert,
			// so the text does not depend on culture.
			writer.WriteAttributeString("repTitle", System.Xml.XmlConvert.ToString(title.GetRepTitle()));

			writer.WriteElementString("name", ns, title.GetName());

			foreach (string alternative in title.GetAlternative()) {
				writer.WriteElementString("alternative", ns, alternative);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// CreatorTypeを出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="creator">CreatorType</param>
		/// <param name="ns">名前空間</param>
		protected void WriteCreatorDocument(XmlWriter writer, CreatorType creator, string ns) {
			// The element namespace is given literally rather than through ns. Every caller in
			// this class passes that same titleinfo namespace, so both resolve to the ti prefix.
			writer.WriteStartElement("creator", "urn:BDA:bdmv;titleinfo");

			foreach (string actor in creator.GetActor()) {
				writer.WriteElementString("actor", ns, actor);
			}

			foreach (string producer in creator.GetProducer()) {
				writer.WriteElementString("producer", ns, producer);
			}

			foreach (string director in creator.GetDirector()) {
				writer.WriteElementString("director", ns, director);
			}

			foreach (string writeString in creator.GetWriter()) {
				writer.WriteElementString("writer", ns, writeString);
			}

			foreach (string arrangedBy in creator.GetArrangedBy()) {
				writer.WriteElementString("arrangedBy", ns, arrangedBy);
			}

			foreach (string composer in creator.GetComposer()) {
				writer.WriteElementString("composer", ns, composer);
			}

			foreach (string organization in creator.GetOrganization()) {
				writer.WriteElementString("organization", ns, organization);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// ContributorTypeを出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="contributor">ContributorType</param>
		/// <param name="ns">名前空間</param>
		protected void WriteContributorDocument(XmlWriter writer, ContributorType contributor, string ns) {
			writer.WriteStartElement("contributor", "urn:BDA:bdmv;titleinfo");

			foreach (string editor in contributor.GetEditor()) {
				writer.WriteElementString("editor", ns, editor);
			}

			foreach (string execProducer in contributor.GetExecProducer()) {
				writer.WriteElementString("execProducer", ns, execProducer);
			}

			foreach (string cg in contributor.GetCG()) {
				writer.WriteElementString("CG", ns, cg);
			}

			foreach (string costume in contributor.GetCostumes()) {
				writer.WriteElementString("costumes", ns, costume);
			}

			foreach (string sound in contributor.GetSound()) {
				writer.WriteElementString("sound", ns, sound);
			}

			foreach (string musicBy in contributor.GetMusicBy()) {
				writer.WriteElementString("musicBy", ns, musicBy);
			}

			foreach (string performer in contributor.GetPerfomer()) {
				writer.WriteElementString("performer", ns, performer);
			}

			foreach (string principalArtist in contributor.GetPrincipalArtist()) {
				writer.WriteElementString("principalArtist", ns, principalArtist);
			}

			foreach (string organization in contributor.GetOrganization()) {
				writer.WriteElementString("organization", ns, organization);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// FormatTypeを出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="format">FormatType</param>
		/// <param name="ns">名前空間</param>
		protected void WriteFormatDocument(XmlWriter writer, FormatType format, string ns) {
			writer.WriteStartElement("format", "urn:BDA:bdmv;titleinfo");

			foreach (string aspectRatio in format.GetAspectRatio()) {
				writer.WriteElementString("aspectRatio", ns, aspectRatio);
			}

			InternalWriteElementString(writer, (format.GetRunTime() != null), "runTime", ns, format.GetRunTime());

			foreach (string subtitleLang in format.GetSubtitleLang()) {
				writer.WriteElementString("subtitleLang", ns, subtitleLang);
			}

			foreach (string supportedAudio in format.GetSupportedAudio()) {
				writer.WriteElementString("supportedAudio", ns, supportedAudio);
			}

			foreach (string tempo in format.GetTempo()) {
				writer.WriteElementString("tempo", ns, tempo);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// TypeTypeを出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="type">TypeType</param>
		/// <param name="ns">名前空間</param>
		protected void WriteTypeDocument(XmlWriter writer, TypeType type, string ns) {
			// Returns without writing when there is no title type, no genre, no pg flag and no
			// content type, so an empty object produces no type element at all rather than an
			// empty one. The check reads Count on GetGenre, so that list must not be null.
			if ((type.GetTitleType() == null) &&
				(type.GetGenre().Count == 0) && 
				(!type.IsPgFlg()) &&
				(type.GetContentType() == null)) {
				return;
			}
			writer.WriteStartElement("type", "urn:BDA:bdmv;titleinfo");

			InternalWriteElementString(writer, (type.GetTitleType() != null), "titleType", ns, type.GetTitleType());

			foreach (string genre in type.GetGenre()) {
				writer.WriteElementString("genre", ns, genre);
			}

			// pg is controlled by IsPgFlg rather than by a null test, because its value comes from
			// GetPg and is converted to text with XmlConvert. The conversion runs even when the
			// flag is false, but its result is then discarded.
			InternalWriteElementString(writer, type.IsPgFlg(), "pg", ns, System.Xml.XmlConvert.ToString(type.GetPg()));

			InternalWriteElementString(writer, (type.GetContentType() != null), "contentType", ns, type.GetContentType());

			writer.WriteEndElement();
		}

		/// <summary>
		/// DescriptionTypeを出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="description">DescriptionType</param>
		/// <param name="ns">名前空間</param>
		protected void WriteDescriptionDocument(XmlWriter writer, DescriptionType description, string ns) {
			// Skips the whole description element when the abstract, award and thumbnail lists are
			// all empty. If any one of them has an entry, the element is written containing only
			// the non-empty parts.
			if ((description.GetAbstract().Count == 0) &&
				(description.GetAward().Count == 0) &&
				(description.GetThumbnail().Count == 0)) {
				return;
			}
			writer.WriteStartElement("description", "urn:BDA:bdmv;titleinfo");

			foreach (string abstractStr in description.GetAbstract()) {
				writer.WriteElementString("abstract", ns, abstractStr);
			}

			foreach (AwardType award in description.GetAward()) {
				WriteAwardDocument(writer, award, ns);
			}

			foreach (ThumbnailType thumbnail in description.GetThumbnail()) {
				// Unlike the discinfo description, only href is written here. A thumbnail with a
				// null href becomes an empty thumbnail element.
				writer.WriteStartElement("thumbnail", "urn:BDA:bdmv;titleinfo");
				InternalWriteAttributeString(writer, (thumbnail.GetHref() != null), "href", thumbnail.GetHref());
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// AwardTypeを出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="award">AwardType</param>
		/// <param name="ns">名前空間</param>
		protected void WriteAwardDocument(XmlWriter writer, AwardType award, string ns) {
			writer.WriteStartElement("award", "urn:BDA:bdmv;titleinfo");

			InternalWriteElementString(writer, (award.GetName() != null), "name", ns, award.GetName());

			InternalWriteElementString(writer, (award.GetYear() != null), "year", ns, award.GetYear());

			InternalWriteElementString(writer, (award.GetField() != null), "field", ns, award.GetField());

			writer.WriteEndElement();
		}

		/// <summary>
		/// AuthorDefType_DiscLibを出力する。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="authorDef">AuthorDefType_DiscLib</param>
		/// <param name="ns">名前空間</param>
		protected void WriteTitleAuthorDefType(XmlWriter writer, AuthorDefType_DiscLib authorDef, string ns) {
			writer.WriteStartElement("authordef", "urn:BDA:bdmv;titleinfo");

			InternalWriteElementString(writer, (authorDef.GetName() != null), "name", ns, authorDef.GetName());

			// Recurses like WriteDiscAuthorDefType, nesting each child definition inside its
			// parent's authordef element.
			foreach (AuthorDefType_DiscLib type in authorDef.GetAuthorDefType()) {
				WriteTitleAuthorDefType(writer, type, ns);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// 存在している場合にだけ要素を書き込みます。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="output">存在しているか</param>
		/// <param name="localName">要素名</param>
		/// <param name="ns">名前空間</param>
		/// <param name="value">値</param>
		protected void InternalWriteElementString(XmlWriter writer, bool output, string localName, string ns, string value) {
			// The caller computes output, so the flag and the value can differ, as with pg, where
			// the flag is separate from the value. When output is false, nothing is written and
			// value is ignored.
			if (output) {
				// A null ns writes the element with no namespace. Every caller in this class
				// passes a namespace string.
				if (ns != null) {
					writer.WriteElementString(localName, ns, value);
				} else {
					writer.WriteElementString(localName, value);
				}
			}
		}

		/// <summary>
		/// 存在している場合にだけ属性を書き込みます。
		/// </summary>
		/// <param name="writer">出力先</param>
		/// <param name="output">存在しているか</param>
		/// <param name="localName">属性名</param>
		/// <param name="value">属性値</param>
		protected void InternalWriteAttributeString(XmlWriter writer, bool output, string localName, string value) {
			// Attributes are written unqualified on whichever start tag is currently open, so this
			// must be called before any child content of that element.
			if (output) {
				writer.WriteAttributeString(localName, value);
			}
		}
	}
}
