/*
 * Text control codes; 6 to 9 have no member, so LineBreak and EndOfInlineStyle sit at 10 and 11.
 */
namespace QuareTor.Objects.Asset
{
    public enum TextControlDataType : byte
    { 
        TextStringStart = 1,
        ChangeAFontSet = 2, 
        ChangeAFontStyle = 3,
        ChangeAFontSize = 4,
        ChangeAFontColor = 5,
        LineBreak = 10,
        EndOfInlineStyle = 11
    };
}
