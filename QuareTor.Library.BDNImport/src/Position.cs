namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// BdnPosition の概要の説明です。
	/// </summary>
	public class Position
	{
		/// <summary>
		/// Flags and offsets are only stored here. How they apply to the graphic is decided
		/// elsewhere.
		/// </summary>
		private bool m_IsDelta = false;
		private int m_X = 0;
		private int m_Y = 0;
		private bool m_IsRelative = false;

		/// <summary>
		/// Delta属性が Valueであるかをチェックする
		/// </summary>
		public bool IsDelta
		{
			get
			{
				return m_IsDelta;
			}
			set
			{
				m_IsDelta = value;
			}
		}

		/// <summary>
		/// Position XのX値
		/// </summary>
		public int X
		{
			get
			{
				return m_X;
			}
			set
			{
				m_X = value;
			}
		}

		/// <summary>
		/// Position Yの Y値
		/// </summary>
		public int Y
		{
			get
			{
				return m_Y;
			}
			set
			{
				m_Y = value;
			}
		}

		/// <summary>
		/// Relative属性が Valueであるかをチェックする
		/// </summary>
		public bool IsRelative
		{
			get
			{
				return m_IsRelative;
			}
			set
			{
				m_IsRelative = value;
			}
		}
	}
}
