/*
 * Serializable BD-J entry kind: a JAR file at 0x01 or a directory at 0x02.
 */
using System;

namespace QuareTor.Objects.BD
{
    //-------------------------------------
    // BD-J Entry Type
    //-------------------------------------
    [Serializable]
    public enum BDJEntryType : byte
    {
        JARFile = 0x01,
        Directory = 0x02
    };
}
