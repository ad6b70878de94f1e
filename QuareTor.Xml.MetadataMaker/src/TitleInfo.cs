/*
 * Holds the metadata for one title on the disc, the per-title counterpart of DiscInfo. Several
 * elements are structured objects here: format is a FormatType, type is a TypeType, and creator,
 * contributor and description are lists of CreatorType, ContributorType and DescriptionType
 * objects, filled by Set methods that append. Coverage is a list rather than a single string.
 * String setters and Add methods apply the same 256-character limit, or 131072 for the free-form
 * author text. DiscLib keeps these objects in an ordered list.
 */
using System.Collections;

namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// Descr: Dublin Core의 글자수 제한 조건이 있는 Element들은 다른 곳에도 사용될 수 있기에 적용하지 않겠음...
	/// Name : Metadata Authoring Tool For DiscLib - TitleInfo
	/// </summary>
	public class TitleInfo
	{
		protected TitleType m_title;
		protected ArrayList m_creator;
		protected ArrayList m_contributor;
		protected FormatType m_format;
		protected TypeType m_type;
		protected ArrayList m_publisher;
		protected ArrayList m_language;
		protected ArrayList m_description;
		protected ArrayList m_relation;
		protected ArrayList m_coverage;
		protected ArrayList m_source;
		protected ArrayList m_subject;
		protected string m_rights;
		protected ArrayList m_identifier;
		protected string m_date;
		protected ArrayList m_authorDef;
		protected string m_authorFree;

		/// <summary>
		/// Title, format and type start null and are filled only by their setters; every list
		/// starts empty.
		/// </summary>
		public TitleInfo()
		{
			m_title = null;
			m_creator = new ArrayList();
			m_contributor = new ArrayList();
			m_format = null;
			m_type = null;
			m_rights = null;
			m_date = null;
			m_description = new ArrayList();
			m_subject = new ArrayList();
			m_relation = new ArrayList();
			m_publisher = new ArrayList();
			m_source = new ArrayList();
			m_language = new ArrayList();
			m_identifier = new ArrayList();
			m_authorDef = new ArrayList();
			m_authorFree = null;
			m_coverage = new ArrayList();
		}

		public TitleType GetTitle() 
		{
			return m_title;
		}

		public void SetTitle(TitleType title) 
		{
			m_title = title;
		}

		public ArrayList GetCreator()
		{
			return m_creator;
		}

		/// <summary>
		/// Appends one CreatorType per call, so several role groups can be attached; the list is
		/// never replaced and no null check is made.
		/// </summary>
		public bool SetCreator(CreatorType creator)
		{
			m_creator.Add(creator);
			return true;
		}

		public ArrayList GetContributor()
		{
			return m_contributor;
		}

		public bool SetContributor(ContributorType contributor)
		{
			m_contributor.Add(contributor);
			return true;
		}

		public FormatType GetFormat() 
		{
			return m_format;
		}

		/// <summary>
		/// Replaces the single FormatType reference and always returns true.
		/// </summary>
		public bool SetFormat(FormatType format) 
		{
			m_format = format;
			return true;
		}

		public TypeType GetTypeType() 
		{
			return m_type;
		}

		public bool SetTypeType(TypeType type) 
		{
			m_type = type;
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

		public ArrayList GetLanguage()
		{
			return m_language;
		}

		public bool AddLanguage(string language)
		{
			// Same cap as DiscInfo: at most 32 languages through this method, since the count is
			// checked before adding.
			if((language.Length > 256)||(m_language.Count > 31)) return false;
			m_language.Add(language);
			return true;
		}

		public bool SetLanguage(ArrayList languages)
		{
			m_language = languages;
			return true;
		}

		public ArrayList GetDescription()
		{
			return m_description;
		}

		/// <summary>
		/// Adds one more DescriptionType to the list, whereas the method of the same name in
		/// DiscInfo replaces a single description.
		/// </summary>
		public void SetDescription(DescriptionType description)
		{
			m_description.Add(description);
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

		public ArrayList GetCoverage()
		{
			return m_coverage;
		}

		/// <summary>
		/// Each coverage string is added to the list separately, with the 256-character limit.
		/// </summary>
		public bool AddCoverage(string coverage)
		{			
			if(coverage.Length > 256) return false;
			m_coverage.Add(coverage);
			return true;
		}

		public bool SetCoverage(ArrayList coverages)
		{
			m_coverage = coverages;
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

		public ArrayList GetSubject()
		{
			return m_subject;
		}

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

		public string GetRights()
		{
			return m_rights;
		}

		public bool SetRights(string rights)
		{
			if(rights.Length > 256) return false;
			m_rights = rights;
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

		public string GetDate()
		{
			return m_date;
		}

		/// <summary>
		/// The date is kept as a free string; only its length is checked, not its form.
		/// </summary>
		public bool SetDate(string date)
		{			
			if(date.Length > 256) return false;
			m_date = date;
			return true;
		}

		public ArrayList GetAuthorDef()
		{
			return m_authorDef;
		}

		/// <summary>
		/// Appends, like DiscInfo.SetAuthorDef, instead of replacing.
		/// </summary>
		public void SetAuthorDef(AuthorDefType_DiscLib authorDef)
		{
			m_authorDef.Add(authorDef);
		}

		public string GetAuthorFree()
		{
			return m_authorFree;
		}

		/// <summary>
		/// A null argument throws NullReferenceException at the Length check rather than returning
		/// false.
		/// </summary>
		public bool SetAuthorFree(string authorFree)
		{
			if(authorFree.Length > 131072) return false;
			m_authorFree = authorFree;
			return true;
		}
	}
}
