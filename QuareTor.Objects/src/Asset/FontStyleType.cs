/*
 * Style bits are 0x01 bold, 0x02 italic and 0x04 outline; each combination is their sum.
 */
namespace QuareTor.Objects.Asset
{
	public enum FontStyleType : byte
	{
        Normal = 0x00,
        Bold = 0x01,
        Italic = 0x02,
		BoldItalic = 0x03,
		Outline = 0x04,
		BoldOutline = 0x05,
        ItalicOutline = 0x06,
        BoldItalicOutline = 0x07
    }
}
