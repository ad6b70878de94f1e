/*
 * Horizontal text alignment codes numbered from 1; zero matches no member.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // TextHorizontalAlignmentType Data
    //-------------------------------------
    public enum TextHorizontalAlignmentType : byte
    { 
        Left = 1,
        Center = 2,
        Right = 3
    };
}
