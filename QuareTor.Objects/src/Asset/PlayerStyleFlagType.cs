/*
 * Style flag in a byte's top bit: 0x80 permits the player's own style, 0x00 prohibits it.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // PlayerStyleFlagType Data
    //-------------------------------------
    public enum PlayerStyleFlagType : byte
    { 
        ProhibitPlayerOwnStyle = 0x00,
        PermitPlayerOwnStyle = 0x80 
    };
}
