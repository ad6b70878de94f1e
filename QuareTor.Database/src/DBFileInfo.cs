namespace QuareTor.Database
{
	/// <summary>
	/// DBFileInfo element of the project database file.
	/// </summary>
	public class DBFileInfo
	{
		/// <summary>
		/// Name of the element, as ProjectWriter writes it.
		/// </summary>
		public const string XML_ELEMENT_NAME = "DBFileInfo";
	}
}
