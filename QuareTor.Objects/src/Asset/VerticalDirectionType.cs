/*
 * Vertical direction in a byte's top bit: clear for down, 0x80 for up.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // VerticalDirectionType Data
    //-------------------------------------
    public enum VerticalDirectionType : byte
    { 
        Down = 0x00,
        Up = 0x80 
    };
}
