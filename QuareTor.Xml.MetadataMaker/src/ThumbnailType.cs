namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// Descr: Root...
	/// Name : Metadata Authoring Tool For DiscLib - ThumbnailType
	/// </summary>
	public class ThumbnailType
	{
		/// <summary>
		/// Neither field has a length check; null or any length is stored as given.
		/// </summary>
		protected string m_href;
		protected string m_size;

		public ThumbnailType()
		{
			m_href = null;
			m_size = null;
		}

		public string GetHref()
		{
			return m_href;
		}

		public void SetHref(string href)
		{
			m_href = href;
		}

		public string GetSize()
		{
			return m_size;
		}

		/// <summary>
		/// Size is kept as a string, with no format check.
		/// </summary>
		public void SetSize(string size)
		{
			m_size = size;
		}
	}
}
