/*
 * Serializable 16-bit horizontal and vertical position of a composition.
 */
using System;

namespace QuareTor.Objects.Asset
{
    [Serializable]
    public struct CompositionPosition
    {
        public UInt16 HorizontalPosition;
        public UInt16 VerticalPosition;
    }
}
