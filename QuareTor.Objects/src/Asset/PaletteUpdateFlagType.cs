/*
 * Palette update flag in a byte's top bit: 0x80 updates, 0x00 does not.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // PaletteUpdateFlagType Data
    //-------------------------------------
    public enum PaletteUpdateFlagType : byte
    { 
        NonPaletteUpdate = 0x00,
        PaletteUpdate = 0x80 
    };
}
