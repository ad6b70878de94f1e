/*
 * Holds the settings of a color effect: palette ID, color mode, and four float coefficients whose
 * names pair Y with R, Cb with G, Cr with B and T with A. It also holds the Relative and Factor
 * flags and a YUVPalette. Every member is a plain get/set pair with no checks.
 */
namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// ColorData の概要の説明です。
	/// </summary>
	public class Color
	{
		private string m_paletteID;
		private string m_colorMode = null;
		/// <summary>
		/// Each Color gets its own YUVPalette, and the setter can replace it or set it to null.
		/// </summary>
		private YUVPalette m_YUVPalette = new YUVPalette();
		/// <summary>
		/// The coefficients are 0 until set.
		/// </summary>
		private float m_coefficients_Y_R;
		private float m_coefficients_Cb_G;
		private float m_coefficients_Cr_B;
		private float m_coefficients_T_A;
		/// <summary>
		/// Both flags start false.
		/// </summary>
		private bool m_IsRelative = false;
		private bool m_IsFactor = false;

		public string PaletteID
		{
			get
			{
				return m_paletteID;
			}
			set
			{
				m_paletteID = value;
			}
		}

		/// <summary>
		/// ColorModeをセット
		/// </summary>
		public string ColorMode
		{
			get
			{
				return m_colorMode;
			}
			set
			{
				// Stored as given, with no lowercasing and no check of the mode.
				m_colorMode = value;
			}
		}

		/// <summary>
		/// rate Rの値
		/// </summary>
		public float Coefficients_Y_R
		{
			get
			{
				return m_coefficients_Y_R;
			}
			set
			{
				m_coefficients_Y_R = value;
			}
		}

		/// <summary>
		/// rate Gの値
		/// </summary>
		public float Coefficients_Cb_G
		{
			get
			{
				return m_coefficients_Cb_G;
			}
			set
			{
				m_coefficients_Cb_G = value;
			}
		}

		/// <summary>
		/// rate Bの値
		/// </summary>
		public float Coefficients_Cr_B
		{
			get
			{
				return m_coefficients_Cr_B;
			}
			set
			{
				m_coefficients_Cr_B = value;
			}
		}

		/// <summary>
		/// rate Aの値
		/// </summary>
		public float Coefficients_T_A
		{
			get
			{
				return m_coefficients_T_A;
			}
			set
			{
				m_coefficients_T_A = value;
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
		
		/// <summary>
		/// Factor属性が Valueであるかをチェックする
		/// </summary>
		public bool IsFactor
		{
			get
			{
				return m_IsFactor;
			}
			set
			{
				m_IsFactor = value;
			}
		}

		/// <summary>
		/// YUVパレット
		/// </summary>
		public YUVPalette YUVPalette
		{
			get
			{
				return m_YUVPalette;
			}
			set
			{
				m_YUVPalette = value;
			}
		}
	}

}
