/*
 * Horizontal direction in a byte's top bit: clear for right, 0x80 for left.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // HorizontalDirectionType Data
    //-------------------------------------
    public enum HorizontalDirectionType : byte
    { 
        Right = 0x00,
        Left = 0x80 
    };
}
