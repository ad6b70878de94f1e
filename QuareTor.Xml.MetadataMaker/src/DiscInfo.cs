/*
 * Holds the disc-level metadata record: a TitleType, a DescriptionType, single strings for rights,
 * date, coverage, type and free-form author text, and ArrayLists for the repeatable elements.
 * Single-string setters and Add methods return false and keep the old state when a value is over
 * its length limit, which is 256 characters for most fields and 131072 for the free-form author
 * text. Set methods that take an ArrayList store the caller's list as is. DiscLib keeps one
 * DiscInfo, set through SetDiscInfo.
 */
using System.Collections;

namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// Descr: Dublin Core의 글자수 제한 조건이 있는 Element들은 다른 곳에도 사용될 수 있기에 적용하지 않겠음...
	/// Name : Metadata Authoring Tool For DiscLib - DiscInfo
	/// </summary>
	public class DiscInfo
	{
		protected TitleType m_title;
		protected DescriptionType m_description;
		protected string m_rights;
		protected string m_date;
		protected string m_coverage;
		protected ArrayList m_subject;
		protected ArrayList m_relation;
		protected ArrayList m_creator;
		protected ArrayList m_publisher;
		protected ArrayList m_contributor;
		protected string m_type;
		protected ArrayList m_format;
		protected ArrayList m_source;
		protected ArrayList m_language;
		protected ArrayList m_identifier;
		protected ArrayList m_authorDef;
		protected string m_authorFree;

		/// <summary>
		/// Title and description start null and must be set with SetTitle and SetDescription before
		/// anything reads through them; the repeatable elements start as empty lists.
		/// </summary>
		public DiscInfo()
		{
			m_title = null;
			m_description = null;
			m_rights = null;
			m_date = null;
			m_coverage = null;
			m_subject = new ArrayList();
			m_relation = new ArrayList();
			m_creator = new ArrayList();
			m_publisher = new ArrayList();
			m_contributor = new ArrayList();
			m_type = null;
			m_format = new ArrayList();
			m_source = new ArrayList();
			m_language = new ArrayList();
			m_identifier = new ArrayList();
			m_authorDef = new ArrayList();
			m_authorFree = null;
		}

		public TitleType GetTitle()
		{
			return m_title;
		}

		/// <summary>
		/// Stores the reference with no null check, so passing null clears the title.
		/// </summary>
		public void SetTitle(TitleType title)
		{
			m_title = title;
		}

		public DescriptionType GetDescription()
		{
			return m_description;
		}

		public void SetDescription(DescriptionType description)
		{
			m_description = description;
		}

		public string GetRights()
		{
			return m_rights;
		}

		public bool SetRights(string rights)
		{
			// A rejected value leaves any earlier rights string in place; a null argument throws
			// NullReferenceException here.
			if(rights.Length > 256) return false;
			m_rights = rights;
			return true;
		}

		public string GetDate()
		{
			return m_date;
		}

		public bool SetDate(string date)
		{			
			if(date.Length > 256) return false;
			m_date = date;
			return true;
		}

		public string GetCoverage()
		{
			return m_coverage;
		}

		public bool SetCoverage(string coverage)
		{
			if(coverage.Length > 256) return false;
			m_coverage = coverage;
			return true;
		}

		public ArrayList GetSubject()
		{
			return m_subject;
		}

		/// <summary>
		/// Subjects are plain strings here, each limited to 256 characters, and duplicates are
		/// kept.
		/// </summary>
		public bool AddSubject(string subject)
		{		
			if(subject.Length > 256) return false;
			m_subject.Add(subject);
			return true;
		}

		public bool SetSubject(ArrayList subjects)
		{
			m_subject = subjects;
			return true;
		}

		public ArrayList GetRelation()
		{
			return m_relation;
		}

		public bool AddRelation(string relation)
		{
			if(relation.Length > 256) return false;
			m_relation.Add(relation);
			return true;
		}

		public bool SetRelation(ArrayList relations)
		{
			m_relation = relations;
			return true;
		}

		public ArrayList GetCreator()
		{
			return m_creator;
		}

		public bool AddCreator(string creator)
		{
			if(creator.Length > 256) return false;
			m_creator.Add(creator);
			return true;
		}

		public bool SetCreator(ArrayList creators)
		{
			m_creator = creators;
			return true;
		}

		public ArrayList GetPublisher()
		{
			return m_publisher;
		}

		public bool AddPublisher(string publisher)
		{
			if(publisher.Length > 256) return false;
			m_publisher.Add(publisher);
			return true;
		}

		public bool SetPublisher(ArrayList publishers)
		{
			m_publisher = publishers;
			return true;
		}

		public ArrayList GetContributor()
		{
			return m_contributor;
		}

		public bool AddContributor(string contributor)
		{
			if(contributor.Length > 256) return false;
			m_contributor.Add(contributor);
			return true;
		}

		public bool SetContributor(ArrayList contributors)
		{
			m_contributor = contributors;
			return true;
		}

		/// <summary>
		/// Named GetTypeType while the setter is SetType; both use m_type, a plain string, whereas
		/// in TitleInfo the type is a TypeType object.
		/// </summary>
		public string GetTypeType()
		{
			return m_type;
		}

		public bool SetType(string type)
		{
			if(type.Length > 256) return false;
			m_type = type;
			return true;
		}

		public ArrayList GetFormat()
		{
			return m_format;
		}

		public bool AddFormat(string format)
		{
			if(format.Length > 256) return false;
			m_format.Add(format);
			return true;
		}

		public bool SetFormat(ArrayList formats)
		{
			m_format = formats;
			return true;
		}

		public ArrayList GetSource()
		{
			return m_source;
		}

		public bool AddSource(string source)
		{
			if(source.Length > 256) return false;
			m_source.Add(source);
			return true;
		}

		public bool SetSource(ArrayList sources)
		{
			m_source = sources;
			return true;
		}

		public ArrayList GetLanguage()
		{
			return m_language;
		}

		public bool AddLanguage(string language)
		{
			// Both limits are checked before adding: with 31 languages present one more is
			// accepted, giving 32, and with 32 present the call returns false. The list therefore
			// holds at most 32 entries, unless SetLanguage supplies a longer one.
			if((language.Length > 256)||(m_language.Count > 31)) return false;
			m_language.Add(language);
			return true;
		}

		public bool SetLanguage(ArrayList languages)
		{
			m_language = languages;
			return true;
		}

		public ArrayList GetIdentifier()
		{
			return m_identifier;
		}

		public bool AddIdentifier(string identifier)
		{
			if(identifier.Length > 256) return false;
			m_identifier.Add(identifier);
			return true;
		}

		public bool SetIdentifier(ArrayList identifiers)
		{
			m_identifier = identifiers;
			return true;
		}

		public ArrayList GetAuthorDef()
		{
			return m_authorDef;
		}

		/// <summary>
		/// Despite its name this appends one more AuthorDefType_DiscLib to the list instead of
		/// replacing it; GetAuthorDef returns that list.
		/// </summary>
		public void SetAuthorDef(AuthorDefType_DiscLib authorDef)
		{
			m_authorDef.Add(authorDef);
		}

		public string GetAuthorFree()
		{
			return m_authorFree;
		}

		public bool SetAuthorFree(string authorFree)
		{
			// Free-form text gets the larger limit: 131072 characters is accepted and 131073
			// returns false.
			if(authorFree.Length > 131072) return false;
			m_authorFree = authorFree;
			return true;
		}
	}
}
