/*
 * Serializable BD-J application control codes; only 0x01 and 0x02 are named.
 */
using System;

namespace QuareTor.Objects.BD
{
    //-------------------------------------
    // BD-J Application Control Code
    //-------------------------------------
    [Serializable]
    public enum BDJApplicationControlCode : byte
    {
        Autostart = 0x01,
        Present = 0x02
    };
}
