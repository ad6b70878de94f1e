namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// BdnCrop の概要の説明です。
	/// </summary>
	public class Crop
	{
		/// <summary>
		/// When IsRect is false, these four values may mean edges rather than a size, as the paired
		/// names suggest. This class only stores them.
		/// </summary>
		private bool m_IsRect = false;
		private int m_Y_Top = 0;
		private int m_Height_Bottom = 0;
		private int m_X_Left = 0;
		private int m_Width_Right = 0;
		private bool m_IsRelative = false;


		/// <summary>
		/// Rect属性が Valueであるかをチェックする
		/// </summary>
		public bool IsRect
		{
			get
			{
				return m_IsRect;
			}
			set
			{
				m_IsRect = value;
			}
		}
		
        /// <summary>
        /// Rect属性の Top部分の値
        /// </summary>
		public int Y_Top
		{
			get
			{
				return m_Y_Top;
			}
			set
			{
				m_Y_Top = value;
			}
		}

		/// <summary>
        /// Rect属性の Bottom部分の値
		/// </summary>
		public int Height_Bottom
		{
			get
			{
				return m_Height_Bottom;
			}
			set
			{
				m_Height_Bottom = value;
			}
		}

		/// <summary>
		/// Rect属性の Left部分の値
		/// </summary>
		public int X_Left
		{
			get
			{
				return m_X_Left;
			}
			set
			{
				m_X_Left = value;
			}
		}
		
		/// <summary>
        /// Rect属性の Right部分の値
		/// </summary>
		public int Width_Right
		{
			get
			{
				return m_Width_Right;
			}
			set
			{
				m_Width_Right = value;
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
