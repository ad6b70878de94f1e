/*
 * Text flow codes 1 to 3, each naming character direction and then line progression.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // TextFlowType Data
    //-------------------------------------
    public enum TextFlowType : byte
    { 
        LeftRightChar_TopBottomLine_Progression = 1,
        RightLeftChar_TopBottomLine_Progression = 2,
        TopBottomChar_RightLeftLine_Progression = 3
    };
}
