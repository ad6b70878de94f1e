/*
 * Serializable BD-J application binding byte; 0x00 and 0x01 both mean unbound and 0x02 has no
 * member.
 */
using System;

namespace QuareTor.Objects.BD
{
    //-------------------------------------
    // BD-J Application Binding
    //-------------------------------------
    [Serializable]
    public enum BDJApplicationBinding : byte
    {
        ServiceUnbound_0 = 0x00,
        ServiceUnbound_1 = 0x01,
        ServiceBound_3 = 0x03
    };
}
