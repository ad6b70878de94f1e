/*
 * Stores an award's name, year and field as three separate strings, each starting null; each
 * setter refuses a value longer than 256 characters by returning false and leaves the previous
 * value in place.
 */
namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// Descr: Root DiscInfo, TitleInfo...
	/// Name : Metadata Authoring Tool For DiscLib - AwardType
	/// </summary>
	public class AwardType
	{
		protected string m_name;
		protected string m_year;
		protected string m_field;

		public AwardType()
		{
			m_name = null;
			m_year = null;
			m_field = null;
		}

		public string GetName()
		{
			return m_name;
		}

		/// <summary>
		/// A null argument throws NullReferenceException at the Length check instead of returning
		/// false.
		/// </summary>
		public bool SetName(string name)
		{
			if(name.Length > 256) return false;
			m_name = name;
			return true;
		}

		public string GetYear()
		{
			return m_year;
		}

		public bool SetYear(string year)
		{
			if(year.Length > 256) return false;
			m_year = year;
			return true;
		}

		public string GetField()
		{
			return m_field;
		}

		public bool SetField(string field)
		{
			if(field.Length > 256) return false;
			m_field = field;
			return true;
		}
	}
}
