/*
 * Holds a named author-defined element that can nest further instances of itself, forming a tree.
 * SetName stores the name only if it is at most 256 characters, and AddAuthorDefType appends a
 * child node to the list that GetAuthorDefType returns.
 */
using System.Collections;

namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// Descr: Root DiscInfo, TitleInfo...
	/// Name : Metadata Authoring Tool For DiscLib - AuthorDefType
	/// </summary>
	public class AuthorDefType_DiscLib
	{
		protected string m_name;
		protected ArrayList m_authorDefType;

		public AuthorDefType_DiscLib()
		{
			m_name = null;
			m_authorDefType = new ArrayList();
		}

		public string GetName()
		{
			return m_name;
		}

		public bool SetName(string name)
		{
			if(name.Length > 256) return false;
			m_name = name;
			return true;
		}

		public ArrayList GetAuthorDefType()
		{
			return m_authorDefType;
		}

		public void AddAuthorDefType(AuthorDefType_DiscLib authorDefType)
		{
			m_authorDefType.Add(authorDefType);
		}

		public void SetAuthorDefType(ArrayList authorDefTypes)
		{
			m_authorDefType = authorDefTypes;
		}
	}
}
