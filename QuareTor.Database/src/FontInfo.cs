/*
 * Holds font settings as a set of values, each next to a flag that only its setter turns true. No
 * value is checked or converted, and a getter returns the stored value, or 0 when unset. The flags
 * are how a reader tells an unset property from one explicitly set to 0. Nothing here clears a
 * flag once it is set.
 */
using System;
using QuareTor.Library;

namespace QuareTor.Database
{
	/// <summary>
	/// フォント情報構造体
	/// </summary>
	public class FontInfo
	{
		/// <summary>
		/// FontReference(IDREF)
		/// </summary>
		protected long m_fontIdRef;

		/// <summary>
		/// FontStyle
		/// </summary>
		protected Byte  m_fontStyle;

		/// <summary>
		/// FontSize(% number of the default size)
		/// </summary>
		protected Byte  m_fontSize;

		/// <summary>
		/// PaletteEntryReference(IDREF)
		/// </summary>
		protected Byte  m_paletteEntryIdRef;

		/// <summary>
		/// Character outlining paletteEntryReference(IDREF)
		/// </summary>
		protected Byte  m_outLinePaletteEntryIDRef;

		/// <summary>
		/// Character outlining thickness(unit:1pix)
		/// </summary>
		protected Byte  m_outLineThickness;

		/// <summary>
		/// FontReference 設定フラグ
		/// </summary>
		protected Boolean m_fontIdRefFlg;

		/// <summary>
		/// FontStyle 設定フラグ
		/// </summary>
		protected Boolean m_fontStyleFlg;

		/// <summary>
		/// FontSize 設定フラグ
		/// </summary>
		protected Boolean m_fontSizeFlg;

		/// <summary>
		/// PaletteEntryReference 設定フラグ
		/// </summary>
		protected Boolean m_paletteEntryIdRefFlg;

		/// <summary>
		/// Character outlining paletteEntryReference
		/// </summary>
		protected Boolean m_outLinePaletteEntryIDRefFlg;

		/// <summary>
		/// Character outlining thickness
		/// </summary>
		protected Boolean m_outLineThicknessFlg;

		/// <summary>
		/// All six flags start false. The values keep their C# default of 0 until set.
		/// </summary>
		public FontInfo()
		{
			this.m_fontIdRefFlg = false;
			this.m_fontStyleFlg = false;
			this.m_fontSizeFlg = false;
			this.m_paletteEntryIdRefFlg = false;
			this.m_outLinePaletteEntryIDRefFlg = false;
			this.m_outLineThicknessFlg = false;
		}

		public long GetFontIdRef()
		{
			return(this.m_fontIdRef);
		}

		/// <summary>
		/// The reference is a long, unlike the Byte palette references, so it is not limited to 0
		/// to 255.
		/// </summary>
		public void SetFontIdRef(long fontId)
		{
			this.m_fontIdRef = fontId;
			this.m_fontIdRefFlg = true;
		}

		public Boolean IsFontIdRefFlg()
		{
			return(this.m_fontIdRefFlg);
		}

		public byte GetFontStyle()
		{
			return(this.m_fontStyle);
		}

		public void SetFontStyle(byte fontStyle)
		{
			this.m_fontStyle = fontStyle;
			this.m_fontStyleFlg = true;
		}

		public Boolean IsFontStyleFlg()
		{
			return(this.m_fontStyleFlg);
		}

		public byte GetFontSize()
		{
			return(this.m_fontSize);
		}

		/// <summary>
		/// The field comment gives the size as a percentage of the default. The setter stores any
		/// byte without checking, so anything from 0 to 255 percent is kept.
		/// </summary>
		public void SetFontSize(byte fontSize)
		{
			this.m_fontSize = fontSize;
			this.m_fontSizeFlg = true;
		}

		public Boolean IsFontSizeFlg()
		{
			return(this.m_fontSizeFlg);
		}

		public byte GetPaletteEntryIdRef()
		{
			return(this.m_paletteEntryIdRef);
		}

		/// <summary>
		/// Setting this does not affect the outline palette reference below. The two are separate
		/// fields with separate flags.
		/// </summary>
		public void SetPaletteEntryIdRef(byte paletteEntryId)
		{
			this.m_paletteEntryIdRef = paletteEntryId;
			this.m_paletteEntryIdRefFlg = true;
		}

		public Boolean IsPaletteEntryIdRefFlg()
		{
			return(this.m_paletteEntryIdRefFlg);
		}

		public byte GetOutLinePaletteEntryIDRef()
		{
			return(this.m_outLinePaletteEntryIDRef);
		}

		public void SetOutLinePaletteEntryIDRef(byte outLinePaletteEntryID)
		{
			this.m_outLinePaletteEntryIDRef = outLinePaletteEntryID;
			this.m_outLinePaletteEntryIDRefFlg = true;
		}

		public Boolean IsOutLinePaletteEntryIDRefFlg()
		{
			return(this.m_outLinePaletteEntryIDRefFlg);
		}

		public byte GetOutLineThickness()
		{
			return(this.m_outLineThickness);
		}

		/// <summary>
		/// Thickness is stored as given, and any byte value is accepted, including 0.
		/// </summary>
		public void SetOutLineThickness(byte outLineThickness)
		{
			this.m_outLineThickness = outLineThickness;
			this.m_outLineThicknessFlg = true;
		}

		public Boolean IsOutLineThicknessFlg()
		{
			return(this.m_outLineThicknessFlg);
		}
	}
}
