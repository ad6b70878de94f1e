/*
 * Repeat flag kept in a byte's top bit: 0x80 repeats, 0x00 does not.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // ButtonRepeatFlag Data
    //-------------------------------------
    public enum ButtonRepeatFlag : byte
    { 
        NonRepeat = 0x00,
        Repeat = 0x80 
    };
}
