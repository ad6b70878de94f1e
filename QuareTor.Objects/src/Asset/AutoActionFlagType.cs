/*
 * Auto-action flag kept in a byte's top bit: 0x80 means automatic, 0x00 not.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // AutoActionFlag Data
    //-------------------------------------
    public enum AutoActionFlagType : byte
    { 
        NonAutomatically = 0x00,
        Automatically = 0x80 
    };
}
