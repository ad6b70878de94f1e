/*
 * Holds the descriptive parts of a title: abstracts as strings of up to 131072 characters, plus
 * lists of AwardType, TableOfContentsType and ThumbnailType objects. Several of the setters append
 * rather than replace.
 */
using System.Collections;

namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// Descr: Root...
	/// Name : Metadata Authoring Tool For DiscLib - DescriptionType
	/// </summary>
	public class DescriptionType
	{
		protected ArrayList m_abstract;
		protected ArrayList m_award;
		protected ArrayList m_tableOfContents;
		protected ArrayList m_thumbnail;

		public DescriptionType()
		{
			m_abstract = new ArrayList();
			m_award = new ArrayList();
			m_tableOfContents = new ArrayList();
			m_thumbnail = new ArrayList();
		}

		public ArrayList GetAbstract()
		{
			return m_abstract;
		}

		public bool AddAbstract(string abstRact)
		{		
			if(abstRact.Length > 131072) return false;
			m_abstract.Add(abstRact);
			return true;
		}

		public bool SetAbstract(ArrayList abstRacts)
		{
			m_abstract = abstRacts;
			return true;
		}

		public ArrayList GetAward()
		{
			return m_award;
		}

		/// <summary>
		/// Appends the award to the list rather than replacing it, so each call adds one more
		/// entry.
		/// </summary>
		public bool SetAward(AwardType award)
		{	
			m_award.Add(award);
			return true;
		}

		public ArrayList GetTableOfContents()
		{
			return m_tableOfContents;
		}

		public bool SetTableOfContents(TableOfContentsType tableOfContents)
		{		
			// The check runs before the add, so a call with 1001 entries present still succeeds
			// and the list can reach 1002; with 1002 present the call returns false.
			if(m_tableOfContents.Count > 1001) return false;
			m_tableOfContents.Add(tableOfContents);
			return true;
		}

		public bool InsertTableOfContents(TableOfContentsType tableOfContents, int idx)
		{
			if(m_tableOfContents.Count > 1001) return false;
			// An idx below zero or above Count throws ArgumentOutOfRangeException from Insert; an
			// idx equal to Count appends.
			m_tableOfContents.Insert(idx, tableOfContents);
			return true;
		}

		public ArrayList GetThumbnail()
		{
			return m_thumbnail;
		}

		public bool AddThumbnail(ThumbnailType thumbnail)
		{
			m_thumbnail.Add(thumbnail);
			return true;
		}

		public bool SetThumbnail(ArrayList thumbnails)
		{
			m_thumbnail = thumbnails;
			return true;
		}
	}
}
