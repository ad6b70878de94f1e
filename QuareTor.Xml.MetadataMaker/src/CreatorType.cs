/*
 * Groups creator names by role (actor, producer, director, writer, arranger, composer,
 * organization), with one ArrayList of strings per role. Each role has a Get that returns the live
 * list, an Add that appends a name of at most 256 characters, and a Set that replaces the list
 * with the caller's own. The lists are created empty in the constructor; TitleInfo.SetCreator
 * appends whole CreatorType objects to its own list.
 */
using System.Collections;

namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// Descr: Root DiscInfo, TitleInfo...
	/// Name : Metadata Authoring Tool For DiscLib - CreatorType
	/// </summary>
	public class CreatorType
	{
		protected ArrayList m_actor;
		protected ArrayList m_producer;
		protected ArrayList m_director;
		protected ArrayList m_writer;
		protected ArrayList m_arrangedBy;
		protected ArrayList m_composer;
		protected ArrayList m_organization;

		public CreatorType()
		{
			m_actor = new ArrayList();
			m_producer = new ArrayList();
			m_director = new ArrayList();
			m_writer = new ArrayList();
			m_arrangedBy = new ArrayList();
			m_composer = new ArrayList();	
			m_organization = new ArrayList();
		}

		public ArrayList GetActor()
		{
			return m_actor;
		}

		/// <summary>
		/// Returns false for a name longer than 256 characters without adding it; duplicates are
		/// not checked, so the same name can be added twice.
		/// </summary>
		public bool AddActor(string actor)
		{		
			if(actor.Length > 256) return false;
			m_actor.Add(actor);
			return true;
		}

		/// <summary>
		/// Replaces the list reference outright; names already added through AddActor are dropped,
		/// and the lengths in the new list are not checked.
		/// </summary>
		public bool SetActor(ArrayList actor)
		{
			m_actor = actor;
			return true;
		}

		public ArrayList GetProducer()
		{
			return m_producer;
		}

		public bool AddProducer(string producer)
		{		
			if(producer.Length > 256) return false;
			m_producer.Add(producer);
			return true;
		}

		public bool SetProducer(ArrayList producer)
		{
			m_producer = producer;
			return true;
		}

		public ArrayList GetDirector()
		{
			return m_director;
		}

		public bool AddDirector(string director)
		{		
			if(director.Length > 256) return false;
			m_director.Add(director);
			return true;
		}

		public bool SetDirector(ArrayList director)
		{
			m_director = director;
			return true;
		}

		public ArrayList GetWriter()
		{
			return m_writer;
		}

		public bool AddWriter(string writer)
		{		
			if(writer.Length > 256) return false;
			m_writer.Add(writer);
			return true;
		}

		public bool SetWriter(ArrayList writer)
		{
			m_writer = writer;
			return true;
		}

		public ArrayList GetArrangedBy()
		{
			return m_arrangedBy;
		}

		public bool AddArrangedBy(string arrangedBy)
		{		
			if(arrangedBy.Length > 256) return false;
			m_arrangedBy.Add(arrangedBy);
			return true;
		}

		public bool SetArrangedBy(ArrayList arrangedBy)
		{
			m_arrangedBy = arrangedBy;
			return true;
		}

		public ArrayList GetComposer()
		{
			return m_composer;
		}

		public bool AddComposer(string composer)
		{		
			if(composer.Length > 256) return false;
			m_composer.Add(composer);
			return true;
		}

		public bool SetComposer(ArrayList composer)
		{
			m_composer = composer;
			return true;
		}

		/// <summary>
		/// This organization list is separate from the ContributorType list of the same name.
		/// </summary>
		public ArrayList GetOrganization()
		{
			return m_organization;
		}

		public bool AddOrganization(string organization)
		{		
			if(organization.Length > 256) return false;
			m_organization.Add(organization);
			return true;
		}

		public bool SetOrganization(ArrayList organization)
		{
			m_organization = organization;
			return true;
		}
	}
}
