/*
 * Vertical text alignment codes numbered from 1; zero matches no member.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // TextVerticalAlignmentType Data
    //-------------------------------------
    public enum TextVerticalAlignmentType : byte
    { 
        Top = 1,
        Middle = 2,
        Bottom = 3
    };
}
