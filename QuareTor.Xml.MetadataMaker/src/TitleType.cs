/*
 * Holds a title name, alternative names, a set count and a set number as strings, plus a boolean
 * with a separate flag that records whether the boolean was ever set.
 */
using System.Collections;

namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// Descr: Root DiscInfo, TitleInfo...
	/// Name : Metadata Authoring Tool For DiscLib - TitleType
	/// </summary>
	public class TitleType
	{
		protected string m_name;
		protected ArrayList m_alternative;
		protected string m_numSets;
		protected string m_setNumber;
		/// <summary>
		/// Both bools start false; m_repTitleFlg lets a caller tell an explicit false from one that
		/// was never set.
		/// </summary>
		protected bool m_repTitle;
		protected bool m_repTitleFlg;
		
		public TitleType()
		{
			m_name = null;
			m_alternative = new ArrayList();
			m_numSets = null;
			m_setNumber = null;
			m_repTitle = false;
			m_repTitleFlg = false;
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

		public ArrayList GetAlternative()
		{
			return m_alternative;
		}

		public bool AddAlternative(string alternative)
		{		
			if(alternative.Length > 256) return false;
			m_alternative.Add(alternative);
			return true;
		}

		public bool SetAlternative(ArrayList alternatives)
		{
			m_alternative = alternatives;
			return true;
		}

		public string GetNumSets()
		{
			return m_numSets;
		}

		/// <summary>
		/// NumSets and SetNumber are strings, so only their length (up to 256) is checked, not
		/// whether they hold numbers.
		/// </summary>
		public bool SetNumSets(string numSets)
		{
			if(numSets.Length > 256) return false;
			m_numSets = numSets;
			return true;
		}

		public string GetSetNumber()
		{
			return m_setNumber;
		}

		public bool SetSetNumber(string setNumber)
		{
			if(setNumber.Length > 256) return false;
			m_setNumber = setNumber;
			return true;
		}

		public bool GetRepTitle()
		{
			return m_repTitle;
		}

		/// <summary>
		/// Setting either true or false marks the flag, and nothing clears it again.
		/// </summary>
		public bool SetRepTitle(bool repTitle)
		{
			m_repTitle = repTitle;
			m_repTitleFlg = true;
			return true;
		}

		public bool IsRepTitleFlg()
		{
			return m_repTitleFlg;
		}
	}
}
