/*
 * Serializable BD-J application type byte with one named value, 0x01.
 */
using System;

namespace QuareTor.Objects.BD
{
    //-------------------------------------
    // BD-J Application Type
    //-------------------------------------
    [Serializable]
    public enum BDJApplicationType : byte
    {
        BDJApplication = 0x01
    };
}
