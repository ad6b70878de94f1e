/*
 * Stream model in a byte's top bit: 0x00 multiplexed, 0x80 not.
 */
namespace QuareTor.Objects.Asset
{
    //-------------------------------------
    // StreamModelType Data
    //-------------------------------------
    public enum StreamModelType : byte
    {
        Multiplexed = 0x00,
        NonMultiplexed = 0x80
    };

}
