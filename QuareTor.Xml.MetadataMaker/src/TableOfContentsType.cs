/*
 * One table-of-contents entry: a title name, a title link and a title number, with a flag that
 * records whether the number was ever set.
 */
namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// Summary description for TableOfContentsType.
	/// </summary>
	public class TableOfContentsType
	{
		protected string m_titleName;
		/// <summary>
		/// Not assigned in the constructor, so it holds the int default 0 until SetTitleNumber
		/// succeeds; check IsTitleNumberFlg to tell a real 0 from an unset value.
		/// </summary>
		protected int m_titleNumber;
		protected string m_titleLink;
		protected bool m_titleNumberFlg;
		
		public TableOfContentsType()
		{
			m_titleName = null;
			m_titleLink = null;
			m_titleNumberFlg = false;
		}

		public string GetTitleName()
		{
			return m_titleName;
		}

		public void SetTitleName(string titleName)
		{
			m_titleName = titleName;
		}

		public int GetTitleNumber()
		{
			return m_titleNumber;
		}

		public bool SetTitleNumber(int titleNumber)
		{
			try
			{
				// Accepts 0 through 65535 inclusive; any value outside that range returns false
				// and leaves both the number and the flag unchanged.
				if(titleNumber < 0 || 
					titleNumber > 65535) return false;
				m_titleNumber = titleNumber;
				m_titleNumberFlg = true;
				return true;
			}catch
			{
				return false;
			}
		}
		
		public bool IsTitleNumberFlg()
		{
			return m_titleNumberFlg;
		}

		public string GetTitleLink()
		{
			return m_titleLink;
		}

		public bool SetTitleLink(string titleLink)
		{
			if(titleLink.Length > 256) return false;
			m_titleLink = titleLink;
			return true;
		}
	}
}
