/*
 * Sign of a delta in a byte's top bit: 0x80 decreases.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // IncDecType Data
    //-------------------------------------
    public enum IncDecType : byte
    { 
        Increase = 0x00,
        Decrease = 0x80 
    };
}
