/*
 * Describes a title's type: a title-type string, a list of genres, a content-type string and an
 * integer pg value with a flag that shows whether pg was set. TitleInfo holds one TypeType through
 * SetTypeType.
 */
using System.Collections;

namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// Descr: Root DiscInfo, TitleInfo...
	/// Name : Metadata Authoring Tool For DiscLib - TypeType
	/// </summary>
	public class TypeType
	{
		protected string m_titleType;
		protected ArrayList m_genre;
		/// <summary>
		/// Left at the int default 0 until SetPg succeeds; IsPgFlg tells a set 0 from no value.
		/// </summary>
		protected int m_pg;
		protected string m_contentType;
		protected bool m_pgFlg;

		public TypeType()
		{
			m_titleType = null;
			m_genre = new ArrayList();
			m_contentType = null;
			m_pgFlg = false;
		}

		public string GetTitleType()
		{
			return m_titleType;
		}

		public bool SetTitleType(string titleType)
		{
			if(titleType.Length > 256) return false;
			m_titleType = titleType;
			return true;
		}

		public ArrayList GetGenre()
		{
			return m_genre;
		}

		public bool AddGenre(string genre)
		{		
			if(genre.Length > 256) return false;
			m_genre.Add(genre);
			return true;
		}

		public bool SetGenre(ArrayList genres)
		{
			m_genre = genres;
			return true;
		}

		public int GetPg()
		{
			return m_pg;
		}

		public bool SetPg(int pg)
		{	
			try
			{
				// Only 0 to 255 is stored; outside that range the method returns false and the
				// flag keeps its old state.
				if(pg < 0 || pg > 255) return false;
				m_pg = pg;
				m_pgFlg = true;
				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool IsPgFlg()
		{
			return m_pgFlg;
		}

		public string GetContentType()
		{
			return m_contentType;
		}

		public bool SetContentType(string contentType)
		{
			if(contentType.Length > 256) return false;
			m_contentType = contentType;
			return true;
		}
	}
}
