/*
 * Serializable line-spacing change as an IncDecType direction and a byte magnitude.
 */
using System;

namespace QuareTor.Objects.Asset
{
    [Serializable]
    public struct LineSpaceStruct
    {
        public IncDecType SpaceIncDec;
        public byte SpaceDelta;
    }
}
