namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// Fade の概要の説明です。
	/// </summary>
	public class Fade
	{
		/// <summary>
		/// It takes the enum's default value until SetFadeType runs.
		/// </summary>
		private FadeType m_fadeType;

		/// <summary>
		/// フェードイン・フェードアウト
		/// </summary>
		public FadeType FadeType
		{
			get
			{
				return m_fadeType;
			}
			set
			{
				m_fadeType = value;
			}
		}
	}
}
