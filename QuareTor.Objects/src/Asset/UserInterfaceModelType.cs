/*
 * Interface model in bit 0x40 of a byte: set for pop-up, clear for always-on.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // UserInterfaceModelType Data
    //-------------------------------------
    public enum UserInterfaceModelType : byte
    { 
        AlwaysOn = 0x00,
        PopUp = 0x40
    };
}
